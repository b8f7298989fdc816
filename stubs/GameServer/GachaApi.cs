// Stand-in for the game server: the gacha draw (gacha_play), answered from the player's state, the gacha
// definitions (ListApi.cs) and the master data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class GachaApi {
		/// <summary>The game's ServerDataDefine.CostType.</summary>
		const int CostFree = 0, CostFriendPoint = 1, CostDia = 2;
		/// <summary>The game's GachaResultArgument.GachaType: a draw with a unit of this rarity or above is DoubleRare.</summary>
		const int EffectNormal = 0, EffectDoubleRare = 1, DoubleRareRarity = 4;

		static readonly Random random = new Random();

		/// <summary>One unit id of the gacha, picked with the weights of its rates.</summary>
		public static int DrawUnitId(GachaDefinition gacha) {
			int total = gacha.Units.Sum(u => u.Rate);
			int roll;
			lock (random) roll = random.Next(total);
			foreach ((int unitId, int rate) in gacha.Units) {
				if (roll < rate) return unitId;
				roll -= rate;
			}
			return gacha.Units[gacha.Units.Length - 1].UnitId;
		}

		/// <summary>The rarity of a unit master id (its character's), 0 when unknown.</summary>
		static int Rarity(Master master, int unitId) {
			JsonObject unit = master.Row("master/unit", "unit_id", unitId);
			JsonObject character = unit == null ? null : master.Row("master/character", "character_id", (int)unit["character_id"]);
			return character != null && character["rarity"] != null ? (int)character["rarity"] : 0;
		}

		//==============================================================================
		// API
		//==============================================================================

		/// <summary>Draws the gacha's lottery count of units at its rates, charges its cost (free diamonds first) and
		/// adds the units to the player. NG GachaTimeout for a gacha not offered, DiaShortage / GachaPoint when the
		/// diamonds / friend points are short, GachaPoint when the unit box is full.</summary>
		[Api("gacha_play")]
		static Dictionary<string, object> GachaPlay(ApiRequest request) {
			Player p = request.Player;
			GachaDefinition gacha = GachaDefinition.Find(request.Int("gacha_id"));
			if (gacha == null || gacha.Units.Length == 0) throw new ApiError(ErrorCode.GachaTimeout);
			int count = Math.Max(1, gacha.LotteryCount);
			if (p.Units.Count + count > p.MaxUnitCount) throw new ApiError(ErrorCode.GachaPoint);
			if (gacha.CostType == CostDia && p.Point < gacha.CostNum) throw new ApiError(ErrorCode.DiaShortage);
			if (gacha.CostType == CostFriendPoint && p.FriendPoint < gacha.CostNum) throw new ApiError(ErrorCode.GachaPoint);
			if (gacha.CostType != CostDia && gacha.CostType != CostFriendPoint && gacha.CostType != CostFree) throw new ApiError(ErrorCode.Parameter);
			// The units first (a unit missing from the master answers NG before anything is charged).
			List<Unit> drawn = new List<Unit>();
			for (int i = 0; i < count; i++) {
				drawn.Add(UserApi.NewUnit(request.State, request.Master, DrawUnitId(gacha)));
			}
			switch (gacha.CostType) {
				case CostDia:
					int fromFree = Math.Min(p.FreePoint, gacha.CostNum);
					p.FreePoint -= fromFree;
					p.PaidPoint -= gacha.CostNum - fromFree;
					break;
				case CostFriendPoint:
					p.FriendPoint -= gacha.CostNum;
					break;
			}
			p.Units.AddRange(drawn);
			bool doubleRare = drawn.Any(u => Rarity(request.Master, u.UnitId) >= DoubleRareRarity);
			return new Dictionary<string, object> {
				{ "point", p.Point }, { "free_point", p.FreePoint }, { "paid_point", p.PaidPoint }, { "friend_point", p.FriendPoint },
				{ "units", drawn.Select(u => (object)UserApi.UnitJson(u)).ToList() },
				{ "effect_type", doubleRare ? EffectDoubleRare : EffectNormal },
			};
		}
	}
}
