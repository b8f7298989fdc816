// Stand-in for the game server: the eight lists the game reads at start-up (missions, presents, gachas, quests,
// event quests, friends, units, decks), answered from the player's state and the master data, the deck
// update (deck_update) that the deck list then reads, and the server-side gacha definitions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {

	/// <summary>One gacha the server offers: what it costs and the units it draws from (rate = weight).</summary>
	public sealed class GachaDefinition {
		public int GachaId;
		public string Name;
		public int GachaType;
		/// <summary>The game's ServerDataDefine.CostType: 0 free, 1 friend points, 2 diamonds.</summary>
		public int CostType;
		public int CostNum;
		public int LotteryCount;
		public int BannerId;
		public int GroupId;
		/// <summary>(unit master id, weight) pairs.</summary>
		public (int UnitId, int Rate)[] Units;

		/// <summary>The two gachas of the stand-in: a ten-draw friend-point gacha of the common units, a single diamond gacha of the rare ones.</summary>
		public static readonly GachaDefinition[] All = {
			new GachaDefinition { GachaId = 1, Name = "フレンドガチャ", GachaType = 0, CostType = 1, CostNum = 200, LotteryCount = 10, BannerId = 1, GroupId = 1,
				Units = new[] { (1, 50), (2, 35), (3, 15) } },
			new GachaDefinition { GachaId = 2, Name = "ダイヤガチャ", GachaType = 1, CostType = 2, CostNum = 5, LotteryCount = 1, BannerId = 2, GroupId = 2,
				Units = new[] { (3, 40), (25, 25), (46, 15), (52, 15), (131, 5) } },
		};

		public static GachaDefinition Find(int gachaId) { return All.FirstOrDefault(g => g.GachaId == gachaId); }
	}

	public static class ListApi {
		/// <summary>The game's MissionStatusTypes and MissionTypes.</summary>
		const int MissionNotAchieved = 0, MissionAchieved = 1, MissionReceipt = 2, MissionOnce = 0;
		/// <summary>Stamina a quest costs when its master row names none.</summary>
		public const int DefaultQuestStamina = 5, DefaultEventQuestStamina = 10;
		const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

		//==============================================================================
		// 共通
		//==============================================================================

		/// <summary>Every quest of the master in play order: by area, then school, then the quest master's order.</summary>
		public static List<JsonObject> QuestOrder(Master master) {
			List<JsonObject> order = new List<JsonObject>();
			foreach (JsonObject area in master.Rows("master/area")) {
				foreach (JsonObject school in master.Rows("master/school").Where(s => (int)s["area_id"] == (int)area["area_id"])) {
					order.AddRange(master.Rows("master/quest").Where(q => (int)q["school_id"] == (int)school["school_id"]));
				}
			}
			return order;
		}

		/// <summary>The first quest is open; each next one opens when the one before it is cleared.</summary>
		public static bool IsQuestReleased(Player p, Master master, int questId) {
			List<JsonObject> order = QuestOrder(master);
			int index = order.FindIndex(q => (int)q["quest_id"] == questId);
			if (index < 0) return false;
			return index == 0 || p.ClearedQuests.Contains((int)order[index - 1]["quest_id"]);
		}

		public static int QuestStamina(JsonObject quest, bool isEvent) {
			return quest["need_stamina"] != null ? (int)quest["need_stamina"] : (isEvent ? DefaultEventQuestStamina : DefaultQuestStamina);
		}

		/// <summary>A player as the game's FriendData / QuestHelperData read it (leader = the leader of the selected deck).</summary>
		public static Dictionary<string, object> PlayerJson(Player other, bool isFriend) {
			Dictionary<string, object> leader = null;
			Deck deck = other.Decks.FirstOrDefault(d => d.DeckNo == other.SelectedDeck) ?? other.Decks.FirstOrDefault();
			if (deck != null) {
				long?[] slots = { deck.Unit1, deck.Unit2, deck.Unit3 };
				long? id = deck.Leader >= 0 && deck.Leader < 3 && slots[deck.Leader].HasValue ? slots[deck.Leader] : slots.FirstOrDefault(s => s.HasValue);
				Unit unit = id.HasValue ? other.FindUnit(id.Value) : null;
				if (unit != null) leader = UserApi.UnitJson(unit);
			}
			return new Dictionary<string, object> {
				{ "player_id", other.PlayerId }, { "name", other.NickName }, { "level", other.Level },
				{ "elapsed_time", Math.Max(0, (int)(DateTime.UtcNow - other.LastLoginAt).TotalMinutes) },
				{ "is_friend", isFriend ? 1 : 0 }, { "leader_unit", leader },
			};
		}

		/// <summary>How far the player is with a mission of master/mission (mission_type 1: clear quest target_id; 2: own count units).</summary>
		public static int MissionProgress(Player p, JsonObject mission) {
			switch ((int)mission["mission_type"]) {
				case 1: return p.ClearedQuests.Contains((int)mission["target_id"]) ? 1 : 0;
				case 2: return p.Units.Count;
			}
			return 0;
		}

		//==============================================================================
		// API
		//==============================================================================

		[Api("mission_list")]
		static Dictionary<string, object> MissionList(ApiRequest request) {
			Player p = request.Player;
			PresentApi.GrantMissionRewards(request.State, request.Master, p);
			List<object> list = new List<object>();
			foreach (JsonObject mission in request.Master.Rows("master/mission")) {
				int id = (int)mission["mission_id"];
				int goal = (int)mission["count"];
				int progress = MissionProgress(p, mission);
				int status = p.RewardedMissions.Contains(id) ? MissionReceipt : progress >= goal ? MissionAchieved : MissionNotAchieved;
				list.Add(new Dictionary<string, object> {
					{ "mission_id", id }, { "mission_type", MissionOnce }, { "count", Math.Min(progress, goal) }, { "status", status },
				});
			}
			return new Dictionary<string, object> { { "mission_list", list } };
		}

		[Api("present_list")]
		static Dictionary<string, object> PresentList(ApiRequest request) {
			Player p = request.Player;
			PresentApi.GrantMissionRewards(request.State, request.Master, p);
			List<object> list = p.Presents.OrderByDescending(x => x.Date).ThenByDescending(x => x.PresentId).Select(x => (object)new Dictionary<string, object> {
				{ "present_id", x.PresentId }, { "title", x.Title }, { "comment", x.Comment }, { "type", x.Type }, { "id", x.ItemId },
				{ "date", x.Date.ToString(TimeFormat) }, { "num", x.Count },
			}).ToList();
			return new Dictionary<string, object> { { "present_list", list }, { "present_num", list.Count } };
		}

		[Api("gacha_list")]
		static Dictionary<string, object> GachaList(ApiRequest request) {
			Player p = request.Player;
			List<object> list = GachaDefinition.All.Select(g => (object)new Dictionary<string, object> {
				{ "gacha_id", g.GachaId }, { "name", g.Name }, { "gacha_type", g.GachaType }, { "cost_type", g.CostType }, { "cost_num", g.CostNum },
				{ "lottery_count", g.LotteryCount }, { "banner_id", g.BannerId }, { "gacha_group_id", g.GroupId },
			}).ToList();
			return new Dictionary<string, object> { { "gacha_list", list } };
		}

		[Api("quest_list")]
		static Dictionary<string, object> QuestList(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			List<JsonObject> order = QuestOrder(master);
			List<object> areas = new List<object>();
			foreach (JsonObject area in master.Rows("master/area")) {
				List<object> schools = new List<object>();
				foreach (JsonObject school in master.Rows("master/school").Where(s => (int)s["area_id"] == (int)area["area_id"])) {
					List<object> quests = new List<object>();
					foreach (JsonObject quest in master.Rows("master/quest").Where(q => (int)q["school_id"] == (int)school["school_id"])) {
						int questId = (int)quest["quest_id"];
						int index = order.IndexOf(quest);
						bool released = index == 0 || (index > 0 && p.ClearedQuests.Contains((int)order[index - 1]["quest_id"]));
						int achievement;
						p.QuestAchievements.TryGetValue(questId, out achievement);
						quests.Add(new Dictionary<string, object> {
							{ "quest_id", questId }, { "release_flag", released ? 1 : 0 }, { "is_clear", p.ClearedQuests.Contains(questId) ? 1 : 0 },
							{ "need_stamina", QuestStamina(quest, false) }, { "achievement", achievement },
						});
					}
					bool schoolReleased = quests.Any(q => (int)((Dictionary<string, object>)q)["release_flag"] == 1);
					schools.Add(new Dictionary<string, object> { { "school_id", (int)school["school_id"] }, { "release_flag", schoolReleased ? 1 : 0 }, { "quest", quests } });
				}
				bool areaReleased = schools.Any(s => (int)((Dictionary<string, object>)s)["release_flag"] == 1);
				areas.Add(new Dictionary<string, object> { { "area_id", (int)area["area_id"] }, { "release_flag", areaReleased ? 1 : 0 }, { "school", schools } });
			}
			return new Dictionary<string, object> { { "quest_list", areas } };
		}

		/// <summary>Each event of the master with its quests; an event without an end_time in its row runs to the end of the month.</summary>
		[Api("event_quest_list")]
		static Dictionary<string, object> EventQuestList(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			DateTime now = DateTime.Now;
			List<object> events = new List<object>();
			foreach (JsonObject ev in master.Rows("master/event")) {
				int eventId = (int)ev["event_id"];
				DateTime end;
				if (ev["end_time"] == null || !DateTime.TryParse((string)ev["end_time"], out end)) {
					end = new DateTime(now.Year, now.Month, 1).AddMonths(1);
				}
				if (end <= now) continue;
				List<object> quests = new List<object>();
				foreach (JsonObject quest in master.Rows("master/eventquest").Where(q => (int)q["event_id"] == eventId)) {
					int questId = (int)quest["quest_id"];
					int achievement;
					p.QuestAchievements.TryGetValue(questId, out achievement);
					quests.Add(new Dictionary<string, object> {
						{ "quest_id", questId }, { "release_flag", 1 }, { "is_clear", p.ClearedEventQuests.Contains(questId) ? 1 : 0 },
						{ "need_stamina", QuestStamina(quest, true) }, { "achievement", achievement },
					});
				}
				events.Add(new Dictionary<string, object> { { "event_id", eventId }, { "rest_time", (int)(end - now).TotalMinutes }, { "quest", quests } });
			}
			return new Dictionary<string, object> { { "quest_list", events } };
		}

		/// <summary>Friends, the requests this player sent, and the requests other players sent it.</summary>
		[Api("friend_list")]
		static Dictionary<string, object> FriendList(ApiRequest request) {
			Player p = request.Player;
			State state = request.State;
			List<object> friends = p.Friends.Select(id => state.FindPlayer(id)).Where(x => x != null).Select(x => (object)PlayerJson(x, true)).ToList();
			List<object> sent = p.SentRequests.Select(id => state.FindPlayer(id)).Where(x => x != null).Select(x => (object)PlayerJson(x, false)).ToList();
			List<object> incoming = state.Players.Where(x => x != p && x.SentRequests.Contains(p.PlayerId)).Select(x => (object)PlayerJson(x, false)).ToList();
			return new Dictionary<string, object> {
				{ "friend_list", friends }, { "request_list", sent }, { "confirm_list", incoming },
				{ "friend_num", friends.Count }, { "request_num", sent.Count }, { "confirm_num", incoming.Count },
			};
		}

		[Api("unit_list")]
		static Dictionary<string, object> UnitList(ApiRequest request) {
			Player p = request.Player;
			return new Dictionary<string, object> { { "unit", p.Units.Select(u => (object)UserApi.UnitJson(u)).ToList() } };
		}

		[Api("unit_deck_list")]
		static Dictionary<string, object> UnitDeckList(ApiRequest request) {
			Player p = request.Player;
			List<object> decks = p.Decks.OrderBy(d => d.DeckNo).Select(d => (object)new Dictionary<string, object> {
				{ "deck_no", d.DeckNo }, { "unit1", d.Unit1 }, { "unit2", d.Unit2 }, { "unit3", d.Unit3 }, { "leader", d.Leader },
			}).ToList();
			return new Dictionary<string, object> { { "deck_list", decks }, { "selected_deck", p.SelectedDeck } };
		}

		/// <summary>
		/// Stores one of the player's decks (each slot empty or one of the player's units, NG InvalidUnitUniqueId
		/// otherwise; the leader slot 0 to 2) and the selected deck, also one of the player's; answers the decks.
		/// </summary>
		[Api("deck_update")]
		static Dictionary<string, object> DeckUpdate(ApiRequest request) {
			Player p = request.Player;
			Deck deck = p.Decks.FirstOrDefault(d => d.DeckNo == request.Int("deck_no"));
			int leader = request.Int("leader");
			int selected = request.Int("selected_deck");
			if (deck == null || leader < 0 || leader > 2 || !p.Decks.Any(d => d.DeckNo == selected)) throw new ApiError(ErrorCode.Parameter);
			long?[] units = { DeckUnit(request, p, "unit1"), DeckUnit(request, p, "unit2"), DeckUnit(request, p, "unit3") };
			deck.Unit1 = units[0];
			deck.Unit2 = units[1];
			deck.Unit3 = units[2];
			deck.Leader = leader;
			p.SelectedDeck = selected;
			return UnitDeckList(request);
		}

		/// <summary>A deck slot of a request: empty ("") or the unique id of one of the player's units.</summary>
		static long? DeckUnit(ApiRequest request, Player p, string key) {
			string value = request.Str(key);
			if (value.Length == 0) return null;
			if (!long.TryParse(value, out long id) || p.FindUnit(id) == null) throw new ApiError(ErrorCode.InvalidUnitUniqueId);
			return id;
		}
	}
}
