/*
 * Plays the quest result screen as a coroutine driven by two tap flags. ShowResult fills in the
 * quest names, rewards, stamina, a rank-up panel and the helper's details, and pops in each earned
 * unit. It then waits for FirstOkButtonTapped once per drop reward, or once if there are none,
 * before switching to the friend-request panel. Next it waits for secondStep, which
 * SecondOkButtonTapped or the end of RequestFriend sets. Finally it hides both panels and sets
 * ResultFinished for the caller to poll, with FatalError reporting a fatal friend-request error.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BattleResultController : Singleton<BattleResultController>
{
		[SerializeField]
		private GameObject resultPanel;
		[SerializeField]
		private Text questNameText;
		[SerializeField]
		private Text subQuestNameText;
		[SerializeField]
		private Text rewardGoldText;
		[SerializeField]
		private Text rewardExpText;
		[SerializeField]
		private GameObject rankUpPanel;
		[SerializeField]
		private Text rankText;
		[SerializeField]
		private Text staminaLabel;
		[SerializeField]
		private Text staminaText;
		[SerializeField]
		private Transform parent_Units;
		[SerializeField]
		private GameObject prefab_UnitImage;
		[SerializeField]
		private Button okButton;
	[SerializeField]
		private GameObject friendRequestPanel;
	[SerializeField]
		private SlammerIconController helperSlammerIcon;
	[SerializeField]
		private Text helperNameText;
	[SerializeField]
		private Text helperRankText;
	[SerializeField]
		private Text helperUnitNameText;
	[SerializeField]
		private Text helperUnitAmbitionText;
	[SerializeField]
		private Button secondOkButton;

	[SerializeField]
	private GameObject rewardWindow;
	[SerializeField]
	private Image rewardImage;
	[SerializeField]
	private Text rewardCountText;

	[SerializeField]
	private GameObject detailPanel;
	[SerializeField]
	private SlammerDetailController detailController;

		/// <summary>
		/// Set only at the end of ShowResult; callers poll it to know when the screen is done.
		/// </summary>
		protected bool resultFinished;
		public bool ResultFinished {
				get {
						return resultFinished;
				}
		}

		protected bool fatalError;
		public bool FatalError {
				get {
						return fatalError;
				}
		}

		/// <summary>
		/// ShowResult spins on firstStep and secondStep. isRequest blocks further friend requests
		/// and is never cleared, so at most one request is sent per instance.
		/// </summary>
		protected bool firstStep;
		protected bool secondStep;
		protected bool isRequest;

	protected QuestHelperData questHelperData;

		private void Awake ()
		{
				// Any duplicate removes this component, leaving the singleton instance as the only
				// result handler.
				if (this != Instance) {
						Destroy (this);
						return;
				}
		}

		public IEnumerator ShowResult (QuestResultResponse resultResponse, QuestHelperData helperData, bool isEvent, bool isFirstClear)
		{
				// Clears tap flags from an earlier result so old taps cannot skip past the new
				// screen.
				firstStep = false;
				secondStep = false;

				resultPanel.SetActive (true);

		questHelperData = helperData;

				// The first child of the unit row is the helper slot. Its "equip" child stays
				// hidden unless the helper has an equipment accessory, in which case the child
				// named by the item's icon path is shown.
				var helperTransform = parent_Units.GetChild (0);
				Transform helperEquip = helperTransform.Find ("equip");

		if (helperData != null) {
			if(helperEquip != null) {
				helperEquip.gameObject.SetActive (false);
			}

			if(helperData.AccessoryId.HasValue) {
				ItemMaster item = ItemMaster.GetItemById (helperData.AccessoryId.Value);
				if (item != null && item.IsEquipment ()) {
					if (helperEquip != null) {
						helperEquip.gameObject.SetActive (true);
						helperEquip.Find (item.GetIconAssetPath ()).gameObject.SetActive (true);
					}
				}
			}
		}

				// Shows old stamina plus any recovered amount over the maximum; for example, old
				// 20, recovered 5 and max 50 gives "25/50".
				var oldStamina = resultResponse.PlayerOldStamina + (resultResponse.PlayerRecoveredStamina.HasValue ? resultResponse.PlayerRecoveredStamina.Value : 0);
				var maxStamina = resultResponse.PlayerMaxStamina;
				staminaText.text = oldStamina.ToString () + "/" + maxStamina.ToString ();

				Entity_EventQuestMaster.Param eventQuestData = new Entity_EventQuestMaster.Param ();
				Entity_EventMaster.Param eventMasterData = new Entity_EventMaster.Param ();
				Entity_QuestMaster.Param questData = new Entity_QuestMaster.Param ();
				Entity_SchoolMaster.Param mapData = new Entity_SchoolMaster.Param ();

				// Event quests use the event name as the title and the event quest name below it;
				// normal quests use the school name and the quest name.
				if (isEvent) {
						eventQuestData = Singleton<DataManager>.Instance.GetEventQuestValueOfId (resultResponse.EventQuestId.Value);
						eventMasterData = Singleton<DataManager>.Instance.GetEventValueOfId (eventQuestData.event_id);
						questNameText.text = eventMasterData.name;
						subQuestNameText.text = eventQuestData.name;
				} else {
						questData = Singleton<DataManager>.Instance.GetQuestValueOfId (resultResponse.QuestId);
						mapData = Singleton<DataManager>.Instance.GetSchoolValueOfId (questData.school_id);
						questNameText.text = mapData.name;
						subQuestNameText.text = questData.name;
				}

				rewardGoldText.text = resultResponse.AddMoney.ToString ();
				rewardExpText.text = resultResponse.AddExec.ToString ();

				// When max stamina grew, the rank-up panel shows the new maximum and the
				// response's result maximum is set to match.
				if (resultResponse.AddStaminaMax > 0) {
						rankText.text = resultResponse.PlayerMaxStamina.ToString ();
						resultResponse.PlayerResultMaxStamina = resultResponse.PlayerMaxStamina;
						rankUpPanel.SetActive (true);
				}

				helperSlammerIcon.SetupIconFriendData (helperData.PlayerID, helperData.LeaderUnit, IconTextTypes.Level);
				// A fresh press event replaces any earlier listeners, and this listener opens the
				// helper's detail panel.
				helperSlammerIcon.OnItemPress_Int = new LongPressButton.ItemPressEvent_Int ();
				helperSlammerIcon.OnItemPress_Int.AddListener (id => {
					HelperIconPress(helperData.PlayerID);
				});
				helperNameText.text = resultResponse.HelperName;
				helperRankText.text = "Lv." + resultResponse.HelperLevel.ToString ();
				helperUnitNameText.text = helperData.LeaderUnit.UnitCharacter.CharacterParam.name;
				helperUnitAmbitionText.text = "野望 " + helperData.LeaderUnit.Ambition.ToString ();

				// Listeners are removed before adding, so repeated ShowResult calls do not stack
				// tap handlers.
				okButton.onClick.RemoveAllListeners ();
				okButton.onClick.AddListener (FirstOkButtonTapped);
				secondOkButton.onClick.RemoveAllListeners ();
				secondOkButton.onClick.AddListener (SecondOkButtonTapped);

				// Each unit slot is added after the helper slot and popped in. Units whose entry
				// type is not Basic, Promotion or Normal also flash the effect object under this
				// transform that is named after their school.
				foreach (UnitData unitData in resultResponse.UnitList)
				{
						GameObject unitSlot = Instantiate (prefab_UnitImage) as GameObject;
						unitSlot.transform.localPosition = Vector3.zero;
						unitSlot.transform.SetParent (parent_Units, false);

						SlammerIconController unitIcon = unitSlot.GetComponent<SlammerIconController> ();
						unitIcon.SetupIcon (unitData, IconTextTypes.Level);

				Image bg = unitSlot.transform.Find("bg").GetComponent<Image>();

						UnitCharacterData unitCharacterData = unitData.UnitCharacter;

						if (((EntryType)unitCharacterData.entry_type == EntryType.Basic) ||
								((EntryType)unitCharacterData.entry_type == EntryType.Promotion) ||
								((EntryType)unitCharacterData.entry_type == EntryType.Normal))
						{
								StartCoroutine (PopUpInstantiatedUnitImage (unitSlot, 0.2f, bg, 0.5f,null));
						}
						else
						{
								Image effect = transform.Find (unitCharacterData.GetSchoolString()+"_effect").GetComponent<Image>();
								StartCoroutine (PopUpInstantiatedUnitImage (unitSlot, 0.2f, bg, 0.5f, effect));
						}
				}

		// ドロップ報酬表示
		if (resultResponse.RewardModelList != null && resultResponse.RewardModelList.Count > 0) {
			int rewardIndex = 0;
			// Shows each reward in the window one at a time, each needing its own first OK tap.
			// After every tap the friend-request panel is shown. The result panel is brought back
			// if another reward follows, so after the last reward the friend-request panel stays.
			while (rewardIndex < resultResponse.RewardModelList.Count) {
				var rewardModel = resultResponse.RewardModelList[rewardIndex];
				rewardImage.sprite = Singleton<ModelBuildManager>.Instance.GetSprite(rewardModel.assetPath);
				rewardCountText.text = "×" + rewardModel.Count;

				rewardWindow.gameObject.SetActive(true);

				// Waits a frame at a time until FirstOkButtonTapped sets the flag, then clears it
				// so the next wait needs a new tap.
				while (firstStep == false) {
					yield return null;
				}
				firstStep = false;

				rewardWindow.gameObject.SetActive(false);

				resultPanel.SetActive (false);
				friendRequestPanel.SetActive (true);

				rewardIndex++;

				if(rewardIndex < resultResponse.RewardModelList.Count) {
					resultPanel.SetActive (true);
					friendRequestPanel.SetActive (false);
				}
			}
		}
		else {
				while (firstStep == false) {
						yield return null;
				}
				firstStep = false;

				resultPanel.SetActive (false);
				friendRequestPanel.SetActive (true);
		}

				// Unless this is a first clear, every Image two levels under the result panel's
				// first child is made fully transparent.
				if(isFirstClear == false) {
						Transform totalParent = resultPanel.transform.GetChild (0);
						foreach(Transform child in totalParent) {
								foreach(Transform tr in child) {
										var color = tr.GetComponent<Image> ().color;
										color.a = 0;
										tr.GetComponent<Image> ().color = color;
								}
						}
				}

		// This second wait ends on SecondOkButtonTapped or when RequestFriend finishes, whether
		// the request succeeded or failed.
		while (secondStep == false) {
			yield return null;
		}
	
				resultPanel.SetActive (false);
		friendRequestPanel.SetActive(false);
				resultFinished = true;

				yield break;
		}

		/// <summary>
		/// 獲得ユニットの画像を出す: the slot grows from nothing to full size over scaleTime, then its background fades
		/// in over fadeTime; the school effect (when there is one) shows for the fade and goes.
		/// </summary>
		private IEnumerator PopUpInstantiatedUnitImage (GameObject unitSlot, float scaleTime, Image bg, float fadeTime, Image effect)
		{
				Color bgColor = bg.color;
				bg.color = new Color (bgColor.r, bgColor.g, bgColor.b, 0f);
				for (float t = 0f; t < scaleTime; t += Time.deltaTime) {
						unitSlot.transform.localScale = Vector3.one * (t / scaleTime);
						yield return null;
				}
				unitSlot.transform.localScale = Vector3.one;

				if (effect != null) {
						effect.gameObject.SetActive (true);
				}
				for (float t = 0f; t < fadeTime; t += Time.deltaTime) {
						bg.color = new Color (bgColor.r, bgColor.g, bgColor.b, bgColor.a * (t / fadeTime));
						yield return null;
				}
				bg.color = bgColor;
				if (effect != null) {
						effect.gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// The OK taps only set flags; ShowResult reacts on its next frame.
		/// </summary>
		public void FirstOkButtonTapped ()
		{
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();
				firstStep = true;
		}

		public void SecondOkButtonTapped ()
		{
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();
				secondStep = true;
		}

		public void FriendRequestButtonTapped ()
		{
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();

				// Ignores repeat taps once a request has started.
				if (isRequest) {
						return;
				}

				isRequest = true;
				StartCoroutine (RequestFriend ());
		}

		public void HelperIconPress(int id) {
			Singleton<NLSoundManager>.Instance.SEButtonPlay();
			// Opens the detail panel for the stored helper's leader unit, provided the panel,
			// controller and helper data are all present.
			if(detailPanel != null && detailController != null && questHelperData != null) {
				detailPanel.SetActive(true);

				detailController.UpdateUnitCoreData(questHelperData.LeaderUnit);
			}
		}

		public void HideDetailPanel() {
			Singleton<NLSoundManager>.Instance.SEButtonPlay();
			if(detailPanel != null) {
				detailPanel.SetActive(false);
			}
		}

		private IEnumerator RequestFriend ()
		{
		// Without a player id or helper there is nothing to send, so a failure dialog is shown and
		// the second step ends, letting ShowResult finish.
		if(!Singleton<DataManager>.Instance.PlayerId.HasValue || questHelperData == null) {
			using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator ("\nフレンド申請できませんでした。\n", "OK"));
			}
			secondStep = true;
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

		var friendRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendRequest (Singleton<DataManager>.Instance.PlayerId.Value, questHelperData.PlayerID, 62f);
		yield return StartCoroutine (friendRequest);

		Singleton<UIModalManager>.Instance.StopLoading ();

				// The request coroutine's last yielded value is read as the response.
				var friendRequestResponse = friendRequest.Current as NLResponse<FriendRequestResponse>;
				if (friendRequestResponse.IsError) {
						using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
								yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (friendRequestResponse.ErrorCode, friendRequestResponse.ResponseErrorCode, "Request"));
						}
			// A fatal error is only recorded here; the caller reads FatalError after
			// ResultFinished.
			if(friendRequestResponse.IsFatalError) {
				// 強制エラー
				fatalError = true;
			}
						secondStep = true;
						yield break;
				}

		// On success a dialog names the helper, and setting secondStep ends the screen just as the
		// second OK tap would.
		using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
						yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator (string.Format("\n{0}に\nフレンド申請を行いました。\n", questHelperData.NickName), "OK"));
				}

				secondStep = true;
				yield break;
		}
}
