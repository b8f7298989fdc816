using System.Linq;
using UnityEngine;
using Xunit;

// The units: the list and its order, the detail's lock, the sale.
public class UnitTests {
	/// <summary>A returning player who also owns units of these master ids outside the decks (given by the server, then a new start).</summary>
	static TestGame PlayerWithSpareUnits(string nickName, params int[] unitIds) {
		TestGame first = TestGame.ReturningPlayer(nickName);
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		foreach (int unitId in unitIds) player.Units.Add(GameServer.UserApi.NewUnit(TestGame.Server.State, TestGame.Server.Master, unitId));
		return Restart(first);
	}

	/// <summary>The game started again on the same device (same save data), into Main.</summary>
	static TestGame Restart(TestGame before) {
		TestGame game = new TestGame(before.DataDir);
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped", "wait 1");
		return game;
	}

	static GameServer.Player ServerPlayer() {
		return TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
	}

	// The starting units (in the deck) come first in the default order (the order they were got); spare units follow.
	const int FirstSpareItem = GameServer.UserApi.StartUnitCount;

	[Fact]
	public void SortingByRarityPutsTheRarestFirstAndALongPressOpensItsDetail() {
		TestGame game = PlayerWithSpareUnits("Ao", 131);
		game.Run("click MenuContent.MenuButtonTapped 100", "wait 1", "click MenuContent.MenuButtonTapped 110", "wait 1",
			"click SlammerListContent.OrderButtonTapped", "click SlammerSortWindow.SortButtonTapped 2", "wait 1");
		Assert.Equal(SortTypes.Rare, DataManager.Instance.SortType);
		Assert.Contains("SlammerList/listContent/scroll/content/itemBase 0/icon/bottomText: 5", game.Screen());
		game.Run("click IconListContent.ItemLongPressed 0", "wait 1");
		Assert.Contains("SlammerDetail/detailController/nameText: カイト", game.Screen());
	}

	[Fact]
	public void ASaleRemovesTheUnitsAndPaysTheirPrice() {
		TestGame game = PlayerWithSpareUnits("Beni", 1, 131);
		GameServer.Player player = ServerPlayer();
		long[] sold = player.Units.Skip(FirstSpareItem).Select(u => u.UniqueId).ToArray();
		int moneyBefore = player.Money;
		game.Run("click MenuContent.MenuButtonTapped 100", "wait 1", "click MenuContent.MenuButtonTapped 160", "wait 1",
			"click IconListContent.ItemTapped " + FirstSpareItem, "click IconListContent.ItemTapped " + (FirstSpareItem + 1), "wait 0.5");
		// rarity 1 and 5 at level 1: 100 × rarity + 50 × level each
		Assert.Contains("SellSlammer/totalMoneyText: 700", game.Screen());
		game.Run("click SellSlammerContent.SellButtonTapped", "wait 1", "click NLModalWindow.LeftButtonTapped", "wait 3");
		Assert.Equal(moneyBefore + 700, player.Money);
		Assert.Equal(player.Money, DataManager.Instance.Money);
		Assert.DoesNotContain(player.Units, u => sold.Contains(u.UniqueId));
		Assert.All(sold, id => Assert.Null(DataManager.Instance.GetUnitDataOfId(id)));
		Assert.Contains("SellSlammer/listContent/countText: " + FirstSpareItem + " / ", game.Screen());
	}

	[Fact]
	public void ALockedUnitCannotBePickedForSale() {
		TestGame game = PlayerWithSpareUnits("Cha", 2);
		string item = FirstSpareItem.ToString();
		game.Run("click MenuContent.MenuButtonTapped 100", "wait 1", "click MenuContent.MenuButtonTapped 160", "wait 1",
			"click IconListContent.ItemTapped " + item, "wait 0.5");
		Assert.Contains("SellSlammer/selectCountText: 1", game.Screen());
		// Locked from its detail while picked: it leaves the selection, and a tap no longer picks it.
		game.Run("click IconListContent.ItemLongPressed " + item, "wait 1", "click SlammerDetailContent.LockButtonTapped",
			"click SlammerDetailContent.ReturnButtonTapped", "wait 1");
		Assert.Contains("SellSlammer/selectCountText: 0", game.Screen());
		game.Run("click IconListContent.ItemTapped " + item, "wait 0.5");
		Assert.Contains("SellSlammer/selectCountText: 0", game.Screen());
		// The deck's units cannot be picked either.
		game.Run("click IconListContent.ItemTapped 0", "wait 0.5");
		Assert.Contains("SellSlammer/selectCountText: 0", game.Screen());
	}

	[Fact]
	public void ALockSurvivesAReloadOfTheSaveData() {
		TestGame game = PlayerWithSpareUnits("Dai", 3);
		long id = ServerPlayer().Units[FirstSpareItem].UniqueId;
		game.Run("click MenuContent.MenuButtonTapped 100", "wait 1", "click MenuContent.MenuButtonTapped 110", "wait 1",
			"click IconListContent.ItemLongPressed " + FirstSpareItem, "wait 1", "click SlammerDetailContent.LockButtonTapped",
			"click SlammerDetailContent.ReturnButtonTapped", "wait 1");
		TestGame again = Restart(game);
		Assert.True(DataManager.Instance.GetUnitDataOfId(id).Locked);
		again.Run("click MenuContent.MenuButtonTapped 100", "wait 1", "click MenuContent.MenuButtonTapped 110", "wait 1",
			"click IconListContent.ItemLongPressed " + FirstSpareItem, "wait 1");
		Assert.Contains("SlammerDetail/detailController/lockText: ロック中", again.Screen());
	}
}
