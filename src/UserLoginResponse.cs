/*
 * Parses the user_login reply into a player id and a user id, and renders the reply as text.
 * DeserializeResponse runs the base parse first and then checks ResultCode. An NG reply ends there
 * as a success, with both fields left unset. An OK reply must hold both keys. OutputText wraps the
 * base text in the type name and adds the two fields only when ResultCode is OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ログインのレスポンスデータ (user_login): the player id of the user id.
/// </summary>
public class UserLoginResponse : APIResponse
{
	protected int playerId;
	protected string userId;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// プレイヤーID
	/// </summary>
	public int PlayerId { get { return playerId; } }

	/// <summary>
	/// ユーザーID
	/// </summary>
	public string UserId { get { return userId; } }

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
			// A false from the base parse is passed on without reading either field.
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			return true;
		}

		// プレイヤーID
		if (!JsonConverter.TryParseInt(dic, JsonKey.PLAYER_ID, out playerId))
		{
			// A missing or unparsable player id fails the whole parse even though ResultCode is
			// OK, and userId is then not read.
			return false;
		}

		// ユーザーID
		if (!JsonConverter.TryParseString(dic, JsonKey.USER_ID, out userId))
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
		// The fields are printed only for OK, because an NG reply never parses them.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PLAYER_ID, playerId));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.USER_ID, userId));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
