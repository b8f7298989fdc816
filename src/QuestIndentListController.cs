using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A QuestIndentListContent row: the quest's name, the stamina it costs and its clear mark. Id holds
/// the quest id (null on an empty row), which the screen's selection handler reads.
/// </summary>
public class QuestIndentListController : NodeController
{
	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Text staminaText;
	[SerializeField]
	private Text clearText;

	public int? Id;

	public override void Reset()
	{
		base.Reset();

		Id = null;
		titleText.text = "";
		staminaText.text = "";
		clearText.text = "";
	}

	public void UpdateItem(int rowCount, QuestIndentListNodeData data)
	{
		base.UpdateItem(rowCount);

		if (data == null)
		{
			Id = null;
			titleText.text = "";
			staminaText.text = "";
			clearText.text = "";
		}
		else
		{
			Id = data.Id;
			titleText.text = data.Title;
			staminaText.text = string.Format("スタミナ {0}", data.NeedStamina);
			clearText.text = data.IsClear ? "CLEAR" : "NEW";
		}
	}
}
