/*
 * Shows either the schools of an area or, when contentType is EventList, the list of events, and
 * opens the matching quest list on a tap. A school tap builds a QuestListArgument with the school
 * id and the area taken from the QuestSchoolArgument received on activation. An event tap builds
 * one with the event id and opens EventQuestList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>忍校選択画面のコンテンツ.</summary>
public class QuestSchoolContent : NLContents {

	/// <summary>クエスト初期化パラメータ.</summary>
	private QuestSchoolArgument schoolArgument;

	/// <summary>クエスト忍校選択の一覧.</summary>
	[SerializeField] private ListContent listContent;

	/// <summary>起動.</summary>
	/// <param name="arg">初期化パラメータ.</param>
	public override void ContentActive(ContentsArgument arg = null) {
		base.ContentActive(arg);
		schoolArgument = null;
		// In event mode the argument is ignored and schoolArgument stays null, so the school
		// branch of selectedNode can't run.
		if (contentType == ContentTypes.EventList) {
			// イベント一覧: 開催中のイベントを並べる (引数は使わない)
			listContent.Active(contentType, Singleton<DataManager>.Instance.GetEventNodeList(), selectedNode);
		} else if (arg is QuestSchoolArgument) {
			schoolArgument = (QuestSchoolArgument)(object)arg;

			// データを受け取って学校一覧を作成する
			List<ListNodeData> nodeList = Singleton<DataManager>.Instance.GetSchoolNodeList(schoolArgument.AreaId);
			listContent.Active(contentType, nodeList, selectedNode);
		}
	}

	/// <summary>非起動.</summary>
	/// <param name="nextContent">遷移先ID.</param>
	public override void ContentDeactive(ContentTypes nextContent) {
		schoolArgument = null;
		listContent.Deactive();
		base.ContentDeactive(nextContent);
	}

	/// <summary>ノード：選択.</summary>
	/// <param name="itemCount">アイテム数.</param>
	/// <param name="node">ノードコントローラー.</param>
	protected virtual void selectedNode(int itemCount, NodeController node) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		if (contentType == ContentTypes.EventList) {
			// イベントのクエスト一覧に遷移
			ListNodeController eventNode = node as ListNodeController;
			if (eventNode != null && eventNode.Id.HasValue) {
				QuestListArgument eventArg = new QuestListArgument();
				eventArg.Sender = contentType;
				eventArg.EventId = eventNode.Id.Value;
				Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.EventQuestList, eventArg);
			}
			return;
		}
		// Without a school argument there is no area to pass on, so a tap does nothing.
		if (schoolArgument == null) {
			return;
		}

		if (node is ListNodeController) {
			ListNodeController controller = node as ListNodeController;
			if (controller.Id.HasValue) {
				QuestListArgument param = new QuestListArgument();
				param.Sender = contentType;
				param.SchoolId = controller.Id.Value;
				param.AreaId = schoolArgument.AreaId;
				Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.QuestList, param);
			}
		}
	}
}
