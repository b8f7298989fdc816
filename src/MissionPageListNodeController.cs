using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ミッション一覧の1行
/// Shows a mission's name, its progress "count / goal", its status (未達成 / 達成 / 受取済) and its
/// reward; Id holds the mission id (null on an empty row).
/// </summary>
public class MissionPageListNodeController : NodeController
{
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text progressText;
	[SerializeField]
	private Text statusText;
	[SerializeField]
	private Text rewardText;

	public int? Id;

	public override void Reset()
	{
		base.Reset();

		SetEmpty();
	}

	public void UpdateItem(int rowCount, MissionPageListNodeData data)
	{
		base.UpdateItem(rowCount);

		if (data == null)
		{
			SetEmpty();
			return;
		}
		Id = data.Id;
		nameText.text = data.Name;
		progressText.text = string.Format("{0} / {1}", data.Count, data.Goal);
		statusText.text = StatusText(data.Status);
		rewardText.text = data.RewardText;
	}

	private static string StatusText(MissionStatusTypes status)
	{
		switch (status)
		{
			case MissionStatusTypes.Achieved:
				return "達成";
			case MissionStatusTypes.Receipt:
				return "受取済";
			default:
				return "未達成";
		}
	}

	private void SetEmpty()
	{
		Id = null;
		nameText.text = string.Empty;
		progressText.text = string.Empty;
		statusText.text = string.Empty;
		rewardText.text = string.Empty;
	}
}
