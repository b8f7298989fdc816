/*
 * Runs the scripted tutorial battle as a MonoBehaviour battle manager. Start fills the title texts
 * and launches the TutorialStart coroutine, which loads audio and images, builds three fixed enemy
 * waves and a fixed four-unit party, and then plays the fight step by step. It drives
 * PlayerManager, EnemyManager and CoinSlammerManager directly, and between steps it blocks on
 * flags that UI button handlers, the swipe handler and the slot and fever callbacks set. Shared
 * state is those flags plus the turn, stage, fever and bet counters, which the overridden
 * properties expose. After the win it plays the closing scenario, reports completion to the server
 * and opens the end dialog, whose button loads the Main scene.
 */
using Lean;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// チュートリアルバトル管理
/// </summary>
public class TutorialManager : IBattleManager
{
    // チュートリアルメッセージコントローラ
    [SerializeField]
    private TutorialMessageController messageController = null;
    // 終了時ダイアログウィンドウ
    [SerializeField]
    private GameObject endDialogWindow = null;
    // ヘルプウィンドウ
    [SerializeField]
    private GameObject helpWindow = null;
    // ヘルプ画像
    [SerializeField]
    private Image helpImage = null;
    // 背景マテリアル
    public Material BackGroundMaterial = null;
    // バトル背景画像
    [SerializeField]
    private Image battleBackgroundImage = null;
    // ステージ名テキスト
    public Text StageNameText = null;
    // クエスト名テキスト
    public Text QuestNameText = null;
    // スキップ
    [SerializeField]
    private GameObject skipObject = null;
    // チュートリアル１タップ時オブジェクト
    [SerializeField]
    private GameObject firstTapObject = null;
    // チュートリアル２タップ時オブジェクト
    [SerializeField]
    private GameObject secondTapObject = null;
    // チュートリアル３タップ時オブジェクト
    [SerializeField]
    private GameObject thirdTapObject = null;
    // チュートリアル４タップ時オブジェクト
    [SerializeField]
    private GameObject fourthTapObject = null;
    // チュートリアル５タップ時オブジェクト
    [SerializeField]
    private GameObject fifthTapObject = null;
    // スワイプオブジェクト
    [SerializeField]
    private GameObject swipeObject = null;
    // スキルスワイプ位置
    [SerializeField]
    private Transform swipeTransform = null;
    // チュートリアルフィーバータイム時位置
    [SerializeField]
    private Transform feverTransform = null;
    // チュートリアルスロットレバー時位置
    [SerializeField]
    private Transform slotTransform = null;
    // チュートリアルマスコット位置
    [SerializeField]
    private Transform mascotTransform = null;
    // 効果音名リスト
    [SerializeField]
    protected List<string> preloadSeAudioNames = null;
    //ジングル名リスト　追加
    [SerializeField]
    protected List<string> preloadJingleAudioNames = null;
    // BGM名
    protected string battleBGM = "bgm_battle1";
    /// <summary>
    /// Holds the boss track name. TutorialStart clears it and sets it back only if the clip loads,
    /// so an empty string here means the boss track did not load.
    /// </summary>
    protected string battleBossBGM = "bgm_battleboss1";
    // 敵の行動データ
    protected List<BattleData> battleList = new List<BattleData>();
    // チュートリアル制御
    [SerializeField]
    private ScenarioController scenarioController = null;

    // アクティブ判定
    protected bool isActive = false;
    /// <summary>
    /// プレイヤーターンか判定
    /// </summary>
    protected bool playerTurn = false;
    /// <summary>
    /// ポーズ中か判定
    /// </summary>
    protected bool isPause = false;
    /// <summary>
    /// フィーバーモードか判定
    /// </summary>
    protected bool isFeverTime = false;
    // フィーバー開始中判定
    public bool isStartFever = false;
    /// <summary>
    /// スロット処理中か
    /// </summary>
    protected bool isSlot = false;
    /// <summary>
    /// 賭け金が上限か
    /// </summary>
    protected bool isMaxSlotBetCount = false;
    /// <summary>
    /// クエスト名
    /// </summary>
    protected string questName = string.Empty;
    /// <summary>
    /// ステージ名
    /// </summary>
    protected string stageName = string.Empty;
    /// <summary>
    /// 総ステージ数
    /// </summary>
    protected int totalStage = 0;
    /// <summary>
    /// 現ステージ数
    /// </summary>
    protected int currentStage = 0;
    /// <summary>
    /// ターンカウント
    /// </summary>
    protected int turnCount = 0;
    /// <summary>
    /// 現在のフィーバーゲージポイント
    /// </summary>
    protected int currentFeverPoint = 0;
    /// <summary>
    /// 最大フィーバーゲージポイント
    /// </summary>
    protected int maxFeverPoint = 0;
    // 選択しているデッキデータ
    protected UnitCoreData member1 = null;
    /// <summary>
    /// member1 to member3 and helperData are filled once in TutorialStart from fixed unit lookups.
    /// Each is built only after a null check, and all four go to SetupPlayers, the deck image load
    /// and the voice preload.
    /// </summary>
    protected UnitCoreData member2 = null;
    protected UnitCoreData member3 = null;
    protected UnitCoreData helperData = null;
    // 死亡判定
    protected bool isEnemyDead = false;
    // メッセージスキップ可能かで判定
    protected bool isMessageSkip = false;
    // メッセージスキップ可能かで判定
    protected bool isSkip = false;
    // 1回目のタップを実施したか
    protected bool isFirstTapped = false;
    // 2回目のタップを実施したか
    protected bool isSecondTapped = false;
    // 3回目のタップを実施したか
    protected bool isThirdTapped = false;
    // 4回目のタップを実施したか
    protected bool isFourthTapped = false;
    // 5回目のタップを実施したか
    protected bool isFifthTapped = false;
    // スキルのスワイプを実施したか
    protected bool isSkillSwipe = false;
    // ヘルプを実施したか
    protected bool isHelpSkip = false;

    /// <summary>
    /// 賭け金の最大値
    /// </summary>
    protected readonly int maxSlotBetCount = 5;
    /// <summary>
    /// スロットでベットした枚数
    /// </summary>
    protected int slotBetCount = 0;

    public override bool IsActive
    {
        // True only while the battle is running and not paused. TutorialStart sets isActive after
        // the opening scenario and enemy appearance, and clears it before the victory effects.
        get { return (this.isActive && !this.isPause); }
    }

    public override bool PlayerTurn
    {
        get { return this.playerTurn; }
    }

    public override bool IsPause
    {
        get { return this.isPause; }
    }

    public override bool IsFeverTime
    {
        get { return this.isFeverTime; }
    }

    public override bool IsStartFever
    {
        get { return this.isStartFever; }
    }

    public override bool IsSlot
    {
        get { return this.isSlot; }
    }

    public override bool IsMaxSlotBetCount
    {
        get { return this.isMaxSlotBetCount; }
    }

    /// <summary>
    /// True while at least one bet is held. SubSlotBetCount floors the count at zero, so this never
    /// sees a negative value.
    /// </summary>
    public override bool CanSlotBet
    {
        get { return (this.slotBetCount > 0); }
    }

    public override bool IsFeverPointMax
    {
        // The maxFeverPoint > 0 guard keeps this false before TutorialStart sets the maximum to
        // 500, since 0 >= 0 would otherwise read as a full gauge. With a maximum of 500 the gauge
        // counts as full from 500 upward, and the total can pass the maximum because the adders do
        // not clamp.
        get { return (this.currentFeverPoint >= this.maxFeverPoint && this.maxFeverPoint > 0); }
    }

    public override int TurnCount
    {
        // Starts at 1 in Start and is raised only by AddTurn, so the three AddTurn calls in
        // TutorialStart leave it at 4.
        get { return this.turnCount; }
    }

    void Awake()
    {
    }

    void Start()
    {
        // The names go into both the fields and the labels before the coroutine starts, because
        // the first line of TutorialStart passes the same fields to the loading screen.
        this.questName = "プロローグ";
        this.stageName = "スラムマスター";
        this.StageNameText.text = this.stageName;
        this.QuestNameText.text = this.questName;

        // Turn numbering is 1-based; AddTurn raises it for each later player turn.
        turnCount = 1;

        StartCoroutine(TutorialStart());
    }

