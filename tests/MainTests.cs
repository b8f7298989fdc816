using System.Globalization;
using UnityEngine;
using Xunit;

// The Main scene: the home, moving between screens, modals.
public class MainTests {
	[Fact]
	public void TheHomeShowsTheDeckAndTheHeaderFromTheServersData() {
		TestGame game = TestGame.ReturningPlayer("Shiro");
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		string screen = game.Screen();
		Assert.Contains("Canvas/Header/playerNameText: Shiro", screen);
		Assert.Contains("Canvas/Header/moneyText: " + player.Money.ToString("N0", CultureInfo.InvariantCulture), screen);
		Assert.Contains("Canvas/Header/diamondText: " + player.Point, screen);
		Assert.Contains("Canvas/Header/staminaText: " + player.Stamina + " / " + player.MaxStamina, screen);
		GameServer.Unit leader = player.FindUnit(player.Decks[0].Unit1.Value);
		string name = DataManager.Instance.GetUnitCharacterDataOfId(leader.UnitId).CharacterParam.name;
		Assert.Contains("Canvas/Contents/HomeMain/NameText: " + name, screen);
		Assert.Contains("Canvas/Contents/HomeMain/HpText: " + (leader.Hp + leader.HpAdd), screen);
	}

	[Fact]
	public void AScreenOpenedFromAMenuReturnsToIt() {
		TestGame game = TestGame.ReturningPlayer("Goro");
		game.Run("click MenuContent.MenuButtonTapped 500", "wait 1", "click MenuContent.MenuButtonTapped 505", "wait 1");
		Assert.Equal(ContentTypes.Help, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Contains("Canvas/Header/titleText: ヘルプ", game.Screen());
		game.Run("click ContentHeader.ReturnButtonTapped", "wait 1");
		Assert.Equal(ContentTypes.OtherMain, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Contains("Canvas/Header/titleText: その他", game.Screen());
	}

	/// <summary>A screen that records what the screen manager hands it.</summary>
	class RecordingScreen : NLContents {
		public ContentsArgument Received;
		public override void ContentCooperation(ContentsArgument arg = null) { Received = arg; }
	}

	static RecordingScreen Screen(GameObject parent, ContentTypes type, bool modal) {
		GameObject g = new GameObject(type.ToString(), typeof(RecordingScreen));
		g.transform.SetParent(parent.transform, false);
		RecordingScreen screen = g.GetComponent<RecordingScreen>();
		typeof(NLContents).GetField("contentType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(screen, type);
		typeof(NLContents).GetField("modalContents", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(screen, modal);
		typeof(NLContents).GetField("isStack", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(screen, !modal);
		g.SetActive(false);
		return screen;
	}

	[Fact]
	public void AModalClosesBackToTheScreenBelowWithItsArgument() {
		Engine.Reset();
		RecordingScreen home = null, list = null, detail = null;
		Engine.Batch(() => {
			GameObject contents = new GameObject("Contents", typeof(ContentsManager));
			home = Screen(contents, ContentTypes.HomeMain, false);
			list = Screen(contents, ContentTypes.SlammerList, false);
			detail = Screen(contents, ContentTypes.SlammerDetail, true);
		});
		Engine.Run(0.5f);
		ContentsManager.Instance.ShowContents(ContentTypes.SlammerList);
		Engine.Run(0.5f);
		ContentsArgument back = new ContentsArgument();
		ContentsManager.Instance.ShowModalContents(ContentTypes.SlammerDetail, new ContentsArgument());
		Engine.Run(0.5f);
		Assert.True(detail.IsActive && list.IsActive);
		Assert.True(ContentsManager.Instance.UIDisabled);
		ContentsManager.Instance.HideModalContents(back);
		detail.ContentDeactive(ContentTypes.None);
		Engine.Run(0.5f);
		Assert.Same(back, list.Received);
		Assert.True(list.IsActive);
		Assert.False(detail.IsActive || home.IsActive);
	}
}
