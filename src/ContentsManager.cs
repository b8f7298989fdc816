using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// コンテンツ管理
/// The screens are the NLContents below this object (found on Awake, inactive ones too), one per
/// ContentType. One screen is shown at a time; the screens left for another are kept in a history
/// (a screen with IsStack is kept, a screen with ResetStack clears it) that ReturnContents walks
/// back. Modal screens open over the shown one, above a background, and hand their result to the
/// screen underneath when they close. The header (ContentHeader), the tab bar (the object named
/// "TabBar", its Toggles in tab-number order) and the ContentsSlider follow the shown screen.
/// HomeMain is opened at scene start.
/// </summary>
public class ContentsManager : Singleton<ContentsManager>
{
	/// <summary>
	/// タブバーのオブジェクト名
	/// </summary>
	private const string TabBarName = "TabBar";

	/// <summary>
	/// モーダル背景のオブジェクト名 (無ければ作る)
	/// </summary>
	private const string ModalBackgroundName = "ModalBackground";

	/// <summary>
	/// モーダル背景の標準色
	/// </summary>
	private static readonly Color DefaultModalBackgroundColor = Color.white;

	private readonly Dictionary<ContentTypes, NLContents> contents = new Dictionary<ContentTypes, NLContents>();

	/// <summary>
	/// 戻り先 (末尾が直前のコンテンツ)
	/// </summary>
	private readonly List<NLContents> history = new List<NLContents>();

	/// <summary>
	/// 表示中のモーダル (末尾が最前面)
	/// </summary>
	private readonly List<NLContents> modalStack = new List<NLContents>();

	/// <summary>
	/// 切り替え演出 (DeactiveProcess / スライダー) の間に来た要求
	/// </summary>
	private readonly Queue<System.Action> pendingRequests = new Queue<System.Action>();

	private NLContents currentContent;
	private ContentHeader header;
	private ContentsSlider contentsSlider;
	private Toggle[] tabToggles = new Toggle[0];
	private Image modalBackground;
	private bool uiEnable = true;
	private int transitionCount;
	private int tabNumber = -1;

	/// <summary>
	/// 表示中のコンテンツ
	/// </summary>
	public NLContents CurrentContent
	{
		get { return currentContent; }
	}

	/// <summary>
	/// 選択中のタブ番号
	/// </summary>
	public int TabNumber
	{
		get { return tabNumber; }
	}

	/// <summary>
	/// UI 操作不可か (SetUIEnable(false)、画面切り替えの演出中、モーダル表示中)
	/// </summary>
	public bool UIDisabled
	{
		get { return uiEnable == false || transitionCount > 0 || modalStack.Count > 0; }
	}

	void Awake()
	{
		foreach (NLContents content in GetComponentsInChildren<NLContents>(true))
		{
			if (contents.ContainsKey(content.ContentType))
			{
				Debug.LogWarning(string.Format("ContentsManager: {0} is registered twice ({1}); the first is kept.", content.ContentType, content.name));
				continue;
			}
			contents.Add(content.ContentType, content);
		}

		Transform root = transform.root;
		header = root.GetComponentInChildren<ContentHeader>(true);
		contentsSlider = root.GetComponentInChildren<ContentsSlider>(true);
		Transform tabBar = FindInTree(root, TabBarName);
		if (tabBar != null)
		{
			tabToggles = tabBar.GetComponentsInChildren<Toggle>(true);
		}

		Transform background = FindInTree(transform, ModalBackgroundName);
		if (background == null)
		{
			GameObject backgroundObject = new GameObject(ModalBackgroundName, typeof(Image));
			backgroundObject.transform.SetParent(transform, false);
			background = backgroundObject.transform;
		}
		modalBackground = background.GetComponent<Image>();
		if (modalBackground == null)
		{
			modalBackground = background.gameObject.AddComponent<Image>();
		}
		modalBackground.color = DefaultModalBackgroundColor;
		modalBackground.gameObject.SetActive(false);
	}

