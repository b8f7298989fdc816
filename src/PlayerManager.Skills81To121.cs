/*
 * Implements skills 81 to 121 as coroutines, each taking the acting SlammerPlayer and chaining
 * calls into EnemyManager, CoinSlammerManager, NLParticleManager and the player objects. Most
 * skills follow one of a few shapes. Some pick enemies, build damage entries with
 * CalculationDamage and await the attacker's damage action. Some swap coin slammer types through
 * awaited ChangeSlammer calls. Others apply buffs, heals or status clears to a set of players,
 * then pause so the effect can play. Every StartCoroutine call is awaited with yield return, so
 * each step finishes before the next begins, and the tiers within a group mostly differ in a
 * single number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PlayerManager : Singleton<PlayerManager> {
	// 81:攻撃後に硬貨磁石が玄武から青竜になる
	private IEnumerator Skill81(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// The same integer (2) is passed to GetSingleTarget and as CalculationDamage's third
		// argument. The list holds a single entry, so only that enemy is handed to
		// AttackDamageAction. The slammer swap below starts only after this attack coroutine has
		// finished.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4f, 2, attacker, target)) }));
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSeiryu));
	}

	// 82:攻撃後に硬貨磁石が玄武から青竜になる
	private IEnumerator Skill82(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// Identical to skill 81 except that the float given to CalculationDamage is 8f instead of
		// 4f, so keep the two in step if the shape changes.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8f, 2, attacker, target)) }));
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSeiryu));
	}

	// 83:「ヒールポーション小」を使用して回復（特殊回復）
	private IEnumerator Skill83(SlammerPlayer attacker) {
		// 回復
		HealFixedValue(5000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 84:「ヒールポーション中」を使用して回復（特殊回復）
	private IEnumerator Skill84(SlammerPlayer attacker) {
		// 回復
		HealFixedValue(10000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 85:「ヒールポーション大」を使用して回復（特殊回復）
	private IEnumerator Skill85(SlammerPlayer attacker) {
		// 回復
		HealFixedValue(15000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 86:攻撃後にヒールポーション小を使用して回復（特殊回復）
	private IEnumerator Skill86(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// Skills 86, 87 and 88 share this shape and the 5000 heal. Only the float passed to
		// CalculationDamage changes: 2f here, then 4f and 8f in the next two.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2f, 2, attacker, target)) }));
		// 回復
		HealFixedValue(5000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 87:攻撃後にヒールポーション小を使用して回復（特殊回復）
	private IEnumerator Skill87(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// Middle tier at 4f, with the heal unchanged at 5000.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4f, 2, attacker, target)) }));
		// 回復
		HealFixedValue(5000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 88:攻撃後にヒールポーション小を使用して回復（特殊回復）
	private IEnumerator Skill88(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// Top tier at 8f. The heal is still the fixed 5000 passed below and does not scale with
		// the attack.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8f, 2, attacker, target)) }));
		// 回復
		HealFixedValue(5000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 89:自分以外の青龍の全てのキャラにレーダーセットのバフを付ける
	private IEnumerator Skill89(SlammerPlayer attacker) {
		// バフを取得
		List<SlammerPlayer> targets = GetPlayersOfAttribute(0);
		// ステータスアップ付与
		foreach (SlammerPlayer player in targets) {
			// GetPlayersOfAttribute(0) alone decides who is buffed, and the attacker is not passed
			// to it. Any exclusion of the caster therefore rests on that method. Each target gets
			// an Attack buff of 0.3 with 3 as the last argument, and skills 90 and 91 use 0.4 and
			// 0.5.
			player.AddBuff(SlammerStatusTypes.Attack, 0.3f, 3);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 90:自分以外の青龍の全てのキャラにレーダーセットのバフを付ける
	private IEnumerator Skill90(SlammerPlayer attacker) {
		// バフを取得
		List<SlammerPlayer> targets = GetPlayersOfAttribute(0);
		// ステータスアップ付与
		foreach (SlammerPlayer player in targets) {
			// Same as skill 89, with 0.4.
			player.AddBuff(SlammerStatusTypes.Attack, 0.4f, 3);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 91:自分以外の青龍の全てのキャラにレーダーセットのバフを付ける
	private IEnumerator Skill91(SlammerPlayer attacker) {
		// バフを取得
		List<SlammerPlayer> targets = GetPlayersOfAttribute(0);
		// ステータスアップ付与
		foreach (SlammerPlayer player in targets) {
			// Highest of the three tiers, at 0.5. The returned list is iterated directly.
			player.AddBuff(SlammerStatusTypes.Attack, 0.5f, 3);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 92:攻撃後に状態異常を回復
	private IEnumerator Skill92(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		// Here the integer is 1 for both target choice and damage. The target reference is held
		// across the awaited attack, so the buff reset below acts on the same enemy that was hit.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2f, 1, attacker, target)) }));
		// デババフ解除
		target.ResetAllBuff();
		// 演出
		Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(target.CenterPosition);
		// This one-second wait is longer than the half-second used after buffs and heals. It
		// covers the buff-removal particle spawned at the enemy's centre.
		yield return new WaitForSeconds(1f);
	}

	// 93:攻撃後に状態異常を回復
	private IEnumerator Skill93(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		// Second tier of this group, with float 4f.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4f, 1, attacker, target)) }));
		// デババフ解除
		target.ResetAllBuff();
		// 演出
		Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(target.CenterPosition);
		yield return new WaitForSeconds(1f);
	}

	// 94:攻撃後に状態異常を回復
	private IEnumerator Skill94(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		// Third tier at 8f. The target reset and effect are identical to skill 92.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8f, 1, attacker, target)) }));
		// デババフ解除
		target.ResetAllBuff();
		// 演出
		Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(target.CenterPosition);
		yield return new WaitForSeconds(1f);
	}

	// 95:中毒付与中攻撃
	private IEnumerator Skill95(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// CalculationDamage computes the damage first, then CreatePoisonAttackDamageInfo wraps it
		// with poison data (PoisonTypes.Level1, 2, 1f). StatusAttackDamageAction, rather than
		// AttackDamageAction, carries the poison part. There is no trailing wait, so the skill
		// ends when the action coroutine does.
		yield return StartCoroutine(attacker.StatusAttackDamageAction(new List<PlayerStatusAttackDamageInfo>() { new PlayerStatusAttackDamageInfo(target, StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level1, 2, 1f, CalculationDamage(attacker.PlayerAttack, 2f, 2, attacker, target))) }));
	}

	// 96:中毒付与中攻撃
	private IEnumerator Skill96(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// Only the damage float (4f) differs from skill 95; the poison arguments are shared.
		yield return StartCoroutine(attacker.StatusAttackDamageAction(new List<PlayerStatusAttackDamageInfo>() { new PlayerStatusAttackDamageInfo(target, StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level1, 2, 1f, CalculationDamage(attacker.PlayerAttack, 4f, 2, attacker, target))) }));
	}

	// 97:中毒付与中攻撃
	private IEnumerator Skill97(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(2);
		// Damage float 8f, with the same poison arguments.
		yield return StartCoroutine(attacker.StatusAttackDamageAction(new List<PlayerStatusAttackDamageInfo>() { new PlayerStatusAttackDamageInfo(target, StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level1, 2, 1f, CalculationDamage(attacker.PlayerAttack, 8f, 2, attacker, target))) }));
	}

	// 98:通常全体攻撃（低い）、通常単発攻撃、回復
	private IEnumerator Skill98(SlammerPlayer attacker) {
		// 攻撃
		List<EnemyComponent> enemyTargets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		// One entry is built per enemy from GetAllEnemies, each with its own CalculationDamage
		// call, so per-target values can differ. With no enemies the list stays empty and is still
		// passed to AttackDamageAction.
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		foreach (EnemyComponent enemy in enemyTargets) {
			targetInfos.Add(new PlayerAttackDamageInfo(enemy, CalculationDamage(attacker.PlayerAttack, 1f, 2, attacker, enemy)));
		}
		// All entries go in one call rather than one awaited call per enemy.
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalSeiryu));
		// The second swap runs only after the first has finished. Suzaku slammers are handled
		// first, then Byakko, both going to Seiryu.
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeNormalSeiryu));
		// ダメージ回復
		List<SlammerPlayer> playerTargets = GetTypePlayers(new List<int>() {2, 3});
		// When no player matches types 2 or 3, yield break ends the skill here. That skips both
		// the Counter calls and the closing one-second wait.
		if (playerTargets == null || playerTargets.Count == 0) {
			yield break;
		}
		foreach (var player in playerTargets) {
			player.Counter(2);
		}
		yield return new WaitForSeconds(1f);
	}

	// 99:通常全体攻撃（普通）、通常単発攻撃、回復
	private IEnumerator Skill99(SlammerPlayer attacker) {
		// 攻撃
		List<EnemyComponent> enemyTargets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		// Second tier of skill 98's shape, at 2f per enemy. Everything after the attack matches
		// skill 98.
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		foreach (EnemyComponent enemy in enemyTargets) {
			targetInfos.Add(new PlayerAttackDamageInfo(enemy, CalculationDamage(attacker.PlayerAttack, 2f, 2, attacker, enemy)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalSeiryu));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeNormalSeiryu));
		// ダメージ回復
		List<SlammerPlayer> playerTargets = GetTypePlayers(new List<int>() {2, 3});
		if (playerTargets == null || playerTargets.Count == 0) {
			yield break;
		}
		foreach (var player in playerTargets) {
			player.Counter(2);
		}
		yield return new WaitForSeconds(1f);
	}

	// 100:通常全体攻撃（高い）、通常単発攻撃、回復
	private IEnumerator Skill100(SlammerPlayer attacker) {
		// 攻撃
		List<EnemyComponent> enemyTargets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		// Third tier, at 4f per enemy.
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		foreach (EnemyComponent enemy in enemyTargets) {
			targetInfos.Add(new PlayerAttackDamageInfo(enemy, CalculationDamage(attacker.PlayerAttack, 4f, 2, attacker, enemy)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalSeiryu));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeNormalSeiryu));
		// ダメージ回復
		List<SlammerPlayer> playerTargets = GetTypePlayers(new List<int>() {2, 3});
		if (playerTargets == null || playerTargets.Count == 0) {
			yield break;
		}
		foreach (var player in playerTargets) {
			player.Counter(2);
		}
		yield return new WaitForSeconds(1f);
	}

	// 101:攻撃後に硬貨磁石が瞬着磁石から白虎になる
	private IEnumerator Skill101(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalByakko));
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		// The Jammer-to-Byakko swap is awaited before GetSingleTarget is called, so in code order
		// the swap comes before the attack. The integer 1 is used for both target and damage.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2f, 1, attacker, target)) }));
	}

	// 102:攻撃後に硬貨磁石が瞬着磁石から白虎になる
	private IEnumerator Skill102(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalByakko));
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		// 4f tier of the same sequence.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4f, 1, attacker, target)) }));
	}

	// 103:攻撃後に硬貨磁石が瞬着磁石から白虎になる
	private IEnumerator Skill103(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalByakko));
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		// 8f tier of the same sequence.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8f, 1, attacker, target)) }));
	}

	// 104:自分以外の攻撃と魔法の全てのキャラにガードセットのバフを付ける
	private IEnumerator Skill104(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
		// バフを取得
		List<SlammerPlayer> targets = GetTypePlayers(new List<int>() { 2, 3 });
		// ステータスアップ付与
		foreach (SlammerPlayer player in targets) {
			// The Suzaku-to-Genbu swap finishes before the player list is read. Each player from
			// GetTypePlayers({2, 3}) gets a DamageReduce buff of 0.3 with 2 as the last argument,
			// and skills 105 and 106 raise it to 0.4 and 0.5.
			player.AddBuff(SlammerStatusTypes.DamageReduce, 0.3f, 2);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 105:自分以外の攻撃と魔法の全てのキャラにガードセットのバフを付ける
	private IEnumerator Skill105(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
		// バフを取得
		List<SlammerPlayer> targets = GetTypePlayers(new List<int>() { 2, 3 });
		// ステータスアップ付与
		foreach (SlammerPlayer player in targets) {
			// Middle tier, at 0.4.
			player.AddBuff(SlammerStatusTypes.DamageReduce, 0.4f, 2);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 106:自分以外の攻撃と魔法の全てのキャラにガードセットのバフを付ける
	private IEnumerator Skill106(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
		// バフを取得
		List<SlammerPlayer> targets = GetTypePlayers(new List<int>() { 2, 3 });
		// ステータスアップ付与
		foreach (SlammerPlayer player in targets) {
			// Top tier, at 0.5.
			player.AddBuff(SlammerStatusTypes.DamageReduce, 0.5f, 2);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 107:攻撃後に全員に硬貨磁石アタック1バフ
	private IEnumerator Skill107(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalSuzaku));
		// 攻撃
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		foreach (EnemyComponent target in targets) {
			// After the Jammer-to-Suzaku swap, every enemy is hit with integer 3 and float 2f. The
			// list is empty if there are no enemies.
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2f, 3, attacker, target)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		// ステータスアップ付与
		List<SlammerPlayer> playerTargets = GetAllPlayers();
		foreach (SlammerPlayer player in playerTargets) {
			// The buff is applied after the awaited attack. It cannot affect that attack's damage,
			// which CalculationDamage already produced while the entries were built.
			player.AddBuff(SlammerStatusTypes.Attack, 0.3f, 2);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 108:攻撃後に全員に硬貨磁石アタック1バフ
	private IEnumerator Skill108(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalSuzaku));
		// 攻撃
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4f, 3, attacker, target)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		// ステータスアップ付与
		List<SlammerPlayer> playerTargets = GetAllPlayers();
		foreach (SlammerPlayer player in playerTargets) {
			// Same as skill 107 with 4f damage and a 0.4 buff.
			player.AddBuff(SlammerStatusTypes.Attack, 0.4f, 2);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 109:攻撃後に全員に硬貨磁石アタック1バフ
	private IEnumerator Skill109(SlammerPlayer attacker) {
		// 硬貨磁石変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalSuzaku));
		// 攻撃
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		foreach (EnemyComponent target in targets) {
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8f, 3, attacker, target)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		// ステータスアップ付与
		List<SlammerPlayer> playerTargets = GetAllPlayers();
		foreach (SlammerPlayer player in playerTargets) {
			// Same as skill 107 with 8f damage and a 0.5 buff.
			player.AddBuff(SlammerStatusTypes.Attack, 0.5f, 2);
		}
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 110:攻撃後にヒールポーション小を使用して回復（特殊回復）
	private IEnumerator Skill110(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(3);
		// Integer 3 for target and damage, float 2f, and a fixed 5000 heal. Skills 111 and 112
		// double the float each step and raise the heal to 10000 and 15000.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2f, 3, attacker, target)) }));
		// 回復
		HealFixedValue(5000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 111:攻撃後にヒールポーション中を使用して回復（特殊回復）
	private IEnumerator Skill111(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(3);
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4f, 3, attacker, target)) }));
		// 回復
		HealFixedValue(10000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 112:攻撃後にヒールポーション大を使用して回復（特殊回復）
	private IEnumerator Skill112(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(3);
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8f, 3, attacker, target)) }));
		// 回復
		HealFixedValue(15000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 113:状態異常回復
	private IEnumerator Skill113(SlammerPlayer attacker) {
		// 状態異常回復
		attacker.ResetPoison();
		// 演出
		Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(attacker.CenterPosition);
		// Only the attacker's poison is cleared, and only its own effect is spawned.
		yield return new WaitForSeconds(1f);
	}

	// 114:味方全体の状態異常回復
	private IEnumerator Skill114(SlammerPlayer attacker) {
		// バフ対象取得
		List<SlammerPlayer> playerTargets = GetAllPlayers();
		// 状態異常回復
		foreach (SlammerPlayer player in playerTargets) {
			// ResetPoison and its effect run per player inside the loop. The single one-second
			// wait after the loop lets all effects play together rather than one after another.
			player.ResetPoison();
			// 演出
			Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(player.CenterPosition);
		}
		yield return new WaitForSeconds(1f);
	}

	// 115:特殊回復
	private IEnumerator Skill115(SlammerPlayer attacker) {
		// 回復
		HealFixedValue(5000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 116:特殊回復
	private IEnumerator Skill116(SlammerPlayer attacker) {
		// 回復
		HealFixedValue(10000, true);
		// 演出
		yield return new WaitForSeconds(0.5f);
	}

	// 117:通常単発攻撃（低い）
	private IEnumerator Skill117(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(0);
		// Integer 0 for target and damage, with 2f; skill 118 uses 4f.
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2f, 0, attacker, target)) }));
	}

	// 118:通常単発攻撃（普通）
	private IEnumerator Skill118(SlammerPlayer attacker) {
		// 攻撃
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(0);
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>() { new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4f, 0, attacker, target)) }));
	}

	// 119:味方全体にMP全回復アタック3バフ（少し低い）
	private IEnumerator Skill119(SlammerPlayer attacker) {
        // Every player gets an Attack buff of 0.4 with 2 as the last argument, followed by a
        // half-second pause before DrawUpSlammer. Skill 120 differs only in using 0.5.
        var targets =GetAllPlayers();
        foreach (SlammerPlayer player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.4f, 2);
        }
        yield return new WaitForSeconds(0.5f);
		
		// DrawUpSlammer is called directly, not through StartCoroutine, so nothing here waits on
		// it. The one-second wait below is the only pause after it.
		Singleton<CoinSlammerManager>.Instance.DrawUpSlammer();

		Vector3 pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
		// The effect is placed 2 units above the BottomPosition transform, keeping x and z. A
		// bottom at (0, -3, 0) gives (0, -1, 0).
		Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y+2f, pos.z));
		yield return new WaitForSeconds(1f);


	}

	// 120:味方全体にMP全回復アタック3バフ（普通）
	private IEnumerator Skill120(SlammerPlayer attacker) {
        var targets =GetAllPlayers();
        foreach (SlammerPlayer player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.5f, 2);
        }
        yield return new WaitForSeconds(0.5f);
		
		Singleton<CoinSlammerManager>.Instance.DrawUpSlammer();

		Vector3 pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
		Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y+2f, pos.z));
		// Same closing sequence as skill 119: draw, magnet effect, then a one-second wait.
		yield return new WaitForSeconds(1f);

	}

	// 121:敵全体先制ドロップ率アップ付与3ターンダウンガード
	private IEnumerator Skill121(SlammerPlayer attacker) {
        var targets =Singleton<EnemyManager>.Instance.GetAllEnemies();
		var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (EnemyComponent target in targets) {
			// Damage bypasses CalculationDamage and the attacker's attack stat. Each enemy takes a
			// quarter of its HP value, rounded by Utility.Round, so 1000 HP gives 250. HP is read
			// while the list is built, before this hit lands.
			targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(Utility.Round(target.HP*0.25), -1, DamageAttributeTypes.Normal, false)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

		var coinSlammerManager = Singleton<CoinSlammerManager>.Instance;
		var dropUpBuffList = new List<CoinSlammerDropRateBuff>();
		dropUpBuffList.Add(new CoinSlammerDropRateBuff(CoinSlammerTypes.AttributeNormalGenbu, 0.5f, 4));
		dropUpBuffList.Add(new CoinSlammerDropRateBuff(CoinSlammerTypes.Explosion, 0.1f, 4));
		// The manager receives the Genbu 0.5 and Explosion 0.1 entries, each with 4 as the last
		// argument. The player-side work below runs only when AddBuff returns true.
		var successBuff = coinSlammerManager.AddBuff(dropUpBuffList);
		if(successBuff)
		{
			var allPlayers = GetAllPlayers();
			foreach (SlammerPlayer targetPlayer in allPlayers) {
				// RemoveBuffDropUp is called before AddBuffs, so the removal cannot strip the pair
				// just added. The DropUpGenbu and DropUpExplosion values mirror the manager
				// entries and should stay equal to them.
				targetPlayer.RemoveBuffDropUp();
				targetPlayer.AddBuffs(new List<SlammerStatus>(){new SlammerStatus(SlammerStatusTypes.DropUpGenbu, 0.5f,4), new SlammerStatus(SlammerStatusTypes.DropUpExplosion, 0.1f, 4)});
			}
			// The effect and its one-second wait happen only on success. A false result skips them
			// and goes straight to the attack buff.
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			yield return new WaitForSeconds(1f);
		}
		
		// ステータスアップ付与
		List<SlammerPlayer> playerTargets = GetTypePlayers(new List<int>() {2, 3});
		// As in skill 98, having no matching player ends the skill before the Attack buff and the
		// final half-second wait.
		if (playerTargets == null || playerTargets.Count == 0) {
			yield break;
		}
		foreach (var player in playerTargets) {
			// Each type 2 or 3 player gets an Attack buff of 0.3 with 3 as the last argument,
			// whether or not the drop-rate buff succeeded.
			player.AddBuff(SlammerStatusTypes.Attack, 0.3f, 3);
		}
		yield return new WaitForSeconds(0.5f);
	}
}
