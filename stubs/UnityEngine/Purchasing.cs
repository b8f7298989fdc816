// Stand-in for Unity IAP (UnityEngine.Purchasing): the store answers every purchase unpaid (OnPurchaseFailed,
// PaymentDeclined). Only a test's own call to StandInStore.PayNextPurchase() lets the next purchase be paid:
// then the store issues a Google Play style receipt whose purchase data is signed with a key the game
// server stand-in shares (HMAC-SHA256, plain, not Google's RSA), hands it to ProcessPurchase and keeps the
// transaction pending until ConfirmPendingPurchase, re-delivering it at the next Initialize as the real
// store does. Callbacks come at once, inside the call that causes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing {

	public enum ProductType {
		Consumable = 0,
	}

	public enum InitializationFailureReason {
		PurchasingUnavailable = 0,
		NoProductsAvailable = 1,
	}

	public enum PurchaseFailureReason {
		ProductUnavailable = 2,
		UserCancelled = 4,
		PaymentDeclined = 5,
	}

	public enum PurchaseProcessingResult {
		Complete = 0,
		Pending = 1,
	}

	public interface IPurchasingModule {
	}

	public interface IExtensionProvider {
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public class StandardPurchasingModule : IPurchasingModule {
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ProductDefinition {
		public string id { get; private set; }
		public ProductType type { get; private set; }
		internal ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class Product {
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; internal set; }
		/// <summary>The store's receipt of the last purchase (JSON: Store, TransactionID, Payload), or null.</summary>
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
		internal Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection {
		readonly Product[] products;
		internal ProductCollection(IEnumerable<Product> products) { this.products = products.ToArray(); }
		public Product[] all { get { return products.ToArray(); } }
		public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
		ConfigurationBuilder() { }
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			if (!definitions.Any(d => d.id == id)) definitions.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing {
		/// <summary>Connects to the store: OnInitialized with every product added (all are sold), or
		/// OnInitializeFailed(NoProductsAvailable) when none was; then pending purchases are delivered again.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (builder.definitions.Count == 0) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			StoreController controller = new StoreController(listener, builder.definitions.Select(d => new Product(d) { availableToPurchase = true }));
			listener.OnInitialized(controller, controller);
			controller.DeliverPending();
		}
	}

	/// <summary>Not part of Unity IAP: the switch a test uses to have the stand-in store take payment.</summary>
	public static class StandInStore {
		/// <summary>The next purchase (one only) is paid; every other answers unpaid.</summary>
		public static void PayNextPurchase() { StoreController.paidPurchases++; }
	}

	class StoreController : IStoreController, IExtensionProvider {
		/// <summary>The key the store signs its purchase data with; the game server stand-in checks it.</summary>
		const string SigningKey = "stand-in store signing key";

		internal static int paidPurchases;
		static int lastOrder;
		/// <summary>Paid and not yet confirmed (kept for the process's life, as the store keeps them).</summary>
		static readonly List<Pending> pending = new List<Pending>();

		class Pending {
			public string ProductId, TransactionId, Receipt;
		}

		readonly IStoreListener listener;
		readonly ProductCollection collection;

		internal StoreController(IStoreListener listener, IEnumerable<Product> products) {
			this.listener = listener;
			collection = new ProductCollection(products);
		}

		public ProductCollection products { get { return collection; } }

		public void InitiatePurchase(Product product) {
			if (product == null || !collection.all.Contains(product) || !product.availableToPurchase) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (paidPurchases <= 0) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			paidPurchases--;
			string transaction = "GPA.0000-STANDIN-" + (++lastOrder).ToString("0000");
			string receipt = Receipt(product.definition.id, transaction);
			pending.Add(new Pending { ProductId = product.definition.id, TransactionId = transaction, Receipt = receipt });
			Deliver(product, transaction, receipt);
		}

		public void ConfirmPendingPurchase(Product product) {
			if (product == null) return;
			pending.RemoveAll(p => p.ProductId == product.definition.id && p.TransactionId == product.transactionID);
		}

		internal void DeliverPending() {
			foreach (Pending p in pending.ToList()) {
				Product product = collection.WithID(p.ProductId);
				if (product != null) Deliver(product, p.TransactionId, p.Receipt);
			}
		}

		void Deliver(Product product, string transaction, string receipt) {
			product.transactionID = transaction;
			product.receipt = receipt;
			if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) ConfirmPendingPurchase(product);
		}

		/// <summary>A Google Play receipt: Payload holds the purchase data ("json") and its signature.</summary>
		static string Receipt(string productId, string transaction) {
			string json = JsonSerializer.Serialize(new Dictionary<string, object> {
				{ "orderId", transaction }, { "productId", productId },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0 },
				{ "purchaseToken", Guid.NewGuid().ToString("N") },
			});
			string signature;
			using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(SigningKey)))
				signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(json)));
			string payload = JsonSerializer.Serialize(new Dictionary<string, object> { { "json", json }, { "signature", signature } });
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "Store", "GooglePlay" }, { "TransactionID", transaction }, { "Payload", payload } });
		}
	}
}