	void Start()
	{
		// Only the screen opened here is shown at the start.
		foreach (NLContents content in contents.Values)
		{
			if (content.ContentType != ContentTypes.HomeMain && content.gameObject.activeSelf)
			{
				content.gameObject.SetActive(false);
			}
		}
		ShowContents(ContentTypes.HomeMain);
	}

	/// <summary>
	/// コンテンツを表示する
	/// A request for the shown screen does nothing unless reload is set or an arg is given, which
	/// deactivates and activates it again with arg. A modal screen is opened as ShowModalContents does.
	/// </summary>
	/// <param name="type">表示するコンテンツ</param>
	/// <param name="arg">引数</param>
	/// <param name="reload">表示中でも再表示するか</param>
	public void ShowContents(ContentTypes type, ContentsArgument arg = null, bool reload = false)
	{
		if (transitionCount > 0)
		{
			pendingRequests.Enqueue(() => ShowContents(type, arg, reload));
			return;
		}
		NLContents next = GetContent(type);
		if (next == null)
		{
			return;
		}
		if (next.ModalContents)
		{
			ShowModalContents(type, arg);
			return;
		}

		if (next == currentContent)
		{
			if (reload == false && arg == null)
			{
				return;
			}
			CloseModals(type);
			next.ContentDeactive(type);
			ActivateContent(next, next, arg);
			return;
		}

		CloseModals(type);
		if (next.ResetStack)
		{
			history.Clear();
		}
		else
		{
			int index = history.IndexOf(next);
			if (index >= 0)
			{
				// A screen already on the way back: the screens above it are dropped.
				history.RemoveRange(index, history.Count - index);
			}
			else if (currentContent != null && currentContent.IsStack)
			{
				history.Add(currentContent);
			}
		}
		ChangeContent(currentContent, next, arg);
	}

	/// <summary>
	/// 前のコンテンツに戻る
	/// The previous screen is activated with the leaving screen's ReturnContentsArgument(). With
	/// nothing to return to, nothing happens.
	/// </summary>
	public void ReturnContents()
	{
		if (transitionCount > 0)
		{
			pendingRequests.Enqueue(ReturnContents);
			return;
		}
		if (history.Count == 0)
		{
			return;
		}
		NLContents previous = history[history.Count - 1];
		history.RemoveAt(history.Count - 1);
		ContentsArgument arg = currentContent != null ? currentContent.ReturnContentsArgument() : null;
		CloseModals(previous.ContentType);
		ChangeContent(currentContent, previous, arg);
	}

	/// <summary>
	/// モーダルコンテンツを表示する (表示中のコンテンツの上に重ねる)
	/// </summary>
	public void ShowModalContents(ContentTypes type, ContentsArgument arg)
	{
		NLContents modal = GetContent(type);
		if (modal == null)
		{
			return;
		}
		modalStack.Remove(modal);
		modalStack.Add(modal);
		modalBackground.color = DefaultModalBackgroundColor;
		UpdateModalBackground();
		modal.ContentActive(arg);
	}

	/// <summary>
	/// モーダルコンテンツを閉じる
	/// The front modal leaves the stack and arg goes to the screen underneath through
	/// ContentCooperation, which may itself open another modal or change the screen. The modal
	/// deactivates itself (ContentDeactive) after this call.
	/// </summary>
	public void HideModalContents(ContentsArgument arg)
	{
		if (modalStack.Count > 0)
		{
			modalStack.RemoveAt(modalStack.Count - 1);
		}
		UpdateModalBackground();
		NLContents below = modalStack.Count > 0 ? modalStack[modalStack.Count - 1] : currentContent;
		if (below != null)
		{
			below.ContentCooperation(arg);
		}
	}

	/// <summary>
	/// UI の操作可否
	/// </summary>
	public void SetUIEnable(bool enable)
	{
		uiEnable = enable;
	}

	/// <summary>
	/// モーダル背景の色
	/// </summary>
	public void SetModalBackgroundColor(Color color)
	{
		modalBackground.color = color;
	}

