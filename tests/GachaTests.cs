using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The gacha: the tab's banners, a gacha's detail, the draw and its reveal, the ten-draw and its result.
public class GachaTests {
	/// <summary>The gacha tab, then the first banner (the diamond gacha), then its draw button.</summary>
	static void Draw(TestGame game) {
		game.Run("click MenuContent.MenuButtonTapped 300", "wait 1", "click BannerListNodeController.Button1Tapped", "wait 1");
		Assert.Contains("Canvas/Contents/GachaDetail/titleText: ダイヤガチャ", game.Screen());
		game.Run("click GachaDetailContent.ConfirmButtonTapped", "wait 2");
	}

	[Fact]
	public void ADrawAddsTheDrawnUnitAndChargesItsCost() {
		TestGame game = TestGame.ReturningPlayer("Hana");
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		GameServer.GachaDefinition gacha = GameServer.GachaDefinition.Find(2), friendGacha = GameServer.GachaDefinition.Find(1);
		int point = player.Point, units = player.Units.Count;
		// Friend points for one ten-draw of the friend gacha: the game learns them from the diamond draw's reply.
		player.FriendPoint = friendGacha.CostNum;
		Draw(game);

		Assert.Equal(units + 1, player.Units.Count);
		GameServer.Unit drawn = player.Units.Last();
		Assert.Contains(gacha.Units, u => u.UnitId == drawn.UnitId);
		Assert.Equal(point - gacha.CostNum, player.Point);
		Assert.Equal(player.Point, DataManager.Instance.Dia);
		Assert.Contains("Canvas/Header/diamondText: " + player.Point, game.Screen());
		Assert.Equal(drawn.UnitId, DataManager.Instance.GetUnitDataOfId(drawn.UniqueId).UnitID);

		// The capsule machine waits for a tap, then its animation's end; one unit is revealed on its own, then its detail opens.
		Assert.True(TestGame.Find<GachaEffectContent>().IsActive);
		game.Run("tap 300 500", "wait 1", "click GachaEffectController.FinishGachaPlayAnimation");
		Assert.True(game.Until(() => TestGame.Find<GachaOpenEffectContent>() != null));
		Assert.True(game.Until(() => TestGame.Find<SlammerDetailContent>() != null, 10f));
		string name = DataManager.Instance.GetUnitCharacterDataOfId(drawn.UnitId).CharacterParam.name;
		Assert.Contains("SlammerDetail/detailController/nameText: " + name, game.Screen());
		game.Run("click SlammerDetailContent.ReturnButtonTapped", "wait 1");
		Assert.Contains("Canvas/Contents/GachaDetail/countText: 所持ダイヤ数： " + player.Point, game.Screen());

		// The second banner, the friend gacha: its ten-draw ends on the result screen with the ten units drawn.
		game.Run("click ContentHeader.ReturnButtonTapped", "wait 1", "click BannerListNodeController#2.Button1Tapped", "wait 1", "click GachaDetailContent.ConfirmButtonTapped", "wait 2");
		Assert.Equal(units + 1 + friendGacha.LotteryCount, player.Units.Count);
		Assert.All(player.Units.Skip(units + 1), u => Assert.Contains(friendGacha.Units, x => x.UnitId == u.UnitId));
		Assert.Equal(0, player.FriendPoint);
		game.Run("tap 300 500", "wait 1", "click GachaEffectController.FinishGachaPlayAnimation");
		Assert.True(game.Until(() => game.Screen().Contains("GachaResult/getSlammer10/")));
		Assert.Equal(ContentTypes.GachaResult, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Equal(10, Regex.Matches(game.Screen(), "GachaResult/getSlammer\\d+/bottomText").Count);
	}

	[Fact]
	public void ADrawIsRefusedForWantOfDiamonds() {
		TestGame game = TestGame.ReturningPlayer("Ren");
		GameServer.Player player = TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value);
		// Spent elsewhere since the game read the balance: the game still offers the draw, the server refuses it.
		player.FreePoint = 3;
		int units = player.Units.Count;
		Draw(game);

		Assert.Contains("ダイヤが足りません。\ncode:19", game.Screen());
		Assert.Equal(3, player.Point);
		Assert.Equal(units, player.Units.Count);
		Assert.Null(TestGame.Find<GachaEffectContent>());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.Equal(ContentTypes.GachaMain, ContentsManager.Instance.CurrentContent.ContentType);
	}
}
