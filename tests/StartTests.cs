/*
 * Drives the title scene end to end against the shared in-process server: new sign-up through the
 * terms and entry windows, a restart on the same data folder, transfer by user id and password,
 * and the dialogs for a failed transfer, maintenance and a newer app version. The helpers send
 * host commands, and Call sets up server state directly through its API without the UI. All tests
 * share one static server and its Settings, so any setting a test changes is put back in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The title scene: sign-up, returning players, transfer, and the server's refusals.
public class StartTests {
	/// <summary>From the title tap through the terms and the entry window, with the given nickname.</summary>
	static string SignUp(TestGame game, string nickName) {
		// The wait lets the title finish loading before the tap that opens the terms window.
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => TestGame.Find<UserTermsWindow>() != null));
		game.Run("click UserTermsWindow.AgreeButtonTapped");
		Assert.True(game.Until(() => TestGame.Find<UserEntryWindow>() != null));
		// The quotes keep an empty nickname as a real argument; the returned screen text is what
		// the empty-name test inspects.
		return game.Run("click UserEntryWindow.NameInputEnded \"" + nickName + "\"", "click UserEntryWindow.OkButtonTapped", "wait 1", "screen");
	}

	/// <summary>The title menu's support mail: the mailto URL OpenURL prints, decoded.</summary>
	static string SupportMail(TestGame game) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		// The support click reports its mailto URL on the console, so output is captured here and
		// the real writer restored in finally even if the click throws.
		Console.SetOut(printed);
		try { game.Run("click GameStarter.SupportButtonTapped"); } finally { Console.SetOut(console); }
		// Unescaping turns the URL's percent-encoding back into plain text, so tests can look for
		// "userId/playerId" followed by a newline.
		return Uri.UnescapeDataString(printed.ToString());
	}

	static Dictionary<string, object> Call(string api, params string[] fields) {
		Dictionary<string, string> form = new Dictionary<string, string>();
		// Fields come as name/value pairs: ("player_id", "7", "tutorial_status", "1") gives two
		// form entries; an odd count throws on the last name.
		for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
		Dictionary<string, object> reply = TestGame.Server.Answer(api, form);
		// Any nonzero result fails the test at once, so callers only ever see a successful reply.
		Assert.Equal(0, reply["result"]);
		return reply;
	}

	[Fact]
	public void ANewPlayerSignsUpAndStartsTheTutorial() {
		TestGame game = new TestGame();
		SignUp(game, "Taro");
		Assert.True(game.Until(() => game.Scene == "Tutorial"));
		DataManager data = DataManager.Instance;
		GameServer.Player player = TestGame.Server.State.FindPlayer(data.PlayerId.Value);
		Assert.Equal("Taro", player.NickName);
		Assert.Equal(player.UserId, data.UserId);
		Assert.Equal(0, data.TutorialStatus);
		Assert.Equal(player.Money, data.Money);
		Assert.NotNull(data.GetUnitCharacterDataOfId(25));
	}

	[Fact]
	public void AReturningPlayerGoesStraightToMain() {
		TestGame first = new TestGame();
		SignUp(first, "Hanako");
		Assert.True(first.Until(() => first.Scene == "Tutorial"));
		string playerId = DataManager.Instance.PlayerId.ToString();
		// Marking the tutorial done on the server makes the next start go to Main rather than
		// Tutorial.
		Call("tutorial_end", "player_id", playerId, "tutorial_status", "1");

		// Reusing DataDir plays the same device, so the saved user and player ids are read back.
		TestGame again = new TestGame(first.DataDir);
		again.Run("wait 1");
		Assert.Contains(DataManager.Instance.UserId + "/" + playerId + "\n", SupportMail(again));
		again.Run("tap 300 500");
		Assert.True(again.Until(() => again.Scene == "Main"));
		Assert.Equal("Hanako", DataManager.Instance.NickName);
		// The notice view shows the text the server serves.
		Assert.True(again.Until(() => again.Screen().Contains(TestGame.Settings.Information)));
	}

	[Fact]
	public void AnEmptyNicknameIsRefused() {
		TestGame game = new TestGame();
		// The count is taken first so the refused sign-up can be shown to add no player.
		int players = TestGame.Server.State.Players.Count;
		string screen = SignUp(game, "");
		Assert.Contains("名前が入力されていません", screen);
		Assert.Equal(players, TestGame.Server.State.Players.Count);
		Assert.False(DataManager.Instance.IsUserEntry);
	}

	[Fact]
	public void ATransferRestoresThePlayerWhoReachesMainWithTheLoginBonus() {
		// This player exists only on the server; the new game's fresh data folder learns of it
		// only through the transfer.
		Dictionary<string, object> entry = Call("user_entry", "nickname", "Jiro");
		string playerId = entry["player_id"].ToString(), userId = entry["user_id"].ToString();
		Call("tutorial_end", "player_id", playerId, "tutorial_status", "1");
		string password = Call("transfer_password", "player_id", playerId)["password"].ToString();

		TestGame game = new TestGame();
		game.Run("wait 1", "click GameStarter.TransferButtonTapped", "click TransferWindow.UserIdInputEnded " + userId,
			"click TransferWindow.PasswordInputEnded " + password, "click TransferWindow.OkButtonTapped", "wait 1");
		Assert.Contains("引き継ぎが完了", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 2");
		Assert.Contains(userId + "/" + playerId + "\n", SupportMail(game));
		game.Run("tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main"));
		Assert.Equal(userId, DataManager.Instance.UserId);
		Assert.True(game.Until(() => game.Screen().Contains("1日目")));
	}

	[Fact]
	public void TheServersRefusalsShowTheirDialogs() {
		TestGame game = new TestGame();
		game.Run("wait 1", "click GameStarter.TransferButtonTapped", "click TransferWindow.UserIdInputEnded 123",
			"click TransferWindow.PasswordInputEnded wrong", "click TransferWindow.OkButtonTapped", "wait 1");
		Assert.Contains("該当するプレイヤーがいません", game.Screen());
		Assert.False(DataManager.Instance.IsUserEntry);

		TestGame.Settings.MaintenanceMessage = "本日15時まで";
		try {
			game = new TestGame();
			game.Run("wait 1", "tap 300 500", "wait 1");
			Assert.Contains("本日15時まで", game.Screen());
		} finally {
			TestGame.Settings.MaintenanceMessage = null;
		}
		// The server would now report a newer version than the game's, so start-up shows the
		// update dialog.
		TestGame.Settings.AppVersion = "2.0";
		try {
			game = new TestGame();
			game.Run("wait 1", "tap 300 500", "wait 1");
			Assert.Contains("新しいバージョンがあります", game.Screen());
		} finally {
			TestGame.Settings.AppVersion = "1.9";
		}
	}
}
