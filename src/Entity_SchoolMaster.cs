/*
 * ScriptableObject asset of school rows, where area_id links each school to an AreaMaster row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 学校マスタ
/// </summary>
public class Entity_SchoolMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int school_id;
		public int area_id;
		public string name;
	}
}
