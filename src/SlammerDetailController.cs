/*
 * Fills the unit detail panel from one of several sources: an owned unit, a master character, a
 * friend's or player's leader, a helper, or bare parameters. Each public update first clears every
 * element through SetEmpty. On null input it stops there, leaving the panel blank. Otherwise it
 * sets the icon and passes the unit to SetCoreValues, which writes the stats and the character's
 * name, rarity, attribute, type and skill. Owned units also get the level cap, exp to the next
 * level and the lock button. The friend and player-info paths go through ShowLeader, which adds an
 * owner line.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スラマー詳細の表示
/// An owned unit (UpdateData) shows its level, exp and lock button; a unit of the master only
/// (UpdateCharacterData) shows its level-1 values; a friend's or helper's leader shows the leader's
/// values and the player's name. The lock button is shown for owned units only.
/// </summary>
public class SlammerDetailController : MonoBehaviour
{
	[SerializeField] private SlammerIconController slammerIcon;
	[SerializeField] private Text nameText;
	[SerializeField] private Text rareText;
	[SerializeField] private Text attributeText;
	[SerializeField] private Image attributeImage;
	[SerializeField] private Text typeText;
	[SerializeField] private Image typeImage;
	[SerializeField] private Text levelText;
	[SerializeField] private Text expText;
	[SerializeField] private Text hpText;
	[SerializeField] private Text attackText;
	[SerializeField] private Text healText;
	[SerializeField] private Text hpAddText;
	[SerializeField] private Text attackAddText;
	[SerializeField] private Text healAddText;
	[SerializeField] private Text ambitionText;
	[SerializeField] private Text skillNameText;
	[SerializeField] private Text skillTurnText;
	[SerializeField] private Text skillDetailText;
	[SerializeField] private Text ownerText;
	[SerializeField] private GameObject lockButton;
	[SerializeField] private Text lockText;
	[SerializeField] private GameObject lockIcon;

	/// <summary>
	/// These two labels are the only texts the lock button shows, chosen by SetUnitLock.
	/// </summary>
	private const string LockedLabel = "ロック中";
	private const string UnlockedLabel = "ロックする";

	/// <summary>
	/// 閉じる時
	/// </summary>
	public void Deactive()
	{
		SetEmpty();
	}

	/// <summary>
	/// 表示を消す
	/// </summary>
	public void SetEmpty()
	{
		// Every element is reset and the lock button and icon are hidden, so nothing from the
		// previously shown unit remains.
		slammerIcon.SetEmpty();
		nameText.text = string.Empty;
		rareText.text = string.Empty;
		attributeText.text = string.Empty;
		attributeImage.sprite = null;
		typeText.text = string.Empty;
		typeImage.sprite = null;
		levelText.text = string.Empty;
		expText.text = string.Empty;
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
		ownerText.text = string.Empty;
		lockText.text = string.Empty;
		lockIcon.SetActive(false);
		lockButton.SetActive(false);
	}

	/// <summary>
	/// ロック表示
	/// </summary>
	public void SetUnitLock(bool locked)
	{
		// This sets only the label and icon. It does not show the button, which UpdateData turns
		// on first.
		lockText.text = locked ? LockedLabel : UnlockedLabel;
		lockIcon.SetActive(locked);
	}

	/// <summary>
	/// 所持ユニット
	/// </summary>
	public void UpdateData(UnitData unit)
	{
		SetEmpty();
		if (unit == null)
		{
			return;
		}
		slammerIcon.SetupIcon(unit, IconTextTypes.Level);
		// SetCoreValues writes "Lv.n" first. The next line replaces it with the capped form only
		// when the character data is present, so this order must stay.
		SetCoreValues(unit);
		if (unit.UnitCharacter != null && unit.UnitCharacter.CharacterParam != null)
		{
			// For example, level 12 with level_max 50 shows "Lv.12 / 50".
			levelText.text = string.Format("Lv.{0} / {1}", unit.Level, unit.UnitCharacter.CharacterParam.level_max);
		}
		// For example, a next-level total of 300 with exp 250 shows "次のレベルまで 50".
		expText.text = unit.IsLevelMax() ? "MAX" : string.Format("次のレベルまで {0}", unit.GetNextLevelTotalExp() - unit.Exp);
		// Only owned units get the lock button; every other path leaves it hidden by SetEmpty.
		lockButton.SetActive(true);
		SetUnitLock(unit.Locked);
	}

	/// <summary>
	/// マスタのユニット (レベル1の値)
	/// </summary>
	public void UpdateCharacterData(UnitCharacterData unitCharacter)
	{
		SetEmpty();
		if (unitCharacter == null || unitCharacter.UnitParam == null)
		{
			return;
		}
		Entity_UnitMaster.Param param = unitCharacter.UnitParam;
		// This builds a level 1 core from the master's minimum hp, attack and heal, with the
		// remaining arguments passed as literals.
		UnitCoreData core = new UnitCoreData(unitCharacter.UnitId, param.type_id, 1, param.hp_min, param.atk_min, param.heal_min, 0, 0, 0, 1, unitCharacter);
		// IconTextTypes.None is used here, so the icon shows no level text for a master character.
		slammerIcon.SetupIconCoreData(core, IconTextTypes.None);
		SetCoreValues(core);
	}

	/// <summary>
	/// フレンド・助っ人一覧のプレイヤーのリーダー
	/// </summary>
	public void UpdateFriendData(PlayerListNodeData friend)
	{
		SetEmpty();
		if (friend == null)
		{
			return;
		}
		ShowLeader(friend.Id, friend.NickName, friend.LeaderUnit);
	}

	/// <summary>
	/// プレイヤー情報のリーダー
	/// </summary>
	public void UpdateFriendInfo(FriendInfoArgument friend)
	{
		SetEmpty();
		if (friend == null)
		{
			return;
		}
		ShowLeader(friend.PlayerId, friend.NickName, friend.LeaderUnit);
	}

	/// <summary>
	/// 選んだ助っ人のリーダー
	/// </summary>
	public void UpdateHelperData(HelperArgument helper)
	{
		SetEmpty();
		if (helper == null)
		{
			return;
		}
		// UpdateUnitCoreData clears the panel again and sets no owner line, so helpers show only
		// the unit.
		UpdateUnitCoreData(helper.LeaderUnit);
	}

	/// <summary>
	/// パラメータだけのユニット
	/// </summary>
	public void UpdateUnitCoreData(UnitCoreData coreData)
	{
		SetEmpty();
		if (coreData == null)
		{
			return;
		}
		slammerIcon.SetupIconCoreData(coreData, IconTextTypes.Level);
		SetCoreValues(coreData);
	}

	//==============================================================================
	// 内部処理
	//==============================================================================

	private void ShowLeader(int playerId, string nickName, UnitCoreData leader)
	{
		// A null or empty nickname leaves the owner line blank. The line is set before the leader
		// check, so it shows even when there is no leader.
		ownerText.text = string.IsNullOrEmpty(nickName) ? string.Empty : string.Format("{0} のリーダー", nickName);
		if (leader == null)
		{
			return;
		}
		// The player id goes to the icon with the leader, unlike the other icon setups.
		slammerIcon.SetupIconFriendData(playerId, leader, IconTextTypes.Level);
		SetCoreValues(leader);
	}

	/// <summary>
	/// パラメータ・スキル・タイプの表示
	/// </summary>
	private void SetCoreValues(UnitCoreData unit)
	{
		levelText.text = string.Format("Lv.{0}", unit.Level);
		hpText.text = unit.TotalHp.ToString();
		attackText.text = unit.TotalAttack.ToString();
		healText.text = unit.TotalHeal.ToString();
		// Only positive bonuses are shown, with a plus sign: HpAdd 5 shows "+5", and 0 shows
		// nothing.
		hpAddText.text = unit.HpAdd > 0 ? string.Format("+{0}", unit.HpAdd) : string.Empty;
		attackAddText.text = unit.AttackAdd > 0 ? string.Format("+{0}", unit.AttackAdd) : string.Empty;
		healAddText.text = unit.HealAdd > 0 ? string.Format("+{0}", unit.HealAdd) : string.Empty;
		// An ambition at or above AMBITION_MAX shows "MAX" instead of the number.
		ambitionText.text = unit.Ambition >= UnitCoreData.AMBITION_MAX ? "MAX" : unit.Ambition.ToString();

		UnitCharacterData character = unit.UnitCharacter;
		// Without character data the stats still show, but the name, rarity, attribute, type and
		// skill stay blank.
		if (character == null)
		{
			return;
		}
		if (character.CharacterParam != null)
		{
			nameText.text = character.CharacterParam.name;
			// Rarity 3 gives "★★★"; a negative rarity is clamped to 0 and gives an empty string.
			rareText.text = new string('★', Mathf.Max(0, character.CharacterParam.rarity));
			attributeText.text = Utility.GetAttributeString(character.CharacterParam.attribute);
			attributeImage.sprite = Singleton<NLResourceManager>.Instance.GetAttributeIconImage(character.CharacterParam.attribute);
		}
		if (character.TypeParam != null)
		{
			typeText.text = character.TypeParam.name;
			typeImage.sprite = Singleton<NLResourceManager>.Instance.GetUnitTypeIconImage(character.TypeParam.type_id);
		}
		if (character.SkillParam != null)
		{
			skillNameText.text = character.SkillParam.name;
			// For example, a skill turn of 3 shows "3ターン".
			skillTurnText.text = string.Format("{0}ターン", character.SkillParam.turn);
			skillDetailText.text = character.SkillParam.description;
		}
	}
}
