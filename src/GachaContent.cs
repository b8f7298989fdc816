/*
 * Shows the gacha banner list and opens the detail screen for a tapped banner. On activation it
 * fetches banner data and gives it to the list view with selectedNode as the callback. If the
 * player's unit box is over capacity, it also shows a two-button modal; one button leads to the
 * shop and the other to the slammer screen. Deactivation clears the cached list and the list view.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaContent : NLContents
{
    [SerializeField]
    private BannerListContent listContent = null;                               //リストコンテンツ

    private List<BannerListNodeData> nodeDataList = new List<BannerListNodeData>();         //ノードにセットしたデータのキャッシュ（ノードからデータを取り出しても良い）

    public override void ContentActive(ContentsArgument arg = null)
    {
        base.ContentActive(arg);

        nodeDataList = Singleton<DataManager>.Instance.GetGachaNodeDataList();
        listContent.Active(contentType, nodeDataList, this.selectedNode);
        // The list is activated before this check, so the over-capacity prompt appears on top of
        // an already filled list.
        if (Singleton<DataManager>.Instance.IsUnitCountOver())
        {
            Singleton<UIModalManager>.Instance.CreateModalWindow().ShowDoubleButtonWindow("\nスラマーがいっぱいです。\nBOXの拡張を行うかスラマーの\n合成売却を行ってください", "拡張する", "合成売却", CallbackExtensionButtonTapped, CallBackSlammerButtonTapped);
        }
    }

    public override void ContentDeactive(ContentTypes nextContent)
    {
        nodeDataList.Clear();
        listContent.Deactive();

        base.ContentDeactive(nextContent);
    }

    /// <summary>
    /// 個別ガチャ情報を表示
    /// </summary>
    protected virtual void selectedNode(int itemCount, NodeController node)
    {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        if (node is BannerListNodeController)
        {
            BannerListNodeController nodeController = node as BannerListNodeController;

            // Nodes without an id are ignored; only a valued id becomes the GachaDetail argument.
            if (nodeController.Id.HasValue)
            {
                GachaDetailArgument arg = new GachaDetailArgument();
                arg.Sender = contentType;
                arg.GachaId = nodeController.Id.Value;
                Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.GachaDetail, arg);
            }
        }
    }
    
    public void CallbackExtensionButtonTapped()
    {
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.ShopMain);
    }

    public void CallBackSlammerButtonTapped()
    {
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SlammerMain);
    }
}
