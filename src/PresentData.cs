/*
 * Holds one present from the present box and fills itself from one parsed JSON object.
 * DeserializeResponse reads the fields in a fixed order and returns false at the first one that is
 * missing or fails to parse, so after a failure the earlier fields hold new values and the later
 * ones keep their old ones. OutputText prints the current values as one brace-enclosed line of
 * key:value pairs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// プレゼント情報
/// </summary>
[Serializable]
public class PresentData
{
	protected int presentId;
	protected string title;
	protected string comment;
	/// <summary>
	/// Unknown until parsed, and also the value kept when the server sends a type number the enum
	/// does not define.
	/// </summary>
	protected PresentTypes presentType = PresentTypes.Unknown;
	protected int itemId;
	/// <summary>
	/// Nullable; string.Format prints a null date as an empty value in OutputText.
	/// </summary>
	protected DateTime? date;
	protected int count;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public PresentData() { }

	/// <summary>
	/// プレゼントID
	/// </summary>
	public int PresentId { get { return presentId; } }

	/// <summary>
	/// タイトル
	/// </summary>
	public string Title { get { return title; } }

	/// <summary>
	/// 本文
	/// </summary>
	public string Comment { get { return comment; } }

	/// <summary>
	/// 種類
	/// </summary>
	public PresentTypes PresentType { get { return presentType; } }

	/// <summary>
	/// スラマーの時のユニットID
	/// </summary>
	public int ItemId { get { return itemId; } }

	/// <summary>
	/// 受け取った日時
	/// </summary>
	public DateTime? Date { get { return date; } }

	/// <summary>
	/// 数
	/// </summary>
	public int Count { get { return count; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// A list element that is not a JSON object arrives here as null after the caller's as
		// cast, and fails the parse.
		if (dic == null)
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.PRESENT_ID, out presentId))
		{
			return false;
		}
		if (!JsonConverter.TryParseString(dic, JsonKey.PRESENT_TITLE, out title))
		{
			return false;
		}
		if (!JsonConverter.TryParseString(dic, JsonKey.PRESENT_COMMENT, out comment))
		{
			return false;
		}
		int type;
		if (!JsonConverter.TryParseInt(dic, JsonKey.PRESENT_TYPE, out type))
		{
			return false;
		}
		// Example: a type of 99 that PresentTypes does not define becomes Unknown instead of an
		// undefined enum value, and parsing still goes on.
		presentType = Enum.IsDefined(typeof(PresentTypes), type) ? (PresentTypes)type : PresentTypes.Unknown;
		// ItemId is read from the unit id key, so it holds a unit id.
		if (!JsonConverter.TryParseInt(dic, JsonKey.PRESENT_UNIT_ID, out itemId))
		{
			return false;
		}
		if (!JsonConverter.TryParseTime(dic, JsonKey.PRESENT_DATE, out date))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.PRESENT_COUNT, out count))
		{
			return false;
		}
		return true;
	}

	public virtual string OutputText()
	{
		// The doubled braces print literal braces around the pairs.
		return string.Format("{{{0}:{1},{2}:{3},{4}:{5},{6}:{7},{8}:{9},{10}:{11},{12}:{13}}}",
			JsonKey.PRESENT_ID, presentId, JsonKey.PRESENT_TITLE, title, JsonKey.PRESENT_COMMENT, comment, JsonKey.PRESENT_TYPE, presentType,
			JsonKey.PRESENT_UNIT_ID, itemId, JsonKey.PRESENT_DATE, date, JsonKey.PRESENT_COUNT, count);
	}
}
