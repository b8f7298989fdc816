using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quest list on top of InfiniteScroll: one row (QuestIndentListController) per
/// QuestIndentListNodeData, each row's content indented by the given width from the list's left edge.
/// Selecting a row calls the screen's OnItemSelected with its item number and node.
/// </summary>
public class QuestIndentListContent : InfiniteScrollSetup
{
	[SerializeField]
	private InfiniteScroll scroll;

	[SerializeField]
	private RectTransform scrollContentRectTransform;

	public delegate void OnItemSelected(int itemNo, NodeController node);

	protected ContentTypes activeContentType = ContentTypes.None;
	protected OnItemSelected itemSelected = null;
	protected List<QuestIndentListNodeData> nodeDataList = new List<QuestIndentListNodeData>();
	protected float indent = 0f;

	/// <summary>Shows the list of the given quests (each placed by its Index), rows indented by indentWidth.</summary>
	public void Active(ContentTypes contentType, List<QuestIndentListNodeData> dataList, OnItemSelected selectedDelegate, float indentWidth)
	{
		activeContentType = contentType;
		nodeDataList = dataList ?? new List<QuestIndentListNodeData>();
		itemSelected = selectedDelegate;
		indent = indentWidth;

		gameObject.SetActive(true);

		scroll.Setup();
	}

	public void Deactive()
	{
		itemSelected = null;
		nodeDataList = new List<QuestIndentListNodeData>();
		activeContentType = ContentTypes.None;

		scroll.ResetNode();

		gameObject.SetActive(false);
	}

	/// <summary>Selects the row showing the item number, as tapping it would (nothing if there is none).</summary>
	public void ItemTapped(int itemNo)
	{
		QuestIndentListController node = scroll.GetNode(itemNo) as QuestIndentListController;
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

		QuestIndentListController questNode = node as QuestIndentListController;
		if (questNode != null)
		{
			questNode.UpdateItem(itemCount, nodeDataList.Find(item => item.Index == itemCount));
		}
		else
		{
			node.UpdateItem(itemCount);
		}

		RectTransform rect = node.transform as RectTransform;
		if (rect != null)
		{
			rect.SetAnchoredPositionX(indent);
		}
	}

	protected internal override Type NodeType
	{
		get { return typeof(QuestIndentListController); }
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
