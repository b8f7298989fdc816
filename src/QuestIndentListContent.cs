using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quest list on top of InfiniteScroll: one row (QuestIndentListController) per
/// QuestIndentListNodeData, each row's content indented by the given width from the list's left edge.
/// Selecting a row calls the screen's OnItemSelected with its item number and node.
/// </summary>
public class QuestIndentListContent : ScrollListContent
{
	protected List<QuestIndentListNodeData> nodeDataList = new List<QuestIndentListNodeData>();
	protected float indent = 0f;

	/// <summary>Shows the list of the given quests (each placed by its Index), rows indented by indentWidth.</summary>
	public void Active(ContentTypes contentType, List<QuestIndentListNodeData> dataList, OnItemSelected selectedDelegate, float indentWidth)
	{
		nodeDataList = dataList ?? new List<QuestIndentListNodeData>();
		indent = indentWidth;
		Show(contentType, selectedDelegate);
	}

	protected override int ItemCount
	{
		get { return nodeDataList.Count; }
	}

	protected override void UpdateNode(NodeController node, int row, int dataIndex)
	{
		QuestIndentListController questNode = node as QuestIndentListController;
		if (questNode != null)
		{
			questNode.UpdateItem(row, nodeDataList.Find(item => item.Index == dataIndex));
		}
		else
		{
			node.UpdateItem(row);
		}

		RectTransform rect = node.transform as RectTransform;
		if (rect != null)
		{
			rect.SetAnchoredPositionX(indent);
		}
	}

	protected override void ClearData()
	{
		nodeDataList = new List<QuestIndentListNodeData>();
	}

	protected internal override Type NodeType
	{
		get { return typeof(QuestIndentListController); }
	}
}
