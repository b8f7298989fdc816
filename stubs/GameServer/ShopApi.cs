// Stand-in for the game server: the shop APIs. receipt grants a diamond product only for a purchase the
// store stand-in (stubs/UnityEngine/Purchasing.cs) issued in a paid test: its purchase data carries a
// signature made with the key the two stand-ins share (HMAC-SHA256), and each order is granted once.
// add_unit_frame spends diamonds to raise the player's unit box.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class ShopApi {
		/// <summary>The key the store stand-in signs its purchase data with.</summary>
		const string StoreSigningKey = "stand-in store signing key";
		/// <summary>Box extension: diamonds taken, slots added, and the highest box (the game's DataManager shows the same values).</summary>
		public const int UnitFrameExtensionPoint = 10, UnitFrameExtensionCount = 5, MaxUnitFrame = 200;

		/// <summary>A paid purchase's receipt (purchase data "receipt", its signature "signed_data") for product item_id:
		/// NG ReceiptError when the signature or the data is not the store's or names another product or is not a purchase,
		/// ReceiptDuplicate when the order was granted already; else the product's diamonds go to the paid balance and
		/// its price to the billing amount.</summary>
		[Api("receipt")]
		static Dictionary<string, object> Receipt(ApiRequest request) {
			Player p = request.Player;
			int itemId = request.Int("item_id");
			string receipt = request.Str("receipt");
			if (!SignedByStore(receipt, request.Str("signed_data"))) throw new ApiError(ErrorCode.ReceiptError);
			string orderId, productId;
			int state;
			try {
				JsonObject data = JsonNode.Parse(receipt).AsObject();
				orderId = (string)data["orderId"];
				productId = (string)data["productId"];
				state = (int)data["purchaseState"];
			} catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException || e is NullReferenceException) {
				throw new ApiError(ErrorCode.ReceiptError);
			}
			if (string.IsNullOrEmpty(orderId) || productId != itemId.ToString() || state != 0) throw new ApiError(ErrorCode.ReceiptError);
			JsonObject product = request.Master.Row("master/product", "product_id", itemId);
			if (product == null) throw new ApiError(ErrorCode.ReceiptError);
			if (p.Receipts.Contains(orderId)) throw new ApiError(ErrorCode.ReceiptDuplicate);
			p.Receipts.Add(orderId);
			p.PaidPoint += (int)product["point"];
			p.BillingAmount += (int)product["price"];
			return new Dictionary<string, object> {
				{ "rest_point", p.Point }, { "free_point", p.FreePoint }, { "paid_point", p.PaidPoint }, { "billing_amount", p.BillingAmount },
			};
		}

		static bool SignedByStore(string data, string signature) {
			byte[] expected;
			using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(StoreSigningKey)))
				expected = hmac.ComputeHash(Encoding.UTF8.GetBytes(data));
			byte[] given;
			try { given = Convert.FromBase64String(signature); } catch (FormatException) { return false; }
			return CryptographicOperations.FixedTimeEquals(expected, given);
		}

		/// <summary>Takes UnitFrameExtensionPoint diamonds (free ones first) and adds UnitFrameExtensionCount to the box:
		/// NG FrameMax when the box is at its highest, DiaShortage when the player has too few.</summary>
		[Api("add_unit_frame")]
		static Dictionary<string, object> AddUnitFrame(ApiRequest request) {
			Player p = request.Player;
			if (p.MaxUnitCount >= MaxUnitFrame) throw new ApiError(ErrorCode.FrameMax);
			if (p.Point < UnitFrameExtensionPoint) throw new ApiError(ErrorCode.DiaShortage);
			int fromFree = Math.Min(p.FreePoint, UnitFrameExtensionPoint);
			p.FreePoint -= fromFree;
			p.PaidPoint -= UnitFrameExtensionPoint - fromFree;
			p.MaxUnitCount = Math.Min(MaxUnitFrame, p.MaxUnitCount + UnitFrameExtensionCount);
			return new Dictionary<string, object> {
				{ "rest_point", p.Point }, { "free_point", p.FreePoint }, { "paid_point", p.PaidPoint }, { "max_unit_count", p.MaxUnitCount },
			};
		}
	}
}
