/*
 * Runs one quest battle from scene start to leaving the scene. Start reads the quest, deck and
 * helper data and titles the HUD. BattleInitialize then loads audio and images, sets up the coin
 * slammer, enemies and players, plays scenarios and starts the first StartPlayerTurn. Turns chain
 * one coroutine into the next: StartPlayerTurn, FinishPlayerAttack, StartPlayerAttackDamage,
 * StartEnemyTurn, AddTurn, and back to StartPlayerTurn. StageClear moves currentStage through
 * NextStage until BattleList runs out, and every ending reaches QuestClear or QuestGameOver, which
 * report to the server, refresh data through BattleEndRequestAPI and change scene. These
 * coroutines and the button handlers share the isActive, playerTurn, isPause, isSlot and
 * menuEnable flags and check them before acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// バトルを管理するクラス
/// </summary>
public class BattleManager : IBattleManager
{
	#region public member

	/// <summary>
	/// DropUnit instantiates Prefab_TreasureRare when the dropped unit's rarity is 4 or more, and
	/// this one otherwise.
	/// </summary>
	public GameObject Prefab_Treasure;
	public GameObject Prefab_TreasureRare;

	/// <summary>
	/// BattleInitialize puts the loaded background texture on this material, StartDarkStage swaps
	/// in the dark texture, and EndDarkStage restores battleBackground.
	/// </summary>
	public Material BackGroundMaterial;	//背景用メテリアル

	/// <summary>
	/// Start sets both texts once from the names it resolves; the menu copies the same values into
	/// its own texts.
	/// </summary>
	public Text StageNameText;			//ステージ名
	public Text QuestNameText;			//クエスト名
	/// <summary>
	/// Start activates this only when the quest's QuestMode is 1, and skips it when the reference
	/// is null.
	/// </summary>
	public GameObject HighMode;			//ハイスコアモード表示
	/// <summary>
	/// Start writes these two texts only when they are assigned, but DropUnit writes them directly
	/// after each treasure delay.
	/// </summary>
	public Text RareDropText;			//レアドロップ数
	public Text NormalDropText;			//ノーマルドロップ数

	#endregion

	#region member

	/// <summary>
	/// MenuButtonTapped shows this panel and sets isPause; the cancel and retire handlers hide it
	/// again.
	/// </summary>
	[SerializeField] GameObject menuPanel;				//メニューパネル
	[SerializeField] Text menuStageNameText;			//メニューステージ名
	[SerializeField] Text menuQuestNameText;			//メニュークエスト名
	[SerializeField] Text menuStageCountText;			//メニューステージ数

	[SerializeField] Image battleBackgroundImage;	//戦闘背景

	/// <summary>
	/// BattleInitialize loads each listed name in order. A clip that fails to load is skipped
	/// without an error, and jingles are registered through the same SE registration call as sound
	/// effects.
	/// </summary>
	[SerializeField] protected List<string> preloadSeAudioNames;          //使用SE名リスト
	[SerializeField] protected List<string> preloadJingleAudioNames;      //使用ジングル名リスト

	[SerializeField] ScenarioController scenarioController;	//シナリオコントローラ

	/// <summary>
	/// This is false during loading, stage changes, win and loss, and on retire. IsActive also
	/// requires no pause and no running slot.
	/// </summary>
	protected bool isActive;									//バトル有効フラグ
	/// <summary>
	/// StartPlayerTurn sets this only after the turn logo. FinishPlayerAttack, FinishSkillAttack
	/// with dead enemies, PlayerDead and EnemyAsphyxia clear it, and StartPlayerTurn exits at once
	/// while it is still true.
	/// </summary>
	protected bool playerTurn;                                  //プレイヤーの行動ターンフラグ
	/// <summary>
	/// While this is true, every turn and stage coroutine waits frame by frame before its next
	/// step, so the menu freezes the battle flow.
	/// </summary>
	protected bool isPause;										//ポーズフラグ

	protected bool isFeverTime;									//フィーバータイムフラグ
	/// <summary>
	/// FeverTimeButtonTapped sets this and FinishFever clears it. While it is set, the menu and a
	/// second fever start are refused.
	/// </summary>
	public bool isStartFever;		            				//フィーバータイム開始実行フラグ

	/// <summary>
	/// StartSlot and EndSlot toggle this, and IsActive reads false while it is true.
	/// </summary>
	protected bool isSlot;										//スロットフラグ
	/// <summary>
	/// This is true after AddSlotBetCount clamps the count at maxSlotBetCount. SubSlotBetCount
	/// reads it to decide whether to spend a bet.
	/// </summary>
	protected bool isMaxSlotBetCount;							//スロットベット数最大フラグ

	protected bool highMode;                                    //ハイスコアタイムフラグ

	/// <summary>
	/// AddSlotBetCount clamps slotBetCount to this ceiling of 5.
	/// </summary>
	protected readonly int maxSlotBetCount = 5;					//スロットベット数最大値

	protected int questId;                                      //クエストid
	protected string questName;                                 //クエスト名
	protected string stageName;                                 //ステージ名
	/// <summary>
	/// This counts successful server continues and is sent with both the clear report and the
	/// failure report.
	/// </summary>
	protected int continueCount;                                //コンティニュー回数
	/// <summary>
	/// This comes from the quest master's continue_flag and is false when no master record is
	/// found. BattleLose, ContinueButtonTapped and both continue coroutines read it.
	/// </summary>
	protected bool isContinue;                                  //コンティニュー可否フラグ

	protected int totalStage;                                   //総ステージ数
	/// <summary>
	/// This is a zero-based index into questData.BattleList; the UI and PlayerManager show
	/// currentStage + 1.
	/// </summary>
	protected int currentStage;                                 //現在ステージ
	/// <summary>
	/// This starts at 1, each AddTurn increments it, and QuestClear sends it with the clear report.
	/// </summary>
	protected int turnCount;                                    //現在ターン

	protected int rareDropCount;                                //星4以上を生成した数
	protected int normalDropCount;                              //星4未満を生成した数

	/// <summary>
	/// DropUnit appends every dropped id, duplicates included, and StageClear and
	/// QuestClearButtonTapped send this list as the clear report's drops.
	/// </summary>
	private List<int> dropUnitList = new List<int>();			//ドロップ報酬用ユニットリスト

	protected QuestStartResponse questData;						//バトル情報
	protected UnitDeckData deckData;							//使用ユニットデータ
	protected QuestHelperData helperData;						//救援情報

	/// <summary>
	/// Turn coroutines clear this while they run and StartPlayerTurn sets it again.
	/// MenuButtonTapped opens the menu only while it is true.
	/// </summary>
	protected bool menuEnable;            						//メニューボタン有効フラグ

	/// <summary>
	/// This holds the clip name passed to BattleBGMPlay. It stays empty if both the quest track and
	/// the fallback track fail to load.
	/// </summary>
	protected string battleBGM;									//戦闘中BGM
	protected string battleBossBGM;								//戦闘中ボスBGM

	/// <summary>
	/// AddTurn adds 50 to the current points every turn, and no add method caps them at the
	/// maximum.
	/// </summary>
	protected int currentFeverPoint;							//現在のフィーバーポイント
	protected int maxFeverPoint;								//最大フィーバーポイント

	/// <summary>
	/// Slot bets available; SlotButtonTapped spends one per spin, and CanSlotBet needs at least 1.
	/// </summary>
	protected int slotBetCount;									//スロットベット数

	/// <summary>
	/// This is the texture BattleInitialize loaded, or EmptyBattleTexture. EndDarkStage uses it to
	/// restore the background after the dark texture.
	/// </summary>
	protected Texture battleBackground;                         //戦闘用背景
	#endregion

	#region IBattleManager members

	/// <summary>
	/// Player input and the fever and slot buttons depend on this. It is false while loading,
	/// paused, in a slot, or after the battle has ended.
	/// </summary>
	public override bool IsActive {
		get {
			return isActive && !isPause && !isSlot;
		}
	}
	public override bool PlayerTurn {
		get {
			return playerTurn;
		}
	}
	public override bool IsPause {
		get {
			return isPause;
		}
	}

	/// <summary>
	/// This returns true only at the final index. With 3 battles, currentStage 2 is the last stage,
	/// and missing quest data gives false.
	/// </summary>
	public bool IsLastStage {
		get {
			if (questData == null){
				return false;
			}
			return currentStage == questData.BattleList.Count - 1;
		}
	}

	public override bool IsFeverTime {
		get {
			return isFeverTime;
		}
	}

	public override bool IsStartFever {
		get {
			return isStartFever;
		}
	}

	public override bool IsSlot {
		get {
			return isSlot;
		}
	}

	public override bool IsMaxSlotBetCount {
		get {
			return isMaxSlotBetCount;
		}
	}

	/// <summary>
	/// This is true when at least one bet remains; a count of 0 or less blocks SlotButtonTapped.
	/// </summary>
	public override bool CanSlotBet {
		get {
			return slotBetCount > 0;
		}
	}

	/// <summary>
	/// This needs a positive maximum and current points at or above it. With max 300, a value of
	/// 300 or 350 gives true and 250 gives false, while a maximum of 0 always gives false.
	/// </summary>
	public override bool IsFeverPointMax {
		get {
			if (currentFeverPoint < maxFeverPoint || maxFeverPoint <= 0){
				return false;
			}
			return true;
		}
	}

	public override int TurnCount {
		get {
			return turnCount;
		}
	}

	#endregion

	#region MonoBehaviour methods

	/// <summary>
	/// 起動処理
	/// </summary>
	void Awake()
	{
	}

	/// <summary>
	/// 開始処理
	/// </summary>
	void Start()
	{
		// If any of the three inputs is missing, BattleEndForError sends the quest to the failure
		// report before the HUD is filled or any loading starts.
		questData = Singleton<DataManager>.Instance.BattleData;
		deckData = Singleton<DataManager>.Instance.GetBattleDeck();
		helperData = Singleton<DataManager>.Instance.BattleHelper;
		if (questData == null || deckData == null || helperData == null){
			this.BattleEndForError();
			return;
		}
		// QuestMode 1 turns on high-score mode, which only drives the HighMode indicator here.
		highMode = questData.QuestMode == 1 ? true : false;

		questId = questData.QuestID;
		isContinue = false;
		questName = string.Empty;
		// "BATTLE START" stays as the stage title when no event or school name is found.
		stageName = "BATTLE START";
		// For an event quest, the quest name and continue flag come from the event quest master
		// and the title from the event master. For a normal quest they come from the quest master
		// and the school master, and a missing record keeps the defaults above.
		if (Singleton<DataManager>.Instance.IsEventQuest){
			Entity_EventQuestMaster.Param eventQuestData = Singleton<DataManager>.Instance.GetEventQuestValueOfId(questId);
			if (eventQuestData != null){
				questName = eventQuestData.name;
				isContinue = eventQuestData.continue_flag == 1;
				
				Entity_EventMaster.Param eventData = Singleton<DataManager>.Instance.GetEventValueOfId(eventQuestData.event_id);
				if (eventData != null){
					stageName = eventData.name;
				}
			}
		}else{
			Entity_QuestMaster.Param questParam = Singleton<DataManager>.Instance.GetQuestValueOfId(questId);
			if (questParam != null){
				questName = questParam.name;
				isContinue = questParam.continue_flag == 1;
				
				Entity_SchoolMaster.Param schoolData = Singleton<DataManager>.Instance.GetSchoolValueOfId(questParam.school_id);
				if (schoolData != null){
					stageName = schoolData.name;
				}
			}
		}

		StageNameText.text = stageName;
		QuestNameText.text = questName;

		// The counters reset here because the component may start with values from the inspector;
		// turns are counted from 1.
		turnCount = 1;
		continueCount = 0;
		rareDropCount = 0;
		normalDropCount = 0;
		slotBetCount = 0;

		dropUnitList = new List<int>();

		if (RareDropText != null){
			RareDropText.text = rareDropCount.ToString();
		}
		if (NormalDropText != null){
			NormalDropText.text = normalDropCount.ToString();
		}
		if (HighMode != null){
			HighMode.SetActive(highMode);
		}

		// Initialization runs over many frames, and isActive stays false until its last step so
		// input is ignored meanwhile.
		StartCoroutine(this.BattleInitialize());
	}

	/// <summary>
	/// バトル初期化
	/// </summary>
	IEnumerator BattleInitialize()
	{
		// The loading overlay stays up until the start scenario is prepared, or is hidden directly
		// when the quest has no start scenario.
		Singleton<BattleBridgeManager>.Instance.ShowInitializeLoading(stageName, questName);

		isActive = false;
		menuEnable = false;
		currentStage = 0;
		totalStage = questData.BattleList.Count;

		// Loading runs at 60 frames per second, and the rate drops to 30 once the coin slammer has
		// been set up.
		Application.targetFrameRate = 60;

		//バトルBGMをロード
		battleBGM = string.Empty;
		// The quest's own track is tried first, and the block below tries the default
		// "bgm_battle1" when that name is empty or fails to load. Each successful clip is
		// registered, and battleBGM records the name that actually loaded.
		if (!string.IsNullOrEmpty(questData.NormalBGM)){
			IEnumerator bgmRequest = Singleton<NLResourceManager>.Instance.GetBGMAudioClip(questData.NormalBGM);
			yield return StartCoroutine(bgmRequest);
			// After a nested coroutine finishes, Current holds the last object it yielded, which
			// is the load response.
			ResourceLoadAudioClip response = bgmRequest.Current as ResourceLoadAudioClip;

			//BGM取得成功
			if (response.LoadCompleted){
				Singleton<NLSoundManager>.Instance.RegistBattleBgmAudioSource(response.LoadAudioClip);
				battleBGM = questData.NormalBGM;
			}
		}
		if (string.IsNullOrEmpty(battleBGM)){
			IEnumerator bgmRequest = Singleton<NLResourceManager>.Instance.GetBGMAudioClip("bgm_battle1");
			yield return StartCoroutine(bgmRequest);
			ResourceLoadAudioClip response = bgmRequest.Current as ResourceLoadAudioClip;

			//BGM取得成功
			if (response.LoadCompleted){
				Singleton<NLSoundManager>.Instance.RegistBattleBgmAudioSource(response.LoadAudioClip);
				battleBGM = "bgm_battle1";
			}
		}
		//ボスバトルBGMをロード
		battleBossBGM = string.Empty;
		// The boss track follows the same steps, with "bgm_battleboss1" as its fallback.
		if (!string.IsNullOrEmpty(questData.BossBGM)){
			IEnumerator bgmRequest = Singleton<NLResourceManager>.Instance.GetBGMAudioClip(questData.BossBGM);
			yield return StartCoroutine(bgmRequest);
			ResourceLoadAudioClip response = bgmRequest.Current as ResourceLoadAudioClip;

			//BGM取得成功
			if (response.LoadCompleted){
				Singleton<NLSoundManager>.Instance.RegistBattleBgmAudioSource(response.LoadAudioClip);
				battleBossBGM = questData.BossBGM;
			}
		}
		if (string.IsNullOrEmpty(battleBossBGM)){
			IEnumerator bgmRequest = Singleton<NLResourceManager>.Instance.GetBGMAudioClip("bgm_battleboss1");
			yield return StartCoroutine(bgmRequest);
			ResourceLoadAudioClip response = bgmRequest.Current as ResourceLoadAudioClip;

			//BGM取得成功
			if (response.LoadCompleted){
				Singleton<NLSoundManager>.Instance.RegistBattleBgmAudioSource(response.LoadAudioClip);
				battleBossBGM = "bgm_battleboss1";
			}
		}

		//固定SEをロード
		foreach (string seName in preloadSeAudioNames){
			// Each sound effect is requested and awaited one at a time, so loading time grows with
			// the length of the list.
			IEnumerator seRequest = Singleton<NLResourceManager>.Instance.GetSEAudioClip(seName);
			yield return StartCoroutine(seRequest);
			ResourceLoadAudioClip response = seRequest.Current as ResourceLoadAudioClip;

			//SE取得成功
			if (response.LoadCompleted){
				Singleton<NLSoundManager>.Instance.RegistBattleSeAudioSource(response.LoadAudioClip);
			}
		}

		//固定ジングルをロード
		foreach (string jingleName in preloadJingleAudioNames){
			// Jingles are registered through RegistBattleSeAudioSource, so they are played like
			// sound effects.
			IEnumerator jingleRequest = Singleton<NLResourceManager>.Instance.GetJingleAudioClip(jingleName);
			yield return StartCoroutine(jingleRequest);
			ResourceLoadAudioClip response = jingleRequest.Current as ResourceLoadAudioClip;

			//ジングル取得成功
			if (response.LoadCompleted){
				Singleton<NLSoundManager>.Instance.RegistBattleSeAudioSource(response.LoadAudioClip);
			}
		}

		//ボイスをロード
		List<string> preloadVoiceAudioNames = new List<string>();
		// The main unit's type id always goes first, or 0 when Unit1 is empty. Unit2, Unit3 and
		// the helper leader follow only if their type is new, so Unit1 type 3, Unit2 type 5, Unit3
		// type 3 and helper type 5 give [3, 5].
		List<int> subVoiceTypes = new List<int>();
		
		int mainVoiceType = 0;
		if (deckData.Unit1 != null){
			mainVoiceType = deckData.Unit1.UnitCharacter.TypeParam.type_id;
		}
		subVoiceTypes.Add(mainVoiceType);	//メンバーがいないときもメインのボイスを呼ぶ
		if (deckData.Unit2 != null && !subVoiceTypes.Contains(deckData.Unit2.UnitCharacter.TypeParam.type_id)){
			subVoiceTypes.Add(deckData.Unit2.UnitCharacter.TypeParam.type_id);
		}
		if (deckData.Unit3 != null && !subVoiceTypes.Contains(deckData.Unit3.UnitCharacter.TypeParam.type_id)){
			subVoiceTypes.Add(deckData.Unit3.UnitCharacter.TypeParam.type_id);
		}
		if (helperData.LeaderUnit != null && !subVoiceTypes.Contains(helperData.LeaderUnit.UnitCharacter.TypeParam.type_id)){
			subVoiceTypes.Add(helperData.LeaderUnit.UnitCharacter.TypeParam.type_id);
		}

		// Only the main type gets start, win, lose and attack voices, while each listed type gets
		// tap, damage and skill. For [3, 5] that is 4 + 6 = 10 clips, from "type3_start" to
		// "type5_skill".
		preloadVoiceAudioNames.Add(string.Format("type{0}_start", mainVoiceType));
		preloadVoiceAudioNames.Add(string.Format("type{0}_win", mainVoiceType));
		preloadVoiceAudioNames.Add(string.Format("type{0}_lose", mainVoiceType));
		preloadVoiceAudioNames.Add(string.Format("type{0}_attack", mainVoiceType));
		foreach (int typeCode in subVoiceTypes){
			preloadVoiceAudioNames.Add(string.Format("type{0}_tap", typeCode));
			preloadVoiceAudioNames.Add(string.Format("type{0}_damage", typeCode));
			preloadVoiceAudioNames.Add(string.Format("type{0}_skill", typeCode));
		}
		foreach (string voiceName in preloadVoiceAudioNames){
			IEnumerator voiceRequest = Singleton<NLResourceManager>.Instance.GetVoiceAudioClip(voiceName);
			yield return StartCoroutine(voiceRequest);
			ResourceLoadAudioClip response = voiceRequest.Current as ResourceLoadAudioClip;

			//ボイス取得成功
			if (response.LoadCompleted){
				Singleton<NLSoundManager>.Instance.RegistVoiceAudioSource(response.LoadAudioClip);
			}
		}
		
		//バトル中ユニットの画像を取得
		IEnumerator deckImageLoad = Singleton<DataManager>.Instance.LoadBattleDeckImage(deckData.Unit1, deckData.Unit2, deckData.Unit3, helperData.LeaderUnit);
		// Portraits for the three deck units and the helper leader are loaded before PlayerManager
		// sets up the players.
		yield return StartCoroutine(deckImageLoad);

		//バトル背景設定
		battleBackground = Singleton<BattleBridgeManager>.Instance.EmptyBattleTexture;
		// Background1 becomes the material texture, and EmptyBattleTexture stays when the name is
		// empty or the load fails.
		if (!string.IsNullOrEmpty(questData.Background1)){
			IEnumerator textureRequest = Singleton<NLResourceManager>.Instance.GetBattleBackgroundTexture(questData.Background1);
			yield return StartCoroutine(textureRequest);
			ResourceLoadTexture response = textureRequest.Current as ResourceLoadTexture;

			//画像取得成功
			if (response != null && response.LoadCompleted){
				battleBackground = response.LoadTexture;
			}
		}
		BackGroundMaterial.mainTexture = battleBackground;
		
		//バトル背景設定(3D戦闘時に切り替えて背景を表示)
		Sprite bgSprite = Singleton<BattleBridgeManager>.Instance.EmptyBattleSprite;
		// Background2 is a sprite for the UI image and loads separately from Background1, falling
		// back to EmptyBattleSprite.
		if (!string.IsNullOrEmpty(questData.Background2)){
			IEnumerator spriteRequest = Singleton<NLResourceManager>.Instance.GetBattleBackgroundSprite(questData.Background2);
			yield return StartCoroutine(spriteRequest);
			ResourceLoadResponse response = spriteRequest.Current as ResourceLoadResponse;
			
			//画像取得成功
			if (response != null && response.LoadCompleted){
				bgSprite = response.LoadImage;
			}
		}
		battleBackgroundImage.sprite = bgSprite;

		// An empty BattleList yields null here and ends the battle through the error path.
		BattleData battleData = this.GetStageEnemy(currentStage);
		if (battleData == null){
			this.BattleEndForError();
			yield break;
		}

		// The slammer is initialized once per battle with the first stage's drop rates; NextStage
		// only calls SetDropRate.
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.Initialize());
		yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.Setup(battleData.SlamemrDropRateList));
		Application.targetFrameRate = 30;

		// If EnemyManager or PlayerManager reports inactive after setup, the battle ends through
		// BattleEndForError.
		yield return StartCoroutine(Singleton<EnemyManager>.Instance.SetupEnemies(battleData));
		if (!Singleton<EnemyManager>.Instance.IsActive){
			this.BattleEndForError();
			yield break;
		}

		// A quest fever value of 0 or less falls back to 300. Since AddTurn adds 50 per turn, the
		// default gauge fills after six turns without other fever changes.
		this.maxFeverPoint = questData.FeverPoint;
		if (maxFeverPoint <= 0){
			maxFeverPoint = 300;
		}
		currentFeverPoint = 0;
		yield return StartCoroutine(Singleton<PlayerManager>.Instance.SetupPlayers(deckData.Unit1, deckData.Unit2, deckData.Unit3, helperData.LeaderUnit, questData.SpeedClear, maxFeverPoint));
		if (!Singleton<PlayerManager>.Instance.IsActive){
			this.BattleEndForError();
			yield break;
		}
		// PlayerManager gets the stage number 1-based, so the first of 4 stages shows as 1 / 4.
		Singleton<PlayerManager>.Instance.SetStageCount(currentStage + 1, totalStage);
		Singleton<BattleBridgeManager>.Instance.FillLightDown(false);
		
		//スタートシナリオ再生
		if (questData.StartScenario != null && questData.StartScenario.Count > 0){
			// The overlay is hidden after the scenario is set up but before it plays, so the
			// player sees the scenario and not a loading screen.
			yield return StartCoroutine(scenarioController.SetupScenario(questData.StartScenario, false));
			
			Singleton<BattleBridgeManager>.Instance.HideInitializeLoading();	//ロード終了
			yield return StartCoroutine(scenarioController.StartScenarioEvent(questData.StartScenario));
			yield return StartCoroutine(scenarioController.EndScenarioEvent(true));
		}else{
			Singleton<BattleBridgeManager>.Instance.HideInitializeLoading();	//ロード終了
		}

		//BGM再生開始
		if (this.IsLastStage && battleData.EnemyList.Exists(x => x.IsBoss == true)){
			Singleton<NLSoundManager>.Instance.BattleBGMPlay(this.battleBossBGM);
		}else{
			Singleton<NLSoundManager>.Instance.BattleBGMPlay(this.battleBGM);
		}

		//開始ロゴ
		Singleton<BattleBridgeManager>.Instance.ShowStartLogo();
		// The start logo holds for 3 seconds, and the start voice plays with a 0.5 second gap
		// before the enemies appear.
		yield return new WaitForSeconds(3f);
		Singleton<BattleBridgeManager>.Instance.HideStartLogo();

		Singleton<PlayerManager>.Instance.VoiceStart();
		yield return new WaitForSeconds(0.5f);

		//最終とボス時、警告演出
		EnemyData bossData = battleData.EnemyList.Find(x => x.IsBoss == true);
		// The warning only plays on the last stage when it has a boss; it loops "se_warning" for
		// 3.2 seconds before the enemies appear and the boss scenario plays.
		if (this.IsLastStage && bossData != null){
			Singleton<BattleBridgeManager>.Instance.ShowWarning();
			Singleton<NLSoundManager>.Instance.PlayBattleSE("se_warning", true);
			yield return new WaitForSeconds(3.2f);
			Singleton<NLSoundManager>.Instance.StopBattleSE("se_warning");
			Singleton<BattleBridgeManager>.Instance.HideWarning();
			yield return StartCoroutine(Singleton<EnemyManager>.Instance.AppearStage());

			//ボスまでのシナリオ再生
			if (questData.BossScenario != null && questData.BossScenario.Count > 0){
				yield return StartCoroutine(scenarioController.SetupScenario(questData.BossScenario, true));
				yield return StartCoroutine(scenarioController.StartScenarioEvent(questData.BossScenario));
				yield return StartCoroutine(scenarioController.EndScenarioEvent(true));
			}
		}else{
			yield return StartCoroutine(Singleton<EnemyManager>.Instance.AppearStage());
			yield return new WaitForSeconds(1f);
		}

		// isActive becomes true only here, and the first turn runs with firstTurn true so the
		// enemies' PreAction step happens.
		this.isActive = true;
		StartCoroutine(this.StartPlayerTurn(true));
	}

	/// <summary>
	/// バトル初期化時に失敗発生
	/// </summary>
	private void BattleEndForError()
	{
		// Any setup failure goes to QuestGameOver, which sends the quest failure report, or goes
		// to the title when questData is null.
		Singleton<BattleBridgeManager>.Instance.HideAllLogo();
		StartCoroutine(this.QuestGameOver());
	}

	/// <summary>
	/// ネクストステージ
	/// </summary>
	IEnumerator NextStage(BattleData battleData)
	{
		// Input is disabled before the null check, so a null stage also leaves the battle inactive
		// on its way to the error path.
		isActive = false;
		if (battleData == null){
			this.BattleEndForError();
			yield break;
		}
		menuEnable = false;
		while (IsPause){
			yield return new WaitForEndOfFrame();
		}

		// Later stages only swap the slammer's drop rates, and the coins keep the state they had
		// at the end of the previous stage.
		Singleton<CoinSlammerManager>.Instance.SetDropRate(battleData.SlamemrDropRateList);
		yield return StartCoroutine(Singleton<EnemyManager>.Instance.SetupEnemies(battleData));
		if (!Singleton<EnemyManager>.Instance.IsActive){
			this.BattleEndForError();
			yield break;
		}

		//最終とボス時、警告演出
		EnemyData bossData = battleData.EnemyList.Find(x => x.IsBoss == true);
		if (this.IsLastStage && bossData != null){
			// On the boss stage the normal track stops before the warning, and the boss track only
			// starts after the boss scenario.
			Singleton<NLSoundManager>.Instance.BattleBGMStop(this.battleBGM);

			Singleton<BattleBridgeManager>.Instance.ShowWarning();
			Singleton<NLSoundManager>.Instance.PlayBattleSE("se_warning", true);
			yield return new WaitForSeconds(3.2f);
			Singleton<NLSoundManager>.Instance.StopBattleSE("se_warning");
			Singleton<BattleBridgeManager>.Instance.HideWarning();
			yield return StartCoroutine(Singleton<EnemyManager>.Instance.AppearStage());

			//ボスまでのシナリオ再生
			if (questData.BossScenario != null && questData.BossScenario.Count > 0){
				yield return StartCoroutine(scenarioController.SetupScenario(questData.BossScenario, true));
				yield return StartCoroutine(scenarioController.StartScenarioEvent(questData.BossScenario));
				yield return StartCoroutine(scenarioController.EndScenarioEvent(true));
			}
			Singleton<NLSoundManager>.Instance.BattleBGMPlay(this.battleBossBGM);
		}else{
			// Stages without a boss show a 2 second "next stage" logo with the 1-based number
			// before the enemies appear.
			Singleton<BattleBridgeManager>.Instance.ShowNextStageLogo(currentStage + 1, totalStage);
			yield return new WaitForSeconds(2f);
			Singleton<BattleBridgeManager>.Instance.HideNextStageLogo();
			yield return StartCoroutine(Singleton<EnemyManager>.Instance.AppearStage());
			yield return new WaitForSeconds(0.5f);
		}

		// A stage change counts as a turn: players and slammer advance, turnCount rises and 50
		// fever points are added. The enemy TurnElapsed is not called here because the enemies are
		// new.
		Singleton<PlayerManager>.Instance.SetStageCount(currentStage + 1, totalStage);
		Singleton<PlayerManager>.Instance.TurnElapsed(false);
		Singleton<CoinSlammerManager>.Instance.TurnElapsed();
		this.AddTurn();

		isActive = true;
		// firstTurn is true so the new enemies run PreAction and deaths are checked before the
		// turn logo.
		StartCoroutine(StartPlayerTurn(true));
	}

	/// <summary>
	/// 次に戦うモンスターを取得
	/// </summary>
	/// <returns>BattleDataクラス</returns>
	/// <param name="stageNo">ステージNo.</param>
	BattleData GetStageEnemy(int stageNo)
	{
		// This returns null when stageNo is at or beyond the end of BattleList.
		if (questData.BattleList.Count > stageNo){
			return questData.BattleList[stageNo];
		}
		return null;
	}

	/// <summary>
	/// 報酬キャラドロップ
	/// </summary>
	public override IEnumerator DropUnit(int dropUnitId, Vector3 dropPosition)
	{
		// The id is recorded before the effect, so it is reported even if the coroutine is
		// interrupted during its delay.
		dropUnitList.Add(dropUnitId);
		
		UnitCharacterData charaData = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(dropUnitId);
		// An unknown unit id keeps rarity 1 and so drops a normal treasure.
		int rare = 1;
		if (charaData != null){
			rare = charaData.CharacterParam.rarity;
		}

		// The treasure is placed on the slammer effect canvas at the world drop position, with its
		// scale reset to one.
		GameObject go = GameObject.Instantiate((rare >= 4) == true ? Prefab_TreasureRare : Prefab_Treasure);
		go.transform.SetParent(Singleton<BattleBridgeManager>.Instance.Canvas_SlammerEffect);
		go.transform.localScale = Vector3.one;
		go.transform.position = dropPosition;

		// The drop counters change only after the treasure animation delay: 2.4 seconds for rarity
		// 4 or more, 1.8 seconds otherwise.
		if (rare >= 4){
			yield return new WaitForSeconds(2.4f);
			rareDropCount++;
			RareDropText.text = rareDropCount.ToString();
		}else{
			yield return new WaitForSeconds(1.8f);
			normalDropCount++;
			NormalDropText.text = normalDropCount.ToString();
		}
	}
	
	/// <summary>
	/// プレイヤー死亡処理
	/// </summary>
	public override void PlayerDead()
	{
		// This freezes input and hands control to BattleLose, which decides between offering a
		// continue and game over.
		this.isActive = false;
		this.menuEnable = false;
		this.playerTurn = false;
		StartCoroutine(this.BattleLose());
	}
	
	/// <summary>
	/// エネミー窒息
	/// </summary>
	public override void EnemyAsphyxia()
	{
		// This only freezes the battle and starts no follow-up coroutine, so the calling code must
		// drive whatever happens next.
		this.isActive = false;
		this.menuEnable = false;
		this.playerTurn = false;
	}
	
	/// <summary>
	/// エネミー死亡処理
	/// </summary>
	public override void EnemyDead()
	{
		// Other managers call this directly, and it clears the stage without touching playerTurn.
		StartCoroutine(this.StageClear());
	}
	
	/// <summary>
	/// プレイヤーターンを開始する
	/// </summary>
	IEnumerator StartPlayerTurn(bool firstTurn)
	{
		// This guard stops a second turn start while a player turn is already open.
		if (playerTurn){
			yield break;
		}
		menuEnable = false;
		while (IsPause){
			yield return new WaitForEndOfFrame();
		}
		
		//最初の死亡確認 行動前処理
		if (firstTurn){
			// On a stage's first turn the enemies run PreAction. Player death is checked first, so
			// if both sides die the result is a loss.
			yield return StartCoroutine(Singleton<EnemyManager>.Instance.PreAction());
			if (Singleton<PlayerManager>.Instance.IsDead){
				this.PlayerDead();
				yield break;
			}else if (Singleton<EnemyManager>.Instance.IsDead){
				StartCoroutine(this.StageClear());
				yield break;
			}
		}

		Singleton<BattleBridgeManager>.Instance.ShowTurnLogo();
		yield return new WaitForSeconds(1f);
		Singleton<BattleBridgeManager>.Instance.HideTurnLogo();
		
		// Input opens only after the 1 second turn logo, and then PlayerManager's ReadyAttack
		// runs.
		playerTurn = true;
		menuEnable = true;
		yield return StartCoroutine(Singleton<PlayerManager>.Instance.ReadyAttack());
	}
	
	/// <summary>
	/// 必殺攻撃終了時
	/// </summary>
	public override void FinishSkillAttack()
	{
		// When enemies survive a special attack nothing changes and the player turn continues;
		// only a kill ends the turn here.
		if (Singleton<EnemyManager>.Instance.IsDead){
			this.playerTurn = false;
			StartCoroutine(this.FinishSkillEnemyDead());
		}
	}
	
	/// <summary>
	/// 必殺攻撃終了後敵死亡
	/// </summary>
	IEnumerator FinishSkillEnemyDead()
	{
		// This waits like StartPlayerAttackDamage but skips RapidFire and the enemy reaction,
		// going straight to StageClear.
		this.menuEnable = false;
		while (IsPause){
			yield return new WaitForEndOfFrame();
		}
		// The order is fixed: wait for unpause, wait for the slammer to finish, clear it, pause
		// 0.3 seconds, then wait for the players to finish.
		while (Singleton<CoinSlammerManager>.Instance.IsProcessing){
			yield return new WaitForEndOfFrame();
		}
		
		Singleton<CoinSlammerManager>.Instance.CleanCoinSlammer();
		yield return new WaitForSeconds(0.3f);
		while (Singleton<PlayerManager>.Instance.IsProcessing){
			yield return new WaitForEndOfFrame();
		}

		Singleton<BattleBridgeManager>.Instance.FillLightDown(true);
		StartCoroutine(this.StageClear());
	}
	
	/// <summary>
	/// プレイヤーの攻撃終了時
	/// </summary>
	public override void FinishPlayerAttack()
	{
		// The playerTurn guard makes repeated calls start the damage phase only once; FinishFever
		// also comes through here.
		if (!playerTurn){
			return;
		}
		this.playerTurn = false;
		StartCoroutine(this.StartPlayerAttackDamage());
	}
	
	/// <summary>
	/// プレイヤー攻撃ダメージ開始
	/// </summary>
	IEnumerator StartPlayerAttackDamage()
	{
		this.menuEnable = false;
		while (IsPause){
			yield return new WaitForEndOfFrame();
		}
		while (Singleton<CoinSlammerManager>.Instance.IsProcessing){
			yield return new WaitForEndOfFrame();
		}
		
		Singleton<CoinSlammerManager>.Instance.CleanCoinSlammer();
		yield return new WaitForSeconds(0.3f);
		while (Singleton<PlayerManager>.Instance.IsProcessing){
			yield return new WaitForEndOfFrame();
		}

		Singleton<BattleBridgeManager>.Instance.FillLightDown(true);
		// The players' RapidFire resolves first, and DeadEnemy then handles defeated enemies
		// before the stage check.
		yield return StartCoroutine(Singleton<PlayerManager>.Instance.RapidFire());
		yield return StartCoroutine(Singleton<EnemyManager>.Instance.DeadEnemy());
		if (Singleton<EnemyManager>.Instance.IsDead){
			StartCoroutine(this.StageClear());
		}else{
			// If enemies survive, their counter action and then the player's over-time damage run,
			// and player death is checked after each.
			yield return StartCoroutine(Singleton<EnemyManager>.Instance.AttackCounterAction());
			if (Singleton<PlayerManager>.Instance.IsDead){
				this.PlayerDead();
				yield break;
			}

			yield return StartCoroutine(Singleton<PlayerManager>.Instance.DamageOverTurn());
			if (Singleton<PlayerManager>.Instance.IsDead){
				this.PlayerDead();
				yield break;
			}

			StartCoroutine(this.StartEnemyTurn());
		}
	}
	
	/// <summary>
	/// エネミーターンを開始する
	/// </summary>
	IEnumerator StartEnemyTurn()
	{
		this.menuEnable = false;
		while (IsPause){
			yield return new WaitForEndOfFrame();
		}

		// The enemy turn checks player death before enemy death after the enemies act, the same
		// priority used elsewhere.
		yield return StartCoroutine(Singleton<EnemyManager>.Instance.ActionTurnElapsed());
		if (Singleton<PlayerManager>.Instance.IsDead){
			this.PlayerDead();
			yield break;
		}else if (Singleton<EnemyManager>.Instance.IsDead){
			StartCoroutine(this.StageClear());
			yield break;
		}
		yield return StartCoroutine(Singleton<EnemyManager>.Instance.DamageOverTurn());
		// An extra 0.75 second pause happens only when FinishDamage returns true after the
		// enemies' over-time damage.
		if (Singleton<EnemyManager>.Instance.FinishDamage()){
			yield return new WaitForSeconds(0.75f);
		}
		yield return StartCoroutine(Singleton<EnemyManager>.Instance.DeadEnemy());
		if (Singleton<EnemyManager>.Instance.IsDead){
			StartCoroutine(this.StageClear());
			yield break;
		}
		
		// At the end of a round the slammer is cleared, conditions reset, and enemies, players and
		// slammer advance a turn. AddTurn runs before the next player turn, which has firstTurn
		// false, so PreAction does not repeat.
		Singleton<CoinSlammerManager>.Instance.CleanCoinSlammer();
		yield return new WaitForSeconds(0.5f);
		Singleton<PlayerManager>.Instance.ResetCondition();
		Singleton<EnemyManager>.Instance.TurnElapsed();
		Singleton<PlayerManager>.Instance.TurnElapsed(false);
		Singleton<CoinSlammerManager>.Instance.TurnElapsed();
		this.AddTurn();
		StartCoroutine(this.StartPlayerTurn(false));
	}

	/// <summary>
	/// ターン経過数加算
	/// </summary>
	void AddTurn()
	{
		// Fever rises by 50 with no cap. With a maximum of 300, a gauge at 280 becomes 330 and
		// still counts as full.
		turnCount++;
		this.currentFeverPoint += 50;
		Singleton<PlayerManager>.Instance.SetFeverGaugePoint(this.currentFeverPoint);
		Singleton<PlayerManager>.Instance.SetTurnCount(turnCount);
	}
	
	/// <summary>
	/// ステージクリア
	/// </summary>
	IEnumerator StageClear()
	{
		// This waits for unpause before moving on, so clearing a stage during the menu is delayed
		// until the menu closes.
		this.isActive = false;
		this.menuEnable = false;
		while (IsPause){
			yield return new WaitForEndOfFrame();
		}

		// The index advances first. With 3 battles, clearing index 2 makes it 3, which fails the
		// check below and leads to the win sequence.
		currentStage++;

		if (questData.BattleList.Count > currentStage){
			//次のステージ
			BattleData battleData = this.GetStageEnemy(currentStage);
			if (battleData != null){
				this.StartCoroutine(this.NextStage(battleData));
				yield break;
			}
		}
		
		// The win sequence stops the music, plays the win sound, moves the players and fires
		// fireworks 0.3 seconds apart.
		yield return new WaitForSeconds(1f);

		//全ステージクリア
		Singleton<NLSoundManager>.Instance.BattleBGMStop();
		Singleton<NLSoundManager>.Instance.PlayBattleSE("battle_win", false);
		yield return new WaitForSeconds(1f);

		Singleton<PlayerManager>.Instance.WinningMove();

		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(15, 5, 25));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(25, 5, 15));
		yield return new WaitForSeconds(0.3f);

		Singleton<BattleBridgeManager>.Instance.ShowWinLogo();
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(15, 5, 15));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(25, 5, 25));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(20, 5, 20));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(15, 5, 25));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(25, 5, 15));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(16, 5, 23.5f));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(24, 5, 23.5f));
		yield return new WaitForSeconds(0.3f);
		Singleton<NLParticleManager>.Instance.GenerateRandomFireWork(new Vector3(20, 5, 16.5f));

		Singleton<PlayerManager>.Instance.VoiceWin();
		yield return new WaitForSeconds(2.5f);
		Singleton<PlayerManager>.Instance.HidePlayer();

		Singleton<BattleBridgeManager>.Instance.HideWinLogo();
		
		// The collected drops go to the clear report after the win logo is hidden.
		StartCoroutine(this.QuestClear(this.dropUnitList));
	}
	
	/// <summary>
	/// バトル負け
	/// </summary>
	IEnumerator BattleLose()
	{
		this.isActive = false;
		this.menuEnable = false;
		while (IsPause){
			yield return new WaitForEndOfFrame();
		}

		// When continues are allowed, a yes/no dialog shows the current diamond count; otherwise
		// the game-over sequence starts directly.
		if (isContinue){
			yield return new WaitForSeconds(0.5f);
			Singleton<BattleBridgeManager>.Instance.ShowGameOverLogo();
			yield return new WaitForSeconds(1f);
			Singleton<PlayerManager>.Instance.VoiceLose();
			yield return new WaitForSeconds(1f);
			Singleton<BattleBridgeManager>.Instance.HideGameOverLogo();

			NLModalWindow checkWindow = Singleton<UIModalManager>.Instance.CreateModalWindow();
			checkWindow.ShowDoubleButtonWindow(
				"\nコンティニュー確認\n\nダイヤ１個でHP全回復\n所持ダイヤ数:" + Singleton<DataManager>.Instance.Dia + "個\n\nコンティニューしますか？",
				"はい",
				"いいえ",
				this.BattleContinue,
				this.BattleNoContinue
			);
		}else{
			StartCoroutine(this.GameOver());
		}
	}

	/// <summary>
	/// バトルコンティニュー開始
	/// </summary>
	void BattleContinue()
	{
		// The dialog's yes button comes here and starts the server continue.
		this.StartCoroutine(this.QuestContinue());
	}
	
	/// <summary>
	/// バトルコンティニュー中止
	/// </summary>
	void BattleNoContinue()
	{
		this.StartCoroutine(this.GameOver());
	}
	
	/// <summary>
	/// ゲームオーバー
	/// </summary>
	IEnumerator GameOver()
	{
		// This plays the loss voice, logo and sound, then reports failure through QuestGameOver.
		Singleton<NLSoundManager>.Instance.BattleBGMStop();
		Singleton<PlayerManager>.Instance.VoiceLose();
		yield return new WaitForSeconds(1f);
		Singleton<BattleBridgeManager>.Instance.ShowGameOverLogo();
		Singleton<NLSoundManager>.Instance.PlayBattleSE("battle_lose", false);
		yield return new WaitForSeconds(3f);
		Singleton<BattleBridgeManager>.Instance.HideGameOverLogo();

		this.StartCoroutine(this.QuestGameOver());
	}

	#endregion

	#region ButtonAction methods

	/// <summary>
	/// メニューを表示する
	/// </summary>
	public void MenuButtonTapped()
	{
		// The menu opens only during a player turn that is not paused, and never while a fever
		// start is running.
		if (!menuEnable || this.IsPause == true){
			return;
		}
		if (this.IsStartFever){
			return;
		}

		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		
		//メニュー表示
		this.isPause = true;
		// The menu shows the same names as the HUD plus a 1-based count, for example "BATTLE 2 /
		// 4".
		menuStageNameText.text = stageName;
		menuQuestNameText.text = questName;
		menuStageCountText.text = "BATTLE " + (currentStage + 1) + " / " + totalStage;
		menuPanel.SetActive(true);
	}
	
	/// <summary>
	/// メニューキャンセル
	/// </summary>
	public void MenuCancelButtonTapped()
	{
		menuPanel.SetActive(false);
		// The retire dialog's cancel button also calls this, so cancelling closes the panel again
		// and releases the pause.
		this.isPause = false;
	}
	
	/// <summary>
	/// メニュー戦闘終了
	/// </summary>
	public void MenuRetireButtonTapped()
	{
		// isPause stays true while the confirmation is open, so the battle remains frozen.
		menuPanel.SetActive(false);

		NLModalWindow checkWindow = Singleton<UIModalManager>.Instance.CreateModalWindow();
		checkWindow.ShowDoubleButtonWindow(
			"\nリタイアします。\n本当によろしいですか？\n",
			"リタイア",
			"キャンセル",
			this.MenuRetireConfirmButtonTapped,
			this.MenuCancelButtonTapped
		);
	}

	/// <summary>
	/// メニュー戦闘終了確認
	/// </summary>
	void MenuRetireConfirmButtonTapped()
	{
		// Retiring leaves isPause set; GameOver does not wait on the pause, so the loss sequence
		// still runs.
		this.isActive = false;
		this.menuEnable = false;
		this.StartCoroutine(this.GameOver());
	}

	/// <summary>
	/// コンティニューボタンを押す
	/// </summary>
	public void ContinueButtonTapped()
	{
		// This runs the continue request and shows the continue number, but it does not revive the
		// players or start a turn as QuestContinue does.
		if (!this.isContinue){
			//コンティニュー不可クエスト
			return;
		}
		this.StartCoroutine(this.TESTQuestContinue());
	}
	
	/// <summary>
	/// 戻る
	/// </summary>
	public void ReturnButtonTapped()
	{
		// This goes straight to the failure report with no loss animation.
		this.StartCoroutine(this.QuestGameOver());
	}
	
	/// <summary>
	/// クエストをクリアする
	/// </summary>
	public void QuestClearButtonTapped()
	{
		// This sends the drops collected so far without playing the win sequence.
		this.StartCoroutine(this.QuestClear(this.dropUnitList));
	}

	/// <summary>
	/// 報酬ユニットで判定
	/// </summary>
	public void QuestClearRewardButtonTapped()
	{
		// This reports DataManager's QuestRewardUnits as the drop list instead of the drops
		// collected in battle.
		this.StartCoroutine(this.QuestClear(Singleton<DataManager>.Instance.QuestRewardUnits));
	}
	
	/// <summary>
	/// ゲームオーバーボタンを押す
	/// </summary>
	public void GameOverButtonTapped()
	{
		// Logos are hidden first because this can be pressed while one is still showing.
		Singleton<BattleBridgeManager>.Instance.HideAllLogo();
		this.StartCoroutine(this.QuestGameOver());
	}

	/// <summary>
	/// クエストコンティニュー
	/// </summary>
	private IEnumerator QuestContinue()
	{
		// The checks run in order: continue allowed, then at least one diamond, then a logged-in
		// player. The first two failures go to GameOver and a missing login goes to the title.
		if (!this.isContinue){
			//コンティニュー不可クエスト
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nこのクエストはコンティニュー不可です\n", "OK"));
			}
			//ゲームオーバーへ
			this.StartCoroutine(this.GameOver());
			yield break;
		}
		if (!Singleton<DataManager>.Instance.IsCheckDia(1)){
			//ダイヤが足りない
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nダイヤが不足しています。\nコンティニューできません。", "OK"));
			}
			//ゲームオーバーへ
			this.StartCoroutine(this.GameOver());
			yield break;
		}
		if (!Singleton<DataManager>.Instance.PlayerId.HasValue){
			//ログインしていない
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}

			//シーン遷移
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		// The loading overlay covers the server request, and every request in this class passes
		// the same 62f value.
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		IEnumerator continueRequest = Singleton<HTTPConnection>.Instance.RetryRequestQuestContinue(
			Singleton<DataManager>.Instance.PlayerId.Value,
			this.questId,
			62f
		);
		yield return StartCoroutine(continueRequest);
		Singleton<UIModalManager>.Instance.StopLoading();
		// On a server error this shows the API error dialog and returns to the title without
		// reviving.
		NLResponse<QuestContinueResponse> questContinueResponse = continueRequest.Current as NLResponse<QuestContinueResponse>;

		//通信エラー
		if (questContinueResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(questContinueResponse.ErrorCode, questContinueResponse.ResponseErrorCode, "continue"));
			}
			//Titleへ
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		// The count increases only after the server accepts, and the diamond totals come from the
		// response.
		continueCount++;

		//ダイヤ更新
		Singleton<DataManager>.Instance.SetDiamond(questContinueResponse.Data.Point, questContinueResponse.Data.FreePoint, questContinueResponse.Data.PaidPoint);

		//復活
		Singleton<PlayerManager>.Instance.Revival();
		
		// After revival the continue counts as a turn: enemies, players and slammer advance and 50
		// fever points are added.
		Singleton<EnemyManager>.Instance.TurnElapsed();
		Singleton<PlayerManager>.Instance.TurnElapsed(false);
		Singleton<CoinSlammerManager>.Instance.TurnElapsed();
		this.AddTurn();

		// The turn restarts with firstTurn false, so enemies do not repeat PreAction.
		isActive = true;
		StartCoroutine(this.StartPlayerTurn(false));
	}

	/// <summary>
	/// テスト用コンティニュー
	/// </summary>
	private IEnumerator TESTQuestContinue()
	{
		// This checks like QuestContinue but skips the diamond check, and it stays in battle after
		// any failure except a missing login.
		if (!this.isContinue){
			//コンティニュー不可クエスト
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nこのクエストはコンティニュー不可です\n", "OK"));
			}
			yield break;
		}
		if (!Singleton<DataManager>.Instance.PlayerId.HasValue){
			//ログインしていない
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			//シーン遷移
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}
		
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		IEnumerator continueRequest = Singleton<HTTPConnection>.Instance.RetryRequestQuestContinue(
			Singleton<DataManager>.Instance.PlayerId.Value,
			this.questId,
			62f
		);
		yield return StartCoroutine(continueRequest);
		Singleton<UIModalManager>.Instance.StopLoading();
		NLResponse<QuestContinueResponse> questContinueResponse = continueRequest.Current as NLResponse<QuestContinueResponse>;
		
		//通信エラー
		if (questContinueResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(questContinueResponse.ErrorCode, questContinueResponse.ResponseErrorCode, "continue"));
			}
			yield break;
		}
		
		continueCount++;
		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
			yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nコンティニュー" + continueCount + "回目\n", "OK"));
		}
	}

	/// <summary>
	/// クエストクリア
	/// </summary>
	private IEnumerator QuestClear(List<int> dropList)
	{
		// Battle audio is released before any server call, so the music is gone even when the
		// report fails.
		Singleton<NLSoundManager>.Instance.ClearBattleBGM();
		Singleton<NLSoundManager>.Instance.ClearBattleSE();

		if (!Singleton<DataManager>.Instance.PlayerId.HasValue){
			//ログインしていない
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			//シーン遷移
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		//クエストクリア
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		// A null drop list is sent as an empty list, and the two zeros are fixed arguments of the
		// clear report.
		IEnumerator questClearRequest = Singleton<HTTPConnection>.Instance.RetryRequestQuestResultClear(
			Singleton<DataManager>.Instance.PlayerId.Value,
			this.questId,
			this.turnCount,
			0, 0,
			this.continueCount,
			Singleton<DataManager>.Instance.TotalAmbition,
			Singleton<DataManager>.Instance.IsEventQuest,
			this.questData.QuestIdentifier,
			dropList == null ? new List<int>() : dropList,
            62f
		);
		yield return StartCoroutine(questClearRequest);
		Singleton<UIModalManager>.Instance.StopLoading();
		NLResponse<QuestResultClearResponse> questResultResponse = questClearRequest.Current as NLResponse<QuestResultClearResponse>;
		
		//通信エラー
		if (questResultResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(questResultResponse.ErrorCode, questResultResponse.ResponseErrorCode, "clear"));
			}
			//Titleへ
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}
		// The server result is stored before the end scenario and result screen, which read the
		// same data.
		Singleton<DataManager>.Instance.SetQuestResult(questResultResponse.Data);

		//リザルト前シナリオ再生
		if (questData.EndScenario != null && questData.EndScenario.Count > 0){
			// The end scenario passes false to EndScenarioEvent, while the start and boss
			// scenarios pass true.
			yield return StartCoroutine(scenarioController.SetupScenario(questData.EndScenario, true));
			yield return StartCoroutine(scenarioController.StartScenarioEvent(questData.EndScenario));
			yield return StartCoroutine(scenarioController.EndScenarioEvent(false));
		}
		
		// The result screen runs to completion before the follow-up data refresh starts.
		IEnumerator resultView = Singleton<BattleResultController>.Instance.ShowResult(questResultResponse.Data, helperData, Singleton<DataManager>.Instance.IsEventQuest, Singleton<DataManager>.Instance.IsNotClear);
		yield return StartCoroutine(resultView);

		//バトル終了単発APIコール
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		// The refresh can fail at any of its four requests, and any failure returns to the title.
		IEnumerator battleEndRequest = this.BattleEndRequestAPI();
		yield return StartCoroutine(battleEndRequest);
		// Current holds the final yielded bool from BattleEndRequestAPI, which is true only when
		// all four requests succeed.
		bool isSuccess = (bool) battleEndRequest.Current;
		if (!isSuccess){
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}
		
		//編成ユニットの画像を取得
		IEnumerator deckImageLoad = Singleton<DataManager>.Instance.LoadSelectedDeckImage();
		yield return StartCoroutine(deckImageLoad);
		
		Singleton<UIModalManager>.Instance.StopLoading();
		
		//メインシーンに戻る
		this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Main"));
	}
	
	/// <summary>
	/// クエストゲームオーバー
	/// </summary>
	private IEnumerator QuestGameOver()
	{
		Singleton<NLSoundManager>.Instance.ClearBattleBGM();
		Singleton<NLSoundManager>.Instance.ClearBattleSE();

		// Without a login the game returns to the title, and without quest data it does too, since
		// the failure report needs the quest identifier.
		if (!Singleton<DataManager>.Instance.PlayerId.HasValue){
			//ログインしていない
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			//シーン遷移
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		//バトル情報なし
		if (this.questData == null){
			//Titleへ
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		//クエストの失敗報告
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		// The failure report sends the continue count, the ambition total and whether this is an
		// event quest.
		IEnumerator questFailedRequest = Singleton<HTTPConnection>.Instance.RetryRequestQuestResultFailed(
			Singleton<DataManager>.Instance.PlayerId.Value,
			this.questId,
			this.continueCount,
			Singleton<DataManager>.Instance.TotalAmbition,
			Singleton<DataManager>.Instance.IsEventQuest,
			this.questData.QuestIdentifier,
			62f
		);
		yield return StartCoroutine(questFailedRequest);
		Singleton<UIModalManager>.Instance.StopLoading();
		NLResponse<QuestResultResponse> questResultResponse = questFailedRequest.Current as NLResponse<QuestResultResponse>;

		//通信エラー
		if (questResultResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(questResultResponse.ErrorCode, questResultResponse.ResponseErrorCode, "gameover"));
			}
			//Titleへ
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		//バトル終了単発API
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		IEnumerator battleEndRequest = this.BattleEndRequestAPI();
		yield return StartCoroutine(battleEndRequest);
		bool isSuccess = (bool) battleEndRequest.Current;
		if (!isSuccess){
			this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}
		
		//編成ユニットの画像を取得
		IEnumerator deckImageLoad = Singleton<DataManager>.Instance.LoadSelectedDeckImage();
		yield return StartCoroutine(deckImageLoad);
		
		Singleton<UIModalManager>.Instance.StopLoading();

		//メインシーンに戻る
		this.StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Main"));
	}

	/// <summary>
	/// バトル終了時実行API
	/// </summary>
	IEnumerator BattleEndRequestAPI()
	{
		// User info, missions, presents and friends are requested in that order, and each response
		// is stored as soon as it succeeds. The first error shows its dialog and yields false,
		// leaving earlier data stored and later requests unsent.
		IEnumerator userInfoRequest = Singleton<HTTPConnection>.Instance.RetryRequestUserInfo(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
		yield return StartCoroutine(userInfoRequest);
		NLResponse<UserInfoResponse> userInfoResponse = userInfoRequest.Current as NLResponse<UserInfoResponse>;
		if (userInfoResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(userInfoResponse.ErrorCode, userInfoResponse.ResponseErrorCode, "UserInfo"));
			}
			// Yielding false just before stopping makes false the caller's final Current value.
			yield return false;
			yield break;
		}
		Singleton<DataManager>.Instance.SetUserInfo(userInfoResponse.Data);

		IEnumerator missionListRequest = Singleton<HTTPConnection>.Instance.RetryRequestMissionList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
		yield return StartCoroutine(missionListRequest);
		NLResponse<MissionListResponse> missionListResponse = missionListRequest.Current as NLResponse<MissionListResponse>;
		if (missionListResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(missionListResponse.ErrorCode, missionListResponse.ResponseErrorCode, "Mission"));
			}
			yield return false;
			yield break;
		}
		Singleton<DataManager>.Instance.SetMissionList(missionListResponse.Data);

		IEnumerator presentListRequest = Singleton<HTTPConnection>.Instance.RetryRequestPresentList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
		yield return StartCoroutine(presentListRequest);
		NLResponse<PresentListResponse> presentListResponse = presentListRequest.Current as NLResponse<PresentListResponse>;
		if (presentListResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(presentListResponse.ErrorCode, presentListResponse.ResponseErrorCode, "Present"));
			}
			yield return false;
			yield break;
		}
		Singleton<DataManager>.Instance.SetPresentList(presentListResponse.Data);

		IEnumerator friendListRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
		yield return StartCoroutine(friendListRequest);
		NLResponse<FriendListResponse> friendListResponse = friendListRequest.Current as NLResponse<FriendListResponse>;
		if (friendListResponse.IsError){
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(friendListResponse.ErrorCode, friendListResponse.ResponseErrorCode, "Friend"));
			}
			yield return false;
			yield break;
		}
		Singleton<DataManager>.Instance.SetFriendList(friendListResponse.Data);

		yield return true;
	}

	/// <summary>
	/// This empties both the stored points and the gauge.
	/// </summary>
	public override void ResetFeverPoint()
	{
		this.currentFeverPoint = 0;
		Singleton<PlayerManager>.Instance.ResetFeverGaugePoint();
	}

	/// <summary>
	/// Points are added without a cap, and a negative argument lowers the total with no floor.
	/// </summary>
	public override void AddFeverPoint(int point)
	{
		this.currentFeverPoint += point;
		Singleton<PlayerManager>.Instance.SetFeverGaugePoint(this.currentFeverPoint);
	}

	public override void AddFeverPointRatio(float ratio)
	{
		// The ratio is taken from the maximum and truncated, so with max 300 a ratio of 0.25 adds
		// 75 and 0.33 adds 99.
		this.currentFeverPoint += (int) (this.maxFeverPoint * ratio);
		Singleton<PlayerManager>.Instance.SetFeverGaugePoint(this.currentFeverPoint);
	}

	public override void AddFeverPointToMax()
	{
		// This fills the gauge exactly to the maximum, so IsFeverPointMax becomes true.
		this.currentFeverPoint = this.maxFeverPoint;
		Singleton<PlayerManager>.Instance.SetFeverGaugePoint(this.currentFeverPoint);
	}

	public override void SubtractFeverPointRatio(float ratio)
	{
		// The result is clamped at zero: with 100 points, max 300 and ratio 0.5, 100 - 150 = -50
		// becomes 0 and the gauge is reset.
		this.currentFeverPoint -= (int) (this.maxFeverPoint * ratio);
		if (this.currentFeverPoint <= 0){
			this.currentFeverPoint = 0;
			Singleton<PlayerManager>.Instance.ResetFeverGaugePoint();
		}else{
			Singleton<PlayerManager>.Instance.SetFeverGaugePoint(this.currentFeverPoint);
		}
	}

	public override void StartFeverTime()
	{
		// This sets only the flag; the points stay until FinishFeverTime or FinishFever.
		this.isFeverTime = true;
	}

	public override void FinishFeverTime()
	{
		// This ends fever time without ending the player's attack; FinishFever does both.
		this.currentFeverPoint = 0;
		Singleton<PlayerManager>.Instance.ResetFeverGaugePoint();
		this.isFeverTime = false;
	}

	public override void FinishFever()
	{
		// FinishPlayerAttack runs before the flags clear, and it only acts while playerTurn is
		// still true.
		this.currentFeverPoint = 0;
		Singleton<PlayerManager>.Instance.ResetFeverGaugePoint();
		this.FinishPlayerAttack();
		this.isStartFever = false;
		this.isFeverTime = false;
	}

	public void FeverTimeButtonTapped()
	{
		// Fever starts only on an active player turn before attacking, and never twice; the next
		// check repeats IsFeverPointMax.
		if (!IsActive || !PlayerTurn || !Singleton<PlayerManager>.Instance.BeforeAttack || IsStartFever){
			return;
		}
		if (currentFeverPoint < maxFeverPoint || maxFeverPoint <= 0){
			return;
		}
		
		// Slot betting is disabled before the slammer's fever coroutine starts.
		Singleton<PlayerManager>.Instance.DisableSlotBetButton();

		Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_feverstart", false);
		this.isStartFever = true;
		StartCoroutine(Singleton<CoinSlammerManager>.Instance.StartFever());
	}

	public override void StartSlot()
	{
		// While isSlot is true, IsActive is false, so turn input and fever are blocked.
		this.isSlot = true;
	}
	public override void EndSlot()
	{
		this.isSlot = false;
	}

	public override void AddSlotBetCount(int betCount)
	{
		// The count is clamped at the ceiling: 3 + 4 = 7 becomes 5 and sets the max flag, while 2
		// + 1 = 3 clears it.
		this.slotBetCount += betCount;
		if (this.slotBetCount >= maxSlotBetCount){
			Singleton<PlayerManager>.Instance.SetMaxSlotBetCount();
			this.slotBetCount = maxSlotBetCount;
			this.isMaxSlotBetCount = true;
		}else{
			Singleton<PlayerManager>.Instance.SetSlotBetCount(this.slotBetCount);
			this.isMaxSlotBetCount = false;
		}
	}

	public void SubSlotBetCount(int betCount)
	{
		// At the maximum with the max lamp lit, a spin calls AddBetCount and keeps the count.
		// Otherwise the max flag clears and the count drops, for example from 5 to 4.
		if (isMaxSlotBetCount && Singleton<PlayerManager>.Instance.IsMaxLightOnLamp()){
			Singleton<PlayerManager>.Instance.AddBetCount();
		}else{
			isMaxSlotBetCount = false;
			this.slotBetCount -= betCount;
			Singleton<PlayerManager>.Instance.SetSlotBetCount(this.slotBetCount);
		}
	}

	public void SlotButtonTapped()
	{
		// A spin needs an active player turn, an active controller, no running slot and at least
		// one bet.
		if (!IsActive || !PlayerTurn || !Singleton<PlayerManager>.Instance.IsControllerActive || this.IsSlot || !this.CanSlotBet){
			return;
		}
		
		this.SubSlotBetCount(1);
		Singleton<PlayerManager>.Instance.StartSlot();
	}

	//暗闇ステージ
	public override void StartDarkStage()
	{
		// The slammer switches to its dark mode together with the background texture.
		BackGroundMaterial.mainTexture = Singleton<BattleBridgeManager>.Instance.DarkBattleTexture;
		Singleton<CoinSlammerManager>.Instance.StartDarkStage();
	}

	public override void EndDarkStage()
	{
		// The saved battle background goes back onto the material, and the slammer leaves dark
		// mode.
		BackGroundMaterial.mainTexture = BackGroundMaterial.mainTexture = battleBackground;
		Singleton<CoinSlammerManager>.Instance.EndDarkStage();
	}

	#endregion
}
