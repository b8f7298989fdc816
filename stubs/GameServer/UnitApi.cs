// Stand-in for the game server: the unit sale (unit_sell), answered from the player's state and the master data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class UnitApi {
		/// <summary>The most units one sale takes (the game's sell screen picks up to 10).</summary>
		public const int MaxSellCount = 10;

		/// <summary>
		/// What a unit sells for: 100 per rarity (at least 1) plus 50 per level, the rule of the game's
		/// UnitData.GetSellMoney, so the price the game shows is the price paid.
		/// </summary>
		public static int SellPrice(Master master, Unit unit) {
			int rarity = 1;
			JsonObject unitRow = master.Row("master/unit", "unit_id", unit.UnitId);
			if (unitRow != null && unitRow["character_id"] != null) {
				JsonObject character = master.Row("master/character", "character_id", (int)unitRow["character_id"]);
				if (character != null && character["rarity"] != null) rarity = Math.Max(1, (int)character["rarity"]);
			}
			return 100 * rarity + 50 * unit.Level;
		}

		/// <summary>
		/// Sells the listed units: each must be the player's, once, and in none of its decks; then they
		/// leave the player and their price is paid.
		/// </summary>
		[Api("unit_sell")]
		static Dictionary<string, object> UnitSell(ApiRequest request) {
			Player p = request.Player;
			List<long> ids = request.LongList("unit_ids");
			if (ids == null || ids.Count == 0 || ids.Count > MaxSellCount || ids.Distinct().Count() != ids.Count) throw new ApiError(ErrorCode.Parameter);
			List<Unit> units = new List<Unit>();
			foreach (long id in ids) {
				Unit unit = p.FindUnit(id);
				if (unit == null) throw new ApiError(ErrorCode.InvalidUnitUniqueId);
				if (p.Decks.Any(d => d.Unit1 == id || d.Unit2 == id || d.Unit3 == id)) throw new ApiError(ErrorCode.Parameter);
				units.Add(unit);
			}
			int price = units.Sum(u => SellPrice(request.Master, u));
			foreach (Unit unit in units) p.Units.Remove(unit);
			p.Money += price;
			return new Dictionary<string, object> { { "price", price }, { "money", p.Money } };
		}
	}
}
