using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 引き継ぎパスワード発行のレスポンスデータ (transfer_password): the password to give with the user id on another device.
/// </summary>
public class TransferPasswordResponse : APIResponse
{
	protected string userId;
	protected string password;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// ユーザーID
	/// </summary>
	public string UserId { get { return userId; } }

	/// <summary>
	/// 引き継ぎパスワード
	/// </summary>
	public string Password { get { return password; } }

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

		// 引き継ぎパスワード
		if (!JsonConverter.TryParseString(dic, JsonKey.PASSWORD, out password))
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
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PASSWORD, password));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
