using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ユニットアイコンの一覧
/// One node (IconListNodeController, holding one IconController) per UnitIconData, in the list's
/// order. A tap on an icon calls the screen's OnIconSelected, a long press its OnIconLongPressed,
/// both with the unit's unique id. The text under each icon follows the sort order
/// (DataManager.SortType): the value the list is sorted by.
/// </summary>
public class IconListContent : InfiniteScrollSetup
{
	[SerializeField]
	private InfiniteScroll scroll;

	[SerializeField]
	private RectTransform scrollContentRectTransform;

	[SerializeField]
	private ScrollRect scrollRect;

	/// <summary>
	/// 所持数 / 上限
	/// </summary>
	[SerializeField]
	private Text countText;

	/// <summary>
	/// 絞り込みで表示するものが無い時の表示
	/// </summary>
	[SerializeField]
	private Text noDataText;

	public delegate void OnIconSelected(long uniqueId);
	public delegate void OnIconLongPressed(long uniqueId);

	private const string NoDataMessage = "表示できるスラマーがいません";

	protected ContentTypes activeContentType = ContentTypes.None;
	protected List<UnitIconData> dataList = new List<UnitIconData>();
	protected OnIconSelected iconSelected = null;
	protected OnIconLongPressed iconLongPressed = null;
	protected IconTextTypes iconTextType = IconTextTypes.Level;
	protected float bottomSpace = 0f;

	/// <summary>
	/// 表示する
	/// </summary>
	/// <param name="list">表示するユニット (この順に並ぶ)</param>
	/// <param name="contentType">表示するコンテンツ</param>
	/// <param name="selected">タップ時</param>
	/// <param name="longPressed">長押し時</param>
	/// <param name="isFilterEmpty">所持ユニットはいるが表示するものが無い</param>
	/// <param name="scrollBarValue">スクロール位置 (1 が先頭)</param>
	/// <param name="bottomSpace">リスト末尾の余白 (下部パネルの分)</param>
	public void Active(List<UnitIconData> list, ContentTypes contentType, OnIconSelected selected, OnIconLongPressed longPressed, bool isFilterEmpty, float scrollBarValue = 1f, float bottomSpace = 0f)
	{
		activeContentType = contentType;
		dataList = list ?? new List<UnitIconData>();
		iconSelected = selected;
		iconLongPressed = longPressed;
		iconTextType = GetIconTextType(Singleton<DataManager>.Instance.SortType);
		this.bottomSpace = bottomSpace;

		gameObject.SetActive(true);

		noDataText.text = isFilterEmpty ? NoDataMessage : string.Empty;
		noDataText.gameObject.SetActive(isFilterEmpty);

		scroll.Setup();

		scrollRect.verticalScrollbar.value = scrollBarValue;
	}

	/// <summary>
	/// 非表示にする
	/// </summary>
	public void Deactive()
	{
		iconSelected = null;
		iconLongPressed = null;
		dataList = new List<UnitIconData>();
		activeContentType = ContentTypes.None;

		scroll.ResetNode();

		gameObject.SetActive(false);
	}

	/// <summary>
	/// 所持数の表示
	/// </summary>
	public void SetCountText(int count, int max)
	{
		countText.text = string.Format("{0} / {1}", count, max);
	}

	/// <summary>
	/// 縦スクロール位置 (1 が先頭)
	/// </summary>
	public float VerticalScrollBarNormalizedPosition
	{
		get { return scrollRect.verticalScrollbar.value; }
	}

	/// <summary>
	/// 指定の番号のアイコンをタップする (指で触れた時と同じく、選択不可のアイコンは反応しない)
	/// </summary>
	public void ItemTapped(int itemNo)
	{
		IconListNodeController node = scroll.GetNode(itemNo) as IconListNodeController;
		if (node != null)
		{
			node.Icon.Tap();
		}
	}

	/// <summary>
	/// 指定の番号のアイコンを長押しする (ロングプレスの時間が過ぎると反応する)
	/// </summary>
	public void ItemLongPressed(int itemNo)
	{
		IconListNodeController node = scroll.GetNode(itemNo) as IconListNodeController;
		if (node != null)
		{
			node.Icon.Press();
		}
	}

	//==============================================================================
	// InfiniteScrollSetup
	//==============================================================================

	public override void OnPostSetupItems()
	{
		// ResetNode (each Setup and Deactive) removes these again.
		scroll.onUpdateItem += this.OnUpdateItem;

		FitContentSize();
	}

	public override void OnScrollListUpdate()
	{
		FitContentSize();
		scrollContentRectTransform.SetAnchoredPositionY(0);
	}

	public override void OnUpdateItem(int itemCount, NodeController node)
	{
		if (itemCount < 0 || itemCount >= dataList.Count)
		{
			node.ObjectDeactivate();
			return;
		}

		node.ObjectActivate();

		IconListNodeController iconNode = node as IconListNodeController;
		if (iconNode == null)
		{
			node.UpdateItem(itemCount);
			return;
		}

		IconController icon = iconNode.Icon;
		icon.OnItemPress = new LongPressButton.ItemPressEvent();
		icon.OnItemPress.AddListener(IconSelected);
		icon.OnItemLongPress = new LongPressButton.ItemLongPressEvent();
		icon.OnItemLongPress.AddListener(IconLongPressed);

		iconNode.UpdateItem(itemCount, dataList[itemCount], iconTextType);
	}

	protected internal override Type NodeType
	{
		get { return typeof(IconListNodeController); }
	}

	//==============================================================================
	// 内部処理
	//==============================================================================

	private void IconSelected(long uniqueId)
	{
		if (uniqueId < 0 || iconSelected == null)
		{
			return;
		}
		iconSelected(uniqueId);
	}

	private void IconLongPressed(long uniqueId)
	{
		if (uniqueId < 0 || iconLongPressed == null)
		{
			return;
		}
		iconLongPressed(uniqueId);
	}

	private void FitContentSize()
	{
		Vector2 contentSize = scrollContentRectTransform.sizeDelta;
		contentSize.y = scroll.ItemScale * dataList.Count + bottomSpace;
		scrollContentRectTransform.sizeDelta = contentSize;
	}

	/// <summary>
	/// アイコンの下に出す値: 並び順の値 (属性・タイプ・取得順はレベル)
	/// </summary>
	private static IconTextTypes GetIconTextType(SortTypes sortType)
	{
		switch (sortType)
		{
			case SortTypes.Rare:
				return IconTextTypes.Rare;
			case SortTypes.Hp:
				return IconTextTypes.Hp;
			case SortTypes.Attack:
				return IconTextTypes.Attack;
			case SortTypes.Heal:
				return IconTextTypes.Heal;
			case SortTypes.Ambition:
				return IconTextTypes.Ambition;
			default:
				return IconTextTypes.Level;
		}
	}
}
