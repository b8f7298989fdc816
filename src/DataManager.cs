/*
 * Holds the player's state for the session and shares it across scene loads. Server replies come
 * in through the Set methods, which copy their values into fields and attach the master rows found
 * by id; units also get their lock flag and an entry in the collection. Screens then read lists
 * and list rows built from that state. Master tables arrive one per type through SetMasterData and
 * are searched by FindParam, and the unit character data built from them is cached until a table
 * is replaced. The save files are read once in Awake and written by SetUserEntry, SaveLock and
 * SaveUnitCollection. Stamina refills locally every frame once user info has arrived, and diamond
 * purchases go through a version check and a server request whose reply replaces the local
 * balances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// データ管理
/// Keeps, across scenes, what the start-up requests bring (login, user info, the lists), the master
/// tables GameManager loads, and the local save files under persistentDataPath (Utility.Write/Read):
/// UserData.json (the user id and player id given at sign-up or restored by a transfer),
/// UnitLockData.json and UnitCollectionData.json. Settings live in PlayerPrefs (SettingData's keys).
/// </summary>
public class DataManager : Singleton<DataManager>
{
	/// <summary>
	/// 保存ファイル名
	/// </summary>
	public const string UserDataFileName = "UserData.json";
	/// <summary>
	/// Both files are read in Awake through Utility.Read; a missing or empty file hands null to the
	/// data object's DeserializeDictionary, so it starts from a freshly created instance.
	/// </summary>
	public const string UnitLockFileName = "UnitLockData.json";
	public const string UnitCollectionFileName = "UnitCollectionData.json";

	/// <summary>
	/// Keys of the JSON object in UserData.json: SetUserEntry writes them and LoadUserData reads
	/// them back, so renaming one makes a saved sign-up unreadable and the next start sees no user.
	/// </summary>
	private const string UserIdKey = "user_id";
	private const string PlayerIdKey = "player_id";
	/// <summary>
	/// PlayerPrefs key for the asset bundle version; UpdateAssetVersion writes it and LoadUserData
	/// reads it back, defaulting to an empty string.
	/// </summary>
	private const string AssetVersionKey = "asset_bundle_no";

	//----------------------------------------
	// ユーザー
	//----------------------------------------
	private string userId;
	/// <summary>
	/// Nullable so that "no player yet" differs from every real id; SpendDiamond stops before any
	/// request while it has no value.
	/// </summary>
	private int? playerId;
	/// <summary>
	/// True only while a non-empty user id is held, whether it came from the save file or from
	/// SetUserEntry.
	/// </summary>
	private bool isUserEntry;
	/// <summary>
	/// Set by SetUserInfo and never reset here; until then Update does no stamina refill, because
	/// the maximum and the interval are still unknown.
	/// </summary>
	private bool userInfoLoadCompleted;
	/// <summary>
	/// Dirty flag for the header: the setters below raise it, and the header lowers it through the
	/// property after redrawing.
	/// </summary>
	private bool isUpdateUserInfo;
	private string nickName = string.Empty;
	private int playerLevel;
	private int exp;
	private int nextExp;
	private int money;
	/// <summary>
	/// Total diamonds as the server reports them; the free and paid parts are stored beside it and
	/// are never summed here, so IsCheckDia and the gacha badge use this total alone.
	/// </summary>
	private int dia;
	private int freeDia;
	private int paidDia;
	private int friendPoint;
	private int maxUnitCount;
	private int maxFriendCount;
	private int tutorialStatus;
	private int billingAmount;
	private bool showInformationFlg;
	private string assetVersion;

	//----------------------------------------
	// スタミナ
	//----------------------------------------
	private int stamina;
	private int maxStamina;
	/// <summary>
	/// Seconds until the next stamina point, counted down with game time in Update; held at 0 while
	/// stamina is full.
	/// </summary>
	private float nextStaminaRepair;
	/// <summary>
	/// Seconds per stamina point; every place that restarts the countdown uses at least 1 second.
	/// </summary>
	private int staminaRepairSeconds;
	/// <summary>
	/// Diamonds needed for a full refill, taken from user info or, when that is 0 or less, from the
	/// setting master.
	/// </summary>
	private int staminaRepairPoint;

	//----------------------------------------
	// ログインボーナス
	//----------------------------------------
	private int helpFriendPoint;
	/// <summary>
	/// Replaced by a new list rather than cleared, so a list a screen already holds keeps its
	/// entries.
	/// </summary>
	private List<LoginBonusData> loginBonusList = new List<LoginBonusData>();

	//----------------------------------------
	// 一覧
	//----------------------------------------
	private List<MissionData> missionList = new List<MissionData>();
	private List<PresentData> presentList = new List<PresentData>();
	private List<GachaData> gachaList = new List<GachaData>();
	private List<AreaData> areaList = new List<AreaData>();
	private List<EventData> eventList = new List<EventData>();
	private List<FriendData> friendList = new List<FriendData>();
	private List<FriendData> requestFriendList = new List<FriendData>();
	private List<FriendData> confirmFriendList = new List<FriendData>();
	private List<UnitData> unitList = new List<UnitData>();
	private List<UnitDeckData> deckList = new List<UnitDeckData>();
	/// <summary>
	/// Deck number in use, starting at 1; a server value of 0 or less leaves it unchanged.
	/// </summary>
	private int selectDeckNo = 1;
	/// <summary>
	/// Null means the helper list must be fetched (IsGetHelper), while an empty list means it was
	/// fetched and had no one.
	/// </summary>
	private List<QuestHelperData> questHelperList;

	//----------------------------------------
	// 保存データ
	//----------------------------------------
	private UnitLockData lockData = new UnitLockData();
	private UnitCollectionData collectionData = new UnitCollectionData();
	private SettingData setting = new SettingData();

	//----------------------------------------
	// マスタ
	//----------------------------------------
	private readonly Dictionary<Type, ScriptableObject> masters = new Dictionary<Type, ScriptableObject>();
	/// <summary>
	/// Built character data keyed by unit id; only hits are stored, so an id whose rows are missing
	/// is searched again on every call.
	/// </summary>
	private readonly Dictionary<int, UnitCharacterData> unitCharacterCache = new Dictionary<int, UnitCharacterData>();

	//----------------------------------------
	// 画像
	//----------------------------------------
	private Sprite mainHomeCharacterBackSprite;
	private Sprite mainCharacterSprite;
	private Sprite sub1CharacterSprite;
	private Sprite sub2CharacterSprite;
	/// <summary>
	/// Keyed by gacha id and by event id; a key holding an empty sprite still counts as loaded, so
	/// a failed load is not retried until ClearGachaBannerImage or ClearEventBannerImage runs.
	/// </summary>
	private readonly Dictionary<int, Sprite> gachaBannerImages = new Dictionary<int, Sprite>();
	private readonly Dictionary<int, Sprite> eventBannerImages = new Dictionary<int, Sprite>();
	/// <summary>
	/// Mutated in place and never replaced, so the list returned by PickUpBannerList reflects later
	/// additions and clears.
	/// </summary>
	private readonly List<PickUpBannerData> pickUpBannerList = new List<PickUpBannerData>();
	/// <summary>
	/// Four slots, one for each unit passed to LoadBattleDeckImage.
	/// </summary>
	private readonly Sprite[] battleDeckImages = new Sprite[4];

	//==============================================================================
	// ライフサイクル
	//==============================================================================

	void Awake()
	{
		// Only the object that Instance returns keeps running; any other DataManager destroys its
		// object and returns before loading, so the save files are read by one object alone.
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		// Keeps the object, and all this state, across scene loads.
		DontDestroyOnLoad(gameObject);

		// Runs in Awake so the saved data is in place before any Start in the scene asks for it.
		LoadUserData();
		LoadLockData();
		LoadCollectionData();
		LoadSetting();
	}

	/// <summary>
	/// Example of the catch-up: with a 180-second interval, 10 seconds left and a 400-second frame,
	/// the countdown drops to -390 and the loop adds three points (-210, -30, then 150 left).
	/// </summary>
	void Update()
	{
		// スタミナ自然回復 (ゲーム時間)
		if (userInfoLoadCompleted == false)
		{
			// Before the first user info, stamina and its maximum are both 0, so there is nothing
			// to refill.
			return;
		}
		if (stamina >= maxStamina)
		{
			// A full bar keeps the countdown at 0, which StaminaConsumption uses to tell that a
			// fresh interval must start.
			nextStaminaRepair = 0f;
			return;
		}
		nextStaminaRepair -= Time.deltaTime;
		// A loop, not an if, so that one long frame adds every point that came due, stopping at
		// the maximum.
		while (nextStaminaRepair <= 0f && stamina < maxStamina)
		{
			stamina++;
			// With an interval of 0 the countdown would stay at or below zero and fill every
			// missing point in one frame; Max(1, ...) keeps at least one second per point.
			nextStaminaRepair += Mathf.Max(1, staminaRepairSeconds);
		}
		// Once the loop has reached the maximum, the leftover countdown is dropped so the full bar
		// shows no timer.
		if (stamina >= maxStamina)
		{
			nextStaminaRepair = 0f;
		}
	}

	//==============================================================================
	// ユーザー / ログイン
	//==============================================================================

	/// <summary>
	/// ユーザーID (登録前は null)
	/// </summary>
	public string UserId { get { return userId; } }

	/// <summary>
	/// プレイヤーID (登録前は null)
	/// </summary>
	public int? PlayerId { get { return playerId; } }

	/// <summary>
	/// ユーザー登録済みか
	/// </summary>
	public bool IsUserEntry { get { return isUserEntry; } }

	/// <summary>
	/// ユーザー登録 (新規登録・引き継ぎ): ユーザーIDとプレイヤーIDを保存する
	/// </summary>
	public void SetUserEntry(string userId, int playerId)
	{
		this.userId = userId;
		// An empty or null user id records that no sign-up exists, while the player id is still
		// stored and saved.
		isUserEntry = string.IsNullOrEmpty(userId) == false;
		this.playerId = playerId;
		// The whole file is rewritten with just these two keys at once, so the entry is kept even
		// if the app closes right after sign-up or transfer.
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add(UserIdKey, userId);
		dic.Add(PlayerIdKey, playerId);
		Utility.Write(JsonParser.Serialize(dic), UserDataFileName);
	}

	/// <summary>
	/// ログイン情報の設定
	/// </summary>
	public void SetLoginInfo(UserLoginResponse response)
	{
		if (response == null)
		{
			return;
		}
		// Login replaces only the in-memory player id; the save file keeps the id written by
		// SetUserEntry.
		playerId = response.PlayerId;
	}

	/// <summary>
	/// ユーザー情報の設定
	/// </summary>
	public void SetUserInfo(UserInfoResponse response)
	{
		if (response == null)
		{
			return;
		}
		nickName = response.NickName;
		playerLevel = response.PlayerLevel;
		exp = response.Exp;
		nextExp = response.NextExp;
		money = response.Money;
		dia = response.Point;
		freeDia = response.FreePoint;
		paidDia = response.PaidPoint;
		friendPoint = response.FriendPoint;
		stamina = response.Stamina;
		maxStamina = response.MaxStamina;
		staminaRepairSeconds = response.UpdateStaminaSec;
		// Countdown choice: a full bar gives 0; otherwise the server's remaining seconds are used
		// when positive, else a full interval. For example, 40/50 stamina with 0 remaining seconds
		// and a 300-second interval starts at 300.
		nextStaminaRepair = stamina >= maxStamina ? 0f : (response.NextUpdateStaminaSec > 0 ? response.NextUpdateStaminaSec : staminaRepairSeconds);
		staminaRepairPoint = response.StaminaRepairPoint;
		// A reply without a refill price falls back to the first row of the setting master, or to
		// 0 when that master is not loaded.
		if (staminaRepairPoint <= 0)
		{
			Entity_SettingMaster.Param settingValue = GetSettingValue();
			staminaRepairPoint = settingValue == null ? 0 : settingValue.stamina_repair_point;
		}
		maxUnitCount = response.MaxUnitCount;
		maxFriendCount = response.MaxFriendCount;
		// Only a positive deck number from the server replaces the current selection.
		selectDeckNo = response.SelectedDeck > 0 ? response.SelectedDeck : selectDeckNo;
		tutorialStatus = response.TutorialStatus;
		billingAmount = response.BillingAmount;

		// From here Update starts refilling, and the header may draw the new values.
		userInfoLoadCompleted = true;
		isUpdateUserInfo = true;
	}

	/// <summary>
	/// ユーザー情報を読み込んだか (ヘッダーはそれまで更新しない)
	/// </summary>
	public bool UserInfoLoadCompleted { get { return userInfoLoadCompleted; } }

	/// <summary>
	/// ヘッダーの更新が必要か (ヘッダーが表示後に戻す)
	/// </summary>
	public bool IsUpdateUserInfo
	{
		get { return isUpdateUserInfo; }
		set { isUpdateUserInfo = value; }
	}

	/// <summary>
	/// ニックネーム
	/// </summary>
	public string NickName { get { return nickName; } }

	public void SetNickName(string name)
	{
		// Raises the header flag so the new name is drawn on the next check.
		nickName = name;
		isUpdateUserInfo = true;
	}

	/// <summary>
	/// プレイヤーレベル / 経験値 / 次のレベルまでの経験値
	/// </summary>
	public int PlayerLevel { get { return playerLevel; } }
	public int Exp { get { return exp; } }
	public int NextExp { get { return nextExp; } }

	/// <summary>
	/// 所持金
	/// </summary>
	public int Money { get { return money; } }

	/// <summary>
	/// Changes only the local value; the caller passes the amount the server reported.
	/// </summary>
	public void SetMoney(int value)
	{
		money = value;
		isUpdateUserInfo = true;
	}

	/// <summary>
	/// Inclusive: a cost of 500 with 500 held returns true.
	/// </summary>
	public bool IsCheckMoney(int cost)
	{
		return money >= cost;
	}

	/// <summary>
	/// ダイヤ (無料 + 有料)
	/// </summary>
	public int Dia { get { return dia; } }

	/// <summary>
	/// All three values are taken as given; the total is not recomputed from the two parts.
	/// </summary>
	public void SetDiamond(int point, int freePoint, int paidPoint)
	{
		dia = point;
		freeDia = freePoint;
		paidDia = paidPoint;
		isUpdateUserInfo = true;
	}

	public bool IsCheckDia(int cost)
	{
		return dia >= cost;
	}

	/// <summary>
	/// フレンドポイント
	/// </summary>
	public int FriendPoint { get { return friendPoint; } }

	/// <summary>
	/// Unlike SetMoney and SetDiamond, this leaves IsUpdateUserInfo as it was.
	/// </summary>
	public void SetFriendPoint(int value)
	{
		friendPoint = value;
	}

	/// <summary>
	/// 所持ユニット上限 / フレンド上限
	/// </summary>
	public int MaxUnitCount { get { return maxUnitCount; } }
	public int MaxFriendCount { get { return maxFriendCount; } }

	/// <summary>
	/// アセットバンドルのバージョンを記録する (app_info の asset_bundle_no)
	/// </summary>
	public void UpdateAssetVersion(string version)
	{
		assetVersion = version;
		// Stored in memory and in PlayerPrefs, with null written as an empty string, and Save
		// flushes the prefs at once so the version survives a crash.
		PlayerPrefs.SetString(AssetVersionKey, version ?? string.Empty);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// お知らせを表示するか (タイトルから来た時だけ)
	/// </summary>
	public bool ShowInformationFlg
	{
		get { return showInformationFlg; }
		set { showInformationFlg = value; }
	}

	//==============================================================================
	// ログインボーナス
	//==============================================================================

	/// <summary>
	/// デイリーチェックの結果 (助っ人報酬とログインボーナス) の設定
	/// </summary>
	public void SetLoginBonusData(DailyCheckResponse response)
	{
		if (response == null)
		{
			return;
		}
		helpFriendPoint = response.HelpFriendPoint;
		// A new list is built, so a list handed out earlier is not changed by this reply.
		loginBonusList = new List<LoginBonusData>();
		// Each bonus needs both its bonus row and the info row for its add number; when either is
		// missing it is logged and dropped from the list.
		foreach (LoginBonusData bonus in response.LoginBonusList)
		{
			Entity_LoginBonusMaster.Param master = FindParam<Entity_LoginBonusMaster, Entity_LoginBonusMaster.Param>(x => x.login_bonus_id == bonus.LoginBonusId);
			Entity_LoginBonusInfoMaster.Param info = FindParam<Entity_LoginBonusInfoMaster, Entity_LoginBonusInfoMaster.Param>(x => x.login_bonus_id == bonus.LoginBonusId && x.add_no == bonus.AddNo);
			if (master == null || info == null)
			{
				NLDebug.Log(string.Format("LoginBonus master not found: {0}/{1}", bonus.LoginBonusId, bonus.AddNo));
				continue;
			}
			// Only a character reward needs unit character data; any other reward type passes
			// null.
			UnitCharacterData character = info.reward_type == (int)NLConstant.RewardType.Character ? GetUnitCharacterDataOfId(info.reward_id) : null;
			// A character reward whose unit has no complete master rows is dropped silently.
			if (info.reward_type == (int)NLConstant.RewardType.Character && character == null)
			{
				continue;
			}
			// The master rows are attached to the reply's own bonus objects, which are then kept
			// in the list.
			bonus.SetMasterData(master, info, character);
			loginBonusList.Add(bonus);
		}
	}

	/// <summary>
	/// 助っ人報酬のフレンドポイント
	/// </summary>
	public int HelpFriendPoint { get { return helpFriendPoint; } }

	public void ResetHelpFriendPoint()
	{
		// Clears the help reward so that it is reported once.
		helpFriendPoint = 0;
	}

	/// <summary>
	/// 今回のログインボーナス
	/// </summary>
	public List<LoginBonusData> LoginBonusList { get { return loginBonusList; } }

	public void ResetLoginBonus()
	{
		// Replaced by an empty list rather than cleared, so a screen still holding the old list
		// keeps its entries.
		loginBonusList = new List<LoginBonusData>();
	}

	//==============================================================================
	// スタミナ
	//==============================================================================

	public int Stamina { get { return stamina; } }
	public int MaxStamina { get { return maxStamina; } }

	/// <summary>
	/// 次の回復までの秒数
	/// </summary>
	public float NextStaminaRepair { get { return nextStaminaRepair; } }

	/// <summary>
	/// 全回復に必要なダイヤ数
	/// </summary>
	public int StaminaRepairPoint { get { return staminaRepairPoint; } }

	/// <summary>
	/// スタミナ消費 (表示上)
	/// </summary>
	public void StaminaConsumption(int value)
	{
		// Example: at 50/50, consuming 10 leaves 40 and starts a full interval; at 30/50,
		// consuming 10 leaves 20 and the running countdown is kept.
		bool wasFull = stamina >= maxStamina;
		// Clamped so a cost above the current stamina stops at 0.
		stamina = Mathf.Max(0, stamina - value);
		if (wasFull && stamina < maxStamina)
		{
			nextStaminaRepair = Mathf.Max(1, staminaRepairSeconds);
		}
	}

	/// <summary>
	/// スタミナ全回復 (表示上)
	/// </summary>
	public void StaminaRepair()
	{
		// Stamina already above the maximum is kept as it is; the countdown stops because the bar
		// counts as full.
		stamina = Mathf.Max(stamina, maxStamina);
		nextStaminaRepair = 0f;
	}

	/// <summary>
	/// ダイヤを消費するリクエスト (stamina_repair, add_unit_frame)
	/// After the version check, sends the request; its error is shown (a fatal one goes back to the
	/// title) and the reply's balances replace the local ones. Yields the response last, or null when
	/// there is none to apply.
	/// </summary>
	private IEnumerator SpendDiamond<T>(Func<IEnumerator> makeRequest, string tag) where T : APIResponse, new()
	{
		// Callers read the result through Current with "as", so every exit before the last yield
		// leaves them without an NLResponse<T>, and they stop.
		if (playerId.HasValue == false)
		{
			yield break;
		}

		// The version check runs as a nested coroutine, and its reply is read from the iterator's
		// Current once it has finished.
		IEnumerator versionRequest = Singleton<GameManager>.Instance.VersionMaintenance();
		yield return StartCoroutine(versionRequest);
		VersionMaintenanceResponse versionResponse = versionRequest.Current as VersionMaintenanceResponse;
		// A missing reply or one asking for the title starts the scene change without waiting on
		// it and ends this purchase.
		if (versionResponse == null || versionResponse.ChangeTitleScene)
		{
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene(SceneName.TITLE));
			yield break;
		}
		// Any other version error ends the purchase before the request is sent.
		if (versionResponse.IsError)
		{
			yield break;
		}

		// A loading overlay covers the request; it is stopped before any error window opens.
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		// The request is built through the delegate only now, so nothing is sent, and the player
		// id is not read, unless the version check passed.
		IEnumerator request = makeRequest();
		yield return StartCoroutine(request);
		Singleton<UIModalManager>.Instance.StopLoading();
		NLResponse<T> response = request.Current as NLResponse<T>;

		if (response.IsError)
		{
			// The using block disposes the window once its coroutine has finished.
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(response.ErrorCode, response.ResponseErrorCode, tag));
			}
			// After the error window, a fatal error sends the player back to the title; a
			// non-fatal one just ends the purchase.
			if (response.IsFatalError)
			{
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene(SceneName.TITLE));
			}
			yield break;
		}
		// The last value yielded is the response itself, which is what the callers pick up from
		// Current.
		yield return response;
	}

	/// <summary>
	/// ダイヤを消費してスタミナを全回復する (サーバー stamina_repair)
	/// After the version check, the server takes StaminaRepairPoint diamonds and refills the
	/// stamina; the balances it answers replace the local ones and a dialog tells the player. A
	/// refused request shows its error (a fatal one goes back to the title).
	/// </summary>
	public IEnumerator StaminaRepairEnumerator()
	{
		// playerId.Value is read only inside the delegate, which SpendDiamond calls after finding
		// that the id has a value.
		IEnumerator spend = SpendDiamond<StaminaRepairResponse>(() => Singleton<HTTPConnection>.Instance.RetryRequestStaminaRepair(playerId.Value, 62f), "StaminaRepair");
		yield return StartCoroutine(spend);
		NLResponse<StaminaRepairResponse> response = spend.Current as NLResponse<StaminaRepairResponse>;
		if (response == null)
		{
			yield break;
		}
		SetDiamond(response.Data.Point, response.Data.FreePoint, response.Data.PaidPoint);
		// Stamina and its maximum come from the reply; the countdown restarts a full interval
		// unless the reply shows a full bar.
		maxStamina = response.Data.MaxStamina;
		stamina = response.Data.Stamina;
		nextStaminaRepair = stamina >= maxStamina ? 0f : Mathf.Max(1, staminaRepairSeconds);

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
		{
			// The dialog opens only after the local state has been updated, so the header can
			// already show the refilled bar.
			yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nスタミナが全回復しました。\n", "OK"));
		}
	}

	//==============================================================================
	// チュートリアル
	//==============================================================================

	/// <summary>
	/// チュートリアル状態 (0: 未完了)
	/// </summary>
	public int TutorialStatus { get { return tutorialStatus; } }

	public void SetTutorialStatus(int status)
	{
		tutorialStatus = status;
	}

	//==============================================================================
	// 一覧の設定
	//==============================================================================

	public void SetMissionList(MissionListResponse response)
	{
		if (response == null)
		{
			return;
		}
		// Each list setter copies the reply's list into a new List, so later changes to the
		// reply's list do not reach the stored list.
		missionList = new List<MissionData>(response.MissionList);
	}

	public void SetPresentList(PresentListResponse response)
	{
		if (response == null)
		{
			return;
		}
		presentList = new List<PresentData>(response.PresentList);
	}

	/// <summary>
	/// 受け取っていないプレゼントの数
	/// </summary>
	public int GetPresentCount()
	{
		// Counts every held present; RemovePresent and RemoveAllPresent lower it.
		return presentList.Count;
	}

	public void SetGachaList(GachaListResponse response)
	{
		if (response == null)
		{
			return;
		}
		gachaList = new List<GachaData>(response.GachaList);
	}

	/// <summary>
	/// エリア・スクール・クエストにマスタを付けて保持する
	/// </summary>
	public void SetQuestList(QuestListResponse response)
	{
		if (response == null)
		{
			return;
		}
		// The areas are collected in a new list and swapped in at the end, so readers never see a
		// half-built list.
		List<AreaData> list = new List<AreaData>();
		foreach (AreaData area in response.AreaList)
		{
			foreach (SchoolData school in area.SchoolList)
			{
				// School and quest master rows are attached in place on the reply's objects.
				school.SetMasterData(GetSchoolValueOfId(school.SchoolID));
				foreach (QuestData quest in school.QuestList)
				{
					quest.SetMasterData(GetQuestValueOfId(quest.QuestID));
				}
			}
			// The stored area is a copy made with its area master row, which is null when the
			// master has no row for that id.
			list.Add(area.AreaDataCopy(FindParam<Entity_AreaMaster, Entity_AreaMaster.Param>(x => x.area_id == area.AreaID)));
		}
		areaList = list;
	}

	public void SetEventQuestList(EventQuestListResponse response)
	{
		if (response == null)
		{
			return;
		}
		// Event and event quest master rows are attached in place before the list is copied.
		foreach (EventData eventData in response.EventList)
		{
			eventData.SetMasterData(GetEventValueOfId(eventData.EventID));
			foreach (EventQuestData quest in eventData.QuestList)
			{
				quest.SetMasterData(GetEventQuestValueOfId(quest.QuestID));
			}
		}
		eventList = new List<EventData>(response.EventList);
	}

	public void SetFriendList(FriendListResponse response)
	{
		if (response == null)
		{
			return;
		}
		// The friends, the sent requests and the received requests are each rebuilt the same way.
		friendList = AttachLeaderCharacter(response.FriendList);
		requestFriendList = AttachLeaderCharacter(response.RequestList);
		confirmFriendList = AttachLeaderCharacter(response.ConfirmList);
	}

	private List<FriendData> AttachLeaderCharacter(List<FriendData> list)
	{
		List<FriendData> result = new List<FriendData>();
		foreach (FriendData friend in list)
		{
			// A friend without a leader is kept as received; otherwise a copy carrying the
			// leader's character data is stored, and that data is null when its master rows are
			// missing.
			result.Add(friend.LeaderUnit == null ? friend : friend.FriendDataCopy(GetUnitCharacterDataOfId(friend.LeaderUnit.UnitID)));
		}
		return result;
	}

	/// <summary>
	/// 所持ユニット: マスタとロック状態を付け、図鑑に登録する
	/// </summary>
	public void SetUnitList(UnitListResponse response)
	{
		if (response == null)
		{
			return;
		}
		// The collection is written once after the loop, and only if some unit id was new to it.
		bool collectionChanged = false;
		foreach (UnitData unit in response.UnitList)
		{
			unit.SetUnitCharacter(GetUnitCharacterDataOfId(unit.UnitID));
			// Locks are kept only in the local file, keyed by unique id, so each unit takes its
			// flag from there.
			unit.Locked = lockData.IsLock(unit.UnitUniqueID);
			// Add returns true only for a unit id the collection did not yet hold.
			if (collectionData.Add(unit.UnitID))
			{
				collectionChanged = true;
			}
		}
		unitList = new List<UnitData>(response.UnitList);
		if (collectionChanged)
		{
			SaveUnitCollection();
		}
	}

	/// <summary>
	/// デッキ: 各枠のユニークIDを所持ユニットに結び付ける
	/// </summary>
	public void SetDeckList(UnitDeckListResponse response)
	{
		if (response == null)
		{
			return;
		}
		foreach (UnitDeckData deck in response.DeckList)
		{
			// FindUnit searches the units held now, so SetUnitList must run before SetDeckList;
			// otherwise the slots bind to missing or outdated unit objects.
			deck.SetUnits(FindUnit(deck.Unit1UniqueId), FindUnit(deck.Unit2UniqueId), FindUnit(deck.Unit3UniqueId));
		}
		deckList = new List<UnitDeckData>(response.DeckList);
		// Sorted by deck number, so the deck-select pages and the fallback in SelectedDeck follow
		// that order.
		deckList.Sort((x, y) => x.DeckNo.CompareTo(y.DeckNo));
		if (response.SelectedDeck > 0)
		{
			selectDeckNo = response.SelectedDeck;
		}
	}

	private UnitData FindUnit(long? uniqueId)
	{
		if (uniqueId.HasValue == false)
		{
			return null;
		}
		// An empty slot (no id) gives null; so does an id not among the held units.
		return unitList.Find(x => x.UnitUniqueID == uniqueId.Value);
	}

	private UnitDeckData SelectedDeck()
	{
		UnitDeckData deck = deckList.Find(x => x.DeckNo == selectDeckNo);
		// Example: with decks 1, 2 and 3 and selectDeckNo 5, deck 1 is returned; with no decks,
		// null.
		return deck ?? (deckList.Count > 0 ? deckList[0] : null);
	}

	/// <summary>
	/// 選択中のデッキ (無ければ最初のデッキ、デッキが無ければ null)
	/// </summary>
	public UnitDeckData GetSelectedUnitDeck()
	{
		return SelectedDeck();
	}

	/// <summary>
	/// 助っ人一覧を捨てる (次にクエストを選んだ時に取り直す)
	/// </summary>
	public void ClearQuestHelper()
	{
		// Null makes IsGetHelper report that the helper list must be fetched again.
		questHelperList = null;
	}

	//==============================================================================
	// 保存データ
	//==============================================================================

	private void LoadUserData()
	{
		string text = Utility.Read(UserDataFileName);
		// A missing or empty file, or JSON that is not an object, is treated as no sign-up.
		Dictionary<string, object> dic = string.IsNullOrEmpty(text) ? null : JsonParser.Deserialize(text) as Dictionary<string, object>;
		string savedUserId;
		// A sign-up counts only with a non-empty user id; the player id is then parsed separately
		// and may be left null.
		if (dic != null && JsonConverter.TryParseString(dic, UserIdKey, out savedUserId) && string.IsNullOrEmpty(savedUserId) == false)
		{
			userId = savedUserId;
			isUserEntry = true;
			// The out argument writes straight into the playerId field.
			JsonConverter.TryParseNullableInt(dic, PlayerIdKey, out playerId);
		}
		else
		{
			userId = null;
			isUserEntry = false;
		}
		// Read here so that ProductVersion has a value before any UpdateAssetVersion call.
		assetVersion = PlayerPrefs.GetString(AssetVersionKey, string.Empty);
	}

	private void LoadLockData()
	{
		string text = Utility.Read(UnitLockFileName);
		// A new object is created before reading, so every start begins from the file alone.
		lockData = new UnitLockData();
		lockData.DeserializeDictionary(string.IsNullOrEmpty(text) ? null : JsonParser.Deserialize(text) as Dictionary<string, object>);
	}

	private void LoadCollectionData()
	{
		string text = Utility.Read(UnitCollectionFileName);
		collectionData = new UnitCollectionData();
		collectionData.DeserializeDictionary(string.IsNullOrEmpty(text) ? null : JsonParser.Deserialize(text) as Dictionary<string, object>);
	}

	private void LoadSetting()
	{
		setting = new SettingData();
		// Stored as 1 for on; the default of 1 turns sound on when nothing is saved, and any other
		// stored value reads as off.
		setting.BGM = PlayerPrefs.GetInt(SettingData.BGM_Key, 1) == 1;
		setting.SE = PlayerPrefs.GetInt(SettingData.SE_Key, 1) == 1;
	}

	/// <summary>
	/// ロック状態の保存
	/// </summary>
	public void SaveLock()
	{
		// Writes the whole lock set; LockUnit and UnlockUnit do not call this themselves.
		Utility.Write(JsonParser.Serialize(lockData.SerializeDictionary()), UnitLockFileName);
	}

	/// <summary>
	/// 図鑑の保存
	/// </summary>
	public void SaveUnitCollection()
	{
		Utility.Write(JsonParser.Serialize(collectionData.SerializeDictionary()), UnitCollectionFileName);
	}

	/// <summary>
	/// 設定 (BGM / SE)
	/// </summary>
	public SettingData Setting { get { return setting; } }

	public void UpdateSetting(bool bgm, bool se)
	{
		// The choice is stored through SettingData.Save and pushed to the sound manager right
		// away.
		setting.BGM = bgm;
		setting.SE = se;
		setting.Save();
		ApplySetting();
	}

	//==============================================================================
	// マスタ
	//==============================================================================

	/// <summary>
	/// マスタテーブルを型ごとに保持する (GameManager が読み込んだものを渡す)
	/// </summary>
	public void SetMasterData(ScriptableObject master)
	{
		if (master == null)
		{
			return;
		}
		// Keyed by the object's runtime type, so a table loaded again replaces the earlier one.
		masters[master.GetType()] = master;
		// The cache is emptied because the built character data may hold rows from the replaced
		// table.
		unitCharacterCache.Clear();
	}

	private T GetMaster<T>() where T : ScriptableObject
	{
		ScriptableObject master;
		return masters.TryGetValue(typeof(T), out master) ? master as T : null;
	}

	private TParam FindParam<TMaster, TParam>(Predicate<TParam> match) where TMaster : ScriptableObject where TParam : class
	{
		TMaster master = GetMaster<TMaster>();
		if (master == null)
		{
			return null;
		}
		// Every Entity_*Master keeps its rows in a public field "param".
		List<TParam> rows = typeof(TMaster).GetField("param").GetValue(master) as List<TParam>;
		// Returns the first matching row, or null when the table has no such field list or no row
		// matches.
		return rows == null ? null : rows.Find(match);
	}

	private Entity_SettingMaster.Param GetSettingValue()
	{
		Entity_SettingMaster master = GetMaster<Entity_SettingMaster>();
		// The setting master's first row holds the values; null when the table is missing or
		// empty.
		return master == null || master.param.Count == 0 ? null : master.param[0];
	}

	/// <summary>
	/// ユニットID からキャラクター情報 (ユニット・キャラクター・タイプ・スキルのマスタ) を組み立てる。無ければ null
	/// </summary>
	public UnitCharacterData GetUnitCharacterDataOfId(int unitId)
	{
		UnitCharacterData data;
		// A cached entry is returned without searching the four tables again.
		if (unitCharacterCache.TryGetValue(unitId, out data))
		{
			return data;
		}
		Entity_UnitMaster.Param unitParam = FindParam<Entity_UnitMaster, Entity_UnitMaster.Param>(x => x.unit_id == unitId);
		if (unitParam == null)
		{
			return null;
		}
		Entity_CharacterMaster.Param characterParam = FindParam<Entity_CharacterMaster, Entity_CharacterMaster.Param>(x => x.character_id == unitParam.character_id);
		Entity_TypeMaster.Param typeParam = FindParam<Entity_TypeMaster, Entity_TypeMaster.Param>(x => x.type_id == unitParam.type_id);
		Entity_SkillMaster.Param skillParam = FindParam<Entity_SkillMaster, Entity_SkillMaster.Param>(x => x.skill_id == unitParam.skill_id);
		// All four rows are needed; when any is missing, null is returned and nothing is cached.
		if (characterParam == null || typeParam == null || skillParam == null)
		{
			return null;
		}
		// Stored under the unit id until the next SetMasterData empties the cache.
		data = new UnitCharacterData(unitId, unitParam, characterParam, typeParam, skillParam);
		unitCharacterCache[unitId] = data;
		return data;
	}

	public Entity_QuestMaster.Param GetQuestValueOfId(int questId)
	{
		return FindParam<Entity_QuestMaster, Entity_QuestMaster.Param>(x => x.quest_id == questId);
	}

	public Entity_EventQuestMaster.Param GetEventQuestValueOfId(int questId)
	{
		return FindParam<Entity_EventQuestMaster, Entity_EventQuestMaster.Param>(x => x.quest_id == questId);
	}

	public Entity_EventMaster.Param GetEventValueOfId(int eventId)
	{
		return FindParam<Entity_EventMaster, Entity_EventMaster.Param>(x => x.event_id == eventId);
	}

	public Entity_SchoolMaster.Param GetSchoolValueOfId(int schoolId)
	{
		return FindParam<Entity_SchoolMaster, Entity_SchoolMaster.Param>(x => x.school_id == schoolId);
	}

	/// <summary>
	/// 進化元のユニットID から進化マスタを探す。進化できなければ null
	/// </summary>
	public Entity_EvolutionMaster.Param GetEvolutionValueOfBaseId(int unitId)
	{
		// Searched by the base unit's id; a unit with no row cannot evolve.
		return FindParam<Entity_EvolutionMaster, Entity_EvolutionMaster.Param>(x => x.unit_id == unitId);
	}

	//==============================================================================
	// 画像
	//==============================================================================

	public Sprite MainHomeCharacterBackSprite { get { return mainHomeCharacterBackSprite; } }
	public Sprite MainCharacterSprite { get { return mainCharacterSprite; } }
	public Sprite Sub1CharacterSprite { get { return sub1CharacterSprite; } }
	public Sprite Sub2CharacterSprite { get { return sub2CharacterSprite; } }

	/// <summary>
	/// スキルカットイン用の画像 (0..2: デッキ, 3: 助っ人)
	/// </summary>
	public Sprite GetBattleDeckImage(int playerNo)
	{
		// Any index outside 0 to 3 returns null instead of throwing.
		if (playerNo < 0 || playerNo >= battleDeckImages.Length)
		{
			return null;
		}
		return battleDeckImages[playerNo];
	}

	/// <summary>
	/// 選択中デッキのキャラクター画像を読み込む
	/// </summary>
	public IEnumerator LoadSelectedDeckImage()
	{
		UnitDeckData deck = SelectedDeck();
		Sprite[] images = new Sprite[3];
		// With no deck, three empty slots are used and all three sprites end up null.
		UnitData[] units = deck == null ? new UnitData[3] : new UnitData[] { deck.Unit1, deck.Unit2, deck.Unit3 };
		for (int i = 0; i < units.Length; i++)
		{
			if (units[i] == null)
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			// The images load one after another; each waits for the previous one to finish.
			yield return StartCoroutine(LoadCharacterImage(units[i].UnitID, request));
			images[i] = request.Image;
		}
		// The three sprites are swapped in together after all the loads, so readers see the old
		// set until then. An empty slot gives null, and a failed load gives an empty sprite.
		mainCharacterSprite = images[0];
		sub1CharacterSprite = images[1];
		sub2CharacterSprite = images[2];
	}

	/// <summary>
	/// バトルのデッキと助っ人の画像を読み込む
	/// </summary>
	public IEnumerator LoadBattleDeckImage(UnitCoreData unit1, UnitCoreData unit2, UnitCoreData unit3, UnitCoreData helper)
	{
		UnitCoreData[] units = new UnitCoreData[] { unit1, unit2, unit3, helper };
		for (int i = 0; i < units.Length; i++)
		{
			// Each slot is cleared first, so an absent unit leaves null rather than an image from
			// an earlier battle.
			battleDeckImages[i] = null;
			if (units[i] == null)
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			yield return StartCoroutine(LoadCharacterImage(units[i].UnitID, request));
			battleDeckImages[i] = request.Image;
		}
	}

	/// <summary>
	/// ホームの背景画像を読み込む
	/// </summary>
	public IEnumerator LoadMainHomeBackgroundImage()
	{
		ImageRequest request = new ImageRequest();
		// Without a resource manager the loader is null, and the home background becomes an empty
		// sprite.
		yield return StartCoroutine(LoadImage(Singleton<NLResourceManager>.Instance == null ? null : Singleton<NLResourceManager>.Instance.GetMainHomeBackgroundImage(), request));
		mainHomeCharacterBackSprite = request.Image;
	}

	/// <summary>
	/// ホームのピックアップバナー (イベントとダイヤガチャ)
	/// Filled by LoadGachaBannerImage (one per diamond gacha group) and LoadEventBannerImage (one per
	/// event), each once until ClearPickUpBanner.
	/// </summary>
	public List<PickUpBannerData> PickUpBannerList { get { return pickUpBannerList; } }

	public void ClearPickUpBanner()
	{
		pickUpBannerList.Clear();
	}

	public void ClearGachaBannerImage()
	{
		gachaBannerImages.Clear();
	}

	/// <summary>
	/// ガチャのバナー画像を読み込む (読み込み済みのものは飛ばす)
	/// </summary>
	public IEnumerator LoadGachaBannerImage()
	{
		// Both loops walk a copy, because SetGachaList may replace the list while this coroutine
		// waits on a load.
		foreach (GachaData gacha in new List<GachaData>(gachaList))
		{
			if (gachaBannerImages.ContainsKey(gacha.GachaID))
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			yield return StartCoroutine(LoadImage(Singleton<NLResourceManager>.Instance == null ? null : Singleton<NLResourceManager>.Instance.GetGachaBannerImage(gacha.BannerID), request));
			// Stored even when the load failed, which marks the gacha as done until
			// ClearGachaBannerImage.
			gachaBannerImages[gacha.GachaID] = request.Image;
		}
		foreach (GachaData gacha in new List<GachaData>(gachaList))
		{
			// One pick-up banner per diamond gacha group; further gachas of the same group are
			// skipped.
			if (gacha.IsDiaGacha == false || pickUpBannerList.Exists(x => x.IsRareGacha && x.Id == gacha.GachaGroupID))
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			yield return StartCoroutine(LoadImage(Singleton<NLResourceManager>.Instance == null ? null : Singleton<NLResourceManager>.Instance.GetGachaPickUpBannerImage(gacha.GachaGroupID), request));
			// Checked again after the wait, because another run of this coroutine may have added
			// the same group in the meantime.
			if (pickUpBannerList.Exists(x => x.IsRareGacha && x.Id == gacha.GachaGroupID) == false)
			{
				pickUpBannerList.Add(PickUpBannerData.CreatePickUpGachaBannerData(gacha.GachaGroupID, request.Image));
			}
		}
	}

	#region gacha (ガチャ)
	/// <summary>
	/// ガチャ情報 (一覧に無ければ null)
	/// </summary>
	public GachaData GetGachaData(int gachaId)
	{
		return gachaList.Find(x => x.GachaID == gachaId);
	}

	/// <summary>
	/// ガチャが一覧にあるか
	/// </summary>
	public bool ExitsGachaId(int gachaId)
	{
		return gachaList.Exists(x => x.GachaID == gachaId);
	}

	/// <summary>
	/// 今の所持数で引ける回数 (無料は1回、費用0も1回)
	/// </summary>
	public int GetGachaBadgeCount(ServerDataDefine.CostType costType, int costNum)
	{
		// Example: a friend-point gacha costing 200 with 950 points held gives 4 (integer
		// division); a cost of 0 or less gives 1, and a cost type not listed gives 0.
		switch (costType)
		{
			case ServerDataDefine.CostType.FreePoint:
				return 1;
			case ServerDataDefine.CostType.FriendPoint:
				return costNum <= 0 ? 1 : friendPoint / costNum;
			case ServerDataDefine.CostType.DiaPoint:
				return costNum <= 0 ? 1 : dia / costNum;
		}
		return 0;
	}

	/// <summary>
	/// ガチャ一覧のバナー: バナーIDごとに1枚、そのガチャがボタン (2つまで、引く数の少ない順)。
	/// ダイヤのガチャのバナーが先、あとはバナーID順。Id はボタン1のガチャID (バナーを押すとそのガチャ)
	/// </summary>
	public List<BannerListNodeData> GetGachaNodeDataList()
	{
		List<GachaData> ordered = new List<GachaData>(gachaList);
		// Order: diamond gachas first, then by banner id, then by fewest draws, then by gacha id,
		// so the first gacha met for each banner has the fewest draws.
		ordered.Sort((x, y) =>
		{
			if (x.IsDiaGacha != y.IsDiaGacha)
			{
				return x.IsDiaGacha ? -1 : 1;
			}
			if (x.BannerID != y.BannerID)
			{
				return x.BannerID.CompareTo(y.BannerID);
			}
			if (x.LotteryCount != y.LotteryCount)
			{
				return x.LotteryCount.CompareTo(y.LotteryCount);
			}
			return x.GachaID.CompareTo(y.GachaID);
		});

		List<BannerListNodeData> nodeList = new List<BannerListNodeData>();
		foreach (GachaData gacha in ordered)
		{
			// Gachas are grouped by banner id: the first one met becomes button 1 and supplies the
			// node's id, badge count and image.
			BannerListNodeData banner = nodeList.Find(x => x.button1GachaData.BannerID == gacha.BannerID);
			if (banner == null)
			{
				Sprite image;
				gachaBannerImages.TryGetValue(gacha.GachaID, out image);
				// The node index is its position in the result, and the badge reflects button 1's
				// cost only.
				nodeList.Add(new BannerListNodeData(nodeList.Count, gacha.GachaID, GetGachaBadgeCount(gacha.CostType, gacha.CostNum), image, gacha));
			}
			else if (banner.button2GachaData == null)
			{
				// Only one more gacha fills button 2; a third or later gacha with the same banner
				// is left out.
				banner.SetButton2GachaData(gacha);
			}
		}
		return nodeList;
	}

	/// <summary>
	/// 所持ユニットが上限に達しているか
	/// </summary>
	public bool IsUnitCountOver()
	{
		// A cap of 0, as before user info arrives, never counts as full.
		return maxUnitCount > 0 && unitList.Count >= maxUnitCount;
	}

	/// <summary>
	/// 引いたユニットを所持ユニットに加え、図鑑に登録する。図鑑に新しく載ったユニットのユニークIDを返す
	/// </summary>
	public List<long> AddUnits(List<UnitData> units)
	{
		List<long> newGetList = new List<long>();
		if (units == null)
		{
			return newGetList;
		}
		bool collectionChanged = false;
		foreach (UnitData unit in units)
		{
			unit.SetUnitCharacter(GetUnitCharacterDataOfId(unit.UnitID));
			unit.Locked = lockData.IsLock(unit.UnitUniqueID);
			// A unit already held under the same unique id is removed and the new object is added
			// at the end of the list.
			unitList.RemoveAll(x => x.UnitUniqueID == unit.UnitUniqueID);
			unitList.Add(unit);
			// Only a unit id new to the collection is reported, with the unique id of the copy
			// that brought it in.
			if (collectionData.Add(unit.UnitID))
			{
				newGetList.Add(unit.UnitUniqueID);
				collectionChanged = true;
			}
		}
		if (collectionChanged)
		{
			// The collection file is written once, only when something was new.
			SaveUnitCollection();
		}
		return newGetList;
	}
	#endregion

	public void ClearEventBannerImage()
	{
		eventBannerImages.Clear();
	}

	/// <summary>
	/// イベントのバナー画像を読み込む (読み込み済みのものは飛ばす)
	/// </summary>
	public IEnumerator LoadEventBannerImage()
	{
		// Same pattern as the gacha banners: a copy of the list is walked, and each event's image
		// is loaded once until ClearEventBannerImage.
		foreach (EventData eventData in new List<EventData>(eventList))
		{
			if (eventBannerImages.ContainsKey(eventData.EventID))
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			yield return StartCoroutine(LoadImage(Singleton<NLResourceManager>.Instance == null ? null : Singleton<NLResourceManager>.Instance.GetEventBannerImage(eventData.EventID), request));
			eventBannerImages[eventData.EventID] = request.Image;
		}
		foreach (EventData eventData in new List<EventData>(eventList))
		{
			Sprite image;
			// An event gets a pick-up banner only once, and only when its image entry exists.
			if (eventBannerImages.TryGetValue(eventData.EventID, out image) && pickUpBannerList.Exists(x => x.IsEventQuest && x.Id == eventData.EventID) == false)
			{
				pickUpBannerList.Add(PickUpBannerData.CreatePickUpEventBannerData(eventData.EventID, image));
			}
		}
	}

	/// <summary>
	/// 読み込み結果の受け渡し
	/// </summary>
	private class ImageRequest
	{
		/// <summary>
		/// A class rather than an out value, because a coroutine cannot take ref or out parameters;
		/// the loader writes the sprite here for the caller to read after waiting.
		/// </summary>
		public Sprite Image;
	}

	private IEnumerator LoadCharacterImage(int unitId, ImageRequest result)
	{
		UnitCharacterData character = GetUnitCharacterDataOfId(unitId);
		// The image is looked up by character id; a unit with no character data falls back to its
		// unit id.
		int characterId = character == null ? unitId : character.CharacterParam.character_id;
		yield return StartCoroutine(LoadImage(Singleton<NLResourceManager>.Instance == null ? null : Singleton<NLResourceManager>.Instance.GetSlammerImage(characterId), result));
	}

	/// <summary>
	/// NLResourceManager の読み込みを走らせ、画像を受け取る。画像が無ければ空の画像
	/// </summary>
	private IEnumerator LoadImage(IEnumerator loader, ImageRequest result)
	{
		Sprite image = null;
		if (loader != null)
		{
			yield return StartCoroutine(loader);
			// The loader's result is its Current value once it has run; only a completed load
			// supplies the image.
			ResourceLoadResponse response = loader.Current as ResourceLoadResponse;
			if (response != null && response.LoadCompleted)
			{
				image = response.LoadImage;
			}
		}
		if (image == null)
		{
			// Any failure gives an empty sprite, so after this coroutine result.Image is not null.
			image = new Sprite();
		}
		result.Image = image;
	}

	#region other (設定の反映)
	/// <summary>
	/// By this point LoadSetting has already filled setting in Awake.
	/// </summary>
	void Start()
	{
		// 保存されている設定を起動時にサウンドへ反映する (NLSoundManager はこの後の Awake で揃う)
		ApplySetting();
	}

	/// <summary>
	/// BGM / SE の設定を NLSoundManager に反映する (オフはミュート)
	/// </summary>
	public void ApplySetting()
	{
		NLSoundManager sound = Singleton<NLSoundManager>.Instance;
		// Without a sound manager the settings stay stored and are applied on a later call.
		if (sound == null)
		{
			return;
		}
		// The argument is the negated setting, so a BGM setting of false passes true.
		sound.SetBGMVolume(!setting.BGM);
		sound.SetSEVolume(!setting.SE);
	}
	#endregion

	#region present and mission (プレゼント・ミッション)
	/// <summary>
	/// Held on this long-lived object, so the chosen filter stays when the mission screen is left
	/// and opened again.
	/// </summary>
	private bool filterMissionListComplete;

	/// <summary>
	/// 受け取っていないプレゼント
	/// </summary>
	public List<PresentData> PresentList { get { return presentList; } }

	/// <summary>
	/// プレゼント一覧の行 (届いた順: 新しいものが先)
	/// </summary>
	public List<PresentPageListNodeData> GetPresentNodeList()
	{
		List<PresentData> ordered = new List<PresentData>(presentList);
		ordered.Sort((x, y) =>
		{
			// Newest first: Nullable.Compare treats a missing date as lower than any date, and the
			// arguments are reversed, so presents without a date sort last. Equal dates fall back
			// to the higher present id first.
			int byDate = Nullable.Compare(y.Date, x.Date);
			return byDate != 0 ? byDate : y.PresentId.CompareTo(x.PresentId);
		});
		List<PresentPageListNodeData> nodeList = new List<PresentPageListNodeData>();
		foreach (PresentData present in ordered)
		{
			// Presents without a date show an empty date text.
			string dateText = present.Date.HasValue ? present.Date.Value.ToString("yyyy/MM/dd HH:mm") : string.Empty;
			nodeList.Add(new PresentPageListNodeData(nodeList.Count, present.PresentId, present.Title, GetRewardText(present.PresentType, present.ItemId, present.Count), dateText));
		}
		return nodeList;
	}

	/// <summary>
	/// プレゼント (一覧に無ければ null)
	/// </summary>
	public PresentData GetPresentDataById(int presentId)
	{
		return presentList.Find(x => x.PresentId == presentId);
	}

	/// <summary>
	/// 受け取ったプレゼントを反映する: 所持金・ダイヤ・フレンドポイントはサーバーの値に、ユニットは所持ユニットに加える
	/// </summary>
	public void ReceivePresent(PresentGetResponse response)
	{
		if (response == null)
		{
			return;
		}
		// Money, diamonds and friend points take the server's values instead of being added to,
		// and the units are merged through AddUnits.
		SetMoney(response.Money);
		SetDiamond(response.Point, response.FreePoint, response.PaidPoint);
		SetFriendPoint(response.FriendPoint);
		AddUnits(response.UnitList);
	}

	public void RemovePresent(int presentId)
	{
		presentList.RemoveAll(x => x.PresentId == presentId);
	}

	public void RemoveAllPresent()
	{
		presentList.Clear();
	}

	/// <summary>
	/// 報酬の表示 (ユニットはその名前)
	/// </summary>
	private string GetRewardText(PresentTypes type, int itemId, int count)
	{
		// Example: a unit present with count 3 reads as its name followed by " ×3"; a unit with no
		// character data uses the fixed fallback name, and an unlisted type gives an empty string.
		switch (type)
		{
			case PresentTypes.Unit:
				UnitCharacterData character = GetUnitCharacterDataOfId(itemId);
				string name = character == null ? "スラマー" : character.CharacterParam.name;
				return count > 1 ? string.Format("{0} ×{1}", name, count) : name;
			case PresentTypes.Money:
				return string.Format("お金 {0}G", count);
			case PresentTypes.Diamond:
				return string.Format("ダイヤ {0}個", count);
			case PresentTypes.FriendPoint:
				return string.Format("フレンドP {0}P", count);
		}
		return string.Empty;
	}

	/// <summary>
	/// ミッション一覧の絞り込み (true: 達成済み, false: 未達成)
	/// </summary>
	public bool FilterMissionListComplete { get { return filterMissionListComplete; } }

	public void UpdateMissionListFilter(bool isComplete)
	{
		filterMissionListComplete = isComplete;
	}

	/// <summary>
	/// ミッション一覧の行: 達成済み (達成・受領済み) か未達成のものを、ミッションID順に。マスタに無いものは出さない
	/// </summary>
	public List<MissionPageListNodeData> GetMissionNodeList(bool isComplete)
	{
		// Missions are sorted by id before filtering, and each row's index counts only the rows
		// kept, so with completed filtering the first completed mission gets index 0.
		List<MissionData> ordered = new List<MissionData>(missionList);
		ordered.Sort((x, y) => x.MissionId.CompareTo(y.MissionId));
		List<MissionPageListNodeData> nodeList = new List<MissionPageListNodeData>();
		foreach (MissionData mission in ordered)
		{
			Entity_MissionMaster.Param master = FindParam<Entity_MissionMaster, Entity_MissionMaster.Param>(x => x.mission_id == mission.MissionId);
			// A mission missing from the master is left out of both the completed and the
			// incomplete list.
			if (master == null)
			{
				continue;
			}
			MissionPageListNodeData node = new MissionPageListNodeData(nodeList.Count, mission.MissionId, master.name, mission.Count, master.count, mission.Status,
				GetRewardText((PresentTypes)master.reward_type, master.reward_id, master.num));
			// Which side a mission falls on is decided by the node's own IsComplete.
			if (node.IsComplete == isComplete)
			{
				nodeList.Add(node);
			}
		}
		return nodeList;
	}
	#endregion

	#region units (所持ユニット・図鑑・ロック・並び順)
	/// <summary>
	/// ユニット一覧の並び順 (初期値は取得順)
	/// </summary>
	private SortTypes sortType = SortTypes.Number;

	/// <summary>
	/// ユニット一覧の並び順 (SlammerSortWindow で変わる)
	/// </summary>
	public SortTypes SortType
	{
		get { return sortType; }
		set { sortType = value; }
	}

	/// <summary>
	/// 所持ユニット (無ければ null)
	/// </summary>
	public UnitData GetUnitDataOfId(long uniqueId)
	{
		return unitList.Find(x => x.UnitUniqueID == uniqueId);
	}

	/// <summary>
	/// そのユニットIDの所持ユニットすべて
	/// </summary>
	public List<UnitData> GetUnitDataOfUnitId(int unitId)
	{
		return unitList.FindAll(x => x.UnitID == unitId);
	}

	/// <summary>
	/// 所持ユニット数
	/// </summary>
	public int GetUnitCount()
	{
		return unitList.Count;
	}

	/// <summary>
	/// どれかのデッキに入っているか
	/// </summary>
	public bool IsDeckMember(long uniqueId)
	{
		// Checks every deck, not just the selected one.
		return deckList.Exists(x => x.Unit1UniqueId == uniqueId || x.Unit2UniqueId == uniqueId || x.Unit3UniqueId == uniqueId);
	}

	/// <summary>
	/// ユニットを所持ユニットに加える (マスタ・ロック状態を付け、図鑑に登録する)
	/// </summary>
	public void AddUnit(UnitData unit)
	{
		if (unit == null)
		{
			return;
		}
		// A single unit goes through the same path as a batch, including the collection save.
		AddUnits(new List<UnitData> { unit });
	}

	/// <summary>
	/// 所持ユニットから除く (ロックも外す)
	/// </summary>
	public void RemoveUnit(long uniqueId)
	{
		RemoveUnits(new List<long> { uniqueId });
	}

	/// <summary>
	/// 所持ユニットから除く (ロックも外す)
	/// </summary>
	public void RemoveUnits(List<long> uniqueIdList)
	{
		if (uniqueIdList == null)
		{
			return;
		}
		bool lockChanged = false;
		foreach (long uniqueId in uniqueIdList)
		{
			// Every held unit with that unique id is removed, and its lock entry goes with it.
			unitList.RemoveAll(x => x.UnitUniqueID == uniqueId);
			if (lockData.Remove(uniqueId))
			{
				lockChanged = true;
			}
		}
		// The lock file is written only when a removed unit had been locked.
		if (lockChanged)
		{
			SaveLock();
		}
	}

	/// <summary>
	/// ロックする (ロックが変わったら true。保存は SaveLock)
	/// </summary>
	public bool LockUnit(long uniqueId)
	{
		UnitData unit = GetUnitDataOfId(uniqueId);
		if (unit != null)
		{
			// The held unit's flag is updated at once, but the file is written only by a later
			// SaveLock.
			unit.Locked = true;
		}
		return lockData.Add(uniqueId);
	}

	/// <summary>
	/// ロックを外す (ロックが変わったら true。保存は SaveLock)
	/// </summary>
	public bool UnlockUnit(long uniqueId)
	{
		UnitData unit = GetUnitDataOfId(uniqueId);
		if (unit != null)
		{
			unit.Locked = false;
		}
		// The return value comes from the lock set, not from whether the unit is held.
		return lockData.Remove(uniqueId);
	}

	/// <summary>
	/// 図鑑に登録する (新しく載ったら true。保存は SaveUnitCollection)
	/// </summary>
	public bool AddCollectionUnit(int unitId)
	{
		return collectionData.Add(unitId);
	}

	/// <summary>
	/// アイコン一覧 (SortType の順。その画面で使えないユニットは Disable)
	/// </summary>
	public List<UnitIconData> GetUnitIconList(ContentTypes contentType)
	{
		List<UnitIconData> list = new List<UnitIconData>();
		foreach (UnitData unit in unitList)
		{
			// Each icon carries its deck membership, and SetIconDisable decides for the given
			// screen whether it can be picked; IsUpdate starts false.
			UnitIconData data = new UnitIconData(unit, IsDeckMember(unit.UnitUniqueID));
			data.Disable = data.SetIconDisable(contentType);
			data.IsUpdate = false;
			list.Add(data);
		}
		// The order follows sortType at the time of this call.
		list.Sort(CompareUnitIcon);
		return list;
	}

	/// <summary>
	/// 選択中のユニットを含むアイコン一覧 (並びは GetUnitIconList と同じ。番号は画面が付ける)
	/// </summary>
	public List<UnitIconData> GetUnitIconListWithSelect(ContentTypes contentType, List<long> selectList)
	{
		return GetUnitIconList(contentType);
	}

	/// <summary>
	/// 合成素材のアイコン一覧: ベースのユニットは除く
	/// </summary>
	public List<UnitIconData> GetUnitIconListWithSelect(ContentTypes contentType, List<long> selectList, long baseUniqueId)
	{
		List<UnitIconData> list = GetUnitIconListWithSelect(contentType, selectList);
		// The base unit is taken out so it cannot be picked as its own material.
		list.RemoveAll(x => x.Unit.UnitUniqueID == baseUniqueId);
		return list;
	}

	/// <summary>
	/// 並び順: 値の大きいものが先 (属性・タイプは番号順、取得順は古いものが先)。同じ値はユニットID、取得順
	/// </summary>
	private int CompareUnitIcon(UnitIconData x, UnitIconData y)
	{
		// Example: with Level sorting, levels 30 and 45 put 45 first. Equal values fall back to
		// unit id and then unique id, both ascending, so no two different units compare equal.
		UnitData a = x.Unit;
		UnitData b = y.Unit;
		int result = 0;
		switch (sortType)
		{
			// Attribute and type sort ascending; a unit without character data gets int.MaxValue
			// and goes last.
			case SortTypes.Attribute:
				result = UnitAttributeOf(a).CompareTo(UnitAttributeOf(b));
				break;
			case SortTypes.Level:
				result = b.Level.CompareTo(a.Level);
				break;
			case SortTypes.Rare:
				result = RarityOf(b).CompareTo(RarityOf(a));
				break;
			case SortTypes.Hp:
				result = b.TotalHp.CompareTo(a.TotalHp);
				break;
			case SortTypes.Attack:
				result = b.TotalAttack.CompareTo(a.TotalAttack);
				break;
			case SortTypes.Heal:
				result = b.TotalHeal.CompareTo(a.TotalHeal);
				break;
			case SortTypes.Ambition:
				result = b.Ambition.CompareTo(a.Ambition);
				break;
			case SortTypes.Type:
				result = a.TypeID.CompareTo(b.TypeID);
				break;
			case SortTypes.Number:
				// Number sorts by ascending unique id.
				result = a.UnitUniqueID.CompareTo(b.UnitUniqueID);
				break;
		}
		if (result == 0)
		{
			result = a.UnitID.CompareTo(b.UnitID);
		}
		if (result == 0)
		{
			result = a.UnitUniqueID.CompareTo(b.UnitUniqueID);
		}
		return result;
	}

	private static int UnitAttributeOf(UnitData unit)
	{
		return unit.UnitCharacter == null || unit.UnitCharacter.CharacterParam == null ? int.MaxValue : unit.UnitCharacter.CharacterParam.attribute;
	}

	private static int RarityOf(UnitData unit)
	{
		// A unit without character data counts as rarity 0, so it sorts last under Rare.
		return unit.UnitCharacter == null || unit.UnitCharacter.CharacterParam == null ? 0 : unit.UnitCharacter.CharacterParam.rarity;
	}
	#endregion

	#region shop (ショップ: ダイヤ商品・課金額・BOX拡張)
	/// <summary>
	/// BOX拡張: 消費するダイヤと増える枠 (サーバー add_unit_frame と同じ値)
	/// </summary>
	public const int UnitFrameExtensionPoint = 10;
	/// <summary>
	/// Fixed values; AddUnitFrameEnumerator shows the cap from the reply, not one computed from
	/// these.
	/// </summary>
	public const int UnitFrameExtensionCount = 5;

	/// <summary>
	/// ダイヤ商品 (商品マスタの行、マスタの順)
	/// </summary>
	public List<Entity_ProductMaster.Param> GetProductList()
	{
		Entity_ProductMaster master = GetMaster<Entity_ProductMaster>();
		// A copy of the rows, so callers can reorder it freely; empty when the product master is
		// not loaded.
		return master == null ? new List<Entity_ProductMaster.Param>() : new List<Entity_ProductMaster.Param>(master.param);
	}

	/// <summary>
	/// 商品一覧の版 (商品マスタを含むアセットバンドルの版: 変われば IAPManager は初期化し直す)
	/// </summary>
	public string ProductVersion { get { return assetVersion ?? string.Empty; } }

	/// <summary>
	/// 今月の課金額 (円)
	/// </summary>
	public int BillingAmount { get { return billingAmount; } }

	public void SetBillingAmount(int value)
	{
		billingAmount = value;
	}

	/// <summary>
	/// ダイヤを消費して所持ユニットの上限を増やす (サーバー add_unit_frame)
	/// After the version check, the server takes UnitFrameExtensionPoint diamonds and raises the cap; the
	/// balances and the cap it answers replace the local ones and a dialog tells the player. A refused
	/// request shows its error (a fatal one goes back to the title).
	/// </summary>
	public IEnumerator AddUnitFrameEnumerator()
	{
		// Same purchase path as the stamina refill; only the request and the fields updated
		// afterwards differ.
		IEnumerator spend = SpendDiamond<AddUnitFrameResponse>(() => Singleton<HTTPConnection>.Instance.RetryRequestAddUnitFrame(playerId.Value, 62f), "AddUnitFrame");
		yield return StartCoroutine(spend);
		NLResponse<AddUnitFrameResponse> response = spend.Current as NLResponse<AddUnitFrameResponse>;
		if (response == null)
		{
			yield break;
		}
		SetDiamond(response.Data.Point, response.Data.FreePoint, response.Data.PaidPoint);
		// The new cap comes from the reply, and IsUnitCountOver uses it at once.
		maxUnitCount = response.Data.MaxUnitCount;

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
		{
			// The dialog shows the cap just stored.
			yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(string.Format("\nBOXを拡張しました。\n所持上限: {0}体\n", maxUnitCount), "OK"));
		}
	}
	#endregion

	#region quest (クエスト・エリア・学校・イベント・デッキ・助っ人・バトル受け渡し)
	//----------------------------------------
	// クエスト選択
	//----------------------------------------
	private QuestListArgument questDetail;

	//----------------------------------------
	// バトル受け渡し
	//----------------------------------------
	private QuestStartResponse battleData;
	/// <summary>
	/// The battle handoff fields below are all written together by SetBattleParameter and kept
	/// until the next call.
	/// </summary>
	private QuestHelperData battleHelper;
	private int battleDeckNo;
	private int totalAmbition;
	private bool isEventQuest;
	private bool isNotClear;

	/// <summary>
	/// エリア一覧 (解放済み、CompareByIndex の順)
	/// </summary>
	public List<ListNodeData> GetAreaNodeList()
	{
		// Only released areas are listed, in the order set by AreaData.CompareByIndex; an area
		// without a master row shows an empty name.
		List<AreaData> areas = areaList.FindAll(x => x.IsRelease);
		areas.Sort(AreaData.CompareByIndex);
		List<ListNodeData> nodeList = new List<ListNodeData>();
		foreach (AreaData area in areas)
		{
			nodeList.Add(new ListNodeData(nodeList.Count, area.AreaID, area.MasterData == null ? string.Empty : area.MasterData.name));
		}
		return nodeList;
	}

	/// <summary>
	/// エリアの学校一覧 (解放済み、Index の順)
	/// </summary>
	public List<ListNodeData> GetSchoolNodeList(int areaId)
	{
		List<ListNodeData> nodeList = new List<ListNodeData>();
		AreaData area = areaList.Find(x => x.AreaID == areaId);
		if (area == null)
		{
			return nodeList;
		}
		// Unreleased schools are hidden, and the rest are ordered by Index.
		List<SchoolData> schools = area.SchoolList.FindAll(x => x.IsRelease);
		schools.Sort((x, y) => x.Index.CompareTo(y.Index));
		foreach (SchoolData school in schools)
		{
			nodeList.Add(new ListNodeData(nodeList.Count, school.SchoolID, school.SchoolMasterData == null ? string.Empty : school.SchoolMasterData.name));
		}
		return nodeList;
	}

	/// <summary>
	/// 学校のクエスト一覧 (解放済み)
	/// </summary>
	public List<QuestIndentListNodeData> GetQuestNodeList(int areaId, int schoolId)
	{
		List<QuestIndentListNodeData> nodeList = new List<QuestIndentListNodeData>();
		AreaData area = areaList.Find(x => x.AreaID == areaId);
		SchoolData school = area == null ? null : area.SchoolList.Find(x => x.SchoolID == schoolId);
		if (school == null)
		{
			return nodeList;
		}
		// Quests keep the server's order; only released ones are listed.
		foreach (QuestData quest in school.QuestList.FindAll(x => x.IsRelease))
		{
			nodeList.Add(new QuestIndentListNodeData(nodeList.Count, quest.QuestID, quest.QuestMasterData == null ? string.Empty : quest.QuestMasterData.name,
				quest.NeedStamina, quest.IsClear, quest.Achievement));
		}
		return nodeList;
	}

	/// <summary>
	/// 開催中のイベント一覧
	/// </summary>
	public List<ListNodeData> GetEventNodeList()
	{
		List<ListNodeData> nodeList = new List<ListNodeData>();
		foreach (EventData eventData in eventList)
		{
			// Every held event is listed, in the server's order.
			nodeList.Add(new ListNodeData(nodeList.Count, eventData.EventID, eventData.MasterData == null ? string.Empty : eventData.MasterData.name));
		}
		return nodeList;
	}

	/// <summary>
	/// イベントのクエスト一覧 (解放済み)
	/// </summary>
	public List<QuestIndentListNodeData> GetEventQuestNodeList(int eventId)
	{
		List<QuestIndentListNodeData> nodeList = new List<QuestIndentListNodeData>();
		EventData eventData = GetEventDataById(eventId);
		if (eventData == null)
		{
			return nodeList;
		}
		foreach (EventQuestData quest in eventData.QuestList.FindAll(x => x.IsRelease))
		{
			nodeList.Add(new QuestIndentListNodeData(nodeList.Count, quest.QuestID, quest.QuestMasterData == null ? string.Empty : quest.QuestMasterData.name,
				quest.NeedStamina, quest.IsClear, quest.Achievement));
		}
		return nodeList;
	}

	public SchoolData GetSchoolDataOfId(int schoolId)
	{
		// Returns the first school with that id, searching all areas.
		foreach (AreaData area in areaList)
		{
			SchoolData school = area.SchoolList.Find(x => x.SchoolID == schoolId);
			if (school != null)
			{
				return school;
			}
		}
		return null;
	}

	public QuestData GetQuestDataOfId(int questId)
	{
		foreach (AreaData area in areaList)
		{
			foreach (SchoolData school in area.SchoolList)
			{
				// Searches every school of every area; event quests are not included.
				QuestData quest = school.QuestList.Find(x => x.QuestID == questId);
				if (quest != null)
				{
					return quest;
				}
			}
		}
		return null;
	}

	public EventData GetEventDataById(int eventId)
	{
		return eventList.Find(x => x.EventID == eventId);
	}

	public EventQuestData GetEventQuestDataOfId(int questId)
	{
		foreach (EventData eventData in eventList)
		{
			EventQuestData quest = eventData.QuestList.Find(x => x.QuestID == questId);
			if (quest != null)
			{
				return quest;
			}
		}
		return null;
	}

	/// <summary>
	/// 出撃準備に渡すクエスト (助っ人選択で設定)
	/// </summary>
	public QuestListArgument QuestDetail { get { return questDetail; } }

	public void SetQuestDetail(QuestListArgument arg)
	{
		questDetail = arg;
	}

	//----------------------------------------
	// 助っ人
	//----------------------------------------

	/// <summary>
	/// 助っ人一覧を取り直す必要があるか (ClearQuestHelper の後、まだ取っていない)
	/// </summary>
	public bool IsGetHelper()
	{
		// Also true before the first fetch, since the field starts out null.
		return questHelperList == null;
	}

	/// <summary>
	/// 助っ人一覧を保持する (リーダーにマスタを付ける)
	/// </summary>
	public void SetQuestHelper(GetQuestFriendResponse response)
	{
		if (response == null)
		{
			return;
		}
		List<QuestHelperData> list = new List<QuestHelperData>();
		foreach (QuestHelperData helper in response.HelperList)
		{
			// Only the leader unit gets its character data attached; a helper without a leader is
			// still listed.
			if (helper.LeaderUnit != null)
			{
				helper.LeaderUnit.SetUnitCharacter(GetUnitCharacterDataOfId(helper.LeaderUnit.UnitID));
			}
			list.Add(helper);
		}
		questHelperList = list;
	}

	public List<PlayerListNodeData> GetHelperNodeList()
	{
		List<PlayerListNodeData> nodeList = new List<PlayerListNodeData>();
		if (questHelperList == null)
		{
			return nodeList;
		}
		foreach (QuestHelperData helper in questHelperList)
		{
			nodeList.Add(new PlayerListNodeData(helper));
		}
		return nodeList;
	}

	/// <summary>
	/// プレイヤーIDの助っ人 (無ければ null)
	/// </summary>
	public QuestHelperData GetQuestHelper(int playerId)
	{
		// Null both when the list was never fetched and when no helper has that player id.
		return questHelperList == null ? null : questHelperList.Find(x => x.PlayerID == playerId);
	}

	//----------------------------------------
	// デッキ
	//----------------------------------------

	/// <summary>
	/// 選択中のデッキ番号 (1 から)
	/// </summary>
	public int SelectDeckNo { get { return selectDeckNo; } }

	/// <summary>
	/// デッキ番号のデッキ (無ければ null)
	/// </summary>
	public UnitDeckData GetUnitDeckOfNo(int deckNo)
	{
		return deckList.Find(x => x.DeckNo == deckNo);
	}

	/// <summary>
	/// 出撃準備のページ: デッキごとに1ページ、同じ助っ人を付ける
	/// </summary>
	public List<DeckSelectListNodeData> GetDeckSelectNodeData(QuestHelperData helper)
	{
		List<DeckSelectListNodeData> nodeList = new List<DeckSelectListNodeData>();
		foreach (UnitDeckData deck in deckList)
		{
			// Decks come in deck-number order because SetDeckList sorts them, and each page gets
			// the same helper.
			nodeList.Add(new DeckSelectListNodeData(nodeList.Count, deck, helper));
		}
		return nodeList;
	}

	/// <summary>
	/// デッキ内のユニットを入れ替える (進化で新しいユニークIDになった時)
	/// </summary>
	public void ReplaceDeckUnit(long oldUniqueId, long newUniqueId)
	{
		// The new unit is looked up once; when it is not held, the decks' ReplaceUnit receives
		// null.
		UnitData unit = FindUnit(newUniqueId);
		foreach (UnitDeckData deck in deckList)
		{
			deck.ReplaceUnit(oldUniqueId, newUniqueId, unit);
		}
	}

	//----------------------------------------
	// バトル受け渡し
	//----------------------------------------

	/// <summary>
	/// クエスト開始の結果をバトルに渡す
	/// </summary>
	public void SetBattleParameter(bool isEventQuest, bool isNotClear, int questId, int totalAmbition, int deckNo, QuestHelperData helper, QuestStartResponse data)
	{
		this.isEventQuest = isEventQuest;
		this.isNotClear = isNotClear;
		this.totalAmbition = totalAmbition;
		battleDeckNo = deckNo;
		battleHelper = helper;
		battleData = data;
		if (data != null)
		{
			// The server answers the stamina left after the start.
			StaminaConsumption(Mathf.Max(0, stamina - data.Stamina));
			isUpdateUserInfo = true;
		}
	}

	/// <summary>
	/// バトル情報 (クエスト開始のレスポンス)
	/// </summary>
	public QuestStartResponse BattleData { get { return battleData; } }

	/// <summary>
	/// バトルの助っ人
	/// </summary>
	public QuestHelperData BattleHelper { get { return battleHelper; } }

	/// <summary>
	/// バトルで使うデッキ
	/// </summary>
	public UnitDeckData GetBattleDeck()
	{
		// Looked up by number each call, so a deck removed since the start gives null.
		return GetUnitDeckOfNo(battleDeckNo);
	}

	public bool IsEventQuest { get { return isEventQuest; } }
	public bool IsNotClear { get { return isNotClear; } }
	public int TotalAmbition { get { return totalAmbition; } }
	#endregion

	#region friends (フレンド・申請・承認待ち)
	//==============================================================================
	// フレンド
	// friendList: フレンド, requestFriendList: 自分が送った申請, confirmFriendList: 自分に届いた申請
	// (SetFriendList で friend_list の内容に置き換わる。以下は画面の操作が成功した時の差分反映)
	//==============================================================================

	/// <summary>
	/// フレンド一覧のノード
	/// </summary>
	public List<PlayerListNodeData> GetFriendPlayerNodeList()
	{
		// Each call builds new node objects from the current list.
		return friendList.ConvertAll(x => new PlayerListNodeData(x));
	}

	/// <summary>
	/// 申請中 (自分が送った申請) のノード
	/// </summary>
	public List<PlayerListNodeData> GetRequestFriendPlayerNodeList()
	{
		return requestFriendList.ConvertAll(x => new PlayerListNodeData(x));
	}

	/// <summary>
	/// 承認待ち (自分に届いた申請) のノード
	/// </summary>
	public List<PlayerListNodeData> GetConfirmFriendPlayerNodeList()
	{
		return confirmFriendList.ConvertAll(x => new PlayerListNodeData(x));
	}

	/// <summary>
	/// フレンドを追加 (同じプレイヤーは置き換え、その人へ送った申請は消す)
	/// </summary>
	public void AddFriend(FriendData friend)
	{
		AddOrReplaceFriendData(friendList, friend);
		// Becoming friends removes any request this player had sent to that person.
		DeleteRequestFriend(friend.PlayerId);
	}

	/// <summary>
	/// 送った申請を追加 (同じプレイヤーは置き換え)
	/// </summary>
	public void AddRequestFriend(FriendData friend)
	{
		AddOrReplaceFriendData(requestFriendList, friend);
	}

	public void DeleteFriend(int playerId)
	{
		friendList.RemoveAll(x => x.PlayerId == playerId);
	}

	public void DeleteRequestFriend(int playerId)
	{
		requestFriendList.RemoveAll(x => x.PlayerId == playerId);
	}

	public void DeleteConfirmFriend(int playerId)
	{
		confirmFriendList.RemoveAll(x => x.PlayerId == playerId);
	}

	private static void AddOrReplaceFriendData(List<FriendData> list, FriendData friend)
	{
		if (friend == null)
		{
			return;
		}
		// An entry with the same player id is removed first, so the friend moves to the end of the
		// list.
		list.RemoveAll(x => x.PlayerId == friend.PlayerId);
		list.Add(friend);
	}
	#endregion

	#region evolution and fusion (進化・合体)
	/// <summary>
	/// 所持ユニットを新しい状態に置き換える (合体後のベースなど)。ロック状態とマスタを付け、一覧の位置を
	/// 保ち、デッキが指すユニットも新しい状態にする。無ければ加える
	/// </summary>
	public void UpdateUnit(UnitData unit)
	{
		if (unit == null)
		{
			return;
		}
		// Character data and lock flag are attached to the new object first, before it replaces
		// the old one.
		unit.SetUnitCharacter(GetUnitCharacterDataOfId(unit.UnitID));
		unit.Locked = lockData.IsLock(unit.UnitUniqueID);
		int index = unitList.FindIndex(x => x.UnitUniqueID == unit.UnitUniqueID);
		if (index < 0)
		{
			AddUnit(unit);
			return;
		}
		// The new object takes the old one's index, so the list order is kept.
		unitList[index] = unit;
		// Passing the same unique id twice makes the decks point at the new object instead of the
		// old one.
		ReplaceDeckUnit(unit.UnitUniqueID, unit.UnitUniqueID);
	}
	#endregion

	#region deck edit (デッキ編成・デッキ選択: deckList / selectDeckNo を変える。保存は GameManager.SaveDeck)
	/// <summary>
	/// 選択中のデッキを変える (そのデッキが無ければ false)
	/// </summary>
	public bool SetSelectDeckNo(int deckNo)
	{
		// A deck number that no deck has leaves the selection unchanged.
		if (GetUnitDeckOfNo(deckNo) == null)
		{
			return false;
		}
		selectDeckNo = deckNo;
		return true;
	}

	/// <summary>
	/// デッキの枠 (1 から3) に所持ユニットを置く。同じデッキの別の枠にいたユニットなら、その枠には
	/// 置く前の枠のユニットが入る (入れ替え)。デッキ・枠・ユニットが無ければ false
	/// </summary>
	public bool SetDeckUnit(int deckNo, int slot, long uniqueId)
	{
		UnitDeckData deck = GetUnitDeckOfNo(deckNo);
		UnitData unit = FindUnit(uniqueId);
		if (deck == null || unit == null || slot < 1 || slot > 3)
		{
			return false;
		}
		UnitData before = deck.GetUnit(slot);
		// Example: a deck holding A, B, C with C placed in slot 1 puts A in slot 3 and gives C, B,
		// A. A unit from outside the deck simply replaces the slot's unit.
		for (int other = 1; other <= 3; other++)
		{
			UnitData otherUnit = deck.GetUnit(other);
			if (other != slot && otherUnit != null && otherUnit.UnitUniqueID == uniqueId)
			{
				deck.SetUnit(other, before);
			}
		}
		deck.SetUnit(slot, unit);
		return true;
	}
	#endregion

	#region battle (バトル: クエスト結果・報酬ユニット・タイプ名)
	/// <summary>
	/// Kept until the next SetQuestResult.
	/// </summary>
	private QuestResultClearResponse questResult;

	/// <summary>
	/// 最後にクリアしたクエストの結果 (SetQuestResult)
	/// </summary>
	public QuestResultClearResponse QuestResult { get { return questResult; } }

	/// <summary>
	/// 報酬ユニット: バトル中のクエストの敵が落とすユニット (ユニットID、重複なし)
	/// </summary>
	public List<int> QuestRewardUnits
	{
		get
		{
			List<int> units = new List<int>();
			if (battleData == null || battleData.BattleList == null)
			{
				return units;
			}
			// Walks waves, then enemies, then drops, keeping the first place each unit id appears.
			foreach (BattleData wave in battleData.BattleList)
			{
				foreach (EnemyData enemy in wave.EnemyList)
				{
					foreach (DropUnit drop in enemy.DropList)
					{
						if (!units.Contains(drop.UnitID))
						{
							units.Add(drop.UnitID);
						}
					}
				}
			}
			return units;
		}
	}

	/// <summary>
	/// タイプ名 (タイプマスタ、無ければ空)
	/// </summary>
	public string GetUnitTypeName(int typeId)
	{
		Entity_TypeMaster.Param type = FindParam<Entity_TypeMaster, Entity_TypeMaster.Param>(x => x.type_id == typeId);
		// An unknown type id gives an empty name.
		return type == null ? string.Empty : type.name;
	}

	/// <summary>
	/// クエストクリアの結果を反映する: 結果を保持し、獲得ユニットを所持ユニットに加え、クエストをクリア済みにして次のクエスト
	/// (学校・エリア) を解放する。お金・経験値・スタミナはこの後のユーザー情報で反映される。
	/// </summary>
	public void SetQuestResult(QuestResultClearResponse result)
	{
		if (result == null)
		{
			return;
		}
		questResult = result;
		// Rewarded units are merged first, so they are held before any screen reads the result.
		AddUnits(result.UnitList);

		QuestAchievementTypes achievement = (QuestAchievementTypes)result.Achievement;
		// For an event quest, each event that lists the quest id gets a new quest object marked
		// released and cleared, keeping the higher of the old and new achievement; the area quests
		// are left as they are.
		if (isEventQuest)
		{
			foreach (EventData eventData in eventList)
			{
				int index = eventData.QuestList.FindIndex(x => x.QuestID == result.QuestId);
				if (index >= 0)
				{
					EventQuestData quest = eventData.QuestList[index];
					// The quest is replaced, not modified, so a screen holding the old object
					// keeps the old values.
					eventData.QuestList[index] = new EventQuestData(quest.QuestID, true, true, quest.NeedStamina,
						quest.Achievement > achievement ? quest.Achievement : achievement, quest.QuestMasterData);
				}
			}
			return;
		}
		foreach (AreaData area in areaList)
		{
			for (int s = 0; s < area.SchoolList.Count; s++)
			{
				SchoolData school = area.SchoolList[s];
				for (int q = 0; q < school.QuestList.Count; q++)
				{
					QuestData quest = school.QuestList[q];
					bool isCleared = quest.QuestID == result.QuestId;
					// The next quest is released wherever it appears; a reply without a next quest
					// id releases nothing.
					bool isNext = result.NextQuestId.HasValue && quest.QuestID == result.NextQuestId.Value;
					if (!isCleared && !isNext)
					{
						continue;
					}
					// Only the cleared quest can raise its achievement; the next quest keeps its
					// own.
					QuestAchievementTypes best = isCleared && achievement > quest.Achievement ? achievement : quest.Achievement;
					school.QuestList[q] = new QuestData(quest.QuestID, true, quest.IsClear || isCleared, quest.NeedStamina, best, quest.QuestMasterData);
					if (isNext && !school.IsRelease)
					{
						// The school is replaced with a released copy, and the local variable is
						// reassigned so the rest of this school's loop works on the copy; the area
						// is then marked released too.
						area.SchoolList[s] = school = new SchoolData(school.Index, school.SchoolID, true, school.QuestList, school.SchoolMasterData);
						area.UpdateIsRelease(true);
					}
				}
			}
		}
	}
	#endregion
}
