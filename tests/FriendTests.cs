/*
 * Each test starts two returning players against one shared server, reaches the friend screens by
 * scripted clicks, and checks both the rendered screen text and the GameServer.Player records.
 * LogIn relaunches a device from its data folder and stops at the friend menu. Search feeds a user
 * id into the search screen, SendRequest builds on Search, and List opens one list and returns its
 * screen dump. Server players are captured with Me right after each ReturningPlayer, because Me
 * reads whatever PlayerId DataManager.Instance holds at that moment.
 */
using Xunit;

// Friends between two players of the server stand-in (two data folders, one server): search, request, cancel, accept.
public class FriendTests {
	/// <summary>The same device started again from the title, into Main's friend menu.</summary>
	static TestGame LogIn(TestGame device) {
		TestGame game = new TestGame(device.DataDir);
		game.Run("wait 1", "tap 300 500");
		// The assertion stops the test here if Main never becomes ready, instead of sending the
		// clicks below into the title scene.
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped", "wait 1", "click MenuContent.MenuButtonTapped 400", "wait 1");
		return game;
	}

	/// <summary>Friend menu → search screen → search for the user id.</summary>
	static void Search(TestGame game, string userId) {
		// The input field's text is set directly rather than typed, then the search button sends
		// it; a known id lands on the FriendInfo screen, which SendRequest checks.
		game.Run("click MenuContent.MenuButtonTapped 400", "wait 1", "click MenuContent.MenuButtonTapped 420", "wait 1",
			"click InputField.set_text " + userId, "click FriendSearchContent.SearchButtonTapped", "wait 1");
	}

	/// <summary>Finds the player of that user id and sends them a request from the info screen.</summary>
	static void SendRequest(TestGame game, string userId) {
		Search(game, userId);
		// An unknown id leaves a dialog instead of FriendInfo, as the invalid-user test shows, so
		// this fails early rather than clicking a button that is not there.
		Assert.Equal(ContentTypes.FriendInfo, ContentsManager.Instance.CurrentContent.ContentType);
		game.Run("click FriendInfoContent.FirstButtonTapped", "wait 1");
		// The dialog text is read before the modal is closed, so callers continue from the info
		// screen with no dialog open.
		Assert.Contains("フレンド申請を行いました", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
	}

	/// <summary>Opens a list of the friend menu (410 friends, 430 incoming, 440 sent) and answers its screen.</summary>
	static string List(TestGame game, int contentType) {
		// contentType goes straight to MenuButtonTapped; callers search the returned dump for rows
		// such as "itemBase 0/nameText: Kai".
		game.Run("click MenuContent.MenuButtonTapped " + contentType, "wait 1");
		return game.Screen();
	}

	/// <summary>
	/// Use this only right after the ReturningPlayer or LogIn it belongs to, since it follows
	/// DataManager.Instance.
	/// </summary>
	static GameServer.Player Me() { return TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value); }

	[Fact]
	public void ARequestAcceptedMakesBothPlayersFriends() {
		TestGame hana = TestGame.ReturningPlayer("Hana");
		GameServer.Player hanaPlayer = Me();
		TestGame kai = TestGame.ReturningPlayer("Kai");
		GameServer.Player kaiPlayer = Me();
		// Kai asks Hana first, so when Hana sends her own request to Kai below, his request is
		// already waiting for her.
		SendRequest(kai, hanaPlayer.UserId);

		hana = LogIn(hana);
		SendRequest(hana, kaiPlayer.UserId);
		// Kai's request is row 0 of Hana's incoming list (430); opening it and tapping the first
		// button accepts it.
		Assert.Contains("itemBase 0/nameText: Kai", List(hana, 430));
		hana.Run("click PlayerListContent.ItemTapped 0", "wait 1", "click FriendInfoContent.FirstButtonTapped", "wait 1");
		Assert.Contains("Kaiと\nフレンドになりました。", hana.Screen());
		hana.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.Contains("itemBase 0/nameText: Kai", List(hana, 410));
		// After the accept, Kai is also gone from Hana's sent list (440), so both crossing
		// requests are settled, not just the accepted one.
		Assert.DoesNotContain("nameText: Kai", List(hana, 440));
		Assert.Empty(DataManager.Instance.GetConfirmFriendPlayerNodeList());

		// Kai logs in again to see his side; his count reads 1 against his own MaxFriendCount.
		kai = LogIn(kai);
		string kaiFriends = List(kai, 410);
		Assert.Contains("itemBase 0/nameText: Hana", kaiFriends);
		Assert.Contains("countText: 1 / " + kaiPlayer.MaxFriendCount, kaiFriends);
		// On the server the friendship is recorded and neither player keeps a pending sent
		// request.
		Assert.Contains(kaiPlayer.PlayerId, hanaPlayer.Friends);
		Assert.Empty(kaiPlayer.SentRequests);
		Assert.Empty(hanaPlayer.SentRequests);
	}

