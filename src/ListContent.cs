using System.Collections.Generic;

/// <summary>
/// A vertical list of titled rows on top of InfiniteScroll, one node per ListNodeData; selecting a row
/// calls the screen's OnItemSelected with its item number and node (a ListNodeController).
/// </summary>
public class ListContent : ScrollListContent
{
	protected List<ListNodeData> nodeDataList = new List<ListNodeData>();

	/// <summary>Shows the list of the given rows (each placed by its Index).</summary>
	public void Active(ContentTypes contentType, List<ListNodeData> dataList, OnItemSelected selectedDelegate = null)
	{
		nodeDataList = dataList ?? new List<ListNodeData>();
		Show(contentType, selectedDelegate);
	}

	protected override int ItemCount
	{
		get { return nodeDataList.Count; }
	}

	protected override void UpdateNode(NodeController node, int row, int dataIndex)
	{
		ListNodeController listNode = node as ListNodeController;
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
		nodeDataList = new List<ListNodeData>();
	}
}
