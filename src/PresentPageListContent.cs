using System.Collections.Generic;

/// <summary>
/// プレゼント一覧リスト
/// The present box a page at a time, one PresentPageListNodeController per PresentPageListNodeData;
/// selecting a row hands its node (whose Id is the present id) to the screen.
/// </summary>
public class PresentPageListContent : PageListContent
{
	protected List<PresentPageListNodeData> nodeDataList = new List<PresentPageListNodeData>();

	/// <summary>
	/// スクロール項目の生成データを渡して、画面を表示.
	/// </summary>
	public void Active(List<PresentPageListNodeData> dataList, ContentTypes contentType, OnItemSelected selectedDelegate = null)
	{
		nodeDataList = dataList ?? new List<PresentPageListNodeData>();
		Show(contentType, selectedDelegate);
	}

	protected override int ItemCount
	{
		get { return nodeDataList.Count; }
	}

	protected override void UpdateNode(NodeController node, int row, int dataIndex)
	{
		PresentPageListNodeController listNode = node as PresentPageListNodeController;
		if (listNode == null)
		{
			node.UpdateItem(row);
			return;
		}
		// Matched by Index, as BannerListContent does; a missing index shows an empty row.
		listNode.UpdateItem(row, nodeDataList.Find(item => item.Index == dataIndex));
	}

	protected override void ClearData()
	{
		nodeDataList = new List<PresentPageListNodeData>();
	}
}
