/*
 * Reads the tutorial_end reply into one tutorial status after the base APIResponse fields are
 * parsed. DeserializeResponse returns false when the base parse fails, or when the status key is
 * missing or cannot be parsed. For an NG reply it returns true without reading the status.
 * OutputText prints the status only for an OK result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// チュートリアル終了のレスポンスデータ (tutorial_end): the stored tutorial status.
/// </summary>
public class TutorialEndResponse : APIResponse
{
	/// <summary>
	/// Left unchanged on an NG reply, because parsing stops before this field.
	/// </summary>
	protected int tutorialStatus;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// チュートリアル状態
	/// </summary>
	public int TutorialStatus { get { return tutorialStatus; } }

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
			// An NG reply counts as a successful parse, so the caller gets true together with the
			// base fields and its error code.
			return true;
		}

		// チュートリアル状態
		if (!JsonConverter.TryParseInt(dic, JsonKey.TUTORIAL_STATUS, out tutorialStatus))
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
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.TUTORIAL_STATUS, tutorialStatus));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
