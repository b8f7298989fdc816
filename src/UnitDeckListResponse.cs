/*
 * Parses the unit_deck_list reply: after the shared APIResponse fields, each entry of the deck
 * list array becomes a UnitDeckData through its own DeserializeResponse, then the selected deck
 * number is read. An NG result stops after the base step and still returns true. OutputText prints
 * the decks and the selection only for an OK result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// デッキ一覧のレスポンスデータ (unit_deck_list): the decks (unique unit ids per slot) and the selected deck.
/// </summary>
public class UnitDeckListResponse : APIResponse
{
	protected List<UnitDeckData> deckList = new List<UnitDeckData>();
	protected int selectedDeck;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// デッキリスト
	/// </summary>
	public List<UnitDeckData> DeckList { get { return deckList; } }

	/// <summary>
	/// 選択中のデッキ番号 (1 から)
	/// </summary>
	public int SelectedDeck { get { return selectedDeck; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// The base call sets ResultCode, which the NG check below depends on.
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			return true;
		}

		// デッキリスト
		deckList = new List<UnitDeckData>();
		// A missing key and a value that is not a list both fail; an empty array passes and leaves
		// no decks.
		IList deckListArray = dic.ContainsKey(JsonKey.DECK_LIST) ? dic[JsonKey.DECK_LIST] as IList : null;
		if (deckListArray == null)
		{
			return false;
		}
		foreach (object value in deckListArray)
		{
			UnitDeckData item = new UnitDeckData();
			// A non-dictionary entry reaches the deck parser as null and fails; one bad deck fails
			// the whole reply, leaving the decks parsed before it in deckList.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			deckList.Add(item);
		}

		// 選択中のデッキ番号 (1 から)
		if (!JsonConverter.TryParseInt(dic, JsonKey.SELECT_DECK, out selectedDeck))
		{
			return false;
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		// For NG only the header and base text print, since the deck fields were never parsed.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:[", JsonKey.DECK_LIST));
			foreach (var item in deckList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.SELECT_DECK, selectedDeck));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
