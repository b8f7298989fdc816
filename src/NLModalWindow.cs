using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダイアログ
/// One message with one button (SingleButtonTapped) or two (LeftButtonTapped / RightButtonTapped).
/// Made by UIModalManager.CreateModalWindow. The forms that take callbacks close and destroy the
/// window after the tap, then call the tapped button's callback (null is allowed). The enumerator
/// forms end when a button is tapped; the window closes on the tap and Dispose destroys it.
/// </summary>
public class NLModalWindow : MonoBehaviour, IDisposable
{
	private enum WindowTypes
	{
		None,
		SingleButton,
		DoubleButton,
	}

	/// <summary>
	/// メッセージ Text
	/// </summary>
	[SerializeField]
	private Text messageText;

	/// <summary>
	/// ボタン1つの時のボタン
	/// </summary>
	[SerializeField]
	private GameObject singleButton;
	[SerializeField]
	private Text singleButtonText;

	/// <summary>
	/// ボタン2つの時の左ボタン
	/// </summary>
	[SerializeField]
	private GameObject leftButton;
	[SerializeField]
	private Text leftButtonText;

	/// <summary>
	/// ボタン2つの時の右ボタン
	/// </summary>
	[SerializeField]
	private GameObject rightButton;
	[SerializeField]
	private Text rightButtonText;

	private WindowTypes windowType = WindowTypes.None;
	/// <summary>
	/// True from Show until a button is tapped or the window is disposed.
	/// </summary>
	private bool isOpen;
	/// <summary>
	/// The callback forms destroy the window on the tap; the enumerator forms leave that to Dispose.
	/// </summary>
	private bool closeOnTap;
	private Action onSingle;
	private Action onLeft;
	private Action onRight;

	/// <summary>
	/// 表示中か (UIModalManager.IsModalWindow)
	/// </summary>
	internal bool IsOpen
	{
		get { return isOpen; }
	}

	/// <summary>
	/// ボタン1つのダイアログを表示し、タップされるまで待つ
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="button">ボタンの文字</param>
	public IEnumerator ShowSingleButtonWindowEnumerator(string message, string button)
	{
		// Shown at once, so the dialog is up even before the caller's coroutine first runs it.
		Open(WindowTypes.SingleButton, message, button, null, null, false);
		return WaitTap();
	}

	/// <summary>
	/// 通信エラーのダイアログを表示し、タップされるまで待つ
	/// </summary>
	/// <param name="errorCode">HTTPエラー</param>
	/// <param name="responseErrorCode">APIエラー</param>
	/// <param name="tag">どの通信か (ログ用)</param>
	public IEnumerator ShowApiErrorWindowEnumerator(NLHTTPError errorCode, APIErrorCode responseErrorCode, string tag)
	{
		NLDebug.APILog(string.Format("Error:{0} http:{1} api:{2}", tag, errorCode, responseErrorCode));

		string message = Utility.GetErrorMessage(errorCode, responseErrorCode);
		if (string.IsNullOrEmpty(message))
		{
			// An NG reply without an error code still gets a message the player can read.
			message = "\nエラーが発生しました。\n";
		}
		return ShowSingleButtonWindowEnumerator(message, "OK");
	}

	/// <summary>
	/// ボタン1つのダイアログを表示する
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="button">ボタンの文字</param>
	/// <param name="onTap">タップ時の処理 (null可)</param>
	public void ShowSingleButtonWindow(string message, string button, Action onTap)
	{
		Open(WindowTypes.SingleButton, message, button, null, null, true);
		onSingle = onTap;
	}

	/// <summary>
	/// ボタン2つのダイアログを表示する
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="left">左ボタンの文字</param>
	/// <param name="right">右ボタンの文字</param>
	/// <param name="onLeftTap">左ボタンタップ時の処理 (null可)</param>
	/// <param name="onRightTap">右ボタンタップ時の処理 (null可)</param>
	public void ShowDoubleButtonWindow(string message, string left, string right, Action onLeftTap, Action onRightTap)
	{
		Open(WindowTypes.DoubleButton, message, null, left, right, true);
		onLeft = onLeftTap;
		onRight = onRightTap;
	}

	/// <summary>
	/// ボタン1つの時のボタンのイベントハンドラ
	/// </summary>
	public void SingleButtonTapped()
	{
		if (isOpen == false || windowType != WindowTypes.SingleButton)
		{
			return;
		}
		Tapped(onSingle);
	}

	/// <summary>
	/// 左ボタンのイベントハンドラ
	/// </summary>
	public void LeftButtonTapped()
	{
		if (isOpen == false || windowType != WindowTypes.DoubleButton)
		{
			return;
		}
		Tapped(onLeft);
	}

	/// <summary>
	/// 右ボタンのイベントハンドラ
	/// </summary>
	public void RightButtonTapped()
	{
		if (isOpen == false || windowType != WindowTypes.DoubleButton)
		{
			return;
		}
		Tapped(onRight);
	}

	/// <summary>
	/// ウィンドウを閉じて破棄する
	/// </summary>
	public void Dispose()
	{
		Close();
		if (this != null)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		isOpen = false;
		onSingle = null;
		onLeft = null;
		onRight = null;
	}

	private void Open(WindowTypes type, string message, string single, string left, string right, bool destroyOnTap)
	{
		windowType = type;
		closeOnTap = destroyOnTap;
		onSingle = null;
		onLeft = null;
		onRight = null;

		messageText.text = message;
		SetButton(singleButton, singleButtonText, type == WindowTypes.SingleButton, single);
		SetButton(leftButton, leftButtonText, type == WindowTypes.DoubleButton, left);
		SetButton(rightButton, rightButtonText, type == WindowTypes.DoubleButton, right);

		isOpen = true;
		gameObject.SetActive(true);
	}

	private static void SetButton(GameObject button, Text label, bool active, string text)
	{
		label.text = active ? text : string.Empty;
		button.SetActive(active);
		// The label is hidden with its button, wherever it sits in the hierarchy.
		label.gameObject.SetActive(active);
	}

	private void Tapped(Action callback)
	{
		Close();
		if (closeOnTap)
		{
			Destroy(gameObject);
		}
		// Called after the window has closed, so a callback may open the next dialog at once.
		if (callback != null)
		{
			callback();
		}
	}

	private void Close()
	{
		if (this == null)
		{
			return;
		}
		isOpen = false;
		gameObject.SetActive(false);
	}

	private IEnumerator WaitTap()
	{
		while (isOpen)
		{
			yield return null;
		}
	}
}
