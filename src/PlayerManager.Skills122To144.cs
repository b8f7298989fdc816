/*
 * Defensive skills 122 to 144 of the player manager, each written as a Unity coroutine that must
 * be run with StartCoroutine so that its WaitForSeconds pauses can pace the effects. Many skills
 * follow one path. They read enemies from the EnemyManager singleton and build a
 * PlayerAttackDamageInfo list. They wait on attacker.AttackDamageAction, ask CoinSlammerManager to
 * add coin drop-rate buffs and copy those buffs as statuses onto every player, then give attack
 * buffs to players picked by type or attribute. All shared state lives in the EnemyManager,
 * CoinSlammerManager and NLParticleManager singletons and in the player list from GetAllPlayers.
 * Skills in the same group differ only in their numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// プレイヤーを管理する
/// </summary>
public partial class PlayerManager : Singleton<PlayerManager>
{
	#region Skill防御

	
	#region 攻撃系Skill + ドロップ率UpSkill

	/// <summary>
	/// 防御スキル122（統制龍・命）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill122(SlammerPlayer attacker)
	{
		//敵取得
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		foreach (EnemyComponent target in targets)
		{
			// Damage comes from the enemy's own HP, not from the attacker's attack stat:
			// Utility.Round(HP * 0.35), so an enemy with HP 1000 takes 350. The -1 and false are
			// passed through unchanged, and every enemy gets the Normal damage attribute.
			targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(Utility.Round(target.HP * 0.35), -1, DamageAttributeTypes.Normal, false)));
		}
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
			new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.AttributeNormalGenbu, 0.5f, 4),
				new CoinSlammerDropRateBuff(CoinSlammerTypes.Explosion, 0.1f, 4)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（統制龍・命）と（爆発）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（統制龍・命）と（爆発）を付与
				targetPlayer.AddBuffs(
						    new List<SlammerStatus>(){
							    new SlammerStatus(SlammerStatusTypes.DropUpGenbu, 0.5f, 4),
							    new SlammerStatus(SlammerStatusTypes.DropUpExplosion, 0.1f, 4)
						    });
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// This block runs only when CoinSlammerManager.AddBuff returns true. If it returns
			// false, no player status is touched and there is no effect and no wait. Each player's
			// RemoveBuffDropUp runs before AddBuffs, so older drop-up statuses are replaced rather
			// than stacked. The Genbu 0.5 and Explosion 0.1 values with count 4 match the
			// coin-side buffs.
			yield return new WaitForSeconds(1f);
		}

		//攻撃バフ対象タイプ
		List<int> types = new List<int>() { 
			2, 
			3 
		};
		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetTypePlayers(types);
		// The buff goes only to players returned for types 2 and 3. A null or empty result ends
		// the coroutine here and skips the closing 0.5 second wait.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			// Ending here means the skill's last visible step was the drop-rate effect, or the
			// attack if AddBuff refused.
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack buff 0.4f with 3, given once to each selected player. Skill123 uses 0.5f
			// here.
			player.AddBuff(SlammerStatusTypes.Attack, 0.4f, 3);
		}
		// This pause is reached only after at least one player was buffed.
		yield return new WaitForSeconds(0.5f);		
	}
	
	/// <summary>
	/// 防御スキル123（統制龍・止）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill123(SlammerPlayer attacker)
	{
		//敵取得
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		foreach (EnemyComponent target in targets)
		{
			// Same path as Skill122 but with half the enemy's HP: HP 1000 gives
			// Utility.Round(500.0) = 500 damage.
			targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(Utility.Round(target.HP * 0.5), -1, DamageAttributeTypes.Normal, false)));
		}
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
			new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.AttributeNormalGenbu, 0.5f, 4),
				new CoinSlammerDropRateBuff(CoinSlammerTypes.Explosion, 0.1f, 4)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（統制龍・命）と（爆発）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（統制龍・命）と（爆発）を付与
				targetPlayer.AddBuffs(
					new List<SlammerStatus>(){
						new SlammerStatus(SlammerStatusTypes.DropUpGenbu, 0.5f, 4),
						new SlammerStatus(SlammerStatusTypes.DropUpExplosion, 0.1f, 4)
					});
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// The wait follows only an accepted coin buff, as in Skill122.
			yield return new WaitForSeconds(1f);
		}

		//攻撃バフ対象タイプ
		List<int> types = new List<int>() { 
			2, 
			3 
		};
		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetTypePlayers(types);
		// Same type 2 and 3 filter as Skill122. With no match the skill ends without the
		// attack-buff wait.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			// Stops the coroutine before any attack buff is given.
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// The one numeric change from Skill122 besides the damage ratio: attack buff 0.5f
			// instead of 0.4f.
			player.AddBuff(SlammerStatusTypes.Attack, 0.5f, 3);
		}
		// Closing pause after the attack buffs.
		yield return new WaitForSeconds(0.5f);		
	}

	#endregion

	#region Buff系Skill
	/// <summary>
	/// 防御スキル124（統制龍・封）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill124(SlammerPlayer attacker)
	{
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		//全員のスキル封印解除
		foreach (SlammerPlayer target in targets)
		{
			//状態異常等をリセット
			target.ResetSkillSealed();
			// Every player, the attacker included, has its skill seal reset, and a removal effect
			// appears at its CenterPosition. The effects start together and share the single
			// one-second wait that follows.
			Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(target.CenterPosition);
		}
		// One wait covers all the removal effects spawned in the loop.
		yield return new WaitForSeconds(1f);

		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetPlayersOfAttribute(1);
		// Only attribute-1 players get the attack buff. Leaving here also skips the Counter(3)
		// loop below, so the counter step happens only when at least one attribute-1 player
		// exists.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			// Ends the coroutine before both the attack buff and the counter step.
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack buff 0.2f with 2. Skills 125 and 126 raise this to 0.3f and 0.4f.
			player.AddBuff(SlammerStatusTypes.Attack, 0.2f, 2);
		}
		// Pause between the attack buffs and the counter step.
		yield return new WaitForSeconds(0.5f);

		//全員プレイヤージャミングカウンターアクション
		foreach (SlammerPlayer target in targets)
		{
			// Counter(3) runs on the same player list fetched at the start, not on the
			// attribute-filtered list, so every player acts.
			target.Counter(3);
		}
		// Final pause after the counter step.
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// 防御スキル125（統制龍・壊）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill125(SlammerPlayer attacker)
	{
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		//全員のスキル封印解除
		foreach (SlammerPlayer target in targets)
		{
			//状態異常等をリセット
			target.ResetSkillSealed();
			// Same seal reset and per-player removal effect as Skill124.
			Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(target.CenterPosition);
		}
		yield return new WaitForSeconds(1f);

		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetPlayersOfAttribute(1);
		// As in Skill124, having no attribute-1 player also skips the counter step.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack buff 0.3f with 2, the only number that differs from Skill124.
			player.AddBuff(SlammerStatusTypes.Attack, 0.3f, 2);
		}
		yield return new WaitForSeconds(0.5f);

		//全員プレイヤージャミングカウンターアクション
		foreach (SlammerPlayer target in targets)
		{
			// Each player from the first GetAllPlayers call runs Counter(3).
			target.Counter(3);
		}
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// 防御スキル126（統制龍・轟）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill126(SlammerPlayer attacker)
	{
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		//全員のスキル封印解除
		foreach (SlammerPlayer target in targets)
		{
			//状態異常等をリセット
			target.ResetSkillSealed();
			// Same seal reset and removal effect as Skill124.
			Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(target.CenterPosition);
		}
		yield return new WaitForSeconds(1f);

		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetPlayersOfAttribute(1);
		// With no attribute-1 player the coroutine ends before both the buff and the counter step.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack buff 0.4f with 2, the highest of the three seal-reset skills.
			player.AddBuff(SlammerStatusTypes.Attack, 0.4f, 2);
		}
		yield return new WaitForSeconds(0.5f);

		//全員プレイヤージャミングカウンターアクション
		foreach (SlammerPlayer target in targets)
		{
			// The counter step reuses the full player list.
			target.Counter(3);
		}
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// 防御スキル127（統制龍・早）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill127(SlammerPlayer attacker)
	{
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		//全員のスキル発動回数－１（自分除く）
		foreach (SlammerPlayer target in targets)
		{
			//自分は除く
			if (attacker.PlayerNo == target.PlayerNo)
			{
				// The attacker is recognised by matching PlayerNo, so its own skill count and
				// effect are skipped while every other player is handled.
				continue;
			}
			//スキル発動回数－１
			target.SubtractSkillCount(1);
			// The time effect is spawned only for players whose count was lowered.
			Singleton<NLParticleManager>.Instance.GenerateTimeFastEffect(target.CenterPosition);
		}
		// This wait runs even when the attacker is the only player and the loop changed nothing.
		yield return new WaitForSeconds(1.5f);

		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetPlayersOfAttribute(3);
		// This group filters on attribute 3. With no match the skill ends without an attack buff.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack buff 0.3f with 2. Skills 128 and 129 use 0.4f and 0.5f.
			player.AddBuff(SlammerStatusTypes.Attack, 0.3f, 2);
		}
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// 防御スキル128（統制龍・命）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill128(SlammerPlayer attacker)
	{
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		//全員のスキル発動回数－１（自分除く）
		foreach (SlammerPlayer target in targets)
		{
			//自分は除く
			if (attacker.PlayerNo == target.PlayerNo)
			{
				// Same self-exclusion by PlayerNo as Skill127.
				continue;
			}
			//スキル発動回数－１
			target.SubtractSkillCount(1);
			// One time effect for each player whose skill count went down.
			Singleton<NLParticleManager>.Instance.GenerateTimeFastEffect(target.CenterPosition);
		}
		yield return new WaitForSeconds(1.5f);
		
		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetPlayersOfAttribute(3);
		// Ends the skill when no attribute-3 player exists.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack buff 0.4f with 2.
			player.AddBuff(SlammerStatusTypes.Attack, 0.4f, 2);
		}
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// 防御スキル129（統制龍・遅）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill129(SlammerPlayer attacker)
	{
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		//全員のスキル発動回数－１（自分除く）
		foreach (SlammerPlayer target in targets)
		{
			//自分は除く
			if (attacker.PlayerNo == target.PlayerNo)
			{
				// The caster is skipped, and every other player loses 1 from its skill count.
				continue;
			}
			//スキル発動回数－１
			target.SubtractSkillCount(1);
			// The effect follows each decrement.
			Singleton<NLParticleManager>.Instance.GenerateTimeFastEffect(target.CenterPosition);
		}
		yield return new WaitForSeconds(1.5f);

		//攻撃バフ対象者
		List<SlammerPlayer> playerTargets = GetPlayersOfAttribute(3);
		// Same attribute-3 guard as skills 127 and 128.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack buff 0.5f with 2.
			player.AddBuff(SlammerStatusTypes.Attack, 0.5f, 2);
		}
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// 防御スキル130（統制龍バースト）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill130(SlammerPlayer attacker)
	{
		//敵取得
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		foreach (EnemyComponent target in targets)
		{
			//攻撃ダメージを与える
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 1.0f, 2, attacker, target)));
		}
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		
		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
			new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.AttributeNormalSeiryu, 0.5f, 3)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（機成竜）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（機成竜）を付与
				targetPlayer.AddBuff(SlammerStatusTypes.DropUpSeiryu, 0.5f, 3);
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// Here damage comes from CalculationDamage with the attacker's PlayerAttack and a 1.0f
			// factor. Skills 131 and 132 use 2.0f and 4.0f. The coin buff is a single Seiryu 0.5
			// entry with count 3, mirrored on each player through AddBuff. If AddBuff refuses, the
			// skill ends right after the attack with no extra wait.
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// 防御スキル131（統制龍バースト+）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill131(SlammerPlayer attacker)
	{
		//敵取得
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		foreach (EnemyComponent target in targets)
		{
			//攻撃ダメージを与える
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 2, attacker, target)));
		}
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		
		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
			new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.AttributeNormalSeiryu, 0.5f, 3)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（機成竜）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（機成竜）を付与
				targetPlayer.AddBuff(SlammerStatusTypes.DropUpSeiryu, 0.5f, 3);
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// Same as Skill130 except for the 2.0f damage factor.
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// 防御スキル132（統制龍バースト+2）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill132(SlammerPlayer attacker)
	{
		//敵取得
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		foreach (EnemyComponent target in targets)
		{
			//攻撃ダメージを与える
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, 2, attacker, target)));
		}
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		
		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
			new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.AttributeNormalSeiryu, 0.5f, 3)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（機成竜）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（機成竜）を付与
				targetPlayer.AddBuff(SlammerStatusTypes.DropUpSeiryu, 0.5f, 3);
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// Same as Skill130 except for the 4.0f damage factor, the largest of the three.
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// 防御スキル133(統制龍バースト・時)
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill133(SlammerPlayer attacker)
	{
		//敵取得
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		foreach (EnemyComponent target in targets)
		{
			//攻撃ダメージを与える
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 2.0f, 2, attacker, target)));
		}
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

		//敵取得（１体）
		EnemyComponent enemy = Singleton<EnemyManager>.Instance.GetSingleTarget(-1);
		// GetSingleTarget(-1) can give null, for example when no enemy is left after the all-enemy
		// attack. AddRecast(1), the effect and the wait then run only when an enemy was returned.
		if (enemy != null)
		{
			//ターゲット付与
			enemy.AddRecast(1);
			//時のエフェクト
			Singleton<NLParticleManager>.Instance.GenerateTimeSlowEffect(enemy.CenterPosition);
			// This wait is skipped when no single target was found.
			yield return new WaitForSeconds(1.5f);
		}
	}

	/// <summary>
	/// 防御スキル134（統制龍バースト・速)
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill134(SlammerPlayer attacker)
	{
		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
			new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.Explosion, 0.1f, 3)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（爆発）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（爆発）を付与
				targetPlayer.AddBuff(SlammerStatusTypes.DropUpExplosion, 0.1f, 3);
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// The drop-rate step comes first in this skill, and its wait happens only if AddBuff
			// accepted the Explosion 0.1 buff.
			yield return new WaitForSeconds(1f);
		}

		//敵取得（全体）
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//ターゲット付与
		foreach (EnemyComponent enemy in targets)
		{
			//ターゲット付与
			enemy.AddRecast(1);
			//時のエフェクト
			Singleton<NLParticleManager>.Instance.GenerateTimeSlowEffect(enemy.CenterPosition);
		}
		// The 1.5 second wait runs only when at least one enemy received AddRecast(1), so an empty
		// enemy list adds no pause.
		if (targets.Count > 0)
		{
			yield return new WaitForSeconds(1.5f);
		}

		//全員プレイヤー取得
		List<SlammerPlayer> playerTargets = GetAllPlayers();
		// With no players the skill ends before the attack buff.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Every player, not a filtered group, gets Attack 0.5f with 4.
			player.AddBuff(SlammerStatusTypes.Attack, 0.5f, 4);
		}
		// Closing pause after the attack buffs.
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// 防御スキル135(統制龍バースト・時+)
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill135(SlammerPlayer attacker)
	{
		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
			new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.Explosion, 0.1f, 3)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（爆発）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（爆発）を付与
				targetPlayer.AddBuff(SlammerStatusTypes.DropUpExplosion, 0.1f, 3);
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// Same drop-rate step as Skill134.
			yield return new WaitForSeconds(1f);
		}
		
		//敵取得（全体）
		List<EnemyComponent> targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//ターゲット付与
		foreach (EnemyComponent enemy in targets)
		{
			//ターゲット付与
			enemy.AddRecast(2);
			//時のエフェクト
			Singleton<NLParticleManager>.Instance.GenerateTimeSlowEffect(enemy.CenterPosition);
		}
		// Enemies here received AddRecast(2) rather than 1. The pause runs only if the list was
		// non-empty.
		if (targets.Count > 0)
		{
			// Pause for the time effects spawned on each enemy.
			yield return new WaitForSeconds(1.5f);
		}
		
		//全員プレイヤー取得
		List<SlammerPlayer> playerTargets = GetAllPlayers();
		// An empty player list ends the skill here.
		if (playerTargets == null || playerTargets.Count <= 0)
		{
			yield break;
		}
		//攻撃バフを付与
		foreach (SlammerPlayer player in playerTargets)
		{
			// Attack 0.7f with 4 for all players, up from 0.5f in Skill134.
			player.AddBuff(SlammerStatusTypes.Attack, 0.7f, 4);
		}
		// Closing pause.
		yield return new WaitForSeconds(0.5f);
	}


	/// <summary>
	/// 防御スキル136（統制龍・不屈）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill136(SlammerPlayer attacker)
	{
		//敵取得（１体）
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 4.0f, 1, attacker, target)));
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));

		//自身にHP回復付与
		attacker.AddBuff(SlammerStatusTypes.HPRegeneration, 0.03f, 6);
		// A single enemy from GetSingleTarget(1) takes CalculationDamage with factor 4.0f.
		// Afterwards only the attacker gets HPRegeneration 0.03f with 6. Skill137 doubles the
		// factor to 8.0f and uses 0.05f regeneration.
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// 防御スキル137（統制龍・無敗）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill137(SlammerPlayer attacker)
	{
		//敵取得（１体）
		EnemyComponent target = Singleton<EnemyManager>.Instance.GetSingleTarget(1);
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8.0f, 1, attacker, target)));
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		
		//自身にHP回復付与
		attacker.AddBuff(SlammerStatusTypes.HPRegeneration, 0.05f, 6);
		// Same sequence as Skill136 with the larger numbers.
		yield return new WaitForSeconds(0.5f);
	}
	#endregion

	#region チェインボーナス＋スキル発動
	/// <summary>
	/// 防御スキル138（統制龍バースト++）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill138(SlammerPlayer attacker)
	{
		//チェインボーナス１０
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 10));
		// Each AddChainBonusSlammer(1, 10) call is yielded on, so the five additions run one after
		// another, each finishing before the next starts.
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 10));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 10));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 10));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(1, 10));
		
		//全員プレイヤー取得
		List<SlammerPlayer> playerTargets = GetAllPlayers();
		// The paralysis flag is read before ResetStatus runs, so the branch below follows the
		// state each player had before the reset.
		foreach (SlammerPlayer player in playerTargets)
		{
			//麻痺の場合
			bool isParalysis = player.IsParalysis;
			//状態異常等をリセット
			player.ResetStatus();
			// A removal effect is shown at every player's position.
			Singleton<NLParticleManager>.Instance.GenerateBuffRemoveEffect(player.CenterPosition);
			
			//麻痺の場合
			if (isParalysis)
			{
				//麻痺解除
				player.CancelParalysis();
				//プレイヤー顔アイコン戻す
				ResetPlayerIcon(player.PlayerNo);
			}
		}
		// One shared wait after all players are reset.
		yield return new WaitForSeconds(1f);

		//コインスラマー上昇
		Singleton<CoinSlammerManager>.Instance.DrawUpSlammer();
		//マグネットエフェクト
		Vector3 pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
		// The magnet effect appears 2 units above NLParticleManager.BottomPosition. A bottom
		// position at y = -3 puts the effect at y = -1, with x and z unchanged.
		Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y + 2f, pos.z));
		//エフェクト待ち
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// 防御スキル139（統制龍バースト+++）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill139(SlammerPlayer attacker)
	{
		//敵取得
		List<EnemyComponent> enemyTargets = Singleton<EnemyManager>.Instance.GetAllEnemies();
		//プレイヤー攻撃ダメージ情報
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		//敵に攻撃
		foreach (EnemyComponent target in enemyTargets)
		{
			//攻撃ダメージを与える
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(attacker.PlayerAttack, 8.0f, 2, attacker, target)));
		}
		//攻撃ダメージを与える
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		//待ち時間
		yield return new WaitForSeconds(0.5f);
		
		//コインスラマー龍二変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AllChangeSlammer(CoinSlammerTypes.AttributeNormalSeiryu));
		//待ち時間
		yield return new WaitForSeconds(0.5f);
		
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		//全員プレイヤージャミングカウンターアクション
		foreach (SlammerPlayer target in targets)
		{
			// Every player runs Counter(5), a larger value than the 3 used by skills 124 to 126.
			// It comes after the 8.0f all-enemy attack and the awaited AllChangeSlammer to Seiryu.
			target.Counter(5);
		}
		// Final pause after the counter step.
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// 防御スキル140（機成竜スキル）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill140(SlammerPlayer attacker)
	{
		//コインスラマー追加
		CoinSlammerManager coinSlammerMgr = Singleton<CoinSlammerManager>.Instance;
		
		//コインスラマー追加（ドロップ率Buff）
		if (coinSlammerMgr.AddBuff(
				new List<CoinSlammerDropRateBuff>(){
				new CoinSlammerDropRateBuff(CoinSlammerTypes.AttributeNormalGenbu, 0.3f, 3)
			}))
		{
			//全員プレイヤー取得
			List<SlammerPlayer> allPlayers = GetAllPlayers();
			//全員にドロップ上昇（機成竜）を付与
			foreach (SlammerPlayer targetPlayer in allPlayers)
			{
				//状態異常等をリセット
				targetPlayer.RemoveBuffDropUp();
				//ドロップ上昇（機成竜）を付与
				targetPlayer.AddBuff(SlammerStatusTypes.DropUpGenbu, 0.3f, 3);
			}
			//コインスラマードロップ率BuffUpエフェクト
			Singleton<NLParticleManager>.Instance.GenerateBuffDropRateEffect(Singleton<EnemyManager>.Instance.CenterPosition);
			// The wait follows only an accepted Genbu 0.3 coin buff.
			yield return new WaitForSeconds(1f);
		}

		//龍一玄武へ変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
	}

	/// <summary>
	/// 防御スキル141（防御結界スキル）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill141(SlammerPlayer attacker)
	{
		//チェインボーナス５
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		// The three AddChainBonusSlammer(2, 5) calls run in sequence, each awaited. Skill142 makes
		// five such calls.
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		// Third and last chain-bonus call for this skill.
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		// With no players nothing is buffed and there is no wait. Otherwise attribute-2 players
		// get Attack 0.4f and DamageReduce 0.3f together through AddBuffs, and every other player
		// gets only DamageReduce 0.3f. All buffs use 3.
		if (targets == null || targets.Count <= 0)
		{
			yield break;
		}

		//全員にBuff付与
		foreach (SlammerPlayer player in targets)
		{
			//属性2は攻撃系Buffも付与
			if (player.PlayerAttribute == 2)
			{
				//攻撃系Buff＋防御系Buff
				player.AddBuffs(new List<SlammerStatus>()
				{ 
					new SlammerStatus(SlammerStatusTypes.Attack, 0.4f, 3),
					new SlammerStatus(SlammerStatusTypes.DamageReduce, 0.3f, 3)
				});
			}
			else 
			{
				//防御系Buff
				player.AddBuff(SlammerStatusTypes.DamageReduce, 0.3f, 3);
			}
		}
		// A single pause after all players are buffed.
		yield return new WaitForSeconds(0.5f);

	}

	/// <summary>
	/// 防御スキル142（防御結界スキル+）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill142(SlammerPlayer attacker)
	{
		//チェインボーナス５
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		// Chain bonuses continue one at a time until five calls have finished.
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
		
		//全員プレイヤー取得
		List<SlammerPlayer> targets = GetAllPlayers();
		// An empty player list ends the skill before any buff.
		if (targets == null || targets.Count <= 0)
		{
			yield break;
		}

		//全員にBuff付与
		foreach (SlammerPlayer player in targets)
		{
			//属性2は攻撃系Buffも付与
			if (player.PlayerAttribute == 2)
			{
				//攻撃系Buff＋防御系Buff
				player.AddBuffs(new List<SlammerStatus>()
				{ 
					new SlammerStatus(SlammerStatusTypes.Attack, 0.4f, 3),
					new SlammerStatus(SlammerStatusTypes.DamageReduce, 0.5f, 3)
				});
			}
			else 
			{
				//防御系Buff
				player.AddBuff(SlammerStatusTypes.DamageReduce, 0.5f, 3);
			}
		}
		// Same split as Skill141, but DamageReduce is 0.5f for every player.
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// 防御スキル143（インビジブルウォール）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill143(SlammerPlayer attacker)
	{
		//コインスラマー龍一玄武を朱雀へ変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSuzaku));
		//コインスラマージャミングを３つ朱雀二へ変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeBigSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeBigSuzaku, null, 3));
		//コインスラマー上昇（朱雀のみ）
		Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes>(){
			CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeBigSuzaku
		});

		// Both conversions, Genbu to Suzaku and up to three Jammer coins to big Suzaku, are
		// awaited before the DrawUpSlammer call filtered to the two Suzaku types. That call
		// therefore sees the board after both conversions.
		Vector3 pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
		// Same effect position as Skill138: 2 units above the bottom marker.
		Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y + 2f, pos.z));
		//エフェクト待ち
		yield return new WaitForSeconds(1f);
	}
	
	/// <summary>
	/// 防御スキル144（インビジブルウォール+）
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private IEnumerator Skill144(SlammerPlayer attacker)
	{
		//コインスラマー龍一玄武を朱雀へ変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalGenbu, CoinSlammerTypes.AttributeNormalSuzaku));
		//コインスラマージャミングを５つ朱雀二へ変更
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeBigSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeBigSuzaku, null, 5));
		//コインスラマー上昇（朱雀のみ）
		Singleton<CoinSlammerManager>.Instance.DrawUpSlammer(new List<CoinSlammerTypes>(){
			CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeBigSuzaku
		});
		
		// Same as Skill143 except that ChangeBigSlammer converts up to five Jammer coins instead
		// of three.
		Vector3 pos = Singleton<NLParticleManager>.Instance.BottomPosition.transform.position;
		// The magnet effect uses the same 2-unit upward offset.
		Singleton<NLParticleManager>.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y + 2f, pos.z));
		//エフェクト待ち
		yield return new WaitForSeconds(1f);
	}
	#endregion

	#endregion
}
