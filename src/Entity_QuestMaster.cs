/*
 * ScriptableObject asset of quest rows, each tied to a school by school_id and carrying an int
 * continue_flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエストマスタ
/// </summary>
public class Entity_QuestMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int quest_id;
		public int school_id;
		public string name;
		public int continue_flag;
	}
}
