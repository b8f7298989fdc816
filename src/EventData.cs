/*
 * Holds one event's id, remaining minutes and quest list, parsed from a response dictionary.
 * DeserializeResponse reads the scalars, then builds the quest list by handing each element to
 * EventQuestData.DeserializeResponse, failing as a whole if any part fails. Master data is not in
 * the response and must be attached with SetMasterData. OutputText writes the fields back as
 * brace-delimited text, nesting each quest's own OutputText.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// イベント情報
/// </summary>
[Serializable]
public class EventData
{
	protected int eventID;
	protected int restTime;
	protected Entity_EventMaster.Param masterData;
	protected List<EventQuestData> questList = new List<EventQuestData>();

	//==============================================================================
	// プロパティ
	//==============================================================================
	public EventData() { }

	/// <summary>
	/// イベントID
	/// </summary>
	public int EventID { get { return eventID; } }

	/// <summary>
	/// 終了までの残り時間 (分)
	/// </summary>
	public int RestTime { get { return restTime; } }

	/// <summary>
	/// イベントマスタ
	/// </summary>
	public Entity_EventMaster.Param MasterData { get { return masterData; } }

	/// <summary>
	/// クエストリスト
	/// </summary>
	public List<EventQuestData> QuestList { get { return questList; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// マスタ情報の設定
	/// </summary>
	public void SetMasterData(Entity_EventMaster.Param master)
	{
		masterData = master;
	}

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		if (dic == null)
		{
			return false;
		}
		// Fields read before a failure stay assigned, so a false return can leave the object
		// partly updated.
		if (!JsonConverter.TryParseInt(dic, JsonKey.EVENT_ID, out eventID))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.EVENT_REST_TIME, out restTime))
		{
			return false;
		}

		// The list is replaced before parsing, so a failure partway leaves only the quests read so
		// far, not the previous list.
		questList = new List<EventQuestData>();
		// A missing key or a non-list value both give null and fail, while an empty array succeeds
		// with no quests.
		IList questArray = dic.ContainsKey(JsonKey.QUEST) ? dic[JsonKey.QUEST] as IList : null;
		if (questArray == null)
		{
			return false;
		}
		foreach (object questValue in questArray)
		{
			EventQuestData quest = new EventQuestData();
			if (!quest.DeserializeResponse(questValue as Dictionary<string, object>))
			{
				return false;
			}
			questList.Add(quest);
		}
		return true;
	}

	public virtual string OutputText()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Doubled braces produce literal braces in string.Format, and the quest texts that follow
		// are appended one after another.
		sb.Append(string.Format("{{{0}:{1},{2}:{3},{4}:[", JsonKey.EVENT_ID, eventID, JsonKey.EVENT_REST_TIME, restTime, JsonKey.QUEST));
		foreach (EventQuestData quest in questList)
		{
			sb.Append(quest.OutputText());
		}
		sb.Append("]}");
		return sb.ToString();
	}
}
