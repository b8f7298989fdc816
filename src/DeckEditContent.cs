using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// デッキ編成コンテンツ
/// The selected deck (DataManager.SelectDeckNo) with its three slots above the owned units' icon list
/// (SlammerListContent). Tapping a slot (SlotTapped 1..3) and then a unit puts that unit into the slot;
/// a unit tap with no slot chosen opens its detail, as in the unit list. The changed deck is saved on the
/// server (GameManager.SaveDeck). The deck select button opens DeckSelect to change the deck.
/// </summary>
public class DeckEditContent : SlammerListContent
{
	[SerializeField]
	private Text deckNameText;
	[SerializeField]
	private Text unit1Text;
	[SerializeField]
	private Text unit2Text;
	[SerializeField]
	private Text unit3Text;
	[SerializeField]
	private Text guideText;

	/// <summary>入れ替える枠 (1 から3、未選択は null)</summary>
	private int? selectSlot = null;

	public override void ContentActive(ContentsArgument arg = null)
	{
		base.ContentActive(arg);
		selectSlot = null;
		SetUI();
	}

	public override void ContentDeactive(ContentTypes nextContent)
	{
		selectSlot = null;
		base.ContentDeactive(nextContent);
	}

	#region ButtonTapped
	/// <summary>
	/// 枠 (1 から3) を選ぶ。同じ枠をもう一度選ぶと選択を外す
	/// </summary>
	public void SlotTapped(int slot)
	{
		if (slot < 1 || slot > 3)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		selectSlot = (selectSlot == slot) ? (int?)null : slot;
		SetUI();
	}

	public void DeckSelectButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.DeckSelect);
	}
	#endregion

	/// <summary>
	/// 枠を選んでいれば、そのユニットを枠に置く (選んでいなければ詳細)
	/// </summary>
	protected override void selectedIcon(long uniqueId)
	{
		if (!selectSlot.HasValue)
		{
			base.selectedIcon(uniqueId);
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		if (Singleton<DataManager>.Instance.SetDeckUnit(Singleton<DataManager>.Instance.SelectDeckNo, selectSlot.Value, uniqueId))
		{
			// サーバーに保存し、ホームの画像を選択中デッキに合わせる (作り直しで止まらないよう GameManager で動かす)
			Singleton<GameManager>.Instance.StartCoroutine(Singleton<GameManager>.Instance.SaveDeck(Singleton<DataManager>.Instance.SelectDeckNo));
		}
		// 一覧のデッキ表示も作り直す
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.DeckEdit, null, true);
	}

	private void SetUI()
	{
		int deckNo = Singleton<DataManager>.Instance.SelectDeckNo;
		UnitDeckData deck = Singleton<DataManager>.Instance.GetUnitDeckOfNo(deckNo);
		deckNameText.text = string.Format("デッキ{0}", deckNo);
		unit1Text.text = SlotText(1, deck);
		unit2Text.text = SlotText(2, deck);
		unit3Text.text = SlotText(3, deck);
		guideText.text = selectSlot.HasValue
			? string.Format("{0}番目に入れるスラマーを選んでください", selectSlot.Value)
			: "入れ替える枠を選んでください";
	}

	private string SlotText(int slot, UnitDeckData deck)
	{
		UnitData unit = deck == null ? null : deck.GetUnit(slot);
		string mark = (selectSlot == slot) ? "▶" : "";
		if (unit == null || unit.UnitCharacter == null)
		{
			return mark + "空き";
		}
		return string.Format("{0}{1} Lv.{2}", mark, unit.UnitCharacter.CharacterParam.name, unit.Level);
	}
}
