/*
 * ScriptableObject asset of unit type rows pairing each type_id with a name, referenced from
 * UnitMaster.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タイプマスタ
/// </summary>
public class Entity_TypeMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int type_id;
		public string name;
	}
}
