// Stand-in for the game server: the evolution (unit_evolution) and the fusion (unit_mix), answered from the player's state and the master data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class EvolutionApi {
		/// <summary>The most materials one fusion takes (the game's material screen picks up to 10).</summary>
		public const int MaxMixCount = 10;

		/// <summary>The game's UnitData.EXP_RATIO: the exp curve's factor.</summary>
		const double ExpRatio = 2.0;

		/// <summary>How often a fusion's exp is raised: x2 (result type 2) and x1.5 (result type 1), in percent.</summary>
		const int DoubleBonusPercent = 5, HalfBonusPercent = 15;

		static readonly Random random = new Random();

		//==============================================================================
		// The game's unit rules (UnitData, Utility), so what the game previews is what the server applies
		//==============================================================================

		/// <summary>The character master row of a unit id, or null.</summary>
		static JsonObject Character(Master master, int unitId) {
			JsonObject unitRow = master.Row("master/unit", "unit_id", unitId);
			if (unitRow == null || unitRow["character_id"] == null) return null;
			return master.Row("master/character", "character_id", (int)unitRow["character_id"]);
		}

		static int CharacterInt(Master master, int unitId, string field, int fallback) {
			JsonObject character = Character(master, unitId);
			return character != null && character[field] != null ? (int)character[field] : fallback;
		}

		/// <summary>The unit's level limit (its character's level_max; without one, its level).</summary>
		public static int LevelMax(Master master, Unit unit) { return CharacterInt(master, unit.UnitId, "level_max", unit.Level); }

		/// <summary>Utility.Round: halves go up.</summary>
		static int Round(double value) { return Convert.ToInt32(Math.Floor(value + 0.5)); }

		/// <summary>Utility.NextLevelTotalExp: the total exp needed to leave a level.</summary>
		public static int NextLevelTotalExp(int level) { return Round(Math.Pow(level * ExpRatio, 2.8)); }

		/// <summary>UnitData.GetGainExp: 100 per rarity (at least 1) and 20 per level, x1.5 when the material's attribute is the base's.</summary>
		public static int GainExp(Master master, Unit material, int baseAttribute) {
			int gain = 100 * Math.Max(1, CharacterInt(master, material.UnitId, "rarity", 1)) + 20 * material.Level;
			if (baseAttribute >= 0 && CharacterInt(master, material.UnitId, "attribute", -1) == baseAttribute) gain = Round(gain * 1.5);
			return gain;
		}

		/// <summary>UnitData.GetMixedMoney: 100 per level.</summary>
		public static int MixedMoney(Unit material) { return 100 * material.Level; }

		/// <summary>Adds exp as UnitData.AttainedLevel counts it: levels while the total reaches the next level's, up to the limit (the exp stops there too).</summary>
		public static void AddExp(Master master, Unit unit, int addExp) {
			int max = LevelMax(master, unit);
			long total = (long)unit.Exp + addExp;
			while (unit.Level < max && total >= NextLevelTotalExp(unit.Level)) unit.Level++;
			if (unit.Level >= max && max > 1) total = Math.Min(total, NextLevelTotalExp(max - 1));
			unit.Exp = (int)Math.Min(total, int.MaxValue);
		}

		static bool InDeck(Player p, long uniqueId) {
			return p.Decks.Any(d => d.Unit1 == uniqueId || d.Unit2 == uniqueId || d.Unit3 == uniqueId);
		}

		/// <summary>
		/// The materials of a request: each listed once, not the base, the player's (InvalidUnitUniqueId),
		/// and in no deck (NG Parameter), as the game's material screens offer them.
		/// </summary>
		static List<Unit> Materials(Player p, long baseId, List<long> ids) {
			if (ids == null || ids.Distinct().Count() != ids.Count || ids.Contains(baseId)) throw new ApiError(ErrorCode.Parameter);
			List<Unit> units = new List<Unit>();
			foreach (long id in ids) {
				Unit unit = p.FindUnit(id);
				if (unit == null) throw new ApiError(ErrorCode.InvalidUnitUniqueId);
				if (InDeck(p, id)) throw new ApiError(ErrorCode.Parameter);
				units.Add(unit);
			}
			return units;
		}

		//==============================================================================
		// API
		//==============================================================================

		/// <summary>
		/// Evolves a max-level base by its evolution master row: the materials must be exactly the
		/// row's (character_idN are unit ids, character_cntN copies each) and the cost the row's. The
		/// base and the materials leave the player, the cost is paid, and a new unit of the row's
		/// evolution_id takes the base's place (in its decks too) with its bonuses, ambition and lock.
		/// </summary>
		[Api("unit_evolution")]
		static Dictionary<string, object> UnitEvolution(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			JsonObject row = master.Row("master/evolution", "unit_evolution_id", request.Int("unit_evolution_id"));
			if (row == null) throw new ApiError(ErrorCode.Parameter);
			long baseId = request.Long("base_unit_id");
			List<long> ids = request.LongList("material_unit_ids");
			int cost = request.Int("cost");

			Unit baseUnit = p.FindUnit(baseId);
			if (baseUnit == null) throw new ApiError(ErrorCode.InvalidUnitUniqueId);
			List<Unit> materials = Materials(p, baseId, ids);
			if (baseUnit.UnitId != (int)row["unit_id"] || baseUnit.Level < LevelMax(master, baseUnit)) throw new ApiError(ErrorCode.Parameter);
			Dictionary<int, int> needed = new Dictionary<int, int>();
			for (int n = 1; n <= 5; n++) {
				int count = row["character_cnt" + n] == null ? 0 : (int)row["character_cnt" + n];
				if (count <= 0) continue;
				int unitId = (int)row["character_id" + n];
				needed[unitId] = (needed.TryGetValue(unitId, out int before) ? before : 0) + count;
			}
			Dictionary<int, int> given = materials.GroupBy(u => u.UnitId).ToDictionary(g => g.Key, g => g.Count());
			if (given.Count != needed.Count || needed.Any(pair => !given.TryGetValue(pair.Key, out int count) || count != pair.Value)) throw new ApiError(ErrorCode.Parameter);
			if (cost != (int)row["cost"]) throw new ApiError(ErrorCode.Parameter);
			if (p.Money < cost) throw new ApiError(ErrorCode.MoneyShortage);

			Unit evolved = UserApi.NewUnit(request.State, master, (int)row["evolution_id"]);
			evolved.HpAdd = baseUnit.HpAdd;
			evolved.AtkAdd = baseUnit.AtkAdd;
			evolved.HealAdd = baseUnit.HealAdd;
			evolved.Ambition = baseUnit.Ambition;
			evolved.Locked = baseUnit.Locked;
			foreach (Deck deck in p.Decks) {
				if (deck.Unit1 == baseId) deck.Unit1 = evolved.UniqueId;
				if (deck.Unit2 == baseId) deck.Unit2 = evolved.UniqueId;
				if (deck.Unit3 == baseId) deck.Unit3 = evolved.UniqueId;
			}
			int index = p.Units.IndexOf(baseUnit);
			p.Units[index] = evolved;
			foreach (Unit material in materials) p.Units.Remove(material);
			p.Money -= cost;
			return new Dictionary<string, object> { { "money", p.Money }, { "unit", UserApi.UnitJson(evolved) } };
		}

		/// <summary>
		/// Merges 1 to 10 materials into a base below its level limit: the materials' exp (the game's
		/// GetGainExp, against the base's attribute), sometimes raised x1.5 or x2, goes to the base,
		/// which levels as the game counts it; the materials leave the player and their gold (the
		/// game's GetMixedMoney, which the request's cost must match) is paid.
		/// </summary>
		[Api("unit_mix")]
		static Dictionary<string, object> UnitMix(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			long baseId = request.Long("base_unit_id");
			List<long> ids = request.LongList("material_unit_ids");
			int cost = request.Int("cost");

			Unit baseUnit = p.FindUnit(baseId);
			if (baseUnit == null) throw new ApiError(ErrorCode.InvalidUnitUniqueId);
			if (ids == null || ids.Count == 0 || ids.Count > MaxMixCount) throw new ApiError(ErrorCode.Parameter);
			List<Unit> materials = Materials(p, baseId, ids);
			if (baseUnit.Level >= LevelMax(master, baseUnit)) throw new ApiError(ErrorCode.Parameter);
			int price = materials.Sum(MixedMoney);
			if (cost != price) throw new ApiError(ErrorCode.Parameter);
			if (p.Money < price) throw new ApiError(ErrorCode.MoneyShortage);

			int baseAttribute = CharacterInt(master, baseUnit.UnitId, "attribute", -1);
			int gain = materials.Sum(u => GainExp(master, u, baseAttribute));
			int resultType = 0;
			int draw;
			lock (random) draw = random.Next(100);
			if (draw < DoubleBonusPercent) {
				resultType = 2;
				gain *= 2;
			} else if (draw < DoubleBonusPercent + HalfBonusPercent) {
				resultType = 1;
				gain = Round(gain * 1.5);
			}
			AddExp(master, baseUnit, gain);
			foreach (Unit material in materials) p.Units.Remove(material);
			p.Money -= price;
			return new Dictionary<string, object> { { "money", p.Money }, { "result_type", resultType }, { "unit", UserApi.UnitJson(baseUnit) } };
		}
	}
}
