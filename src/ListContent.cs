using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertical list of titled rows on top of InfiniteScroll, one node per ListNodeData; selecting a row
/// calls the screen's OnItemSelected with its item number and node (a ListNodeController).
/// </summary>
public class ListContent : InfiniteScrollSetup
{
	[SerializeField]
	private InfiniteScroll scroll;

	[SerializeField]
	private RectTransform scrollContentRectTransform;

	public delegate void OnItemSelected(int itemNo, NodeController node);

	protected ContentTypes activeContentType = ContentTypes.None;
	protected OnItemSelected itemSelected = null;
	protected List<ListNodeData> nodeDataList = new List<ListNodeData>();

	/// <summary>Shows the list of the given rows (each placed by its Index).</summary>
	public void Active(ContentTypes contentType, List<ListNodeData> dataList, OnItemSelected selectedDelegate = null)
	{
		activeContentType = contentType;
		nodeDataList = dataList ?? new List<ListNodeData>();
		itemSelected = selectedDelegate;

		gameObject.SetActive(true);

		scroll.Setup();
	}

	public void Deactive()
	{
		itemSelected = null;
		nodeDataList = new List<ListNodeData>();
		activeContentType = ContentTypes.None;

		scroll.ResetNode();

		gameObject.SetActive(false);
	}

	/// <summary>Selects the row showing the item number, as tapping it would (nothing if there is none).</summary>
	public void ItemTapped(int itemNo)
	{
		ListNodeController node = scroll.GetNode(itemNo) as ListNodeController;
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

		ListNodeController listNode = node as ListNodeController;
		if (listNode != null)
		{
			// Matched by Index, as BannerListContent does; a missing index shows an empty row.
			listNode.UpdateItem(itemCount, nodeDataList.Find(item => item.Index == itemCount));
		}
		else
		{
			node.UpdateItem(itemCount);
		}
	}

	protected internal override Type NodeType
	{
		get { return typeof(ListNodeController); }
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
