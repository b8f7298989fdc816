/*
 * ScriptableObject asset listing login bonuses by id and name, with their rewards kept in
 * LoginBonusInfoMaster under the same id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログインボーナスマスタ
/// </summary>
public class Entity_LoginBonusMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int login_bonus_id;
		public string name;
	}
}
