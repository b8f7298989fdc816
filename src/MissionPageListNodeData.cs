using System;

/// <summary>
/// ミッション一覧の1行
/// Index places the row in the list (0 is the first), Id is the mission id; the row shows the mission's
/// name, its progress (Count of Goal), its status and its reward.
/// </summary>
[Serializable]
public class MissionPageListNodeData
{
	public int Index;
	public int Id;
	public string Name;
	public int Count;
	public int Goal;
	public MissionStatusTypes Status;
	public string RewardText;

	public MissionPageListNodeData(int index, int id, string name, int count, int goal, MissionStatusTypes status, string rewardText)
	{
		this.Index = index;
		this.Id = id;
		this.Name = name;
		this.Count = count;
		this.Goal = goal;
		this.Status = status;
		this.RewardText = rewardText;
	}

	/// <summary>
	/// 達成済みか (達成・受領済み)
	/// </summary>
	public bool IsComplete
	{
		get { return Status == MissionStatusTypes.Achieved || Status == MissionStatusTypes.Receipt; }
	}
}
