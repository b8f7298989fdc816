/*
 * Lists the player's friends from DataManager in a PlayerListContent, with a count shown against
 * MaxFriendCount. Tapping a row opens FriendInfo in Delete mode, and long-pressing an icon opens
 * the SlammerDetail modal for that player. The node list is fetched again on each activation and
 * cleared on deactivation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendListContent : NLContents
{
	[SerializeField] private PlayerListContent listContent;

	private List<PlayerListNodeData> nodeDataList = new List<PlayerListNodeData> ();

	public override void ContentActive (ContentsArgument arg)
	{
		base.ContentActive (arg);
		nodeDataList = Singleton<DataManager>.Instance.GetFriendPlayerNodeList ();
		listContent.Active (nodeDataList, contentType, selectedNode, selectedIcon, longPressIcon);
		listContent.SetCountText (nodeDataList.Count, Singleton<DataManager>.Instance.MaxFriendCount);
	}

	public override void ContentDeactive (ContentTypes nextContent)
	{
		nodeDataList.Clear ();
		listContent.Deactive ();
		base.ContentDeactive (nextContent);
	}

	/// <summary>
	/// Rows whose controller has no Id are ignored; the matching node data and Delete mode go to
	/// FriendInfo with this content as Sender.
	/// </summary>
	protected virtual void selectedNode (int itemCount, NodeController node)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay ();
		if (node is PlayerListNodeController) {
			PlayerListNodeController nodeController = node as PlayerListNodeController;
			if (nodeController.Id != null) {
				FriendInfoArgument arg = new FriendInfoArgument ();
				arg.SetData(nodeDataList.Find(x => x.Id == nodeController.Id.Value), FriendInfoTypes.Delete);
				arg.Sender = contentType;
				Singleton<ContentsManager>.Instance.ShowContents (ContentTypes.FriendInfo, arg);
			}
		}
	}

	/// <summary>
	/// Plain icon taps do nothing here; subclasses may override this.
	/// </summary>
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
		// Find gives null when no node has this id, and that null is passed on as FriendData.
		arg.FriendData = nodeDataList.Find(x => x.Id == playerId);
		arg.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowModalContents (ContentTypes.SlammerDetail, arg);
	}
}
