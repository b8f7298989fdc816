/// <summary>
/// Shows a unit's name, type, stats, stat bonuses, ambition and skill after an evolution.
/// ContentActive blanks every widget, hides the confirm button, clears baseUnit and, for a
/// SlammerEvolutionArgument, opens the evolution effect modal with that same argument. When a
/// SlammerEvolutionArgument reaches ContentCooperation, the unit is looked up by
/// EvolutionUnitUniqueId into baseUnit and SetUI fills the screen, which also reveals the confirm
/// button. Tapping confirm goes back, and tapping the icon opens the unit detail modal.
/// </summary>
public class EvolutionResultContent : NLContents {
	[UnityEngine.SerializeField]
	private SlammerIconController baseUnitIcon;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject confirmButton;

	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text nameText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text typeText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Image typeImage;

	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text hpText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text attackText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text healText;

	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text hpAddText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text attackAddText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text healAddText;

	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text ambitionText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text skillNameText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text skillTurnText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Text skillDetailText;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Slider hpSlider;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Slider attackSlider;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Slider healSlider;

	/// <summary>
	/// Unit currently shown; while it is null, SetUI falls back to SetEmpty, so the screen stays
	/// blank and cannot be confirmed.
	/// </summary>
	private UnitData baseUnit = null;

	public override void ContentActive(ContentsArgument arg = null) {
		base.ContentActive(arg);

		// 初期設定
		SetEmpty();
		// Cleared on each activation so a unit from an earlier visit is not kept before the new
		// lookup in ContentCooperation.
		this.baseUnit = null;

		// 演出はじめます
		if (arg is SlammerEvolutionArgument) {
			Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.EvolutionEffect, arg);
		}
	}

	public override void ContentDeactive(ContentTypes nextContent) {
		// Dropped before the base deactivation so no unit reference is kept while the screen is
		// inactive.
		this.baseUnit = null;

		base.ContentDeactive(nextContent);
	}

	public override void ContentCooperation(ContentsArgument arg = null) {
		base.ContentCooperation(arg);

		if (arg is SlammerEvolutionArgument) {
			SlammerEvolutionArgument evoArg = (SlammerEvolutionArgument)arg;
			// If this lookup yields null, SetUI blanks the screen instead of filling it.
			this.baseUnit = Singleton<DataManager>.Instance.GetUnitDataOfId(evoArg.EvolutionUnitUniqueId);		// 合成進化ベースUnit

			SetUI();
		}
	}

	public override ContentsArgument ReturnContentsArgument() {
		return null;
	}

	public void BaseUnitTapped(long uniqueId) {
		LongPressIcon(uniqueId);
	}

	public void LongPressIcon(long uniqueId) {
		// -1 stands for no unit, so the method returns before playing the sound or opening the
		// modal.
		if (uniqueId == -1) {
			return;
		}

		// se
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		// The detail modal receives the unit's unique id and this screen's content type as the
		// sender.
		SlammerDetailArgument argument = new SlammerDetailArgument();
		argument.UnitUniqueId = uniqueId;
		argument.UnitId = null;
		argument.Sender = this.ContentType;
		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, argument);
	}

	public void ConfirmButtonTapped() {
		// se
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		// Leaves this screen; the confirm button is only visible after SetUI has shown a unit.
		Singleton<ContentsManager>.Instance.ReturnContents();
	}

	//--------------------------------------

	protected void SetEmpty() {
		// Hidden so the screen cannot be confirmed until SetUI has filled in a unit.
		confirmButton.SetActive(false);

		baseUnitIcon.SetEmpty();

		nameText.text = string.Empty;
		typeText.text = string.Empty;
		typeImage.sprite = null;

		hpText.text = string.Empty;
		attackText.text = string.Empty;
		healText.text = string.Empty;

		hpAddText.text = string.Empty;
		attackAddText.text = string.Empty;
		healAddText.text = string.Empty;

		ambitionText.text = string.Empty;
		skillNameText.text = string.Empty;
		skillTurnText.text = string.Empty;
		skillDetailText.text = string.Empty;

		hpSlider.value = 0;
		attackSlider.value = 0;
		healSlider.value = 0;
	}

	protected void SetUI() {
		if (this.baseUnit != null) {
			baseUnitIcon.SetupIcon(this.baseUnit, IconTextTypes.None);
			nameText.text = this.baseUnit.UnitCharacter.CharacterParam.name;
			typeText.text = this.baseUnit.UnitCharacter.TypeParam.name;
			typeImage.sprite = Singleton<NLResourceManager>.Instance.GetUnitTypeIconImage(this.baseUnit.UnitCharacter.TypeParam.type_id);

			hpText.text = this.baseUnit.Hp.ToString();
			attackText.text = this.baseUnit.Attack.ToString();
			healText.text = this.baseUnit.Heal.ToString();

			// A bonus appears only when positive, as "+N", and zero or less shows nothing.
			if (this.baseUnit.HpAdd > 0) {
				hpAddText.text = string.Format("+{0}", this.baseUnit.HpAdd);
			} else {
				hpAddText.text = string.Empty;
			}
			// A bonus at or above the unit's limit is red, and below it is yellow. With
			// hp_add_limit 50, HpAdd 50 shows "+50" in red, and HpAdd 20 shows "+20" in yellow.
			// The colour is set even when the text is empty.
			if (this.baseUnit.HpAdd >= this.baseUnit.UnitCharacter.UnitParam.hp_add_limit) {
				hpAddText.color = UnityEngine.Color.red;
			} else {
				hpAddText.color = UnityEngine.Color.yellow;
			}

			if (this.baseUnit.AttackAdd > 0) {
				attackAddText.text = string.Format("+{0}", this.baseUnit.AttackAdd);
			} else {
				attackAddText.text = string.Empty;
			}
			if (this.baseUnit.AttackAdd >= this.baseUnit.UnitCharacter.UnitParam.atk_add_limit) {
				attackAddText.color = UnityEngine.Color.red;
			} else {
				attackAddText.color = UnityEngine.Color.yellow;
			}

			if (this.baseUnit.HealAdd > 0) {
				healAddText.text = string.Format("+{0}", this.baseUnit.HealAdd);
			} else {
				healAddText.text = string.Empty;
			}
			if (this.baseUnit.HealAdd >= this.baseUnit.UnitCharacter.UnitParam.heal_add_limit) {
				healAddText.color = UnityEngine.Color.red;
			} else {
				healAddText.color = UnityEngine.Color.yellow;
			}

			ambitionText.text = this.baseUnit.Ambition.ToString();
			// Ambition is drawn red from 99 upward and white below that.
			if (this.baseUnit.Ambition >= 99) {
				ambitionText.color = UnityEngine.Color.red;
			} else {
				ambitionText.color = UnityEngine.Color.white;
			}
			skillNameText.text = this.baseUnit.UnitCharacter.SkillParam.name;
			skillDetailText.text = this.baseUnit.UnitCharacter.SkillParam.description;
			skillTurnText.text = this.baseUnit.UnitCharacter.SkillParam.turn.ToString();

			// 表示仕様が変わる可能性があるので、一応UnitDataで計算しています
			hpSlider.value = UnityEngine.Mathf.Min(this.baseUnit.TotalHp / 10000f, 1f);
			attackSlider.value = UnityEngine.Mathf.Min(this.baseUnit.TotalAttack / 10000f, 1f);
			healSlider.value = UnityEngine.Mathf.Min(this.baseUnit.TotalHeal / 10000f, 1f);

			// Revealed only after every field is filled, so confirming always follows a shown
			// unit.
			confirmButton.SetActive(true);

		} else {
			SetEmpty();
		}
	}
}
