/*
 * Shows one unit in a long-press icon and sets the inherited id and id_int fields. Each Setup
 * method falls back to SetEmpty on null data; otherwise it runs SetupCore for the sprite, text and
 * tap state, then sets the ids for its kind of data. SetEmpty, and Hide through it, resets both
 * ids to -1, tints the icon grey and disables the button. Show only reactivates the object, so a
 * hidden icon stays empty until a Setup method runs again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スラマーアイコン (一体表示)
/// id / id_int (イベントに渡す値):
///   SetupIcon           … 所持ユニットのユニークID / ユニットID
///   SetupIconFriendData … プレイヤーID / プレイヤーID
///   SetupIconCoreData   … -1 / ユニットID
/// 空のアイコンは -1 を渡す (画面側は -1 を無視する)。
/// </summary>
public class SlammerIconController : LongPressButton
{
	/// <summary>
	/// 表示する
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 中身を消して隠す
	/// </summary>
	public void Hide()
	{
		SetEmpty();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 空にする
	/// </summary>
	public void SetEmpty()
	{
		id = -1;
		id_int = -1;
		// The press and tap flags are cleared just as SetupCore clears them, so an empty icon and
		// a filled one leave the same input state.
		tapDisabled = false;
		pressed = false;
		tapped = false;
		bottomText.text = string.Empty;
		iconImage.sprite = null;
		// A grey tint with no sprite marks the empty slot; SetupCore sets the tint back to white.
		iconImage.color = Color.gray;
		iconButton.interactable = false;
	}

	/// <summary>
	/// 所持ユニットを表示
	/// </summary>
	public void SetupIcon(UnitData data, IconTextTypes iconTextType)
	{
		if (data == null)
		{
			SetEmpty();
			return;
		}
		// SetupCore never touches the ids, so each Setup method sets them afterwards; skipping
		// that would keep the previous unit's ids.
		SetupCore(data, iconTextType);
		id = data.UnitUniqueID;
		id_int = data.UnitID;
	}

	/// <summary>
	/// フレンドのリーダーユニットを表示 (タップでプレイヤーIDを渡す)
	/// </summary>
	public void SetupIconFriendData(int playerId, UnitCoreData data, IconTextTypes iconTextType)
	{
		if (data == null)
		{
			SetEmpty();
			return;
		}
		SetupCore(data, iconTextType);
		id = playerId;
		id_int = playerId;
	}

	/// <summary>
	/// ユニットのパラメータだけで表示 (バトル中のユニット等)
	/// </summary>
	public void SetupIconCoreData(UnitCoreData data, IconTextTypes iconTextType)
	{
		if (data == null)
		{
			SetEmpty();
			return;
		}
		SetupCore(data, iconTextType);
		// An id of -1 with the unit ID in id_int tells a data-only icon apart from an owned unit
		// or a friend.
		id = -1;
		id_int = data.UnitID;
	}

	/// <summary>
	/// 画像と下段テキストの設定
	/// </summary>
	protected void SetupCore(UnitCoreData data, IconTextTypes iconTextType)
	{
		tapDisabled = false;
		pressed = false;
		tapped = false;

		bottomText.text = GetBottomText(data, iconTextType);

		// Without master data, the sprite is cleared rather than left over from the previous unit.
		if (data.UnitCharacter != null && data.UnitCharacter.CharacterParam != null)
		{
			iconImage.sprite = Singleton<NLResourceManager>.Instance.GetSlammerIcon(data.UnitCharacter.CharacterParam.character_id);
		}
		else
		{
			iconImage.sprite = null;
		}
		iconImage.color = Color.white;
		iconButton.interactable = true;
	}

	/// <summary>
	/// 下段に出す文字
	/// </summary>
	protected static string GetBottomText(UnitCoreData data, IconTextTypes iconTextType)
	{
		switch (iconTextType)
		{
			case IconTextTypes.None:
				return string.Empty;
			case IconTextTypes.Id:
				return data.UnitID.ToString();
			case IconTextTypes.Hp:
				return data.TotalHp.ToString();
			case IconTextTypes.Attack:
				return data.TotalAttack.ToString();
			case IconTextTypes.Heal:
				return data.TotalHeal.ToString();
			case IconTextTypes.Ambition:
				return data.Ambition.ToString();
			case IconTextTypes.Rare:
				// Rare and Type give an empty string when the master data or its parameter is
				// missing.
				return data.UnitCharacter == null || data.UnitCharacter.CharacterParam == null ? string.Empty : data.UnitCharacter.CharacterParam.rarity.ToString();
			case IconTextTypes.Type:
				return data.UnitCharacter == null || data.UnitCharacter.TypeParam == null ? string.Empty : data.UnitCharacter.TypeParam.name;
			default:
				// Level (所持ユニットは上限なら MAX)
				UnitData unit = data as UnitData;
				// Only an owned UnitData can show MAX. A unit at its level cap shows "Lv.MAX", one
				// at level 12 below its cap shows "Lv.12", and a plain UnitCoreData always shows
				// the number.
				return string.Format("Lv.{0}", unit != null && unit.IsLevelMax() ? "MAX" : data.Level.ToString());
		}
	}
}
