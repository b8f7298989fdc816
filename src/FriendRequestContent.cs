/*
 * Shows the player's pending friend requests and routes taps on them. On activation it pulls the
 * request list from the data manager, caches it, and hands it with three callbacks to the list
 * view. Tapping a node opens the friend info screen in cancel mode. Long-pressing an icon opens a
 * slammer detail modal. Both look the entry up in the cached list by player id. Deactivation
 * clears the cache before deactivating the list view.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendRequestContent : NLContents
{
    [SerializeField]
    private PlayerListContent listContent = null;                   //リストコンテンツ

    /// <summary>
    /// The list is replaced on every activation, not filled. The lookups in selectedNode and
    /// ShowDetail read it, so once ContentDeactive clears it, Find returns null for any id.
    /// </summary>
    private List<PlayerListNodeData> nodeDataList = new List<PlayerListNodeData>();     //ノードにセットしたデータのキャッシュ（ノードからデータを取り出しても良い）

    public override void ContentActive(ContentsArgument arg)
    {
        base.ContentActive(arg);

        // The list is fetched before listContent.Active, because the same instance is both shown
        // and searched later.
        nodeDataList = Singleton<DataManager>.Instance.GetRequestFriendPlayerNodeList();
        listContent.Active(nodeDataList, contentType, this.selectedNode, this.selectedIcon, this.longPressIcon);
    }

    public override void ContentDeactive(ContentTypes nextContent)
    {
        nodeDataList.Clear();
        listContent.Deactive();

        base.ContentDeactive(nextContent);
    }

    /// <summary>
    /// 個別フレンド情報を表示
    /// </summary>
    protected virtual void selectedNode(int itemCount, NodeController node)
    {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        if (node is PlayerListNodeController)
        {
            PlayerListNodeController nodeController = node as PlayerListNodeController;

            if (nodeController.Id.HasValue)
            {
                FriendInfoArgument arg = new FriendInfoArgument();
                arg.SetData(nodeDataList.Find(x => x.Id == nodeController.Id.Value), FriendInfoTypes.Cancel);
                arg.Sender = contentType;
                Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.FriendInfo, arg);
            }
        }
    }

    protected virtual void selectedIcon(int playerId)
    {
    }

    /// <summary>
    /// アイコン長押し時使役モンスター表示
    /// </summary>
    /// <param name="playerId">プレイヤーID</param>
    protected virtual void longPressIcon(int playerId)
    {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        ShowDetail(playerId);
    }

    /// <summary>
    /// スラマー詳細を表示
    /// </summary>
    protected void ShowDetail(int playerId)
    {
        FriendSlammerDetailArgument arg = new FriendSlammerDetailArgument();
        // The id comes from the long-pressed icon and is matched against the same cache that fed
        // the list.
        arg.FriendData = nodeDataList.Find(x => x.Id == playerId);
        arg.Sender = ContentType;

        Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, arg);
    }
}
