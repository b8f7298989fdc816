using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレゼント一覧の1行
/// Shows a present's title, what it gives and when it arrived; Id holds the present id (null on an
/// empty row), which the screen's selection handler reads.
/// </summary>
public class PresentPageListNodeController : NodeController
{
	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Text itemText;
	[SerializeField]
	private Text dateText;

	public int? Id;

	public override void Reset()
	{
		base.Reset();

		SetEmpty();
	}

	public void UpdateItem(int rowCount, PresentPageListNodeData data)
	{
		base.UpdateItem(rowCount);

		if (data == null)
		{
			SetEmpty();
			return;
		}
		Id = data.Id;
		titleText.text = data.Title;
		itemText.text = data.ItemText;
		dateText.text = data.DateText;
	}

	private void SetEmpty()
	{
		Id = null;
		titleText.text = string.Empty;
		itemText.text = string.Empty;
		dateText.text = string.Empty;
	}
}
