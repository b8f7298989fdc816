/*
 * Lists incoming friend requests from DataManager's confirm list, with no count shown. Tapping a
 * row opens FriendInfo in Permit mode, so approve and reject buttons appear, and long-pressing an
 * icon opens the SlammerDetail modal.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendPermitContent : NLContents
{
	[SerializeField] private PlayerListContent listContent;

	private List<PlayerListNodeData> nodeDataList = new List<PlayerListNodeData> ();

	public override void ContentActive (ContentsArgument arg)
	{
		base.ContentActive (arg);
		nodeDataList = Singleton<DataManager>.Instance.GetConfirmFriendPlayerNodeList ();
		listContent.Active (nodeDataList, contentType, selectedNode, selectedIcon, longPressIcon);
	}

	public override void ContentDeactive (ContentTypes nextContent)
	{
		nodeDataList.Clear ();
		listContent.Deactive ();
		base.ContentDeactive (nextContent);
	}

	protected virtual void selectedNode (int itemCount, NodeController node)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay ();
		if (node is PlayerListNodeController) {
			PlayerListNodeController nodeController = node as PlayerListNodeController;
			// Rows without an Id are ignored; the matching node data goes to FriendInfo with this
			// content as Sender.
			if (nodeController.Id != null) {
				FriendInfoArgument arg = new FriendInfoArgument ();
				arg.SetData(nodeDataList.Find(x => x.Id == nodeController.Id.Value), FriendInfoTypes.Permit);
				arg.Sender = contentType;
				Singleton<ContentsManager>.Instance.ShowContents (ContentTypes.FriendInfo, arg);
			}
		}
	}

	protected virtual void selectedIcon (int playerId)
	{
	}

	protected virtual void longPressIcon (int playerId)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay ();
		ShowDetail (playerId);
	}

	protected void ShowDetail (int playerId)
	{
		FriendSlammerDetailArgument arg = new FriendSlammerDetailArgument ();
		// When no node matches the id, FriendData is null.
		arg.FriendData = nodeDataList.Find(x => x.Id == playerId);
		arg.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowModalContents (ContentTypes.SlammerDetail, arg);
	}
}
