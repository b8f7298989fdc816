/*
 * ScriptableObject asset whose param list holds one serializable row per character.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラクターマスタ
/// </summary>
public class Entity_CharacterMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int character_id;
		public string name;
		public int rarity;
		public int attribute;
		public int level_max;
		public int entry_type;
		/// <summary>
		/// school is a string here, while QuestMaster and SchoolMaster refer to schools by a
		/// numeric school_id.
		/// </summary>
		public string school;
	}
}
