/*
 * Parses the get_quest_friend reply into a list of QuestHelperData and renders it as debug text.
 * The base APIResponse first reads the common result fields. HTTPConnection.Request creates the
 * object and calls DeserializeResponse, then turns the outcome into an NLResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 助っ人一覧のレスポンスデータ (get_quest_friend): the players offered as helpers.
/// </summary>
public class GetQuestFriendResponse : APIResponse
{
	protected List<QuestHelperData> helperList = new List<QuestHelperData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// 助っ人リスト
	/// </summary>
	public List<QuestHelperData> HelperList { get { return helperList; } }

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
			// An NG reply leaves HelperList as it was, which is empty on a new instance, and still
			// counts as parsed. Request then reports it as ResultError.
			return true;
		}

		// 助っ人リスト
		helperList = new List<QuestHelperData>();
		// A missing or non-array friend list fails the parse. A fresh list is assigned just
		// before, so HelperList is then empty rather than stale.
		IList helperListArray = dic.ContainsKey(JsonKey.FRIEND_LIST) ? dic[JsonKey.FRIEND_LIST] as IList : null;
		if (helperListArray == null)
		{
			return false;
		}
		foreach (object value in helperListArray)
		{
			QuestHelperData item = new QuestHelperData();
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				// One unreadable entry fails the whole reply, and HelperList then keeps only the
				// entries read before it.
				return false;
			}
			helperList.Add(item);
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		// Helpers are printed only for OK replies, since an NG reply carries no list.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:[", JsonKey.FRIEND_LIST));
			foreach (var item in helperList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
