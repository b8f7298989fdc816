using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list of players (friends, requests, helpers) on top of InfiniteScroll, one PlayerListNodeController
/// per PlayerListNodeData in list order. Selecting a row calls the screen's OnItemSelected with its item
/// number and node; the leader icon of a row calls iconTap / iconLongPress with the player id.
/// SetCountText shows "count / max" (e.g. friends against the friend limit).
/// </summary>
public class PlayerListContent : InfiniteScrollSetup
{
	[SerializeField]
	private InfiniteScroll scroll;

	[SerializeField]
	private RectTransform scrollContentRectTransform;

	[SerializeField]
	private Text countText;

	public delegate void OnItemSelected(int itemNo, NodeController node);

	protected ContentTypes activeContentType = ContentTypes.None;
	protected OnItemSelected itemSelected = null;
	protected Action<int> iconTapped = null;
	protected Action<int> iconLongPressed = null;
	protected List<PlayerListNodeData> nodeDataList = new List<PlayerListNodeData>();

	/// <summary>Shows the list of the given players.</summary>
	public void Active(List<PlayerListNodeData> dataList, ContentTypes contentType, OnItemSelected selectedDelegate, Action<int> iconTap, Action<int> iconLongPress)
	{
		activeContentType = contentType;
		nodeDataList = dataList ?? new List<PlayerListNodeData>();
		itemSelected = selectedDelegate;
		iconTapped = iconTap;
		iconLongPressed = iconLongPress;

		gameObject.SetActive(true);

		scroll.Setup();
	}

	public void Deactive()
	{
		itemSelected = null;
		iconTapped = null;
		iconLongPressed = null;
		nodeDataList = new List<PlayerListNodeData>();
		activeContentType = ContentTypes.None;

		scroll.ResetNode();

		gameObject.SetActive(false);
	}

	/// <summary>件数表示 (count / max)</summary>
	public void SetCountText(int count, int max)
	{
		countText.text = string.Format("{0} / {1}", count, max);
	}

	/// <summary>Selects the row showing the item number, as tapping it would (nothing if there is none).</summary>
	public void ItemTapped(int itemNo)
	{
		PlayerListNodeController node = scroll.GetNode(itemNo) as PlayerListNodeController;
		if (node != null)
		{
			node.NodeTapped();
		}
	}

	/// <summary>Taps the leader icon of the row showing the item number.</summary>
	public void IconTapped(int itemNo)
	{
		PlayerListNodeController node = scroll.GetNode(itemNo) as PlayerListNodeController;
		if (node != null)
		{
			node.IconTapped();
		}
	}

	/// <summary>Long-presses the leader icon of the row showing the item number.</summary>
	public void IconLongPressed(int itemNo)
	{
		PlayerListNodeController node = scroll.GetNode(itemNo) as PlayerListNodeController;
		if (node != null)
		{
			node.IconLongPressed();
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

		PlayerListNodeController playerNode = node as PlayerListNodeController;
		if (playerNode != null)
		{
			playerNode.UpdateItem(itemCount, nodeDataList[itemCount], iconTapped, iconLongPressed);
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
