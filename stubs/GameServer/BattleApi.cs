// Stand-in for the game server: the end of a battle (quest_result_clear, quest_result_failed) and the continue
// (quest_continue), answered from the player's state, the quest in progress (quest_start records it) and the master data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class BattleApi {
		/// <summary>Diamonds one continue costs (the game's window says 1).</summary>
		public const int ContinueCost = 1;
		/// <summary>Friend points a helper earns when its player ends a quest (paid at its next daily check).</summary>
		public const int HelperFriendPoint = 10, HelperStrangerPoint = 5;
		/// <summary>The game's PresentTypes.Unit: a drop that finds the unit box full waits in the present box.</summary>
		const int PresentUnit = 0;

		/// <summary>Money and exp of a clear, per quest (a quest not listed gives the default).</summary>
		static readonly Dictionary<(int QuestId, bool IsEvent), (int Money, int Exp)> Rewards = new Dictionary<(int, bool), (int, int)> {
			{ (1, false), (300, 60) }, { (2, false), (500, 90) }, { (101, true), (800, 120) },
		};
		static readonly (int Money, int Exp) DefaultReward = (100, 20);

		/// <summary>The quest the request reports: it must be the one started (same id, kind and identifier), else NG InvalidQuestId.</summary>
		static void CheckInProgress(ApiRequest request, Player p) {
			int questId = request.Int("quest_id");
			bool isEvent = request.Int("is_event") == 1;
			if (p.QuestInProgress != questId || p.QuestInProgressIsEvent != isEvent || request.Str("identifier") != p.QuestIdentifier)
				throw new ApiError(ErrorCode.InvalidQuestId);
		}

		/// <summary>Ends the quest in progress: it is no longer reported, and the helper earns its friend points.</summary>
		static Player EndQuest(ApiRequest request, Player p) {
			Player helper = request.State.FindPlayer(p.QuestHelperId);
			if (helper != null && helper != p) helper.HelpFriendPoint += p.Friends.Contains(helper.PlayerId) ? HelperFriendPoint : HelperStrangerPoint;
			p.QuestInProgress = null;
			p.QuestIdentifier = null;
			return helper;
		}

		/// <summary>The fields the clear and the failure share (the game's QuestResultResponse); the reward models are the money, the exp
		/// and each unit gained (its icon), shown one by one on the result screen.</summary>
		static Dictionary<string, object> ResultJson(Player p, Player helper, int questId, bool isEvent, int money, int exp, int oldStamina, int staminaAdd, List<Unit> units) {
			return new Dictionary<string, object> {
				{ "quest_id", questId }, { "event_quest_id", isEvent ? (object)questId : null },
				{ "money", money }, { "exp", exp }, { "stamina_add", staminaAdd },
				{ "old_stamina", oldStamina }, { "stamina", staminaAdd > 0 ? (object)(p.Stamina - oldStamina) : null }, { "max_stamina", p.MaxStamina },
				{ "helper_name", helper != null ? helper.NickName : "" }, { "helper_level", helper != null ? helper.Level : 0 },
				{ "units", units.Select(u => (object)UserApi.UnitJson(u)).ToList() },
				{ "reward_models", new[] { ("money", money), ("exp", exp) }.Where(r => r.Item2 > 0).Concat(units.Select(u => ("iconimage" + u.UnitId, 1)))
					.Select(r => (object)new Dictionary<string, object> { { "asset_path", r.Item1 }, { "count", r.Item2 } }).ToList() },
			};
		}

		/// <summary>
		/// A clear: the quest's money and exp (a level up raises the max stamina by 1 and refills it), the units dropped in
		/// battle (unit master ids; those that find the box full go to the present box), the quest marked cleared with its
		/// best achievement (gold: no continue within the speed-clear turns; silver: no continue; bronze) so the next one
		/// opens. Answers the result, the level change and the next quest released.
		/// </summary>
		[Api("quest_result_clear")]
		static Dictionary<string, object> QuestResultClear(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			CheckInProgress(request, p);
			int questId = request.Int("quest_id");
			bool isEvent = request.Int("is_event") == 1;
			int turnCount = request.Int("turn_count");
			int continueCount = request.Int("continue_count");
			List<long> drops = request.LongList("drop_units");
			foreach (long unitId in drops) {
				if (master.Row("master/unit", "unit_id", (int)unitId) == null) throw new ApiError(ErrorCode.Parameter);
			}

			UserApi.CountStamina(p, master);
			int oldStamina = p.Stamina;
			(int money, int exp) = Rewards.TryGetValue((questId, isEvent), out var reward) ? reward : DefaultReward;
			p.Money += money;
			int levelBefore = p.Level;
			p.Exp += exp;
			while (p.Exp >= UserApi.PlayerLevelTotalExp(p.Level)) p.Level++;
			int staminaAdd = p.Level - levelBefore;
			if (staminaAdd > 0) {
				p.MaxStamina += staminaAdd;
				p.Stamina = p.MaxStamina;
				p.StaminaAt = DateTime.UtcNow;
			}

			List<Unit> units = new List<Unit>();
			foreach (long unitId in drops) {
				if (p.Units.Count < p.MaxUnitCount) {
					Unit unit = UserApi.NewUnit(request.State, master, (int)unitId);
					p.Units.Add(unit);
					units.Add(unit);
				} else {
					UserApi.AddPresent(request.State, p, PresentUnit, (int)unitId, 1, "クエスト報酬", "ユニットBOXがいっぱいのため、プレゼントBOXに送りました。");
				}
			}

			QuestBattleDefinition battle = QuestBattleDefinition.Find(questId, isEvent);
			int speedClear = battle != null ? battle.SpeedClear : 0;
			int achievement = continueCount > 0 ? 1 : (turnCount <= speedClear ? 3 : 2);
			int best;
			p.QuestAchievements.TryGetValue(questId, out best);
			p.QuestAchievements[questId] = Math.Max(best, achievement);
			bool firstClear = isEvent ? p.ClearedEventQuests.Add(questId) : p.ClearedQuests.Add(questId);

			// The quest after this one in play order, newly opened by this first clear.
			int? nextQuestId = null, nextSchoolId = null, nextAreaId = null;
			if (!isEvent && firstClear) {
				List<JsonObject> order = ListApi.QuestOrder(master);
				int index = order.FindIndex(q => (int)q["quest_id"] == questId);
				if (index >= 0 && index + 1 < order.Count) {
					JsonObject next = order[index + 1];
					nextQuestId = (int)next["quest_id"];
					JsonObject school = master.Row("master/school", "school_id", (int)next["school_id"]);
					if ((int)next["school_id"] != (int)order[index]["school_id"]) nextSchoolId = (int)next["school_id"];
					if (school != null && nextSchoolId.HasValue) {
						JsonObject thisSchool = master.Row("master/school", "school_id", (int)order[index]["school_id"]);
						if (thisSchool == null || (int)thisSchool["area_id"] != (int)school["area_id"]) nextAreaId = (int)school["area_id"];
					}
				}
			}

			Player helper = EndQuest(request, p);
			Dictionary<string, object> answer = ResultJson(p, helper, questId, isEvent, money, exp, oldStamina, staminaAdd, units);
			answer["level_before"] = levelBefore;
			answer["level_after"] = p.Level;
			answer["friend_frame_add"] = 0;
			answer["achievement"] = achievement;
			answer["next_area_id"] = nextAreaId;
			answer["next_school_id"] = nextSchoolId;
			answer["next_quest_id"] = nextQuestId;
			return answer;
		}

		/// <summary>A failure (game over or retire): no rewards; the stamina spent at the start stays spent.</summary>
		[Api("quest_result_failed")]
		static Dictionary<string, object> QuestResultFailed(ApiRequest request) {
			Player p = request.Player;
			CheckInProgress(request, p);
			UserApi.CountStamina(p, request.Master);
			Player helper = EndQuest(request, p);
			return ResultJson(p, helper, request.Int("quest_id"), request.Int("is_event") == 1, 0, 0, p.Stamina, 0, new List<Unit>());
		}

		/// <summary>A continue of the quest in progress for ContinueCost diamonds (free ones first): NG DiaShortage when the
		/// player has too few, InvalidQuestId when that quest is not in progress. Answers the diamonds left.</summary>
		[Api("quest_continue")]
		static Dictionary<string, object> QuestContinue(ApiRequest request) {
			Player p = request.Player;
			if (p.QuestInProgress != request.Int("quest_id")) throw new ApiError(ErrorCode.InvalidQuestId);
			if (p.Point < ContinueCost) throw new ApiError(ErrorCode.DiaShortage);
			int fromFree = Math.Min(p.FreePoint, ContinueCost);
			p.FreePoint -= fromFree;
			p.PaidPoint -= ContinueCost - fromFree;
			return new Dictionary<string, object> { { "point", p.Point }, { "free_point", p.FreePoint }, { "paid_point", p.PaidPoint } };
		}
	}
}
