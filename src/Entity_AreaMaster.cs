/*
 * ScriptableObject asset whose param list holds area rows, each an area_id and a name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エリアマスタ
/// </summary>
public class Entity_AreaMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int area_id;
		public string name;
	}
}
