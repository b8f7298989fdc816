/*
 * Implements a run of battle skill coroutines on the player manager, each taking the acting
 * SlammerPlayer and running to completion before the caller resumes. Most skills build a list of
 * PlayerAttackDamageInfo entries, computing damage per enemy through CalculationDamage from the
 * attacker's PlayerAttack, and hand that list to the attacker's AttackDamageAction coroutine,
 * waited on via yield return StartCoroutine. Targets come either from EnemyManager.GetAllEnemies
 * or from a single EnemyManager.GetSingleTarget call. Follow-up steps run only after the attack
 * coroutine has finished: clearing paralysis from players, resetting enemy Attack buffs, buffing
 * players, or swapping slammer types through CoinSlammerManager.ChangeSlammer. Several skills end
 * with a short WaitForSeconds pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Effekseer;
using DG.Tweening;

public partial class PlayerManager : Singleton <PlayerManager> {
    #region スラマーのスキルに関する処理

	/// <summary>
	/// Hits every enemy returned by GetAllEnemies, computing damage once per enemy with 4.0f and 0
	/// as the second and third arguments of CalculationDamage. Skill35 to Skill37 follow the same
	/// shape with other argument pairs.
	/// </summary>
	private IEnumerator Skill34 (SlammerPlayer attacker) {
		List <EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		// Damage is worked out for each target separately because CalculationDamage receives the
		// target as well as the attacker; with three enemies the list ends up with three entries.
		// If GetAllEnemies returns an empty list, the list passed on is empty too.
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 0, attacker, target))
			);
		}

		// Yielding on the started coroutine makes this skill finish only once the attacker's
		// AttackDamageAction coroutine for targetInfos has completed.
		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

	/// <summary>
	/// Same all-enemy pattern as Skill34, but with 1.0f and 1 passed to CalculationDamage.
	/// </summary>
	private IEnumerator Skill35 (SlammerPlayer attacker) {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 1.0f, 1, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

	/// <summary>
	/// Passes 2.0f with 1, sitting between Skill35 and Skill37, which pass 1.0f and 4.0f with the
	/// same third argument.
	/// </summary>
	private IEnumerator Skill36 (SlammerPlayer attacker) {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 2.0f, 1, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

	/// <summary>
	/// Top of the trio using third argument 1; the only difference from Skill36 is 4.0f in place of
	/// 2.0f.
	/// </summary>
	private IEnumerator Skill37 (SlammerPlayer attacker) {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 1, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}
    
	/// <summary>
	/// Applies a paralysis status attack instead of normal damage to one enemy chosen by
	/// GetSingleTarget(-1). Skill39 and Skill40 are identical apart from the first argument to
	/// CreateParalysisAttackDamageInfo, which goes 1, 2, 3.
	/// </summary>
	private IEnumerator Skill38(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (-1);
		// The status info comes from StatusAttackDamageInfo.CreateParalysisAttackDamageInfo with
		// 1.0f and null as its other arguments. It goes to StatusAttackDamageAction rather than
		// AttackDamageAction, so no CalculationDamage value is involved.
		yield return StartCoroutine (attacker.StatusAttackDamageAction (new List<PlayerStatusAttackDamageInfo> () {
			new PlayerStatusAttackDamageInfo (target, StatusAttackDamageInfo.CreateParalysisAttackDamageInfo (1, 1.0f, null))
		}));
	}

	private IEnumerator Skill39(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (-1);
		yield return StartCoroutine (attacker.StatusAttackDamageAction (new List<PlayerStatusAttackDamageInfo> () {
			new PlayerStatusAttackDamageInfo (target, StatusAttackDamageInfo.CreateParalysisAttackDamageInfo (2, 1.0f, null))
		}));
	}

	private IEnumerator Skill40(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (-1);
		yield return StartCoroutine (attacker.StatusAttackDamageAction (new List<PlayerStatusAttackDamageInfo> () {
			new PlayerStatusAttackDamageInfo (target, StatusAttackDamageInfo.CreateParalysisAttackDamageInfo (3, 1.0f, null))
		}));
	}

	/// <summary>
	/// All-enemy damage again, this time with third argument 3; Skill41, Skill42 and Skill43 step
	/// the second argument through 1.0f, 2.0f and 4.0f.
	/// </summary>
	private IEnumerator Skill41(SlammerPlayer attacker)
    {
		List <EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 1.0f, 3, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

	private IEnumerator Skill42(SlammerPlayer attacker)
    {
		List <EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 2.0f, 3, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

	private IEnumerator Skill43(SlammerPlayer attacker)
    {
		List <EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 3, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

    /// <summary>
    /// Two-phase skill: it first damages all enemies with the same arguments as Skill35, then
    /// clears paralysis from players. Skill45 and Skill46 repeat it with 2.0f and 4.0f.
    /// </summary>
    private IEnumerator Skill44(SlammerPlayer attacker)
    {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

        List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (EnemyComponent target in targets)
        {
            targetInfos.Add(
                new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 1.0f, 1, attacker, target))
            );
        }

        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        // GetAllPlayers is called after the attack coroutine returns, so the paralysis cleanup
        // sees player state as it stands once the damage step is over.
        List<SlammerPlayer> playerTargets = GetAllPlayers();
        foreach (SlammerPlayer player in playerTargets)
        {
            // Only paralysed players are touched. For each one, the paralysis is reset, a
            // buff-removal particle effect is spawned at the player's CenterPosition, the
            // paralysis is cancelled, and the icon for that PlayerNo is reset. A player who is not
            // paralysed gets no effect and no icon change.
            if (player.IsParalysis)
            {
                player.ResetParalysis();
                NLParticleManager.Instance.GenerateBuffRemoveEffect(player.CenterPosition);
                player.CancelParalysis();
                ResetPlayerIcon(player.PlayerNo);
            }
        }

        // The one-second pause happens regardless of whether any player was paralysed.
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Same as Skill44, with 2.0f as the CalculationDamage argument.
    /// </summary>
    private IEnumerator Skill45(SlammerPlayer attacker)
    {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

        List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (EnemyComponent target in targets)
        {
            targetInfos.Add(
                new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 1, attacker, target))
            );
        }

        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        List<SlammerPlayer> playerTargets = GetAllPlayers();
        foreach (SlammerPlayer player in playerTargets)
        {
            if (player.IsParalysis)
            {
                player.ResetParalysis();
                NLParticleManager.Instance.GenerateBuffRemoveEffect(player.CenterPosition);
                player.CancelParalysis();
                ResetPlayerIcon(player.PlayerNo);
            }
        }

        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Same as Skill44, with 4.0f as the CalculationDamage argument.
    /// </summary>
    private IEnumerator Skill46(SlammerPlayer attacker)
    {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

        List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (EnemyComponent target in targets)
        {
            targetInfos.Add(
                new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, 1, attacker, target))
            );
        }

        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        List<SlammerPlayer> playerTargets = GetAllPlayers();
        foreach (SlammerPlayer player in playerTargets)
        {
            if (player.IsParalysis)
            {
                player.ResetParalysis();
                NLParticleManager.Instance.GenerateBuffRemoveEffect(player.CenterPosition);
                player.CancelParalysis();
                ResetPlayerIcon(player.PlayerNo);
            }
        }

        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Single-target damage on the enemy picked by GetSingleTarget(0), with the same 0 passed as
    /// the third argument to CalculationDamage. Skill48 and Skill49 double the second argument each
    /// step: 2.0f, 4.0f, 8.0f.
    /// </summary>
    private IEnumerator Skill47(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (0);
		// The list holds exactly one entry, so AttackDamageAction receives a single target.
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 2.0f, 0, attacker, target))
		}));
	}

	private IEnumerator Skill48(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (0);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 0, attacker, target))
		}));
	}

	private IEnumerator Skill49(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (0);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 8.0f, 0, attacker, target))
		}));
	}
    
	/// <summary>
	/// Performs no attack; it only waits for CoinSlammerManager to change slammers from
	/// AttributeNormalSuzaku to AttributeNormalByakko, and the attacker argument is not read.
	/// Skill51 and Skill52 make the same call.
	/// </summary>
	private IEnumerator Skill50(SlammerPlayer attacker)
    {
        yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalByakko));
	}

	private IEnumerator Skill51(SlammerPlayer attacker)
    {
        yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalByakko));
    }

    private IEnumerator Skill52(SlammerPlayer attacker)
    {
        yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalByakko));
    }

    /// <summary>
    /// All-enemy damage with third argument 2; Skill53 to Skill55 use 1.0f, 2.0f and 4.0f.
    /// </summary>
    private IEnumerator Skill53(SlammerPlayer attacker)
    {
		List <EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 1.0f, 2, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}
    
	private IEnumerator Skill54(SlammerPlayer attacker)
    {
		List <EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 2.0f, 2, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

	private IEnumerator Skill55(SlammerPlayer attacker)
    {
		List <EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

		List <PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo> ();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add (
				new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 2, attacker, target))
			);
		}

		yield return StartCoroutine (attacker.AttackDamageAction (targetInfos));
	}

    /// <summary>
    /// Single-target damage where the same value, 3, goes to both GetSingleTarget and
    /// CalculationDamage; Skill56 to Skill58 scale 2.0f, 4.0f, 8.0f. Skill65 to Skill67 repeat
    /// these exact calls.
    /// </summary>
    private IEnumerator Skill56(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 2.0f, 3, attacker, target))
		}));
	}

    private IEnumerator Skill57(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 3, attacker, target))
		}));
	}

    private IEnumerator Skill58(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 8.0f, 3, attacker, target))
		}));
	}

    /// <summary>
    /// Single-target damage with the same calls as Skill56, followed by an Attack buff for players
    /// matched by GetTypePlayers with the list {4}. Skill60 and Skill61 raise the buff value from
    /// 0.3f to 0.4f and 0.5f, alongside 4.0f and 8.0f for the damage.
    /// </summary>
    private IEnumerator Skill59(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 2.0f, 3, attacker, target))
		}));

		// The buff is applied only after the attack coroutine completes. When no player matches,
		// the loop does nothing, but the half-second wait below still follows.
		List <SlammerPlayer> targets = GetTypePlayers (new List<int> {4});
		foreach (SlammerPlayer player in targets)
        {
			// Each matching player gets AddBuff with type Attack, value 0.3f and 2 as the final
			// argument.
			player.AddBuff (SlammerStatusTypes.Attack, 0.3f, 2);
		}

        // Pause after the buffs are applied, before control returns to the caller.
        yield return new WaitForSeconds(0.5f);
    }
    
	private IEnumerator Skill60(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 3, attacker, target))
		}));

		List <SlammerPlayer> targets = GetTypePlayers (new List<int> {4});
		foreach (SlammerPlayer player in targets)
        {
			player.AddBuff (SlammerStatusTypes.Attack, 0.4f, 2);
		}

        yield return new WaitForSeconds(0.5f);
    }

	private IEnumerator Skill61(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 8.0f, 3, attacker, target))
		}));

		List <SlammerPlayer> targets = GetTypePlayers (new List<int> {4});
		foreach (SlammerPlayer player in targets) {
			player.AddBuff (SlammerStatusTypes.Attack, 0.5f, 2);
		}

        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Damages all enemies with -1 as the third argument to CalculationDamage, then resets each
    /// enemy's Attack buff. Skill63 and Skill64 use 2.0f and 4.0f in place of 1.0f.
    /// </summary>
    private IEnumerator Skill62(SlammerPlayer attacker)
    {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

        List<PlayerAttackDamageInfo> targetInfos = new List <PlayerAttackDamageInfo>();
        foreach (EnemyComponent target in targets)
        {
            targetInfos.Add(
                new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 1.0f, -1, attacker, target))
            );
        }

        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        // Iterates the same list captured before the attack, so the enemies whose Attack buff is
        // reset are exactly those present when the skill began. Every one of them gets a removal
        // effect at CenterPosition, since the effect call is not conditioned on any buff check.
        foreach (EnemyComponent enemy in targets) {
            enemy.ResetBuff(SlammerStatusTypes.Attack);
            NLParticleManager.Instance.GenerateBuffRemoveEffect(enemy.CenterPosition);
        }

        // One-second pause after the buff reset, taken even when the enemy list was empty.
        yield return new WaitForSeconds(1.0f);
	}

    private IEnumerator Skill63(SlammerPlayer attacker)
    {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

        List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (EnemyComponent target in targets)
        {
            targetInfos.Add(
                new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, -1, attacker, target))
            );
        }

        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        foreach (EnemyComponent enemy in targets)
        {
            enemy.ResetBuff(SlammerStatusTypes.Attack);
            NLParticleManager.Instance.GenerateBuffRemoveEffect(enemy.CenterPosition);
        }

        yield return new WaitForSeconds(1.0f);
    }

    private IEnumerator Skill64(SlammerPlayer attacker)
    {
        List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();

        List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (EnemyComponent target in targets)
        {
            targetInfos.Add(
                new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, -1, attacker, target))
            );
        }

        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

        foreach (EnemyComponent enemy in targets) {
            enemy.ResetBuff(SlammerStatusTypes.Attack);
            NLParticleManager.Instance.GenerateBuffRemoveEffect(enemy.CenterPosition);
        }

        yield return new WaitForSeconds(1.0f);
    }
    
	/// <summary>
	/// Same calls as Skill56: GetSingleTarget(3), then CalculationDamage with 2.0f and 3.
	/// </summary>
	private IEnumerator Skill65(SlammerPlayer attacker)
    {
        EnemyComponent target = EnemyManager.Instance.GetSingleTarget(3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
            new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 3, attacker, target))
		}));
	}

	private IEnumerator Skill66(SlammerPlayer attacker)
    {
        EnemyComponent target = EnemyManager.Instance.GetSingleTarget(3);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
            new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, 3, attacker, target))
		}));
	}

	private IEnumerator Skill67(SlammerPlayer attacker)
    {
        EnemyComponent target = EnemyManager.Instance.GetSingleTarget(3);
        yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
            new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8.0f, 3, attacker, target))
        }));
	}

	/// <summary>
	/// Single-target damage using 2 both for GetSingleTarget and as the third argument to
	/// CalculationDamage; Skill68 to Skill70 scale 2.0f, 4.0f, 8.0f.
	/// </summary>
	private IEnumerator Skill68(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (2);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 2.0f, 2, attacker, target))
		}));
	}

	private IEnumerator Skill69(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (2);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 4.0f, 2, attacker, target))
		}));
	}

    private IEnumerator Skill70(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (2);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
			new PlayerAttackDamageInfo (target, CalculationDamage (attacker.PlayerAttack, 8.0f, 2, attacker, target))
		}));
	}

    /// <summary>
    /// Buffs players matched by GetTypePlayers with {0, 1}, giving each both an Attack and a Heal
    /// status; no enemy is targeted. Skill72 and Skill73 raise both values together to 0.4f and
    /// 0.5f.
    /// </summary>
    private IEnumerator Skill71(SlammerPlayer attacker)
    {
		List <SlammerPlayer> targets = GetTypePlayers (new List<int> {0, 1});
		// With a null or empty result, the coroutine ends at once, so the half-second wait below
		// is skipped. Skill59, by contrast, just runs its loop zero times and still waits.
		if (targets == null || targets.Count == 0)
			yield break;

		foreach (SlammerPlayer player in targets) {
            // Both statuses are passed in one AddBuffs call. Each is built with the same value and
            // 2 as the last argument, for example Attack 0.3f and Heal 0.3f here.
            player.AddBuffs (new List <SlammerStatus> () {
				new SlammerStatus (SlammerStatusTypes.Attack, 0.3f, 2),
				new SlammerStatus (SlammerStatusTypes.Heal, 0.3f, 2)
			});
		}

        yield return new WaitForSeconds(0.5f);
    }
    
	private IEnumerator Skill72(SlammerPlayer attacker)
    {
		List <SlammerPlayer> targets = GetTypePlayers (new List<int> {0, 1});
		if (targets == null || targets.Count == 0)
			yield break;

		foreach (SlammerPlayer player in targets) {
			player.AddBuffs (new List <SlammerStatus> () {
			    new SlammerStatus (SlammerStatusTypes.Attack, 0.4f, 2),
			    new SlammerStatus (SlammerStatusTypes.Heal, 0.4f, 2)
			});
		}

        yield return new WaitForSeconds(0.5f);
    }

    private IEnumerator Skill73(SlammerPlayer attacker)
    {
		List <SlammerPlayer> targets = GetTypePlayers (new List<int> {0, 1});
		if (targets == null || targets.Count == 0)
			yield break;

		foreach (SlammerPlayer player in targets) {
			player.AddBuffs (new List <SlammerStatus> () {
			    new SlammerStatus (SlammerStatusTypes.Attack, 0.5f, 2),
			    new SlammerStatus (SlammerStatusTypes.Heal, 0.5f, 2)
			});
		}

        yield return new WaitForSeconds(0.5f);
    }

	/// <summary>
	/// Single-target damage on GetSingleTarget(0), then a slammer change from Jammer to
	/// AttributeNormalGenbu. Skill75 and Skill76 use 4.0f and 8.0f for the damage.
	/// </summary>
	private IEnumerator Skill74(SlammerPlayer attacker)
	{
        EnemyComponent target = EnemyManager.Instance.GetSingleTarget(0);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
            new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 0, attacker, target))
		}));

		// The slammer change starts only after the attack coroutine has completed, so the two
		// steps never overlap.
		yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalGenbu));
	}

	private IEnumerator Skill75(SlammerPlayer attacker)
	{
        EnemyComponent target = EnemyManager.Instance.GetSingleTarget(0);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
            new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, 0, attacker, target))
		}));

		yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalGenbu));
	}

    private IEnumerator Skill76(SlammerPlayer attacker)
	{
        EnemyComponent target = EnemyManager.Instance.GetSingleTarget(0);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
            new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8.0f, 0, attacker, target))
		}));

		yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalGenbu));
	}

	/// <summary>
	/// Buffs only the acting player, not the party, with an Attack buff of 0.3f and 3 as the final
	/// argument, where the party buff skills pass 2. Skill78 and Skill79 use 0.4f and 0.5f.
	/// </summary>
	private IEnumerator Skill77(SlammerPlayer attacker)
	{
		attacker.AddBuff (SlammerStatusTypes.Attack, 0.3f, 3);
        // With no target lookup, this skill always applies its buff and always waits half a
        // second.
        yield return new WaitForSeconds(0.5f);
    }

	private IEnumerator Skill78(SlammerPlayer attacker)
	{
		attacker.AddBuff (SlammerStatusTypes.Attack, 0.4f, 3);
        yield return new WaitForSeconds(0.5f);
    }

	private IEnumerator Skill79(SlammerPlayer attacker)
	{
		attacker.AddBuff (SlammerStatusTypes.Attack, 0.5f, 3);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Single-target damage with 2 for targeting and as the third CalculationDamage argument. Once
    /// the attack finishes, the slammer changes from AttributeNormalGenbu to AttributeNormalSeiryu.
    /// </summary>
    private IEnumerator Skill80(SlammerPlayer attacker)
    {
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (2);
		yield return StartCoroutine (attacker.AttackDamageAction (new List <PlayerAttackDamageInfo> () {
            new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 2, attacker, target))
		}));
		yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSeiryu));
	}
    #endregion スラマーのスキルに関する処理
}
