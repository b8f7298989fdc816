// Battle: a quest from its first turn to the result and back to Main (probe, being written).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class BattleTests {
	readonly ITestOutputHelper output;
	public BattleTests(ITestOutputHelper output) { this.output = output; }

	static readonly string[] ToStoryQuestBattle = {
		"click HomeContent.QuestButtonTapped", "wait 1", "click ListContent.ItemTapped 0", "wait 1", "click ListContent.ItemTapped 0", "wait 1",
		"click QuestIndentListContent.ItemTapped 0", "wait 2", "click PlayerListContent.ItemTapped 0", "wait 1", "click QuestDetailContent.BattleButtonTapped",
	};

	static object F(object o, string name) {
		for (Type t = o.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(o);
		}
		return "?";
	}

	[Fact]
	public void Probe() {
		lock (TestGame.Server.State) TestGame.Server.State.NewPlayer("Sukeda");
		TestGame game = TestGame.ReturningPlayer("Ichiro");
		game.Run(ToStoryQuestBattle);
		Assert.True(game.Until(() => game.Scene == "Battle"));
		Assert.True(game.Until(() => TestGame.Find<BattleManager>().PlayerTurn && (bool)F(TestGame.Find<BattleController>(), "isActive"), 60));
		game.Run("tap 320 365");
		for (int i = 0; i < 40; i++) {
			game.Run("wait 0.1");
			SlammerPlayer sp = (SlammerPlayer)F(TestGame.Find<BattleController>(), "attackerSlammer");
			SlammerPlayer p1 = PlayerManager.Instance.GetPlayerOfNo(1);
			SlammerComponent sc = (SlammerComponent)F(p1, "slammer");
			output.WriteLine($"pos={sc.transform.position} vel={sc._Rigidbody.velocity} kin={sc._Rigidbody.isKinematic} allow={F(sc, "allowAttack")} attacker={sp} csm={CoinSlammerManager.Instance.IsProcessing}");

			BattleManager bm = TestGame.Find<BattleManager>();
			BattleController bc = TestGame.Find<BattleController>();
			output.WriteLine($"t={Time.time:F1} active={F(bm, "isActive")} turn={F(bm, "playerTurn")} pause={F(bm, "isPause")} bcActive={F(bc, "isActive")} attacker={F(bc, "attackerSlammer")} pmActive={PlayerManager.Instance.IsActive} emActive={EnemyManager.Instance.IsActive} csmProc={CoinSlammerManager.Instance.IsProcessing} ex={Engine.Exceptions.Count}");
		}
		foreach (Exception e in Engine.Exceptions.Take(5)) output.WriteLine(e.ToString());
	}
}
