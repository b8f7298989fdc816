/*
 * Holds the enemy action coroutines numbered 35 to 58 for the EnemyManager partial class. Most
 * follow one sequence: show the action name at the attacker for 1.2 seconds, hide it, do the
 * effect, then show a result message at enemyCenterTarget for enemyInfoViewTime seconds and hide
 * it. The effects come from PlayerManager for targets, from the attacker component for damage,
 * status, healing and counter, and from CoinSlammerManager for converting slammers. Nested work is
 * started with StartCoroutine and yielded, so each step finishes before the next begins. Several
 * actions pick a different behaviour by comparing the attacker's HpRatio with fixed thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyManager : Singleton<EnemyManager> {

    /// <summary>
    /// EnemyAction35
    /// </summary>
    IEnumerator EnemyAction35(EnemyComponent attacker, bool preAction)
    {
        var playerManager = Singleton<PlayerManager>.Instance;

        // The type ids 0 and 1 used to filter players here are the same ids passed to
        // GetUnitTypeName below, so the result message names exactly the types that are hit.
        List<int> types = new List<int>();
        types.Add(0);
        types.Add(1);

        // Targets are collected before any message is shown, so the players affected are the ones
        // that match at the start of the action.
        var targets = playerManager.GetTypePlayers(types);
        
        //アクション開始のメッセージを表示する
        ShowEnemyActionMessage("ヤンキー嫌い", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        //アクション開始のメッセージを非表示にする
        HideEnemyActionMessage();

        ShowEnemyActionMessage(string.Format("３ターン、\n{0}・{1}タイプの攻撃を受けなくなった",
            Singleton<DataManager>.Instance.GetUnitTypeName(0),
            Singleton<DataManager>.Instance.GetUnitTypeName(1)),
            enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();

        foreach (var target in targets)
        {
            // Each matched player gets an Attack debuff with value 1f. It lasts 3 when preAction
            // is true and 4 otherwise. If no player matched, the loop does nothing but both
            // messages have still been shown.
            target.AddDebuff(SlammerStatusTypes.Attack, 1f, (preAction) ? 3 : 4);
        }

        // A short 0.5 second pause after the debuffs, before control returns to the caller.
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// EnemyAction36
    /// </summary>
    IEnumerator EnemyAction36(EnemyComponent attacker)
    {
        //ターゲットを取る
        SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
        // A null target ends the action before any message is shown.
        if (target == null) yield break;
        
        // The threshold is inclusive. At HpRatio 0.5 the plain attack uses multiplier 2. At 0.49
        // the attack uses multiplier 3 and also passes an extra message and enemyInfoViewTime to
        // SingleAttackActionBeforeMessage.
        if(attacker.HpRatio >= 0.5f)
        {
            yield return StartCoroutine(SingleAttackAction(attacker, target, 2f, "腕試し", 1.2f, null, 0f));
        }
        else
        {
            yield return StartCoroutine(SingleAttackActionBeforeMessage(attacker, target, 3f, "腕試し", 1.2f, "ここからが本気だ！", enemyInfoViewTime));
        }
    }

    /// <summary>
    /// EnemyAction37
    /// </summary>
    IEnumerator EnemyAction37(EnemyComponent attacker, bool preAction)
    {
        //ターゲットを取る
        SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
        // Returning on a null target here skips the name message as well as the poison.
        if (target == null) yield break;

        //アクション開始のメッセージを表示する
        ShowEnemyActionMessage("毒手", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        //アクション開始のメッセージを非表示にする
        HideEnemyActionMessage();
        
        // Damage is calculated with multiplier 1f before the status attack is built, and it is
        // carried inside the poison info instead of being applied on its own.
        AttackDamageInfo damageInfo = CalculationDamage(1f, attacker, target, false);

        // The single entry is Level1 poison lasting 2 when preAction is true and 3 otherwise, with
        // the 0.3f value passed through as given.
        var statusAttack = attacker.StatusAttackDamageAction(new List<EnemyStatusAttackDamageInfo> { 
            new EnemyStatusAttackDamageInfo(target, 
            StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level1, (preAction) ? 2 : 3, 0.3f, damageInfo))
        });

        // Waiting for the status attack to finish ensures that statusAttack.Current holds the last
        // value that coroutine yielded.
        yield return StartCoroutine(statusAttack);

        // That last yielded value is cast to bool. The result message is shown only when it is
        // true, and nothing more is shown otherwise.
        if ((bool)statusAttack.Current)
        {

            ShowEnemyActionMessage("２ターンの間、毒状態になり\nダメージを受けてしまう", enemyCenterTarget.position);

            yield return new WaitForSeconds(enemyInfoViewTime);

            HideEnemyActionMessage();
        }

    }

    /// <summary>
    /// EnemyAction38
    /// </summary>
    IEnumerator EnemyAction38(EnemyComponent attacker)
    {
        //アクション開始のメッセージを表示する
        ShowEnemyActionMessage("白虎封じ", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        //アクション開始のメッセージを非表示にする
        HideEnemyActionMessage();

        //〜スラマーを〜スラマーへ変換
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeNormalSuzaku));

        // The conversion coroutine is awaited before this message, so the text appears only after
        // the board has changed. Actions 38 to 41 form a cycle: Byakko to Suzaku, Seiryu to Genbu,
        // Suzaku to Byakko and Genbu to Seiryu.
        ShowEnemyActionMessage("白虎スラマーが\n朱雀スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction39
    /// </summary>
    IEnumerator EnemyAction39(EnemyComponent attacker)
    {
        //アクション開始のメッセージを表示する
        ShowEnemyActionMessage("青龍封じ", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        //アクション開始のメッセージを非表示にする
        HideEnemyActionMessage();

        //〜スラマーを〜スラマーへ変換
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeNormalGenbu));

        // Same shape as action 38, converting Seiryu slammers into Genbu.
        ShowEnemyActionMessage("青龍スラマーが\n玄武スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction40
    /// </summary>
    IEnumerator EnemyAction40(EnemyComponent attacker)
    {
        //アクション開始のメッセージを表示する
        ShowEnemyActionMessage("朱雀封じ", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        //アクション開始のメッセージを非表示にする
        HideEnemyActionMessage();

        //〜スラマーを〜スラマーへ変換
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalByakko));

        // Same shape as action 38, converting Suzaku slammers into Byakko.
        ShowEnemyActionMessage("朱雀スラマーが\n白虎スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction41
    /// </summary>
    IEnumerator EnemyAction41(EnemyComponent attacker)
    {
        //アクション開始のメッセージを表示する
        ShowEnemyActionMessage("玄武封じ", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        //アクション開始のメッセージを非表示にする
        HideEnemyActionMessage();

        //〜スラマーを〜スラマーへ変換
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSeiryu));

        // Same shape as action 38, converting Genbu slammers into Seiryu.
        ShowEnemyActionMessage("玄武スラマーが\n青龍スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction42
    /// </summary>
    IEnumerator EnemyAction42(EnemyComponent attacker)
    {
        ShowEnemyActionMessage("封じ手【玄武・白虎】", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        HideEnemyActionMessage();

        // Two conversions into one target type run one after the other, because the second
        // StartCoroutine is not reached until the first has finished.
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSuzaku));

        // Byakko to Suzaku runs only after the Genbu conversion above has finished.
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeNormalSuzaku));

        ShowEnemyActionMessage("玄武スラマーと白虎スラマーが\n朱雀スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction43
    /// </summary>
    IEnumerator EnemyAction43(EnemyComponent attacker)
    {
        ShowEnemyActionMessage("封じ手【玄武・朱雀】", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        HideEnemyActionMessage();

        // Same two-step pattern as action 42, with Seiryu as the shared target.
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSeiryu));

        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalSeiryu));

        ShowEnemyActionMessage("玄武スラマーと朱雀スラマーが\n青龍スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction44
    /// </summary>
    IEnumerator EnemyAction44(EnemyComponent attacker)
    {
        ShowEnemyActionMessage("封じ手【青龍・白虎】", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        HideEnemyActionMessage();

        // Same two-step pattern, with Genbu as the shared target.
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeNormalGenbu));

        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeNormalGenbu));

        ShowEnemyActionMessage("青龍スラマーと白虎スラマーが\n玄武スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction45
    /// </summary>
    IEnumerator EnemyAction45(EnemyComponent attacker)
    {
        ShowEnemyActionMessage("封じ手【青龍・朱雀】", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        HideEnemyActionMessage();

        // Same two-step pattern, with Byakko as the shared target.
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeNormalByakko));

        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(
            CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalByakko));

        ShowEnemyActionMessage("青龍スラマーと朱雀スラマーが\n白虎スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction46
    /// </summary>
    IEnumerator EnemyAction46(EnemyComponent attacker)
    {
        ShowEnemyActionMessage("カウンターラッシュ", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        HideEnemyActionMessage();

        // Counter is called with 3 and returns a bool. Only a true result adds a one-second pause.
        // The result message below is shown either way.
        if(attacker.Counter(3))
        {
            yield return new WaitForSeconds(1f);
        }

        ShowEnemyActionMessage("２ターンの間、\nカウンター状態になった", enemyCenterTarget.position);
        
        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction47
    /// </summary>
    IEnumerator EnemyAction47(EnemyComponent attacker)
    {
        ShowEnemyActionMessage("ハート / デス", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        HideEnemyActionMessage();
        
        // Each entry pairs a slammer type with a count: 3 Heal and 2 Explosion.
        // RandomChangeSlammer receives the list in this order.
        List<ChangeCoinSlammerInfo> changeCoinSlammers = new List<ChangeCoinSlammerInfo>
        {
            new ChangeCoinSlammerInfo(CoinSlammerTypes.Heal, 3),
            new ChangeCoinSlammerInfo(CoinSlammerTypes.Explosion, 2)
        };

        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.RandomChangeSlammer(changeCoinSlammers));

        ShowEnemyActionMessage("ランダムでスラマーを３つ回復スラマー、\n２つ爆弾スラマーに変換された", enemyCenterTarget.position);

        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();
    }

    /// <summary>
    /// EnemyAction48
    /// </summary>
    IEnumerator EnemyAction48(EnemyComponent attacker)
    {
        // At HpRatio 0.5 or above this is a plain two-target attack. Below 0.5 it becomes a poison
        // attack on every player.
        if (attacker.HpRatio >= 0.5f)
        {
            List<SlammerPlayer> targets = new List<SlammerPlayer>();
            // Each pass is a separate GetRandomPlayer call, so nothing here stops the same player
            // being picked twice. A null stops the loop, so the list may hold fewer than two
            // players and is passed on as it is.
            for (int i = 0; i < 2; i++)
            {
                SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
                if (target == null) break;

                targets.Add(target);
            }

            // Multiplier 1f is applied per target by MultiAttackAction.
            yield return StartCoroutine(MultiAttackAction(attacker, targets, 1f, "攻撃", 1.2f));
        }
        else
        {
            ShowEnemyActionMessage("全体毒攻撃", attacker.CenterPosition);
            yield return new WaitForSeconds(1.2f);

            HideEnemyActionMessage();

            // The poison branch shows its name message first and only then checks for players.
            // With an empty list the action ends right after that message.
            List<SlammerPlayer> targets = Singleton<PlayerManager>.Instance.GetAllPlayers();
            if (targets.Count == 0) yield break;

            List<EnemyStatusAttackDamageInfo> attackResults = new List<EnemyStatusAttackDamageInfo>();

            foreach (var target in targets)
            {
                // Each player gets Level1 poison for 4 with the 0.4f value, carrying damage from
                // multiplier 1f calculated for that player.
                StatusAttackDamageInfo statusInfo = StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level1, 4, 0.4f, CalculationDamage(1f, attacker, target, false));
                attackResults.Add(new EnemyStatusAttackDamageInfo(target, statusInfo));
            }

            // All entries are passed in one call with a 0.15f second argument, which action 37
            // leaves out.
            var statusAttack = attacker.StatusAttackDamageAction(attackResults, 0.15f);
            yield return StartCoroutine(statusAttack);

            // As in action 37, the final yielded value decides whether the result message appears.
            if ((bool)statusAttack.Current)
            {
                ShowEnemyActionMessage("３ターンの間、毒状態になり\nダメージを受けてしまう", enemyCenterTarget.position);

                yield return new WaitForSeconds(enemyInfoViewTime);

                HideEnemyActionMessage();
            }
        }
    }

    /// <summary>
    /// EnemyAction49
    /// </summary>
    IEnumerator EnemyAction49(EnemyComponent attacker)
    {
        if (attacker.HpRatio >= 0.5f)
        {
            List<SlammerPlayer> targets = new List<SlammerPlayer>();
            for (int i = 0; i < 2; i++)
            {
                SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
                if (target == null) break;

                targets.Add(target);
            }

            yield return StartCoroutine(MultiAttackAction(attacker, targets, 1f, "攻撃", 1.2f));
        }
        else
        {
            // Action 49 matches action 48 except for the name message, the poison level and the
            // damage multiplier.
            ShowEnemyActionMessage("全体猛毒攻撃", attacker.CenterPosition);
            yield return new WaitForSeconds(1.2f);

            HideEnemyActionMessage();

            List<SlammerPlayer> targets = Singleton<PlayerManager>.Instance.GetAllPlayers();
            if (targets.Count == 0) yield break;

            List<EnemyStatusAttackDamageInfo> attackResults = new List<EnemyStatusAttackDamageInfo>();
            
            foreach (var target in targets)
            {
                // Level2 poison with multiplier 1.3f. The duration 4 and the 0.4f value match
                // action 48.
                StatusAttackDamageInfo statusInfo = StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level2, 4, 0.4f, CalculationDamage(1.3f, attacker, target, false));
                attackResults.Add(new EnemyStatusAttackDamageInfo(target, statusInfo));
            }
            
            var statusAttack = attacker.StatusAttackDamageAction(attackResults, 0.15f);
            yield return StartCoroutine(statusAttack);

            if ((bool)statusAttack.Current)
            {
                ShowEnemyActionMessage("３ターンの間、猛毒状態になり\nダメージを受けてしまう", enemyCenterTarget.position);

                yield return new WaitForSeconds(enemyInfoViewTime);

                HideEnemyActionMessage();
            }
        }
    }

    /// <summary>
    /// EnemyAction50
    /// </summary>
    IEnumerator EnemyAction50(EnemyComponent attacker)
    {
        if (attacker.HpRatio >= 0.5f)
        {
            List<SlammerPlayer> targets = new List<SlammerPlayer>();
            for (int i = 0; i < 2; i++)
            {
                SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
                if (target == null) break;

                targets.Add(target);
            }

            yield return StartCoroutine(MultiAttackAction(attacker, targets, 1f, "攻撃", 1.2f));
        }
        else
        {
            // Action 50 is the third step of the same family.
            ShowEnemyActionMessage("全体激毒攻撃", attacker.CenterPosition);
            yield return new WaitForSeconds(1.2f);

            HideEnemyActionMessage();

            List<SlammerPlayer> targets = Singleton<PlayerManager>.Instance.GetAllPlayers();
            if (targets.Count == 0) yield break;

            List<EnemyStatusAttackDamageInfo> attackResults = new List<EnemyStatusAttackDamageInfo>();
            foreach (var target in targets)
            {
                // Level3 poison with multiplier 1.5f. For example, for the same target the damage
                // multipliers across actions 48, 49 and 50 are 1, 1.3 and 1.5.
                StatusAttackDamageInfo statusInfo = StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level3, 4, 0.4f, CalculationDamage(1.5f, attacker, target, false));
                attackResults.Add(new EnemyStatusAttackDamageInfo(target, statusInfo));
            }

            var statusAttack = attacker.StatusAttackDamageAction(attackResults, 0.15f);
            yield return StartCoroutine(statusAttack);
            
            if ((bool)statusAttack.Current)
            {
                ShowEnemyActionMessage("３ターンの間、激毒状態になり\nダメージを受けてしまう", enemyCenterTarget.position);

                yield return new WaitForSeconds(enemyInfoViewTime);

                HideEnemyActionMessage();
            }
        }
    }

    /// <summary>
    /// EnemyAction51
    /// </summary>
    IEnumerator EnemyAction51(EnemyComponent attacker)
    {
        // The cut-off here is 0.3, not 0.5. An HpRatio of 0.3 still gives the two-target attack at
        // multiplier 2f.
        if (attacker.HpRatio >= 0.3f)
        {
            List<SlammerPlayer> targets = new List<SlammerPlayer>();
            for (int i = 0; i < 2; i++)
            {
                SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
                if (target == null) break;

                targets.Add(target);
            }

            yield return StartCoroutine(MultiAttackAction(attacker, targets, 2f, "強攻撃", 1.2f));
        }
        else
        {
            // The target is chosen before the name message, so a null target ends the action with
            // nothing shown.
            SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
            if (target == null) yield break;

            ShowEnemyActionMessage("麻痺攻撃", attacker.CenterPosition);
            yield return new WaitForSeconds(1.2f);

            HideEnemyActionMessage();

            // Paralysis with duration 3 and value 0.5f, carrying damage from multiplier 1.5f.
            var statusAttack = attacker.StatusAttackDamageAction(new List<EnemyStatusAttackDamageInfo> {
                    new EnemyStatusAttackDamageInfo(target, StatusAttackDamageInfo.CreateParalysisAttackDamageInfo(3, 0.5f, CalculationDamage(1.5f, attacker, target, false)))
                });

            yield return StartCoroutine(statusAttack);

            if ((bool)statusAttack.Current)
            {
                ShowEnemyActionMessage("２ターンの間、\n麻痺状態になり動けなくなった", enemyCenterTarget.position);

                yield return new WaitForSeconds(enemyInfoViewTime);

                HideEnemyActionMessage();
            }
        }
    }

    /// <summary>
    /// EnemyAction52
    /// </summary>
    IEnumerator EnemyAction52(EnemyComponent attacker)
    {
        //アクション開始のメッセージを表示する
        ShowEnemyActionMessage("クリティカルヒット", attacker.CenterPosition);
        yield return new WaitForSeconds(1.2f);

        //アクション開始のメッセージを非表示にする
        HideEnemyActionMessage();

        //弱点属性のプレイヤーを取得
        SlammerPlayer target = Singleton<PlayerManager>.Instance.GetWeakPlayer(attacker.EnemyAttribute);

        // The first hit goes to the player returned by GetWeakPlayer for the attacker's
        // EnemyAttribute, at multiplier 3f, and is skipped when that returns null.
        if (target != null)
            yield return StartCoroutine(SingleAttackAction(attacker, target, 3f));

        //ランダムで選ぶ
        var target2 = Singleton<PlayerManager>.Instance.GetRandomPlayer();

        // A second, independent random pick takes a 1.5f hit. It may be the same player as the
        // first target.
        if(target2 != null)
            yield return StartCoroutine(SingleAttackAction(attacker, target2, 1.5f));

        // The summary is shown whether or not either hit happened. The attribute name comes from
        // StrongAttribute, not from EnemyAttribute.
        ShowEnemyActionMessage(string.Format("{0}属性に大ダメージを与え、\nさらに攻撃を与えた", Utility.GetAttributeString(attacker.StrongAttribute)), 
            enemyCenterTarget.position);
        yield return new WaitForSeconds(enemyInfoViewTime);

        HideEnemyActionMessage();

        
    }

    /// <summary>
    /// EnemyAction53
    /// </summary>
    IEnumerator EnemyAction53(EnemyComponent attacker)
    {
        //体力割合を計算
        var hpRatio = attacker.HpRatio;

        // HpRatio is read once into a local so all four branches test the same value. The ranges
        // are 0.7 and up, 0.5 to below 0.7, 0.3 to below 0.5, and below 0.3. For example, 0.6
        // takes the random three-hit branch.
        if (hpRatio >= 0.7f)
        {
            List<SlammerPlayer> targets = new List<SlammerPlayer>();
            for (int i = 0; i < 3; i++)
            {
                // Each of the three picks first asks for a weak-attribute player and falls back to
                // a random one. The loop stops only when both return null.
                SlammerPlayer target = Singleton<PlayerManager>.Instance.GetWeakPlayer(attacker.EnemyAttribute);

                if(target == null)
                {
                    target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
                    if (target == null) break;
                }

                targets.Add(target);
            }

            yield return StartCoroutine(MultiAttackAction(attacker, targets, 
                1f, "リズムに乗るぜ〜", 1.2f, string.Format("{0}属性に\n３回攻撃", Utility.GetAttributeString(attacker.StrongAttribute)), enemyInfoViewTime ));
        }
        else if(hpRatio >= 0.5f && hpRatio < 0.7f)
        {
            // GetRandomPlayers is asked for 3 targets, and its list goes straight to
            // MultiAttackAction at multiplier 1.5f without a count check.
            List<SlammerPlayer> targets = Singleton<PlayerManager>.Instance.GetRandomPlayers(3);

            yield return StartCoroutine(MultiAttackAction(attacker, targets,
                1.5f, "なかなかやるねぇ〜", 1.2f, "ランダムに３回攻撃", enemyInfoViewTime));
        }
        else if(hpRatio >= 0.3f && hpRatio < 0.5f)
        {
            ShowEnemyActionMessage("小休止タイム！", attacker.CenterPosition);
            yield return new WaitForSeconds(1.2f);

            HideEnemyActionMessage();

            // Heal is called with 0.3f. There is no attack in this branch, only the two messages
            // around the heal.
            attacker.Heal(0.3f);

            ShowEnemyActionMessage("HPを３０％回復した", enemyCenterTarget.position);

            yield return new WaitForSeconds(enemyInfoViewTime);

            HideEnemyActionMessage();
        }
        else if (hpRatio < 0.3f)
        {
            // Only this branch ends early on an empty player list. It then hits every player at
            // 1.5f and passes an extra trailing 0.
            List<SlammerPlayer> targets = Singleton<PlayerManager>.Instance.GetAllPlayers();
            if (targets.Count == 0) yield break;

            yield return StartCoroutine(MultiAttackAction(attacker, targets,
                1.5f, "回していくぜ！！", 1.2f, "全体にダメージを与えた", enemyInfoViewTime, 0));
        }
    }

    /// <summary>
    /// EnemyAction54
    /// </summary>
    IEnumerator EnemyAction54(EnemyComponent attacker)
    {
        //ターゲットを取る
        SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
        // A null target ends the action before the name message.
        if (target == null) yield break;

        yield return StartCoroutine(SingleAttackAction(attacker, target, 1f, "一撃", 1.2f));
    }

    /// <summary>
    /// EnemyAction55
    /// </summary>
    IEnumerator EnemyAction55(EnemyComponent attacker)
    {
        List<SlammerPlayer> targets = new List<SlammerPlayer>();
        for (int i = 0; i < 2; i++)
        {
            SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
            if (target == null) break;

            targets.Add(target);
        }

        // Unlike actions 48 to 51, an empty list ends these multi-hit actions before
        // MultiAttackAction is called.
        if (targets.Count == 0) yield break;

        // Actions 55, 56 and 57 trade hit count for power: 2 hits at 0.7f, 3 at 0.5f and 4 at
        // 0.4f.
        yield return StartCoroutine(MultiAttackAction(attacker, targets, 0.7f, "二撃", 1.2f));
    }

    /// <summary>
    /// EnemyAction56
    /// </summary>
    IEnumerator EnemyAction56(EnemyComponent attacker)
    {

        List<SlammerPlayer> targets = new List<SlammerPlayer>();
        for (int i = 0; i < 3; i++)
        {
            SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
            if (target == null) break;

            targets.Add(target);
        }

        if (targets.Count == 0) yield break;

        yield return StartCoroutine(MultiAttackAction(attacker, targets, 0.5f, "三撃", 1.2f));
    }

    /// <summary>
    /// EnemyAction57
    /// </summary>
    IEnumerator EnemyAction57(EnemyComponent attacker)
    {
        List<SlammerPlayer> targets = new List<SlammerPlayer>();
        for (int i = 0; i < 4; i++)
        {
            SlammerPlayer target = Singleton<PlayerManager>.Instance.GetRandomPlayer();
            if (target == null) break;

            targets.Add(target);
        }

        if (targets.Count == 0) yield break;

        yield return StartCoroutine(MultiAttackAction(attacker, targets, 0.4f, "四撃", 1.2f));
    }

    /// <summary>
    /// EnemyAction58
    /// </summary>
    IEnumerator EnemyAction58(EnemyComponent attacker)
    {
        List<SlammerPlayer> targets = Singleton<PlayerManager>.Instance.GetAllPlayers();
        if (targets.Count == 0) yield break;

        // Every player is hit with multiplier 100f. The trailing null, 0 and 0f are passed to
        // MultiAttackAction as given.
        yield return StartCoroutine(MultiAttackAction(attacker, targets, 100f, "終撃", 1.2f, null, 0, 0f));
    }

}
