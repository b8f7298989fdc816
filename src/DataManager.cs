// The game's data manager DataManager (missing from the first commit), written from its callers: the player's data from the server, the master tables and the save files.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// データ管理
/// Keeps, across scenes, what the start-up requests bring (login, user info, the lists), the master
/// tables GameManager loads, and the local save files under persistentDataPath (Utility.Write/Read):
/// UserData.json (the user id given at sign-up or restored by a transfer), UnitLockData.json and
/// UnitCollectionData.json. Settings live in PlayerPrefs (SettingData's keys).
/// </summary>
public class DataManager : Singleton<DataManager>
{
	/// <summary>
	/// 保存ファイル名
	/// </summary>
	public const string UserDataFileName = "UserData.json";
	public const string UnitLockFileName = "UnitLockData.json";
	public const string UnitCollectionFileName = "UnitCollectionData.json";

	private const string UserIdKey = "user_id";
	private const string AssetVersionKey = "asset_bundle_no";

	//----------------------------------------
	// ユーザー
	//----------------------------------------
	private string userId;
	private int? playerId;
	private bool isUserEntry;
	private bool userInfoLoadCompleted;
	private bool isUpdateUserInfo;
	private string nickName = string.Empty;
	private int playerLevel;
	private int exp;
	private int nextExp;
	private int money;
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
	private float nextStaminaRepair;
	private int staminaRepairSeconds;
	private int staminaRepairPoint;

	//----------------------------------------
	// ログインボーナス
	//----------------------------------------
	private int helpFriendPoint;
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
	private int selectDeckNo = 1;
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
	private readonly Dictionary<int, UnitCharacterData> unitCharacterCache = new Dictionary<int, UnitCharacterData>();

	//----------------------------------------
	// 画像
	//----------------------------------------
	private Sprite mainHomeCharacterBackSprite;
	private Sprite mainCharacterSprite;
	private Sprite sub1CharacterSprite;
	private Sprite sub2CharacterSprite;
	private readonly Dictionary<int, Sprite> gachaBannerImages = new Dictionary<int, Sprite>();
	private readonly Dictionary<int, Sprite> eventBannerImages = new Dictionary<int, Sprite>();
	private readonly List<PickUpBannerData> pickUpBannerList = new List<PickUpBannerData>();
	private readonly Sprite[] battleDeckImages = new Sprite[4];

