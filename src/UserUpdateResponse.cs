/*
 * Parses the user_update reply into the stored nickname and an optional comment, and renders the
 * reply as text. DeserializeResponse runs the base parse and returns true early for NG without
 * touching either field. For OK it requires the nickname but ignores whether the comment parse
 * succeeded. OutputText adds both fields only when ResultCode is OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ユーザー情報更新のレスポンスデータ (user_update): the stored nickname and comment.
/// </summary>
public class UserUpdateResponse : APIResponse
{
	protected string nickName;
	protected string comment;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// ニックネーム
	/// </summary>
	public string NickName { get { return nickName; } }

	/// <summary>
	/// コメント
	/// </summary>
	public string Comment { get { return comment; } }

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

		// ニックネーム
		if (!JsonConverter.TryParseString(dic, JsonKey.NICKNAME, out nickName))
		{
			// Only the nickname is required; without it the reply counts as failed.
			return false;
		}

		// コメント (任意)
		JsonConverter.TryParseString(dic, JsonKey.PRESENT_COMMENT, out comment);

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
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.NICKNAME, nickName));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PRESENT_COMMENT, comment));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
