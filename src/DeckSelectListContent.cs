using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The team pages of the quest start screen on top of a (horizontal) InfiniteScroll: one page
/// (DeckSelectListNodeController) per DeckSelectListNodeData, one page in view at a time.
/// Pages are counted from 1, as decks are numbered: CurrentPage is the number of the page in view
/// (0 when there is none) and SetCurrentPage takes its index from 0. Swiping (PrevPage / NextPage)
/// moves one page and raises onPageChanged with the new page number, the event the scene wires to
/// the screen's PageChanged(int).
/// </summary>
public class DeckSelectListContent : InfiniteScrollSetup
{
	[Serializable]
	public class PageChangedEvent : UnityEvent<int>
	{
	}

	[SerializeField]
	private InfiniteScroll scroll;

	/// <summary>ページ切り替え (シーンで画面の PageChanged に結ぶ)</summary>
	public PageChangedEvent onPageChanged = new PageChangedEvent();

	protected ContentTypes activeContentType = ContentTypes.None;
	protected List<DeckSelectListNodeData> nodeDataList = new List<DeckSelectListNodeData>();
	private readonly List<NodeController> pages = new List<NodeController>();
	private int pageIndex = 0;

	/// <summary>表示中のページ (1 から、ページが無ければ 0)</summary>
	public int CurrentPage
	{
		get { return PageCount == 0 ? 0 : pageIndex + 1; }
	}

	/// <summary>ページ数</summary>
	public int PageCount
	{
		get { return nodeDataList.Count; }
	}

	/// <summary>Shows the given pages, the first in view.</summary>
	public void Active(List<DeckSelectListNodeData> dataList, ContentTypes contentType)
	{
		activeContentType = contentType;
		nodeDataList = dataList ?? new List<DeckSelectListNodeData>();
		pageIndex = 0;

		gameObject.SetActive(true);

		scroll.Setup();
		ShowPage();
	}

	public void Deactive()
	{
		nodeDataList = new List<DeckSelectListNodeData>();
		activeContentType = ContentTypes.None;
		pageIndex = 0;

		scroll.ResetNode();
		pages.Clear();

		gameObject.SetActive(false);
	}

	/// <summary>Puts the page of the index (from 0) in view, clamped to the pages there are; raises no event.</summary>
	public void SetCurrentPage(int index)
	{
		pageIndex = Mathf.Clamp(index, 0, Mathf.Max(PageCount - 1, 0));
		ShowPage();
	}

	/// <summary>Swipe to the previous page (nothing on the first).</summary>
	public void PrevPage()
	{
		MovePage(pageIndex - 1);
	}

	/// <summary>Swipe to the next page (nothing on the last).</summary>
	public void NextPage()
	{
		MovePage(pageIndex + 1);
	}

	public override void OnPostSetupItems()
	{
		pages.Clear();
		// Added on every setup; the scroll's ResetNode (run by each Setup and by Deactive) removes it.
		scroll.onUpdateItem += this.OnUpdateItem;
	}

	public override void OnUpdateItem(int itemCount, NodeController node)
	{
		if (itemCount < 0 || itemCount >= nodeDataList.Count)
		{
			node.ObjectDeactivate();
			return;
		}

		node.ObjectActivate();
		if (!pages.Contains(node))
		{
			pages.Add(node);
		}

		DeckSelectListNodeController page = node as DeckSelectListNodeController;
		if (page != null)
		{
			page.UpdateItem(itemCount, nodeDataList.Find(item => item.Index == itemCount));
		}
		else
		{
			node.UpdateItem(itemCount);
		}
	}

	private void MovePage(int index)
	{
		if (index < 0 || index >= PageCount || index == pageIndex)
		{
			return;
		}
		pageIndex = index;
		ShowPage();
		onPageChanged.Invoke(CurrentPage);
	}

	/// <summary>Only the page in view is shown.</summary>
	private void ShowPage()
	{
		foreach (NodeController page in pages)
		{
			if (page != null)
			{
				page.gameObject.SetActive(page.ItemNo == pageIndex);
			}
		}
	}
}
