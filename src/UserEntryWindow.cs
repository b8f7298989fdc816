using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ユーザー登録ウィンドウ
/// The nickname is checked as the name-change screen checks it (NG words masked, empty and special
/// characters refused) plus a length limit, then sent to user_entry. On success the new user id is
/// saved through DataManager.SetUserEntry. GameStarter polls IsDone and reads UserEntryCompleted,
/// then disposes the window. One request at a time, tracked by requestCoroutine.
/// </summary>
public class UserEntryWindow : MonoBehaviour, IDisposable
{
	/// <summary>
	/// ニックネームの最大文字数
	/// </summary>
	private const int NickNameMaxLength = 10;

	/// <summary>
	/// ニックネーム入力 InputField
	/// </summary>
	[SerializeField]
	private InputField nameInputField;

	/// <summary>
	/// 案内 Text
	/// </summary>
	[SerializeField]
	private Text guideText;

	/// <summary>
	/// OKボタンの文字 Text
	/// </summary>
	[SerializeField]
	private Text okButtonText;

	private bool isDone;
	private bool userEntryCompleted;
	private Coroutine requestCoroutine = null;

	/// <summary>
	/// 登録が終わったか (キャンセルを含む)
	/// </summary>
	public bool IsDone
	{
		get { return isDone; }
	}

	/// <summary>
	/// 登録が完了したか
	/// </summary>
	public bool UserEntryCompleted
	{
		get { return userEntryCompleted; }
	}

	void Awake()
	{
		// The prefab's own texts are kept; empty ones get the default wording.
		if (string.IsNullOrEmpty(guideText.text))
		{
			guideText.text = string.Format("ニックネームを入力してください。\n({0}文字以内)", NickNameMaxLength);
		}
		if (string.IsNullOrEmpty(okButtonText.text))
		{
			okButtonText.text = "OK";
		}
	}

	/// <summary>
	/// ニックネーム入力終了のイベントハンドラ (InputField.onEndEdit)
	/// </summary>
	/// <param name="text">入力された文字列</param>
	public void NameInputEnded(string text)
	{
		nameInputField.text = text;
	}

	/// <summary>
	/// OKボタンのイベントハンドラ
	/// </summary>
	public void OkButtonTapped()
	{
		// Ignores taps while a check or request is running, preventing duplicate sign-ups.
		if (isDone || requestCoroutine != null)
		{
			return;
		}
		requestCoroutine = StartCoroutine(UserEntry());
	}

	/// <summary>
	/// キャンセルボタンのイベントハンドラ (タイトルへ戻る)
	/// </summary>
	public void CancelButtonTapped()
	{
		if (isDone || requestCoroutine != null)
		{
			return;
		}
		userEntryCompleted = false;
		isDone = true;
	}

	/// <summary>
	/// ウィンドウを閉じて破棄する
	/// </summary>
	public void Dispose()
	{
		if (this == null)
		{
			return;
		}
		if (requestCoroutine != null)
		{
			StopCoroutine(requestCoroutine);
			requestCoroutine = null;
		}
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	private IEnumerator UserEntry()
	{
		// The cleaned name is written back so the field shows exactly what will be sent.
		string nickName = nameInputField.text.Trim();
		nickName = Utility.ReplaceIllegalCharacters(nickName);
		nameInputField.text = nickName;

		//名前の入力チェックを行う
		string errorMessage = CheckNickName(nickName);
		if (errorMessage != null)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(errorMessage, "OK"));
			}
			requestCoroutine = null;
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

		IEnumerator userEntryRequest = Singleton<HTTPConnection>.Instance.RetryRequestUserEntry(nickName, 62f);
		yield return StartCoroutine(userEntryRequest);

		Singleton<UIModalManager>.Instance.StopLoading();

		NLResponse<UserEntryResponse> userEntryResponse = userEntryRequest.Current as NLResponse<UserEntryResponse>;
		if (userEntryResponse.IsError)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(userEntryResponse.ErrorCode, userEntryResponse.ResponseErrorCode, "UserEntry"));
			}
			// The window stays open, so the player can try again.
			requestCoroutine = null;
			yield break;
		}

		//ユーザーIDを保存する
		Singleton<DataManager>.Instance.SetUserEntry(userEntryResponse.Data.UserId, userEntryResponse.Data.PlayerId);

		userEntryCompleted = true;
		isDone = true;
		requestCoroutine = null;
	}

	/// <summary>
	/// ニックネームのチェック
	/// </summary>
	/// <returns>エラーメッセージ (問題無ければnull)</returns>
	private static string CheckNickName(string nickName)
	{
		if (string.IsNullOrEmpty(nickName))
		{
			return "\n名前が入力されていません。\n";
		}
		foreach (char c in nickName)
		{
			// Surrogate pairs (emoji and the like) and control characters are refused.
			if (char.IsSurrogate(c) || char.IsControl(c))
			{
				return "\n特殊文字は使用できません。\n";
			}
		}
		if (nickName.Length > NickNameMaxLength)
		{
			return string.Format("\n名前は{0}文字以内で\n入力してください。\n", NickNameMaxLength);
		}
		return null;
	}
}
