using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 利用規約ウィンドウ
/// Shown to a player without a user entry before sign-up. GameStarter polls IsDone and reads
/// UserTermsCompleted (true only after "agree"), then disposes the window.
/// </summary>
public class UserTermsWindow : MonoBehaviour, IDisposable
{
	/// <summary>
	/// 規約本文 (シーンデータに無い時の表示)
	/// </summary>
	private const string DefaultTermsText =
		"利用規約\n\n" +
		"本アプリをご利用いただく前に、利用規約をお読みください。\n" +
		"本アプリのデータはサーバーに保存されます。\n" +
		"機種変更の際は「引き継ぎ」でデータを移行してください。\n\n" +
		"同意いただける場合は「同意する」を押してください。";

	/// <summary>
	/// 規約本文 Text
	/// </summary>
	[SerializeField]
	private Text termsText;

	/// <summary>
	/// 同意するボタンの文字 Text
	/// </summary>
	[SerializeField]
	private Text agreeButtonText;

	/// <summary>
	/// 同意しないボタンの文字 Text
	/// </summary>
	[SerializeField]
	private Text disagreeButtonText;

	private bool isDone;
	private bool userTermsCompleted;

	/// <summary>
	/// 選択が終わったか
	/// </summary>
	public bool IsDone
	{
		get { return isDone; }
	}

	/// <summary>
	/// 規約に同意したか
	/// </summary>
	public bool UserTermsCompleted
	{
		get { return userTermsCompleted; }
	}

	void Awake()
	{
		// The prefab's own texts are kept; empty ones get the default wording.
		SetDefaultText(termsText, DefaultTermsText);
		SetDefaultText(agreeButtonText, "同意する");
		SetDefaultText(disagreeButtonText, "同意しない");
	}

	/// <summary>
	/// 同意するボタンのイベントハンドラ
	/// </summary>
	public void AgreeButtonTapped()
	{
		if (isDone)
		{
			return;
		}
		userTermsCompleted = true;
		isDone = true;
	}

	/// <summary>
	/// 同意しないボタンのイベントハンドラ
	/// </summary>
	public void DisagreeButtonTapped()
	{
		if (isDone)
		{
			return;
		}
		userTermsCompleted = false;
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
