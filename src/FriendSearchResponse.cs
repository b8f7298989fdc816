/*
 * Parses a reply that carries at most one player under friend_info, after APIResponse has read the
 * common result. FriendInfoRequired decides whether an OK reply without that player fails.
 * FriendPermitResponse turns it off, so a rejection without a player still parses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// フレンド検索のレスポンスデータ (friend_search): the player found by user id.
/// </summary>
public class FriendSearchResponse : APIResponse
{
	protected FriendData friendInfo;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// 見つかったプレイヤー
	/// </summary>
	public FriendData FriendInfo { get { return friendInfo; } }

	/// <summary>
	/// friend_info がなければ解析失敗か
	/// </summary>
	protected virtual bool FriendInfoRequired { get { return true; } }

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
			return true;
		}

		// 見つかったプレイヤー
		friendInfo = null;
		// A value that is present but not a dictionary counts as absent.
		Dictionary<string, object> friendInfoValue = dic.ContainsKey(JsonKey.FRIEND_INFO) ? dic[JsonKey.FRIEND_INFO] as Dictionary<string, object> : null;
		if (friendInfoValue != null)
		{
			friendInfo = new FriendData();
			if (!friendInfo.DeserializeResponse(friendInfoValue))
			{
				return false;
			}
		}
		else if (FriendInfoRequired)
		{
			// With the default FriendInfoRequired of true, an OK reply with no player fails.
			// friendInfo is already null at this point.
			return false;
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
			// A missing player prints as null.
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FRIEND_INFO, friendInfo == null ? "null" : friendInfo.OutputText()));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
