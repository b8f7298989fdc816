// Enemies: a quest of the tests' own (put in the server's quest table for the test's length) played from the title:
// an enemy's turn hits a player through a first-commit routine; a pre-action hits before the first turn.
using System;
using System.Linq;
using GameServer;
using Xunit;

public class EnemyTests {
	/// <summary>Home → QuestArea → QuestSchool → QuestList → QuestHelper → QuestDetail (quest 1), then the start.</summary>
	static readonly string[] StartQuest1 = {
		"click HomeContent.QuestButtonTapped", "wait 1", "click ListContent.ItemTapped 0", "wait 1", "click ListContent.ItemTapped 0", "wait 1",
		"click QuestIndentListContent.ItemTapped 0", "wait 2", "click PlayerListContent.ItemTapped 0", "wait 1",
		"click QuestDetailContent.BattleButtonTapped",
	};
	/// <summary>A tap on the board (the middle of the screen).</summary>
	const string BoardTap = "tap 320 568";

	/// <summary>Plays quest 1 with one enemy of unit 52 (hp 2400, atk 450) that has the given actions, from the title to the
	/// Battle scene's setup; the quest's own battles are put back afterwards.</summary>
	static void WithEnemy((int Type, int Turn)[] actions, Action<TestGame> play) {
		int index = Array.FindIndex(QuestBattleDefinition.All, q => q.QuestId == 1 && !q.IsEvent);
		QuestBattleDefinition saved = QuestBattleDefinition.All[index];
		QuestBattleDefinition.All[index] = new QuestBattleDefinition { QuestId = 1, Waves = new[] {
			new WaveDefinition { Slammers = new[] { (1, 0.25f), (2, 0.25f), (3, 0.25f), (4, 0.25f) }, Enemies = new[] {
				new EnemyDefinition { UnitId = 52, X = 0f, Y = 0f, Strength = 3f, Actions = actions } } } } };
		try {
			lock (TestGame.Server.State) TestGame.Server.State.NewPlayer("Sukeda");
			TestGame game = TestGame.ReturningPlayer("Ichiro");
			game.Run(StartQuest1);
			Assert.True(game.Until(() => game.Scene == "Battle" && EnemyManager.Instance != null && EnemyManager.Instance.IsActive));
			play(game);
		} finally {
			QuestBattleDefinition.All[index] = saved;
		}
	}

	/// <summary>What a hit of the enemy at this rate may take from the party: one value per player (the target is random),
	/// with the attribute matchup the damage rule gives (1.5 against the weak, 0.7 against the strong).</summary>
	static int[] PossibleHits(EnemyComponent enemy, float rate) {
		return PlayerManager.Instance.GetAllPlayers().Select(p => {
			double damage = (double)enemy.Data.Attack * rate;
			if (p.PlayerWeakAttribute == enemy.EnemyAttribute) damage *= 1.5;
			else if (p.PlayerStrongAttribute == enemy.EnemyAttribute) damage *= 0.7;
			return (int)damage;
		}).ToArray();
	}

	/// <summary>Taps the board while it is the players' turn, until the turn passes to the enemies.</summary>
	static void PlayTheTurn(TestGame game) {
		Assert.True(game.Until(() => BattleBridgeManager.Instance.PlayerTurn, 60));
		for (int i = 0; i < 30 && BattleBridgeManager.Instance.PlayerTurn; i++) game.Run(BoardTap, "wait 2");
		Assert.False(BattleBridgeManager.Instance.PlayerTurn);
	}

	[Fact]
	public void AnEnemyTurnHitsAPlayerThroughItsAttackRoutine() {
		// EnemyAction36: the caption 腕試し, then one hit at twice the attack (three times below half hp).
		WithEnemy(new[] { (36, 1) }, game => {
			EnemyComponent enemy = EnemyManager.Instance.GetAllEnemies().Single();
			PlayTheTurn(game);
			Assert.True(game.Until(() => game.Screen().Contains("Canvas/EnemyUI/ActionMessage: 腕試し"), 30));
			int hp = PlayerManager.Instance.CurrentHp;
			float rate = enemy.HpRatio >= 0.5f ? 2f : 3f;
			Assert.True(game.Until(() => PlayerManager.Instance.CurrentHp < hp, 10));
			Assert.Contains(hp - PlayerManager.Instance.CurrentHp, PossibleHits(enemy, rate));
		});
	}

	[Fact]
	public void APreActionHitsBeforeTheFirstTurn() {
		// Turn 0 in the master data is a pre-action: EnemyAction37 (a poisoned hit at the normal rate) before the first turn.
		WithEnemy(new[] { (37, 0) }, game => {
			EnemyComponent enemy = EnemyManager.Instance.GetAllEnemies().Single();
			Assert.True(game.Until(() => BattleBridgeManager.Instance.PlayerTurn, 60));
			Assert.Contains(PlayerManager.Instance.MaxHp - PlayerManager.Instance.CurrentHp, PossibleHits(enemy, 1f));
		});
	}
}
