using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DeckTests {
	readonly ITestOutputHelper output;
	public DeckTests(ITestOutputHelper output) { this.output = output; }
	[Fact]
	public void Debug() {
		TestGame game = TestGame.ReturningPlayer("Dbg");
		game.Run("click HomeContent.LongPressCharacter", "wait 1", "click DeckEditContent.DeckSelectButtonTapped", "wait 1");
		foreach (GameObject g in Engine.AllGameObjects().Where(g => Engine.PathOf(g).Contains("DeckSelect/"))) {
			output.WriteLine(Engine.PathOf(g) + " active=" + g.activeSelf + " " + string.Join(",", g.GetComponents<Component>().Select(c => c.GetType().Name)));
		}
	}
}
