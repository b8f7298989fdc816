// Stand-in for the game server: each player's state, kept in memory for the server's lifetime.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer {

	public sealed class State {
		public readonly List<Player> Players = new List<Player>();
		int nextPlayerId = 1;
		long nextUnitId = 1;
		int nextPresentId = 1;

		public Player FindPlayer(int playerId) { return Players.FirstOrDefault(p => p.PlayerId == playerId); }
		public Player FindByUserId(string userId) { return Players.FirstOrDefault(p => p.UserId == userId); }

		/// <summary>A new player with a fresh player id and user id; its starting content is the caller's.</summary>
		public Player NewPlayer(string nickName) {
			Player p = new Player { PlayerId = nextPlayerId++, NickName = nickName };
			p.UserId = (100000000 + p.PlayerId * 7919 % 90000000).ToString();
			Players.Add(p);
			return p;
		}
		public long NewUnitId() { return nextUnitId++; }
		public int NewPresentId() { return nextPresentId++; }
	}

	public sealed class Player {
		public int PlayerId;
		public string UserId;
		public string NickName;
		public string Comment = "";
		public int Level = 1;
		public int Exp;
		public int Money;
		public int FreePoint;
		public int PaidPoint;
		public int FriendPoint;
		public int Stamina;
		public int MaxStamina;
		/// <summary>When the stamina was last counted (recovery runs on wall-clock time).</summary>
		public DateTime StaminaAt = DateTime.UtcNow;
		public int MaxUnitCount;
		public int MaxFriendCount;
		public int SelectedDeck = 1;
		public int TutorialStatus;
		public int BillingAmount;
		public string TransferPassword;
		public DateTime? LastLoginDay;
		/// <summary>The last login (user_login); friends see the time since it.</summary>
		public DateTime LastLoginAt = DateTime.UtcNow;
		public int LoginDays;
		/// <summary>Friend points earned while this player was someone's helper, paid out at the next daily check.</summary>
		public int HelpFriendPoint;
		public readonly List<Unit> Units = new List<Unit>();
		public readonly List<Deck> Decks = new List<Deck>();
		public readonly List<Present> Presents = new List<Present>();
		/// <summary>The ids of the presents this player has received (a second receipt answers ReceivePresent).</summary>
		public readonly HashSet<int> ReceivedPresents = new HashSet<int>();
		public readonly HashSet<int> Friends = new HashSet<int>();
		/// <summary>Players this player has sent a friend request to (the other side sees it as incoming).</summary>
		public readonly HashSet<int> SentRequests = new HashSet<int>();
		public readonly HashSet<int> ClearedQuests = new HashSet<int>();
		public readonly HashSet<int> ClearedEventQuests = new HashSet<int>();
		/// <summary>The best achievement (the game's QuestAchievementTypes: 0 none .. 3 gold) per cleared quest id.</summary>
		public readonly Dictionary<int, int> QuestAchievements = new Dictionary<int, int>();
		public readonly HashSet<int> RewardedMissions = new HashSet<int>();
		/// <summary>The quest started and not yet reported (its identifier is echoed back by the game).</summary>
		public int? QuestInProgress;
		public bool QuestInProgressIsEvent;
		public string QuestIdentifier;
		public int QuestHelperId;
		public readonly List<string> Receipts = new List<string>();

		public int Point { get { return FreePoint + PaidPoint; } }
		public Unit FindUnit(long uniqueId) { return Units.FirstOrDefault(u => u.UniqueId == uniqueId); }
	}

	public sealed class Unit {
		public long UniqueId;
		public int UnitId;
		public int TypeId;
		public int Level = 1;
		public int Exp;
		public int Hp, Atk, Heal;
		public int HpAdd, AtkAdd, HealAdd;
		public int Ambition;
		public bool Locked;
	}

	public sealed class Deck {
		public int DeckNo;
		public long? Unit1, Unit2, Unit3;
		/// <summary>The leader slot (the game's DeckLeaderTypes: 0 unit1, 1 unit2, 2 unit3).</summary>
		public int Leader;
	}

	public sealed class Present {
		public int PresentId;
		/// <summary>The game's PresentTypes: 0 unit, 1 money, 2 diamond, 3 friend point.</summary>
		public int Type;
		public int ItemId;
		public int Count;
		public string Title = "";
		public string Comment = "";
		public DateTime Date = DateTime.UtcNow;
	}
}
