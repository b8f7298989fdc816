/*
 * Runs the battle slot. It lights lamps from slammer reversal results, spins the reels, and
 * applies the chosen effect to the battle. CheckLampOnRequirementTapReverse decides whether a
 * reversal qualifies and records the matching condition as a bit flag. LightOnLamp advances the
 * lamp count and ring index, and CheckStartSlot reports when five lamps are lit. StartSlot is a
 * coroutine that spins the reels, waits for the animator and every reel to settle, and reads reel
 * 0's stopped picture. It passes that picture to InvocationSlotEffect before telling
 * BattleBridgeManager the slot has ended; ResetLamp then clears the count and flags for the next
 * round.
 */
using Constant;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SlotSystem : MonoBehaviour
{
	/// <summary>
	/// Values 0 to 6 also serve as bit positions in lightOnSlotRequiementFlags; NONE is never
	/// shifted.
	/// </summary>
	private enum REQUIREMENT_LIGHT_ON_LAMP
	{
		NONE = -1,
		ATTRIBUTE_SAME_ONLY_TWO,
		ATTRIBUTE_SAME_ONLY_THREE,
		ATTRIBUTE_SAME_ONLY_FOUR,
		HEAL_ONLY_DOUBLE,
		EXPLOSION_DOUBLE,
		SAME_FOUR_ATTRIBUTE,
		ATTRIBUTE_SAME_MORE_THAN_FIVE
	}

	/// <summary>
	/// NONE is -1, so the six effects keep the values 0 to 5; reel pictures are typed with this
	/// enum.
	/// </summary>
	public enum SLOT_SYSTEM_EFFECT
	{
		ATTACK_POWER_UP,
		HEAL_POWER_UP,
		DEFENCE_POWER_UP,
		COINSLAMMER_DROP,
		FEVER_GAUGE_UP,
		SLAMMER_TAP_RANGE_UP,
		NONE = -1
	}

	[SerializeField]
	private SlotReelController[] reelControllers;

	[SerializeField]
	private Image slotBG;

	[SerializeField]
	private Image slot;

	[SerializeField]
	private Text slotEffectInfoText;

	[SerializeField]
	private GameObject invokeSlotEffect;

	private Animator slotAnimator;

	private SlotSystem.REQUIREMENT_LIGHT_ON_LAMP eReverseSlammerKind;

	private SlotSystem.SLOT_SYSTEM_EFFECT eSlotSystemEffect;

	private readonly float atkPowerUpRatio = 0.1f;

	private readonly float healPowerUpRatio = 0.1f;

	private readonly float defencePowerUpRatio = 0.1f;

	private readonly float enemyDamageRatio = 0.05f;

	private readonly int dropSlammerNum = 2;

	private readonly float feverGaugeUpRatio = 0.1f;

	private int lightOnLampCount;

	private int nextLightOnLampIndex;

	/// <summary>
	/// Holds one bit per condition that has lit a lamp since the last ResetLamp; for example,
	/// SAME_FOUR_ATTRIBUTE sets 1 &lt;&lt; 5 = 32.
	/// </summary>
	private byte lightOnSlotRequiementFlags;

	/// <summary>
	/// Ring size used to wrap nextLightOnLampIndex.
	/// </summary>
	public readonly int lampCount = 5;

	public int LightOnLampCount
	{
		get
		{
			return this.lightOnLampCount;
		}
	}

	public int NextLightOnLightIndex
	{
		get
		{
			return this.nextLightOnLampIndex;
		}
	}

	private void Awake()
	{
		// StartSlot reads slotAnimator, so it depends on this lookup succeeding.
		if (this.slot)
		{
			this.slotAnimator = this.slot.gameObject.GetComponent<Animator>();
		}
	}

	/// <summary>
	/// True only when every reversed slammer was of a single one of the first four kinds: the total
	/// must equal reverseNum and one count must hold all of it. {3,0,0,0,0} with 3 passes;
	/// {2,0,0,0,1} fails.
	/// </summary>
	private bool CheckReverseOnlySameColorSlammer(int[] reverseSlammerCounts, int reverseNum)
	{
		if (reverseSlammerCounts.Sum() == reverseNum)
		{
			for (int i = 0; i < 4; i++)
			{
				if (reverseSlammerCounts[i] == reverseNum)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True if any of the first four counts reaches reverseNum; later entries are ignored.
	/// </summary>
	private bool CheckReverseMoreThanSameColorSlammer(int[] reverseSlammerCounts, int reverseNum)
	{
		for (int i = 0; i < 4; i++)
		{
			if (reverseSlammerCounts[i] >= reverseNum)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Index 4 must hold the whole total, with nothing reversed elsewhere.
	/// </summary>
	private SlotSystem.REQUIREMENT_LIGHT_ON_LAMP CheckSameReverseHealSlammer(int[] reverseSlammerCounts, int reverseNum)
	{
		if (reverseSlammerCounts.Sum() == reverseNum && reverseSlammerCounts[4] == reverseNum)
		{
			return SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.HEAL_ONLY_DOUBLE;
		}
		return SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.NONE;
	}

	/// <summary>
	/// Compares a single count, not an array.
	/// </summary>
	private SlotSystem.REQUIREMENT_LIGHT_ON_LAMP CheckSameReverseExplosionSlammer(int reverseSlammerCounts, int reverseNum)
	{
		if (reverseSlammerCounts == reverseNum)
		{
			return SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.EXPLOSION_DOUBLE;
		}
		return SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.NONE;
	}

	/// <summary>
	/// Returns false without recording anything while the bridge reports the slot bet count at its
	/// maximum. The second condition overrides the first: {5,1,1,1,0} meets both and records
	/// SAME_FOUR_ATTRIBUTE (bit 32), while {6,0,0,0,2} records only ATTRIBUTE_SAME_MORE_THAN_FIVE
	/// (bit 64).
	/// </summary>
	public bool CheckLampOnRequirementTapReverse(int[] reverseSlammerCounts)
	{
		if (Singleton<BattleBridgeManager>.Instance.IsMaxSlotBetCount)
		{
			return false;
		}
		SlotSystem.REQUIREMENT_LIGHT_ON_LAMP requirement = SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.NONE;
		if (this.CheckReverseMoreThanSameColorSlammer(reverseSlammerCounts, 5))
		{
			requirement = SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.ATTRIBUTE_SAME_MORE_THAN_FIVE;
		}
		// Any of the first four counts at zero or below fails the check.
		bool allFourAttributes = true;
		for (int i = 0; i < 4; i++)
		{
			if (reverseSlammerCounts[i] <= 0)
			{
				allFourAttributes = false;
				break;
			}
		}
		if (allFourAttributes)
		{
			requirement = SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.SAME_FOUR_ATTRIBUTE;
		}
		if (requirement != SlotSystem.REQUIREMENT_LIGHT_ON_LAMP.NONE)
		{
			// Bits accumulate with OR, so the same condition twice leaves the byte unchanged but
			// still returns true.
			this.lightOnSlotRequiementFlags |= (byte)(1 << (int)requirement);
			return true;
		}
		return false;
	}

	public void LightOnLamp(Vector3 pos)
	{
		// The index wraps through 0 to 4 as a ring, while the count keeps growing until ResetLamp;
		// from index 4 the next call gives 0.
		this.nextLightOnLampIndex++;
		this.lightOnLampCount++;
		if (this.nextLightOnLampIndex >= this.lampCount)
		{
			this.nextLightOnLampIndex = 0;
		}
	}

	public bool CheckStartSlot()
	{
		// Stays true past five, since the count is not capped.
		return this.lightOnLampCount >= 5;
	}

	public void ResetLamp()
	{
		// nextLightOnLampIndex is left alone, so the ring resumes where it stopped.
		this.lightOnLampCount = 0;
		this.lightOnSlotRequiementFlags = 0;
	}

	public IEnumerator StartSlot()
	{
		// Initialize clears each reel's IsDecisionPicture, so the wait below cannot pass on the
		// previous round's result.
		Array.ForEach<SlotReelController>(this.reelControllers, delegate(SlotReelController x)
		{
			x.Initialize();
		});
		this.slot.gameObject.SetActive(true);
		Singleton<BattleBridgeManager>.Instance.StartSlot();
		// Only reel 0 is enabled for touch input here.
		this.reelControllers[0].AcceptInput();
		// iTween calls FadeSlotBGUpdate by name on each step, with alpha going from 0 to 0.4 over
		// 0.1 s and ignoring time scale; renaming that method breaks the fade.
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0,
			"to",
			0.4f,
			"time",
			0.1f,
			"onupdate",
			"FadeSlotBGUpdate",
			"ignoretimescale",
			true
		}));
		Singleton<NLSoundManager>.Instance.PlayBattleSE("sfx_reel_rotation", true);
		// Waits until the current state on animator layer 0 has played through once.
		while (this.slotAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
		{
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(0.1f);
		// Each reel sets IsDecisionPicture only after its stop snap finishes.
		while (this.reelControllers.Any((SlotReelController x) => !x.IsDecisionPicture))
		{
			yield return new WaitForEndOfFrame();
		}
		Singleton<NLSoundManager>.Instance.PlayBattleSE("sfx_slot_effect", false);
		Singleton<NLSoundManager>.Instance.StopBattleSE("sfx_reel_rotation");
		this.slotAnimator.Play("invokeEffect");
		GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.invokeSlotEffect);
		// Only reel 0 decides the effect; the name round trip through Enum.Parse yields the same
		// member, since both sides are SLOT_SYSTEM_EFFECT.
		SlotSystem.SLOT_SYSTEM_EFFECT slotSystemEffect = (SlotSystem.SLOT_SYSTEM_EFFECT)Enum.Parse(typeof(SlotSystem.SLOT_SYSTEM_EFFECT), this.reelControllers[0].StopPictureType.ToString());
		yield return new WaitForSeconds(1.5f);
		this.slotAnimator.Play("slotEnd");
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0.4f,
			"to",
			0,
			"time",
			0.1f,
			"onupdate",
			"FadeSlotBGUpdate",
			"ignoretimescale",
			true
		}));
		yield return new WaitForSeconds(0.4f);
		UnityEngine.Object.Destroy(effect);
		// Waits for the effect, including any slammer drops, to finish before hiding the slot,
		// deactivating this object and calling EndSlot.
		yield return base.StartCoroutine(this.InvocationSlotEffect(slotSystemEffect));
		this.slot.gameObject.SetActive(false);
		base.gameObject.SetActive(false);
		Singleton<BattleBridgeManager>.Instance.EndSlot();
		yield break;
	}

	private void FadeSlotBGUpdate(float alpha)
	{
		// Keeps the RGB values and replaces only alpha.
		this.slotBG.color = new Color(this.slotBG.color.r, this.slotBG.color.g, this.slotBG.color.b, alpha);
	}

	/// <summary>
	/// Ratios appear as multipliers, so 0.1 shows as 1.1, and the fever ratio shows as 0.1 * 100 =
	/// 10. DEFENCE_POWER_UP sets no text, so the previous text stays but is still activated.
	/// </summary>
	private void SetSlotEffectText(SlotSystem.SLOT_SYSTEM_EFFECT effect)
	{
		switch (effect)
		{
		case SlotSystem.SLOT_SYSTEM_EFFECT.ATTACK_POWER_UP:
			if (Singleton<PlayerManager>.Instance.HasAtkPowerUpSlotEffect)
			{
				this.slotEffectInfoText.text = string.Format("攻撃力{0}倍！(すでに発動している！)", this.atkPowerUpRatio + 1f);
			}
			else
			{
				this.slotEffectInfoText.text = string.Format("攻撃力{0}倍！", this.atkPowerUpRatio + 1f);
			}
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.HEAL_POWER_UP:
			if (Singleton<PlayerManager>.Instance.HasHealPowerUpSlotEffect)
			{
				this.slotEffectInfoText.text = string.Format("回復力{0}倍！(すでに発動している！)", this.healPowerUpRatio + 1f);
			}
			else
			{
				this.slotEffectInfoText.text = string.Format("回復力{0}倍！", this.healPowerUpRatio + 1f);
			}
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.DEFENCE_POWER_UP:
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.COINSLAMMER_DROP:
			this.slotEffectInfoText.text = string.Format("属性or回復スラマーを{0}個ドロップ！", this.dropSlammerNum);
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.FEVER_GAUGE_UP:
			this.slotEffectInfoText.text = string.Format("フィーバーゲージ{0}％上昇！", this.feverGaugeUpRatio * 100f);
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.SLAMMER_TAP_RANGE_UP:
			this.slotEffectInfoText.text = "このターン中スラマーのタップ範囲拡大！";
			break;
		default:
			this.slotEffectInfoText.text = "何も起きなかった…";
			break;
		}
		this.slotEffectInfoText.gameObject.SetActive(true);
	}

	private IEnumerator InvocationSlotEffect(SlotSystem.SLOT_SYSTEM_EFFECT effect)
	{
		// Only COINSLAMMER_DROP yields; NONE and the other effects finish at once.
		switch (effect)
		{
		case SlotSystem.SLOT_SYSTEM_EFFECT.ATTACK_POWER_UP:
			this.AttackPowerUp();
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.HEAL_POWER_UP:
			this.HealPowerUp();
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.DEFENCE_POWER_UP:
			this.DefencePowerUp();
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.COINSLAMMER_DROP:
			yield return base.StartCoroutine(this.DropCoinSlammer());
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.FEVER_GAUGE_UP:
			this.FeverGaugeUp();
			break;
		case SlotSystem.SLOT_SYSTEM_EFFECT.SLAMMER_TAP_RANGE_UP:
			Singleton<PlayerManager>.Instance.StrengthenSlammerTap();
			break;
		}
		yield break;
	}

	/// <summary>
	/// Applies once per PlayerManager flag: if the flag is already set nothing happens; otherwise
	/// every player gets a 0.1 buff and the flag is set, so later results of the same kind don't
	/// stack.
	/// </summary>
	private void AttackPowerUp()
	{
		PlayerManager instance = Singleton<PlayerManager>.Instance;
		if (instance.HasAtkPowerUpSlotEffect)
		{
			return;
		}
		List<SlammerPlayer> allPlayers = instance.GetAllPlayers();
		allPlayers.ForEach(delegate(SlammerPlayer x)
		{
			x.AddBuff(SlammerStatusTypes.Attack, this.atkPowerUpRatio, 1);
		});
		instance.AttackPowerUpFromSlot();
	}

	private void HealPowerUp()
	{
		PlayerManager instance = Singleton<PlayerManager>.Instance;
		if (instance.HasHealPowerUpSlotEffect)
		{
			return;
		}
		List<SlammerPlayer> allPlayers = instance.GetAllPlayers();
		allPlayers.ForEach(delegate(SlammerPlayer x)
		{
			x.AddBuff(SlammerStatusTypes.Heal, this.healPowerUpRatio, 1);
		});
		instance.HealPowerUpFromSlot();
	}

	private void DefencePowerUp()
	{
		PlayerManager instance = Singleton<PlayerManager>.Instance;
		if (instance.HasDefencePowerUpSlotEffect)
		{
			return;
		}
		List<SlammerPlayer> allPlayers = instance.GetAllPlayers();
		allPlayers.ForEach(delegate(SlammerPlayer x)
		{
			x.AddBuff(SlammerStatusTypes.DamageReduce, this.defencePowerUpRatio, 1);
		});
		instance.DefencePowerUpFromSlot();
	}

	private IEnumerator DropCoinSlammer()
	{
		// Makes dropSlammerNum (2) rolls, each 0 to 99 split into bands of 20: 0-19 Genbu, 20-39
		// Byakko, 40-59 Seiryu, 60-79 Suzaku, 80-99 Heal. For example, 47 gives Seiryu.
		int i = 0;
		while (i < this.dropSlammerNum)
		{
			int rand = UnityEngine.Random.Range(0, 100);
			CoinSlammerTypes slammerType;
			if (rand < 20)
			{
				slammerType = CoinSlammerTypes.AttributeNormalGenbu;
			}
			else if (rand < 40)
			{
				slammerType = CoinSlammerTypes.AttributeNormalByakko;
			}
			else if (rand < 60)
			{
				slammerType = CoinSlammerTypes.AttributeNormalSeiryu;
			}
			else if (rand < 80)
			{
				slammerType = CoinSlammerTypes.AttributeNormalSuzaku;
			}
			else
			{
				slammerType = CoinSlammerTypes.Heal;
			}
			// Each slammer is added completely before the next roll.
			yield return base.StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddBonusSlammer(slammerType, 1));
			i++;
		}
		yield break;
	}

	private void FeverGaugeUp()
	{
		// Passes 0.1 as a ratio of the fever gauge.
		Singleton<BattleBridgeManager>.Instance.AddFeverPointRatio(this.feverGaugeUpRatio);
	}
}