    /// <summary>
    /// フレーム毎の更新処理
    /// </summary>
    private void Update()
    {
        // Fever taps are handled here, outside the scripted coroutine. They count only while fever
        // time is on, and only on the frame the first touch begins, so holding a finger down does
        // not repeat the attack.
        if (this.IsFeverTime)
        {
            if (Input.touchCount > 0)
            {
                var finger = Input.GetTouch(0);
                if (finger.phase == TouchPhase.Began)
                {
                    Vector3 attackPosition = finger.position;
                    // The screen point is converted to world space and y is forced to 0, so the
                    // attack lands on the stage plane whatever height the conversion returns.
                    attackPosition = BattleBridgeManager.Instance.ScreenToWorldPoint(attackPosition);
                    attackPosition.y = 0.0f;
                    if (this.CanAttack(attackPosition))
                    {
                        CoinSlammerManager.Instance.FeverTapAttack(attackPosition);
                    }
                }
            }
        }
    }

    private bool CanAttack(Vector3 attackPosition)
    {
        // Limits fever taps to the stage area. IsStageRectContains is asked with a margin rate of
        // 0.6, and touches it rejects never reach FeverTapAttack.
        var marginRate = 0.6f;
        return BattleBridgeManager.Instance.IsStageRectContains(attackPosition, marginRate);
    }


