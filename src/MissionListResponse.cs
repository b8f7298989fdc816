/*
 * Parses the mission list reply. The base class reads the common result fields first, and only an
 * OK reply goes on to build one MissionData per array element. OutputText mirrors this and prints
 * the list only when the result is OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 任務一覧のレスポンスデータ (mission_list): every mission with the player's progress.
/// </summary>
public class MissionListResponse : APIResponse
{
	protected List<MissionData> missionList = new List<MissionData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// 任務リスト
	/// </summary>
	public List<MissionData> MissionList { get { return missionList; } }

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
			// The list is not touched here, so an NG reply keeps the previous contents, which are
			// empty on a fresh object.
			return true;
		}

		// 任務リスト
		missionList = new List<MissionData>();
		IList missionListArray = dic.ContainsKey(JsonKey.MISSION_LIST) ? dic[JsonKey.MISSION_LIST] as IList : null;
		if (missionListArray == null)
		{
			// A missing or non-array mission list fails an OK reply and leaves the list empty.
			return false;
		}
		foreach (object value in missionListArray)
		{
			MissionData item = new MissionData();
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				// One bad element fails the whole reply, and the list then holds only the elements
				// parsed before it.
				return false;
			}
			missionList.Add(item);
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
			sb.AppendLine(string.Format("{0}:[", JsonKey.MISSION_LIST));
			foreach (var item in missionList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
