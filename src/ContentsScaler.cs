using UnityEngine;

///--------------------------------------------<summary>
/// コンテンツ画面(メイン・ガチャ・イベントのタブ画面)のコンテンツサイズを調整するクラス
///</summary>
///--------------------------------------------
public class ContentsScaler : MonoBehaviour
{
	/// <summary>
	/// キャンバス
	/// </summary>
	public Canvas MainCanvas;

	/// <summary>
	/// タイトル画面ヘッダー
	/// </summary>
	public RectTransform Header;

	/// <summary>
	/// バナー画面ヘッダー
	/// </summary>
	public RectTransform Tabs;

	/// <summary>
	/// コンテンツ部分
	/// </summary>
	public RectTransform Contents;

	/// <summary>
	/// RectTransform
	/// </summary>
	private RectTransform rectTransform;

	void Awake()
    {
		// Cached here because Awake runs before any Start, so ContentsSizeFit can already use it.
		rectTransform = GetComponent<RectTransform>();
	}

	// Use this for initialization
	void Start ()
    {
		//初期化サイズ調整
		ContentsSizeFit();
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

	///<summary>
	///ContentsのSizeを画面規模に合わせて修正します。
	///<summary>
	private void ContentsSizeFit()
	{
		// ヘッダー、タブ分を除いた部分のサイズが、コンテンツ部分のサイズです。
		float contentsHeight = rectTransform.sizeDelta.y - Header.sizeDelta.y - Tabs.sizeDelta.y;
		// Header and tabs together can be taller than this rect, so clamp to keep the content
		// height from going negative.
		if(contentsHeight < 0f)
		{
			contentsHeight = 0f;
		}
		Contents.sizeDelta = new Vector2(0, contentsHeight);

		// コンテンツマネージャーにも値を更新
		ContentsManager manager = Singleton<ContentsManager>.Instance;
		manager.ContentsSizeFit(Contents.rect.width, Contents.rect.height);

        // イベントシステム
        UnityEngine.EventSystems.EventSystem eventSystem = UnityEngine.EventSystems.EventSystem.current;
        // A drag threshold of 20 reference units is converted to screen pixels, e.g. scale factor
        // 1.5 gives 30; the cast truncates.
        eventSystem.pixelDragThreshold = (int)(20 * MainCanvas.scaleFactor);
    }
}
