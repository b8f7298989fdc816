/*
 * Parses the reply to playing a gacha after APIResponse has read the common result: the diamond
 * balances and friend points after paying, the units drawn, and an optional effect type. The four
 * balances are read first, then the unit array, then the effect type. Any required value that is
 * missing stops the parse at that step. OutputText prints the same values in that order, only for
 * an OK result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ガチャ実行のレスポンスデータ (gacha_play): the units drawn and the balances after paying.
/// </summary>
public class GachaPlayResponse : APIResponse
{
	protected int point;
	protected int freePoint;
	protected int paidPoint;
	protected int friendPoint;
	protected List<UnitData> unitList = new List<UnitData>();
	/// <summary>
	/// Stored as GachaResultArgument.GachaType, whose named values are Normal 0 and DoubleRare 1.
	/// </summary>
	protected GachaResultArgument.GachaType effectType;

	//==============================================================================
	// プロパティ
	//==============================================================================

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
	/// フレンドポイント
	/// </summary>
	public int FriendPoint { get { return friendPoint; } }

	/// <summary>
	/// 引いたユニット
	/// </summary>
	public List<UnitData> UnitList { get { return unitList; } }

	/// <summary>
	/// 演出の種類
	/// </summary>
	public GachaResultArgument.GachaType EffectType { get { return effectType; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// Returning true here keeps the balances, units and effect type from before the call.
			return true;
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

		// フレンドポイント
		if (!JsonConverter.TryParseInt(dic, JsonKey.FRIEND_POINT, out friendPoint))
		{
			return false;
		}

		// 引いたユニット
		unitList = new List<UnitData>();
		// The drawn units are read from the JsonKey.QUEST_GET_UNITS entry. An empty array succeeds
		// with no units, while a missing key or a non-list value fails.
		IList unitListArray = dic.ContainsKey(JsonKey.QUEST_GET_UNITS) ? dic[JsonKey.QUEST_GET_UNITS] as IList : null;
		if (unitListArray == null)
		{
			return false;
		}
		foreach (object value in unitListArray)
		{
			UnitData item = new UnitData();
			// A rejected element, including a non-dictionary one, ends the parse. The balances are
			// already stored, and the units before it are kept.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			unitList.Add(item);
		}

		// 演出の種類 (任意)
		int effect;
		// The result of TryParseInt is ignored, so a missing effect type never fails the parse.
		// Whatever integer effect holds is cast directly, for example 1 becomes DoubleRare and 0
		// becomes Normal.
		JsonConverter.TryParseInt(dic, JsonKey.GACHA_EFFECT_TYPE, out effect);
		effectType = (GachaResultArgument.GachaType)effect;

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.POINT, point));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FREE_POINT, freePoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PAID_POINT, paidPoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FRIEND_POINT, friendPoint));
			sb.AppendLine(string.Format("{0}:[", JsonKey.QUEST_GET_UNITS));
			foreach (var item in unitList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
			// The effect type prints as its name when it is 0 or 1.
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.GACHA_EFFECT_TYPE, effectType));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
