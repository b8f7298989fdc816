// Decks: the deck screens save a deck edit and a deck choice on the server, so the home and the deck edit show them after a restart.
using Xunit;

public class DeckTests {
	[Fact]
	public void ADeckEditAndADeckChoiceAreWhatTheHomeShowsAfterARestart() {
		TestGame first = TestGame.ReturningPlayer("Deku");
		// Deck 2 chosen, then ユウタ (the second starting unit) put into its first slot.
		first.Run("click HomeContent.LongPressCharacter", "wait 1", "click DeckEditContent.DeckSelectButtonTapped", "wait 1",
			"click DeckSelectListContent.NextPage", "click DeckSelectContent.DecideButtonTapped", "wait 1",
			"click DeckEditContent.SlotTapped 1", "click IconListContent.ItemTapped 1", "wait 1", "click MenuContent.MenuButtonTapped 0", "wait 1");
		Assert.Contains("Canvas/Contents/HomeMain/NameText: ユウタ", first.Screen());

		// The game starts again and reads the decks from the server.
		TestGame game = new TestGame(first.DataDir);
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped", "wait 1");
		Assert.Contains("Canvas/Contents/HomeMain/NameText: ユウタ", game.Screen());
		game.Run("click HomeContent.LongPressCharacter", "wait 1");
		string screen = game.Screen();
		Assert.Contains("Canvas/Contents/DeckEdit/deckNameText: デッキ2", screen);
		Assert.Contains("Canvas/Contents/DeckEdit/unit1Text: ユウタ Lv.1", screen);
	}
}
