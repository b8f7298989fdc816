/*
 * Checks diamond purchases and the unit box extension by comparing the server player's Point,
 * BillingAmount, Receipts and MaxUnitCount with DataManager's copies after scripted taps.
 * OpenProducts goes through the shop menu to the product list with an age group chosen. A purchase
 * then reaches the store, which fails it unless StandInStore.PayNextPurchase was called first.
 * Player re-reads the server record on every call, so values set on it before a restart are what
 * the game reads.
 */
using System.IO;
using Xunit;

// The shop: diamond products through the store (which answers unpaid) and the box extension.
public class ShopTests {
	static GameServer.Player Player() { return TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value); }

	/// <summary>ShopMain → ProductList, the age group chosen: the product list is shown.</summary>
	static string OpenProducts(TestGame game, int ageCategory) {
		// ageCategory is passed as the age verification choice; the tests use 2 and 0.
		game.Run("click MenuContent.MenuButtonTapped 200", "wait 1", "click MenuContent.MenuButtonTapped 210", "wait 2",
			"click ProductListContent.AgeVerificationButtonTapped " + ageCategory, "wait 1");
		return game.Screen();
	}

	[Fact]
	public void APurchaseTheStoreRefusesGrantsNothing() {
		TestGame game = TestGame.ReturningPlayer("Kane");
		int point = Player().Point;
		// Row 1 is the 25-diamond product.
		Assert.Contains("itemBase 1/nameText: ダイヤ25個", OpenProducts(game, 2));
		game.Run("click PurchaseListContent.ItemTapped 1", "wait 2");
		Assert.Contains("購入に失敗しました", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.Equal(ContentTypes.ShopMain, ContentsManager.Instance.CurrentContent.ContentType);
		Assert.Equal(point, Player().Point);
		// BillingAmount stays 0, so a refused purchase adds nothing to the spending total.
		Assert.Equal(0, Player().BillingAmount);
		Assert.Equal(point, DataManager.Instance.Dia);
	}

	[Fact]
	public void APaidPurchaseBringsTheProductsDiamondsOnceTheServerTakesTheReceipt() {
		TestGame game = TestGame.ReturningPlayer("Zeni");
		int point = Player().Point;
		OpenProducts(game, 2);
		UnityEngine.Purchasing.StandInStore.PayNextPurchase();
		game.Run("click PurchaseListContent.ItemTapped 1", "wait 2");
		Assert.Contains("ダイヤを25個購入しました", game.Screen());
		Assert.Equal(point + 25, Player().Point);
		// The 25-diamond product adds 480 to BillingAmount on both the server and DataManager.
		Assert.Equal(480, Player().BillingAmount);
		Assert.Equal(point + 25, DataManager.Instance.Dia);
		Assert.Equal(480, DataManager.Instance.BillingAmount);
		Assert.Single(Player().Receipts);
		// The server keeps exactly one receipt, and the receipt file under the data folder is gone
		// once the server has taken it.
		Assert.False(File.Exists(Path.Combine(game.DataDir, IAPManager.ReceiptFileName)));
	}

	[Fact]
	public void AYoungPlayerOverTheMonthlyCapIsRefusedBeforeTheStore() {
		TestGame first = TestGame.ReturningPlayer("Chibi");
		// 4800 is set as already spent before the restart so that the game reads it; with age
		// group 0 the row 1 purchase is then stopped by the limit message.
		Player().BillingAmount = 4800;
		TestGame game = new TestGame(first.DataDir);
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped");
		OpenProducts(game, 0);
		game.Run("click PurchaseListContent.ItemTapped 1", "wait 1");
		Assert.Contains("今月の購入限度額を超えている", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		Assert.Equal(ContentTypes.ShopMain, ContentsManager.Instance.CurrentContent.ContentType);
		OpenProducts(game, 0);
		// Row 0 does not trip the limit message and ends in the store's purchase failure instead.
		game.Run("click PurchaseListContent.ItemTapped 0", "wait 1");
		Assert.Contains("購入に失敗しました", game.Screen());
	}

	[Fact]
	public void ABoxExtensionRaisesMaxUnitCountAndTakesDiamonds() {
		TestGame game = TestGame.ReturningPlayer("Hako");
		int point = Player().Point, max = Player().MaxUnitCount;
		// The left button of the dialog confirms the extension.
		game.Run("click MenuContent.MenuButtonTapped 200", "wait 1", "click MenuContent.BoxExtensionButtonTapped", "wait 1",
			"click NLModalWindow.LeftButtonTapped", "wait 2");
		Assert.Contains("BOXを拡張しました", game.Screen());
		// MaxUnitCount grows by UnitFrameExtensionCount and Point drops by
		// UnitFrameExtensionPoint, and the game's copies match the server.
		Assert.Equal(max + DataManager.UnitFrameExtensionCount, Player().MaxUnitCount);
		Assert.Equal(point - DataManager.UnitFrameExtensionPoint, Player().Point);
		Assert.Equal(Player().MaxUnitCount, DataManager.Instance.MaxUnitCount);
		Assert.Equal(Player().Point, DataManager.Instance.Dia);
	}

	[Fact]
	public void TheServerRefusesABoxExtensionItCannotPayFor() {
		TestGame game = TestGame.ReturningPlayer("Kara");
		int max = Player().MaxUnitCount;
		// One diamond short of the price, set without a restart, so the game still offers the
		// extension and the server refuses it.
		Player().FreePoint = DataManager.UnitFrameExtensionPoint - 1;
		game.Run("click MenuContent.MenuButtonTapped 200", "wait 1", "click MenuContent.BoxExtensionButtonTapped", "wait 1",
			"click NLModalWindow.LeftButtonTapped", "wait 2");
		Assert.Contains("ダイヤが足りません", game.Screen());
		Assert.Equal(max, Player().MaxUnitCount);
		Assert.Equal(max, DataManager.Instance.MaxUnitCount);
		// Neither the box size nor the balance changes on the server.
		Assert.Equal(DataManager.UnitFrameExtensionPoint - 1, Player().Point);
	}
}
