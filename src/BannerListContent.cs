/*
 * Drives a recycled vertical scroll list of banner rows. Active stores the row data and count,
 * resets the scrollbar and calls scroll.Setup, and the InfiniteScroll then calls back into
 * OnPostSetupItems, OnScrollListUpdate and OnUpdateItem to size the content and fill each reused
 * node. Rows are matched to data by BannerListNodeData.Index, and taps are forwarded through the
 * delegate passed to Active. Deactive clears the stored state and resets the nodes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class BannerListContent : InfiniteScrollSetup
{
    [SerializeField]
    private InfiniteScroll scroll;

    [SerializeField]
    private ScrollRect scrollRect = null;

    [SerializeField]
    private RectTransform parentRectTransform = null;
    [SerializeField]
    private RectTransform scrollContentRectTransform = null;

    public delegate void OnItemSelected(int itemNo, NodeController node);

    protected ContentTypes activeContentType;
    protected OnItemSelected itemSelected = null;
    protected int itemMaxCount = 10;
    protected List<BannerListNodeData> nodeDataList = new List<BannerListNodeData>();

    /// <summary>
    /// スクロール項目の生成データを渡して、画面を表示.
    /// </summary>
    /// <param name="contentType">ContentType.</param>
    /// <param name="dataList">Data list.</param>
    public void Active(ContentTypes contentType, List<BannerListNodeData> dataList, OnItemSelected selectedDelegate = null)
    {
        // The row count comes from the list, so an empty list gives zero visible rows; these
        // fields must be set before Setup because its callbacks read them.
        itemMaxCount = dataList.Count;

        activeContentType = contentType;
        nodeDataList = dataList;
        itemSelected = selectedDelegate;

        gameObject.SetActive(true);
        scrollRect.verticalScrollbar.value = 0.0f;

        // スクロールビューの生成
        scroll.Setup();
    }

    public void Deactive()
    {
        itemSelected = null;
        itemMaxCount = 0;
        nodeDataList = new List<BannerListNodeData>();
        activeContentType = ContentTypes.None;

        scroll.ResetNode();

        gameObject.SetActive(false);
    }

    public override void OnScrollListUpdate()
    {
        Vector2 contentSize = scrollContentRectTransform.sizeDelta;
        // Content height is one item height per row: for example, an ItemScale of 200 with 7 rows
        // gives 1400.
        contentSize.y = scroll.ItemScale * itemMaxCount;
        scrollContentRectTransform.sizeDelta = contentSize;
        scrollContentRectTransform.SetAnchoredPositionY(0);

        // Only a list taller than its viewport gets elastic bounce; a shorter list is clamped so
        // it cannot be dragged out of place.
        if (parentRectTransform.rect.height < scrollContentRectTransform.rect.height)
        {
            scrollRect.movementType = ScrollRect.MovementType.Elastic;
        }
        else
        {
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
    }

    public override void OnPostSetupItems()
    {
        // Handlers are attached once the nodes exist; unlike OnScrollListUpdate, this sizing pass
        // does not reset the content position.
        scroll.onUpdateItem += this.OnUpdateItem;

        scroll.onSelectedNode += OnSelectedNode;

        Vector2 contentSize = scrollContentRectTransform.sizeDelta;
        contentSize.y = scroll.ItemScale * itemMaxCount;
        scrollContentRectTransform.sizeDelta = contentSize;

        if (parentRectTransform.rect.height < scrollContentRectTransform.rect.height)
        {
            scrollRect.movementType = ScrollRect.MovementType.Elastic;
        }
        else
        {
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
    }

    public override void OnUpdateItem(int itemCount, NodeController node)
    {
        // Recycled nodes outside the data range are hidden rather than filled.
        if (itemCount < 0 || itemCount >= itemMaxCount)
        {
            node.ObjectDeactivate();
            return;
        }

        node.ObjectActivate();
        var listNode = node as BannerListNodeController;

        if (nodeDataList.Count > 0)
        {
            // The lookup is by Index, not by list position, so the list may be in any order; when
            // no Index matches, Find returns null and the node clears itself.
            var data = nodeDataList.Find(item => item.Index == itemCount);
            listNode.UpdateItem(itemCount, data);
        }
        else
        {
            listNode.UpdateItem(itemCount);
        }
    }

    protected void OnSelectedNode(int itemCount, NodeController node)
    {
        // After Deactive the delegate is null, so taps are dropped.
        if(itemSelected != null)
        {
            itemSelected(itemCount, node);
        }
    }
}
