/*
 * ScriptableObject asset of skill rows holding a name, description text and a turn count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スキルマスタ
/// </summary>
public class Entity_SkillMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int skill_id;
		public string name;
		public string description;
		/// <summary>
		/// turn is a plain int, and no range is checked here.
		/// </summary>
		public int turn;
	}
}
