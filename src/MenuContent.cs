using UnityEngine;

/// <summary>
/// メニューコンテンツ (各メニュー画面・タブバー)
/// </summary>
public class MenuContent : NLContents
{
	/// <summary>
	/// メニューボタンのイベントハンドラ: the button's number is the ContentTypes value of the screen it opens.
	/// Ignored while the interface is locked, as the header's return button is.
	/// </summary>
	/// <param name="contentType">開くコンテンツ (ContentTypes の値)</param>
	public void MenuButtonTapped(int contentType)
	{
		if (Singleton<ContentsManager>.Instance.UIDisabled)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		Singleton<ContentsManager>.Instance.ShowContents((ContentTypes)contentType);
	}

	/// <summary>
	/// BOX拡張ボタン (ショップ): ダイヤが足りれば確認の上、DataManager.AddUnitFrameEnumerator でサーバーに拡張を頼む
	/// (画面を離れても通信は最後まで: DataManager で動かす)
	/// </summary>
	public void BoxExtensionButtonTapped()
	{
		if (Singleton<ContentsManager>.Instance.UIDisabled)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
		if (Singleton<DataManager>.Instance.IsCheckDia(DataManager.UnitFrameExtensionPoint) == false)
		{
			window.ShowSingleButtonWindow(string.Format("\nダイヤが足りません。\nBOX拡張にはダイヤ{0}個が必要です。\n", DataManager.UnitFrameExtensionPoint), "OK", null);
			return;
		}
		window.ShowDoubleButtonWindow(string.Format("BOX拡張\n\nダイヤ{0}個を消費して\nBOXを{1}枠拡張します。\nよろしいですか？", DataManager.UnitFrameExtensionPoint, DataManager.UnitFrameExtensionCount),
			"はい", "いいえ", () => Singleton<DataManager>.Instance.StartCoroutine(Singleton<DataManager>.Instance.AddUnitFrameEnumerator()), null);
	}
}
