/*
 * Applies a player's counterattack effects and drives the slot lamp and bet UI for one
 * PlayerManager. ReverseSlammer is a coroutine: it turns the hit slammer types into HP doping and
 * healing, after a one-second pause. ReverseFlameSlammerDamage deals damage as a percentage of
 * total HP, with fly text, sound and a camera shake, and reports a death to BattleBridgeManager.
 * The slot methods forward to slotSystem and PlayerInfo and do nothing when slotSystem is missing,
 * while BattleBridgeManager holds the bet count. The slot effect flags stay set until
 * CleanSlotEffectTurnEnd clears them at turn end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class PlayerManager : Singleton<PlayerManager> {

	#region "ヒットしたスラマーの反撃"
	/// <summary>
	/// ヒットしたスラマーの反撃タイプの処理をする。
	/// </summary>
	/// <param name="playerNo">Player no.</param>
	/// <param name="reverseList">Reverse list.</param>
	public IEnumerator ReverseSlammer(int playerNo, List<CoinSlammerTypes> reverseList) {
		// An inactive player gets no counter effect, and the coroutine ends at once without
		// waiting.
		if (!IsActive) {
			yield break;
		}
		if (reverseList == null) {
			yield break;
		}
		// Only DopingHp and Heal entries matter here; a list holding any other types ends the
		// coroutine before the one-second wait.
		if (!reverseList.Contains(CoinSlammerTypes.DopingHp) && !reverseList.Contains(CoinSlammerTypes.Heal)) {
			yield break;
		}

		//ドーピング HP回復
		int dopingCount = reverseList.Count(x => x == CoinSlammerTypes.DopingHp);
		// Each matching entry counts separately, so duplicates in reverseList stack the effect.
		int healCount = reverseList.Count(x => x == CoinSlammerTypes.Heal);

		if (dopingCount <= 0 && healCount <= 0) {
			yield break;
		}
		yield return new WaitForSeconds(1.0f);
		if (dopingCount > 0) {
			// Each DopingHp entry adds 0.1 to the doping ratio, so three entries pass 0.3.
			AddHpDoping(0.1f * dopingCount, 1);
			// The heal equals the doping share of total HP: with playerTotalHp 1000 and two
			// DopingHp entries, 1000 × 0.2 = 200 HP is restored.
			int dopingHealValue = Utility.Round(playerTotalHp * (0.1f * dopingCount));
			HealFixedValue(dopingHealValue, false);
			yield return new WaitForSeconds(0.1f);
		}

		if (healCount > 0) {
			//回復　最後に食らわせた敵の回復力の 20% 分回復
			SlammerPlayer murdererPlayer = GetPlayerOfNo(playerNo);
			// If no player has this number, the Heal entries are dropped with no effect.
			if(murdererPlayer != null){
				// The player's PlayerHeal is multiplied by the Heal entry count before
				// CalculationHeal turns it into the final amount.
				HealFixedValue(CalculationHeal(murdererPlayer.PlayerHeal * healCount, murdererPlayer), true);
			}
		}
	}
	#endregion //"ヒットしたスラマーの反撃"

	/// <summary>
	/// 炎を触ったプレイヤースラマーの反撃
	/// </summary>
	/// <returns><c>true</c> if this instance reverse flame slammer damage the specified count; otherwise, <c>false</c>.</returns>
	/// <param name="count">Count.</param>
	/// <param name="playerNo">Player no.</param>
	/// <param name="attacker">Attacker.</param>
	public bool ReverseFlameSlammerDamage(int count, int playerNo, Transform attacker) {
		// A zero or negative count deals no damage, and the method only reports the current death
		// state.
		if (count <= 0) {
			return IsDead;
		}
		if (IsDead) {
			return IsDead;
		}
		// Damage is 10% of total HP per count: with PlayerTotalHp 2000 and count 3, 2000 × 0.1 × 3
		// = 600 damage.
		int damageValue = Utility.Round(PlayerTotalHp * 0.1 * count);
		//ダメージ飛ばす
		Singleton<NLParticleManager>.Instance.GenerateFlyText(damageValue.ToString("N0"), new Vector3(attacker.position.x, attacker.position.y, attacker.position.z + attacker.localScale.z / 2), Color.red, 35);
		//SE再生
		Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_dmg", false);
		Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.15f, 0.05f);
		Damage(damageValue);
		// The earlier IsDead check returned for a player who was already dead, so PlayerDead is
		// raised only when this damage kills the player.
		if (IsDead) {
			Singleton<BattleBridgeManager>.Instance.PlayerDead();
		}
		return IsDead;
	}

	#region "スロット関連"
	//前回の反撃情報と要件が満たされているか判定する
	public bool CheckRequirementLamp(int[] reverseSlammerCount) {
		// Without a slot system the requirement counts as unmet.
		if (slotSystem) {
			return slotSystem.CheckLampOnRequirementTapReverse(reverseSlammerCount);
		}
		return false;
	}
	//スロットのランプ全部点灯しているか判定する
	public bool IsMaxLightOnLamp() {
		if (slotSystem) {
			// True once the lit lamp count reaches lampCount, for example 5 of 5.
			return slotSystem.LightOnLampCount >= slotSystem.lampCount;
		}
		return false;
	}
	//対象のスロットランプが点灯する
	public void LightOnLamp(Vector3 tapPos) {
		if (slotSystem) {
			// The orb is created before slotSystem.LightOnLamp runs, so it gets
			// NextLightOnLightIndex as it stands before that call.
			PlayerInfo.GenerateCoinOrb(tapPos, slotSystem.NextLightOnLightIndex);
			slotSystem.LightOnLamp(tapPos);
		}
	}
	//指定されたインデックスのランプを点灯させる。(リール演出の演出)
	public IEnumerator LightOnSlotLamp(int lampIndex) {
		if (!PlayerInfo || !slotSystem) {
			yield break;
		}
		//額賭けが可能　かつ　ランプが 「総ランプ数 - 1」 の数の場合　(額賭けタイミングなのでランプ点灯させず額賭けボタンを点灯させる)
		if (!Singleton<BattleBridgeManager>.Instance.IsMaxSlotBetCount && lampIndex >= slotSystem.lampCount - 1) {
			AddBetCount();
			yield break;
		}
		PlayerInfo.LightOnSlotLamp(lampIndex);
	}
	//額賭けすると
	public void AddBetCount() {
		if (slotSystem) {
			// The bet is raised by one, then every lamp is turned off in the UI and in slotSystem,
			// so lighting starts again from the first lamp.
			Singleton<BattleBridgeManager>.Instance.AddSlotBetCount(1);
			PlayerInfo.AllLightOffSlotLamp();
			slotSystem.ResetLamp();
			// The bet button is enabled again only while the turn is still running.
			if (!IsTurnEnd()) {
				PlayerInfo.EnableSlotBetButton();
			}
		}
	}
	//掛け数ボタンをセットし直す
	public void SetSlotBetCount(int betCount) {
		PlayerInfo.SetSlotBetCount(betCount, true);
	}
	//掛け数ボタンを最大数にする
	public void SetMaxSlotBetCount() {
		PlayerInfo.SetMaxSlotSetCount();
	}
	public void StartSlot() {
		if (slotSystem) {
			slotSystem.gameObject.SetActive(true);
			// The coroutine runs on this PlayerManager, not on slotSystem, and the slot object is
			// made active first.
			StartCoroutine(slotSystem.StartSlot());
		}
	}
	//掛け数ボタンを押せないようにする
	public void DisableSlotBetButton() {
		if (PlayerInfo) {
			PlayerInfo.DisableSlotBetButton();
		}
	}
	//掛け数ボタンを押せるようにする
	public void EnableSlotBetButton() {
		if (PlayerInfo) {
			PlayerInfo.EnableSlotBetButton();
		}
	}
	//長押し効果付与（タップ後、短押しでなくなる、次発動される攻撃などの効果発動まで）
	public void StrengthenSlammerTap () {
		// The flag stays set across taps until EndStrengthenSlammerTap or CleanSlotEffectTurnEnd
		// clears it.
		isStrengthenTap = true;
	}
	public void EndStrengthenSlammerTap () {
		isStrengthenTap = false;
	}
	//攻撃力強化をスロット効果で上昇させる
	public void AttackPowerUpFromSlot() {
		hasAtkPowerUpSlotEffect = true;
	}
	//回復力強化スロット効果あり
	public void HealPowerUpFromSlot() {
		hasHealPowerUpSlotEffect = true;
	}
	//防御力強化スロット効果あり
	public void DefencePowerUpFromSlot() {
		hasDefencePowerUpSlotEffect = true;
	}
	//スロット効果をリセット（ターン終了時）
	public void CleanSlotEffectTurnEnd() {
		// Resets the long-press flag and all three power-up flags together.
		isStrengthenTap = false;
		hasAtkPowerUpSlotEffect = false;
		hasHealPowerUpSlotEffect = false;
		hasDefencePowerUpSlotEffect = false;
	}
	#endregion //"スロット関連"

	#region 同一パーティに忍者奏馬USRがいるかの判定
	public bool ExistsNinja() {
		//忍者奏馬のunit_id
		List<int> ninjaList = new List<int>{268, 269, 270, 271, 272, 273, 274, 275, 276};

		// True when any player's unit ID is in the nine-ID list; the list is built again on each
		// call.
		return players.Exists(x => ninjaList.Contains(x.Unit.UnitID) == true);
	}
	#endregion
}
