/*
 * Shows one player's profile and leader unit, and offers the friend actions that fit how the
 * screen was opened: remove, approve or reject, withdraw a request, or send one. ContentActive
 * clears every widget through SetEmpty, then stores the FriendInfoArgument and fills the panel in
 * SetUI, while ContentDeactive drops the argument. The two buttons dispatch on InfoType to
 * coroutines. Each coroutine checks for a logged-in player id, runs the matching HTTPConnection
 * retry request behind a loading overlay, handles API errors, updates DataManager's friend lists,
 * shows a result window and returns to the previous content. The isProcess flag blocks further
 * taps while an action is underway.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FriendInfoContent : NLContents
{
	[SerializeField] private SlammerIconController leaderUnitIcon;

	[SerializeField] private GameObject infoPanel;
	[SerializeField] private RectTransform firstButton;
	[SerializeField] private RectTransform secondButton;
	[SerializeField] private Text firstButtonText;
	[SerializeField] private Text secondButtonText;

	[SerializeField] private Text nickNameText;
	[SerializeField] private Text playerRankText;
	[SerializeField] private Text nameText;
	[SerializeField] private Text typeText;
	[SerializeField] private Image typeImage;
	[SerializeField] private Text hpText;
	[SerializeField] private Text attackText;
	[SerializeField] private Text healText;
	[SerializeField] private Text hpAddText;
	[SerializeField] private Text attackAddText;
	[SerializeField] private Text healAddText;
	[SerializeField] private Text ambitionText;
	[SerializeField] private Text skillNameText;
	[SerializeField] private Text skillTurnText;
	[SerializeField] private Text skillDetailText;
	[SerializeField] private Slider hpSlider;
	[SerializeField] private Slider attackSlider;
	[SerializeField] private Slider healSlider;

	/// <summary>
	/// Set only by ContentActive from a FriendInfoArgument; SetUI and every action read it, and
	/// while it is null the buttons and ShowDetail do nothing.
	/// </summary>
	private FriendInfoArgument friendInfoArgument = null;
	/// <summary>
	/// Busy flag against double taps: the button handlers set it before starting work, and only
	/// SetEmpty and cancelling the delete dialog clear it.
	/// </summary>
	private bool isProcess = false;

	public override void ContentActive (ContentsArgument arg = null)
	{
		base.ContentActive (arg);
		// Clearing first means an argument of another type, or none, leaves a hidden, blank panel
		// instead of the previous player's data; it must come before the assignment because
		// SetEmpty also nulls friendInfoArgument.
		SetEmpty ();
		if (arg is FriendInfoArgument) {
			friendInfoArgument = (FriendInfoArgument)arg;
			SetUI ();
		}
	}

	public override void ContentDeactive (ContentTypes nextContent)
	{
		// With the argument gone, any later button tap or icon handler returns early.
		friendInfoArgument = null;
		base.ContentDeactive (nextContent);
	}

	public override void ContentCooperation (ContentsArgument arg = null)
	{
		base.ContentCooperation (arg);
	}

	/// <summary>
	/// Hands nothing back to the content that opened this one.
	/// </summary>
	public override ContentsArgument ReturnContentsArgument ()
	{
		return null;
	}

	/// <summary>
	/// Blanks every text, icon and slider and hides the panel and both buttons; it also resets
	/// friendInfoArgument and isProcess, but not any text colours.
	/// </summary>
	protected void SetEmpty ()
	{
		friendInfoArgument = null;
		isProcess = false;
		infoPanel.SetActive (false);
		leaderUnitIcon.SetEmpty ();
		nickNameText.text = string.Empty;
		playerRankText.text = string.Empty;
		nameText.text = string.Empty;
		typeText.text = string.Empty;
		typeImage.sprite = null;
		hpText.text = string.Empty;
		attackText.text = string.Empty;
		healText.text = string.Empty;
		hpAddText.text = string.Empty;
		attackAddText.text = string.Empty;
		healAddText.text = string.Empty;
		ambitionText.text = string.Empty;
		skillNameText.text = string.Empty;
		skillTurnText.text = string.Empty;
		skillDetailText.text = string.Empty;
		hpSlider.value = 0;
		attackSlider.value = 0;
		healSlider.value = 0;
		firstButtonText.text = string.Empty;
		secondButtonText.text = string.Empty;
		firstButton.gameObject.SetActive (false);
		secondButton.gameObject.SetActive (false);
	}

	protected void SetUI ()
	{
		if (friendInfoArgument != null) {
			infoPanel.SetActive (true);
			nickNameText.text = friendInfoArgument.NickName;
			playerRankText.text = friendInfoArgument.PlayerLevel.ToString ();
			// Button layout per InfoType: the single-button cases put the first button at x 0,
			// while Permit moves it to x 250 and also shows the second button for rejecting. Any
			// other InfoType leaves both buttons hidden, as ContentActive's SetEmpty left them.
			switch (friendInfoArgument.InfoType) {
			case FriendInfoTypes.Delete:
				firstButtonText.text = "フレンド削除";
				firstButton.SetAnchoredPositionX (0f);
				firstButton.gameObject.SetActive (true);
				secondButton.gameObject.SetActive (false);
				break;
			case FriendInfoTypes.Permit:
				firstButtonText.text = "承認する";
				secondButtonText.text = "拒否する";
				firstButton.SetAnchoredPositionX (250f);
				firstButton.gameObject.SetActive (true);
				secondButton.gameObject.SetActive (true);
				break;
			case FriendInfoTypes.Cancel:
				firstButtonText.text = "申請取消";
				firstButton.SetAnchoredPositionX (0f);
				firstButton.gameObject.SetActive (true);
				secondButton.gameObject.SetActive (false);
				break;
			case FriendInfoTypes.Request:
				firstButtonText.text = "フレンド申請";
				firstButton.SetAnchoredPositionX (0f);
				firstButton.gameObject.SetActive (true);
				secondButton.gameObject.SetActive (false);
				break;
			}
			// Without a leader unit only nickname, rank and buttons are filled; the icon, stats,
			// skill and sliders keep their blank values.
			if (friendInfoArgument.LeaderUnit != null) {
				leaderUnitIcon.SetupIconFriendData (friendInfoArgument.PlayerId, friendInfoArgument.LeaderUnit, IconTextTypes.Level);
				hpText.text = friendInfoArgument.LeaderUnit.Hp.ToString ();
				attackText.text = friendInfoArgument.LeaderUnit.Attack.ToString ();
				healText.text = friendInfoArgument.LeaderUnit.Heal.ToString ();
				// Bonuses show only when positive: HpAdd 5 gives "+5", while 0 or a negative value
				// leaves the text empty.
				if (friendInfoArgument.LeaderUnit.HpAdd > 0) {
					hpAddText.text = string.Format ("+{0}", friendInfoArgument.LeaderUnit.HpAdd);
				} else {
					hpAddText.text = string.Empty;
				}
				if (friendInfoArgument.LeaderUnit.AttackAdd > 0) {
					attackAddText.text = string.Format ("+{0}", friendInfoArgument.LeaderUnit.AttackAdd);
				} else {
					attackAddText.text = string.Empty;
				}
				if (friendInfoArgument.LeaderUnit.HealAdd > 0) {
					healAddText.text = string.Format ("+{0}", friendInfoArgument.LeaderUnit.HealAdd);
				} else {
					healAddText.text = string.Empty;
				}
				ambitionText.text = friendInfoArgument.LeaderUnit.Ambition.ToString ();
				// Ambition of 99 or more is drawn red, lower values white; both branches assign a
				// colour because SetEmpty never resets it.
				if (friendInfoArgument.LeaderUnit.Ambition >= 99) {
					ambitionText.color = Color.red;
				} else {
					ambitionText.color = Color.white;
				}
				// Names, type icon, skill texts and bonus-limit colours all come from
				// UnitCharacter; when it is null they stay blank and the bonus texts keep their
				// earlier colour.
				if (friendInfoArgument.LeaderUnit.UnitCharacter != null) {
					nameText.text = friendInfoArgument.LeaderUnit.UnitCharacter.CharacterParam.name;
					typeText.text = friendInfoArgument.LeaderUnit.UnitCharacter.TypeParam.name;
					typeImage.sprite = Singleton<NLResourceManager>.Instance.GetUnitTypeIconImage (friendInfoArgument.LeaderUnit.UnitCharacter.TypeParam.type_id);
					skillNameText.text = friendInfoArgument.LeaderUnit.UnitCharacter.SkillParam.name;
					skillDetailText.text = friendInfoArgument.LeaderUnit.UnitCharacter.SkillParam.description;
					skillTurnText.text = friendInfoArgument.LeaderUnit.UnitCharacter.SkillParam.turn.ToString ();
					// A bonus at or above its unit's limit turns red, below it yellow; for example
					// HpAdd 20 with hp_add_limit 20 is red, 19 is yellow.
					if (friendInfoArgument.LeaderUnit.HpAdd >= friendInfoArgument.LeaderUnit.UnitCharacter.UnitParam.hp_add_limit) {
						hpAddText.color = Color.red;
					} else {
						hpAddText.color = Color.yellow;
					}
					if (friendInfoArgument.LeaderUnit.AttackAdd >= friendInfoArgument.LeaderUnit.UnitCharacter.UnitParam.atk_add_limit) {
						attackAddText.color = Color.red;
					} else {
						attackAddText.color = Color.yellow;
					}
					if (friendInfoArgument.LeaderUnit.HealAdd >= friendInfoArgument.LeaderUnit.UnitCharacter.UnitParam.heal_add_limit) {
						healAddText.color = Color.red;
					} else {
						healAddText.color = Color.yellow;
					}
				}
				// Totals are scaled against 10000 and capped at 1, so a TotalHp of 2500 fills a
				// quarter of the bar and 15000 fills it completely.
				hpSlider.value = Mathf.Min (friendInfoArgument.LeaderUnit.TotalHp / 10000f, 1f);
				attackSlider.value = Mathf.Min (friendInfoArgument.LeaderUnit.TotalAttack / 10000f, 1f);
				healSlider.value = Mathf.Min (friendInfoArgument.LeaderUnit.TotalHeal / 10000f, 1f);
			}
		} else {
			SetEmpty ();
		}
	}

	/// <summary>
	/// Plays the button sound, then opens the same detail view as a long press.
	/// </summary>
	public void IconTapped (int playerId)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay ();
		ShowDetail (playerId);
	}

	public void LongPressIcon (int playerId)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay ();
		ShowDetail (playerId);
	}

	/// <summary>
	/// Opens the SlammerDetail modal with the stored FriendInfoArgument itself; nothing opens while
	/// no argument is stored.
	/// </summary>
	protected void ShowDetail (int playerId)
	{
		if (friendInfoArgument == null) {
			return;
		}
		Singleton<ContentsManager>.Instance.ShowModalContents (ContentTypes.SlammerDetail, friendInfoArgument);
	}

	/// <summary>
	/// isProcess is set before dispatch, so repeated taps during a dialog or request are ignored.
	/// The coroutines do not clear it on success; only their error paths (through SetEmpty) and the
	/// delete-cancel callback do.
	/// </summary>
	public void FirstButtonTapped ()
	{
		if (friendInfoArgument == null) {
			return;
		}
		if (isProcess) {
			return;
		}

		isProcess = true;
		Singleton<NLSoundManager>.Instance.SEButtonPlay ();

		switch (friendInfoArgument.InfoType) {
		case FriendInfoTypes.Delete:
			// Delete asks for confirmation first: ReleaseFriendTapped starts the request, and
			// ReleaseFriendCancelTapped clears isProcess so the button works again.
			NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow ();
			window.ShowDoubleButtonWindow (string.Format ("\n{0}を\nフレンドから削除しますか？", friendInfoArgument.NickName), "削除", "キャンセル", ReleaseFriendTapped, ReleaseFriendCancelTapped);
			break;
		case FriendInfoTypes.Permit:
			StartCoroutine (PermitFriend ());
			break;
		case FriendInfoTypes.Cancel:
			StartCoroutine (CancelFriend ());
			break;
		case FriendInfoTypes.Request:
			StartCoroutine (RequestFriend ());
			break;
		}
	}

	public void SecondButtonTapped ()
	{
		if (friendInfoArgument == null) {
			return;
		}

		// Only Permit shows the second button, so for other info types this tap is ignored.
		if (friendInfoArgument.InfoType == FriendInfoTypes.Permit) {
			if (isProcess) {
				return;
			}

			isProcess = true;
			Singleton<NLSoundManager>.Instance.SEButtonPlay ();
			StartCoroutine (RejectFriend ());
		}
	}

	protected void ReleaseFriendTapped ()
	{
		StartCoroutine (ReleaseFriend ());
	}

	protected void ReleaseFriendCancelTapped ()
	{
		isProcess = false;
	}

	/// <summary>
	/// Removes the friend on the server, then from DataManager's friend list.
	/// </summary>
	private IEnumerator ReleaseFriend ()
	{
		// Without a local player id no request is sent; after the player closes the window, the
		// Title scene loads.
		if (Singleton<DataManager>.Instance.PlayerId == null) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
			yield break;
		}

		// The overlay covers the whole retrying request and is removed before the response is
		// read.
		Singleton<UIModalManager>.Instance.StartLoadingAlpha (0.2f);
		IEnumerator releaseRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendRelease (Singleton<DataManager>.Instance.PlayerId.Value, friendInfoArgument.PlayerId);
		yield return StartCoroutine (releaseRequest);
		Singleton<UIModalManager>.Instance.StopLoading ();
		// Current holds the request coroutine's last yielded value, which is the typed response
		// once StartCoroutine has finished.
		NLResponse<FriendReleaseResponse> friendReleaseResponse = releaseRequest.Current as NLResponse<FriendReleaseResponse>;
		if (friendReleaseResponse.IsError) {
			// An InvalidUser error skips the error window but still goes through the fatal and
			// data-update checks below.
			if (friendReleaseResponse.ResponseErrorCode != APIErrorCode.InvalidUser) {
				using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
					yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (friendReleaseResponse.ErrorCode, friendReleaseResponse.ResponseErrorCode, "Release"));
				}
			}
			// Error order: fatal errors go to Title; data-update errors run GameManager's
			// recovery, which may also demand Title. Anything else clears the panel and returns to
			// the previous content.
			if (friendReleaseResponse.IsFatalError) {
				StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
				yield break;
			} else if (HTTPConnection.IsDataUpdateError (friendReleaseResponse.ResponseErrorCode)) {
				IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError (friendReleaseResponse.ResponseErrorCode);
				yield return StartCoroutine (recoveryApiRequest);
				RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
				if (raeResponse.ChangeTitleScene) {
					StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
					yield break;
				}
			}
			SetEmpty ();
			Singleton<ContentsManager>.Instance.ReturnContents ();
			yield break;
		}

		// Local data changes only after the server reports success, so a failed request leaves
		// DataManager unchanged.
		Singleton<DataManager>.Instance.DeleteFriend (friendInfoArgument.PlayerId);

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
			yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator (string.Format ("\n{0}を\nフレンドから削除しました。\n", friendInfoArgument.NickName), "OK"));
		}
		Singleton<ContentsManager>.Instance.ReturnContents ();
	}

	/// <summary>
	/// Sends a friend request; on success the stored Friend is added to DataManager's requests.
	/// Unlike ReleaseFriend, every error code shows the error window.
	/// </summary>
	private IEnumerator RequestFriend ()
	{
		if (Singleton<DataManager>.Instance.PlayerId == null) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha (0.2f);
		IEnumerator friendRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendRequest (Singleton<DataManager>.Instance.PlayerId.Value, friendInfoArgument.PlayerId);
		yield return StartCoroutine (friendRequest);
		Singleton<UIModalManager>.Instance.StopLoading ();
		NLResponse<FriendRequestResponse> friendRequestResponse = friendRequest.Current as NLResponse<FriendRequestResponse>;
		if (friendRequestResponse.IsError) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (friendRequestResponse.ErrorCode, friendRequestResponse.ResponseErrorCode, "Request"));
			}
			if (friendRequestResponse.IsFatalError) {
				StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
				yield break;
			} else if (HTTPConnection.IsDataUpdateError (friendRequestResponse.ResponseErrorCode)) {
				IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError (friendRequestResponse.ResponseErrorCode);
				yield return StartCoroutine (recoveryApiRequest);
				RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
				if (raeResponse.ChangeTitleScene) {
					StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
					yield break;
				}
			}
			SetEmpty ();
			Singleton<ContentsManager>.Instance.ReturnContents ();
			yield break;
		}

		Singleton<DataManager>.Instance.AddRequestFriend (friendInfoArgument.Friend);

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
			yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator (string.Format ("\n{0}に\nフレンド申請を行いました。\n", friendInfoArgument.NickName), "OK"));
		}
		Singleton<ContentsManager>.Instance.ReturnContents ();
	}

	/// <summary>
	/// Withdraws a sent friend request, then removes it from DataManager by player id.
	/// </summary>
	private IEnumerator CancelFriend ()
	{
		if (Singleton<DataManager>.Instance.PlayerId == null) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha (0.2f);
		IEnumerator cancelRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendCancel (Singleton<DataManager>.Instance.PlayerId.Value, friendInfoArgument.PlayerId);
		yield return StartCoroutine (cancelRequest);
		Singleton<UIModalManager>.Instance.StopLoading ();
		NLResponse<FriendCancelResponse> friendCancelResponse = cancelRequest.Current as NLResponse<FriendCancelResponse>;
		// A RejectFriend error is handled like success: the pending request is removed locally and
		// the confirmation window appears.
		if (friendCancelResponse.IsError && friendCancelResponse.ResponseErrorCode != APIErrorCode.RejectFriend) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (friendCancelResponse.ErrorCode, friendCancelResponse.ResponseErrorCode, "Cancel"));
			}
			if (friendCancelResponse.IsFatalError) {
				StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
				yield break;
			} else if (HTTPConnection.IsDataUpdateError (friendCancelResponse.ResponseErrorCode)) {
				IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError (friendCancelResponse.ResponseErrorCode);
				yield return StartCoroutine (recoveryApiRequest);
				RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
				if (raeResponse.ChangeTitleScene) {
					StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
					yield break;
				}
			}
			SetEmpty ();
			Singleton<ContentsManager>.Instance.ReturnContents ();
			yield break;
		}

		Singleton<DataManager>.Instance.DeleteRequestFriend (friendInfoArgument.PlayerId);

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
			yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator (string.Format ("\n{0}への\nフレンド申請を取り消しました。\n", friendInfoArgument.NickName), "OK"));
		}
		Singleton<ContentsManager>.Instance.ReturnContents ();
	}

	/// <summary>
	/// Accepts an incoming request; the new friend entry is built from the response's FriendInfo,
	/// not from the stored argument.
	/// </summary>
	private IEnumerator PermitFriend ()
	{
		if (Singleton<DataManager>.Instance.PlayerId == null) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha (0.2f);
		IEnumerator permitRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendPermitOK (Singleton<DataManager>.Instance.PlayerId.Value, friendInfoArgument.PlayerId);
		yield return StartCoroutine (permitRequest);
		Singleton<UIModalManager>.Instance.StopLoading ();
		NLResponse<FriendPermitResponse> friendPermitResponse = permitRequest.Current as NLResponse<FriendPermitResponse>;
		if (friendPermitResponse.IsError) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (friendPermitResponse.ErrorCode, friendPermitResponse.ResponseErrorCode, "Permit"));
			}
			if (friendPermitResponse.IsFatalError) {
				StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
				yield break;
			} else if (HTTPConnection.IsDataUpdateError (friendPermitResponse.ResponseErrorCode)) {
				IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError (friendPermitResponse.ResponseErrorCode);
				yield return StartCoroutine (recoveryApiRequest);
				RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
				if (raeResponse.ChangeTitleScene) {
					StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
					yield break;
				}
			}
			SetEmpty ();
			Singleton<ContentsManager>.Instance.ReturnContents ();
			yield break;
		}

		UnitCharacterData characterData = null;
		// Each link down to LeaderUnit is null-checked, and its unit id must resolve to local
		// character data; otherwise characterData stays null.
		if (friendPermitResponse.Data != null && friendPermitResponse.Data.FriendInfo != null && friendPermitResponse.Data.FriendInfo.LeaderUnit != null) {
			characterData = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId (friendPermitResponse.Data.FriendInfo.LeaderUnit.UnitID);
		}
		// Without character data nothing is recorded locally: a failure window appears and the
		// panel is cleared, but this content does not return to the previous one.
		if (characterData == null) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n承認ができませんでした。\n", "OK"));
			}
			SetEmpty ();
			yield break;
		}

		// The player moves from the pending list to the friend list: removed by id, then added as
		// a copy built with the resolved character data.
		Singleton<DataManager>.Instance.DeleteConfirmFriend (friendInfoArgument.PlayerId);
		FriendData friend = friendPermitResponse.Data.FriendInfo.FriendDataCopy (characterData);
		Singleton<DataManager>.Instance.AddFriend (friend);

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
			yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator (string.Format ("\n{0}と\nフレンドになりました。", friend.NickName), "OK"));
		}
		Singleton<ContentsManager>.Instance.ReturnContents ();
	}

	/// <summary>
	/// Declines an incoming request through the PermitNG call, which returns the same response type
	/// as accepting; success only removes the pending entry.
	/// </summary>
	private IEnumerator RejectFriend ()
	{
		if (Singleton<DataManager>.Instance.PlayerId == null) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha (0.2f);
		IEnumerator permitRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendPermitNG (Singleton<DataManager>.Instance.PlayerId.Value, friendInfoArgument.PlayerId);
		yield return StartCoroutine (permitRequest);
		Singleton<UIModalManager>.Instance.StopLoading ();
		NLResponse<FriendPermitResponse> friendPermitResponse = permitRequest.Current as NLResponse<FriendPermitResponse>;
		if (friendPermitResponse.IsError) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (friendPermitResponse.ErrorCode, friendPermitResponse.ResponseErrorCode, "Reject"));
			}
			if (friendPermitResponse.IsFatalError) {
				StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
				yield break;
			} else if (HTTPConnection.IsDataUpdateError (friendPermitResponse.ResponseErrorCode)) {
				IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError (friendPermitResponse.ResponseErrorCode);
				yield return StartCoroutine (recoveryApiRequest);
				RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
				if (raeResponse.ChangeTitleScene) {
					StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
					yield break;
				}
			}
			SetEmpty ();
			Singleton<ContentsManager>.Instance.ReturnContents ();
			yield break;
		}

		Singleton<DataManager>.Instance.DeleteConfirmFriend (friendInfoArgument.PlayerId);

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
			yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator (string.Format ("\n{0}の\nフレンド申請を拒否しました。", friendInfoArgument.NickName), "OK"));
		}
		Singleton<ContentsManager>.Instance.ReturnContents ();
	}
}
