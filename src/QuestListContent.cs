/*
 * Lists the quests of one school, or of one event when contentType is EventQuestList, and passes
 * the chosen quest on to the helper screen. ContentActive reads the ids from the QuestListArgument
 * it receives, sets the heading from the school or event master data and fills listContent from
 * DataManager. selectedNode writes the chosen quest id into that same argument and forwards it to
 * QuestHelper. While the unit box is full, selection is refused, and a dialog offers the shop or
 * the slammer screen instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>クエスト一覧のコンテンツ.</summary>
public class QuestListContent : NLContents {

	/// <summary>クエスト一覧の一覧.</summary>
	[SerializeField] private QuestIndentListContent listContent;
	[SerializeField] private Text schoolText;

	/// <summary>クエスト初期化パラメータ.</summary>
	private QuestListArgument questListArgument;

	/// <summary>起動.</summary>
	/// <param name="arg">初期化パラメータ.</param>
	public override void ContentActive(ContentsArgument arg = null) {
		base.ContentActive(arg);
		questListArgument = null;
		if (arg is QuestListArgument) {
			questListArgument = (QuestListArgument)(object)arg;
			// Both quest ids are cleared so that a quest chosen on an earlier visit can't ride
			// along; selectedNode sets only one of them again.
			questListArgument.QuestId = null;
			questListArgument.EventQuestId = null;
			if (contentType == ContentTypes.EventQuestList) {
				// イベントのクエスト一覧: 引数の EventId のクエスト
				EventData eventData = Singleton<DataManager>.Instance.GetEventDataById(questListArgument.EventId);
				if (eventData != null && eventData.MasterData != null) {
					schoolText.text = eventData.MasterData.name;
				}
				listContent.Active(contentType, Singleton<DataManager>.Instance.GetEventQuestNodeList(questListArgument.EventId), selectedNode, 175f);
				// Returns early, so the school lookup below runs only for normal quest lists.
				return;
			}
			Entity_SchoolMaster.Param schoolParam = Singleton<DataManager>.Instance.GetSchoolValueOfId(questListArgument.SchoolId);
			if (schoolParam != null) {
				schoolText.text = schoolParam.name;
			}
			List<QuestIndentListNodeData> nodeList = Singleton<DataManager>.Instance.GetQuestNodeList(questListArgument.AreaId, questListArgument.SchoolId);
			listContent.Active(contentType, nodeList, selectedNode, 175f);
		}
	}

	/// <summary>非起動.</summary>
	/// <param name="nextContent">遷移先ID.</param>
	public override void ContentDeactive(ContentTypes nextContent) {
		questListArgument = null;
		listContent.Deactive();
		base.ContentDeactive(nextContent);
	}

	/// <summary>コンテンツ間のデータ受渡などを行う.</summary>
	public override ContentsArgument ReturnContentsArgument() {
		// Builds a fresh QuestSchoolArgument carrying only the area, so the school screen can
		// rebuild its list; without an argument this returns null.
		QuestSchoolArgument schoolArg = null;
		if (questListArgument != null) {
			schoolArg = new QuestSchoolArgument();
			schoolArg.Sender = contentType;
			schoolArg.AreaId = questListArgument.AreaId;
		}
		return schoolArg;
	}

	/// <summary>ノード：選択.</summary>
	/// <param name="itemCount">アイテム数.</param>
	/// <param name="node">ノードコントローラー.</param>
	protected virtual void selectedNode(int itemCount, NodeController node) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		if (questListArgument == null) {
			return;
		}

		// クエストのスラマーを補充できないのでここで弾く
		if (Singleton<DataManager>.Instance.IsUnitCountOver()) {
			NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
			window.ShowDoubleButtonWindow("\nスラマーがいっぱいです。\nBOXの拡張を行うかスラマーの\n合成売却を行ってください", "拡張する", "合成売却", this.CallbackExtensionButtonTapped, this.CallBackSlammerButtonTapped);
			return;
		}

		if (node is QuestIndentListController) {
			QuestIndentListController controller = node as QuestIndentListController;
			if (controller.Id.HasValue) {
				// The id goes to EventQuestId or QuestId depending on the list mode, and the
				// helper screen receives this argument unchanged.
				if (contentType == ContentTypes.EventQuestList) {
					questListArgument.EventQuestId = controller.Id.Value;
				} else {
					questListArgument.QuestId = controller.Id.Value;
				}
				Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.QuestHelper, questListArgument);
			}
		}
	}

	/// <summary>BOX拡張遷移ボタン.</summary>
	public void CallbackExtensionButtonTapped() {
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.ShopMain, null);
	}

	/// <summary>合成売却遷移ボタン.</summary>
	public void CallBackSlammerButtonTapped() {
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SlammerMain, null);
	}
}
