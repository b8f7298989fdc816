using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A vertical list on top of InfiniteScroll that shows its rows a page at a time (ItemsPerPage rows),
/// with previous / next page buttons and an "n / N" page label. Selecting a row calls the screen's
/// OnItemSelected with the row number on the page and its node. Leaving the list (Deactive) goes back
/// to the first page.
/// </summary>
public abstract class PageListContent : InfiniteScrollSetup
{
	/// <summary>
	/// 1ページの行数
	/// </summary>
	public const int ItemsPerPage = 10;

	[SerializeField]
	protected InfiniteScroll scroll;

	[SerializeField]
	private RectTransform scrollContentRectTransform;

	[SerializeField]
	private Text pageText;

	[SerializeField]
	private GameObject previousPageButton;

	[SerializeField]
	private GameObject nextPageButton;

	public delegate void OnItemSelected(int itemNo, NodeController node);

	protected ContentTypes activeContentType = ContentTypes.None;
	protected OnItemSelected itemSelected = null;
	private int currentPage;

	/// <summary>
	/// 表示中のページ (1から)
	/// </summary>
	public int CurrentPage { get { return currentPage + 1; } }

	/// <summary>
	/// ページ数 (行が無くても1)
	/// </summary>
	public int PageCount { get { return Mathf.Max(1, (ItemCount + ItemsPerPage - 1) / ItemsPerPage); } }

	/// <summary>The number of rows of the whole list.</summary>
	protected abstract int ItemCount { get; }

	/// <summary>Fills a node with the row of the whole list at dataIndex; row is its number on the page.</summary>
	protected abstract void UpdateNode(NodeController node, int row, int dataIndex);

	/// <summary>Taps a node of this list, as its button would.</summary>
	protected abstract void TapNode(NodeController node);

	/// <summary>Forgets the rows (the list is left).</summary>
	protected abstract void ClearData();

	/// <summary>Shows the list (the subclass has set its rows), on the current page or the last one left.</summary>
	protected void Show(ContentTypes contentType, OnItemSelected selectedDelegate)
	{
		activeContentType = contentType;
		itemSelected = selectedDelegate;
		currentPage = Mathf.Clamp(currentPage, 0, PageCount - 1);

		gameObject.SetActive(true);

		Build();
	}

	public void Deactive()
	{
		itemSelected = null;
		activeContentType = ContentTypes.None;
		currentPage = 0;
		ClearData();

		scroll.ResetNode();

		gameObject.SetActive(false);
	}

	/// <summary>Selects the row of that number on the current page, as tapping it would (nothing if there is none).</summary>
	public void ItemTapped(int itemNo)
	{
		NodeController node = scroll.GetNode(itemNo);
		if (node != null)
		{
			TapNode(node);
		}
	}

	/// <summary>
	/// 次のページ
	/// </summary>
	public void NextPageButtonTapped()
	{
		if (currentPage + 1 >= PageCount)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		currentPage++;
		Build();
	}

	/// <summary>
	/// 前のページ
	/// </summary>
	public void PreviousPageButtonTapped()
	{
		if (currentPage <= 0)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		currentPage--;
		Build();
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
		int dataIndex = currentPage * ItemsPerPage + itemCount;
		if (itemCount < 0 || itemCount >= ItemsPerPage || dataIndex >= ItemCount)
		{
			node.ObjectDeactivate();
			return;
		}

		node.ObjectActivate();
		UpdateNode(node, itemCount, dataIndex);
	}

	protected void OnSelectedNode(int itemCount, NodeController node)
	{
		if (itemSelected != null)
		{
			itemSelected(itemCount, node);
		}
	}

	private void Build()
	{
		scroll.Setup();

		pageText.text = string.Format("{0} / {1}", CurrentPage, PageCount);
		previousPageButton.SetActive(currentPage > 0);
		nextPageButton.SetActive(currentPage + 1 < PageCount);
	}

	private int RowsOnPage()
	{
		return Mathf.Clamp(ItemCount - currentPage * ItemsPerPage, 0, ItemsPerPage);
	}

	private void FitContentSize()
	{
		Vector2 contentSize = scrollContentRectTransform.sizeDelta;
		contentSize.y = scroll.ItemScale * RowsOnPage();
		scrollContentRectTransform.sizeDelta = contentSize;
	}
}
