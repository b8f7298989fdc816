/*
 * Ties Unity IAP to the game server. InitializeIAP starts the store, and OnInitialized or
 * OnInitializeFailed ends that; on success, saved receipts are resent. BuyConsumable records the
 * current purchase in the buying fields, starts the store purchase and polls purchaseResult, which
 * OnPurchaseFailed, ProcessPurchase or SendReceipt sets. receipts, sendingReceipts and
 * pendingProducts are shared by these paths: ProcessPurchase adds a receipt, SendReceipt guards
 * against sending it twice, and the receipt is removed and its transaction confirmed once the
 * server answers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 課金管理
/// Registers the product master's products with the store (one consumable each, store id = product_id)
/// and buys them. A paid purchase's receipt is kept as ReceiptData (saved to ReceiptData.json) and sent
/// to the server (receipt), which grants the diamonds; only when the server has answered for it is the
/// store's transaction confirmed and the ReceiptData dropped. A receipt left over (the app stopped, the
/// connection failed) is sent again after the next initialization.
/// </summary>
public class IAPManager : Singleton<IAPManager>, IStoreListener
{
	/// <summary>
	/// Receives true from OnInitialized or false from OnInitializeFailed; a stored callback is
	/// called at most once.
	/// </summary>
	public delegate void OnInitializeCompleted(bool success);

	/// <summary>
	/// 未確認のレシートの保存ファイル名
	/// </summary>
	public const string ReceiptFileName = "ReceiptData.json";

	private IStoreController controller;
	private IExtensionProvider extensions;
	private List<Entity_ProductMaster.Param> products = new List<Entity_ProductMaster.Param>();
	/// <summary>
	/// The master version of the last successful initialization; a failed re-initialization leaves
	/// it unchanged.
	/// </summary>
	private string productVersion;
	private string initializingVersion;
	/// <summary>
	/// Blocks a second UnityPurchasing.Initialize while one is still running.
	/// </summary>
	private bool initializing;
	private OnInitializeCompleted initializeCompleted;

	/// <summary>
	/// サーバー確認待ちのレシート (保存済み)
	/// </summary>
	private List<ReceiptData> receipts = new List<ReceiptData>();
	/// <summary>
	/// 送信中のレシート
	/// </summary>
	private readonly HashSet<string> sendingReceipts = new HashSet<string>();
	/// <summary>
	/// レシートごとのストアの商品 (確認待ちの取引)
	/// </summary>
	private readonly Dictionary<string, Product> pendingProducts = new Dictionary<string, Product>();

	//----------------------------------------
	// 購入中
	//----------------------------------------
	private bool buying;
	private int buyingItemId;
	private int buyingAgeCategory;
	private string buyingReceipt;
	/// <summary>
	/// None means BuyConsumable is still waiting; any other value ends its loop.
	/// </summary>
	private IAPResultTypes purchaseResult = IAPResultTypes.None;
	private PurchaseFailureReason failureReason;
	private NLHTTPError receiptError = NLHTTPError.None;
	private APIErrorCode receiptResponseError = APIErrorCode.None;
	private int purchasedPoint;

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		// Loaded before any initialization, so OnInitialized can resend receipts kept from earlier
		// runs.
		LoadReceipts();
	}

	/// <summary>
	/// 初期化済みか (今の商品マスタで)
	/// </summary>
	public bool IsInitialized()
	{
		// Example: a store initialized with product version 3, while DataManager now holds 4,
		// gives false even though the controller exists.
		return controller != null && extensions != null && productVersion == Singleton<DataManager>.Instance.ProductVersion;
	}

	/// <summary>
	/// ストアの初期化。結果は callback に (成功・失敗)
	/// </summary>
	public void InitializeIAP(List<Entity_ProductMaster.Param> productList, string version, OnInitializeCompleted callback)
	{
		// Set before the busy check, so a call made during initialization replaces the waiting
		// callback. Only the latest caller hears the result, and that call's list and version are
		// ignored.
		initializeCompleted = callback;
		if (initializing)
		{
			return;
		}
		initializing = true;
		initializingVersion = version;
		// A null list initializes the store with no products.
		products = productList ?? new List<Entity_ProductMaster.Param>();

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (Entity_ProductMaster.Param product in products)
		{
			// Store ids are the product id's decimal text, so 101 becomes "101"; ReceiptOf parses
			// it back.
			builder.AddProduct(StoreProductId(product.product_id), ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// 購入できる商品の一覧 (商品マスタの順)
	/// </summary>
	public List<PurchaseListNodeData> GetPurchaseNodeList()
	{
		List<PurchaseListNodeData> list = new List<PurchaseListNodeData>();
		// Before initialization the list is empty.
		if (controller == null)
		{
			return list;
		}
		foreach (Entity_ProductMaster.Param product in products)
		{
			// Master products that the store doesn't know or won't sell are skipped.
			Product storeProduct = controller.products.WithID(StoreProductId(product.product_id));
			if (storeProduct == null || storeProduct.availableToPurchase == false)
			{
				continue;
			}
			// The index is list.Count, so indices stay contiguous. With A, B and C where B is
			// unavailable, A gets 0 and C gets 1.
			list.Add(new PurchaseListNodeData(list.Count, product.product_id, product.name, product.price, product.point));
		}
		return list;
	}

	/// <summary>
	/// 消費型アイテムの購入
	/// Runs the store purchase and, when it is paid, waits for the server's answer to the receipt; then
	/// tells the player the outcome in a dialog and ends when it is closed.
	/// </summary>
	public IEnumerator BuyConsumable(int itemId, int ageCategory)
	{
		// Without a controller the product counts as unavailable and gets the same dialog.
		Product product = controller == null ? null : controller.products.WithID(StoreProductId(itemId));
		if (product == null || product.availableToPurchase == false)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nこの商品は購入できません。\n", "OK"));
			}
			yield return IAPResultTypes.AvailableToPurchaseFailure;
			yield break;
		}

		// Reset before InitiatePurchase so the callbacks see this purchase's state. buyingReceipt
		// stays null until ProcessPurchase ties a receipt to this purchase.
		buying = true;
		buyingItemId = itemId;
		buyingAgeCategory = ageCategory;
		buyingReceipt = null;
		purchaseResult = IAPResultTypes.None;
		receiptError = NLHTTPError.None;
		receiptResponseError = APIErrorCode.None;
		purchasedPoint = 0;

		controller.InitiatePurchase(product);
		// Polls once per frame. The loop ends when OnPurchaseFailed, an unreadable receipt in
		// ProcessPurchase, or SendReceipt for this purchase's receipt sets the result.
		while (purchaseResult == IAPResultTypes.None)
		{
			yield return null;
		}
		// Cleared before the dialog, so receipts that arrive during it are handled as
		// redeliveries.
		buying = false;

		IAPResultTypes result = purchaseResult;
		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
		{
			switch (result)
			{
				case IAPResultTypes.Success:
					yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(string.Format("\nダイヤを{0}個購入しました。\n", purchasedPoint), "OK"));
					break;
				case IAPResultTypes.PurchaseFailureReason:
					string message = failureReason == PurchaseFailureReason.UserCancelled ? "\n購入をキャンセルしました。\n" : "\n購入に失敗しました。\nダイヤは付与されていません。\n";
					yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(message, "OK"));
					break;
				default:
					// 支払い済みのレシートをサーバーが受け付けなかった (通信エラーならレシートは残り、次の初期化で再送する)
					yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(receiptError, receiptResponseError, "Receipt"));
					break;
			}
		}
		// Yielded last, as in the HTTPConnection coroutines, so a caller reads it from Current.
		yield return result;
	}

	//==============================================================================
	// IStoreListener
	//==============================================================================

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
		this.extensions = extensions;
		// The version is recorded only here, so IsInitialized turns true only after a successful
		// initialization.
		productVersion = initializingVersion;
		initializing = false;

		// 前回までに確認の取れていないレシートを送り直す
		foreach (ReceiptData receipt in receipts.ToArray())
		{
			// Iterates a copy because each finished send removes its receipt from the list. If the
			// store redelivers the same transaction through ProcessPurchase while this send runs,
			// that call only records the product in pendingProducts, and this send then confirms
			// it.
			StartCoroutine(SendReceipt(receipt));
		}

		if (initializeCompleted != null)
		{
			// Cleared before the call, so a callback that calls InitializeIAP again keeps its new
			// callback.
			OnInitializeCompleted callback = initializeCompleted;
			initializeCompleted = null;
			callback(true);
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogWarning("IAPManager: store initialization failed: " + error);
		// productVersion stays as it was, so IsInitialized still reflects any earlier store.
		initializing = false;
		if (initializeCompleted != null)
		{
			OnInitializeCompleted callback = initializeCompleted;
			initializeCompleted = null;
			callback(false);
		}
	}

	/// <summary>
	/// 支払い済み: レシートを保存してサーバーへ送る。確認はサーバーの応答の後 (Pending)
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Product product = e.purchasedProduct;
		// An unreadable receipt completes the store transaction without a server call and is not
		// saved.
		ReceiptData delivered = ReceiptOf(product);
		if (delivered == null)
		{
			// 読めないレシートは受け取らない
			Debug.LogWarning("IAPManager: unreadable receipt for " + product.definition.id);
			if (buying)
			{
				purchaseResult = IAPResultTypes.Fail;
			}
			return PurchaseProcessingResult.Complete;
		}

		// Example: while buying item 101, a redelivered transaction for item 102 is not this
		// purchase. Neither is a second 101 receipt that arrives after the first was tied.
		bool forThisPurchase = buying && buyingReceipt == null && delivered.ItemId == buyingItemId;
		// Matched on receipt text, so a redelivered saved receipt keeps its stored age category
		// and is not written twice.
		ReceiptData receipt = receipts.Find(r => r.Receipt == delivered.Receipt);
		if (receipt == null)
		{
			// 年齢区分は購入中のものだけ分かる (保存の無い再配信は -1)
			receipt = delivered;
			receipt.AgeCategory = forThisPurchase ? buyingAgeCategory : -1;
			receipts.Add(receipt);
			// Saved before the send starts, so the receipt survives the app stopping mid-request.
			SaveReceipts();
		}
		if (forThisPurchase)
		{
			buyingReceipt = receipt.Receipt;
		}
		// Kept by receipt so SendReceipt can confirm the transaction. Receipts loaded from the
		// file have no entry until the store redelivers them.
		pendingProducts[receipt.Receipt] = product;
		StartCoroutine(SendReceipt(receipt));
		// Pending keeps the store transaction open until SendReceipt calls ConfirmPendingPurchase.
		return PurchaseProcessingResult.Pending;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		Debug.Log("IAPManager: purchase failed: " + (i == null ? "-" : i.definition.id) + " " + p);
		// Failures outside BuyConsumable are only logged.
		if (buying)
		{
			failureReason = p;
			purchaseResult = IAPResultTypes.PurchaseFailureReason;
		}
	}

	//==============================================================================
	// レシート
	//==============================================================================

	/// <summary>
	/// レシートをサーバーへ送る。サーバーが答えたら (付与・重複・不正) ストアの取引を確認して破棄する
	/// </summary>
	private IEnumerator SendReceipt(ReceiptData receipt)
	{
		// A second send of the same receipt ends here. The running send finishes the work and
		// still reports to BuyConsumable, because that check compares buyingReceipt by value.
		if (sendingReceipts.Contains(receipt.Receipt))
		{
			// 送信中のものの応答を待つ
			yield break;
		}
		// Without a player id nothing is sent. The receipt stays saved and is retried after the
		// next initialization.
		if (Singleton<DataManager>.Instance.PlayerId.HasValue == false)
		{
			if (buying && buyingReceipt == receipt.Receipt)
			{
				purchaseResult = IAPResultTypes.Fail;
			}
			yield break;
		}
		sendingReceipts.Add(receipt.Receipt);

		IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestReceipt(Singleton<DataManager>.Instance.PlayerId.Value, receipt.ItemId, receipt.AgeCategory, receipt.Receipt, receipt.SignedData, 62f);
		yield return StartCoroutine(request);
		NLResponse<BuyDiamondResponse> response = request.Current as NLResponse<BuyDiamondResponse>;
		// Removed before the answer is handled, so a kept receipt can be sent again later.
		sendingReceipts.Remove(receipt.Receipt);

		// Only a successful call or an NG reply counts as an answer, and both drop the receipt.
		// Example: three Request failures leave it saved and the transaction open, and a
		// DataParseError keeps it as well.
		bool answered = response.IsError == false || response.ErrorCode == NLHTTPError.ResultError;
		if (answered)
		{
			Product product;
			if (pendingProducts.TryGetValue(receipt.Receipt, out product))
			{
				pendingProducts.Remove(receipt.Receipt);
				if (controller != null)
				{
					controller.ConfirmPendingPurchase(product);
				}
			}
			receipts.Remove(receipt);
			SaveReceipts();
		}
		// Balances are updated only from a successful reply.
		if (response.IsError == false)
		{
			Singleton<DataManager>.Instance.SetDiamond(response.Data.Point, response.Data.FreePoint, response.Data.PaidPoint);
			Singleton<DataManager>.Instance.SetBillingAmount(response.Data.BillingAmount);
		}

		// Only the receipt tied to the current purchase ends BuyConsumable's wait.
		if (buying && buyingReceipt == receipt.Receipt)
		{
			receiptError = response.ErrorCode;
			receiptResponseError = response.ResponseErrorCode;
			if (response.IsError == false)
			{
				Entity_ProductMaster.Param product = products.Find(p => p.product_id == receipt.ItemId);
				// The points shown come from the product master, or 0 if the item is missing from
				// it.
				purchasedPoint = product == null ? 0 : product.point;
				purchaseResult = IAPResultTypes.Success;
			}
			else
			{
				purchaseResult = IAPResultTypes.Fail;
			}
		}
	}

	/// <summary>
	/// ストアのレシート (Google Play: Payload に購入データ json と署名 signature) を ReceiptData にする。読めなければ null
	/// </summary>
	private static ReceiptData ReceiptOf(Product product)
	{
		// Reads two nested JSON levels: the unified receipt's Payload string, then json and
		// signature inside it. The item id comes from the store product id.
		if (product == null || product.hasReceipt == false)
		{
			return null;
		}
		Dictionary<string, object> unified = JsonParser.Deserialize(product.receipt) as Dictionary<string, object>;
		string payloadText;
		if (unified == null || JsonConverter.TryParseString(unified, "Payload", out payloadText) == false)
		{
			return null;
		}
		Dictionary<string, object> payload = JsonParser.Deserialize(payloadText) as Dictionary<string, object>;
		ReceiptData receipt = new ReceiptData();
		int itemId;
		if (payload == null || JsonConverter.TryParseString(payload, "json", out receipt.Receipt) == false
			|| JsonConverter.TryParseString(payload, "signature", out receipt.SignedData) == false
			|| int.TryParse(product.definition.id, out itemId) == false)
		{
			return null;
		}
		receipt.ItemId = itemId;
		return receipt;
	}

	private void LoadReceipts()
	{
		// Starts empty, so a missing or unreadable file means no waiting receipts.
		receipts = new List<ReceiptData>();
		string text = Utility.Read(ReceiptFileName);
		List<object> list = string.IsNullOrEmpty(text) ? null : JsonParser.Deserialize(text) as List<object>;
		if (list == null)
		{
			return;
		}
		foreach (object item in list)
		{
			ReceiptData receipt = new ReceiptData();
			// Entries that fail to deserialize are skipped, and they disappear from the file at
			// the next save.
			if (receipt.DeserializeDictionary(item as Dictionary<string, object>))
			{
				receipts.Add(receipt);
			}
		}
	}

	private void SaveReceipts()
	{
		// An empty list removes the file rather than writing an empty array.
		if (receipts.Count == 0)
		{
			Utility.DeleteByFileName(ReceiptFileName);
			return;
		}
		List<object> list = new List<object>();
		foreach (ReceiptData receipt in receipts)
		{
			list.Add(receipt.SerializeDictionary());
		}
		Utility.Write(JsonParser.Serialize(list), ReceiptFileName);
	}

	private static string StoreProductId(int productId)
	{
		// Must stay the inverse of the int.TryParse in ReceiptOf, which turns the store id back
		// into ItemId.
		return productId.ToString();
	}
}
