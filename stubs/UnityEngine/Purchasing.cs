// Stand-in for Unity IAP (UnityEngine.Purchasing): the store answers every purchase unpaid (OnPurchaseFailed,
// PaymentDeclined). Only a test's own call to StandInStore.PayNextPurchase() lets the next purchase be paid:
// then the store hands ProcessPurchase a Google Play style receipt (purchase data with an empty signature).
// Callbacks come at once, inside the call that causes them.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing {

	public enum ProductType {
		Consumable = 0,
	}

	public enum InitializationFailureReason {
		NoProductsAvailable,
	}

	public enum PurchaseFailureReason {
		ProductUnavailable,
		UserCancelled,
		PaymentDeclined,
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
		internal ProductDefinition(string id) { this.id = id; }
	}

	public class Product {
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; internal set; }
		/// <summary>The store's receipt of the last purchase (JSON: Store, TransactionID, Payload), or null.</summary>
		public string receipt { get; internal set; }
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
			if (!definitions.Any(d => d.id == id)) definitions.Add(new ProductDefinition(id));
			return this;
		}
	}

	public static class UnityPurchasing {
		/// <summary>Connects to the store: OnInitialized with every product added (all are sold), or
		/// OnInitializeFailed(NoProductsAvailable) when none was.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (builder.definitions.Count == 0) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			StoreController controller = new StoreController(listener, builder.definitions.Select(d => new Product(d) { availableToPurchase = true }));
			listener.OnInitialized(controller, controller);
		}
	}

	/// <summary>Not part of Unity IAP: the switch a test uses to have the stand-in store take payment.</summary>
	public static class StandInStore {
		/// <summary>The next purchase (one only) is paid; every other answers unpaid.</summary>
		public static void PayNextPurchase() { StoreController.paidPurchases++; }
	}

	class StoreController : IStoreController, IExtensionProvider {
		internal static int paidPurchases;
		static int lastOrder;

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
			string json = JsonSerializer.Serialize(new Dictionary<string, object> { { "orderId", transaction }, { "productId", product.definition.id } });
			string payload = JsonSerializer.Serialize(new Dictionary<string, object> { { "json", json }, { "signature", "" } });
			product.receipt = JsonSerializer.Serialize(new Dictionary<string, object> { { "Store", "GooglePlay" }, { "TransactionID", transaction }, { "Payload", payload } });
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		public void ConfirmPendingPurchase(Product product) { }
	}
}
