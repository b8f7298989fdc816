/*
 * Parses the quest list reply into areas: the base class reads the result first, and only an OK
 * reply goes on to parse each area object in order, failing the whole reply at the first area that
 * does not parse. An NG reply still counts as parsed and leaves AreaList as it was. OutputText
 * prints a short summary per area rather than the full nested data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// クエスト一覧のレスポンスデータ (quest_list): the areas, their schools and quests, with release and clear flags.
/// </summary>
public class QuestListResponse : APIResponse
{
	/// <summary>
	/// Replaced by a new list on each OK parse, so a reused instance does not pile up areas from
	/// earlier replies.
	/// </summary>
	protected List<AreaData> areaList = new List<AreaData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// エリアリスト
	/// </summary>
	public List<AreaData> AreaList { get { return areaList; } }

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
			// Passes on the base parser's false unchanged, for example when the result field
			// itself could not be read.
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// Callers must check ResultCode; here AreaList keeps its earlier contents, an empty
			// list on a new instance.
			return true;
		}

		// エリアリスト
		areaList = new List<AreaData>();
		// A missing key and a value that is not a list both fail the reply; an empty list is
		// accepted and gives no areas.
		IList areaListArray = dic.ContainsKey(JsonKey.QUEST_LIST) ? dic[JsonKey.QUEST_LIST] as IList : null;
		if (areaListArray == null)
		{
			return false;
		}
		foreach (object value in areaListArray)
		{
			AreaData item = new AreaData();
			// areaList.Count is the position of the area being parsed, because Add comes after the
			// parse: 0 for the first area, 1 for the second. A non-object element reaches AreaData
			// as null.
			if (!item.DeserializeResponse(value as Dictionary<string, object>, areaList.Count))
			{
				return false;
			}
			areaList.Add(item);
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
			sb.AppendLine(string.Format("{0}:[", JsonKey.QUEST_LIST));
			foreach (var item in areaList)
			{
				// Only the area id, its release flag and the number of schools are printed, not
				// the schools or quests themselves.
				sb.AppendLine(string.Format("{{area_id:{0},release_flag:{1},school:{2}}}", item.AreaID, item.IsRelease, item.SchoolList.Count));
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
