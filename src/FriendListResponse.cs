/*
 * Parses the friend list reply into three FriendData lists after APIResponse has read the common
 * result: current friends, requests this player sent and requests it received. The three arrays
 * are read in that order with the same rules. A missing array or a bad entry fails the whole
 * parse. OutputText prints the lists in the same order, and only for an OK result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// フレンド一覧のレスポンスデータ (friend_list): friends, requests this player sent and requests it received.
/// </summary>
public class FriendListResponse : APIResponse
{
	protected List<FriendData> friendList = new List<FriendData>();
	protected List<FriendData> requestList = new List<FriendData>();
	protected List<FriendData> confirmList = new List<FriendData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// フレンドリスト
	/// </summary>
	public List<FriendData> FriendList { get { return friendList; } }

	/// <summary>
	/// 申請中リスト (自分が送った申請)
	/// </summary>
	public List<FriendData> RequestList { get { return requestList; } }

	/// <summary>
	/// 承認待ちリスト (自分に届いた申請)
	/// </summary>
	public List<FriendData> ConfirmList { get { return confirmList; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// A failure from the base parse is passed on unchanged, and no list is touched.
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// Returning true here leaves all three lists as they were before the call.
			return true;
		}

		// フレンドリスト
		friendList = new List<FriendData>();
		// The key must be present and hold a list. An empty list is accepted.
		IList friendListArray = dic.ContainsKey(JsonKey.FRIEND_LIST) ? dic[JsonKey.FRIEND_LIST] as IList : null;
		if (friendListArray == null)
		{
			// Returning here leaves friendList empty, while requestList and confirmList still hold
			// their earlier contents, because each list is replaced only when its turn comes.
			return false;
		}
		foreach (object value in friendListArray)
		{
			FriendData item = new FriendData();
			// A non-dictionary element arrives as null and FriendData rejects it. Items parsed
			// before it stay in the list.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			friendList.Add(item);
		}

		// 申請中リスト (自分が送った申請)
		requestList = new List<FriendData>();
		IList requestListArray = dic.ContainsKey(JsonKey.FRIEND_REQUEST_LIST) ? dic[JsonKey.FRIEND_REQUEST_LIST] as IList : null;
		if (requestListArray == null)
		{
			return false;
		}
		foreach (object value in requestListArray)
		{
			FriendData item = new FriendData();
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			requestList.Add(item);
		}

		// 承認待ちリスト (自分に届いた申請)
		confirmList = new List<FriendData>();
		IList confirmListArray = dic.ContainsKey(JsonKey.FRIEND_CONFIRM_LIST) ? dic[JsonKey.FRIEND_CONFIRM_LIST] as IList : null;
		if (confirmListArray == null)
		{
			return false;
		}
		foreach (object value in confirmListArray)
		{
			FriendData item = new FriendData();
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			confirmList.Add(item);
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		// The lists are printed only for OK. Any other result prints just the wrapper and the base
		// text.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:[", JsonKey.FRIEND_LIST));
			foreach (var item in friendList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
			sb.AppendLine(string.Format("{0}:[", JsonKey.FRIEND_REQUEST_LIST));
			foreach (var item in requestList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
			sb.AppendLine(string.Format("{0}:[", JsonKey.FRIEND_CONFIRM_LIST));
			foreach (var item in confirmList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