	/// <summary>
	/// コンテンツ部分のサイズ (ContentsScaler から): the slider's panels take the width.
	/// </summary>
	public void ContentsSizeFit(float width, float height)
	{
		if (contentsSlider != null)
		{
			contentsSlider.ContentsSizeFit(width, height);
		}
	}

	//==============================================================================
	// 内部処理
	//==============================================================================

	private NLContents GetContent(ContentTypes type)
	{
		NLContents content;
		if (contents.TryGetValue(type, out content) && content != null)
		{
			return content;
		}
		Debug.LogWarning(string.Format("ContentsManager: no screen for {0}.", type));
		return null;
	}

	/// <summary>
	/// 表示中のコンテンツを次に替える。DeactiveProcess やスライダーの退場があれば待ってから
	/// </summary>
	private void ChangeContent(NLContents previous, NLContents next, ContentsArgument arg)
	{
		bool deactiveProcess = previous != null && previous.IsDeactiveProcess;
		bool slideOut = contentsSlider != null && previous != null && previous.IsContentsSlider && next.IsContentsSlider == false;
		if (deactiveProcess || slideOut)
		{
			StartCoroutine(ChangeContentProcess(previous, next, arg, deactiveProcess, slideOut));
			return;
		}
		if (previous != null)
		{
			previous.ContentDeactive(next.ContentType);
		}
		ActivateContent(previous, next, arg);
	}

	private IEnumerator ChangeContentProcess(NLContents previous, NLContents next, ContentsArgument arg, bool deactiveProcess, bool slideOut)
	{
		transitionCount++;
		if (deactiveProcess)
		{
			yield return StartCoroutine(previous.DeactiveProcess(next.ContentType));
		}
		if (slideOut)
		{
			yield return StartCoroutine(contentsSlider.DeactiveAnimation());
		}
		transitionCount--;
		previous.ContentDeactive(next.ContentType);
		ActivateContent(previous, next, arg);
		while (transitionCount == 0 && pendingRequests.Count > 0)
		{
			pendingRequests.Dequeue()();
		}
	}

	/// <summary>
	/// 次のコンテンツを表示中にし、ヘッダー・タブを合わせてから ContentActive を呼ぶ
	/// (ContentActive の中で別のコンテンツに移っても、その状態が残る)
	/// </summary>
	private void ActivateContent(NLContents previous, NLContents next, ContentsArgument arg)
	{
		currentContent = next;
		if (header != null)
		{
			header.SetHeaderInfo(next, next.ShowHeaderReturnButton && history.Count > 0);
		}
		SetTab(next.TabNumber);
		bool slideIn = contentsSlider != null && next.IsContentsSlider && (previous == null || previous.IsContentsSlider == false);
		next.ContentActive(arg);
		if (slideIn && currentContent == next)
		{
			StartCoroutine(contentsSlider.ActiveAnimation());
		}
	}

	private void SetTab(int number)
	{
		tabNumber = number;
		for (int i = 0; i < tabToggles.Length; i++)
		{
			tabToggles[i].isOn = i == number;
		}
	}

	/// <summary>
	/// 開いているモーダルを全て閉じる (コンテンツの切り替え時)
	/// </summary>
	private void CloseModals(ContentTypes nextContent)
	{
		while (modalStack.Count > 0)
		{
			NLContents modal = modalStack[modalStack.Count - 1];
			modalStack.RemoveAt(modalStack.Count - 1);
			modal.ContentDeactive(nextContent);
		}
		UpdateModalBackground();
	}

	/// <summary>
	/// モーダル背景は最前面のモーダルのすぐ下に置く
	/// </summary>
	private void UpdateModalBackground()
	{
		if (modalStack.Count == 0)
		{
			modalBackground.gameObject.SetActive(false);
			return;
		}
		modalBackground.gameObject.SetActive(true);
		Transform front = modalStack[modalStack.Count - 1].transform;
		if (front.parent == modalBackground.transform.parent)
		{
			modalBackground.transform.SetAsLastSibling();
			front.SetAsLastSibling();
		}
	}

	private static Transform FindInTree(Transform parent, string name)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name)
			{
				return child;
			}
			Transform found = FindInTree(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
