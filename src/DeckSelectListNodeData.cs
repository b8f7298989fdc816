using System;

/// <summary>
/// 出撃準備のデッキ1ページ: the deck, the helper going with it (null when none) and the team's total
/// ambition (the deck's units plus the helper's leader).
/// </summary>
[Serializable]
public class DeckSelectListNodeData
{
	public int Index;
	public UnitDeckData Deck;
	public QuestHelperData Helper;

	public DeckSelectListNodeData(int index, UnitDeckData deck, QuestHelperData helper)
	{
		this.Index = index;
		this.Deck = deck;
		this.Helper = helper;
	}

	/// <summary>デッキ番号 (1 から)</summary>
	public int DeckNo { get { return Deck == null ? 0 : Deck.DeckNo; } }

	/// <summary>野心の合計 (デッキ + 助っ人リーダー)</summary>
	public int TotalAmbition
	{
		get
		{
			int total = Deck == null ? 0 : Deck.TotalAmbition();
			if (Helper != null && Helper.LeaderUnit != null)
			{
				total += Helper.LeaderUnit.Ambition;
			}
			return total;
		}
	}
}
