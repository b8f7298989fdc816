/*
 * Prepares and starts a quest battle. It shows the selected quest or event quest, lets the player
 * page through decks, and sends the quest start request. ContentActive reads the selection from
 * DataManager.QuestDetail, resets the per-quest fields, fills in the titles, stamina cost and
 * helper, and opens the deck pages at the last selected deck. BattleButtonTapped checks stamina
 * and starts QuestStart, whose coroutine handle also blocks repeated taps. QuestStart validates
 * its parameters, checks version, maintenance and quest availability, and posts the start request;
 * on success it stores the battle parameters and loads the Battle scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class QuestDetailContent : NLContents
{
	[SerializeField]
	private DeckSelectListContent listContent;
	[SerializeField]
	private Button startButton;
	[SerializeField]
	private Text pageText;
	[SerializeField]
	private Text questHeaderText;
	[SerializeField]
	private Text questTitleText;

	/// <summary>
	/// Taken from DataManager.QuestDetail, not from ContentActive's argument.
	/// ReturnContentsArgument returns that same stored selection.
	/// </summary>
	private QuestListArgument questArgument = null;
	/// <summary>
	/// Null until a quest or event quest is found. BattleButtonTapped and QuestStart both refuse to
	/// go on without it.
	/// </summary>
	private int? questId = null;
	/// <summary>
	/// True when the selected quest is not yet cleared. It is passed on to SetBattleParameter.
	/// </summary>
	private bool isNotClear = false;
	private int? helperId = null;
	/// <summary>
	/// Stamina cost of the selected quest, or 0 when none was found. It is compared with both
	/// MaxStamina and Stamina before a start.
	/// </summary>
	private int needStamina = 0;
	private bool isEventQuest = false;
	private Coroutine requestCoroutine;

	#region Active/Deactive
	public override void ContentActive(ContentsArgument arg)
	{
		base.ContentActive(arg);

		questArgument = Singleton<DataManager>.Instance.QuestDetail;
		questTitleText.text = string.Empty;
		questHeaderText.text = string.Empty;
		questId = null;
		isNotClear = false;
		helperId = null;
		isEventQuest = false;
		needStamina = 0;

		// With no stored selection, the fields stay reset and the deck list is not activated.
		if (questArgument != null)
		{
			// A normal QuestId takes precedence. EventQuestId is checked only when QuestId has no
			// value.
			if (questArgument.QuestId.HasValue)
			{
				isEventQuest = false;
				SchoolData schoolData = Singleton<DataManager>.Instance.GetSchoolDataOfId(questArgument.SchoolId);
				if (schoolData != null && schoolData.SchoolMasterData != null)
				{
					questHeaderText.text = schoolData.SchoolMasterData.name;
				}
				QuestData questData = Singleton<DataManager>.Instance.GetQuestDataOfId((int)questArgument.QuestId);
				if (questData != null)
				{
					questId = questData.QuestID;
					isNotClear = !questData.IsClear;
					questTitleText.text = questData.QuestMasterData.name;
					needStamina = questData.NeedStamina;
				}
			}
			else if (questArgument.EventQuestId.HasValue)
			{
				isEventQuest = true;

				EventData eventData = Singleton<DataManager>.Instance.GetEventDataById(questArgument.EventId);
				if(eventData != null && eventData.MasterData != null)
                {
					questHeaderText.text = eventData.MasterData.name;
				}

				EventQuestData eventQuestData = Singleton<DataManager>.Instance.GetEventQuestDataOfId((int)questArgument.EventQuestId);
				if (eventQuestData != null)
				{
					questId = eventQuestData.QuestID;
					isNotClear = !eventQuestData.IsClear;
					questTitleText.text = eventQuestData.QuestMasterData.name;
					needStamina = eventQuestData.NeedStamina;
				}
			}

			// helperData stays null when there is no HelperId and is passed to
			// GetDeckSelectNodeData that way. QuestStart later rejects a start without a helper.
			QuestHelperData helperData = null;
			if (questArgument.HelperId.HasValue)
			{
				helperId = questArgument.HelperId.Value;
				helperData = Singleton<DataManager>.Instance.GetQuestHelper(helperId.Value);
			}

			List<DeckSelectListNodeData> deckList = Singleton<DataManager>.Instance.GetDeckSelectNodeData(helperData);
			listContent.Active(deckList, contentType);

			// For example, a SelectDeckNo of 3 opens page 2, and a SelectDeckNo of 0 gives -1,
			// which is clamped to page 0.
			listContent.SetCurrentPage(Mathf.Max(Singleton<DataManager>.Instance.SelectDeckNo - 1, 0));

			SetUI();
		}
	}

	public override void ContentDeactive(ContentTypes nextContent)
	{
		if (requestCoroutine != null)
		{
			StopCoroutine(requestCoroutine);
		}
		requestCoroutine = null;

		// questHeaderText and helperId are not cleared here; ContentActive resets them on the next
		// activation.
		questTitleText.text = string.Empty;
		questId = null;
		isNotClear = false;
		questArgument = null;
		listContent.Deactive();

		base.ContentDeactive(nextContent);
	}

	public override ContentsArgument ReturnContentsArgument()
	{
		return Singleton<DataManager>.Instance.QuestDetail;
	}

	#endregion

	#region ButtonTapped
	public void BattleButtonTapped()
	{
		// Returns without the sound when no quest is loaded or a start is already running.
		if (!questId.HasValue)
		{
			return;
		}
		if (requestCoroutine != null)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		// スタミナ上限判定
		if (Singleton<DataManager>.Instance.MaxStamina < needStamina)
		{
			// The cost is above the stamina cap, so refilling cannot help and no recovery option
			// is offered.
			NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
			window.ShowSingleButtonWindow("\nスタミナの上限値が足りません\nランクを上げて上限値を増やそう。", "OK", null);
			return;
		}
		// スタミナ判定
		if (Singleton<DataManager>.Instance.Stamina < needStamina)
		{
			// The cost is within the cap but above current stamina, so recovery is offered through
			// StaminaRepairButtonTapped.
			NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
			window.ShowDoubleButtonWindow("\nスタミナが足りません\n", "スタミナ回復", "閉じる", StaminaRepairButtonTapped, null);
			return;
		}

		requestCoroutine = StartCoroutine(QuestStart());
	}

	public void StaminaRepairButtonTapped()
	{
		// The diamond balance is checked against StaminaRepairPoint before asking for
		// confirmation.
		if (Singleton<DataManager>.Instance.IsCheckDia(Singleton<DataManager>.Instance.StaminaRepairPoint) == false)
		{
			NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
			window.ShowSingleButtonWindow("\nダイヤが足りません。\n", "OK", null);
			return;
		}

		NLModalWindow window2 = Singleton<UIModalManager>.Instance.CreateModalWindow();
		window2.ShowDoubleButtonWindow(string.Format("スタミナ回復\n\nダイヤ{0}個を消費して\nスタミナを全回復できます。\nスタミナを回復しますか？",
					Singleton<DataManager>.Instance.StaminaRepairPoint), "はい", "いいえ", StaminaRepairConfirmButtonTapped, null);
	}

	public void StaminaRepairConfirmButtonTapped()
	{
		// Recovery runs in DataManager. It does not start the quest, so the player has to tap the
		// battle button again.
		StartCoroutine(Singleton<DataManager>.Instance.StaminaRepairEnumerator());
	}

	public void DeckEditButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.DeckEdit, null);
	}

	public void IconTapped(long uniqueId)
	{
		// -1 marks an empty slot, which opens nothing.
		if (uniqueId == -1L)//Noneを選択したとき
		{
			return;
		}

		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		SlammerDetailArgument arg = new SlammerDetailArgument();
		arg.UnitUniqueId = uniqueId;
		arg.UnitId = null;
		arg.Sender = this.ContentType;

		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, arg);
	}

	public void LongPressIcon(long uniqueId)
	{
		IconTapped(uniqueId);
	}

	public void HelperIconTapped(int playerId)
	{
		if (!helperId.HasValue)
		{
			return;
		}

		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		// The detail view is built from the leader unit of the stored helper, looked up by
		// helperId.
		QuestHelperData data = Singleton<DataManager>.Instance.GetQuestHelper(helperId.Value);
		if (data == null)
		{
			return;
		}

		HelperArgument arg = new HelperArgument();
		arg.Sender = this.ContentType;
		arg.LeaderUnit = data.LeaderUnit;

		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, arg);
	}

	public void HelperLongPressIcon(int playerId)
	{
		HelperIconTapped(playerId);
	}

	public void PageChanged(int page)
	{
		Singleton<NLSoundManager>.Instance.SEPageSwipePlay();
		// Refreshes the start button and the page label for the deck now shown.
		SetUI();
	}
	#endregion

	#region UI
	protected void SetUI()
	{
		UnitDeckData deckData = Singleton<DataManager>.Instance.GetUnitDeckOfNo(listContent.CurrentPage);
		// The button is enabled only when the current page's deck exists and has a unit in Unit1.
		// The label shows CurrentPage over PageCount, for example "2 / 5".
		startButton.interactable = (deckData == null) ? false : (deckData.Unit1 != null);

		pageText.text = string.Format("{0} / {1}", listContent.CurrentPage, listContent.PageCount);
	}
	#endregion

	#region API Requests
	private IEnumerator QuestStart()
	{
		// The deck is read from the page shown when the coroutine starts.
		UnitDeckData deckData = Singleton<DataManager>.Instance.GetUnitDeckOfNo(listContent.CurrentPage);
		QuestHelperData helperData = null;
		if (helperId.HasValue)
		{
			helperData = Singleton<DataManager>.Instance.GetQuestHelper(helperId.Value);
		}

		// A missing quest, helper, deck or first unit stops the start with a parameter error
		// window.
		if ((!questId.HasValue) || (helperData == null) || (deckData == null) || (deckData.Unit1 == null))
		{
			// エラー
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nパラメータが不正です\n", "OK"));
			}

			requestCoroutine = null;
			yield break;
		}

		if (Singleton<DataManager>.Instance.PlayerId.HasValue == false)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}

			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		IEnumerator versionMaintenanceCheck = Singleton<GameManager>.Instance.VersionMaintenance();
		yield return StartCoroutine(versionMaintenanceCheck);
		VersionMaintenanceResponse vmResponse = versionMaintenanceCheck.Current as VersionMaintenanceResponse;
		if (vmResponse.ChangeTitleScene == true) //タイトルに移行
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			requestCoroutine = null;
			yield break;
		}
		else if (vmResponse.IsError == true)
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			requestCoroutine = null;
			yield break;
		}

		if (!Singleton<GameManager>.Instance.QuestEnable)
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nただいまのお時間は、\nバトルをご利用いただけません。\n", "OK"));
			}
			requestCoroutine = null;
			yield break;
		}

		// Only event quests send an analytics custom event, carrying the quest id and player
		// level.
		if (isEventQuest)
		{
			IDictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("QuestId", questId.Value);
			eventParameters.Add("UserRank", Singleton<DataManager>.Instance.PlayerLevel);
			Analytics.CustomEvent("EvsaTra.EventQuest", eventParameters);
		}

		// The ambition sent to the server is the deck total plus the helper leader's. For example,
		// a deck total of 120 and a leader with 15 give 135; a helper with no leader adds 0.
		int totalAmbition = deckData.TotalAmbition() + ((helperData.LeaderUnit == null) ? 0 : helperData.LeaderUnit.Ambition);

		// The casts of questId and helperId are reached only after the checks above. The event
		// flag is sent as 1 or 0.
		IEnumerator questStartRequest = Singleton<HTTPConnection>.Instance.RetryRequestQuestStart((int)Singleton<DataManager>.Instance.PlayerId
			, (int)questId, needStamina, (int)helperId, (int)deckData.DeckNo, totalAmbition, isEventQuest ? 1 : 0, 62f);
		yield return StartCoroutine(questStartRequest);
		Singleton<UIModalManager>.Instance.StopLoading();

		NLResponse<QuestStartResponse> questStartResponse = questStartRequest.Current as NLResponse<QuestStartResponse>;

		if (questStartResponse.IsError)//200以外が返ってきたとき
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(questStartResponse.ErrorCode, questStartResponse.ResponseErrorCode, "quests start"));
			}

			// For a non-fatal error, a data-update error runs recovery and then goes home, or to
			// the title if recovery asks for it. Any other non-fatal error keeps the player here
			// with the button usable again.
			if (!questStartResponse.IsFatalError)//ゲーム続行エラー
			{
				if (HTTPConnection.IsDataUpdateError(questStartResponse.ResponseErrorCode))//データが更新されているとき
				{
					IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(questStartResponse.ResponseErrorCode, isEventQuest);
					yield return StartCoroutine(recoveryApiRequest);

					RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
					if (raeResponse.ChangeTitleScene)//タイトルへ
					{
						StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
						yield break;
					}

					requestCoroutine = null;

					Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.HomeMain, null);
					yield break;
				}

				requestCoroutine = null;
				yield break;
			}
			else//強制再起動
			{
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
				yield break;
			}
		}

		// battle結果処理用
		Singleton<DataManager>.Instance.SetBattleParameter(isEventQuest, isNotClear, (int)questId, totalAmbition, (int)deckData.DeckNo, helperData, questStartResponse.Data);
		// The helper is cleared only after helperData has been passed to SetBattleParameter along
		// with the server response.
		Singleton<DataManager>.Instance.ClearQuestHelper();

		StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Battle"));
	}
	#endregion
}
