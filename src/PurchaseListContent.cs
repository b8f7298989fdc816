using System.Collections.Generic;

/// <summary>
/// ダイヤ商品一覧
/// A vertical list of products on top of InfiniteScroll, one node per PurchaseListNodeData; selecting a
/// row calls the screen's OnItemSelected with its item number and node (a PurchaseListNodeController).
/// </summary>
public class PurchaseListContent : ScrollListContent
{
	protected List<PurchaseListNodeData> nodeDataList = new List<PurchaseListNodeData>();

	/// <summary>Shows the list of the given products (each placed by its Index).</summary>
	public void Active(ContentTypes contentType, List<PurchaseListNodeData> dataList, OnItemSelected selectedDelegate = null)
	{
		nodeDataList = dataList ?? new List<PurchaseListNodeData>();
		Show(contentType, selectedDelegate);
	}

	protected override int ItemCount
	{
		get { return nodeDataList.Count; }
	}

	protected override void UpdateNode(NodeController node, int row, int dataIndex)
	{
		PurchaseListNodeController purchaseNode = node as PurchaseListNodeController;
		if (purchaseNode == null)
		{
			node.UpdateItem(row);
			return;
		}
		// Matched by Index; a missing index shows an empty row that cannot be bought.
		purchaseNode.UpdateItem(row, nodeDataList.Find(item => item.Index == dataIndex));
	}

	protected override void ClearData()
	{
		nodeDataList = new List<PurchaseListNodeData>();
	}
}
