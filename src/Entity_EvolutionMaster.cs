/*
 * ScriptableObject asset of evolution recipes, each row naming a unit, up to five material id and
 * count pairs, and a cost.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 進化マスタ (character_id1..5 は素材のユニットID)
/// </summary>
public class Entity_EvolutionMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int unit_evolution_id;
		public int unit_id;
		public int evolution_id;
		/// <summary>
		/// Material slots are flat fields paired by suffix, so character_idN always goes with
		/// character_cntN.
		/// </summary>
		public int character_id1;
		public int character_cnt1;
		public int character_id2;
		public int character_cnt2;
		public int character_id3;
		public int character_cnt3;
		public int character_id4;
		public int character_cnt4;
		public int character_id5;
		public int character_cnt5;
		public int cost;
	}
}
