/*
 * Fills one deck page's texts from a DeckSelectListNodeData, or blanks them all. Both Reset and
 * missing data clear DeckNo and every text, so a node never keeps an earlier deck's text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One page of DeckSelectListContent: the deck number, its three units (empty slots blank), the helper's
/// leader and the team's total ambition.
/// </summary>
public class DeckSelectListNodeController : NodeController
{
	[SerializeField]
	private Text deckNameText;
	[SerializeField]
	private Text unit1Text;
	[SerializeField]
	private Text unit2Text;
	[SerializeField]
	private Text unit3Text;
	[SerializeField]
	private Text helperText;
	[SerializeField]
	private Text ambitionText;

	/// <summary>
	/// Null while the page shows no deck; otherwise the number of the deck from the data.
	/// </summary>
	public int? DeckNo;

	public override void Reset()
	{
		base.Reset();

		DeckNo = null;
		Clear();
	}

	public void UpdateItem(int rowCount, DeckSelectListNodeData data)
	{
		base.UpdateItem(rowCount);

		// A missing deck blanks the page just as missing data does.
		if (data == null || data.Deck == null)
		{
			DeckNo = null;
			Clear();
			return;
		}

		DeckNo = data.DeckNo;
		deckNameText.text = string.Format("デッキ{0}", data.DeckNo);
		unit1Text.text = UnitName(data.Deck.Unit1);
		unit2Text.text = UnitName(data.Deck.Unit2);
		unit3Text.text = UnitName(data.Deck.Unit3);
		if (data.Helper == null)
		{
			helperText.text = "";
		}
		else
		{
			UnitCoreData leader = data.Helper.LeaderUnit;
			// A missing leader or character gives an empty name, and TrimEnd then drops the
			// trailing space, so nickname "X" shows "助っ人 X".
			string leaderName = (leader == null || leader.UnitCharacter == null) ? "" : leader.UnitCharacter.CharacterParam.name;
			helperText.text = string.Format("助っ人 {0} {1}", data.Helper.NickName, leaderName).TrimEnd();
		}
		ambitionText.text = string.Format("野心合計 {0}", data.TotalAmbition);
	}

	private static string UnitName(UnitData unit)
	{
		// An empty slot gives an empty string, leaving that line blank.
		if (unit == null || unit.UnitCharacter == null)
		{
			return "";
		}
		return string.Format("{0} Lv.{1}", unit.UnitCharacter.CharacterParam.name, unit.Level);
	}

	private void Clear()
	{
		deckNameText.text = "";
		unit1Text.text = "";
		unit2Text.text = "";
		unit3Text.text = "";
		helperText.text = "";
		ambitionText.text = "";
	}
}
