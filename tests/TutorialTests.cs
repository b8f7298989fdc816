// The tutorial: a new player's scenario, guided battle and end, on to Main.
using System.Text.RegularExpressions;
using Xunit;

public class TutorialTests {
	[Fact]
	public void ANewPlayerFinishingTheTutorialReachesMainWithStatusOne() {
		TestGame game = new TestGame();
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => TestGame.Find<UserTermsWindow>() != null));
		game.Run("click UserTermsWindow.AgreeButtonTapped", "wait 1", "click UserEntryWindow.NameInputEnded Kumi", "click UserEntryWindow.OkButtonTapped");
		Assert.True(game.Until(() => game.Scene == "Tutorial"));
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		Assert.Equal(0, player.TutorialStatus);

		// Each step as the player takes it: a tap reads the next scenario line or message (▼) and stops the slot's reel,
		// the markers are buttons, the skill is a swipe from the helper's icon, the end dialog's button goes on.
		Assert.True(game.Until(() => {
			string screen = game.Screen();
			Match marker = Regex.Match(screen, "Canvas/(First|Second|Third|Fourth|Fifth)Tap/Text");
			if (marker.Success) game.Run("click TutorialManager." + marker.Groups[1].Value + "Tapped");
			else if (screen.Contains("Canvas/Swipe/Text")) game.Run("swipe 560 780 560 600");
			else if (screen.Contains("Canvas/EndDialog/")) game.Run("click TutorialManager.GameStartButtonTapped");
			else if (screen.Contains("▼") || screen.Contains("Canvas/Slot/SlotImage/Text")) game.Run("tap 320 500");
			return game.Scene == "Main";
		}, 600));
		Assert.Equal(1, player.TutorialStatus);
		Assert.Equal(1, DataManager.Instance.TutorialStatus);
	}
}