    /// <summary>
    /// チュートリアル開始処理
    /// </summary>
    private IEnumerator TutorialStart()
    {
        // The coroutine is the whole tutorial in order: setup, opening scenario, three battles
        // with scripted shots and tap gates, the win, the closing scenario and the server report.
        // Each wait loop below polls a flag that a UI handler sets, so the scene's button, swipe
        // and callback wiring must stay in place or the script stalls at that step.
        BattleBridgeManager.Instance.ShowInitializeLoading(this.stageName, this.questName);
        this.isActive = false;
        this.currentStage = 0;
        // totalStage 3 matches the three BattleData entries built below. currentStage is the
        // 0-based index into battleList.
        this.totalStage = 3;
        this.isFirstTapped = false;
        this.isSecondTapped = false;
        this.isThirdTapped = false;
        this.isSkillSwipe = false;
        this.isMessageSkip = false;
        this.isSkip = false;

        // バトルデータ設定
        battleList = new List<BattleData>();

        // 1戦目、3匹みかん
        List<EnemyData> _enemyList1 = new List<EnemyData>();
        // Wave one has three enemies. SetTutorialEnemyData receives the values as written, and
        // each enemy gets its own one-entry action list built inline, so no two enemies share a
        // list.
        EnemyData _enemy1_1 = new EnemyData();
        _enemy1_1.SetTutorialEnemyData(28, 100, 100, new List<EnemyAction>() { new EnemyAction(EnemyActionTypes.Action1, 3) });// 攻撃のみ
        _enemyList1.Add(_enemy1_1);
        EnemyData _enemy1_2 = new EnemyData();
        _enemy1_2.SetTutorialEnemyData(4, 100, 100, new List<EnemyAction>() { new EnemyAction(EnemyActionTypes.Action1, 3) });// 攻撃のみ
        _enemyList1.Add(_enemy1_2);
        EnemyData _enemy1_3 = new EnemyData();
        _enemy1_3.SetTutorialEnemyData(28, 100, 100, new List<EnemyAction>() { new EnemyAction(EnemyActionTypes.Action2, 3) });
        _enemyList1.Add(_enemy1_3);
        BattleData battleData1 = new BattleData();
        // SetBattleData is given battle number 1 here and 2 and 3 for the later waves, while
        // battleList is indexed from 0. Index 0 therefore holds battle 1.
        battleData1.SetBattleData(1, _enemyList1);
        battleList.Add(battleData1);
        // 2戦目、違うのがいっぱい
        List<EnemyData> _enemyList2 = new List<EnemyData>();
        EnemyData _enemy2_1 = new EnemyData();
        _enemy2_1.SetTutorialEnemyData(8, 100, 100, new List<EnemyAction>() { new EnemyAction(EnemyActionTypes.Action1, 3) });// 攻撃のみ
        _enemyList2.Add(_enemy2_1);
        EnemyData _enemy2_2 = new EnemyData();
        _enemy2_2.SetTutorialEnemyData(5, 100, 500, new List<EnemyAction>() { new EnemyAction(EnemyActionTypes.Action4, 1) });
        _enemyList2.Add(_enemy2_2);
        EnemyData _enemy2_3 = new EnemyData();
        _enemy2_3.SetTutorialEnemyData(8, 100, 100, new List<EnemyAction>() { new EnemyAction(EnemyActionTypes.Action1, 3) });// 攻撃のみ
        _enemyList2.Add(_enemy2_3);
        BattleData battleData2 = new BattleData();
        battleData2.SetBattleData(2, _enemyList2);
        battleList.Add(battleData2);
        // 3戦目、ボス
        List<EnemyData> _enemyList3 = new List<EnemyData>();
        EnemyData _enemy3_1 = new EnemyData();
        // The boss wave has a single enemy, and this is the only call that passes the extra true
        // argument.
        _enemy3_1.SetTutorialEnemyData(196, 3000, 100, new List<EnemyAction>() { new EnemyAction(EnemyActionTypes.Action1, 3) }, true);// 攻撃のみ
        _enemyList3.Add(_enemy3_1);
        BattleData battleData3 = new BattleData();
        battleData3.SetBattleData(3, _enemyList3);
        battleList.Add(battleData3);

        // ユニットデータ設定
        var unit1CharacterData = DataManager.Instance.GetUnitCharacterDataOfId(25);
        if (unit1CharacterData == null)
        {
            // プレイヤーデータ取得失敗時エラー
            BattleEndForError();
            yield break;
        }

        // Builds the unit from the minimum hp, attack and heal values of its UnitParam; the other
        // numeric arguments are fixed values.
        this.member1 = new UnitCoreData(unit1CharacterData.UnitId, unit1CharacterData.UnitParam.type_id, 1, unit1CharacterData.UnitParam.hp_min, unit1CharacterData.UnitParam.atk_min, unit1CharacterData.UnitParam.heal_min, 0, 0, 0, 1, unit1CharacterData);

        var unit2CharacterData = DataManager.Instance.GetUnitCharacterDataOfId(52);
        if (unit2CharacterData == null)
        {
            // プレイヤーデータ取得失敗時エラー
            BattleEndForError();
            yield break;
        }

        this.member2 = new UnitCoreData(unit2CharacterData.UnitId, unit2CharacterData.UnitParam.type_id, 1, unit2CharacterData.UnitParam.hp_min, unit2CharacterData.UnitParam.atk_min, unit2CharacterData.UnitParam.heal_min, 0, 0, 0, 1, unit2CharacterData);

        var unit3CharacterData = DataManager.Instance.GetUnitCharacterDataOfId(46);
        if (unit3CharacterData == null)
        {
            // プレイヤーデータ取得失敗時エラー
            BattleEndForError();
            yield break;
        }

        this.member3 = new UnitCoreData(unit3CharacterData.UnitId, unit3CharacterData.UnitParam.type_id, 1, unit3CharacterData.UnitParam.hp_min, unit3CharacterData.UnitParam.atk_min, unit3CharacterData.UnitParam.heal_min, 0, 0, 0, 1, unit3CharacterData);

        var helperCharacterData = DataManager.Instance.GetUnitCharacterDataOfId(131);
        if (helperCharacterData == null)
        {
            // プレイヤーデータ取得失敗時エラー
            BattleEndForError();
            yield break;
        }

        this.helperData = new UnitCoreData(helperCharacterData.UnitId, helperCharacterData.UnitParam.type_id, 1, helperCharacterData.UnitParam.hp_min, helperCharacterData.UnitParam.atk_min, helperCharacterData.UnitParam.heal_min, 0, 0, 0, 1, helperCharacterData);
        // バトル情報取得
        BattleData battleData = battleList[0];

        // リソース初期化作成
        Application.targetFrameRate = 60;
        // The name is cleared before loading and restored only when LoadCompleted is true. If the
        // load fails, the later BattleBGMPlay call receives an empty string instead of a name with
        // no registered clip.
        this.battleBGM = string.Empty;
        var bgmRequest = NLResourceManager.Instance.GetBGMAudioClip("bgm_battle1");
        // Each resource getter is an IEnumerator that is run to completion with StartCoroutine;
        // its Current value then holds the load response.
        yield return StartCoroutine(bgmRequest);
        var bgmResponse = bgmRequest.Current as ResourceLoadAudioClip;
        if (bgmResponse.LoadCompleted)
        {
            NLSoundManager.Instance.RegistBattleBgmAudioSource(bgmResponse.LoadAudioClip);
            this.battleBGM = "bgm_battle1";
        }
        this.battleBossBGM = string.Empty;
        var bgmBossRequest = NLResourceManager.Instance.GetBGMAudioClip("bgm_battleboss1");
        yield return StartCoroutine(bgmBossRequest);
        var bgmBossResponse = bgmBossRequest.Current as ResourceLoadAudioClip;
        if (bgmBossResponse.LoadCompleted)
        {
            NLSoundManager.Instance.RegistBattleBgmAudioSource(bgmBossResponse.LoadAudioClip);
            this.battleBossBGM = "bgm_battleboss1";
        }
        // Sound effects and then jingles are loaded one at a time, and a clip that fails to load
        // is skipped without stopping the tutorial. Jingles are registered through the same battle
        // SE registration as sound effects.
        foreach (string seName in this.preloadSeAudioNames)
        {
            var seRequest = NLResourceManager.Instance.GetSEAudioClip(seName);
            yield return StartCoroutine(seRequest);
            var response = seRequest.Current as ResourceLoadAudioClip;
            if (response.LoadCompleted)
            {
                NLSoundManager.Instance.RegistBattleSeAudioSource(response.LoadAudioClip);
            }
        }

        // ジングル事前読み込み
        foreach (string jingleName in this.preloadJingleAudioNames)
        {
            var jingleRequest = NLResourceManager.Instance.GetJingleAudioClip(jingleName);
            yield return StartCoroutine(jingleRequest);
            var response = jingleRequest.Current as ResourceLoadAudioClip;
            if (response.LoadCompleted)
            {
                NLSoundManager.Instance.RegistBattleSeAudioSource(response.LoadAudioClip);
            }
        }

        // ボイス読み込み
        List<string> preloadVoiceAudioNames = new List<string>();
        // Voice names are built from unit type ids. The lead unit's type gets start, win, lose and
        // attack lines, and every distinct type in the party, the lead's included, gets tap,
        // damage and skill lines. For example, types 2, 2, 3 and 2 give subVoiceTypes [2, 3] and
        // ten names: four lead lines for type 2, then three lines each for types 2 and 3.
        List<int> subVoiceTypes = new List<int>();
        int mainVoiceType = 0;
        if (this.member1 != null)
        {
            mainVoiceType = this.member1.UnitCharacter.TypeParam.type_id;
        }
        // The lead type is added first, so the Contains checks below cannot add it a second time.
        subVoiceTypes.Add(mainVoiceType);
        if (this.member2 != null)
        {
            if (!subVoiceTypes.Contains(this.member2.UnitCharacter.TypeParam.type_id))
            {
                subVoiceTypes.Add(this.member2.UnitCharacter.TypeParam.type_id);
            }
        }
        if (this.member3 != null)
        {
            if (!subVoiceTypes.Contains(this.member3.UnitCharacter.TypeParam.type_id))
            {
                subVoiceTypes.Add(this.member3.UnitCharacter.TypeParam.type_id);
            }
        }
        if (this.helperData != null)
        {
            if (!subVoiceTypes.Contains(this.helperData.UnitCharacter.TypeParam.type_id))
            {
                subVoiceTypes.Add(this.helperData.UnitCharacter.TypeParam.type_id);
            }
        }

        preloadVoiceAudioNames.Add("type" + mainVoiceType + "_start");
        preloadVoiceAudioNames.Add("type" + mainVoiceType + "_win");
        preloadVoiceAudioNames.Add("type" + mainVoiceType + "_lose");
        preloadVoiceAudioNames.Add("type" + mainVoiceType + "_attack");

        foreach (var typeCode in subVoiceTypes)
        {
            preloadVoiceAudioNames.Add("type" + typeCode + "_tap");
            preloadVoiceAudioNames.Add("type" + typeCode + "_damage");
            preloadVoiceAudioNames.Add("type" + typeCode + "_skill");
        }

        foreach (string voiceName in preloadVoiceAudioNames)
        {
            var voiceRequest = NLResourceManager.Instance.GetVoiceAudioClip(voiceName);
            yield return StartCoroutine(voiceRequest);
            var response = voiceRequest.Current as ResourceLoadAudioClip;
            if (response.LoadCompleted)
            {
                NLSoundManager.Instance.RegistVoiceAudioSource(response.LoadAudioClip);
            }
        }

        // デッキ画像取得
        var deckImageLoad = DataManager.Instance.LoadBattleDeckImage(this.member1, this.member2, this.member3, this.helperData);
        yield return StartCoroutine(deckImageLoad);

        // バトル背景画像取得
        Texture bgTexture = BattleBridgeManager.Instance.EmptyBattleTexture;
        var textureRequest = NLResourceManager.Instance.GetBattleBackgroundTexture("stage_bg1");
        yield return StartCoroutine(textureRequest);
        var bgTextureResponse = textureRequest.Current as ResourceLoadTexture;
        if (bgTextureResponse != null && bgTextureResponse.LoadCompleted)
        {
            bgTexture = bgTextureResponse.LoadTexture;
        }
        this.BackGroundMaterial.mainTexture = bgTexture;

        Sprite bgSprite = BattleBridgeManager.Instance.EmptyBattleSprite;
        var spriteRequest = NLResourceManager.Instance.GetBattleBackgroundSprite("top_bg1");
        yield return StartCoroutine(spriteRequest);
        var topBgResponse = spriteRequest.Current as ResourceLoadResponse;
        if (topBgResponse != null && topBgResponse.LoadCompleted)
        {
            bgSprite = topBgResponse.LoadImage;
        }
        this.battleBackgroundImage.sprite = bgSprite;

        // コインスラマー出現確率データ作成
        var dropRateList = new List<CoinSlammerDropRate>();

        // The four normal attribute types get equal weights of 0.25, which sum to 1.0. The list is
        // handed to TutorialSetup only after Initialize has finished.
        dropRateList.Add(new CoinSlammerDropRate(CoinSlammerTypes.AttributeNormalGenbu, 0.25f));
        dropRateList.Add(new CoinSlammerDropRate(CoinSlammerTypes.AttributeNormalByakko, 0.25f));
        dropRateList.Add(new CoinSlammerDropRate(CoinSlammerTypes.AttributeNormalSeiryu, 0.25f));
        dropRateList.Add(new CoinSlammerDropRate(CoinSlammerTypes.AttributeNormalSuzaku, 0.25f));
        yield return StartCoroutine(CoinSlammerManager.Instance.Initialize());
        yield return StartCoroutine(CoinSlammerManager.Instance.TutorialSetup(dropRateList));
        Application.targetFrameRate = 30;

        // 敵を生成
        yield return StartCoroutine(EnemyManager.Instance.SetupEnemies(battleData));
        if (!EnemyManager.Instance.IsActive)
        {
            // 敵生成失敗時エラー
            BattleEndForError();
            yield break;
        }

        // フィーバーポイント設定
        this.maxFeverPoint = 500;
        this.currentFeverPoint = 0;

        // プレイヤー管理初期化
        yield return StartCoroutine(PlayerManager.Instance.SetupPlayers(this.member1, this.member2, this.member3, this.helperData, this.currentFeverPoint, this.maxFeverPoint));
        if (!PlayerManager.Instance.IsActive)
        {
            // プレイヤー生成失敗時エラー
            BattleEndForError();
            yield break;
        }

        // Player number 4 gets two skill uses here; the skill swipe step later calls SkillFire(4)
        // for the same player.
        var skillPlayer = PlayerManager.Instance.GetPlayerOfNo(4);
        skillPlayer.SetSkillCount(2);

        // ステージ情報の通知
        PlayerManager.Instance.SetStageCount(this.currentStage + 1, this.totalStage);

        // 暗転解除
        BattleBridgeManager.Instance.FillLightDown(false);

        List<ScenarioSceneData> startScenarioScene = GetTutorialStartScenario();
        // The opening scenario is set up while the loading screen still covers it, and the screen
        // is hidden only once setup finishes. The scenario is then played and closed before the
        // battle music starts.
        yield return StartCoroutine(scenarioController.SetupScenario(startScenarioScene, false));

        BattleBridgeManager.Instance.HideInitializeLoading();

        yield return StartCoroutine(scenarioController.StartScenarioEvent(startScenarioScene));
        yield return StartCoroutine(scenarioController.EndScenarioEvent(true));

        // BGM再生
        NLSoundManager.Instance.BattleBGMPlay(this.battleBGM);
        BattleBridgeManager.Instance.ShowStartLogo();
        yield return new WaitForSeconds(3.0f);
        BattleBridgeManager.Instance.HideStartLogo();
        PlayerManager.Instance.VoiceStart();
        yield return new WaitForSeconds(0.5f);
        // Enemies appear only after the start logo and the start voice.
        yield return StartCoroutine(EnemyManager.Instance.AppearStage());
        yield return new WaitForSeconds(1.0f);

        // チュートリアルバトル開始
        isActive = true;

        // プレイヤーターン開始処理
        BattleBridgeManager.Instance.ShowTurnLogo();
        yield return new WaitForSeconds(1.0f);
        BattleBridgeManager.Instance.HideTurnLogo();
        this.playerTurn = true;
        yield return StartCoroutine(PlayerManager.Instance.ReadyAttack());
        // Each scripted shot follows the same pattern: get the current attacker, aim it at a fixed
        // stage point with ReadyAttack, call Fire, then call FinishAttack with its player number.
        // The attacker is fetched again before the next shot.
        var player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(21f, 3f, 21f));
        // Messages are chosen by index in messageController. ShowMessage returns only after its
        // delay and a tap on the skip object, so the script moves at the player's pace.
        yield return StartCoroutine(this.ShowMessage(0, 2.0f));

