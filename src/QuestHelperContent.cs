/*
 * Shows the helper players for a chosen quest and passes the player's pick on to the quest detail
 * screen. ContentActive either starts the GetHelper coroutine or reuses the list DataManager
 * already holds, as IsGetHelper decides. GetHelper fetches helpers from the server and stores them
 * in DataManager. Both paths end by filling listContent with nodeDataList and the node and icon
 * callbacks. A node tap writes the helper's Id into the QuestListArgument received on activation
 * and forwards that same object to QuestDetail. requestHelper holds the running request so that
 * ContentDeactive can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>助っ人選択画面のコンテンツ.</summary>
public class QuestHelperContent : NLContents {
	[SerializeField]
	private PlayerListContent listContent;

	/// <summary>通信ヘルパー.</summary>
	private Coroutine requestHelper;
	/// <summary>クエスト初期化パラメータ.</summary>
	private QuestListArgument questArgument;
	/// <summary>一覧データ.</summary>
	private List<PlayerListNodeData> nodeDataList = new List<PlayerListNodeData>();

	/// <summary>起動.</summary>
	/// <param name="arg">初期化パラメータ.</param>
	public override void ContentActive(ContentsArgument arg) {
		base.ContentActive(arg);
		// Reset first, so an argument of another type leaves nothing from an earlier activation;
		// selectedNode then does nothing and ReturnContentsArgument returns null.
		questArgument = null;
		if (arg is QuestListArgument) {
			questArgument = (QuestListArgument)(object)arg;
			// A helper chosen on an earlier visit is dropped, so QuestDetail only receives a
			// helper picked during this activation.
			questArgument.HelperId = null;
		}

		// ヘルパー取得
		if (Singleton<DataManager>.Instance.IsGetHelper()) {
			requestHelper = StartCoroutine(GetHelper());
		} else {
			// 保持データを利用
			nodeDataList = Singleton<DataManager>.Instance.GetHelperNodeList();
			listContent.Active(nodeDataList, contentType, selectedNode, selectedIcon, longPressIcon);
		}
	}

	/// <summary>非起動.</summary>
	/// <param name="nextContent">遷移先ID.</param>
	public override void ContentDeactive(ContentTypes nextContent) {
		// Stops a request still in flight when the screen is left, so it can't fill the list or
		// navigate after deactivation.
		if (requestHelper != null) {
			StopCoroutine(requestHelper);
		}

		questArgument = null;

		nodeDataList.Clear();
		listContent.Deactive();
		base.ContentDeactive(nextContent);
	}

	/// <summary>コンテンツ間のデータ受渡などを行う.</summary>
	public override ContentsArgument ReturnContentsArgument() {
		return questArgument;
	}

	/// <summary>ノード：選択.</summary>
	/// <param name="itemCount">アイテム数.</param>
	/// <param name="node">ノードコントローラー.</param>
	protected virtual void selectedNode(int itemCount, NodeController node) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		if (questArgument == null) {
			return;
		}

		if (node is PlayerListNodeController) {
			PlayerListNodeController controller = node as PlayerListNodeController;
			// Nodes without an Id are ignored, so the tap plays the sound but goes nowhere.
			if (controller.Id.HasValue) {
				questArgument.HelperId = controller.Id.Value;
				Singleton<DataManager>.Instance.SetQuestDetail(questArgument);
				Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.QuestDetail, questArgument);
			}
		}
	}

	/// <summary>アイコン：選択.</summary>
	/// <param name="playerId">ユーザーID.</param>
	protected virtual void selectedIcon(int playerId) {
	}

	/// <summary>アイコン：長押し.</summary>
	/// <param name="playerId">ユーザーID.</param>
	protected virtual void longPressIcon(int playerId) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		ShowDetail(playerId);
	}

	/// <summary>フレンドスラマー詳細ダイアログオープン.</summary>
	protected void ShowDetail(int playerId) {
		FriendSlammerDetailArgument args = new FriendSlammerDetailArgument();
		// List.Find returns null when no node has this Id, so FriendData can be null.
		args.FriendData = nodeDataList.Find(x => x.Id == playerId);
		args.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, args);
	}

	/// <summary>助っ人を要求する.</summary>
	private IEnumerator GetHelper() {
		// The list is emptied before the wait, so stale helpers can't be tapped while the request
		// runs.
		nodeDataList.Clear();
		listContent.Deactive();

		// Without a player id no request can be built, so the user is told and sent to the title
		// scene.
		if (!Singleton<DataManager>.Instance.PlayerId.HasValue) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}

			requestHelper = null;
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		// ローディングON
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

		// リクエスト送信
		var helperRequest = Singleton<HTTPConnection>.Instance.RetryRequestGetQuestFriend(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
		yield return StartCoroutine(helperRequest);

		// ローディングOFF
		Singleton<UIModalManager>.Instance.StopLoading();

		// cast
		NLResponse<GetQuestFriendResponse> helperResponse = helperRequest.Current as NLResponse<GetQuestFriendResponse>;

		// The error dialog is shown first; a fatal error then goes to the title scene, and any
		// other error returns to the previous content.
		if (helperResponse.IsError) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(helperResponse.ErrorCode, helperResponse.ResponseErrorCode, "Helper"));
			}

			// 致命的なエラーが発生した場合、強制的にタイトルへ
			if (helperResponse.IsFatalError) {
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
				yield break;
			}

			requestHelper = null;
			Singleton<ContentsManager>.Instance.ReturnContents();
			yield break;
		}

		// 取得データを保持する
		Singleton<DataManager>.Instance.SetQuestHelper(helperResponse.Data);

		// The list is read back from DataManager, so this path and the cached path in
		// ContentActive show the same data.
		nodeDataList = Singleton<DataManager>.Instance.GetHelperNodeList();
		listContent.Active(nodeDataList, contentType, selectedNode, selectedIcon, longPressIcon);

		// 送受信終了
		requestHelper = null;
	}
}
