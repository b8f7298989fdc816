/*
 * Runs the players' side of battle attacks: flipped coin slammers become queued gauge actions, and
 * queued actions are resolved one at a time against enemies. The two Enqueue methods fill the
 * shared gaugeActionList and return how long the orb effects last, so the caller can wait before
 * acting. PointAttack then resolves one action and lowers that player's displayed gauge, and
 * CalculationBaseDamage supplies the per-point damage used for normal attacks. The player1Point to
 * player4Point counters are mirrored onto four player icons, and AttackCounterAction is a
 * coroutine for counter and special-counter effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class PlayerManager : Singleton<PlayerManager>
{
    /// <summary>
    /// Slides the total-damage banner left by its own width, holds it for 1.2 seconds, then slides
    /// it back and hides it. Speed is scaled to distance, so each slide takes a fixed time. With a
    /// width of 400, the speed is -1500 per second and the slide out takes about 0.27 s. The slide
    /// back takes 0.2 s.
    /// </summary>
    private IEnumerator DisplayTotalDamage(int totalDamage)
    {
        // A zero or negative total, or a missing banner, skips the animation but still clears
        // totalDamageCoroutine below.
        if (totalDamage > 0 && TotalDamageRectTransform && TotalDamageText)
        {
            TotalDamageText.text = totalDamage.ToString("N0");
            TotalDamageRectTransform.SetAnchoredPositionX(0f);
            TotalDamageRectTransform.gameObject.SetActive(true);

            // The end point is the negative width, which moves the banner one full width left of
            // its anchor.
            var moveEndPoint = -TotalDamageRectTransform.rect.width;
            var mainStartPosX = TotalDamageRectTransform.anchoredPosition.x;
            // Multiplying the distance by 3.75 makes the slide last 1/3.75 s, whatever the width.
            var mainMoveXPerSecond = (moveEndPoint - mainStartPosX) * 3.75f;

            var startTime = Time.time;
            var deltaTime = 0.0f;
            while (TotalDamageRectTransform.anchoredPosition.x > moveEndPoint)
            {
                yield return new WaitForEndOfFrame();

                // startTime is reset each pass, so deltaTime is the time since the previous
                // end-of-frame resume, not since the start.
                deltaTime = Time.time - startTime;
                startTime = Time.time;

                TotalDamageRectTransform.SetAnchoredPositionX(TotalDamageRectTransform.anchoredPosition.x + (mainMoveXPerSecond * deltaTime));
            }
            // The last step usually overshoots, so the position is snapped to the exact end point.
            TotalDamageRectTransform.SetAnchoredPositionX(moveEndPoint);

            yield return new WaitForSeconds(1.2f);
            moveEndPoint = 0f;
            mainStartPosX = TotalDamageRectTransform.anchoredPosition.x;
            // The return slide starts from wherever the banner stopped. The factor 5 makes it last
            // 0.2 s.
            mainMoveXPerSecond = (moveEndPoint - mainStartPosX) * 5f;

            startTime = Time.time;
            deltaTime = 0.0f;
            while (TotalDamageRectTransform.anchoredPosition.x < moveEndPoint)
            {
                yield return new WaitForEndOfFrame();

                deltaTime = Time.time - startTime;
                startTime = Time.time;

                TotalDamageRectTransform.SetAnchoredPositionX(TotalDamageRectTransform.anchoredPosition.x + (mainMoveXPerSecond * deltaTime));
            }
            // The banner snaps back to 0 so the next run starts from a known position.
            TotalDamageRectTransform.SetAnchoredPositionX(0f);
            TotalDamageRectTransform.gameObject.SetActive(false);
        }
        
        // Cleared on every exit path so the owner can tell that no banner animation is running.
        this.totalDamageCoroutine = null;
    }

    /// <summary>
    /// Resolves one queued gauge action and returns the damage to count toward the total. It
    /// returns 0 when the enemy heals instead. Healing applies when the enemy's healing count is
    /// above pointCount: healingCount 3 with pointCount 2 heals, and pointCount 3 damages. With a
    /// null enemy, only effects play, and the computed damage is still returned.
    /// </summary>
    private int PointAttack(SlammerPlayer attacker, EnemyComponent enemy, PointGaugeAction gaugeAction, int baseAttack, int baseDamage, int pointCount, GameObject attackEffect)
    {
        Vector3 pos;
        Vector3 particlePos;
        AttackDamageInfo damage = null;

        var realDamage = 0;

        var healingCount = 0;

        if (enemy == null)
        {
            pos = EnemyManager.Instance.CenterPosition;
            // The damage number is jittered around the enemies' center and placed at the front
            // particle canvas depth.
            particlePos = new Vector3(pos.x + UnityEngine.Random.Range(-0.4f, 0.4f), pos.y + UnityEngine.Random.Range(-0.5f, 0.5f), BattleBridgeManager.Instance.Canvas_FrontParticle.position.z);
        }
        else
        {
            pos = enemy.CenterPosition;
            healingCount = enemy.GetCountHealingValue();
            // Bosses get a wider horizontal spread, ±0.6 instead of ±0.4.
            if (enemy.IsBoss)
                particlePos = new Vector3(pos.x + UnityEngine.Random.Range(-0.6f, 0.6f), pos.y + UnityEngine.Random.Range(-0.5f, 0.5f), BattleBridgeManager.Instance.Canvas_FrontParticle.position.z);
            else
                particlePos = new Vector3(pos.x + UnityEngine.Random.Range(-0.4f, 0.4f), pos.y + UnityEngine.Random.Range(-0.5f, 0.5f), BattleBridgeManager.Instance.Canvas_FrontParticle.position.z);
        }

        // Normal attacks use the precomputed per-point baseDamage. Other action types scale
        // baseAttack by the action's ReverseCount and are flagged as bonus attacks.
        if (gaugeAction.ActionType == PointGaugeActionTypes.NormalAttack)
        {
            damage = this.CalculationDamage(baseDamage, attacker, enemy, false);
            if (attackEffect != null)
            {
                attackEffect.transform.SetPosition(pos.x, pos.y, attackEffect.transform.position.z);
            }
        }
        else
        {            
            NLParticleManager.Instance.GenerateAttributeAttackEffect4(attacker.PlayerAttribute, pos);
            damage = this.CalculationDamage(Utility.DamageGaugePoint(baseAttack, gaugeAction.ReverseCount), attacker, enemy, false);
            if (damage != null) damage.IsBonusAttack = true;
        }
        // The gauge is lowered whether or not damage was produced.
        SubtractionGaugePointToView(attacker.PlayerNo, gaugeAction.GaugePoint);

        if (damage != null)
        {
            // A healing count of 0 means the enemy has no healing rule, so damage always applies.
            if (healingCount == 0 || healingCount <= pointCount)
            {
                if (enemy != null && enemy.IsShield)
                {
                    // The shield can reduce the damage, and the reduced value is what is recorded
                    // and shown.
                    damage.Damage = enemy.DamageShield(damage.Damage);

                    NLParticleManager.Instance.GenerateShieldDamageEffect(enemy.CenterPosition);
                }

                //実ダメージ記録
                realDamage = damage.Damage;

                // The damage number is spawned only after any shield reduction has been applied.
                NLParticleManager.Instance.GenerateDamageBmpText(damage, particlePos);
                
                if (damage.IsBonusAttack)
                {
                    // Weak and strong logos are raised 0.5 above the number so they don't overlap
                    // it.
                    particlePos.y += 0.5f;
                    if (damage.DamageAttributeType == DamageAttributeTypes.Weak)
                    {
                        NLParticleManager.Instance.GenerateWeakDamageLogoEffect(particlePos);
                    }
                    else if (damage.DamageAttributeType == DamageAttributeTypes.Strong)
                    {
                        NLParticleManager.Instance.GenerateStrongDamageLogoEffect(particlePos);
                    }

                    NLSoundManager.Instance.PlayBattleSE("btl_se_bonusdmg", false);
                }
                else
                {
                    NLSoundManager.Instance.PlayBattleSE("btl_se_dmg", false);
                }
            }
            else
            {
                // In the healing case nothing counts as dealt damage, and the amount is shown as
                // heal-colored text.
                realDamage = 0;
                NLParticleManager.Instance.GenerateFlyTextUI(damage.Damage.ToString("N0"), particlePos, HealTextColor, 35);
            }

            if (enemy != null)
            {
                // Uses the same condition as above, so the visuals and the effect on the enemy
                // always agree.
                if (healingCount == 0 || healingCount <= pointCount)
                    enemy.Damage(damage, attacker.PlayerNo);
                else
                    enemy.HealFixedValue(damage.Damage);
            }
        }
        return realDamage;
    }

    /// <summary>
    /// Returns the damage for each single normal-attack point in the list. With four normal-attack
    /// points and DamageGaugePoint returning 1000, each point deals 250. Integer division drops
    /// remainders: 1001 over 4 also gives 250.
    /// </summary>
    private int CalculationBaseDamage(int baseAttack, List<PointGaugeAction> pointList)
    {
        // No attack, no list or an empty list gives 0.
        if (baseAttack == 0 || pointList == null || pointList.Count == 0)
            return 0;

        // Only NormalAttack entries count, and each adds its GaugePoint.
        var count = pointList.Where(x => x.ActionType == PointGaugeActionTypes.NormalAttack).Sum(x => x.GaugePoint);
        
        var valueAll = 0;
        var value = 0;
        if (count > 0)
        {
            valueAll = Utility.DamageGaugePoint(baseAttack, count);
            // Guarded by count > 0, so a list without normal attacks returns 0 instead of dividing
            // by zero.
            value = valueAll / count;
        }

        return value;
    }

    /// <summary>
    /// Queues gauge actions for the player who flipped the slammer and returns the longest orb
    /// effect time. It returns 0 and queues nothing for a null slammer, an inactive manager, a
    /// paralyzed or missing player, or a coin type not listed.
    /// </summary>
    public float EnqueueGaugePointAction(BaseCoinSlammer reverseSlammer)
    {
        if (reverseSlammer == null)
            return 0.0f;

        if (!IsActive)
            return 0.0f;

        var playerWaitTime = 0f;
        switch (reverseSlammer.CoinSlammerType)
        {
            case CoinSlammerTypes.AttributeNormalGenbu:
            case CoinSlammerTypes.AttributeNormalByakko:
            case CoinSlammerTypes.AttributeNormalSeiryu:
            case CoinSlammerTypes.AttributeNormalSuzaku:
                var player = this.GetPlayerOfNo(reverseSlammer.MurdererPlayerNo);
                if (player != null && !player.IsParalysis)
                {
                    // A normal coin of the player's own attribute adds 2 points. GaugePoint 3 then
                    // queues 5 entries, each worth 1 point.
                    var tempPoint = reverseSlammer.GaugePoint;
                    if (player.PlayerAttribute == reverseSlammer.Attribute)
                        tempPoint += 2;

                    playerWaitTime = Mathf.Max(playerWaitTime, NLParticleManager.Instance.GenerateOrbEffect(reverseSlammer.transform.position, player.OrbTargetPosition, player.PlayerNo, tempPoint, reverseSlammer.Attribute));

                    for (var i = 0; i < tempPoint; i++)
                    {
                        // The last argument is the entry's index in the queue at the time it is
                        // added.
                        gaugeActionList.Add(new PointGaugeAction(player, reverseSlammer.GaugeActionType, 1, 1, gaugeActionList.Count));
                    }
                }
                break;

            case CoinSlammerTypes.AttributeBigGenbu:
            case CoinSlammerTypes.AttributeBigByakko:
            case CoinSlammerTypes.AttributeBigSeiryu:
            case CoinSlammerTypes.AttributeBigSuzaku:
                // The player variable is shared between the switch cases, so it is assigned again
                // here.
                player = this.GetPlayerOfNo(reverseSlammer.MurdererPlayerNo);
                if (player != null && !player.IsParalysis)
                {
                    var baseValue = 1;
                    // A big coin of the player's own attribute adds two NormalAttack entries ahead
                    // of the coin's own entry, and the orb shows 3 instead of 1.
                    if (player.PlayerAttribute == reverseSlammer.Attribute)
                    {
                        baseValue += 2;
                        for (var i = 0; i < 2; i++)
                        {
                            gaugeActionList.Add(new PointGaugeAction(player, PointGaugeActionTypes.NormalAttack, 1, 1, gaugeActionList.Count));
                        }
                    }

                    playerWaitTime = Mathf.Max(playerWaitTime, NLParticleManager.Instance.GenerateOrbEffect(reverseSlammer.transform.position, player.OrbTargetPosition, player.PlayerNo, baseValue, reverseSlammer.Attribute));
                    
                    // A big coin queues a single entry that carries the whole GaugePoint, rather
                    // than one entry per point.
                    gaugeActionList.Add(new PointGaugeAction(player, reverseSlammer.GaugeActionType, 1, reverseSlammer.GaugePoint, gaugeActionList.Count));
                }
                break;
        }
        return playerWaitTime;
    }

    /// <summary>
    /// Works like EnqueueGaugePointAction for fever coins, but every non-paralyzed player of the
    /// coin's attribute receives points. The owner attribute does not add the +2 bonus.
    /// </summary>
    public float EnqueueFeverGaugePointAction(BaseFeverCoinSlammer reverseSlammer)
    {
        if (reverseSlammer == null)
            return 0.0f;

        if (!IsActive)
            return 0.0f;

        var playerWaitTime = 0f;
        switch (reverseSlammer.CoinSlammerType)
        {
            case CoinSlammerTypes.AttributeNormalGenbu:
            case CoinSlammerTypes.AttributeNormalByakko:
            case CoinSlammerTypes.AttributeNormalSeiryu:
            case CoinSlammerTypes.AttributeNormalSuzaku:
                var targetPlayers = this.GetPlayersOfAttribute(reverseSlammer.Attribute);
                foreach (var player in targetPlayers)
                {
                    if (!player.IsParalysis)
                    {
                        var tempPoint = reverseSlammer.GaugePoint;
                        // All target players' orbs start together, so the wait returned is the
                        // longest single effect time.
                        playerWaitTime = Mathf.Max(playerWaitTime, NLParticleManager.Instance.GenerateOrbEffect(reverseSlammer.transform.position, player.OrbTargetPosition, player.PlayerNo, tempPoint, reverseSlammer.Attribute));

                        for (var i = 0; i < tempPoint; i++)
                        {
                            gaugeActionList.Add(new PointGaugeAction(player, reverseSlammer.GaugeActionType, 1, 1, gaugeActionList.Count));
                        }
                    }
                }
                break;

            case CoinSlammerTypes.AttributeBigGenbu:
            case CoinSlammerTypes.AttributeBigByakko:
            case CoinSlammerTypes.AttributeBigSeiryu:
            case CoinSlammerTypes.AttributeBigSuzaku:
                targetPlayers = this.GetPlayersOfAttribute(reverseSlammer.Attribute);
                foreach (var player in targetPlayers)
                {
                    if (!player.IsParalysis)
                    {
                        // The orb for a big fever coin always shows 1, while the queued entry
                        // carries the full GaugePoint.
                        playerWaitTime = Mathf.Max(playerWaitTime, NLParticleManager.Instance.GenerateOrbEffect(reverseSlammer.transform.position, player.OrbTargetPosition, player.PlayerNo, 1, reverseSlammer.Attribute));
                        
                        gaugeActionList.Add(new PointGaugeAction(player, reverseSlammer.GaugeActionType, 1, reverseSlammer.GaugePoint, gaugeActionList.Count));
                    }
                }
                break;
        }
        return playerWaitTime;
    }

    /// <summary>
    /// Empties the action queue and zeroes all four displayed gauges. It also blanks the banner
    /// text and moves the banner back to its start position.
    /// </summary>
    public void ResetGaugePoint()
    {
        gaugeActionList.Clear();

        player1Point = 0;
        player2Point = 0;
        player3Point = 0;
        player4Point = 0;

        MainPlayerIcon.SetPointGauge(player1Point);
        Sub1PlayerIcon.SetPointGauge(player2Point);
        Sub2PlayerIcon.SetPointGauge(player3Point);
        HelperPlayerIcon.SetPointGauge(player4Point);

        if (TotalDamageText)
        {
            TotalDamageText.text = string.Empty;
        }
        if (TotalDamageRectTransform)
        {
            TotalDamageRectTransform.SetAnchoredPositionX(0f);
        }
    }

    /// <summary>
    /// Player numbers 1 to 4 map to the main, sub1, sub2 and helper icons. Any other number, or an
    /// inactive manager, changes nothing.
    /// </summary>
    public void AddGaugePointToView(int playerNo, int point)
    {
        if (!IsActive)
            return;

        switch (playerNo)
        {
            case 1:
                player1Point += point;
                MainPlayerIcon.SetPointGauge(player1Point);
                break;
            case 2:
                player2Point += point;
                Sub1PlayerIcon.SetPointGauge(player2Point);
                break;
            case 3:
                player3Point += point;
                Sub2PlayerIcon.SetPointGauge(player3Point);
                break;
            case 4:
                player4Point += point;
                HelperPlayerIcon.SetPointGauge(player4Point);
                break;
        }
    }

    /// <summary>
    /// Each gauge is clamped at 0, so 2 minus 5 shows 0 rather than -3.
    /// </summary>
    public void SubtractionGaugePointToView(int playerNo, int point)
    {
        if (!IsActive)
            return;

        switch (playerNo)
        {
            case 1:
                player1Point -= point;
                if (player1Point < 0)
                    player1Point = 0;
                MainPlayerIcon.SetPointGauge(player1Point);
                break;
            case 2:
                player2Point -= point;
                if (player2Point < 0)
                    player2Point = 0;
                Sub1PlayerIcon.SetPointGauge(player2Point);
                break;
            case 3:
                player3Point -= point;
                if (player3Point < 0)
                    player3Point = 0;
                Sub2PlayerIcon.SetPointGauge(player3Point);
                break;
            case 4:
                player4Point -= point;
                if (player4Point < 0)
                    player4Point = 0;
                HelperPlayerIcon.SetPointGauge(player4Point);
                break;
        }
    }

    /// <summary>
    /// Sets an absolute gauge value. Unlike the add and subtract methods, it runs even when the
    /// manager is inactive.
    /// </summary>
    private void GaugePointToView(int playerNo, int point)
    {
        switch (playerNo)
        {
            case 1:
                player1Point = point;
                MainPlayerIcon.SetPointGauge(player1Point);
                break;
            case 2:
                player2Point = point;
                Sub1PlayerIcon.SetPointGauge(player2Point);
                break;
            case 3:
                player3Point = point;
                Sub2PlayerIcon.SetPointGauge(player3Point);
                break;
            case 4:
                player4Point = point;
                HelperPlayerIcon.SetPointGauge(player4Point);
                break;
        }
    }

    /// <summary>
    /// Only the four normal attribute coins map to NormalAttack. Every other type gives None.
    /// </summary>
    private PointGaugeActionTypes ConvertPointGaugeActionType(CoinSlammerTypes coinType)
    {
        var ret = PointGaugeActionTypes.None;
        switch (coinType)
        {
            case CoinSlammerTypes.AttributeNormalGenbu:
            case CoinSlammerTypes.AttributeNormalByakko:
            case CoinSlammerTypes.AttributeNormalSeiryu:
            case CoinSlammerTypes.AttributeNormalSuzaku:
                ret = PointGaugeActionTypes.NormalAttack;
                break;
        }

        return ret;
    }

    /// <summary>
    /// Runs in two passes over the players. First each player deals counter damage at a 0.5 attack
    /// multiplier to each enemy number returned by AttackCounter, one enemy at a time. Then special
    /// counters run for enemies returned by AttackSpecialCounter.
    /// </summary>
    public IEnumerator AttackCounterAction()
    {
        if (!IsActive)
            yield break;

        var attackInfo = new List<PlayerAttackDamageInfo>();
        foreach (var player in players)
        {
            // The list is reused and cleared per player and per enemy, so each call receives only
            // the enemy being hit.
            attackInfo.Clear();
            // AttackCounter is called before the paralysis check, so it runs for paralyzed players
            // too, though they skip the attack.
            var enemies = player.AttackCounter();
            if (enemies.Count == 0)
                continue;

            if (player.IsParalysis)
                continue;

            yield return new WaitForSeconds(0.2f);
            foreach (var enemyNo in enemies)
            {
                var enemy = EnemyManager.Instance.GetEnemyOfNo(enemyNo);
                // Enemy numbers that no longer resolve to an enemy are skipped.
                if (enemy == null)
                    continue;

                attackInfo.Clear();
                attackInfo.Add(new PlayerAttackDamageInfo(enemy, CalculationDamage(player.PlayerAttack, 0.5f, player.PlayerAttribute, player, enemy, true)));
                // Waits for each hit's action to finish before the next enemy is hit.
                yield return this.StartCoroutine(player.AttackDamageAction(attackInfo));

                yield return new WaitForSeconds(0.1f);
            }
        }
        
        // The extra 0.75 s wait happens only when FinishDamage returns true.
        if (EnemyManager.Instance.FinishDamage())
            yield return new WaitForSeconds(0.75f);

        foreach (var player in players)
        {
            var enemies = player.AttackSpecialCounter();
            if (enemies.Count == 0)
                continue;

            var specialCounterList = player.GetSpecialCounter();
            if (specialCounterList.Count == 0)
                continue;

            if (player.IsParalysis)
                continue;

            yield return new WaitForSeconds(0.2f);
            foreach (var specialCounter in specialCounterList)
            {
                if (!specialCounter.Effective)
                    continue;

                switch (specialCounter.CounterType)
                {
                    case PlayerSpecialCounterTypes.ChangeHealSlammer:
                        // The count is two per enemy returned, so three enemies give 6. The
                        // coroutine is awaited before the next counter runs.
                        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.RandomChangeSlammer(new List<ChangeCoinSlammerInfo>()
                        {
                            new ChangeCoinSlammerInfo(CoinSlammerTypes.AttributeNormalSuzaku, 2 * enemies.Count, new List<CoinSlammerTypes>(){ CoinSlammerTypes.Heal })
                        }));
                        yield return new WaitForSeconds(0.1f);
                        break;
                    case PlayerSpecialCounterTypes.SkillCountDown:
                        var isEffect = false;

                        // Every other member's skill count goes down by 1 per enemy. The counter's
                        // owner and members with IsJanne set are skipped.
                        foreach(var memberPlayer in GetAllPlayers())
                        {
                            if (player.PlayerNo == memberPlayer.PlayerNo)
                                continue;

                            if (memberPlayer.IsJanne)
                                continue;

                            memberPlayer.SubtractSkillCount(1 * enemies.Count);
                            NLParticleManager.Instance.GenerateTimeFastEffect(memberPlayer.CenterPosition);
                            isEffect = true;
                        }

                        // The 1.5 s wait happens only if at least one member was affected.
                        if (isEffect)
                            yield return new WaitForSeconds(1.5f);
                        break;
                }
            }
        }
    }

    public bool SkillReady()
    {
        // True when any player's skill is ready and skills are not stopped.
        return players.Exists(x => x.SkillReady == true) && !IsSkillStop;
    }

    /// <summary>
    /// Targets are matched to players by PlayerNo. Targets without a matching player are ignored,
    /// and a repeated target adds the count again.
    /// </summary>
    public void AddSkillCount(List<SlammerComponent> targets, int count)
    {
        foreach (var target in targets)
        {
            var player = this.players.FirstOrDefault(x => x.PlayerNo == target.PlayerNo);
            if (player != null)
                player.AddSkillCount(count);
        }
    }

    /// <summary>
    /// Mirrors AddSkillCount, with the same matching and the same handling of duplicates.
    /// </summary>
    public void SubtractSkillCount(List<SlammerComponent> targets, int count)
    {
        foreach (var target in targets)
        {
            var player = this.players.FirstOrDefault(x => x.PlayerNo == target.PlayerNo);
            if (player != null)
                player.SubtractSkillCount(count);
        }
    }

    public void ShowSkillCutIn(int playerNo, string skillName, string skillDetail)
    {
        // Does nothing when no cut-in controller is assigned.
        if (SkillCutInController)
        {
            SkillCutInController.Show(Singleton<DataManager>.Instance.GetBattleDeckImage(playerNo), skillName, skillDetail);
        }
    }
}
