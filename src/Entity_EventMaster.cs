/*
 * ScriptableObject asset of event rows, one of which EventData.SetMasterData attaches to an event.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベントマスタ
/// </summary>
public class Entity_EventMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int event_id;
		public string name;
	}
}
