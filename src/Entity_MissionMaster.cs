using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッションマスタ
/// mission_type: 1 = clear quest target_id, 2 = own count units.
/// reward_type is a PresentTypes value (0 unit reward_id, 1 money, 2 diamonds, 3 friend points),
/// num how many.
/// </summary>
public class Entity_MissionMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int mission_id;
		public string name;
		public int mission_type;
		public int target_id;
		public int count;
		public int reward_type;
		public int reward_id;
		public int num;
	}
}