        yield return StartCoroutine(this.ShowMessage(1, 4.25f));
        yield return StartCoroutine(this.ShowMessage(2, 3.25f));
        this.messageController.HideMessage();
        // The tap hint sits over the same x and z the attacker aims at, with y lowered from 3 to 0
        // to mark the stage surface, and WorldToScreenPoint converts that point to screen space.
        this.firstTapObject.transform.position = BattleBridgeManager.Instance.WorldToScreenPoint(new Vector3(21f, 0f, 21f), 8f);
        this.firstTapObject.SetActive(true);
        // Polls once per frame until FirstTapped sets the flag. Nothing else sets it, so this gate
        // depends on the button being wired to that handler.
        while (!this.isFirstTapped)
        {
            yield return new WaitForEndOfFrame();
        }

        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);
        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(20.75f, 3f, 25.5f));

        yield return new WaitForSeconds(1.8f);

        // コインプレゼント
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalGenbu, new Vector3(-7.2f, 20, 4.6f)));

        // マスコットジャンプ終了まで待機
        while (CoinSlammerManager.Instance.IsProcessing)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return StartCoroutine(this.ShowMessage(3, 2.85f));
        yield return StartCoroutine(this.ShowMessage(4, 3.8f));

        this.messageController.HideMessage();
        this.secondTapObject.transform.position = BattleBridgeManager.Instance.WorldToScreenPoint(new Vector3(20.75f, 0f, 25.5f), 8f);
        this.secondTapObject.SetActive(true);
        while (!this.isSecondTapped)
        {
            yield return new WaitForEndOfFrame();
        }

        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);

        // This shot has no follow-up FinishAttack on a new attacker; the script waits two seconds
        // and then rains bonus coins onto the board.
        yield return new WaitForSeconds(2.0f);

        // ボーナスコインプレゼント
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalByakko, new Vector3(5f, 20, 4.9f)));
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalSuzaku, new Vector3(2.38f, 20, 2.7f)));
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalSeiryu, new Vector3(-2.4f, 20, -3f)));
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalByakko, new Vector3(-1.28f, 20, 6.7f)));
        // After four single bonus coins of mixed types, a chain bonus of four in the current
        // attacker's attribute is added.
        yield return StartCoroutine(CoinSlammerManager.Instance.AddChainBonusSlammer(player.PlayerAttribute, 4, new Vector3(5f, 20, -3f)));

        yield return new WaitForSeconds(1.0f);

        // 弱点図鑑
        yield return StartCoroutine(ShowMessage(5, 3.35f));

        this.messageController.HideMessage();
        // These two shots fire without a tap gate, so the player only watches them.
        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(16f, 3f, 15f));
        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);

        yield return new WaitForSeconds(0.5f);

        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(25f, 3f, 15f));
        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);
        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalSuzaku, new Vector3(1.2f, 20, 5.6f)));
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalSuzaku, new Vector3(-5.7f, 20, 4f)));
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalSeiryu, new Vector3(-7.6f, 20, 1.8f)));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalByakko, new Vector3(4.8f, 20, -1.9f)));
        yield return StartCoroutine(CoinSlammerManager.Instance.AddBonusSlammer(CoinSlammerTypes.AttributeNormalGenbu, new Vector3(7.3f, 20, -2.5f)));

        // マスコットジャンプ終了まで待機
        while (CoinSlammerManager.Instance.IsProcessing)
        {
            yield return new WaitForEndOfFrame();
        }

        // 敵へ攻撃
        yield return StartCoroutine(this.ShowMessage(6, 1.0f));

        this.messageController.HideMessage();
        // playerTurn is cleared before the damage sequence, so a FinishPlayerAttack call during it
        // finds the turn already over.
        this.playerTurn = false;
        yield return StartCoroutine(this.StartPlayerAttackDamage());

        // 死亡していない場合は敵を消しておく
        if (!EnemyManager.Instance.IsDead)
        {
            EnemyManager.Instance.DeleteEnemy();
        }

        // currentStage is raised before the next wave is read, so it matches the battleList index
        // in use.
        this.currentStage++;
        battleData = battleList[1];

        // 敵を生成
        yield return StartCoroutine(EnemyManager.Instance.SetupEnemies(battleData));
        if (!EnemyManager.Instance.IsActive)
        {
            // 敵生成失敗時エラー
            BattleEndForError();
            yield break;
        }

        // ステージ数の演出
        BattleBridgeManager.Instance.ShowNextStageLogo(this.currentStage + 1, this.totalStage);
        yield return new WaitForSeconds(2.0f);
        BattleBridgeManager.Instance.HideNextStageLogo();

        yield return StartCoroutine(EnemyManager.Instance.AppearStage());
        yield return new WaitForSeconds(1.0f);
        // ステージ情報の通知
        PlayerManager.Instance.SetStageCount(this.currentStage + 1, this.totalStage);
        // ターン終了処理
        PlayerManager.Instance.TurnElapsed(false);
        CoinSlammerManager.Instance.TurnElapsed();
        this.AddTurn();
        // 演出表示
        BattleBridgeManager.Instance.ShowTurnLogo();
        yield return new WaitForSeconds(1.0f);
        BattleBridgeManager.Instance.HideTurnLogo();
        this.playerTurn = true;

        yield return StartCoroutine(PlayerManager.Instance.ReadyAttack());
        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(13f, 3f, 13.5f));

        // Four attackers fire in a row along z 13.5, at x 13, 17.75, 22.25 and 27, half a second
        // apart and with no tap gate.
        yield return StartCoroutine(this.ShowMessage(7, 4.6f));

        this.messageController.HideMessage();
        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);
        yield return new WaitForSeconds(0.5f);

        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(17.75f, 3f, 13.5f));
        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);
        yield return new WaitForSeconds(0.5f);

        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(22.25f, 3f, 13.5f));
        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);
        yield return new WaitForSeconds(0.5f);

        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(27f, 3f, 13.5f));
        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);

        yield return new WaitForSeconds(2.0f);

        // 敵攻撃
        yield return StartCoroutine(EnemyManager.Instance.ActionTurnElapsed());

        // かす消す
        CoinSlammerManager.Instance.CleanCoinSlammer();
        yield return new WaitForSeconds(0.5f);

        // プレイヤーコマンド状態のリセット
        PlayerManager.Instance.ResetCondition();
        // ターン終了処理
        EnemyManager.Instance.TurnElapsed();
        PlayerManager.Instance.TurnElapsed(false);
        CoinSlammerManager.Instance.TurnElapsed();
        this.AddTurn();
        // 演出表示
        BattleBridgeManager.Instance.ShowTurnLogo();
        yield return new WaitForSeconds(1.0f);
        BattleBridgeManager.Instance.HideTurnLogo();
        this.playerTurn = true;

        yield return StartCoroutine(PlayerManager.Instance.ReadyAttack());
        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(20.7f, 3f, 18.9f));

        yield return StartCoroutine(this.ShowMessage(8, 3.5f));

        this.messageController.HideMessage();

        // 回復コインプレゼント
        yield return StartCoroutine(CoinSlammerManager.Instance.SupplySlammer(CoinSlammerTypes.Heal, new Vector3(0, 20, 0)));

        yield return new WaitForSeconds(0.5f);
        this.thirdTapObject.transform.position = BattleBridgeManager.Instance.WorldToScreenPoint(new Vector3(20.7f, 0f, 18.9f), 8f);
        this.thirdTapObject.SetActive(true);
        while (!this.isThirdTapped)
        {
            yield return new WaitForEndOfFrame();
        }
        player.Fire();
        PlayerManager.Instance.FinishAttack(player.PlayerNo);

        yield return new WaitForSeconds(2.5f);

        // 口寄せポイント
        player = PlayerManager.Instance.GetAttacker();
        // The next attacker is aimed but never fired with Fire. The shot that follows is the skill
        // that the swipe releases.
        player.ReadyAttack(new Vector3(17.75f, 3f, 14.0f));
        yield return StartCoroutine(this.ShowMessage(9, 3.95f));
        yield return StartCoroutine(this.ShowMessage(10, 3.45f));
        yield return StartCoroutine(this.ShowMessage(11, 3.2f));
        yield return StartCoroutine(this.ShowMessage(12, 2.85f));
        this.messageController.HideMessage();
        // The swipe hint is placed at swipeTransform. isSkillSwipe is set only by OnfingerSwipe,
        // and only when the swipe starts on a UI element tagged TutorialSwipe.
        this.swipeObject.transform.position = this.swipeTransform.position;
        this.swipeObject.SetActive(true);
        while (!this.isSkillSwipe)
        {
            yield return new WaitForEndOfFrame();
        }
        var skillFire = PlayerManager.Instance.SkillFire(4);
        // Fires the skill of player 4, which was given its skill uses during setup.
        yield return StartCoroutine(skillFire);

        // 敵のダメージ状態になっている場合は待機
        if (EnemyManager.Instance.FinishDamage())
        {
            yield return new WaitForSeconds(0.75f);
        }

        // 敵死亡処理
        yield return StartCoroutine(EnemyManager.Instance.DeadEnemy());
        // 死亡していない場合は敵を消しておく
        if (!EnemyManager.Instance.IsDead)
        {
            EnemyManager.Instance.DeleteEnemy();
        }
        // FinishAttackAll closes the attacks of all players before the next message and the board
        // cleanup.
        PlayerManager.Instance.FinishAttackAll();

        yield return StartCoroutine(this.ShowMessage(13, 1.25f));
        this.messageController.HideMessage();

        // かす消す
        CoinSlammerManager.Instance.CleanCoinSlammer();
        yield return new WaitForSeconds(0.3f);

        // 暗転
        BattleBridgeManager.Instance.FillLightDown(true);

        // ステージ更新
        this.currentStage++;
        battleData = battleList[2];

        // 敵を生成
        yield return StartCoroutine(EnemyManager.Instance.SetupEnemies(battleData));
        if (!EnemyManager.Instance.IsActive)
        {
            // 敵生成失敗時エラー
            BattleEndForError();
            yield break;
        }

        // BGM停止
        NLSoundManager.Instance.BattleBGMStop(this.battleBGM);
        // 演出表示
        BattleBridgeManager.Instance.ShowWarning();
        NLSoundManager.Instance.PlayBattleSE("se_warning", true);

        yield return new WaitForSeconds(3.2f);

        NLSoundManager.Instance.StopBattleSE("se_warning");
        BattleBridgeManager.Instance.HideWarning();
        yield return StartCoroutine(EnemyManager.Instance.AppearStage());
        NLSoundManager.Instance.BattleBGMPlay(this.battleBossBGM);
        // ステージ情報の通知
        PlayerManager.Instance.SetStageCount(this.currentStage + 1, this.totalStage);

        // ターン終了処理
        PlayerManager.Instance.TurnElapsed(false);
        CoinSlammerManager.Instance.TurnElapsed();
        this.AddTurn();
        // 演出表示
        BattleBridgeManager.Instance.ShowTurnLogo();
        yield return new WaitForSeconds(1.0f);
        BattleBridgeManager.Instance.HideTurnLogo();
        this.playerTurn = true;

        yield return StartCoroutine(PlayerManager.Instance.ReadyAttack());
        player = PlayerManager.Instance.GetAttacker();
        // 発射地点リセット
        player.ReadyAttack(new Vector3(21f, 3f, 21f));

        // Messages 17 to 20 are shown here and 14 to 16 later; the indexes only select messages
        // and need not run in order.
        yield return StartCoroutine(this.ShowMessage(17, 5.0f));
        yield return StartCoroutine(this.ShowMessage(18, 5.8f));

        this.messageController.HideMessage();
        // HelpLoadImage either opens the help window with isHelpSkip false or, if the image fails
        // to load, keeps the window closed and sets isHelpSkip true. In the second case the loop
        // below passes at once.
        yield return StartCoroutine(HelpLoadImage("helpbattleslot3"));
        while (!this.isHelpSkip)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return StartCoroutine(this.ShowMessage(19, 1.5f));
        this.messageController.HideMessage();

        // Two lamps are lit at the particle manager's bottom position before the slot lever hint
        // is shown.
        Vector3 lampPos = NLParticleManager.Instance.BottomPosition.transform.position;
        PlayerManager.Instance.LightOnLamp(lampPos);
        PlayerManager.Instance.LightOnLamp(lampPos);

        yield return new WaitForSeconds(1.0f);

        this.fourthTapObject.transform.position = this.slotTransform.position;
        this.fourthTapObject.SetActive(true);
        while (!this.isFourthTapped)
        {
            yield return new WaitForEndOfFrame();
        }

        // SlotButtonTapped sets isSlot through StartSlot, and the loop below waits until EndSlot
        // clears it.
        this.SlotButtonTapped();

        // スロット演出終了まで待機
        while (this.IsSlot)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(this.ShowMessage(20, 2.25f));

        this.messageController.HideMessage();

        yield return StartCoroutine(this.ShowMessage(14, 4.3f));
        yield return StartCoroutine(this.ShowMessage(15, 3.5f));

        this.messageController.HideMessage();
        // Adding the full maximum ensures the gauge reaches 500 whatever it already held. For
        // example, 150 from three turns becomes 650, which IsFeverPointMax reads as full.
        this.AddFeverPoint(this.maxFeverPoint);

        yield return new WaitForSeconds(1.5f);

        this.fifthTapObject.transform.position = this.feverTransform.position;
        this.fifthTapObject.SetActive(true);
        while (!this.isFifthTapped)
        {
            yield return new WaitForEndOfFrame();
        }
        // FeverTimeButtonTapped sets isStartFever and starts the coin fever, and the loop waits
        // until FinishFever clears the flag. While isFeverTime is on, Update turns screen taps
        // into fever attacks.
        this.FeverTimeButtonTapped();

        while (this.isStartFever)
        {
            yield return new WaitForEndOfFrame();
        }

        this.playerTurn = false;
        // The fever's damage goes through the same sequence used at the end of the first wave.
        yield return StartCoroutine(this.StartPlayerAttackDamage());

        // 死亡していない場合
        if (!EnemyManager.Instance.IsDead)
        {
            // If the boss survives the fever, a fixed 99999 weak bonus hit is applied to every
            // enemy, and the death sequence follows.
            yield return StartCoroutine(this.ShowMessage(16, 1.75f));

            this.messageController.HideMessage();

            yield return new WaitForSeconds(0.5f);

            var targets = EnemyManager.Instance.GetAllEnemies();
            // ダメージ計算処理を行う
            AttackDamageInfo damageInfo = new AttackDamageInfo(99999, 0, DamageAttributeTypes.Weak, false);
            damageInfo.IsBonusAttack = true;// 特別ダメージを行っているため
            foreach (EnemyComponent target in targets)
            {
                // GetAllEnemies can return null entries for enemies already beaten; those are
                // skipped.
                if (target == null)
                {
                    // 既に撃破済み
                    continue;
                }

                // 攻撃位置算出
                Vector3 damagePosition = target.CenterPosition;

                // The damage number is placed at a random offset from the enemy center: ±0.4 in x
                // for a boss and ±0.2 for other enemies, and ±0.3 in y for both. The z value comes
                // from the front particle canvas.
                if (target.IsBoss)
                {
                    // キャラクターの大きさに合わせてランダム位置にダメージを出現させる
                    damagePosition = new Vector3(target.CenterPosition.x + UnityEngine.Random.Range(-0.4f, 0.4f), target.CenterPosition.y + UnityEngine.Random.Range(-0.3f, 0.3f), BattleBridgeManager.Instance.Canvas_FrontParticle.position.z);
                }
                else
                {
                    // 通常の敵用処理
                    damagePosition = new Vector3(target.CenterPosition.x + UnityEngine.Random.Range(-0.2f, 0.2f), target.CenterPosition.y + UnityEngine.Random.Range(-0.3f, 0.3f), BattleBridgeManager.Instance.Canvas_FrontParticle.position.z);
                }


                // 攻撃ダメージ表示
                NLParticleManager.Instance.GenerateDamageBmpText(damageInfo, damagePosition);
                // damageInfo was created as Weak with IsBonusAttack true, so each target here gets
                // the position raised by 0.5, the weak logo and the bonus damage sound.
                if (damageInfo.IsBonusAttack)
                {
                    // 特殊攻撃の場合は、centerPositionから少し調整
                    damagePosition.y += 0.5f;
                    if (damageInfo.DamageAttributeType == DamageAttributeTypes.Weak)
                    {
                        NLParticleManager.Instance.GenerateWeakDamageLogoEffect(damagePosition);
                    }
                    else if (damageInfo.DamageAttributeType == DamageAttributeTypes.Strong)
                    {
                        NLParticleManager.Instance.GenerateStrongDamageLogoEffect(damagePosition);
                    }
                    NLSoundManager.Instance.PlayBattleSE("btl_se_bonusdmg", false);
                }
                else
                {
                    NLSoundManager.Instance.PlayBattleSE("se_direct", false);
                }
                target.SkillDamage(damageInfo, 1);
            }

            yield return new WaitForSeconds(0.5f);

            // 敵のダメージ状態になっている場合は待機
            if (EnemyManager.Instance.FinishDamage())
            {
                yield return new WaitForSeconds(0.75f);
            }

            // 敵死亡処理
            yield return StartCoroutine(EnemyManager.Instance.DeadEnemy());
        }

        // isActive is cleared before the win effects, so IsActive reads false for the rest of the
        // sequence.
        this.isActive = false;

        yield return new WaitForSeconds(1.0f);

        // BGM停止
        NLSoundManager.Instance.BattleBGMStop();

        // 勝利演出
        NLSoundManager.Instance.PlayBattleSE("battle_win", false);
        yield return new WaitForSeconds(1.0f);
        PlayerManager.Instance.WinningMove();
        // Ten fireworks go off at fixed stage points 0.3 seconds apart, and the win logo appears
        // after the second one.
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(15f, 5f, 25f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(25f, 5f, 15f));
        yield return new WaitForSeconds(0.3f);
        BattleBridgeManager.Instance.ShowWinLogo();
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(15f, 5f, 15f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(25f, 5f, 25f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(20f, 5f, 20f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(15f, 5f, 25f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(25f, 5f, 15f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(16f, 5f, 23.5f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(24f, 5f, 23.5f));
        yield return new WaitForSeconds(0.3f);
        NLParticleManager.Instance.GenerateRandomFireWork(new Vector3(20f, 5f, 16.5f));
        PlayerManager.Instance.VoiceWin();
        yield return new WaitForSeconds(2.5f);
        // Players are hidden and the win logo removed before the closing scenario is set up with
        // the true flag and played.
        PlayerManager.Instance.HidePlayer();

        BattleBridgeManager.Instance.HideWinLogo();

        List<ScenarioSceneData> endScenarioScene = GetTutorialEndScenario();
        yield return StartCoroutine(scenarioController.SetupScenario(endScenarioScene, true));
        yield return StartCoroutine(scenarioController.StartScenarioEvent(endScenarioScene));
        // バトル終了
        yield return StartCoroutine(TutorialEnd());

        this.endDialogWindow.SetActive(true);
    }

    private IEnumerator ShowMessage(int messageNo, float waitTime)
    {
        // Shows one message, waits the given time, then shows the skip object and arms isSkip.
        // isMessageSkip is reset after the wait, so only a MessageSkipTapped call made after
        // arming ends the loop. For example, ShowMessage(2, 3.25f) holds the message for 3.25
        // seconds before the skip object appears, then waits for the tap.
        this.messageController.ShowMessage(messageNo);
        yield return new WaitForSeconds(waitTime);
        this.isMessageSkip = false;
        this.skipObject.SetActive(true);
        this.isSkip = true;
        while (!this.isMessageSkip)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// ドロップデータのユニット化
    /// </summary>
    public override IEnumerator DropUnit(int dropUnitId, Vector3 dropPosition)
    {
        // The tutorial drops no units, so the coroutine ends at once.
        yield break;
    }

    /// <summary>
    /// プレイヤー死亡
    /// </summary>
    public override void PlayerDead()
    {
    }

    /// <summary>
    /// 敵窒息
    /// </summary>
    public override void EnemyAsphyxia()
    {
    }

    /// <summary>
    /// 敵死亡
    /// </summary>
    public override void EnemyDead()
    {
        // Only the flag is recorded here; the script itself checks EnemyManager.IsDead instead.
        this.isEnemyDead = true;
    }

    /// <summary>
    /// ターンカウント加算
    /// </summary>
    private void AddTurn()
    {
        // Each turn adds a fixed 50 fever points and pushes the new point total and turn count to
        // PlayerManager. With turnCount starting at 1, the three calls in TutorialStart take it to
        // 4 and add 150 points.
        this.turnCount++;
        this.currentFeverPoint += 50;
        PlayerManager.Instance.SetFeverGaugePoint(this.currentFeverPoint);
        PlayerManager.Instance.SetTurnCount(this.turnCount);
    }

    /// <summary>
    /// プレイヤーの攻撃が終了したか
    /// </summary>
    public override void FinishPlayerAttack()
    {
        // Returns early when the turn is already over, so repeated calls, such as the one from
        // FinishFever, have no further effect.
        if (!this.playerTurn)
        {
            return;
        }

        this.playerTurn = false;
    }

    /// <summary>
    /// スマッシュアタックのダメージ演出
    /// </summary>
    private IEnumerator StartPlayerAttackDamage()
    {
        // コインスラマーの処理中待機
        while (CoinSlammerManager.Instance.IsProcessing)
        {
            // Waits for the coin board to settle, cleans it, then waits for the players to finish
            // before the screen is darkened. The all-unit attack and the death sequence then run
            // in order.
            yield return new WaitForEndOfFrame();
        }

        // コインスラマーのリセット(敵を倒したらかす消す)
        CoinSlammerManager.Instance.CleanCoinSlammer();
        yield return new WaitForSeconds(0.3f);

        // プレイヤー処理中待機
        while (PlayerManager.Instance.IsProcessing)
        {
            yield return new WaitForEndOfFrame();
        }

        // 暗転
        BattleBridgeManager.Instance.FillLightDown(true);
        // 全員による通常攻撃演出
        yield return StartCoroutine(PlayerManager.Instance.RapidFire());

        // ダメージ後敵の死亡処理
        yield return StartCoroutine(EnemyManager.Instance.DeadEnemy());
    }

    /// <summary>
    /// チュートリアル異常終了処理
    /// </summary>
    private void BattleEndForError()
    {
        BattleBridgeManager.Instance.HideAllLogo();
        // Hides the logos and starts the change to the Title scene. It does not stop the caller,
        // which is why each call site in TutorialStart follows it with yield break.
        StartCoroutine(GameManager.Instance.ChangeScene("Title"));
    }

    /// <summary>
    /// チュートリアル終了処理
    /// </summary>
    private IEnumerator TutorialEnd()
    {
        NLSoundManager.Instance.ClearBattleSE();
        // Battle sounds are cleared first. Without a stored player id, a modal asks the player to
        // log in again and the Title scene loads; the server request is made only when an id
        // exists.
        if (!DataManager.Instance.PlayerId.HasValue)
        {
            // プレイヤーデータ取得失敗時エラー
            using (NLModalWindow window = UIModalManager.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
            }
            StartCoroutine(GameManager.Instance.ChangeScene("Title"));
            yield break;
        }

        // The tutorial-end request is sent with the player id and the fixed arguments shown. The
        // loading overlay is stopped as soon as the request finishes, whether it succeeded or
        // failed.
        var tutorialRequest = HTTPConnection.Instance.RetryRequestTutorialEnd(DataManager.Instance.PlayerId.Value, 1, 62.0f);

        UIModalManager.Instance.StartLoadingAlpha(0.2f);
        yield return StartCoroutine(tutorialRequest);
        UIModalManager.Instance.StopLoading();
        var tutorialEndResponse = tutorialRequest.Current as NLResponse<TutorialEndResponse>;
        // On an API error the error window is shown. Only a fatal error leads back to Title;
        // otherwise the method returns without setting the tutorial status.
        if (tutorialEndResponse.IsError)
        {
            // チュートリアル終了通信エラー
            using (NLModalWindow window = UIModalManager.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(tutorialEndResponse.ErrorCode, tutorialEndResponse.ResponseErrorCode, "turorial"));
            }
            if (tutorialEndResponse.IsFatalError)
            {
                StartCoroutine(GameManager.Instance.ChangeScene("Title"));
            }
            yield break;
        }

        UIModalManager.Instance.StartLoadingAlpha(0.2f);
        // On success the local tutorial status is set to 1, and the home deck images are loaded
        // under a second loading overlay.
        DataManager.Instance.SetTutorialStatus(1);

        // ホーム画面用デッキ画像取得待機
        var deckImageLoad = DataManager.Instance.LoadSelectedDeckImage();
        yield return StartCoroutine(deckImageLoad);
        UIModalManager.Instance.StopLoading();
    }

    /// <summary>
    /// メッセージのスキップタップ時処理
    /// </summary>
    public void MessageSkipTapped()
    {
        // Hides the skip object on every tap but counts the tap only while isSkip is armed, and
        // then disarms it. A second tap before the next ShowMessage therefore has no effect.
        this.skipObject.SetActive(false);
        if (this.isSkip)
        {
            this.isMessageSkip = true;
        }
        this.isSkip = false;
    }

    /// <summary>
    /// 1回目のタップ時処理
    /// </summary>
    public void FirstTapped()
    {
        this.firstTapObject.SetActive(false);
        // Each tap handler hides its own hint and sets the flag that its wait loop in
        // TutorialStart polls.
        this.isFirstTapped = true;
    }

    /// <summary>
    /// 2回目のタップ時処理
    /// </summary>
    public void SecondTapped()
    {
        this.secondTapObject.SetActive(false);
        this.isSecondTapped = true;
    }

    /// <summary>
    /// 3回目のタップ時処理
    /// </summary>
    public void ThirdTapped()
    {
        this.thirdTapObject.SetActive(false);
        this.isThirdTapped = true;
    }

    /// <summary>
    /// 4回目のタップ時処理
    /// </summary>
    public void FourthTapped()
    {
        this.fourthTapObject.SetActive(false);
        this.isFourthTapped = true;
    }

    /// <summary>
    /// 5回目のタップ時処理
    /// </summary>
    public void FifthTapped()
    {
        this.fifthTapObject.SetActive(false);
        this.isFifthTapped = true;
    }

    /// <summary>
    /// ヘルプ閉じるボタン時処理
    /// </summary>
    public void HelpCloseButtonTapped()
    {
        this.helpWindow.SetActive(false);
        // Closing the help window releases the wait that follows HelpLoadImage in TutorialStart.
        this.isHelpSkip = true;
    }

    /// <summary>
    /// ゲームスタートボタン時処理
    /// </summary>
    public void GameStartButtonTapped()
    {
        this.endDialogWindow.SetActive(false);
        // Closes the end dialog opened at the end of TutorialStart and loads the Main scene.
        StartCoroutine(GameManager.Instance.ChangeScene("Main"));
    }

    #region スキルのスワイプ
    protected virtual void OnEnable()
    {
        // The swipe handler is attached while the object is enabled and detached when it is
        // disabled, so the static LeanTouch event stops calling this manager once it is disabled.
        LeanTouch.OnFingerSwipe += OnfingerSwipe;
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerSwipe -= OnfingerSwipe;
    }

    /// <summary>
    /// スキルのスワイプ時処理
    /// </summary>
    /// <param name="finger"></param>
    private void OnfingerSwipe(LeanFinger finger)
    {
        // Only the start point of the swipe is tested, so the swipe must begin on the tagged icon;
        // where it ends does not matter.
        var rayIcon = GetRaycastIcon(finger.StartScreenPosition);
        if (rayIcon)
        {
            this.swipeObject.SetActive(false);
            this.isSkillSwipe = true;
        }
    }

    private GameObject GetRaycastIcon(Vector2 pos)
    {
        // Raycasts all UI under the point through the current EventSystem and returns the first
        // hit tagged TutorialSwipe. When no hit has the tag, Find returns a default RaycastResult
        // whose gameObject is null, and the caller's check treats that as no hit.
        PointerEventData cursor = new PointerEventData(EventSystem.current);

        cursor.position = pos;
        List<RaycastResult> objectsHit = new List<RaycastResult>();

        EventSystem.current.RaycastAll(cursor, objectsHit);

        return objectsHit.Find(x =>
        {
            return x.gameObject.CompareTag("TutorialSwipe") == true;
        }).gameObject;
    }
    #endregion

    /// <summary>
    /// フィーバーポイント加算
    /// </summary>
    public override void AddFeverPoint(int point)
    {
        // Adds without clamping and pushes the total to the gauge, so values above maxFeverPoint
        // are kept.
        this.currentFeverPoint += point;
        PlayerManager.Instance.SetFeverGaugePoint(this.currentFeverPoint);
    }

    /// <summary>
    /// フィーバーポイントの最大値に対する比率を元に加算
    /// </summary>
    public override void AddFeverPointRatio(float ratio)
    {
        // The ratio is applied to maxFeverPoint and the result is truncated toward zero. With a
        // maximum of 500, a ratio of 0.25 adds 125, while 0.003 gives 1.5 and adds 1.
        this.currentFeverPoint += (int)(this.maxFeverPoint * ratio);
        PlayerManager.Instance.SetFeverGaugePoint(this.currentFeverPoint);
    }

    /// <summary>
    /// フィーバータイム開始
    /// </summary>
    public override void StartFeverTime()
    {
        this.isFeverTime = true;
    }

    /// <summary>
    /// フィーバータイム終了
    /// </summary>
    public override void FinishFeverTime()
    {
        // Ends fever time only: resets the points and the gauge but leaves isStartFever and the
        // player turn unchanged.
        this.currentFeverPoint = 0;
        PlayerManager.Instance.ResetFeverGaugePoint();
        this.isFeverTime = false;
    }

    /// <summary>
    /// フィーバー終了
    /// </summary>
    public override void FinishFever()
    {
        // Fully ends the fever. It resets the points and the gauge, ends the player turn through
        // FinishPlayerAttack, and clears isStartFever, which releases the wait after
        // FeverTimeButtonTapped in TutorialStart.
        this.currentFeverPoint = 0;
        PlayerManager.Instance.ResetFeverGaugePoint();
        this.FinishPlayerAttack();

        this.isStartFever = false;
        this.isFeverTime = false;
    }

    /// <summary>
    /// フィーバータイム開始ボタンタップ時処理
    /// </summary>
    public void FeverTimeButtonTapped()
    {
        NLSoundManager.Instance.PlayBattleSE("btl_se_feverstart", false);
        // isStartFever is set before the coin fever coroutine starts, so the wait loop in
        // TutorialStart already sees it set on its first check.
        this.isStartFever = true;
        StartCoroutine(CoinSlammerManager.Instance.StartFever());
    }

    /// <summary>
    /// スロット開始
    /// </summary>
    public override void StartSlot()
    {
        // isSlot is the flag that TutorialStart polls after the slot lever tap.
        this.isSlot = true;
    }

    /// <summary>
    /// スロット終了
    /// </summary>
    public override void EndSlot()
    {
        this.isSlot = false;
    }

    /// <summary>
    /// 賭け金を加算
    /// </summary>
    /// <param name="betCount"></param>
    public override void AddSlotBetCount(int betCount)
    {
        // Adds the bet and clamps it at maxSlotBetCount, which is 5. With 3 held, adding 4 gives
        // 7, which is stored as 5 and marks the maximum; below 5 the new count is shown and the
        // maximum flag is cleared.
        this.slotBetCount += betCount;
        if (this.slotBetCount >= this.maxSlotBetCount)
        {
            PlayerManager.Instance.SetMaxSlotBetCount();
            this.slotBetCount = maxSlotBetCount;
            this.isMaxSlotBetCount = true;
        }
        else
        {
            PlayerManager.Instance.SetSlotBetCount(this.slotBetCount);
            this.isMaxSlotBetCount = false;
        }
    }

    /// <summary>
    /// 賭け金を減算
    /// </summary>
    /// <param name="betCount"></param>
    public void SubSlotBetCount(int betCount)
    {
        // When the bet is at its maximum and PlayerManager reports all lamps lit, the call adds a
        // bet on the player side and returns without lowering the count. Otherwise the count drops
        // by betCount and is floored at 0, so 1 minus 3 gives 0.
        if (this.isMaxSlotBetCount && PlayerManager.Instance.IsMaxLightOnLamp())
        {
            PlayerManager.Instance.AddBetCount();
            return;
        }
        this.isMaxSlotBetCount = false;
        this.slotBetCount = Mathf.Max(0, this.slotBetCount - betCount);
        PlayerManager.Instance.SetSlotBetCount(this.slotBetCount);
    }


    /// <summary>
    /// スロットレバータップ時処理
    /// </summary>
    public void SlotButtonTapped()
    {
        // Marks the slot as running, spends one bet, then starts the slot on the player side. In
        // the tutorial this follows the two LightOnLamp calls.
        this.StartSlot();
        this.SubSlotBetCount(1);
        PlayerManager.Instance.StartSlot();
    }

    #region ヘルプ画像設定
    /// <summary>
    /// ヘルプ画像リソース読み込み
    /// </summary>
    /// <param name="assetName"></param>
    /// <returns></returns>
    private IEnumerator HelpLoadImage(string assetName)
    {
        // Loads the help sprite. The window opens only on a completed load, and the image is
        // enabled only when the loaded sprite is not null.
        IEnumerator imageRequest = NLResourceManager.Instance.GetHelpImage(assetName);
        yield return StartCoroutine(imageRequest);
        var response = imageRequest.Current as ResourceLoadResponse;
        if (response.LoadCompleted)
        {
            this.helpImage.sprite = response.LoadImage;
            this.helpImage.enabled = (response.LoadImage != null);
            this.isHelpSkip = false;
            this.helpWindow.SetActive(true);
        }
        else
        {
            this.helpWindow.SetActive(false);
            this.isHelpSkip = true;
        }
    }
    #endregion


    private List<ScenarioSceneData> GetTutorialStartScenario()
    {
        // Builds the opening scenario as six scenes, each pairing a list of performers with the
        // lines they speak. The first argument of each Serif matches one of its scene's performer
        // ids.
        List<ScenarioSceneData> scenarioList = new List<ScenarioSceneData>();

        // A performer with id 0 and an empty name fills the second slot of a scene that has only
        // one speaker.
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(11, "リーゼント"),
                    new ScenarioPerformerData(0, string.Empty)
                },
                new List<Serif> {
                    new Serif(11,"いい加減おとなしくしろ！")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(11, "リーゼント"),
                    new ScenarioPerformerData(8, "？？？")
                },
                new List<Serif> {
                    new Serif(8, "痛ったいなぁ！"),
                    new Serif(8, "髪の毛引っ張るなよ、このう◯こ頭！"),
                    new Serif(11, "てめー俺様のリーゼントを馬鹿にしやがったな！"),
                    new Serif(11, "もう許さねぇ、ぶん殴ってやる！")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(11, "リーゼント"),
                    new ScenarioPerformerData(4, "？？？")
                },
                new List<Serif> {
                    new Serif(4, "きゃぁ！"),
                    new Serif(4, "……"),
                    new Serif(4, "ん？"),
                    new Serif(11, "誰だてめぇ！"),
                    new Serif(11, "邪魔すんじゃねぇ"),
                    new Serif(11, "ちょ、ちょっとまて！"),
                    new Serif(11, "ぐはっ！")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(1, "？？？")
                },
                new List<Serif> {
                    new Serif(1, "誰だか知らないけど助かったわ、ありがとう！"),
                    new Serif(1, "え、何？"),
                    new Serif(1, "チバラキの頂点の獲り方を教えてくれですって？"),
                    new Serif(1, "うーん")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(11, "リーゼント"),
                    new ScenarioPerformerData(45, "ボス")
                },
                new List<Serif> {
                    new Serif(45, "おいおい、女ひとり連れて来るのに何分かかってんだよ"),
                    new Serif(11, "痛ててて……"),
                    new Serif(11, "す、すんません、いいところで邪魔が……"),
                    new Serif(45, "てめーにやれんのか？"),
                    new Serif(11, "速攻で片を付けます！"),
                    new Serif(11, "てめーぶっ飛ばしてやんぜ！"),
                    new Serif(45, "俺の手を煩わせんじゃねーぞ！")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(1, "？？？")
                },
                new List<Serif> {
                    new Serif(1, "面倒くさいことになったわね……"),
                    new Serif(1, "さっきのチバラキの頂点の獲り方だけど……"),
                    new Serif(1, "教えてあげるわ"),
                    new Serif(1, "まずはこいつらをフルボッコにするのが頂点への第一歩よ！"),
                    new Serif(1, "さあ、やってしまいなさい！")
                })
        );

        return scenarioList;
    }

    private List<ScenarioSceneData> GetTutorialEndScenario()
    {
        // Builds the closing scenario as five scenes, played after the win once SetupScenario has
        // run with its flag set to true.
        List<ScenarioSceneData> scenarioList = new List<ScenarioSceneData>();

        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(11, "リーゼント"),
                    new ScenarioPerformerData(0, string.Empty)
                },
                new List<Serif> {
                    new Serif(11,"ぐおっ！")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(11, "リーゼント"),
                    new ScenarioPerformerData(45, "ボス")
                },
                new List<Serif> {
                    new Serif(45, "し、しくじったか……")
                })
        );
        // The lines are passed as written, including the {0} placeholder in the third line of this
        // scene.
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(1, "？？？")
                },
                new List<Serif> {
                    new Serif(1, "あんた強いわね！"),
                    new Serif(1, "名前なんていうの？"),
                    new Serif(1, "ふむふむ、{0}って言うんだ"),
                    new Serif(1, "聞いたことない名前ね"),
                    new Serif(1, "私は真栄城　彩葉（まえしろ　いろは）"),
                    new Serif(1, "チバラキ出身の可愛い女子高生よ"),
                    new Serif(1, "……")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(3, "彩葉")
                },
                new List<Serif> {
                    new Serif(3, "ちょっと、なんで黙ってんのよ？"),
                    new Serif(3, "まあいいわ")
                })
        );
        scenarioList.Add(
            new ScenarioSceneData(
                new List<ScenarioPerformerData> {
                    new ScenarioPerformerData(1, "彩葉")
                },
                new List<Serif> {
                    new Serif(1, "助けてもらった借りもあるし、チバラキ制覇手伝ってあげるわ"),
                    new Serif(1, "こんな可愛い子にナビしてもらえるなんてあんたラッキーね！"),
                    new Serif(1, "それじゃあチバラキの頂点目指して出発♪")
                })
        );

        return scenarioList;
    }
}
