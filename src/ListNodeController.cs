using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ListContent row: shows its ListNodeData's title; Id holds the data's id (null on an empty row),
/// which the screen's selection handler reads.
/// </summary>
public class ListNodeController : NodeController
{
	[SerializeField]
	private Text titleText;

	public int? Id;

	public override void Reset()
	{
		base.Reset();

		Id = null;
		titleText.text = "";
	}

	public void UpdateItem(int rowCount, ListNodeData data)
	{
		base.UpdateItem(rowCount);

		if (data == null)
		{
			Id = null;
			titleText.text = "";
		}
		else
		{
			Id = data.Id;
			titleText.text = data.Title;
		}
	}
}
