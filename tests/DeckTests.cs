// Decks: the deck edit screen puts an owned unit into a slot of the selected deck, and the home shows it.
using Xunit;

public class DeckTests {
	[Fact]
	public void AUnitPutIntoADeckSlotIsWhatTheHomeThenShows() {
		TestGame first = TestGame.ReturningPlayer("Deku");
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		player.Units.Add(GameServer.UserApi.NewUnit(TestGame.Server.State, TestGame.Server.Master, 131));
		// The game starts again and reads the spare unit (after the starting units, in the order got).
		TestGame game = new TestGame(first.DataDir);
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped", "wait 1");

		game.Run("click HomeContent.LongPressCharacter", "wait 1", "click DeckEditContent.SlotTapped 1",
			"click IconListContent.ItemTapped " + GameServer.UserApi.StartUnitCount, "wait 1");
		Assert.Contains("Canvas/Contents/DeckEdit/unit1Text: カイト Lv.1", game.Screen());
		game.Run("click ContentHeader.ReturnButtonTapped", "wait 1");
		Assert.Contains("Canvas/Contents/HomeMain/NameText: カイト", game.Screen());
	}
}
