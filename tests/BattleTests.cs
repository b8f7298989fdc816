// Battle: a quest from its first turn (taps on the board) to the result and back to Main, won and lost.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BattleTests {
	/// <summary>Home → QuestArea → QuestSchool → QuestList → QuestHelper → QuestDetail (quest 1) → the quest start.</summary>
	static readonly string[] ToFirstQuestBattle = {
		"click HomeContent.QuestButtonTapped", "wait 1", "click ListContent.ItemTapped 0", "wait 1", "click ListContent.ItemTapped 0", "wait 1",
		"click QuestIndentListContent.ItemTapped 0", "wait 2", "click PlayerListContent.ItemTapped 0", "wait 1", "click QuestDetailContent.BattleButtonTapped",
	};

	/// <summary>Another player who signed up (with the starting units), so that the helper list offers someone with a leader.</summary>
	static void AddHelper() {
		TestGame.Server.Answer("user_entry", new Dictionary<string, string> { { "nickname", "Sukeda" } });
	}

	static GameServer.Player ServerPlayer() {
		return TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
	}

	/// <summary>The game in a battle of quest 1 (the player set up first by the given change to its server state), at its first player turn.</summary>
	static TestGame InFirstQuestBattle(string name, System.Action<GameServer.Player> setup = null) {
		AddHelper();
		TestGame game = TestGame.ReturningPlayer(name);
		if (setup != null) {
			setup(ServerPlayer());
			// The game starts again and reads the changed player.
			game = new TestGame(game.DataDir);
			game.Run("wait 1", "tap 300 500");
			Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
			game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped");
		}
		game.Run(ToFirstQuestBattle);
		Assert.True(game.Until(() => game.Scene == "Battle"));
		Assert.True(game.Until(CanShoot, 60));
		return game;
	}

	/// <summary>The battle takes a tap: the player's turn, the controller waiting for the next shot.</summary>
	static bool CanShoot() {
		BattleManager battle = TestGame.Find<BattleManager>();
		BattleController controller = TestGame.Find<BattleController>();
		return battle != null && controller != null && battle.PlayerTurn && controller.IsActive;
	}

	/// <summary>The coin on the board nearest its centre, and the screen point the battle camera shows it at.</summary>
	static string TapOnACoin(out BaseCoinSlammer coin) {
		Rect board = BattleBridgeManager.Instance.StageRect;
		coin = Object.FindObjectsOfType<BaseCoinSlammer>().Where(c => c.IsActive && !c.IsMoving)
			.OrderBy(c => (new Vector2(c.transform.position.x, c.transform.position.z) - board.center).sqrMagnitude).First();
		Vector3 screen = GameObject.Find("BattleCamera").GetComponent<Camera>().WorldToScreenPoint(coin.transform.position);
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0:F0} {1:F0}", screen.x, screen.y);
	}

	static int GaugePoints(TestGame game, int playerNo) {
		Match m = Regex.Match(game.Screen(), "PlayerIconUI/PlayerIcon" + playerNo + "/pointGaugeText: (\\d+)");
		return m.Success ? int.Parse(m.Groups[1].Value) : -1;
	}

	[Fact]
	public void AShotOnACoinFlipsItAndGivesTheShooterGaugePoints() {
		TestGame game = InFirstQuestBattle("Ichiro");
		Assert.Equal(0, GaugePoints(game, 1));

		game.Run(TapOnACoin(out BaseCoinSlammer coin));
		// The first shooter's slammer lands on the Ground, hits the coin and flips it; its orb carries the points.
		Assert.True(game.Until(() => coin == null || coin.IsClean, 10));
		Assert.True(game.Until(() => GaugePoints(game, 1) > 0, 10));
		Assert.Equal(0, GaugePoints(game, 2));
	}

	[Fact]
	public void AWonQuestsResultReachesDataManagerAndTheNextQuestOpens() {
		TestGame game = InFirstQuestBattle("Jiro");
		GameServer.Player player = ServerPlayer();
		int money = player.Money;

		// Every shot lands on a coin until both waves are beaten and the result shows its rewards.
		Assert.True(game.Until(() => {
			if (CanShoot()) game.Run(TapOnACoin(out BaseCoinSlammer coin));
			return game.Screen().Contains("BattleResult/RewardWindow/Count: ");
		}, 600));
		Assert.Equal("Battle", game.Scene);
		QuestResultClearResponse result = DataManager.Instance.QuestResult;
		string screen = game.Screen();
		Assert.Contains("BattleResult/ResultPanel/RewardGold: " + result.AddMoney, screen);
		Assert.Contains("BattleResult/ResultPanel/RewardExp: " + result.AddExec, screen);
		Assert.Equal(result.UnitList.Count, Regex.Matches(screen, "ResultPanel/Units/UnitSlot\\(Clone\\)/bottomText").Count);
		// The reward window shows the money, the exp and each unit gained, one OK each, then the helper panel.
		foreach (int count in new[] { result.AddMoney, result.AddExec }.Concat(result.UnitList.Select(u => 1))) {
			Assert.Contains("BattleResult/RewardWindow/Count: ×" + count, game.Screen());
			game.Run("click BattleResultController.FirstOkButtonTapped", "wait 1");
		}
		Assert.Contains("BattleResult/FriendRequestPanel/HelperName: Sukeda", game.Screen());
		game.Run("click BattleResultController.SecondOkButtonTapped");
		Assert.True(game.Until(() => game.Scene == "Main"));

		Assert.Equal(1, result.QuestId);
		Assert.Equal(2, result.NextQuestId);
		Assert.True(DataManager.Instance.GetQuestDataOfId(1).IsClear);
		Assert.True(DataManager.Instance.GetQuestDataOfId(2).IsRelease);
		Assert.Equal(money + result.AddMoney, DataManager.Instance.Money);
		Assert.Equal(money + result.AddMoney, player.Money);
		Assert.Contains(1, player.ClearedQuests);
		Assert.Null(player.QuestInProgress);
	}

	[Fact]
	public void ALostQuestOffersTheContinueAndRefusesItWithTooFewDiamonds() {
		// A party of one hit point each (the helper's leader too), and no diamonds.
		TestGame game = InFirstQuestBattle("Saburo", p => {
			GameServer.Player helper = TestGame.Server.State.Players.Last(x => x.NickName == "Sukeda");
			foreach (GameServer.Unit unit in p.Units.Concat(helper.Units)) unit.Hp = 1;
			p.FreePoint = 0;
			p.PaidPoint = 0;
		});
		GameServer.Player player = ServerPlayer();

		// Shots until the enemies' first attack takes the party's last hit points.
		Assert.True(game.Until(() => {
			if (CanShoot()) game.Run("tap 66 72");
			return game.Screen().Contains("dialog:");
		}, 300));
		Assert.Contains("ダイヤ１個でHP全回復\n所持ダイヤ数:0個", game.Screen());
		game.Run("click NLModalWindow.LeftButtonTapped", "wait 1");
		Assert.Contains("ダイヤが不足しています。", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped");
		Assert.True(game.Until(() => game.Scene == "Main", 60));

		Assert.Null(player.QuestInProgress);
		Assert.DoesNotContain(1, player.ClearedQuests);
		Assert.Equal(0, player.Point);
	}
}
