// Stand-in for the game server: the shop APIs. receipt grants the diamond product a paid purchase's data
// names (only the store stand-in's paid test purchases have any), each order once.
// add_unit_frame spends diamonds to raise the player's unit box.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class ShopApi {
		/// <summary>Box extension: diamonds taken, slots added, and the highest box (the game's DataManager shows the same values).</summary>
		public const int UnitFrameExtensionPoint = 10, UnitFrameExtensionCount = 5, MaxUnitFrame = 200;

		/// <summary>A paid purchase's receipt (purchase data "receipt") for product item_id: NG ReceiptError when the
		/// data is unreadable or names another product, ReceiptDuplicate when the order was granted already; else the
		/// product's diamonds go to the paid balance and its price to the billing amount.</summary>
		[Api("receipt")]
		static Dictionary<string, object> Receipt(ApiRequest request) {
			Player p = request.Player;
			int itemId = request.Int("item_id");
			string orderId, productId;
			try {
				JsonObject data = JsonNode.Parse(request.Str("receipt")).AsObject();
				orderId = (string)data["orderId"];
				productId = (string)data["productId"];
			} catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is NullReferenceException) {
				throw new ApiError(ErrorCode.ReceiptError);
			}
			if (string.IsNullOrEmpty(orderId) || productId != itemId.ToString()) throw new ApiError(ErrorCode.ReceiptError);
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
