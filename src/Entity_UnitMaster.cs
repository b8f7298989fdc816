/*
 * ScriptableObject asset of unit rows linking a character, type and skill by id, together with
 * base stats and growth limits.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユニットマスタ
/// </summary>
public class Entity_UnitMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int unit_id;
		public int character_id;
		public int type_id;
		public int skill_id;
		/// <summary>
		/// Each stat is split into a _min base value and an _add_limit, stored as separate ints.
		/// </summary>
		public int hp_min;
		public int atk_min;
		public int heal_min;
		public int hp_add_limit;
		public int atk_add_limit;
		public int heal_add_limit;
	}
}
