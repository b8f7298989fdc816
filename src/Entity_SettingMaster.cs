using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 設定マスタ
/// One row: diamonds for a full stamina recovery, seconds per stamina point, friend slots.
/// </summary>
public class Entity_SettingMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int setting_id;
		public int stamina_repair_point;
		public int stamina_repair_seconds;
		public int max_friend_count;
	}
}
