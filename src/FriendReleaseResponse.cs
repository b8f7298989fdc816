// The game's reply class FriendReleaseResponse (missing from the first commit), written from its callers and the server stand-in's reply.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// フレンド解除のレスポンスデータ (friend_release): result only.
/// </summary>
public class FriendReleaseResponse : APIResponse
{

	//==============================================================================
	// プロパティ
	//==============================================================================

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

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
		}
		sb.AppendLine("]");
		return sb.ToString();
	}

	/// <summary>
	/// テスト用データの取得
	/// </summary>
	public override bool SetTestData()
	{
		base.SetTestData();
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("result", 0);
		dic.Add("error_cd", string.Empty);
		return DeserializeResponse(dic);
	}
}
