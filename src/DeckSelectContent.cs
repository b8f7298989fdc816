using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// デッキ選択コンテンツ
/// The decks as pages (DeckSelectListContent, from DataManager.GetDeckSelectNodeData with no helper),
/// opening on the selected deck. Swiping changes the page; the decide button makes the deck in view the
/// selected one (DataManager.SelectDeckNo, saved on the server by GameManager.SaveDeck) and goes back.
/// </summary>
public class DeckSelectContent : NLContents
{
	[SerializeField]
	private DeckSelectListContent listContent;

	private List<DeckSelectListNodeData> deckList = new List<DeckSelectListNodeData>();

	public override void ContentActive(ContentsArgument arg = null)
	{
		base.ContentActive(arg);

		deckList = Singleton<DataManager>.Instance.GetDeckSelectNodeData(null);
		listContent.Active(deckList, contentType);
		int index = deckList.FindIndex(x => x.DeckNo == Singleton<DataManager>.Instance.SelectDeckNo);
		listContent.SetCurrentPage(Mathf.Max(index, 0));
	}

	public override void ContentDeactive(ContentTypes nextContent)
	{
		listContent.Deactive();
		deckList = new List<DeckSelectListNodeData>();
		base.ContentDeactive(nextContent);
	}

	/// <summary>
	/// 表示中のデッキを選択中にして戻る
	/// </summary>
	public void DecideButtonTapped()
	{
		int index = listContent.CurrentPage - 1;
		if (index < 0 || index >= deckList.Count)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		if (Singleton<DataManager>.Instance.SetSelectDeckNo(deckList[index].DeckNo))
		{
			// サーバーに保存し、ホームの画像を選択中デッキに合わせる
			Singleton<GameManager>.Instance.StartCoroutine(Singleton<GameManager>.Instance.SaveDeck(deckList[index].DeckNo));
		}
		Singleton<ContentsManager>.Instance.ReturnContents();
	}
}
