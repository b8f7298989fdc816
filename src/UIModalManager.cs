using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// モーダル管理
/// The layer above every scene: dialogs (NLModalWindow, one instance of the window prefab each),
/// the loading layer that blocks the screen while a request runs, and the information (notice) view.
/// It lives on through scene loads, so a dialog or the loading layer opened before a scene change
/// stays until it is answered or stopped.
/// </summary>
public class UIModalManager : Singleton<UIModalManager>
{
	/// <summary>
	/// StartLoadingAlpha の省略時の背景の濃さ (通信中の薄い幕)
	/// </summary>
	private const float DefaultLoadingAlpha = 0.2f;

	/// <summary>
	/// StartLoading の背景の濃さ (画面を覆うローディング)
	/// </summary>
	private const float FullLoadingAlpha = 1.0f;

	/// <summary>
	/// お知らせのページ (接続先の下、WebViewの代わりに本文を表示する)
	/// </summary>
	private const string InformationPath = "information";

	/// <summary>
	/// モーダルウィンドウ生成用 GameObject
	/// </summary>
	[SerializeField]
	private GameObject modalWindowPrefab;

	/// <summary>
	/// ローディング表示 GameObject (入力を遮る幕)
	/// </summary>
	[SerializeField]
	private GameObject loadingLayer;

	/// <summary>
	/// お知らせ表示 GameObject
	/// </summary>
	[SerializeField]
	private GameObject informationView;

	/// <summary>
	/// お知らせ本文 Text
	/// </summary>
	[SerializeField]
	private Text informationText;

	/// <summary>
	/// Every window made by CreateModalWindow that is not destroyed yet; IsModalWindow looks for an
	/// open one among them.
	/// </summary>
	private List<NLModalWindow> windows = new List<NLModalWindow>();
	private bool isWebView;

	void Awake()
	{
		// A second copy loaded with the title scene again destroys itself, so the first one keeps
		// its open windows.
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		SetLoadingActive(false);
		SetInformationActive(false);
	}

	/// <summary>
	/// ダイアログが表示中か
	/// </summary>
	public bool IsModalWindow
	{
		get {
			windows.RemoveAll(window => window == null);
			return windows.Exists(window => window.IsOpen);
		}
	}

	/// <summary>
	/// お知らせ表示中か
	/// </summary>
	public bool IsWebView
	{
		get { return isWebView; }
	}

	/// <summary>
	/// ダイアログを生成する
	/// The window shows nothing until one of its Show methods is called. The forms that take
	/// callbacks close themselves after a tap; the enumerator forms close on the tap and are
	/// destroyed by Dispose (callers hold them in a using block).
	/// </summary>
	public NLModalWindow CreateModalWindow()
	{
		GameObject windowObj;
		if (modalWindowPrefab != null)
		{
			windowObj = Instantiate(modalWindowPrefab, transform);
		}
		else
		{
			windowObj = new GameObject();
			windowObj.transform.SetParent(transform, false);
		}
		windowObj.name = "ModalWindow";
		windowObj.transform.SetAsLastSibling();
		windowObj.SetActive(true);

		NLModalWindow window = windowObj.GetComponent<NLModalWindow>();
		if (window == null)
		{
			window = windowObj.AddComponent<NLModalWindow>();
		}
		windows.Add(window);
		return window;
	}

	/// <summary>
	/// ローディング開始 (画面を覆う)
	/// </summary>
	public void StartLoading()
	{
		StartLoadingAlpha(FullLoadingAlpha);
	}

	/// <summary>
	/// ローディング開始 (背景の濃さを指定する)
	/// </summary>
	/// <param name="alpha">背景のアルファ値</param>
	public void StartLoadingAlpha(float alpha = DefaultLoadingAlpha)
	{
		Image background = loadingLayer != null ? loadingLayer.GetComponent<Image>() : null;
		if (background != null)
		{
			background.color = new Color(0f, 0f, 0f, alpha);
		}
		SetLoadingActive(true);
	}

	/// <summary>
	/// ローディング終了
	/// </summary>
	public void StopLoading()
	{
		SetLoadingActive(false);
	}

	/// <summary>
	/// お知らせを表示する
	/// No web-view plug-in is used: the notice is a plain view with the text of the server's notice
	/// page, closed by InformationCloseButtonTapped.
	/// </summary>
	public void ShowInformationView()
	{
		SetInformationActive(true);
		StartCoroutine(LoadInformation());
	}

	private IEnumerator LoadInformation()
	{
		WWW request = new WWW(HTTPConnection.BaseURL + InformationPath);
		yield return request;
		if (informationText != null)
		{
			informationText.text = request.text;
		}
	}

	/// <summary>
	/// お知らせの閉じるボタンのイベントハンドラ
	/// </summary>
	public void InformationCloseButtonTapped()
	{
		if (isWebView == false)
		{
			return;
		}
		SetInformationActive(false);
	}

	private void SetLoadingActive(bool active)
	{
		if (loadingLayer != null)
		{
			loadingLayer.SetActive(active);
		}
	}

	private void SetInformationActive(bool active)
	{
		isWebView = active;
		if (informationView != null)
		{
			informationView.SetActive(active);
		}
		// The text is shown and hidden with the view, wherever it sits in the hierarchy.
		if (informationText != null)
		{
			informationText.gameObject.SetActive(active);
		}
	}
}
