using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// データ引き継ぎウィンドウ
/// Opened from the title menu. The user id and the password issued by the transfer-password screen
/// are sent to transfer; on success the restored user id is saved through DataManager.SetUserEntry,
/// so the next start from the title logs in as that player. Closing raises OnWindowClosed and
/// destroys the window. One request at a time, tracked by requestCoroutine.
/// </summary>
public class TransferWindow : MonoBehaviour
{
	/// <summary>
	/// ウィンドウが閉じた時
	/// </summary>
	public event Action OnWindowClosed;

	/// <summary>
	/// ユーザーID入力 InputField
	/// </summary>
	[SerializeField]
	private InputField userIdInputField;

	/// <summary>
	/// パスワード入力 InputField
	/// </summary>
	[SerializeField]
	private InputField passwordInputField;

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

	/// <summary>
	/// 閉じるボタンの文字 Text
	/// </summary>
	[SerializeField]
	private Text closeButtonText;

	private Coroutine requestCoroutine = null;
	private bool isClosed;

	void Awake()
	{
		// The prefab's own texts are kept; empty ones get the default wording.
		SetDefaultText(guideText, "データ引き継ぎ\n\n引き継ぎ元で発行した\nユーザーIDとパスワードを\n入力してください。");
		SetDefaultText(okButtonText, "引き継ぐ");
		SetDefaultText(closeButtonText, "閉じる");
	}

	/// <summary>
	/// ユーザーID入力終了のイベントハンドラ (InputField.onEndEdit)
	/// </summary>
	/// <param name="text">入力された文字列</param>
	public void UserIdInputEnded(string text)
	{
		userIdInputField.text = text;
	}

	/// <summary>
	/// パスワード入力終了のイベントハンドラ (InputField.onEndEdit)
	/// </summary>
	/// <param name="text">入力された文字列</param>
	public void PasswordInputEnded(string text)
	{
		passwordInputField.text = text;
	}

	/// <summary>
	/// OKボタンのイベントハンドラ
	/// </summary>
	public void OkButtonTapped()
	{
		// Ignores taps while a request is running, preventing duplicate requests.
		if (isClosed || requestCoroutine != null)
		{
			return;
		}
		requestCoroutine = StartCoroutine(Transfer());
	}

	/// <summary>
	/// 閉じるボタンのイベントハンドラ
	/// </summary>
	public void CloseButtonTapped()
	{
		// A running request is finished first, so a restore is never cut off half way.
		if (requestCoroutine != null)
		{
			return;
		}
		Close();
	}

	private IEnumerator Transfer()
	{
		string userId = userIdInputField.text.Trim();
		string password = passwordInputField.text.Trim();
		userIdInputField.text = userId;
		passwordInputField.text = password;

		//入力チェックを行う
		if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nユーザーIDとパスワードを\n入力してください。\n", "OK"));
			}
			requestCoroutine = null;
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

		IEnumerator transferRequest = Singleton<HTTPConnection>.Instance.RetryRequestTransfer(userId, password, 62f);
		yield return StartCoroutine(transferRequest);

		Singleton<UIModalManager>.Instance.StopLoading();

		NLResponse<TransferResponse> transferResponse = transferRequest.Current as NLResponse<TransferResponse>;
		if (transferResponse.IsError)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(transferResponse.ErrorCode, transferResponse.ResponseErrorCode, "Transfer"));
			}
			// The window stays open, so the player can correct the input and try again.
			requestCoroutine = null;
			yield break;
		}

		//引き継いだユーザーIDを保存する
		Singleton<DataManager>.Instance.SetUserEntry(transferResponse.Data.UserId, transferResponse.Data.PlayerId);
		passwordInputField.text = string.Empty;

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
		{
			yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nデータの引き継ぎが完了しました。\nタイトル画面をタップして\nゲームを開始してください。\n", "OK"));
		}
		requestCoroutine = null;
		Close();
	}

	private void Close()
	{
		if (isClosed)
		{
			return;
		}
		isClosed = true;
		if (OnWindowClosed != null)
		{
			OnWindowClosed();
		}
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	private static void SetDefaultText(Text text, string value)
	{
		if (text != null && string.IsNullOrEmpty(text.text))
		{
			text.text = value;
		}
	}
}
