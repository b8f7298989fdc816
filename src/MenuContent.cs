// The game's menu screen MenuContent (missing from the first commit), written from its callers: the menu screens (SlammerMain, ShopMain, FriendMain, OtherMain) and the tab bar, whose buttons each open the screen of their number.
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
}
