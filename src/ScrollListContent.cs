using UnityEngine;

/// <summary>
/// A vertical list on top of InfiniteScroll, one node per row (ListContent, PurchaseListContent,
/// QuestIndentListContent, PlayerListContent; PageListContent shows its rows a page at a time).
/// Selecting a row calls the screen's OnItemSelected with its row number in the scroll and its node.
/// </summary>
public abstract class ScrollListContent : InfiniteScrollSetup
{
	[SerializeField]
	protected InfiniteScroll scroll;

	[SerializeField]
	private RectTransform scrollContentRectTransform;

	public delegate void OnItemSelected(int itemNo, NodeController node);

	protected ContentTypes activeContentType = ContentTypes.None;
	protected OnItemSelected itemSelected = null;

	/// <summary>The number of rows of the whole list.</summary>
	protected abstract int ItemCount { get; }

	/// <summary>Fills a node with the row of the whole list at dataIndex; row is its number in the scroll.</summary>
	protected abstract void UpdateNode(NodeController node, int row, int dataIndex);

	/// <summary>Forgets the rows (the list is left).</summary>
	protected abstract void ClearData();

	/// <summary>The row of the whole list that the scroll's first node shows.</summary>
	protected virtual int FirstRow
	{
		get { return 0; }
	}

	/// <summary>The number of rows the scroll shows.</summary>
	protected virtual int RowsShown
	{
		get { return ItemCount; }
	}

	/// <summary>Shows the list (the subclass has set its rows).</summary>
	protected void Show(ContentTypes contentType, OnItemSelected selectedDelegate)
	{
		activeContentType = contentType;
		itemSelected = selectedDelegate;

		gameObject.SetActive(true);

		Build();
	}

	/// <summary>Builds the scroll's nodes for the rows shown.</summary>
	protected virtual void Build()
	{
		scroll.Setup();
	}

	public virtual void Deactive()
	{
		itemSelected = null;
		activeContentType = ContentTypes.None;
		ClearData();

		scroll.ResetNode();

		gameObject.SetActive(false);
	}

	/// <summary>Selects the row of that number in the scroll, as tapping it would (nothing if there is none).</summary>
	public void ItemTapped(int itemNo)
	{
		NodeController node = scroll.GetNode(itemNo);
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
		if (itemCount < 0 || itemCount >= RowsShown)
		{
			node.ObjectDeactivate();
			return;
		}

		node.ObjectActivate();
		UpdateNode(node, itemCount, FirstRow + itemCount);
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
		contentSize.y = scroll.ItemScale * RowsShown;
		scrollContentRectTransform.sizeDelta = contentSize;
	}
}
