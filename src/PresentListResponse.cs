/*
 * Parses the present box list: the base class reads the result first, then an OK reply gives one
 * PresentData per element of the present list, failing the whole reply at the first present that
 * does not parse. The total count is optional and never fails the reply. An NG reply still counts
 * as parsed. OutputText prints each present's own line and the total for OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// プレゼント一覧のレスポンスデータ (present_list): the presents waiting in the box.
/// </summary>
public class PresentListResponse : APIResponse
{
	/// <summary>
	/// Replaced on each OK parse; after a failed element it holds only the presents before that
	/// element.
	/// </summary>
	protected List<PresentData> presentList = new List<PresentData>();
	protected int presentTotalCount;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// プレゼントリスト
	/// </summary>
	public List<PresentData> PresentList { get { return presentList; } }

	/// <summary>
	/// プレゼント総数
	/// </summary>
	public int PresentTotalCount { get { return presentTotalCount; } }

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
			// Passes on the base parser's false unchanged.
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// Callers must check ResultCode, because here the list and the count keep their
			// earlier values.
			return true;
		}

		// プレゼントリスト
		presentList = new List<PresentData>();
		// A missing key and a value that is not a list both fail the reply; an empty list is
		// accepted.
		IList presentListArray = dic.ContainsKey(JsonKey.PRESENT_LIST) ? dic[JsonKey.PRESENT_LIST] as IList : null;
		if (presentListArray == null)
		{
			return false;
		}
		foreach (object value in presentListArray)
		{
			PresentData item = new PresentData();
			// A non-object element reaches PresentData as null and fails there.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			presentList.Add(item);
		}

		// プレゼント総数 (任意)
		JsonConverter.TryParseInt(dic, JsonKey.PRESENT_TOTAL_COUNT, out presentTotalCount);

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:[", JsonKey.PRESENT_LIST));
			foreach (var item in presentList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PRESENT_TOTAL_COUNT, presentTotalCount));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