	//==============================================================================
	// ライフサイクル
	//==============================================================================

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		LoadUserData();
		LoadLockData();
		LoadCollectionData();
		LoadSetting();
	}

	void Update()
	{
		// スタミナ自然回復 (ゲーム時間)
		if (userInfoLoadCompleted == false)
		{
			return;
		}
		if (stamina >= maxStamina)
		{
			nextStaminaRepair = 0f;
			return;
		}
		nextStaminaRepair -= Time.deltaTime;
		while (nextStaminaRepair <= 0f && stamina < maxStamina)
		{
			stamina++;
			nextStaminaRepair += Mathf.Max(1, staminaRepairSeconds);
		}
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
	/// プレイヤーID (ログイン前は null)
	/// </summary>
	public int? PlayerId { get { return playerId; } }

	/// <summary>
	/// ユーザー登録済みか
	/// </summary>
	public bool IsUserEntry { get { return isUserEntry; } }

	/// <summary>
	/// ユーザー登録 (新規登録・引き継ぎ): ユーザーIDを保存する
	/// </summary>
	public void SetUserEntry(string userId)
	{
		this.userId = userId;
		isUserEntry = string.IsNullOrEmpty(userId) == false;
		playerId = null;
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add(UserIdKey, userId);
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
		nextStaminaRepair = stamina >= maxStamina ? 0f : (response.NextUpdateStaminaSec > 0 ? response.NextUpdateStaminaSec : staminaRepairSeconds);
		staminaRepairPoint = response.StaminaRepairPoint;
		if (staminaRepairPoint <= 0)
		{
			Entity_SettingMaster.Param settingValue = GetSettingValue();
			staminaRepairPoint = settingValue == null ? 0 : settingValue.stamina_repair_point;
		}
		maxUnitCount = response.MaxUnitCount;
		maxFriendCount = response.MaxFriendCount;
		selectDeckNo = response.SelectedDeck > 0 ? response.SelectedDeck : selectDeckNo;
		tutorialStatus = response.TutorialStatus;
		billingAmount = response.BillingAmount;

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

	public void SetMoney(int value)
	{
		money = value;
		isUpdateUserInfo = true;
	}

	public bool IsCheckMoney(int cost)
	{
		return money >= cost;
	}

	/// <summary>
	/// ダイヤ (無料 + 有料)
	/// </summary>
	public int Dia { get { return dia; } }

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
		loginBonusList = new List<LoginBonusData>();
		foreach (LoginBonusData bonus in response.LoginBonusList)
		{
			Entity_LoginBonusMaster.Param master = FindParam<Entity_LoginBonusMaster, Entity_LoginBonusMaster.Param>(x => x.login_bonus_id == bonus.LoginBonusId);
			Entity_LoginBonusInfoMaster.Param info = FindParam<Entity_LoginBonusInfoMaster, Entity_LoginBonusInfoMaster.Param>(x => x.login_bonus_id == bonus.LoginBonusId && x.add_no == bonus.AddNo);
			if (master == null || info == null)
			{
				NLDebug.Log(string.Format("LoginBonus master not found: {0}/{1}", bonus.LoginBonusId, bonus.AddNo));
				continue;
			}
			UnitCharacterData character = info.reward_type == (int)NLConstant.RewardType.Character ? GetUnitCharacterDataOfId(info.reward_id) : null;
			if (info.reward_type == (int)NLConstant.RewardType.Character && character == null)
			{
				continue;
			}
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
		helpFriendPoint = 0;
	}

	/// <summary>
	/// 今回のログインボーナス
	/// </summary>
	public List<LoginBonusData> LoginBonusList { get { return loginBonusList; } }

	public void ResetLoginBonus()
	{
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
		bool wasFull = stamina >= maxStamina;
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
		stamina = Mathf.Max(stamina, maxStamina);
		nextStaminaRepair = 0f;
	}

	/// <summary>
	/// ダイヤを消費してスタミナを全回復する (サーバー stamina_repair)
	/// After the version check, the server takes StaminaRepairPoint diamonds and refills the
	/// stamina; the balances it answers replace the local ones and a dialog tells the player. A
	/// refused request shows its error (a fatal one goes back to the title).
	/// </summary>
	public IEnumerator StaminaRepairEnumerator()
	{
		if (playerId.HasValue == false)
		{
			yield break;
		}

		IEnumerator versionRequest = Singleton<GameManager>.Instance.VersionMaintenance();
		yield return StartCoroutine(versionRequest);
		VersionMaintenanceResponse versionResponse = versionRequest.Current as VersionMaintenanceResponse;
		if (versionResponse == null || versionResponse.ChangeTitleScene)
		{
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene(SceneName.TITLE));
			yield break;
		}
		if (versionResponse.IsError)
		{
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestStaminaRepair(playerId.Value, 62f);
		yield return StartCoroutine(request);
		Singleton<UIModalManager>.Instance.StopLoading();
		NLResponse<StaminaRepairResponse> response = request.Current as NLResponse<StaminaRepairResponse>;

		if (response.IsError)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(response.ErrorCode, response.ResponseErrorCode, "StaminaRepair"));
			}
			if (response.IsFatalError)
			{
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene(SceneName.TITLE));
			}
			yield break;
		}

		SetDiamond(response.Data.Point, response.Data.FreePoint, response.Data.PaidPoint);
		maxStamina = response.Data.MaxStamina;
		stamina = response.Data.Stamina;
		nextStaminaRepair = stamina >= maxStamina ? 0f : Mathf.Max(1, staminaRepairSeconds);

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
		{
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
		List<AreaData> list = new List<AreaData>();
		foreach (AreaData area in response.AreaList)
		{
			foreach (SchoolData school in area.SchoolList)
			{
				school.SetMasterData(GetSchoolValueOfId(school.SchoolID));
				foreach (QuestData quest in school.QuestList)
				{
					quest.SetMasterData(GetQuestValueOfId(quest.QuestID));
				}
			}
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
		friendList = AttachLeaderCharacter(response.FriendList);
		requestFriendList = AttachLeaderCharacter(response.RequestList);
		confirmFriendList = AttachLeaderCharacter(response.ConfirmList);
	}

	private List<FriendData> AttachLeaderCharacter(List<FriendData> list)
	{
		List<FriendData> result = new List<FriendData>();
		foreach (FriendData friend in list)
		{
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
		bool collectionChanged = false;
		foreach (UnitData unit in response.UnitList)
		{
			unit.SetUnitCharacter(GetUnitCharacterDataOfId(unit.UnitID));
			unit.Locked = lockData.IsLock(unit.UnitUniqueID);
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
			deck.SetUnits(FindUnit(deck.Unit1UniqueId), FindUnit(deck.Unit2UniqueId), FindUnit(deck.Unit3UniqueId));
		}
		deckList = new List<UnitDeckData>(response.DeckList);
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
		return unitList.Find(x => x.UnitUniqueID == uniqueId.Value);
	}

	private UnitDeckData SelectedDeck()
	{
		UnitDeckData deck = deckList.Find(x => x.DeckNo == selectDeckNo);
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
		questHelperList = null;
	}

	//==============================================================================
	// 保存データ
	//==============================================================================

	private void LoadUserData()
	{
		string text = Utility.Read(UserDataFileName);
		Dictionary<string, object> dic = string.IsNullOrEmpty(text) ? null : JsonParser.Deserialize(text) as Dictionary<string, object>;
		string savedUserId;
		if (dic != null && JsonConverter.TryParseString(dic, UserIdKey, out savedUserId) && string.IsNullOrEmpty(savedUserId) == false)
		{
			userId = savedUserId;
			isUserEntry = true;
		}
		else
		{
			userId = null;
			isUserEntry = false;
		}
		assetVersion = PlayerPrefs.GetString(AssetVersionKey, string.Empty);
	}

	private void LoadLockData()
	{
		string text = Utility.Read(UnitLockFileName);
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
		setting.BGM = PlayerPrefs.GetInt(SettingData.BGM_Key, 1) == 1;
		setting.SE = PlayerPrefs.GetInt(SettingData.SE_Key, 1) == 1;
	}

	/// <summary>
	/// ロック状態の保存
	/// </summary>
	public void SaveLock()
	{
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
		setting.BGM = bgm;
		setting.SE = se;
		setting.Save();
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
		masters[master.GetType()] = master;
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
		return rows == null ? null : rows.Find(match);
	}

	private Entity_SettingMaster.Param GetSettingValue()
	{
		Entity_SettingMaster master = GetMaster<Entity_SettingMaster>();
		return master == null || master.param.Count == 0 ? null : master.param[0];
	}

	/// <summary>
	/// ユニットID からキャラクター情報 (ユニット・キャラクター・タイプ・スキルのマスタ) を組み立てる。無ければ null
	/// </summary>
	public UnitCharacterData GetUnitCharacterDataOfId(int unitId)
	{
		UnitCharacterData data;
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
		if (characterParam == null || typeParam == null || skillParam == null)
		{
			return null;
		}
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
		UnitData[] units = deck == null ? new UnitData[3] : new UnitData[] { deck.Unit1, deck.Unit2, deck.Unit3 };
		for (int i = 0; i < units.Length; i++)
		{
			if (units[i] == null)
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			yield return StartCoroutine(LoadCharacterImage(units[i].UnitID, request));
			images[i] = request.Image;
		}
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
		foreach (GachaData gacha in new List<GachaData>(gachaList))
		{
			if (gachaBannerImages.ContainsKey(gacha.GachaID))
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			yield return StartCoroutine(LoadImage(Singleton<NLResourceManager>.Instance == null ? null : Singleton<NLResourceManager>.Instance.GetGachaBannerImage(gacha.BannerID), request));
			gachaBannerImages[gacha.GachaID] = request.Image;
		}
		foreach (GachaData gacha in new List<GachaData>(gachaList))
		{
			if (gacha.IsDiaGacha == false || pickUpBannerList.Exists(x => x.IsRareGacha && x.Id == gacha.GachaGroupID))
			{
				continue;
			}
			ImageRequest request = new ImageRequest();
			yield return StartCoroutine(LoadImage(Singleton<NLResourceManager>.Instance == null ? null : Singleton<NLResourceManager>.Instance.GetGachaPickUpBannerImage(gacha.GachaGroupID), request));
			if (pickUpBannerList.Exists(x => x.IsRareGacha && x.Id == gacha.GachaGroupID) == false)
			{
				pickUpBannerList.Add(PickUpBannerData.CreatePickUpGachaBannerData(gacha.GachaGroupID, request.Image));
			}
		}
	}

	public void ClearEventBannerImage()
	{
		eventBannerImages.Clear();
	}

	/// <summary>
	/// イベントのバナー画像を読み込む (読み込み済みのものは飛ばす)
	/// </summary>
	public IEnumerator LoadEventBannerImage()
	{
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
		public Sprite Image;
	}

	private IEnumerator LoadCharacterImage(int unitId, ImageRequest result)
	{
		UnitCharacterData character = GetUnitCharacterDataOfId(unitId);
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
			ResourceLoadResponse response = loader.Current as ResourceLoadResponse;
			if (response != null && response.LoadCompleted)
			{
				image = response.LoadImage;
			}
		}
		if (image == null)
		{
			image = new Sprite();
		}
		result.Image = image;
	}
}
