/*
 * Parses the event quest list reply into EventData items after APIResponse has read the common
 * result, and prints it back as text for logs. DeserializeResponse must run before EventList or
 * OutputText mean anything. An OK reply needs the list key, while an NG reply leaves the list
 * untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// イベントクエスト一覧のレスポンスデータ (event_quest_list): the running events and their quests.
/// </summary>
public class EventQuestListResponse : APIResponse
{
	protected List<EventData> eventList = new List<EventData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// イベントリスト
	/// </summary>
	public List<EventData> EventList { get { return eventList; } }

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

		// イベントリスト
		eventList = new List<EventData>();
		// The events come from the JsonKey.QUEST_LIST entry. A missing key or a value that is not
		// a list fails the parse, but an empty list succeeds with no events.
		IList eventListArray = dic.ContainsKey(JsonKey.QUEST_LIST) ? dic[JsonKey.QUEST_LIST] as IList : null;
		if (eventListArray == null)
		{
			return false;
		}
		foreach (object value in eventListArray)
		{
			EventData item = new EventData();
			// An element that is not a dictionary reaches EventData as null and fails there. The
			// first bad element stops the loop, and eventList keeps the items parsed before it.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			eventList.Add(item);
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
			foreach (var item in eventList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
