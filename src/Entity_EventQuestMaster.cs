/*
 * ScriptableObject asset of event quest rows tied by event_id to an event, attached to quests
 * through EventQuestData.SetMasterData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベントクエストマスタ
/// </summary>
public class Entity_EventQuestMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int quest_id;
		public int event_id;
		public string name;
		public int continue_flag;
	}
}
