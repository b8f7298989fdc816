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
public class PlayerListContent : ScrollListContent
{
	[SerializeField]
	private Text countText;

	protected Action<int> iconTapped = null;
	protected Action<int> iconLongPressed = null;
	protected List<PlayerListNodeData> nodeDataList = new List<PlayerListNodeData>();

	/// <summary>Shows the list of the given players.</summary>
	public void Active(List<PlayerListNodeData> dataList, ContentTypes contentType, OnItemSelected selectedDelegate, Action<int> iconTap, Action<int> iconLongPress)
	{
		nodeDataList = dataList ?? new List<PlayerListNodeData>();
		iconTapped = iconTap;
		iconLongPressed = iconLongPress;
		Show(contentType, selectedDelegate);
	}

	public override void Deactive()
	{
		iconTapped = null;
		iconLongPressed = null;
		base.Deactive();
	}

	/// <summary>件数表示 (count / max)</summary>
	public void SetCountText(int count, int max)
	{
		countText.text = string.Format("{0} / {1}", count, max);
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

	protected override int ItemCount
	{
		get { return nodeDataList.Count; }
	}

	protected override void UpdateNode(NodeController node, int row, int dataIndex)
	{
		PlayerListNodeController playerNode = node as PlayerListNodeController;
		if (playerNode != null)
		{
			playerNode.UpdateItem(row, nodeDataList[dataIndex], iconTapped, iconLongPressed);
		}
		else
		{
			node.UpdateItem(row);
		}
	}

	protected override void ClearData()
	{
		nodeDataList = new List<PlayerListNodeData>();
	}
}
