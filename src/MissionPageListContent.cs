using System.Collections.Generic;

/// <summary>
/// ミッション一覧リスト
/// The missions a page at a time, one MissionPageListNodeController per MissionPageListNodeData.
/// Rows can be selected, though the mission screen does nothing with the selection.
/// </summary>
public class MissionPageListContent : PageListContent
{
	protected List<MissionPageListNodeData> nodeDataList = new List<MissionPageListNodeData>();

	/// <summary>
	/// スクロール項目の生成データを渡して、画面を表示.
	/// </summary>
	public void Active(List<MissionPageListNodeData> dataList, ContentTypes contentType, OnItemSelected selectedDelegate = null)
	{
		nodeDataList = dataList ?? new List<MissionPageListNodeData>();
		Show(contentType, selectedDelegate);
	}

	protected override int ItemCount
	{
		get { return nodeDataList.Count; }
	}

	protected override void UpdateNode(NodeController node, int row, int dataIndex)
	{
		MissionPageListNodeController listNode = node as MissionPageListNodeController;
		if (listNode == null)
		{
			node.UpdateItem(row);
			return;
		}
		listNode.UpdateItem(row, nodeDataList.Find(item => item.Index == dataIndex));
	}

	protected override void ClearData()
	{
		nodeDataList = new List<MissionPageListNodeData>();
	}
}
