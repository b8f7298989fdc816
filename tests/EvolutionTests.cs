using System.Linq;
using UnityEngine;
using Xunit;

// Evolution and fusion: the screens from the slammer menu, the server's unit_evolution and unit_mix.
public class EvolutionTests {
	// The starting units (in deck 1) come first in the lists' default order; spare units follow.
	const int FirstSpareItem = GameServer.UserApi.StartUnitCount;

	/// <summary>A returning player who also owns units of these master ids (given by the server), before the game is started again.</summary>
	static GameServer.Player GiveUnits(TestGame first, params int[] unitIds) {
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		foreach (int unitId in unitIds) player.Units.Add(GameServer.UserApi.NewUnit(TestGame.Server.State, TestGame.Server.Master, unitId));
		return player;
	}

	/// <summary>The game started again on the same device, into Main.</summary>
	static TestGame Restart(TestGame before) {
		TestGame game = new TestGame(before.DataDir);
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped", "wait 1");
		return game;
	}

	/// <summary>A player with a max-level unit 25 (it evolves into 26 with one unit 1 and one unit 2 for 1000 G) and those materials.</summary>
	static GameServer.Player EvolvablePlayer(string nickName, out TestGame first) {
		first = TestGame.ReturningPlayer(nickName);
		GameServer.Player player = GiveUnits(first, 25, 1, 2);
		player.Units[FirstSpareItem].Level = 40;
		return player;
	}

	static void OpenEvolutionOfFirstSpare(TestGame game) {
		game.Run("click MenuContent.MenuButtonTapped 100", "wait 1", "click MenuContent.MenuButtonTapped 150", "wait 1",
			"click IconListContent.ItemTapped " + FirstSpareItem, "wait 1");
	}

	[Fact]
	public void AnEvolutionReplacesTheBaseInItsDeckAndConsumesTheMaterialsAndMoney() {
		GameServer.Player player = EvolvablePlayer("Eiji", out TestGame first);
		long[] before = player.Units.Skip(FirstSpareItem).Select(u => u.UniqueId).ToArray();
		long baseId = before[0];
		player.Decks[0].Unit3 = baseId;
		int moneyBefore = player.Money;
		TestGame game = Restart(first);
		OpenEvolutionOfFirstSpare(game);
		Assert.Contains("Evolution/messageText: 進化可能", game.Screen());
		game.Run("click EvolutionContent.ConfirmButtonTapped", "wait 0.5", "click NLModalWindow.LeftButtonTapped", "wait 10");
		Assert.Contains("EvolutionResult/nameText: 覚醒リュウジ", game.Screen());

		GameServer.Unit evolved = player.Units.Single(u => u.UnitId == 26);
		Assert.DoesNotContain(player.Units, u => before.Contains(u.UniqueId));
		Assert.Equal(moneyBefore - 1000, player.Money);
		Assert.Equal(player.Money, DataManager.Instance.Money);
		Assert.All(before, id => Assert.Null(DataManager.Instance.GetUnitDataOfId(id)));
		Assert.Equal(26, DataManager.Instance.GetUnitDataOfId(evolved.UniqueId).UnitID);
		// The deck keeps its place for the evolved unit, on the server and in the game.
		Assert.Equal(evolved.UniqueId, player.Decks[0].Unit3);
		Assert.Equal(evolved.UniqueId, DataManager.Instance.GetUnitDeckOfNo(1).Unit3UniqueId);
		Assert.Equal(26, DataManager.Instance.GetUnitDeckOfNo(1).Unit3.UnitID);
	}

	[Fact]
	public void AnEvolutionIsRefusedWhenTheMoneyIsNoLongerThere() {
		GameServer.Player player = EvolvablePlayer("Fumi", out TestGame first);
		long[] before = player.Units.Skip(FirstSpareItem).Select(u => u.UniqueId).ToArray();
		TestGame game = Restart(first);
		OpenEvolutionOfFirstSpare(game);
		// Spent elsewhere after the game read its money: the server finds too little.
		player.Money = 999;
		game.Run("click EvolutionContent.ConfirmButtonTapped", "wait 0.5", "click NLModalWindow.LeftButtonTapped", "wait 2");
		string screen = game.Screen();
		Assert.Contains("dialog:", screen);
		Assert.Contains("所持金が足りません", screen);
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.Equal(999, player.Money);
		Assert.All(before, id => Assert.NotNull(player.FindUnit(id)));
		Assert.All(before, id => Assert.NotNull(DataManager.Instance.GetUnitDataOfId(id)));
		Assert.Equal(ContentTypes.Evolution, ContentsManager.Instance.CurrentContent.ContentType);
	}

	[Fact]
	public void AFusionRaisesTheBasesExpAndTakesTheMaterialsAndGold() {
		TestGame first = TestGame.ReturningPlayer("Gen");
		GameServer.Player player = GiveUnits(first, 1, 2);
		GameServer.Unit baseUnit = player.Units[0];
		long[] materials = player.Units.Skip(FirstSpareItem).Select(u => u.UniqueId).ToArray();
		int moneyBefore = player.Money;
		TestGame game = Restart(first);
		// Base: the first starting unit (タケシ, attribute 0, level 1). The material list leaves the base out.
		game.Run("click MenuContent.MenuButtonTapped 100", "wait 1", "click MenuContent.MenuButtonTapped 140", "wait 1",
			"click IconListContent.ItemTapped 0", "wait 1", "click MixedContent.MaterialSelectButtonTapped", "wait 1",
			"click IconListContent.ItemTapped " + (FirstSpareItem - 1), "click IconListContent.ItemTapped " + FirstSpareItem,
			"click MixedSelectContent.ConfirmButtonTapped", "wait 1");
		// unit 1 (rarity 1, same attribute: 120 x 1.5) + unit 2 (rarity 2: 220); 100 G a level each
		string screen = game.Screen();
		Assert.Contains("Mixed/totalExpText: 400", screen);
		Assert.Contains("Mixed/totalPriceText: 200", screen);
		Assert.Contains("Mixed/levelAfterText: 5", screen);
		game.Run("click MixedContent.ConfirmButtonTapped", "wait 0.5", "click NLModalWindow.LeftButtonTapped", "wait 5");
		screen = game.Screen();
		int gained = screen.Contains("獲得経験値 2倍") ? 800 : screen.Contains("獲得経験値 1.5倍") ? 600 : 400;
		Assert.Equal(gained, baseUnit.Exp);
		Assert.Equal(gained == 800 ? 6 : 5, baseUnit.Level);
		Assert.Contains("MixedResult/levelText: " + baseUnit.Level, screen);
		Assert.Equal(moneyBefore - 200, player.Money);
		Assert.DoesNotContain(player.Units, u => materials.Contains(u.UniqueId));
		UnitData mixed = DataManager.Instance.GetUnitDataOfId(baseUnit.UniqueId);
		Assert.Equal(gained, mixed.Exp);
		Assert.Same(mixed, DataManager.Instance.GetUnitDeckOfNo(1).Unit1);
		Assert.All(materials, id => Assert.Null(DataManager.Instance.GetUnitDataOfId(id)));
		Assert.Equal(player.Money, DataManager.Instance.Money);
	}
}
