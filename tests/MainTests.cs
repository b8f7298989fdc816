/*
 * Checks that the home screen's header and leader panel are filled from the server player, and
 * that a screen opened from a menu leads back to that menu through ContentHeader's return button.
 */
using System.Globalization;
using Xunit;

// The Main scene: the home, moving between screens.
public class MainTests {
	[Fact]
	public void TheHomeShowsTheDeckAndTheHeaderFromTheServersData() {
		TestGame game = TestGame.ReturningPlayer("Shiro");
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		string screen = game.Screen();
		Assert.Contains("Canvas/Header/playerNameText: Shiro", screen);
		// N0 under the invariant culture groups thousands, so 12345 appears as 12,345 whatever the
		// machine's culture.
		Assert.Contains("Canvas/Header/moneyText: " + player.Money.ToString("N0", CultureInfo.InvariantCulture), screen);
		Assert.Contains("Canvas/Header/diamondText: " + player.Point, screen);
		Assert.Contains("Canvas/Header/staminaText: " + player.Stamina + " / " + player.MaxStamina, screen);
		// The leader is the unit in the first deck's Unit1 slot; the HP it shows is Hp plus HpAdd.
		GameServer.Unit leader = player.FindUnit(player.Decks[0].Unit1.Value);
		string name = DataManager.Instance.GetUnitCharacterDataOfId(leader.UnitId).CharacterParam.name;
		Assert.Contains("Canvas/Contents/HomeMain/NameText: " + name, screen);
		Assert.Contains("Canvas/Contents/HomeMain/HpText: " + (leader.Hp + leader.HpAdd), screen);
	}

	[Fact]
	public void AScreenOpenedFromAMenuReturnsToIt() {
		TestGame game = TestGame.ReturningPlayer("Goro");
		// The two menu taps reach the Help screen, as the next assertion checks.
		game.Run("click MenuContent.MenuButtonTapped 500", "wait 1", "click MenuContent.MenuButtonTapped 505", "wait 1");
		Assert.Equal(ContentTypes.Help, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Contains("Canvas/Header/titleText: ヘルプ", game.Screen());
		game.Run("click ContentHeader.ReturnButtonTapped", "wait 1");
		Assert.Equal(ContentTypes.OtherMain, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Contains("Canvas/Header/titleText: その他", game.Screen());
	}
}
