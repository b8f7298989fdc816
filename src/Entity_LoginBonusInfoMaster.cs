/*
 * ScriptableObject asset of login bonus reward rows, linked by login_bonus_id to LoginBonusMaster
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログインボーナス報酬マスタ (reward_type は NLConstant.RewardType)
/// </summary>
public class Entity_LoginBonusInfoMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		/// <summary>
		/// Several rows may share one login_bonus_id, and the list does not enforce uniqueness.
		/// </summary>
		public int login_bonus_id;
		public int add_no;
		public int reward_type;
		public int reward_id;
		public int num;
	}
}
