using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A vertical list on top of InfiniteScroll that shows its rows a page at a time (ItemsPerPage rows),
/// with previous / next page buttons and an "n / N" page label. Selecting a row calls the screen's
/// OnItemSelected with the row number on the page and its node. Leaving the list (Deactive) goes back
/// to the first page.
/// </summary>
public abstract class PageListContent : ScrollListContent
{
	/// <summary>
	/// 1ページの行数
	/// </summary>
	public const int ItemsPerPage = 10;

	[SerializeField]
	private Text pageText;

	[SerializeField]
	private GameObject previousPageButton;

	[SerializeField]
	private GameObject nextPageButton;

	private int currentPage;

	/// <summary>
	/// 表示中のページ (1から)
	/// </summary>
	public int CurrentPage { get { return currentPage + 1; } }

	/// <summary>
	/// ページ数 (行が無くても1)
	/// </summary>
	public int PageCount { get { return Mathf.Max(1, (ItemCount + ItemsPerPage - 1) / ItemsPerPage); } }

	protected override int FirstRow
	{
		get { return currentPage * ItemsPerPage; }
	}

	protected override int RowsShown
	{
		get { return Mathf.Clamp(ItemCount - currentPage * ItemsPerPage, 0, ItemsPerPage); }
	}

	public override void Deactive()
	{
		currentPage = 0;
		base.Deactive();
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

	/// <summary>Builds the current page (or the last one, when the rows have shrunk) and its buttons and label.</summary>
	protected override void Build()
	{
		currentPage = Mathf.Clamp(currentPage, 0, PageCount - 1);
		base.Build();

		pageText.text = string.Format("{0} / {1}", CurrentPage, PageCount);
		previousPageButton.SetActive(currentPage > 0);
		nextPageButton.SetActive(currentPage + 1 < PageCount);
	}
}
