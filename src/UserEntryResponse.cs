using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 新規登録のレスポンスデータ (user_entry): the new player's user id and player id.
/// </summary>
public class UserEntryResponse : APIResponse
{
	protected string userId;
	protected int playerId;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// ユーザーID
	/// </summary>
	public string UserId { get { return userId; } }

	/// <summary>
	/// プレイヤーID
	/// </summary>
	public int PlayerId { get { return playerId; } }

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

		// ユーザーID
		if (!JsonConverter.TryParseString(dic, JsonKey.USER_ID, out userId))
		{
			return false;
		}

		// プレイヤーID
		if (!JsonConverter.TryParseInt(dic, JsonKey.PLAYER_ID, out playerId))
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
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.USER_ID, userId));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PLAYER_ID, playerId));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
