/*
 * Parses the gacha list reply into GachaData items after APIResponse has read the common result,
 * and prints it for logs. An OK reply must carry the gacha list key with a list value. An NG reply
 * parses successfully and leaves the list as it was.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ガチャ一覧のレスポンスデータ (gacha_list): the gachas open now.
/// </summary>
public class GachaListResponse : APIResponse
{
	protected List<GachaData> gachaList = new List<GachaData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// ガチャリスト
	/// </summary>
	public List<GachaData> GachaList { get { return gachaList; } }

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

		// ガチャリスト
		gachaList = new List<GachaData>();
		// An empty array succeeds with no gachas. A missing key or a non-list value fails.
		IList gachaListArray = dic.ContainsKey(JsonKey.GACHA_LIST) ? dic[JsonKey.GACHA_LIST] as IList : null;
		if (gachaListArray == null)
		{
			return false;
		}
		foreach (object value in gachaListArray)
		{
			GachaData item = new GachaData();
			// The first element GachaData rejects, including a non-dictionary one, ends the parse.
			// The items before it are already kept.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			gachaList.Add(item);
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		// Items are printed only for an OK result.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:[", JsonKey.GACHA_LIST));
			foreach (var item in gachaList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
