// Stand-in for the game server: receiving presents (present_get, present_all_get) and the mission rewards that
// reach the present box, answered from the player's state and the master data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class PresentApi {
		/// <summary>The game's PresentTypes.</summary>
		public const int PresentUnit = 0, PresentMoney = 1, PresentDiamond = 2, PresentFriendPoint = 3;
		public const string MissionRewardTitle = "ミッション達成報酬";

		//==============================================================================
		// 共通
		//==============================================================================

		/// <summary>
		/// Each mission of master/mission whose condition the player has met gives its reward (reward_type a
		/// PresentTypes value, reward_id the unit, num how many) as a present, once: the mission is then
		/// marked rewarded, which mission_list reports as received.
		/// </summary>
		public static void GrantMissionRewards(State state, Master master, Player p) {
			foreach (JsonObject mission in master.Rows("master/mission")) {
				int id = (int)mission["mission_id"];
				if (p.RewardedMissions.Contains(id) || ListApi.MissionProgress(p, mission) < (int)mission["count"]) continue;
				p.RewardedMissions.Add(id);
				string name = (string)mission["name"] ?? "";
				UserApi.AddPresent(state, p, (int)mission["reward_type"], (int)mission["reward_id"], (int)mission["num"],
					MissionRewardTitle, string.Format("ミッション「{0}」を達成しました。", name));
			}
		}

		/// <summary>What one receipt gave, answered as the game's PresentGetResponse reads it.</summary>
		sealed class Receipt {
			public readonly List<int> PresentIds = new List<int>();
			public int Point, Money, FriendPoint;
			public readonly List<Unit> Units = new List<Unit>();
		}

		/// <summary>
		/// Applies one present to the player and takes it out of the box. A unit present needs room in the
		/// unit box (MaxUnitCount): without it nothing is applied and false is answered.
		/// </summary>
		static bool Apply(ApiRequest request, Player p, Present present, Receipt receipt) {
			int count = Math.Max(0, present.Count);
			switch (present.Type) {
				case PresentUnit:
					int units = Math.Max(1, count);
					if (p.Units.Count + units > p.MaxUnitCount) return false;
					for (int i = 0; i < units; i++) {
						Unit unit = UserApi.NewUnit(request.State, request.Master, present.ItemId);
						p.Units.Add(unit);
						receipt.Units.Add(unit);
					}
					break;
				case PresentMoney:
					p.Money += count;
					receipt.Money += count;
					break;
				case PresentDiamond:
					p.FreePoint += count;
					receipt.Point += count;
					break;
				case PresentFriendPoint:
					p.FriendPoint += count;
					receipt.FriendPoint += count;
					break;
				default:
					throw new ApiError(ErrorCode.InvalidPresentId);
			}
			p.Presents.Remove(present);
			p.ReceivedPresents.Add(present.PresentId);
			receipt.PresentIds.Add(present.PresentId);
			return true;
		}

		static Dictionary<string, object> Answer(Player p, Receipt receipt) {
			return new Dictionary<string, object> {
				{ "present_id", receipt.PresentIds.Cast<object>().ToList() },
				{ "present_point", receipt.Point }, { "present_money", receipt.Money }, { "present_friend_point", receipt.FriendPoint },
				{ "units", receipt.Units.Select(u => (object)UserApi.UnitJson(u)).ToList() },
				{ "point", p.Point }, { "free_point", p.FreePoint }, { "paid_point", p.PaidPoint },
				{ "money", p.Money }, { "friend_point", p.FriendPoint },
			};
		}

		//==============================================================================
		// API
		//==============================================================================

		/// <summary>
		/// Receives one present. NG ReceivePresent when the player has already received it, InvalidPresentId
		/// when the player never had it, FrameMax when it is a unit and the unit box is full.
		/// </summary>
		[Api("present_get")]
		static Dictionary<string, object> PresentGet(ApiRequest request) {
			Player p = request.Player;
			int presentId = request.Int("present_id");
			Present present = p.Presents.FirstOrDefault(x => x.PresentId == presentId);
			if (present == null) {
				throw new ApiError(p.ReceivedPresents.Contains(presentId) ? ErrorCode.ReceivePresent : ErrorCode.InvalidPresentId);
			}
			Receipt receipt = new Receipt();
			if (!Apply(request, p, present, receipt)) throw new ApiError(ErrorCode.FrameMax);
			// A received unit may meet a mission: its reward goes to the box now.
			GrantMissionRewards(request.State, request.Master, p);
			return Answer(p, receipt);
		}

		/// <summary>
		/// Receives every present in the box, oldest first; unit presents that no longer fit the unit box stay
		/// in it. NG ReceivePresent when the box is empty, FrameMax when nothing fitted.
		/// </summary>
		[Api("present_all_get")]
		static Dictionary<string, object> PresentAllGet(ApiRequest request) {
			Player p = request.Player;
			if (p.Presents.Count == 0) throw new ApiError(ErrorCode.ReceivePresent);
			Receipt receipt = new Receipt();
			foreach (Present present in p.Presents.OrderBy(x => x.Date).ThenBy(x => x.PresentId).ToList()) {
				Apply(request, p, present, receipt);
			}
			if (receipt.PresentIds.Count == 0) throw new ApiError(ErrorCode.FrameMax);
			GrantMissionRewards(request.State, request.Master, p);
			return Answer(p, receipt);
		}
	}
}