	[Fact]
	public void ASearchForAnUnknownIdShowsTheInvalidUserDialog() {
		TestGame game = TestGame.ReturningPlayer("Mio");
		// No player has this id, so the search ends in a dialog instead of FriendInfo.
		Search(game, "999999999");
		string screen = game.Screen();
		Assert.Contains("dialog:", screen);
		Assert.Contains("該当IDのプレイヤーは\n見つかりませんでした。", screen);
		// No API error window and no data recovery after it: the search screen is back, emptied.
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.DoesNotContain("dialog:", game.Screen());
		Assert.Equal(ContentTypes.FriendSearch, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Equal("", TestGame.Find<UnityEngine.UI.InputField>().text);
	}

	[Fact]
	public void ACancelledRequestDisappearsFromBothSides() {
		TestGame sora = TestGame.ReturningPlayer("Sora");
		GameServer.Player soraPlayer = Me();
		TestGame ren = TestGame.ReturningPlayer("Ren");
		SendRequest(ren, soraPlayer.UserId);

		// The request shows as row 0 of Ren's sent list (440); the first button on its info screen
		// cancels it.
		Assert.Contains("itemBase 0/nameText: Sora", List(ren, 440));
		ren.Run("click PlayerListContent.ItemTapped 0", "wait 1", "click FriendInfoContent.FirstButtonTapped", "wait 1");
		Assert.Contains("Soraへの\nフレンド申請を取り消しました。", ren.Screen());
		ren.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		// After the cancel, the game stays on the FriendRequest list with Sora removed from it.
		Assert.Equal(ContentTypes.FriendRequest, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.DoesNotContain("nameText: Sora", ren.Screen());

		// Sora logs in to confirm the request never reaches her incoming list.
		sora = LogIn(sora);
		Assert.DoesNotContain("nameText: Ren", List(sora, 430));
		Assert.Empty(DataManager.Instance.GetConfirmFriendPlayerNodeList());
	}

	[Fact]
	public void AcceptingARequestWithdrawnMeanwhileFailsAndRefreshesTheList() {
		TestGame yui = TestGame.ReturningPlayer("Yui");
		GameServer.Player yuiPlayer = Me();
		TestGame tao = TestGame.ReturningPlayer("Tao");
		GameServer.Player taoPlayer = Me();
		SendRequest(tao, yuiPlayer.UserId);

		yui = LogIn(yui);
		// List is used here only to open the incoming list; its screen is not checked.
		List(yui, 430);
		yui.Run("click PlayerListContent.ItemTapped 0", "wait 1");
		// Tao withdraws the request on his own device while Yui's screen still shows it.
		lock (TestGame.Server.State) taoPlayer.SentRequests.Remove(yuiPlayer.PlayerId);
		yui.Run("click FriendInfoContent.FirstButtonTapped", "wait 1");
		// The accept fails, a second dialog reports the refreshed friend data, and the game stays
		// on FriendPermit with Tao gone, while Yui gains no friend on the server.
		Assert.Contains("フレンド承認に失敗しました。", yui.Screen());
		yui.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.Contains("フレンド情報を更新しました。", yui.Screen());
		yui.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.Equal(ContentTypes.FriendPermit, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.DoesNotContain("nameText: Tao", yui.Screen());
		Assert.Empty(yuiPlayer.Friends);
	}
}
