/*
 * Skill coroutines for PlayerManager, each taking the acting SlammerPlayer and run through
 * StartCoroutine. They gather targets from EnemyManager.GetAllEnemies or GetAllPlayers, build
 * per-target damage, status or buff data, and hand it to the attacker's action coroutines or to
 * CoinSlammerManager. Every nested StartCoroutine is yielded, so each step finishes before the
 * next begins, and the fixed WaitForSeconds pauses hold the skill open while effects play. Shared
 * state lives in the singleton managers and in the players field read by
 * CalculationDamageSkill162.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class PlayerManager : Singleton<PlayerManager>
{
    /// <summary>
    /// Builds two damage lists over the same enemies, with multiplier 1 and third argument 1 or 3,
    /// then plays them as two hits in turn. It then draws up the normal and big Byakko slammers
    /// with a magnet effect and waits one second.
    /// </summary>
    IEnumerator Skill145(SlammerPlayer attacker)
    {
        // The same enemy list feeds both loops, so both hit lists cover the same enemies in the
        // same order.
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var byakkoTargetInfos = new List<PlayerAttackDamageInfo>();
        var suzakuTargetInfos = new List<PlayerAttackDamageInfo>();
        // Both lists are filled before either hit plays, so every damage value is computed before
        // any of it is applied.
        foreach (var target in targets)
        {
            byakkoTargetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 1f, 1, attacker, target)));
        }
        foreach (var target in targets)
        {
            suzakuTargetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 1f, 3, attacker, target)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(byakkoTargetInfos));
        // Runs only after the first AttackDamageAction coroutine has finished, so the two hits
        // never overlap.
        yield return StartCoroutine(attacker.AttackDamageAction(suzakuTargetInfos));
        // スラマー出現
        Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes> { CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeBigByakko });
        //DrawUpを開始したいポジションを変数Positionに渡す 
        var pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
        // The effect sits 2 units above BottomPosition on y, with x and z unchanged; a bottom at
        // (0, -3, 0) gives (0, -1, 0).
        Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new UnityEngine.Vector3(pos.x, pos.y + 2.0f, pos.z));
        // Keeps the skill running for one second after the draw-up starts, so whatever waits on
        // this coroutine resumes only after that time.
        yield return new UnityEngine.WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Same flow as Skill145 with a damage multiplier of 2.0 for both hits.
    /// </summary>
    IEnumerator Skill146(SlammerPlayer attacker)
    {
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var byakkoTargetInfos = new List<PlayerAttackDamageInfo>();
        var suzakuTargetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            byakkoTargetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 1, attacker, target)));
        }
        foreach (var target in targets)
        {
            suzakuTargetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 3, attacker, target)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(byakkoTargetInfos));
        yield return StartCoroutine(attacker.AttackDamageAction(suzakuTargetInfos));
        // スラマー出現
        Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes> { CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeBigByakko });
        //DrawUpを開始したいポジションを変数Positionに渡す 
        var pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
        Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new UnityEngine.Vector3(pos.x, pos.y + 2.0f, pos.z));
        yield return new UnityEngine.WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Same flow as Skill145 with a damage multiplier of 4.0 for both hits.
    /// </summary>
    IEnumerator Skill147(SlammerPlayer attacker)
    {
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var byakkoTargetInfos = new List<PlayerAttackDamageInfo>();
        var suzakuTargetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            byakkoTargetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, 1, attacker, target)));
        }
        foreach (var target in targets)
        {
            suzakuTargetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, 3, attacker, target)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(byakkoTargetInfos));
        yield return StartCoroutine(attacker.AttackDamageAction(suzakuTargetInfos));
        // スラマー出現
        Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes> { CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeBigByakko });
        //DrawUpを開始したいポジションを変数Positionに渡す 
        var pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
        Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new UnityEngine.Vector3(pos.x, pos.y + 2.0f, pos.z));
        yield return new UnityEngine.WaitForSeconds(1.0f);
    }

    /// <summary>
    /// First waits for normal Byakko slammers to become SprayGenbu, then applies poison Level1 with
    /// value 3 to every enemy in one status action.
    /// </summary>
    IEnumerator Skill148(SlammerPlayer attacker)
    {
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.SprayGenbu));
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        // One status object is created and shared by every target entry, so each enemy receives
        // identical poison data.
        var statusInfo = StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level1, 3);
        var attackResults = new List<PlayerStatusAttackDamageInfo>();
        foreach (var target in targets)
        {
            attackResults.Add(new PlayerStatusAttackDamageInfo(target, statusInfo));
        }
        // If there are no enemies, the list is empty and is still passed to the action.
        yield return StartCoroutine(attacker.StatusAttackDamageAction(attackResults));
    }

    /// <summary>
    /// Same as Skill148 but with poison Level2.
    /// </summary>
    IEnumerator Skill149(SlammerPlayer attacker)
    {
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.SprayGenbu));
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var statusInfo = StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level2, 3);
        var attackResults = new List<PlayerStatusAttackDamageInfo>();
        foreach (var target in targets)
        {
            attackResults.Add(new PlayerStatusAttackDamageInfo(target, statusInfo));
        }
        yield return StartCoroutine(attacker.StatusAttackDamageAction(attackResults));
    }

    /// <summary>
    /// Gives every player a 0.1 DamageReduce buff, then adds one chain bonus slammer with arguments
    /// (2, 5).
    /// </summary>
    IEnumerator Skill150(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        // 被ダメ１０％軽減
        if (targets != null && targets.Count > 0)
        {
            // The half-second wait sits inside the check, so it is skipped when there are no
            // players.
            foreach (var player in targets)
            {
                player.AddBuff(SlammerStatusTypes.DamageReduce, 0.1f, 1);
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
        // Outside the player check, so the chain bonus is added even when GetAllPlayers returns
        // null or an empty list.
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same as Skill150 with a 0.2 reduction and two chain bonus calls, each awaited before the
    /// next.
    /// </summary>
    IEnumerator Skill151(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        // 被ダメ２０％軽減
        if (targets != null && targets.Count > 0)
        {
            foreach (var player in targets)
            {
                player.AddBuff(SlammerStatusTypes.DamageReduce, 0.2f, 1);
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same as Skill150 with a 0.3 reduction and three chain bonus calls.
    /// </summary>
    IEnumerator Skill152(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        // 被ダメ３０％軽減
        if (targets != null && targets.Count > 0)
        {
            foreach (var player in targets)
            {
                player.AddBuff(SlammerStatusTypes.DamageReduce, 0.3f, 1);
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Gives every player an AttackGaugeUp buff of 3, then adds one chain bonus slammer with
    /// arguments (3, 5); the chain bonus runs even with no players.
    /// </summary>
    IEnumerator Skill153(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        if (targets != null && targets.Count > 0)
        {
            foreach (var player in targets)
            {
                player.AddBuff(SlammerStatusTypes.AttackGaugeUp, 3, 1);
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same pattern as Skill153 with a buff of 4 and two chain bonus calls.
    /// </summary>
    IEnumerator Skill154(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        if (targets != null && targets.Count > 0)
        {
            foreach (var player in targets)
            {
                player.AddBuff(SlammerStatusTypes.AttackGaugeUp, 4, 1);
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same pattern as Skill153 with a buff of 5 and three chain bonus calls.
    /// </summary>
    IEnumerator Skill155(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        if (targets != null && targets.Count > 0)
        {
            foreach (var player in targets)
            {
                player.AddBuff(SlammerStatusTypes.AttackGaugeUp, 5, 1);
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Gives each player DamageInvalid and Heal together in a single AddBuffs call, then waits half
    /// a second.
    /// </summary>
    IEnumerator Skill156(SlammerPlayer attacker)
    {

        var targets = GetAllPlayers();
        // With no players the skill ends at once, with no wait.
        if (targets == null || targets.Count == 0)
        {
            yield break;
        }

        foreach (var player in targets)
        {
            player.AddBuffs(new List<SlammerStatus>() { new SlammerStatus(SlammerStatusTypes.DamageInvalid, 1, 1), new SlammerStatus(SlammerStatusTypes.Heal, 1, 1) }, false);
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Runs three phases in order: protect players, strip every enemy buff, then clear drop-rate
    /// buffs. Unlike Skill156 it does not stop when there are no players, so the enemy and
    /// drop-rate phases still run.
    /// </summary>
    IEnumerator Skill157(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        if (targets != null && targets.Count > 0)
        {
            foreach (var player in targets)
            {
                // Same DamageInvalid and Heal pair as Skill156.
                player.AddBuffs(new List<SlammerStatus>() { new SlammerStatus(SlammerStatusTypes.DamageInvalid, 1, 1), new SlammerStatus(SlammerStatusTypes.Heal, 1, 1) }, false);
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }

        // オールバフ解除
        var enemyTargets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        if (enemyTargets != null && enemyTargets.Count > 0)
        {
            foreach (var enemy in enemyTargets)
            {
                // Each enemy's buffs are reset and a removal effect spawns at its CenterPosition;
                // one shared one-second wait follows the loop.
                enemy.ResetAllBuff();
                Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(enemy.CenterPosition);
            }
            yield return new UnityEngine.WaitForSeconds(1.0f);
        }

        // ドロップ率バフ全解除
        Singleton<CoinSlammerManager>.Instance.ResetDropRateBuff();
        if (targets != null && targets.Count > 0)
        {
            foreach (var player in targets)
            {
                // Players' drop-up buffs are cleared only when the list is non-empty, while the
                // manager-level reset above always runs.
                player.ClearBuffDropUp();
            }
        }
        // The drop-rate effect and the final wait run unconditionally, at the EnemyManager's
        // centre rather than at any one enemy.
        Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
        yield return new UnityEngine.WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Raises the attacker's gauge by 5 for each player whose attribute is SEIRYU, then gives every
    /// player an AttackGaugeUp buff of 3.
    /// </summary>
    IEnumerator Skill158(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        if (targets == null || targets.Count == 0)
        {
            yield break;
        }

        // The count covers every player, the attacker included if GetAllPlayers returns it; two
        // SEIRYU players give a gauge gain of 10.
        var seiryuCount = targets.Where(x => x.PlayerAttribute == UnitAttribute.SEIRYU).Count();
        //セイリューの数だけゲージを増加
        if (seiryuCount > 0)
        {
            // Skipped when no SEIRYU player exists; the buffs below are applied either way.
            yield return StartCoroutine(AttackGaugeCountUp(attacker, seiryuCount * 5));
        }
        foreach (var player in targets)
        {
            player.AddBuff(SlammerStatusTypes.AttackGaugeUp, 3, 1);
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Same as Skill158 but with an AttackGaugeUp buff of 5.
    /// </summary>
    IEnumerator Skill159(SlammerPlayer attacker)
    {
        var targets = GetAllPlayers();
        if (targets == null || targets.Count == 0)
        {
            yield break;
        }

        var seiryuCount = targets.Where(x => x.PlayerAttribute == UnitAttribute.SEIRYU).Count();
        //セイリューの数だけゲージを増加
        if (seiryuCount > 0)
        {
            yield return StartCoroutine(AttackGaugeCountUp(attacker, seiryuCount * 5));
        }

        foreach (var player in targets)
        {
            player.AddBuff(SlammerStatusTypes.AttackGaugeUp, 5, 1);
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Deals each enemy 30 percent of its current HP, then adds chain bonus slammers with first
    /// arguments 0, 1, 2 and 3, one each.
    /// </summary>
    IEnumerator Skill160(SlammerPlayer attacker)
    {
        //HPの30%ダメージ
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            // Damage comes from the target's HP rather than CalculationDamage, so the attacker's
            // attack stat plays no part; an enemy with HP 1000 takes 300.
            targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(Utility.Round(target.HP * 0.3), -1, DamageAttributeTypes.Normal)));
        }
        // HP is read while the list is built, before any damage lands.
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        // スラマー出現
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(0, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same as Skill160 but adds two chain bonus slammers for each first argument, 0 through 3.
    /// </summary>
    IEnumerator Skill161(SlammerPlayer attacker)
    {
        //HPの30%ダメージ
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(Utility.Round(target.HP * 0.3), -1, DamageAttributeTypes.Normal)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        // スラマー出現
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(0, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(0, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 5));
        yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Splits one pooled damage total evenly across all enemies, with a gimmick bonus of 1000 per
    /// gimmick slammer.
    /// </summary>
    IEnumerator Skill162(SlammerPlayer attacker)
    {
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        // The empty check comes before the division below, so targets.Count is never zero there.
        if (targets == null || targets.Count == 0)
        {
            yield break;
        }

        var totalDamage = CalculationDamageSkill162(attacker, 1000);
        // totalDamage is a double, so the split is fractional before rounding; 12000 over 3
        // enemies gives 4000 each.
        var damage = Utility.Round(totalDamage / targets.Count);
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(damage, -1, DamageAttributeTypes.Normal)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Sums an attack part and a gimmick part into one damage pool used by Skills 162 to 164.
    /// </summary>
    double CalculationDamageSkill162(SlammerPlayer attacker, int gimmickDamage)
    {
        double totalDamage = 0;
        // With a null attacker only the gimmick part counts.
        if (attacker != null)
        {
            // Counts distinct attributes across the players field, so three players with the same
            // attribute count as 1.
            int DistinctAttribute = players.Select(x => x.PlayerAttribute).Distinct().Count();
            // PlayerAttack 500 with 3 distinct attributes gives 500 * 2 * 3 = 3000.
            double attackDamage = attacker.PlayerAttack * 2 * DistinctAttribute;
            // The buff value scales the attack part, so a value of 0.2 turns 3000 into 3600.
            attackDamage += attackDamage * Singleton<BattleBridgeManager>.Instance.GetAttackBuffValue(attacker.BuffList, attacker.DeBuffList);

            totalDamage = attackDamage;
        }
        //持っているギミックスラマーの合計値ダメージ
        int gimmickCount = Singleton<CoinSlammerManager>.Instance.GetGimmickCoinSlammerCount();
        // Each gimmick slammer adds gimmickDamage; 2 slammers at 1000 add 2000, so the example
        // above totals 5600.
        totalDamage += gimmickCount * gimmickDamage;

        return totalDamage;
    }

    /// <summary>
    /// Same as Skill162 with 3000 per gimmick slammer.
    /// </summary>
    IEnumerator Skill163(SlammerPlayer attacker)
    {
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        if (targets == null || targets.Count == 0)
        {
            yield break;
        }

        var totalDamage = CalculationDamageSkill162(attacker, 3000);
        var damage = Utility.Round(totalDamage / targets.Count);
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(damage, -1, DamageAttributeTypes.Normal)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same as Skill162 with 5000 per gimmick slammer.
    /// </summary>
    IEnumerator Skill164(SlammerPlayer attacker)
    {
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        if (targets == null || targets.Count == 0)
        {
            yield break;
        }

        var totalDamage = CalculationDamageSkill162(attacker, 5000);
        var damage = Utility.Round(totalDamage / targets.Count);
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(damage, -1, DamageAttributeTypes.Normal)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Draws up Seiryu slammers first, then damages every enemy at multiplier 2.0 with -1 as the
    /// third argument; this is the reverse order of Skill145.
    /// </summary>
    IEnumerator Skill165(SlammerPlayer attacker)
    {
        // スラマー出現
        Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes> { CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeBigSeiryu });
        //DrawUpを開始したいポジションを変数Positionに渡す 
        var pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
        Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new UnityEngine.Vector3(pos.x, pos.y + 2.0f, pos.z));
        yield return new UnityEngine.WaitForSeconds(1.0f);

        // Enemies are fetched after the one-second wait, so the list reflects who is present at
        // that point.
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, -1, attacker, target)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same as Skill165 with multiplier 4.0.
    /// </summary>
    IEnumerator Skill166(SlammerPlayer attacker)
    {
        // スラマー出現
        Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes> { CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeBigSeiryu });
        //DrawUpを開始したいポジションを変数Positionに渡す 
        var pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
        Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new UnityEngine.Vector3(pos.x, pos.y + 2.0f, pos.z));
        yield return new UnityEngine.WaitForSeconds(1.0f);

        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, -1, attacker, target)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same as Skill165 with multiplier 8.0.
    /// </summary>
    IEnumerator Skill167(SlammerPlayer attacker)
    {
        // スラマー出現
        Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes> { CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeBigSeiryu });
        //DrawUpを開始したいポジションを変数Positionに渡す 
        var pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
        Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new UnityEngine.Vector3(pos.x, pos.y + 2.0f, pos.z));
        yield return new UnityEngine.WaitForSeconds(1.0f);

        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in targets)
        {
            targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8.0f, -1, attacker, target)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Changes each entry from GetGimmickCoinSlammerList to normal Genbu, one awaited change at a
    /// time, then raises the attacker's gauge by the count. Nothing happens when the count is zero.
    /// </summary>
    IEnumerator Skill168(SlammerPlayer attacker)
    {
        //全ての玄武ギミックスラマーをノーマル玄武化
        var gimmickCount = Singleton<CoinSlammerManager>.Instance.GetGimmickCoinSlammerCount();
        // 取得した玄武ギミックスラマーの個数分、攻撃ゲージを増加させる
        if (gimmickCount > 0)
        {
            // The list is fetched only when the count is positive.
            var gimmickCoinList = Singleton<CoinSlammerManager>.Instance.GetGimmickCoinSlammerList();
            foreach(var coinType in gimmickCoinList)
            {
                yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(coinType, CoinSlammerTypes.AttributeNormalGenbu));
            }
            // Uses the count read before any change ran, so later conversions do not alter the
            // gain.
            yield return StartCoroutine(AttackGaugeCountUp(attacker, gimmickCount));
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Same conversion as Skill168, then raises both the attacker's gauge and the gauge of one
    /// player from GetRandomActivePlayer by the gimmick count.
    /// </summary>
    IEnumerator Skill169(SlammerPlayer attacker)
    {
        //持っている玄武ギミックスラマーの数だけ発動者とランダムな味方1人の攻撃ゲージを増加
        var gimmickCount = Singleton<CoinSlammerManager>.Instance.GetGimmickCoinSlammerCount();
        // 取得した玄武ギミックスラマーの個数分、攻撃ゲージを増加させる
        if (gimmickCount > 0)
        {
            var gimmickCoinList = Singleton<CoinSlammerManager>.Instance.GetGimmickCoinSlammerList();
            foreach (var coinType in gimmickCoinList)
            {
                yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(coinType, CoinSlammerTypes.AttributeNormalGenbu));
            }
            yield return StartCoroutine(AttackGaugeCountUp(attacker, gimmickCount));
            // The attacker's PlayerNo is passed to the picker.
            SlammerPlayer target = GetRandomActivePlayer(attacker.PlayerNo);
            // When no player is returned, only the attacker gains gauge.
            if(target != null)
            {
                yield return StartCoroutine(AttackGaugeCountUp(target, gimmickCount));
            }
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Same conversion as Skill168, then raises the gauge of every player returned by GetAllPlayers
    /// by the gimmick count.
    /// </summary>
    IEnumerator Skill170(SlammerPlayer attacker)
    {
        //持っている玄武ギミックスラマーの数だけ味方全員の攻撃ゲージを増加
        var gimmickCount = Singleton<CoinSlammerManager>.Instance.GetGimmickCoinSlammerCount();
        // 取得した玄武ギミックスラマーの個数分、攻撃ゲージを増加させる
        if (gimmickCount > 0)
        {
            var gimmickCoinList = Singleton<CoinSlammerManager>.Instance.GetGimmickCoinSlammerList();
            foreach (var coinType in gimmickCoinList)
            {
                yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(coinType, CoinSlammerTypes.AttributeNormalGenbu));
            }
            // 味方全員にギミックスラマーの個数分の攻撃ゲージを補充
            var targets = GetAllPlayers();
            // The list is used without a null check here, unlike the other skills.
            if (targets.Count > 0)
            {
                foreach (var player in targets)
                {
                    // Each gauge coroutine is awaited in turn, so the players fill one after
                    // another.
                    yield return StartCoroutine(AttackGaugeCountUp(player, gimmickCount));
                }
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Draws up normal and big Genbu slammers, waits one second, then changes normal Suzaku
    /// slammers to normal Genbu and waits half a second.
    /// </summary>
    IEnumerator Skill172(SlammerPlayer attacker)
    {
        // ノーマル玄武と大きな玄武スラマーを出現させ、ノーマル朱雀をノーマル玄武に変える
        Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes> { CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeBigGenbu });
        //DrawUpを開始したいポジションを変数Positionに渡す 
        var pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
        Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new UnityEngine.Vector3(pos.x, pos.y + 2.0f, pos.z));
        yield return new UnityEngine.WaitForSeconds(1.0f);

        // Runs after the draw-up wait, so the conversion follows the draw-up.
        yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
        yield return new UnityEngine.WaitForSeconds(0.5f);
    }
}
