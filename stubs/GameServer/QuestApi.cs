// Stand-in for the game server: the quest start (quest_start: checks, takes the stamina, answers the quest's battle waves)
// and the helper list (get_quest_friend: other players), with the server-side table of each quest's battles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {

	/// <summary>One enemy of a wave: a unit of the unit master (hp and attack from its row, times Strength), where it
	/// stands, its actions (the game's EnemyActionTypes numbers, each with the turn it comes on) and what it may drop.</summary>
	public sealed class EnemyDefinition {
		public int UnitId;
		public float X, Y;
		public float Strength = 1f;
		public (int Type, int Turn)[] Actions;
		public bool IsBoss;
		public string BossName = "";
		/// <summary>(unit master id, rate 0..1) pairs.</summary>
		public (int UnitId, float Rate)[] Drops = new (int, float)[0];
	}

	/// <summary>One battle wave: the coin slammers that fall (the game's CoinSlammerTypes numbers with their rates) and the enemies.</summary>
	public sealed class WaveDefinition {
		public (int Type, float Rate)[] Slammers;
		public EnemyDefinition[] Enemies;
	}

	/// <summary>The battles of one quest (a story quest of master/quest or an event quest of master/eventquest).</summary>
	public sealed class QuestBattleDefinition {
		public int QuestId;
		public bool IsEvent;
		public int FeverPoint = 300;
		/// <summary>The turn count under which a clear counts as a speed clear.</summary>
		public int SpeedClear = 10;
		public WaveDefinition[] Waves;

		/// <summary>The four plain attribute slammers (Genbu, Byakko, Seiryu, Suzaku), equally likely.</summary>
		static readonly (int, float)[] Plain = { (1, 0.25f), (2, 0.25f), (3, 0.25f), (4, 0.25f) };
		/// <summary>The plain ones with a heal slammer (5) among them.</summary>
		static readonly (int, float)[] WithHeal = { (1, 0.22f), (2, 0.22f), (3, 0.22f), (4, 0.22f), (5, 0.12f) };
		/// <summary>EnemyAction36: a single attack (stronger below half hp); EnemyAction37: a poison attack. The other numbers are
		/// the game's other routines with their captions (35–58, EnemyManager_ActionList), each in turn, and one plain hit (1);
		/// turn 0 is a pre-action.</summary>
		const int Attack = 36, Poison = 37;

		/// <summary>The quests' battles: quests 1 and 2 of the one school, and event quest 101.</summary>
		public static readonly QuestBattleDefinition[] All = {
			new QuestBattleDefinition { QuestId = 1, Waves = new[] {
				new WaveDefinition { Slammers = Plain, Enemies = new[] {
					new EnemyDefinition { UnitId = 1, X = -2f, Y = 0f, Actions = new[] { (38, 1), (54, 2) } },	// 白虎封じ, 一撃
					new EnemyDefinition { UnitId = 2, X = 2f, Y = 0f, Actions = new[] { (39, 1), (55, 2) } } } },	// 青龍封じ, 二撃
				new WaveDefinition { Slammers = WithHeal, Enemies = new[] {
					new EnemyDefinition { UnitId = 3, X = 0f, Y = 0f, Strength = 2f, Actions = new[] { (40, 1), (Attack, 2) }, IsBoss = true, BossName = "校門番",	// 朱雀封じ
						Drops = new[] { (3, 0.5f) } } } },
			} },
			new QuestBattleDefinition { QuestId = 2, SpeedClear = 12, Waves = new[] {
				new WaveDefinition { Slammers = Plain, Enemies = new[] {
					new EnemyDefinition { UnitId = 2, X = -2f, Y = 0f, Actions = new[] { (41, 1), (56, 2) } },	// 玄武封じ, 三撃
					new EnemyDefinition { UnitId = 3, X = 2f, Y = 0f, Actions = new[] { (42, 1), (57, 2) } } } },	// 封じ手【玄武・白虎】, 四撃
				new WaveDefinition { Slammers = Plain, Enemies = new[] {
					new EnemyDefinition { UnitId = 1, X = -2f, Y = 0f, Actions = new[] { (43, 1), (48, 2) } },	// 封じ手【玄武・朱雀】, 全体毒攻撃
					new EnemyDefinition { UnitId = 25, X = 0f, Y = 0f, Actions = new[] { (35, 0), (Poison, 3), (49, 2) } },	// ヤンキー嫌い, 全体猛毒攻撃
					new EnemyDefinition { UnitId = 1, X = 2f, Y = 0f, Actions = new[] { (44, 1), (50, 2) } } } },	// 封じ手【青龍・白虎】, 全体激毒攻撃
				new WaveDefinition { Slammers = WithHeal, Enemies = new[] {
					new EnemyDefinition { UnitId = 26, X = 0f, Y = 0f, Strength = 2f, Actions = new[] { (46, 1), (Attack, 2), (47, 2), (53, 2), (Poison, 4) }, IsBoss = true, BossName = "屋上の番長",	// カウンターラッシュ, ハート / デス, リズムに乗るぜ〜
						Drops = new[] { (26, 0.3f) } } } },
			} },
			new QuestBattleDefinition { QuestId = 101, IsEvent = true, FeverPoint = 200, Waves = new[] {
				new WaveDefinition { Slammers = WithHeal, Enemies = new[] {
					new EnemyDefinition { UnitId = 46, X = -2f, Y = 0f, Actions = new[] { (45, 1), (51, 2) } },	// 封じ手【青龍・朱雀】, 麻痺攻撃
					new EnemyDefinition { UnitId = 52, X = 2f, Y = 0f, Actions = new[] { (1, 2), (52, 3) } } } },	// a plain hit, クリティカルヒット
				new WaveDefinition { Slammers = WithHeal, Enemies = new[] {
					new EnemyDefinition { UnitId = 131, X = 0f, Y = 0f, Strength = 2f, Actions = new[] { (Attack, 2), (Poison, 3), (58, 8) }, IsBoss = true, BossName = "記念試合の主",	// 終撃
						Drops = new[] { (131, 0.2f) } } } },
			} },
		};

		public static QuestBattleDefinition Find(int questId, bool isEvent) {
			return All.FirstOrDefault(q => q.QuestId == questId && q.IsEvent == isEvent);
		}

		/// <summary>The waves as the game's BattleData / EnemyData read them (QuestStartResponse "parameters").</summary>
		public List<object> WavesJson(Master master) {
			List<object> waves = new List<object>();
			for (int i = 0; i < Waves.Length; i++) {
				WaveDefinition wave = Waves[i];
				List<object> enemies = new List<object>();
				foreach (EnemyDefinition e in wave.Enemies) {
					JsonObject row = master.Row("master/unit", "unit_id", e.UnitId);
					if (row == null) throw new InvalidOperationException("quest " + QuestId + ": unit " + e.UnitId + " is not in the unit master");
					enemies.Add(new Dictionary<string, object> {
						{ "unit_id", e.UnitId }, { "position", new Dictionary<string, object> { { "x", e.X }, { "y", e.Y } } }, { "size", 1 },
						{ "hp", (int)((int)row["hp_min"] * e.Strength) }, { "atk", (int)((int)row["atk_min"] * e.Strength) }, { "heal_count", 0 },
						{ "actions", e.Actions.Select(a => (object)new Dictionary<string, object> { { "type", a.Type }, { "turn", a.Turn } }).ToList() },
						{ "drop_units", e.Drops.Select(d => (object)new Dictionary<string, object> { { "unit_id", d.UnitId }, { "rate", d.Rate } }).ToList() },
						{ "is_boss", e.IsBoss ? 1 : 0 }, { "boss_name", e.BossName }, { "special_ids", new List<object>() },
					});
				}
				waves.Add(new Dictionary<string, object> {
					{ "battle_no", i + 1 },
					{ "types", wave.Slammers.Select(s => (object)new Dictionary<string, object> { { "id", s.Type }, { "rate", s.Rate } }).ToList() },
					{ "units", enemies },
				});
			}
			return waves;
		}
	}

	public static class QuestApi {
		/// <summary>The game's APIErrorCode.EventQuestTimeout: the event is over.</summary>
		const int EventQuestTimeout = 14;
		/// <summary>How many helpers the list offers.</summary>
		public const int HelperCount = 10;

		static int identifierCount;

		/// <summary>The event quest's master row if its event is still running (the end rule of event_quest_list).</summary>
		static JsonObject RunningEventQuest(Master master, int questId) {
			JsonObject quest = master.Row("master/eventquest", "quest_id", questId);
			if (quest == null) throw new ApiError(ErrorCode.InvalidQuestId);
			JsonObject ev = master.Row("master/event", "event_id", (int)quest["event_id"]);
			if (ev == null) throw new ApiError(ErrorCode.InvalidQuestId);
			DateTime now = DateTime.Now;
			DateTime end;
			if (ev["end_time"] == null || !DateTime.TryParse((string)ev["end_time"], out end)) end = new DateTime(now.Year, now.Month, 1).AddMonths(1);
			if (end <= now) throw new ApiError(EventQuestTimeout);
			return quest;
		}

		/// <summary>
		/// Starts a quest: it must be released (an event quest: its event running), the helper another player and the deck
		/// one of the player's (its units are the game's to choose); the quest's stamina (from the master, not the game's figure) is
		/// taken, NG StaminaShortage when there is too little. Answers the quest's waves and the identifier the result
		/// must echo.
		/// </summary>
		[Api("quest_start")]
		static Dictionary<string, object> QuestStart(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			int questId = request.Int("quest_id");
			bool isEvent = request.Int("is_event") == 1;
			int helperId = request.Int("helper_id");
			int deckNo = request.Int("deck_no");

			JsonObject quest;
			if (isEvent) {
				quest = RunningEventQuest(master, questId);
			} else {
				quest = master.Row("master/quest", "quest_id", questId);
				if (quest == null || !ListApi.IsQuestReleased(p, master, questId)) throw new ApiError(ErrorCode.InvalidQuestId);
			}
			QuestBattleDefinition battle = QuestBattleDefinition.Find(questId, isEvent);
			if (battle == null) throw new ApiError(ErrorCode.InvalidQuestId);

			Player helper = request.State.FindPlayer(helperId);
			if (helper == null || helper == p) throw new ApiError(ErrorCode.Parameter);
			Deck deck = p.Decks.FirstOrDefault(d => d.DeckNo == deckNo);
			if (deck == null) throw new ApiError(ErrorCode.Parameter);

			UserApi.CountStamina(p, master);
			int need = ListApi.QuestStamina(quest, isEvent);
			if (p.Stamina < need) throw new ApiError(ErrorCode.StaminaShortage);
			if (p.Stamina >= p.MaxStamina) p.StaminaAt = DateTime.UtcNow;
			p.Stamina -= need;

			p.QuestInProgress = questId;
			p.QuestInProgressIsEvent = isEvent;
			p.QuestHelperId = helperId;
			p.QuestIdentifier = string.Format("{0}-{1}-{2}", p.PlayerId, questId, ++identifierCount);

			return new Dictionary<string, object> {
				{ "quest_id", questId }, { "mode", 0 }, { "identifier", p.QuestIdentifier },
				{ "fever_point", battle.FeverPoint }, { "speed_clear", battle.SpeedClear },
				{ "nml_bgm", "" }, { "boss_bgm", "" }, { "quest_bg1", "" }, { "quest_bg2", "" },
				{ "stamina", p.Stamina }, { "parameters", battle.WavesJson(master) }, { "scenario", new List<object>() },
			};
		}

		/// <summary>The helpers offered: other players, friends first, then the most recently logged in, at most HelperCount.</summary>
		[Api("get_quest_friend")]
		static Dictionary<string, object> GetQuestFriend(ApiRequest request) {
			Player p = request.Player;
			List<object> helpers = request.State.Players.Where(x => x != p)
				.OrderByDescending(x => p.Friends.Contains(x.PlayerId)).ThenByDescending(x => x.LastLoginAt).ThenBy(x => x.PlayerId)
				.Take(HelperCount).Select(x => (object)ListApi.PlayerJson(x, p.Friends.Contains(x.PlayerId))).ToList();
			return new Dictionary<string, object> { { "friend_list", helpers } };
		}
	}
}
