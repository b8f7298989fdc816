/*
 * Skill coroutines 173 to 208 of PlayerManager, each run with the acting SlammerPlayer as
 * attacker. Every skill reads or changes the coin field through CoinSlammerManager, the party
 * through GetAllPlayers and the player status calls, or the enemies through EnemyManager, and
 * several touch two of these in sequence. Timing comes from WaitForSeconds yields, and nested
 * effects are awaited with yield return StartCoroutine so each step finishes before the next
 * begins. GetTotalHealValue is the shared helper that Skill174 to 176 and Skill203 use to turn the
 * party's combined heal into a scaled integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// プレイヤー管理クラス
/// </summary>
public partial class PlayerManager : Singleton<PlayerManager> 
{

	///<summary>
	///玄武スラマーを引き寄せ、朱雀・青龍を玄武に変化させる
	///</summary>
	private IEnumerator Skill173(SlammerPlayer attacker){
		CoinSlammerManager SlammerHandler = CoinSlammerManager.Instance;
		// Both the normal and big AttributeNormalGenbu/AttributeBigGenbu types are pulled, so one
		// DrawUpSlammer call covers either size.
		List<CoinSlammerTypes> slammerTypes = new List<CoinSlammerTypes> 
		{
			CoinSlammerTypes.AttributeNormalGenbu,
			CoinSlammerTypes.AttributeBigGenbu
		};
		SlammerHandler.DrawUpSlammer(slammerTypes);

		// The magnet effect is spawned 2 units above BottomPosition; Skill197 and Skill198 use the
		// same offset.
		var pos = NLParticleManager.Instance.BottomPosition.transform.position;
		NLParticleManager.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y+2.0f, pos.z));
		yield return new WaitForSeconds(1.0f);

		// The two conversions are awaited one after the other, so the AttributeNormalSeiryu change
		// starts only after the AttributeNormalSuzaku change has finished.
		yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
		yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeNormalGenbu));
		yield return new WaitForSeconds(0.5f);
	}
	///<summary>
	///Guardianスキル SlammerStatus[AttackFixedValue + 1回する]
	///</summary>
	private IEnumerator Skill174(SlammerPlayer attacker){

		// 5% of the party's summed heal; for example a summed heal of 1000 gives
		// Utility.Round(50.0), a fixed attack bonus lasting 1 turn.
		int addValue = GetTotalHealValue(0.05);
		// A zero result skips both the buff and the half-second pause, so the coroutine ends at
		// once.
		if (addValue > 0) {
			attacker.AddBuff (SlammerStatusTypes.AttackFixedValue, addValue, 1);
			yield return new WaitForSeconds (0.5f);
		}
	}
	///<summary>
	///プレイヤー全員の回復値の合計に割合を掛けた値を返す
	///</summary>
	protected int GetTotalHealValue(double ratio){

		// Sums CalculationHeal for each player's PlayerHeal, then scales the integer total by
		// ratio and rounds it once at the end; with no players the total stays 0 and the result is
		// Utility.Round(0).
		int totalHealValue = 0;
		List<SlammerPlayer> players = GetAllPlayers ();
		foreach (SlammerPlayer player in players) {
			
			// Each player's heal passes through CalculationHeal with that player, so per-player
			// adjustments apply before summing rather than after scaling.
			totalHealValue += CalculationHeal (player.PlayerHeal, player);
		}

		// Rounding happens once on the scaled total, not per player; a total of 733 at ratio 0.1
		// gives Utility.Round(73.3).
		return Utility.Round (totalHealValue * ratio);
	}
	///<summary>
	///プレイヤー全員の回復値の合計の１０％を攻撃力に加算する
	///</summary>
	private IEnumerator Skill175(SlammerPlayer attacker){
		
		// Same pattern as Skill174 at 10%: a summed heal of 1000 yields 100 fixed attack for 1
		// turn.
		int addValue = GetTotalHealValue(0.1);
		if (addValue > 0) {
			attacker.AddBuff (SlammerStatusTypes.AttackFixedValue, addValue, 1);
			yield return new WaitForSeconds (0.5f);
		}
	}
	///<summary>
	///プレイヤー全員の回復値の合計の１５％を攻撃力に加算する
	///</summary>
	private IEnumerator Skill176(SlammerPlayer attacker){
		// 15% variant: a summed heal of 1000 yields 150 fixed attack for 1 turn.
		int addValue = GetTotalHealValue(0.15);
		if (addValue > 0) {
			attacker.AddBuff (SlammerStatusTypes.AttackFixedValue, addValue, 1);
			yield return new WaitForSeconds (0.5f);
		}
	}
	///<summary>
	///残り体力の１倍の攻撃。
	///</summary>
	private IEnumerator Skill177(SlammerPlayer attacker) {

		System.Collections.Generic.List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();
		// With no enemies the skill ends without any damage action or wait.
		if (targets == null || targets.Count == 0) {
			yield break;
		}

		// CurrentHp is the party HP held by this manager, so the base damage is taken as it stands
		// when the skill runs; 800 HP gives a base of 800 for every enemy.
		int baseDamage = CurrentHp;

		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		
		foreach (EnemyComponent target in targets) {
			// CalculationDamage runs separately for each enemy with the same base, so per-target
			// results can differ.
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(baseDamage, attacker, target)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
	}
	///<summary>
	///残り体力の２倍の攻撃。
	///</summary>
	private IEnumerator Skill178 (SlammerPlayer attacker) {
		
		System.Collections.Generic.List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();
		if (targets == null || targets.Count == 0) {
			yield break;
		}
		
		// Double the current HP: 800 HP gives a base of 1600 before CalculationDamage.
		int baseDamage = CurrentHp * 2;

		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		
		foreach (EnemyComponent target in targets) {
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(baseDamage, attacker, target)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
	}
	///<summary>
	///残り体力の３倍の攻撃。
	///</summary>
	private IEnumerator Skill179 (SlammerPlayer attacker) {
		
		System.Collections.Generic.List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();
		if (targets == null || targets.Count == 0) {
			yield break;
		}
		
		
		// Triple the current HP: 800 HP gives a base of 2400 before CalculationDamage.
		int baseDamage = CurrentHp * 3;

		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		
		foreach (EnemyComponent target in targets) {
			targetInfos.Add(new PlayerAttackDamageInfo(target, CalculationDamage(baseDamage, attacker, target)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
	}
	///<summary>
	///Guardianスキル SlammerStatus[Attack 1回する]　チェンジ４くれる
	///</summary>
	private IEnumerator Skill180(SlammerPlayer attacker){
		// Attack buff of 1.0 for 1 turn; Skill181 and Skill182 differ in using 2.0 and 3.0, and
		// the same number appears as the third argument of the reserve change below.
		attacker.AddBuff (SlammerStatusTypes.Attack, 1.0f, 1);
		yield return new WaitForSeconds(0.5f);
		// AddChainBonusSlammer is awaited for indices 0 to 3 in turn, each with 5, so the four
		// additions play in order rather than together.
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (0, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (1, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (2, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (3, 5));
		// Both reserve actions are only registered here; a paralysis entry for the attacker alone
		// and a Decay to Unknown coin change entry, each with the listed counts.
		PlayerManager.Instance.AddReserveActionParalysis (new ReserveActionParalysis (new List<SlammerPlayer>{ attacker }, 1, 1));
		PlayerManager.Instance.AddReserveActionChangeCoinSlammer (new ReserveActionChangeCoinSlammer (CoinSlammerTypes.Decay, CoinSlammerTypes.Unknown, 1, 1));

	}
	///<summary>
	///Guardianスキル SlammerStatus[Attack 1回する]　チェンジ4くれる
	///</summary>
	private IEnumerator Skill181(SlammerPlayer attacker){
		// Attack buff of 2.0; the rest matches Skill180 except the reserve change's third argument
		// of 2.
		attacker.AddBuff (SlammerStatusTypes.Attack, 2.0f, 1);
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (0, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (1, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (2, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (3, 5));
		PlayerManager.Instance.AddReserveActionParalysis (new ReserveActionParalysis (new List<SlammerPlayer>{ attacker }, 1, 1));
		PlayerManager.Instance.AddReserveActionChangeCoinSlammer (new ReserveActionChangeCoinSlammer (CoinSlammerTypes.Decay, CoinSlammerTypes.Unknown, 2, 1));

	}
	///<summary>
	///Guardianスキル SlammerStatus[Attack 1回する]　チェンジ4くれる
	///</summary>
	private IEnumerator Skill182(SlammerPlayer attacker){
		// Attack buff of 3.0; the rest matches Skill180 except the reserve change's third argument
		// of 3.
		attacker.AddBuff (SlammerStatusTypes.Attack, 3.0f, 1);
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (0, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (1, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (2, 5));
		yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer (3, 5));
		PlayerManager.Instance.AddReserveActionParalysis (new ReserveActionParalysis (new List<SlammerPlayer>{ attacker }, 1, 1));
		PlayerManager.Instance.AddReserveActionChangeCoinSlammer (new ReserveActionChangeCoinSlammer (CoinSlammerTypes.Decay, CoinSlammerTypes.Unknown, 3, 1));

	}


	///<summary>
	///味方全体に回復バフ・状態異常無効を付与する
	///</summary>
	private IEnumerator Skill183(SlammerPlayer attacker){

		// Each player gets a 0.3 Heal buff and a SlammerStatusInvalid status, both for 2 turns,
		// passed together in one AddBuffs call with false.
		List<SlammerPlayer> targets = GetAllPlayers ();
		if (targets.Count > 0) {
			foreach (SlammerPlayer player in targets) {
				player.AddBuffs (new List<SlammerStatus> 
					{
						new SlammerStatus (SlammerStatusTypes.Heal, 0.3f, 2),
						new SlammerStatus (SlammerStatusTypes.SlammerStatusInvalid, 1.0f, 2)
					}, false);
			}
			// The pause only happens when at least one player was buffed.
			yield return new WaitForSeconds (0.5f);

		}
		// Runs even when there are no players, with the same 2-turn count as the player statuses
		// so the coin side and player side match.
		CoinSlammerManager.Instance.SlammerStatusInvalid (2);
	}
	///<summary>
	///味方全体に回復バフ・状態異常無効を付与する
	///</summary>
	private IEnumerator Skill184(SlammerPlayer attacker){
		
		// Stronger variant of Skill183: 0.5 Heal and SlammerStatusInvalid for 3 turns each.
		List<SlammerPlayer> targets = GetAllPlayers ();
		if (targets.Count > 0) {
			foreach (SlammerPlayer player in targets) {
				player.AddBuffs (new List<SlammerStatus> 
					{
						new SlammerStatus (SlammerStatusTypes.Heal, 0.5f, 3),
						new SlammerStatus (SlammerStatusTypes.SlammerStatusInvalid, 1.0f, 3)
					}, false);
			}
			yield return new WaitForSeconds (0.5f);
			
		}
		// The 3-turn count here matches the player buffs above.
		CoinSlammerManager.Instance.SlammerStatusInvalid (3);
	}

	///<summary>
	///朱雀を回復スラマーに変化させ、味方全体の状態をリセットする
	///</summary>
	private IEnumerator Skill185(SlammerPlayer attacker){

		// The count is read before the conversion, so the loop below still knows how many
		// AttributeNormalSuzaku coins were converted.
		int suzakuCount = CoinSlammerManager.Instance.GetCountOfCoinType (CoinSlammerTypes.AttributeNormalSuzaku);
		if (suzakuCount > 0) {
			yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.Heal));
			yield return new WaitForSeconds (0.2f);

			// One chain bonus per converted coin: 4 coins give four awaited
			// AddChainBonusSlammer(3, 3) calls; with none, the whole block and its pause are
			// skipped.
			for (int i = 0; i < suzakuCount; i++) {
				yield return StartCoroutine (CoinSlammerManager.Instance.AddChainBonusSlammer (3, 3));
			}
		}

		List<SlammerPlayer> playerTargets = GetAllPlayers ();
		foreach (SlammerPlayer player in playerTargets) {
			// Paralysis is captured before ResetStatus so the check below reflects the state
			// before the reset ran.
			bool isParalysis = player.IsParalysis;

			player.ResetStatus ();
			NLParticleManager.Instance.GenerateBuffRemoveEffect (player.CenterPosition);

			//麻痺解除もしてやる
			if (isParalysis) {
				// Paralysis is cancelled explicitly and the player icon restored, only for players
				// who were paralysed beforehand.
				player.CancelParalysis ();
				ResetPlayerIcon (player.PlayerNo);
			}
		}
		yield return new WaitForSeconds(1.0f);
		// Coin statuses are repaired after the 1-second pause that lets the player reset effects
		// play.
		CoinSlammerManager.Instance.RepairStatusAllSlammer ();

		yield return new WaitForEndOfFrame();
	}

	///<summary>
	///朱雀を回復スラマーに変化させ、味方全体の状態をリセットする
	///</summary>
	private IEnumerator Skill186(SlammerPlayer attacker){
		
		// Same as Skill185, but each converted coin gives AddChainBonusSlammer(3, 5) instead of
		// (3, 3).
		int suzakuCount = CoinSlammerManager.Instance.GetCountOfCoinType (CoinSlammerTypes.AttributeNormalSuzaku);
		if (suzakuCount > 0) {
			yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.Heal));
			yield return new WaitForSeconds (0.2f);
			
			for (int i = 0; i < suzakuCount; i++) {
				yield return StartCoroutine (CoinSlammerManager.Instance.AddChainBonusSlammer (3, 5));
			}
		}

		List<SlammerPlayer> playerTargets = GetAllPlayers ();
		foreach (SlammerPlayer player in playerTargets) {
			bool isParalysis = player.IsParalysis;

			player.ResetStatus ();
			NLParticleManager.Instance.GenerateBuffRemoveEffect (player.CenterPosition);
			//麻痺解除もしてやる
			if (isParalysis) {
				player.CancelParalysis ();
				ResetPlayerIcon (player.PlayerNo);
			}
		}
		yield return new WaitForSeconds(1.0f);
		// As in Skill185, coin repair follows the player reset and its pause.
		CoinSlammerManager.Instance.RepairStatusAllSlammer ();
		yield return new WaitForEndOfFrame();
	}
	///<summary>
	///状態異常スラマーを白虎に変化させ、味方全体の攻撃ゲージをアップする
	///</summary>
	private IEnumerator Skill187(SlammerPlayer attacker){
		
		
		// The coin change is awaited first, so it happens even if the party list below turns out
		// empty.
		yield return StartCoroutine(CoinSlammerManager.Instance.AllChangeStatusAbnormalSlammer(CoinSlammerTypes.AttributeNormalByakko));
		
		System.Collections.Generic.List<SlammerPlayer> targets = GetAllPlayers();
		// With no players the skill ends without the buff pause.
		if (targets == null || targets.Count == 0) {
			yield break;
		}
		
		foreach (SlammerPlayer player in targets) {
			
			// AttackGaugeUp of 3 for 2 turns on every player; Skill188 uses 5.
			player.AddBuff(SlammerStatusTypes.AttackGaugeUp, 3, 2);
		}
		yield return new WaitForSeconds(0.5f);
	}
	///<summary>
	///状態異常スラマーを白虎に変化させ、味方全体の攻撃ゲージをアップする
	///</summary>
	private IEnumerator Skill188(SlammerPlayer attacker){
		
		
		yield return StartCoroutine(CoinSlammerManager.Instance.AllChangeStatusAbnormalSlammer(CoinSlammerTypes.AttributeNormalByakko));
		
		System.Collections.Generic.List<SlammerPlayer> targets = GetAllPlayers();
		if (targets == null || targets.Count == 0) {
			yield break;
		}
		
		foreach (SlammerPlayer player in targets) {
			
			// AttackGaugeUp of 5 for 2 turns on every player.
			player.AddBuff(SlammerStatusTypes.AttackGaugeUp, 5, 2);
		}
		yield return new WaitForSeconds(0.5f);
	}
	///<summary>
	///自分以外の味方のスキル高速化・白虎/爆弾のドロップ率アップ
	///</summary>
	private IEnumerator Skill189(SlammerPlayer attacker){



		List<SlammerPlayer> targets = GetAllPlayers();
		foreach (SlammerPlayer target in targets) {
			// The attacker is matched by PlayerNo and skipped, so only the other players have
			// their skill count reduced by 1.
			if (attacker.PlayerNo == target.PlayerNo) {
				continue;
			}
			target.SubtractSkillCount (1);
			NLParticleManager.Instance.GenerateTimeFastEffect (target.CenterPosition);
		}
		yield return new WaitForSeconds(1.5f);
		// CoinSlammerManager.AddBuff returns a bool, and the player-side statuses below are set
		// only when it is true.
		bool result = CoinSlammerManager.Instance.AddBuff (
			new System.Collections.Generic.List<CoinSlammerDropRateBuff> { 
				new CoinSlammerDropRateBuff (CoinSlammerTypes.AttributeNormalByakko, 0.2f, 2), 
				new CoinSlammerDropRateBuff (CoinSlammerTypes.Explosion, 0.1f, 2)
			}
		);

		if (result) {
			List<SlammerPlayer> allPlayers = GetAllPlayers ();
			
			foreach (SlammerPlayer targetPlayer in allPlayers) {
				// Existing drop-up statuses are removed before adding new ones, so each player
				// ends up with just these two, mirroring the coin-side rates of 0.2 and 0.1 for 2
				// turns.
				targetPlayer.RemoveBuffDropUp ();
				targetPlayer.AddBuffs (new List<SlammerStatus> 
					{
						new SlammerStatus (SlammerStatusTypes.DropUpByakko, 0.2f, 2),
						new SlammerStatus (SlammerStatusTypes.DropUpExplosion, 0.1f, 2)
					}, false);
			}
			NLParticleManager.Instance.GenerateBuffDropRateEffect (EnemyManager.Instance.CenterPosition);
			yield return new WaitForSeconds (1.0f);
		}

	}
	///<summary>
	///自分以外の味方のスキル高速化・白虎/爆弾のドロップ率アップ
	///</summary>
	private IEnumerator Skill190(SlammerPlayer attacker){
		
		
		
		List<SlammerPlayer> targets = GetAllPlayers();
		foreach (SlammerPlayer target in targets) {
			if (attacker.PlayerNo == target.PlayerNo) {
				continue;
			}
			target.SubtractSkillCount (1);
			NLParticleManager.Instance.GenerateTimeFastEffect (target.CenterPosition);
		}
		yield return new WaitForSeconds(1.5f);
		
		// Same as Skill189 but with a 0.3 AttributeNormalByakko rate; the player statuses below
		// repeat that value.
		bool result = CoinSlammerManager.Instance.AddBuff (
			new System.Collections.Generic.List<CoinSlammerDropRateBuff> { 
				new CoinSlammerDropRateBuff (CoinSlammerTypes.AttributeNormalByakko, 0.3f, 2), 
				new CoinSlammerDropRateBuff (CoinSlammerTypes.Explosion, 0.1f, 2)
			}
		);

		if (result) {
			List<SlammerPlayer> allPlayers = GetAllPlayers ();
			
			foreach (SlammerPlayer targetPlayer in allPlayers) {
				// Old drop-up statuses are cleared first, then replaced with 0.3 and 0.1 for 2
				// turns.
				targetPlayer.RemoveBuffDropUp ();
				targetPlayer.AddBuffs (new List<SlammerStatus> 
					{
						new SlammerStatus (SlammerStatusTypes.DropUpByakko, 0.3f, 2),
						new SlammerStatus (SlammerStatusTypes.DropUpExplosion, 0.1f, 2)
					}, false);
			}
			NLParticleManager.Instance.GenerateBuffDropRateEffect (Singleton<EnemyManager>.Instance.CenterPosition);
			yield return new WaitForSeconds (1.0f);
		}
	}
	///<summary>
	///自分Guard-doubleスキル
	///</summary>
	private IEnumerator Skill191(SlammerPlayer attacker){
		// BuffDoubleUp of 1.0 for 2 turns on the attacker only; Skill192 applies the same to every
		// player.
		attacker.AddBuff(SlammerStatusTypes.BuffDoubleUp, 1.0f, 2);
		yield return new WaitForSeconds(0.5f);
	}
	///<summary>
	///味方全体double
	///</summary>
	private IEnumerator Skill192(SlammerPlayer attacker){
		List<SlammerPlayer> targets = GetAllPlayers ();
		foreach (SlammerPlayer player in targets) {
			player.AddBuff (SlammerStatusTypes.BuffDoubleUp, 1.0f, 2);
		}
		yield return new WaitForSeconds(0.5f);
	}
	///<summary>
	///半分の確率でHPを回復、それ以外は敵全体スロウ
	///</summary>
	private IEnumerator Skill193(SlammerPlayer attacker){

		// Random.value lies between 0 and 1, so values above 0.5 heal and everything else, 0.5
		// included, takes the enemy branch.
		if (Random.value > 0.5f) {
			Heal (1f);
			yield return new WaitForSeconds (0.5f);
		} else {
			System.Collections.Generic.List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies ();
			foreach (EnemyComponent enemy in targets) {
				 // Each enemy gets AddRecast(1) and a slow effect at its centre.
				 enemy.AddRecast (1);
				NLParticleManager.Instance.GenerateTimeSlowEffect (enemy.CenterPosition);
			}
			// The 1.5-second pause only runs when at least one enemy was affected.
			if (targets.Count > 0) {
				yield return new WaitForSeconds (1.5f);
			}
		}
	}
	///<summary>
	///ランダムな属性のボーナススラマーを10回追加する
	///</summary>
	private IEnumerator Skill194(SlammerPlayer attacker){

		// Ten coins are added one at a time, each awaited, with a fresh roll per coin.
		for (int i = 0; i < 10; i++) {

			// Random.Range with ints excludes the upper bound, so rand is 0 to 99 and each of the
			// four bands covers 25 values; a roll of 60 falls in the third band and gives
			// AttributeNormalSeiryu.
			var rand = Random.Range(0, 100);
			var slammerType = CoinSlammerTypes.AttributeNormalGenbu;
			if(rand < 25) {
				slammerType = CoinSlammerTypes.AttributeNormalGenbu;
			} else if(rand < 50) {
				slammerType = CoinSlammerTypes.AttributeNormalByakko;
			} else if(rand < 75) {
				slammerType = CoinSlammerTypes.AttributeNormalSeiryu;
			} else {
				slammerType = CoinSlammerTypes.AttributeNormalSuzaku;
			}

			yield return StartCoroutine (CoinSlammerManager.Instance.AddBonusSlammer (slammerType, 1));
		}
	}
	///<summary>
	///朱雀・青龍を玄武に変化させる
	///</summary>
	private IEnumerator Skill195(SlammerPlayer attacker){
		
		// Same two awaited conversions as Skill173, without pulling coins or any pause afterwards.
		yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
		yield return StartCoroutine(CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeNormalGenbu));
	}

	///<summary>
	///朱雀・青龍を玄武に変化させ、属性0の味方の攻撃力をアップする
	///</summary>
	private IEnumerator Skill196(SlammerPlayer attacker){
		yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.AttributeNormalGenbu));
		yield return StartCoroutine (CoinSlammerManager.Instance.ChangeSlammer (CoinSlammerTypes.AttributeNormalSeiryu, CoinSlammerTypes.AttributeNormalGenbu));
		// Only players whose attribute is 0 get the buff; if there are none the skill ends after
		// the conversions.
		System.Collections.Generic.List<SlammerPlayer> playerTargets = GetPlayersOfAttribute (0);
		if (playerTargets == null || playerTargets.Count == 0) {
			yield break;
		}
		
		foreach (SlammerPlayer player in playerTargets) {
			// Attack buff of 0.5 for 2 turns.
			player.AddBuff (SlammerStatusTypes.Attack, 0.5f, 2);
		}
		yield return new WaitForSeconds (0.5f);
	}
	///<summary>
	///ランダムな属性のスラマーを引き寄せる
	///</summary>
	private IEnumerator Skill197(SlammerPlayer attacker){
		// One random attribute is picked, and every coin type listed for it is pulled in a single
		// DrawUpSlammer call.
		var attribute = UnitAttribute.GetRandomAttribute ();
		CoinSlammerManager.Instance.DrawUpSlammer (CoinSlammerManager.Instance.GetSlammerTypesByAttribute (attribute));

		var pos = NLParticleManager.Instance.BottomPosition.transform.position;
		NLParticleManager.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y+2.0f, pos.z));
		yield return new WaitForSeconds(1.0f);
	}
	///<summary>
	///各属性のスラマーをそれぞれの位置に引き寄せる
	///</summary>
	private IEnumerator Skill198(SlammerPlayer attacker){
		// Attributes 0 to 3 are each pulled toward a different stage corner: TopRight,
		// BottomRight, BottomLeft and TopLeft.
		CoinSlammerManager.Instance.DrawUpSlammer (CoinSlammerManager.Instance.GetSlammerTypesByAttribute (0), StagePositionTypes.TopRight);
		CoinSlammerManager.Instance.DrawUpSlammer (CoinSlammerManager.Instance.GetSlammerTypesByAttribute (1), StagePositionTypes.BottomRight);
		CoinSlammerManager.Instance.DrawUpSlammer (CoinSlammerManager.Instance.GetSlammerTypesByAttribute (2), StagePositionTypes.BottomLeft);
		CoinSlammerManager.Instance.DrawUpSlammer (CoinSlammerManager.Instance.GetSlammerTypesByAttribute (3), StagePositionTypes.TopLeft);

		var pos = NLParticleManager.Instance.BottomPosition.transform.position;
		NLParticleManager.Instance.GenerateSlammerMagnetEffect(new Vector3(pos.x, pos.y+2.0f, pos.z));
		yield return new WaitForSeconds(1.0f);
	}
	///<summary>
	///全体回復
	///</summary>
	private IEnumerator Skill199(SlammerPlayer attacker){
		
		
		
		// AddHpDoping runs first, and the heal amount is read from playerTotalHp afterwards; for
		// example a playerTotalHp of 3000 heals 1500.
		AddHpDoping (0.5f, 1);
		var dopingHealValue = Utility.Round (playerTotalHp * 0.5f);
		HealFixedValue (dopingHealValue);
		yield return new WaitForSeconds(0.1f);

		//攻撃力をアップ
		System.Collections.Generic.List<SlammerPlayer> targets = GetAllPlayers();
		// With no players the heal still applies, but the buffs and the final pause are skipped.
		if (targets == null || targets.Count == 0) {
			yield break;
		}
		foreach (SlammerPlayer player in targets) {
			
			// Each player gets a 0.4 Heal buff for 2 turns and a 0.3 Attack buff for 3 turns in
			// one AddBuffs call.
			player.AddBuffs(new List<SlammerStatus> {
				new SlammerStatus(SlammerStatusTypes.Heal, 0.4f, 2),
				new SlammerStatus(SlammerStatusTypes.Attack, 0.3f, 3),
			}, false);
		}
		yield return new WaitForSeconds(0.5f);

	}
	///<summary>
	///全てのコインスラマーを吸収する
	///</summary>
	private IEnumerator Skill200(SlammerPlayer attacker){
		// Absorption is started without being awaited; only the fixed 1-second pause follows it.
		CoinSlammerManager.Instance.AbsorptionAllCoinSlammer ();
		yield return new WaitForSeconds(1.0f);
	}

	///<summary>
	///通常スラマーを大スラマーに変化させる
	///</summary>
	private IEnumerator Skill201(SlammerPlayer attacker){
		// Awaited conversion of normal coins to big ones with arguments 5 and 10, then a
		// half-second pause.
		yield return StartCoroutine (CoinSlammerManager.Instance.NormalSlammerChangeBigSlammer (5, 10));
		yield return new WaitForSeconds(0.5f);
	}

	///<summary>
	///減ったHPの5倍の単体攻撃、ダメージの5%を回復する
	///</summary>
	private IEnumerator Skill202(SlammerPlayer attacker){
		// The single target is chosen by the attacker's attribute; with none, neither damage nor
		// healing happens.
		EnemyComponent target = EnemyManager.Instance.GetSingleTarget (attacker.PlayerAttribute);
		if (target == null) {
			yield break;
		}

		// Base damage is five times the missing HP: MaxHp 5000 and CurrentHp 3000 give 10000.
		int damage = (MaxHp - CurrentHp) * 5;
		yield return StartCoroutine(attacker.AttackDamageAction(new List<PlayerAttackDamageInfo>
			{
				new PlayerAttackDamageInfo(target, CalculationDamage((MaxHp - CurrentHp) * 5, attacker, target))
			}));
		
		// Healing uses the base value rather than the CalculationDamage result: 10000 heals
		// Utility.Round(500.0).
		int heal = Utility.Round (damage * 0.05);
		HealFixedValue(heal, true);
		yield return new WaitForSeconds(0.5f);
	}
	///<summary>
	///味方全体の回復力を下げ、その分をHPと攻撃力に変換する
	///</summary>
	private IEnumerator Skill203(SlammerPlayer attacker){
		
		List<SlammerPlayer> targets = PlayerManager.Instance.GetAllPlayers();
		if (targets.Count > 0) {
			// The heal total is computed before the debuffs below are added.
			var downHealValue = GetTotalHealValue(0.5);
			foreach (SlammerPlayer target in targets) {
				// Every player gets a 0.5 Heal debuff for 2 turns.
				target.AddDebuff(SlammerStatusTypes.Heal, 0.5f, 2);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			// 75% of the heal total goes to HP and 25% to attack: a heal total of 400 gives 300 HP
			// and 100 attack.
			var addHpValue = Utility.Round(downHealValue * 0.75);
			// The HP amount becomes a ratio of PlayerTotalHp for AddHpDoping: 300 over 6000 gives
			// 0.05 for 2 turns.
			var addHpRatio = (float)addHpValue / (float)PlayerTotalHp;
			Debug.Log (addHpRatio);
			AddHpDoping (addHpRatio, 2);
			// The heal is read from PlayerTotalHp after the doping, scaled by the same ratio.
			var dopingHealValue = Utility.Round(PlayerTotalHp * addHpRatio);
			HealFixedValue (dopingHealValue);
			yield return new WaitForSeconds(0.1f);

			var addAttackValue = Utility.Round(downHealValue * 0.25);
			// A rounded attack value of 0 skips both the buff and its pause.
			if (addAttackValue > 0) {
				foreach (SlammerPlayer target in targets) {
					// Each player gets the same fixed attack value for 2 turns.
					target.AddBuff(SlammerStatusTypes.AttackFixedValue, addAttackValue, 2);
				}

				yield return new WaitForSeconds(0.5f);
			}
		}
	}
	///<summary>
	///フィーバー率アップ・味方全体の攻撃力アップ
	///</summary>
	private IEnumerator Skill204(SlammerPlayer attacker){

		// The fever ratio is raised before the party check, so it applies even when there are no
		// players.
		BattleBridgeManager.Instance.AddFeverPointRatio (0.5f);

		//攻撃力をアップ
		System.Collections.Generic.List<SlammerPlayer> playerTargets = GetAllPlayers();
		if (playerTargets == null || playerTargets.Count == 0) {
			yield break;
		}
		
		foreach (SlammerPlayer player in playerTargets) {
			// Attack buff of 0.7 for 1 turn on every player.
			player.AddBuff (SlammerStatusTypes.Attack, 0.7f, 1);
		}
		yield return new WaitForSeconds(0.5f);

	}
	///<summary>
	///敵全体に現在HPの40%のダメージ・属性0の味方の攻撃力アップ
	///</summary>
	private IEnumerator Skill205(SlammerPlayer attacker){
		
		List<EnemyComponent> targets = EnemyManager.Instance.GetAllEnemies();
		List<PlayerAttackDamageInfo> targetInfos = new List<PlayerAttackDamageInfo>();
		foreach (EnemyComponent target in targets) {

			// Damage is 40% of each enemy's own HP, built directly as an AttackDamageInfo rather
			// than through CalculationDamage: an enemy at 2500 HP takes Utility.Round(1000.0).
			targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(Utility.Round(target.HP * 0.4), -1)));
		}
		yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
		

		// After the damage action finishes, only attribute-0 players get a 0.6 Attack buff for 1
		// turn.
		System.Collections.Generic.List<SlammerPlayer> playerTargets = GetPlayersOfAttribute (0);
		if (playerTargets == null || playerTargets.Count == 0) {
			yield break;
		}
		
		foreach (SlammerPlayer player in playerTargets) {
			player.AddBuff (SlammerStatusTypes.Attack, 0.6f, 1);
		}
		yield return new WaitForSeconds(0.5f);
	}
	///<summary>
	///味方全体に回復バフ・攻撃ゲージアップを付与する
	///</summary>
	private IEnumerator Skill206(SlammerPlayer attacker){

		List<SlammerPlayer> targets = GetAllPlayers();
		if (targets.Count > 0) {
			
			foreach (SlammerPlayer player in targets) {
					// Each player gets a 0.5 Heal buff for 2 turns and an AttackGaugeUp of 5 for 1
					// turn.
					player.AddBuffs (new List<SlammerStatus> 
						{
							new SlammerStatus (SlammerStatusTypes.Heal, 0.5f, 2),
							new SlammerStatus (SlammerStatusTypes.AttackGaugeUp, 5, 1)
						}, false);
			}
			yield return new WaitForSeconds (0.5f);
			
		}
	}
	///<summary>
	///特殊カウンターを付与し、自分以外の味方のダメージを無効にする
	///</summary>
	private IEnumerator Skill207(SlammerPlayer attacker) {
		
		// AddSpecialCounter returns a bool, and the 1.5-second pause plays only when it returns
		// true; the ally buffs below follow either way.
		if (attacker.AddSpecialCounter (new PlayerSpecialCounter (PlayerSpecialCounterTypes.ChangeHealSlammer, 1))) {
			yield return new WaitForSeconds (1.5f);
		}

		List<SlammerPlayer> targets = GetAllPlayers ();
		if (targets != null && targets.Count > 0) {
			foreach (SlammerPlayer player in targets) {
				// The attacker and any player whose IsJanne is true are skipped; the rest get
				// DamageInvalid for 1 turn.
				if (player.PlayerNo == attacker.PlayerNo) {
					continue;
				}
				if (player.IsJanne) {
					continue;
				}
				player.AddBuff (SlammerStatusTypes.DamageInvalid, 1f, 1);
			}
			
			// The pause runs whenever the list is non-empty, even if every player was skipped.
			yield return new WaitForSeconds (0.5f);
			
		}
	}
	///<summary>
	///特殊カウンターを付与し、自分以外の味方のダメージを無効にする
	///</summary>
	private IEnumerator Skill208(SlammerPlayer attacker) {
		
		// Same as Skill207 but with a SkillCountDown special counter.
		if (attacker.AddSpecialCounter (new PlayerSpecialCounter (PlayerSpecialCounterTypes.SkillCountDown, 1))) {
			yield return new WaitForSeconds (1.5f);
		}
		
		List<SlammerPlayer> targets = GetAllPlayers ();
		if (targets != null && targets.Count > 0) {
			foreach (SlammerPlayer player in targets) {
				if (player.PlayerNo == attacker.PlayerNo) {
					continue;
				}
				// Players whose IsJanne is true are excluded, just as the attacker is.
				if (player.IsJanne) {
					continue;
				}
				player.AddBuff (SlammerStatusTypes.DamageInvalid, 1f, 1);
			}
			
			yield return new WaitForSeconds (0.5f);
			
		}
	}

}
