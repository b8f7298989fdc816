/*
 * Checks the present box and the mission rewards by comparing DataManager's local lists with the
 * server player's records after scripted receives. Restart relaunches a device from its data
 * folder into Main so that lists changed on the server are fetched anew; tests that seed presents
 * or cleared quests on the server call it before looking. OpenPresent finds a present by title and
 * opens its detail, returning the present's Id for later lookups. Server.Answer sends a request
 * straight to the server, outside the game.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Presents and missions: the present box (one, all, and the server's refusals) and the mission list.
public class PresentTests {
	static GameServer.Player Player() { return TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value); }

	/// <summary>The same device started again from the title into Main (the lists are fetched anew).</summary>
	static TestGame Restart(TestGame game) {
		TestGame again = new TestGame(game.DataDir);
		again.Run("wait 1", "tap 300 500");
		Assert.True(again.Until(() => again.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		// Closes the information window before handing the game back, so callers start with no
		// modal open.
		again.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped");
		return again;
	}

	/// <summary>Opens the present list and the detail of the present with that title.</summary>
	static int OpenPresent(TestGame game, string title) {
		game.Run("click HomeContent.PresentListButtonTapped", "wait 1");
		// First throws if no present has that title, so a missing seed fails here; Index is the
		// row position used by ItemTapped, while Id is matched against GetPresentDataById and the
		// server's PresentId.
		PresentPageListNodeData row = DataManager.Instance.GetPresentNodeList().First(x => x.Title == title);
		game.Run("click PresentPageListContent.ItemTapped " + row.Index, "wait 1");
		Assert.Equal(ContentTypes.PresentDetail, ContentsManager.Instance.CurrentContent.ContentType);
		return row.Id;
	}

	[Fact]
	public void ReceivingOnePresentAddsItsRewardAndRemovesIt() {
		TestGame game = TestGame.ReturningPlayer("Mika");
		// These counts are taken before the receive, so the welcome present can be checked for
		// adding 50 diamonds and leaving one present fewer.
		int dia = DataManager.Instance.Dia, presents = DataManager.Instance.PresentList.Count;
		int id = OpenPresent(game, "ようこそ！");
		Assert.Contains("Canvas/Contents/PresentDetail/titleText: ようこそ！", game.Screen());
		// With a trailing "screen" step, Run returns the dialog's text.
		string dialog = game.Run("click PresentDetailContent.GetButtonTapped", "wait 1", "screen");
		Assert.Contains("ダイヤ 50個", dialog);
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");

		Assert.Equal(ContentTypes.PresentList, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Equal(dia + 50, DataManager.Instance.Dia);
		// Both sides agree afterwards: local Dia equals the server's Point, and the present is
		// gone from DataManager and from the server player.
		Assert.Equal(Player().Point, DataManager.Instance.Dia);
		Assert.Null(DataManager.Instance.GetPresentDataById(id));
		Assert.Equal(presents - 1, DataManager.Instance.PresentList.Count);
		Assert.DoesNotContain(Player().Presents, x => x.PresentId == id);
		Assert.DoesNotContain("ようこそ！", game.Screen());
	}

	[Fact]
	public void ReceiveAllEmptiesTheBox() {
		TestGame game = TestGame.ReturningPlayer("Nana");
		GameServer.Player player = Player();
		int unitId = player.Units[0].UnitId, units = player.Units.Count;
		// Seeds a one-unit present on the server for a unit id the player already owns; the
		// restart then lets the game fetch it.
		GameServer.UserApi.AddPresent(TestGame.Server.State, player, 0, unitId, 1, "スラマー", "");
		game = Restart(game);
		game.Run("click HomeContent.PresentListButtonTapped", "wait 1", "click PresentListContent.AllGetButtonTapped", "wait 1");
		Assert.Contains("スラマー 1体", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");

		Assert.Empty(DataManager.Instance.PresentList);
		Assert.Empty(player.Presents);
		// Receive-all handled the unit present: the box grew by one unit, and money and diamonds
		// still match the server.
		Assert.Equal(units + 1, player.Units.Count);
		Assert.Equal(player.Money, DataManager.Instance.Money);
		Assert.Equal(player.Point, DataManager.Instance.Dia);
		Assert.DoesNotContain("itemBase 0/titleText", game.Screen());
	}

	[Fact]
	public void AMetMissionShowsAsDoneAndItsRewardArrivesAsAPresent() {
		TestGame game = TestGame.ReturningPlayer("Rin");
		GameServer.Player player = Player();
		// Marks quest 1 as cleared on the server so that its mission is met after the restart.
		player.ClearedQuests.Add(1);
		game = Restart(game);
		game.Run("click HomeContent.MissionListButtonTapped", "wait 1");
		// The met mission is missing from the list as first shown and appears only after the
		// filter button is tapped.
		Assert.DoesNotContain("校門の決闘", game.Screen());
		game.Run("click MissionListContent.FilterButtonTapped", "wait 1");
		string screen = game.Screen();
		Assert.Contains("itemBase 0/nameText: クエスト「校門の決闘」をクリア", screen);
		Assert.Contains("itemBase 0/progressText: 1 / 1", screen);
		// The other mission's name stays out of the filtered list.
		Assert.DoesNotContain("屋上の番長", screen);

		// Single fails if the reward was granted twice or not at all; it is a money present of
		// 500.
		PresentData reward = DataManager.Instance.PresentList.Single(x => x.Title == GameServer.PresentApi.MissionRewardTitle);
		Assert.Equal(PresentTypes.Money, reward.PresentType);
		Assert.Equal(500, reward.Count);
		// Asking again gives it no second time.
		TestGame.Server.Answer("present_list", new Dictionary<string, string> { { "player_id", player.PlayerId.ToString() } });
		Assert.Single(player.Presents, x => x.Title == GameServer.PresentApi.MissionRewardTitle);
	}

	[Fact]
	public void AUnitPresentWithAFullUnitBoxIsRefusedAndStays() {
		TestGame game = TestGame.ReturningPlayer("Sora");
		GameServer.Player player = Player();
		GameServer.UserApi.AddPresent(TestGame.Server.State, player, 0, player.Units[0].UnitId, 1, "スラマー", "");
		// The box is capped at the current unit count, so any unit present overflows it and the
		// server refuses with code 21.
		player.MaxUnitCount = player.Units.Count;
		game = Restart(game);
		int id = OpenPresent(game, "スラマー");
		Assert.Contains("code:21", game.Run("click PresentDetailContent.GetButtonTapped", "wait 1", "screen"));
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");

		Assert.Equal(ContentTypes.PresentList, ContentsManager.Instance.CurrentContent.ContentType);
		// The present stays on both sides and no unit was added.
		Assert.NotNull(DataManager.Instance.GetPresentDataById(id));
		Assert.Contains(player.Presents, x => x.PresentId == id);
		Assert.Equal(player.MaxUnitCount, player.Units.Count);
	}

	[Fact]
	public void APresentReceivedElsewhereIsRefusedAndTheListIsFetchedAgain() {
		TestGame game = TestGame.ReturningPlayer("Yuki");
		int id = OpenPresent(game, "ようこそ！");
		// The present is received through the server directly after the game has opened its
		// detail, so the game's tap then asks for a present that is already taken.
		TestGame.Server.Answer("present_get", new Dictionary<string, string> { { "player_id", Player().PlayerId.ToString() }, { "present_id", id.ToString() } });
		Assert.Contains("受取済のプレゼントです", game.Run("click PresentDetailContent.GetButtonTapped", "wait 1", "screen"));
		// Closing the refusal brings up a second dialog about the refetched presents; afterwards
		// the list no longer holds the taken present.
		Assert.Contains("プレゼント情報を更新しました", game.Run("click NLModalWindow.SingleButtonTapped", "wait 1", "screen"));
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");

		Assert.Equal(ContentTypes.PresentList, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Null(DataManager.Instance.GetPresentDataById(id));
		Assert.DoesNotContain("ようこそ！", game.Screen());
	}
}
