/*
 * Parses the reply to receiving presents: the base class reads the result first, then an OK reply
 * gives the received present ids, the diamonds, money and friend points received, the received
 * units, and the balances after receiving. Every field is required, and parsing returns false at
 * the first one that is missing or bad. An NG reply still counts as parsed and skips all of these.
 * OutputText writes the class name, the base text and, only for OK, one field per line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// プレゼント受け取りのレスポンスデータ (present_get, present_all_get): what was received and the balances after it.
/// </summary>
public class PresentGetResponse : APIResponse
{
	/// <summary>
	/// Both lists are replaced by new ones on each OK parse, so a reused instance does not add to
	/// the previous reply's lists.
	/// </summary>
	protected List<int> presentIdList = new List<int>();
	protected int presentPoint;
	protected int presentMoney;
	protected int presentFriendPoint;
	protected List<UnitData> unitList = new List<UnitData>();
	protected int point;
	protected int freePoint;
	protected int paidPoint;
	protected int money;
	protected int friendPoint;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// 受け取ったプレゼントID
	/// </summary>
	public List<int> PresentIdList { get { return presentIdList; } }

	/// <summary>
	/// 受け取ったダイヤ
	/// </summary>
	public int PresentPoint { get { return presentPoint; } }

	/// <summary>
	/// 受け取ったお金
	/// </summary>
	public int PresentMoney { get { return presentMoney; } }

	/// <summary>
	/// 受け取ったフレンドポイント
	/// </summary>
	public int PresentFriendPoint { get { return presentFriendPoint; } }

	/// <summary>
	/// 受け取ったユニット
	/// </summary>
	public List<UnitData> UnitList { get { return unitList; } }

	/// <summary>
	/// ダイヤ (無料 + 有料)
	/// </summary>
	public int Point { get { return point; } }

	/// <summary>
	/// 無料ダイヤ
	/// </summary>
	public int FreePoint { get { return freePoint; } }

	/// <summary>
	/// 有料ダイヤ
	/// </summary>
	public int PaidPoint { get { return paidPoint; } }

	/// <summary>
	/// 所持金
	/// </summary>
	public int Money { get { return money; } }

	/// <summary>
	/// フレンドポイント
	/// </summary>
	public int FriendPoint { get { return friendPoint; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// The base parse sets ResultCode, which the steps below depend on.
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			// Passes on the base parser's false unchanged.
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// Callers must check ResultCode, because here every field keeps its earlier value,
			// empty lists and zeros on a new instance.
			return true;
		}

		// 受け取ったプレゼントID
		presentIdList = new List<int>();
		// A missing key and a value that is not a list both fail the reply; an empty list is
		// accepted and gives no ids.
		IList presentIdListArray = dic.ContainsKey(JsonKey.PRESENT_ID) ? dic[JsonKey.PRESENT_ID] as IList : null;
		if (presentIdListArray == null)
		{
			return false;
		}
		foreach (object value in presentIdListArray)
		{
			int id;
			// Each element is converted through its string form, so both 12 and "12" give 12,
			// while a null element or "abc" fails the whole reply.
			if (value == null || !int.TryParse(value.ToString(), out id))
			{
				return false;
			}
			presentIdList.Add(id);
		}

		// 受け取ったダイヤ
		if (!JsonConverter.TryParseInt(dic, "present_point", out presentPoint))
		{
			return false;
		}

		// 受け取ったお金
		if (!JsonConverter.TryParseInt(dic, "present_money", out presentMoney))
		{
			return false;
		}

		// 受け取ったフレンドポイント
		if (!JsonConverter.TryParseInt(dic, "present_friend_point", out presentFriendPoint))
		{
			return false;
		}

		// 受け取ったユニット
		unitList = new List<UnitData>();
		// Units are read from the JsonKey.QUEST_GET_UNITS key, and OutputText prints them under it
		// too; a non-object element reaches UnitData as null.
		IList unitListArray = dic.ContainsKey(JsonKey.QUEST_GET_UNITS) ? dic[JsonKey.QUEST_GET_UNITS] as IList : null;
		if (unitListArray == null)
		{
			return false;
		}
		foreach (object value in unitListArray)
		{
			UnitData item = new UnitData();
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			unitList.Add(item);
		}

		// ダイヤ (無料 + 有料)
		if (!JsonConverter.TryParseInt(dic, JsonKey.POINT, out point))
		{
			return false;
		}

		// 無料ダイヤ
		if (!JsonConverter.TryParseInt(dic, JsonKey.FREE_POINT, out freePoint))
		{
			return false;
		}

		// 有料ダイヤ
		if (!JsonConverter.TryParseInt(dic, JsonKey.PAID_POINT, out paidPoint))
		{
			return false;
		}

		// 所持金
		if (!JsonConverter.TryParseInt(dic, JsonKey.MONEY, out money))
		{
			return false;
		}

		// フレンドポイント
		if (!JsonConverter.TryParseInt(dic, JsonKey.FRIEND_POINT, out friendPoint))
		{
			return false;
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		// The header opens a bracket that the final line closes, also for NG.
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		// For NG only the header, the base text and the closing bracket are written.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:[", JsonKey.PRESENT_ID));
			foreach (var item in presentIdList)
			{
				sb.AppendLine(item.ToString());
			}
			sb.AppendLine("]");
			sb.AppendLine(string.Format("{0}:{1}", "present_point", presentPoint));
			sb.AppendLine(string.Format("{0}:{1}", "present_money", presentMoney));
			sb.AppendLine(string.Format("{0}:{1}", "present_friend_point", presentFriendPoint));
			sb.AppendLine(string.Format("{0}:[", JsonKey.QUEST_GET_UNITS));
			foreach (var item in unitList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.POINT, point));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FREE_POINT, freePoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PAID_POINT, paidPoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MONEY, money));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FRIEND_POINT, friendPoint));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
