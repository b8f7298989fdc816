// Stand-in for the game server: the user APIs of the start flow (app info, sign-up, transfer, login, daily check,
// user info and update, tutorial end, transfer password, stamina repair), answered from the players' state and the master data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer {

	public static class UserApi {
		/// <summary>A new player's starting content (the units come from the unit master).</summary>
		public const int StartMoney = 3000, StartFreePoint = 50, StartMaxStamina = 20, StartMaxUnitCount = 50, StartMaxFriendCount = 20;
		public const int StartUnitCount = 3, DeckCount = 3, WelcomeDiamonds = 50;
		/// <summary>Used when master/setting has no row.</summary>
		const int DefaultStaminaSeconds = 180, DefaultStaminaRepairPoint = 5;
		const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

		static readonly Random random = new Random();

		//==============================================================================
		// 共通
		//==============================================================================

		/// <summary>The one row of master/setting, or null.</summary>
		public static JsonObject Setting(Master master) {
			return master.Rows("master/setting").FirstOrDefault();
		}

		static int SettingInt(Master master, string field, int fallback) {
			JsonObject row = Setting(master);
			return row != null && row[field] != null ? (int)row[field] : fallback;
		}

		/// <summary>Seconds for one stamina point (master/setting stamina_repair_seconds).</summary>
		public static int StaminaSeconds(Master master) {
			return Math.Max(1, SettingInt(master, "stamina_repair_seconds", DefaultStaminaSeconds));
		}

		/// <summary>Brings the player's stamina up to now (one point per StaminaSeconds of wall-clock time, up to the max).</summary>
		public static void CountStamina(Player p, Master master) {
			DateTime now = DateTime.UtcNow;
			if (p.Stamina >= p.MaxStamina) { p.StaminaAt = now; return; }
			int seconds = StaminaSeconds(master);
			int points = (int)((now - p.StaminaAt).TotalSeconds / seconds);
			if (points <= 0) return;
			p.Stamina = Math.Min(p.MaxStamina, p.Stamina + points);
			p.StaminaAt = p.Stamina >= p.MaxStamina ? now : p.StaminaAt.AddSeconds((double)points * seconds);
		}

		/// <summary>The total exp a player needs to leave a level: 50 L (L + 1).</summary>
		public static int PlayerLevelTotalExp(int level) {
			return 50 * level * (level + 1);
		}

		/// <summary>A unit as the game's UnitData reads it.</summary>
		public static Dictionary<string, object> UnitJson(Unit u) {
			return new Dictionary<string, object> {
				{ "unit_id", u.UniqueId }, { "mst_unit_id", u.UnitId }, { "type_id", u.TypeId }, { "level", u.Level },
				{ "hp", u.Hp }, { "atk", u.Atk }, { "heal", u.Heal }, { "hp_add", u.HpAdd }, { "atk_add", u.AtkAdd }, { "heal_add", u.HealAdd },
				{ "exp", u.Exp }, { "locked", u.Locked ? 1 : 0 }, { "ambition", u.Ambition },
			};
		}

		/// <summary>A new level-1 unit of the unit master row for unitId (NG Parameter when the master has no such unit).</summary>
		public static Unit NewUnit(State state, Master master, int unitId) {
			JsonObject row = master.Row("master/unit", "unit_id", unitId);
			if (row == null) throw new ApiError(ErrorCode.Parameter);
			return new Unit {
				UniqueId = state.NewUnitId(), UnitId = unitId, TypeId = (int)row["type_id"], Level = 1,
				Hp = (int)row["hp_min"], Atk = (int)row["atk_min"], Heal = (int)row["heal_min"], Ambition = 1,
			};
		}

		/// <summary>Puts a present in the player's box.</summary>
		public static Present AddPresent(State state, Player p, int type, int itemId, int count, string title, string comment) {
			Present present = new Present { PresentId = state.NewPresentId(), Type = type, ItemId = itemId, Count = count, Title = title, Comment = comment, Date = DateTime.Now };
			p.Presents.Add(present);
			return present;
		}

		static string NickName(ApiRequest request) {
			string name = request.Str("nickname").Trim();
			if (name.Length == 0) throw new ApiError(ErrorCode.Parameter);
			return name;
		}

		//==============================================================================
		// API
		//==============================================================================

		[Api("app_info")]
		static Dictionary<string, object> AppInfo(ApiRequest request) {
			bool maintenance = !string.IsNullOrEmpty(request.Settings.MaintenanceMessage);
			Dictionary<string, object> reply = new Dictionary<string, object> {
				{ "app_ver", request.Settings.AppVersion }, { "next_app_ver", "" }, { "is_maintenance", maintenance ? 1 : 0 },
				{ "gacha", 0 }, { "quest", 0 }, { "purchase", 0 },
				{ "server_time", DateTime.Now.ToString(TimeFormat) }, { "asset_bundle_no", "1" },
			};
			if (maintenance) {
				DateTime now = DateTime.Now;
				reply["maintenance_info"] = new Dictionary<string, object> {
					{ "message", request.Settings.MaintenanceMessage }, { "start_time", now.ToString(TimeFormat) }, { "end_time", "" },
				};
			}
			return reply;
		}

		[Api("user_entry")]
		static Dictionary<string, object> UserEntry(ApiRequest request) {
			string name = NickName(request);
			State state = request.State;
			Master master = request.Master;
			Player p = state.NewPlayer(name);
			p.Money = StartMoney;
			p.FreePoint = StartFreePoint;
			p.MaxStamina = StartMaxStamina;
			p.Stamina = StartMaxStamina;
			p.StaminaAt = DateTime.UtcNow;
			p.MaxUnitCount = StartMaxUnitCount;
			p.MaxFriendCount = SettingInt(master, "max_friend_count", StartMaxFriendCount);
			p.TutorialStatus = 0;
			p.LastLoginAt = DateTime.UtcNow;
			foreach (JsonObject row in master.Rows("master/unit").Take(StartUnitCount)) {
				p.Units.Add(NewUnit(state, master, (int)row["unit_id"]));
			}
			for (int no = 1; no <= DeckCount; no++) {
				Deck deck = new Deck { DeckNo = no, Leader = 0 };
				if (no == 1) {
					deck.Unit1 = p.Units.Count > 0 ? p.Units[0].UniqueId : (long?)null;
					deck.Unit2 = p.Units.Count > 1 ? p.Units[1].UniqueId : (long?)null;
					deck.Unit3 = p.Units.Count > 2 ? p.Units[2].UniqueId : (long?)null;
				}
				p.Decks.Add(deck);
			}
			p.SelectedDeck = 1;
			AddPresent(state, p, 2, 0, WelcomeDiamonds, "ようこそ！", "ご登録ありがとうございます。\nダイヤ" + WelcomeDiamonds + "個をプレゼントします。");
			return new Dictionary<string, object> { { "user_id", p.UserId }, { "player_id", p.PlayerId } };
		}

		[Api("transfer")]
		static Dictionary<string, object> Transfer(ApiRequest request) {
			string userId = request.Str("user_id").Trim();
			string password = request.Str("password").Trim();
			Player p = request.State.FindByUserId(userId);
			// A wrong user id or password: "no such player".
			if (p == null || string.IsNullOrEmpty(p.TransferPassword) || !string.Equals(p.TransferPassword, password, StringComparison.OrdinalIgnoreCase)) {
				throw new ApiError(ErrorCode.InvalidUser);
			}
			// A password is good for one transfer.
			p.TransferPassword = null;
			return new Dictionary<string, object> { { "user_id", p.UserId }, { "player_id", p.PlayerId } };
		}

		[Api("user_login")]
		static Dictionary<string, object> UserLogin(ApiRequest request) {
			Player p = request.State.FindByUserId(request.Str("user_id"));
			if (p == null) throw new ApiError(ErrorCode.Login);
			p.LastLoginAt = DateTime.UtcNow;
			return new Dictionary<string, object> { { "player_id", p.PlayerId }, { "user_id", p.UserId } };
		}

		/// <summary>The first check of a calendar day grants the next day of each login bonus as a present; helper points are paid at every check.</summary>
		[Api("daily_check")]
		static Dictionary<string, object> DailyCheck(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			List<object> bonuses = new List<object>();
			DateTime today = DateTime.Now.Date;
			if (p.LastLoginDay != today) {
				p.LastLoginDay = today;
				p.LoginDays++;
				foreach (JsonObject bonus in master.Rows("master/loginbonus")) {
					int bonusId = (int)bonus["login_bonus_id"];
					List<JsonObject> days = master.Rows("master/loginbonusinfo").Where(r => (int)r["login_bonus_id"] == bonusId).OrderBy(r => (int)r["add_no"]).ToList();
					if (days.Count == 0) continue;
					int maxDay = days.Max(r => (int)r["add_no"]);
					int addNo = (p.LoginDays - 1) % maxDay + 1;
					JsonObject info = days.FirstOrDefault(r => (int)r["add_no"] == addNo);
					if (info == null) continue;
					string name = (string)bonus["name"] ?? "ログインボーナス";
					AddPresent(request.State, p, (int)info["reward_type"], (int)info["reward_id"], (int)info["num"], name, string.Format("{0} {1}日目の報酬です。", name, addNo));
					bonuses.Add(new Dictionary<string, object> { { "login_bonus_id", bonusId }, { "add_no", addNo } });
				}
			}
			int helpFriendPoint = p.HelpFriendPoint;
			p.FriendPoint += helpFriendPoint;
			p.HelpFriendPoint = 0;
			return new Dictionary<string, object> { { "help_friend_point", helpFriendPoint }, { "login_bonus_list", bonuses } };
		}

		[Api("user_info")]
		static Dictionary<string, object> UserInfo(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			CountStamina(p, master);
			int seconds = StaminaSeconds(master);
			int next = p.Stamina >= p.MaxStamina ? 0 : Math.Max(1, seconds - (int)(DateTime.UtcNow - p.StaminaAt).TotalSeconds);
			return new Dictionary<string, object> {
				{ "user_id", p.UserId }, { "nickname", p.NickName }, { "comment", p.Comment }, { "level", p.Level }, { "exp", p.Exp },
				{ "next_exp", Math.Max(0, PlayerLevelTotalExp(p.Level) - p.Exp) }, { "money", p.Money },
				{ "point", p.Point }, { "free_point", p.FreePoint }, { "paid_point", p.PaidPoint }, { "friend_point", p.FriendPoint },
				{ "stamina", p.Stamina }, { "max_stamina", p.MaxStamina }, { "next_update_stamina_sec", next }, { "update_stamina_sec", seconds },
				{ "stamina_repair_point", SettingInt(master, "stamina_repair_point", DefaultStaminaRepairPoint) },
				{ "max_unit_count", p.MaxUnitCount }, { "max_friend_count", p.MaxFriendCount }, { "selected_deck", p.SelectedDeck },
				{ "tutorial_status", p.TutorialStatus }, { "billing_amount", p.BillingAmount },
			};
		}

		[Api("user_update")]
		static Dictionary<string, object> UserUpdate(ApiRequest request) {
			Player p = request.Player;
			p.NickName = NickName(request);
			string comment;
			if (request.Form.TryGetValue("comment", out comment)) p.Comment = comment ?? "";
			return new Dictionary<string, object> { { "nickname", p.NickName }, { "comment", p.Comment } };
		}

		[Api("tutorial_end")]
		static Dictionary<string, object> TutorialEnd(ApiRequest request) {
			Player p = request.Player;
			p.TutorialStatus = request.Int("tutorial_status");
			return new Dictionary<string, object> { { "tutorial_status", p.TutorialStatus } };
		}

		/// <summary>Refills the stamina to the max for master/setting stamina_repair_point diamonds (free ones first):
		/// NG StaminaMax when it is full already, DiaShortage when the player has too few.</summary>
		[Api("stamina_repair")]
		static Dictionary<string, object> StaminaRepair(ApiRequest request) {
			Player p = request.Player;
			Master master = request.Master;
			CountStamina(p, master);
			if (p.Stamina >= p.MaxStamina) throw new ApiError(ErrorCode.StaminaMax);
			int cost = SettingInt(master, "stamina_repair_point", DefaultStaminaRepairPoint);
			if (p.Point < cost) throw new ApiError(ErrorCode.DiaShortage);
			int fromFree = Math.Min(p.FreePoint, cost);
			p.FreePoint -= fromFree;
			p.PaidPoint -= cost - fromFree;
			p.Stamina = p.MaxStamina;
			p.StaminaAt = DateTime.UtcNow;
			return new Dictionary<string, object> {
				{ "point", p.Point }, { "free_point", p.FreePoint }, { "paid_point", p.PaidPoint },
				{ "stamina", p.Stamina }, { "max_stamina", p.MaxStamina },
			};
		}

		/// <summary>Issues a new password for the player (replacing any earlier one); with the user id it restores the player through transfer.</summary>
		[Api("transfer_password")]
		static Dictionary<string, object> TransferPassword(ApiRequest request) {
			Player p = request.Player;
			const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			StringBuilder sb = new StringBuilder();
			lock (random) {
				for (int i = 0; i < 8; i++) sb.Append(letters[random.Next(letters.Length)]);
			}
			p.TransferPassword = sb.ToString();
			return new Dictionary<string, object> { { "user_id", p.UserId }, { "password", p.TransferPassword } };
		}
	}
}
