// Quests: from the home through area, school, quest, helper and team to the quest start and the Battle scene.
using System.Linq;
using Xunit;

public class QuestTests {
	/// <summary>Home → QuestArea → QuestSchool → QuestList → QuestHelper → QuestDetail, each time the first row.</summary>
	static readonly string[] ToStoryQuestDetail = {
		"click HomeContent.QuestButtonTapped", "wait 1", "click ListContent.ItemTapped 0", "wait 1", "click ListContent.ItemTapped 0", "wait 1",
		"click QuestIndentListContent.ItemTapped 0", "wait 2", "click PlayerListContent.ItemTapped 0", "wait 1",
	};

	/// <summary>Another player, so that the helper list has someone to offer.</summary>
	static void AddHelper() {
		// All three quest tests call this first, so the helper row tapped on the way to the quest
		// detail exists; the server's State is locked while the player is added.
		lock (TestGame.Server.State) TestGame.Server.State.NewPlayer("Sukeda");
	}

	static GameServer.Player ServerPlayer() {
		return TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
	}

	[Fact]
	public void AStoryQuestStartReachesTheBattleWithTheQuestsWaves() {
		AddHelper();
		TestGame game = TestGame.ReturningPlayer("Ichiro");
		GameServer.Player player = ServerPlayer();
		int stamina = player.Stamina;
		game.Run(ToStoryQuestDetail);
		Assert.Contains("Canvas/Contents/QuestDetail/questTitleText: 校門の決闘", game.Screen());
		game.Run("click QuestDetailContent.BattleButtonTapped");
		Assert.True(game.Until(() => game.Scene == "Battle"));

		QuestStartResponse battle = DataManager.Instance.BattleData;
		GameServer.QuestBattleDefinition quest = GameServer.QuestBattleDefinition.Find(1, false);
		Assert.Equal(1, battle.QuestID);
		// The battle's waves must list the same enemy unit ids, wave by wave and in the same
		// order, as the server's non-event definition of quest 1.
		Assert.Equal(quest.Waves.Select(w => w.Enemies.Select(e => e.UnitId)), battle.BattleList.Select(b => b.EnemyList.Select(e => e.UnitID)));
		Assert.False(DataManager.Instance.IsEventQuest);
		// Starting the quest costs 5 stamina on the server.
		Assert.Equal(stamina - 5, player.Stamina);
		// The identifier handed to the battle matches the one the server stored for this start.
		Assert.Equal(battle.QuestIdentifier, player.QuestIdentifier);
	}

	[Fact]
	public void AStartWithTooLittleStaminaOffersTheRefillAndRefusesItWithTooFewDiamonds() {
		AddHelper();
		TestGame first = TestGame.ReturningPlayer("Jiro");
		GameServer.Player player = ServerPlayer();
		// Stamina 2 with StaminaAt set to now leaves no time to recover before the start, and 4
		// free diamonds are too few for the refill.
		player.Stamina = 2;
		player.StaminaAt = System.DateTime.UtcNow;
		player.FreePoint = 4;
		// The game starts again and reads the player's stamina and diamonds.
		TestGame game = new TestGame(first.DataDir);
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped");
		game.Run(ToStoryQuestDetail);

		game.Run("click QuestDetailContent.BattleButtonTapped", "wait 1");
		Assert.Contains("スタミナが足りません", game.Screen());
		// The left button takes the refill offer, which then fails for want of diamonds.
		game.Run("click NLModalWindow.LeftButtonTapped", "wait 1");
		Assert.Contains("ダイヤが足りません。", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		// The game stays in Main, nothing was spent, and no quest was started on the server.
		Assert.Equal("Main", game.Scene);
		Assert.Equal(2, player.Stamina);
		Assert.Equal(4, player.Point);
		Assert.Null(player.QuestInProgress);
	}

	[Fact]
	public void AnEventQuestStartCarriesIsEvent() {
		AddHelper();
		TestGame game = TestGame.ReturningPlayer("Saburo");
		// The event list's first entry leads to the quest list, whose first quest is 101.
		game.Run("click HomeContent.EventQuestButtonTapped", "wait 1", "click ListContent.ItemTapped 0", "wait 1");
		Assert.Contains("Canvas/Contents/EventQuestList/listContent/scroll/content/itemBase 0/titleText: 記念試合", game.Screen());
		game.Run("click QuestIndentListContent.ItemTapped 0", "wait 2", "click PlayerListContent.ItemTapped 0", "wait 1",
			"click QuestDetailContent.BattleButtonTapped");
		Assert.True(game.Until(() => game.Scene == "Battle"));

		GameServer.Player player = ServerPlayer();
		// The server records 101 as the quest in progress and flags it as an event; the game's
		// battle data agrees.
		Assert.Equal(101, player.QuestInProgress);
		Assert.True(player.QuestInProgressIsEvent);
		Assert.True(DataManager.Instance.IsEventQuest);
		Assert.Equal(101, DataManager.Instance.BattleData.QuestID);
	}
}
