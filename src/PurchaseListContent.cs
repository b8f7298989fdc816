using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダイヤ商品一覧
/// A vertical list of products on top of InfiniteScroll, one node per PurchaseListNodeData; selecting a
/// row calls the screen's OnItemSelected with its item number and node (a PurchaseListNodeController).
/// </summary>
public class PurchaseListContent : InfiniteScrollSetup
{
	[SerializeField]
	private InfiniteScroll scroll;

	[SerializeField]
	private RectTransform scrollContentRectTransform;

	public delegate void OnItemSelected(int itemNo, NodeController node);

	protected ContentTypes activeContentType = ContentTypes.None;
	protected OnItemSelected itemSelected = null;
	protected List<PurchaseListNodeData> nodeDataList = new List<PurchaseListNodeData>();

	/// <summary>Shows the list of the given products (each placed by its Index).</summary>
	public void Active(ContentTypes contentType, List<PurchaseListNodeData> dataList, OnItemSelected selectedDelegate = null)
	{
		activeContentType = contentType;
		nodeDataList = dataList ?? new List<PurchaseListNodeData>();
		itemSelected = selectedDelegate;

		gameObject.SetActive(true);

		scroll.Setup();
	}

	public void Deactive()
	{
		itemSelected = null;
		nodeDataList = new List<PurchaseListNodeData>();
		activeContentType = ContentTypes.None;

		scroll.ResetNode();

		gameObject.SetActive(false);
	}

	/// <summary>Selects the row showing the item number, as tapping it would (nothing if there is none).</summary>
	public void ItemTapped(int itemNo)
	{
		PurchaseListNodeController node = scroll.GetNode(itemNo) as PurchaseListNodeController;
		if (node != null)
		{
			node.NodeTapped();
		}
	}

	public override void OnPostSetupItems()
	{
		// Added on every setup; the scroll's ResetNode (run by each Setup and by Deactive) removes them.
		scroll.onUpdateItem += this.OnUpdateItem;
		scroll.onSelectedNode += OnSelectedNode;

		FitContentSize();
	}

	public override void OnScrollListUpdate()
	{
		FitContentSize();
		scrollContentRectTransform.SetAnchoredPositionY(0);
	}

	public override void OnUpdateItem(int itemCount, NodeController node)
	{
		if (itemCount < 0 || itemCount >= nodeDataList.Count)
		{
			node.ObjectDeactivate();
			return;
		}

		node.ObjectActivate();

		PurchaseListNodeController purchaseNode = node as PurchaseListNodeController;
		if (purchaseNode != null)
		{
			// Matched by Index; a missing index shows an empty row that cannot be bought.
			purchaseNode.UpdateItem(itemCount, nodeDataList.Find(item => item.Index == itemCount));
		}
		else
		{
			node.UpdateItem(itemCount);
		}
	}

	protected void OnSelectedNode(int itemCount, NodeController node)
	{
		if (itemSelected != null)
		{
			itemSelected(itemCount, node);
		}
	}

	private void FitContentSize()
	{
		Vector2 contentSize = scrollContentRectTransform.sizeDelta;
		contentSize.y = scroll.ItemScale * nodeDataList.Count;
		scrollContentRectTransform.sizeDelta = contentSize;
	}
}
