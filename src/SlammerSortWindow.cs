using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スラマーの並び順選択ウィンドウ
/// ShowWindow opens it; a sort button (its number is the SortTypes value) sets DataManager.SortType
/// and closes it, the close button closes it unchanged. The screen's callback gets whether the
/// order changed.
/// </summary>
public class SlammerSortWindow : MonoBehaviour
{
	public delegate void OnCloseWindow(bool isChanged);

	/// <summary>
	/// 現在の並び順の表示
	/// </summary>
	[SerializeField]
	private Text currentSortText;

	private OnCloseWindow closeCallback = null;

	void Awake()
	{
		// 閉じた状態で始まる
		gameObject.SetActive(false);
	}

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	/// <param name="callback">閉じた時 (並び順が変わったか)</param>
	public void ShowWindow(OnCloseWindow callback)
	{
		closeCallback = callback;
		gameObject.SetActive(true);
		currentSortText.text = Utility.GetSortString(Singleton<DataManager>.Instance.SortType);
	}

	/// <summary>
	/// 並び順ボタン
	/// </summary>
	/// <param name="sortType">SortTypes の値</param>
	public void SortButtonTapped(int sortType)
	{
		if (!gameObject.activeSelf || !System.Enum.IsDefined(typeof(SortTypes), sortType))
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		SortTypes next = (SortTypes)sortType;
		bool isChanged = Singleton<DataManager>.Instance.SortType != next;
		Singleton<DataManager>.Instance.SortType = next;
		CloseWindow(isChanged);
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void CloseButtonTapped()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		CloseWindow(false);
	}

	private void CloseWindow(bool isChanged)
	{
		OnCloseWindow callback = closeCallback;
		closeCallback = null;
		gameObject.SetActive(false);
		if (callback != null)
		{
			callback(isChanged);
		}
	}
}
