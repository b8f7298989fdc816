/*
 * Runs the title screen. After the splash screen it initializes the asset loader and game manager,
 * plays the title music and sets readyStart, so a tap outside the GUI starts the GameStart
 * coroutine. GameStart checks app info, the app version and maintenance, runs the terms and entry
 * windows for a player with no user entry, then asks GameManager to start and StartPlay to load
 * the player's server data before changing to the Tutorial or Main scene. Taps, menu buttons and
 * every exit path share readyStart and gameStartCoroutine. Each failed attempt waits one second
 * and then accepts input again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Lean;
using UnityEngine;
using UnityEngine.UI;

public class GameStarter : MonoBehaviour
{
    /// <summary>
    /// バージョン表記 Text
    /// </summary>
    [SerializeField]
    protected Text versionText;

    /// <summary>
    /// スタート画像 GameObject
    /// </summary>
    [SerializeField]
    protected GameObject startLogo;

    /// <summary>
    /// メニューウィンドウズ GameObject
    /// </summary>
    [SerializeField]
    protected Transform menuWindowParent;

    /// <summary>
    ///  UserEntrry生成用 GameObject
    /// </summary>
    [SerializeField]
    protected GameObject prefabUserEntry;

    /// <summary>
    ///  TransferWindow生成用 GameObject
    /// </summary>
    [SerializeField]
    protected GameObject prefabTransfer;

    /// <summary>
    ///  UserTerms生成用 GameObject
    /// </summary>
    [SerializeField]
    protected GameObject prefabUserTerms;
    /// <summary>
    /// Names of sound effects that StartPlay loads one by one after all server data is stored. A
    /// clip that fails to load is skipped, not retried.
    /// </summary>
    [SerializeField]
    protected List<string> preloadSeAudioNames;

#pragma warning disable 649
    [SerializeField]
    protected GameObject menuWindow;
#pragma warning restore 649

    /// <summary>
    /// True only while the title accepts a start tap or a menu open. It is set at the end of Start,
    /// by ReadyStart and by each failing exit of GameStart. It is cleared by a start tap and by
    /// opening the menu. The success path of GameStart leaves it false while the scene changes.
    /// </summary>
    private bool readyStart;
    /// <summary>
    /// App info from the last successful request. GameStart reads its version, maintenance and
    /// asset bundle version fields from here.
    /// </summary>
    private AppInfoResponse appInfo;
    /// <summary>
    /// Non-null while a GameStart run is in progress, so a further tap cannot launch a parallel
    /// run. GameStart clears it on every exit path, including success.
    /// </summary>
    private Coroutine gameStartCoroutine;
    /// <summary>
    /// Carries FirstPlay's outcome back to GameStart, because a coroutine cannot return a value.
    /// FirstPlay resets it to false and sets it true only when both the terms and the entry were
    /// completed.
    /// </summary>
    private bool firstPlayCompleted;
    /// <summary>
    /// Carries StartPlay's outcome in the same way. It is false unless every request and load step
    /// in StartPlay ran to its end.
    /// </summary>
    private bool startPlayCompleted;
    /// <summary>
    /// The transfer window that is currently open, if any. TransferButtonTapped refuses to create a
    /// second one until TransferWindowClosed clears this field.
    /// </summary>
    private TransferWindow transferWindow;

    // Use this for initialization
    IEnumerator Start()
    {
        // バージョン表記設定
        versionText.text = string.Format("VER.{0}", "1.9");

        // Polls once per frame until the splash screen is gone, so initialization and the title
        // BGM start only after it.
        while (Application.isShowingSplashScreen == true)
        {
            yield return null;
        }

        // スタンバイ
        Singleton<AssetBundles.AssetBatchLoader>.Instance.Initialize();
        Singleton<GameManager>.Instance.Initialize();

        // BGM再生
        Singleton<NLSoundManager>.Instance.TitleBGMPlay();

        // From here on taps may start the game; OnFingerTap ignored any earlier tap.
        readyStart = true;

        startLogo.SetActive(true);
    }

    /// <summary>
    /// Subscribes while enabled. OnDisable removes the same handler, so a disabled starter no
    /// longer reacts to taps.
    /// </summary>
    protected virtual void OnEnable()
    {
        // Hook into the events we need
        LeanTouch.OnFingerTap += OnFingerTap;
    }

    // This must be called when this component is disabled
    protected virtual void OnDisable()
    {
        // Unhook the events
        LeanTouch.OnFingerTap -= OnFingerTap;
    }

    /// <summary>
    /// Starts a game attempt on a tap over the scene, not over a UI element. A tap is ignored
    /// without sound while readyStart is false: before Start finishes, while the menu is open, and
    /// during a run.
    /// </summary>
    private void OnFingerTap(LeanFinger finger)
    {
        if (finger.IsOverGui == true)
        {
            return;
        }

        if (readyStart == false)
        {
            return;
        }

        // Cleared before the coroutine check, so the tap is consumed even if a run is already
        // active.
        readyStart = false;

        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        // Second guard against a parallel run, in case readyStart was re-enabled while a GameStart
        // run is still going.
        if (gameStartCoroutine == null)
        {
            gameStartCoroutine = StartCoroutine(GameStart());
        }
    }

    /// <summary>
    /// Called only by name through Invoke in MenuCloseButtonTapped, so that string must match this
    /// method's name.
    /// </summary>
    protected void ReadyStart()
    {
        readyStart = true;
    }

    /// <summary>
    /// メニューボタンのイベントハンドラ
    /// </summary>
    public void MenuButtonTapped()
    {
        if (menuWindow == null)
        {
            return;
        }

        // The menu cannot open while a start is pending or running. Clearing readyStart afterwards
        // keeps taps behind the open menu from starting the game.
        if (readyStart == false)
        {
            return;
        }

        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        menuWindow.SetActive(true);
        readyStart = false;
    }

    /// <summary>
    /// メニューのReadyボタンのイベントハンドラ
    /// </summary>
    public void MenuCloseButtonTapped()
    {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        menuWindow.SetActive(false);
        // Start input comes back one second after the menu closes rather than at once.
        Invoke("ReadyStart", 1.0f);
    }

    /// <summary>
    /// 引き継ぎボタンのイベントハンドラ
    /// </summary>
    public void TransferButtonTapped()
    {
        // Only one transfer window may be open at a time; further taps are ignored until its
        // OnWindowClosed event fires.
        if (transferWindow != null)
        {
            return;
        }
        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        transferWindow = CreateTransferWindow();
        // TransferWindowClosed unsubscribes and clears the field, which allows a new window to be
        // opened.
        transferWindow.OnWindowClosed += TransferWindowClosed;
    }

    protected void TransferWindowClosed()
    {
        if (transferWindow != null)
        {
            transferWindow.OnWindowClosed -= TransferWindowClosed;
        }
        transferWindow = null;
    }

    /// <summary>
    /// サポートボタンのイベントハンドラ
    /// </summary>
    public void SupportButtonTapped()
    {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        // Subject and body are built as plain text and each is percent-encoded with
        // EscapeDataString. Line breaks and non-ASCII text then survive as query values of the
        // mailto URI.
        string subject = string.Format("【{0}】お問い合わせ", "スラマス");
        var body = new StringBuilder();

        body.AppendLine("【お問い合わせ内容】");
        body.AppendLine();
        body.AppendLine();
        body.AppendLine("【問題発生日時】");
        body.AppendLine();
        body.AppendLine();
        body.AppendLine("----- 下記は変更しないでください -----");
        body.AppendLine("【ユーザID】");
        // The block after the marker line holds the user id and player id joined by a slash, then
        // the device model, the OS string and the app version literal.
        body.AppendLine(string.Format("{0}/{1}", Singleton<DataManager>.Instance.UserId, Singleton<DataManager>.Instance.PlayerId.ToString()));
        body.AppendLine("【デバイス】");
        body.AppendLine(SystemInfo.deviceModel);
        body.AppendLine("【プラットフォーム】");
        body.AppendLine(SystemInfo.operatingSystem);
        body.AppendLine("【Appバージョン】");
        body.AppendLine("1.9");

        var mailBody = System.Uri.EscapeDataString(body.ToString());
        subject = System.Uri.EscapeDataString(subject);
        // Hands the mailto URI to the platform's mail handler; the recipient address comes from
        // GameManager.
        Application.OpenURL("mailto:" + Singleton<GameManager>.Instance.SupportMailAddress + "?subject=" + subject + "&body=" + mailBody);
    }

    /// <summary>
    /// キャッシュクリアボタンのイベントハンドラ
    /// </summary>
    public void CacheClearButtonTapped()
    {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        var window = Singleton<UIModalManager>.Instance.CreateModalWindow();
        // Two-button confirmation modal: the first button runs OkCacheClear and the second runs
        // the empty CancelCacheClear.
        window.ShowDoubleButtonWindow("キャッシュをクリアします。\nログイン時に再度、\nデータダウンロードが発生します。\n\n本当によろしいですか？", "はい", "いいえ", OkCacheClear, CancelCacheClear);
    }

    /// <summary>
    /// キャッシュクリア：はい
    /// </summary>
    protected void OkCacheClear()
    {
        // Calls DeleteLocalAssetVersion on the asset loader, then shows a one-button notice whose
        // OK button reuses the empty CancelCacheClear callback.
        Singleton<AssetBundles.AssetBatchLoader>.Instance.DeleteLocalAssetVersion();

        var window = Singleton<UIModalManager>.Instance.CreateModalWindow();
        window.ShowSingleButtonWindow("\nキャッシュをクリアしました。\n", "OK", CancelCacheClear);
    }

    /// <summary>
    /// キャッシュクリア：いいえ
    /// </summary>
    protected void CancelCacheClear()
    {
    }

    /// <summary>
    /// Runs one start attempt. Each failing check stops loading, shows a modal, waits one second,
    /// clears gameStartCoroutine and sets readyStart so the player can tap again. Only the full
    /// success path changes scene.
    /// </summary>
    private IEnumerator GameStart()
    {
        // Loading overlay with a 0.2 alpha while app info is requested.
        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
        // Retry helpers are nested coroutines. After StartCoroutine finishes, Current holds the
        // last value they yielded, which is cast to the typed response here and in StartPlay.
        IEnumerator appInfoRequest = Singleton<HTTPConnection>.Instance.RetryRequestAppInfo(62f);
        yield return StartCoroutine(appInfoRequest);
        NLResponse<AppInfoResponse> appInfoResponse = appInfoRequest.Current as NLResponse<AppInfoResponse>;

        if (appInfoResponse.IsError == true)
        {
            Singleton<UIModalManager>.Instance.StopLoading();
            // The using block disposes the modal once its error coroutine has ended.
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(appInfoResponse.ErrorCode, appInfoResponse.ResponseErrorCode, "AppInfo"));
            }
            yield return new WaitForSeconds(1.0f);
            gameStartCoroutine = null;
            readyStart = true;
            yield break;
        }

        appInfo = appInfoResponse.Data;
        // Server time and disabled-content data are updated from app info before the version
        // check, so they are applied even when the update prompt follows.
        Singleton<GameManager>.Instance.UpdateServerTimeAndContentDisabled(appInfo);
        // When CheckAppVersion returns false for the app and review versions, the attempt ends
        // after the dialog closes and the store URL is opened.
        if (Singleton<GameManager>.Instance.CheckAppVersion(appInfo.AppVersion, appInfo.ReviewAppVersion) == false)
        {
            Singleton<UIModalManager>.Instance.StopLoading();
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n新しいバージョンがあります。\nアップデートを行ってください。", "更新する"));
            }
            // ストアへ誘導する
            Application.OpenURL(Singleton<GameManager>.Instance.StoreURL_Android);
            yield return new WaitForSeconds(1.0f);
            gameStartCoroutine = null;
            readyStart = true;
            yield break;
        }

        if (appInfo.IsMaintenance == true)
        {
            Singleton<UIModalManager>.Instance.StopLoading();
            string maintenanceText = "\nただいまメンテナンス中です。\n\n終了時間は未定となっております。";
            // The server's maintenance message replaces the fixed text only when Maintenance
            // exists and its message is non-empty.
            if (appInfo.Maintenance != null && string.IsNullOrEmpty(appInfo.Maintenance.Message) == false)
            {
                maintenanceText = string.Format("ただいまメンテナンス中です。\n\n{0}", appInfo.Maintenance.Message);
            }
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(maintenanceText, "OK"));
            }
            yield return new WaitForSeconds(1.0f);
            gameStartCoroutine = null;
            readyStart = true;
            yield break;
        }

        // Stops the overlay before the first-play windows are shown.
        Singleton<UIModalManager>.Instance.StopLoading();

        // A player with no user entry must complete FirstPlay; declining the terms or leaving the
        // entry incomplete ends this attempt.
        if (Singleton<DataManager>.Instance.IsUserEntry == false)
        {
            yield return StartCoroutine(FirstPlay());
            if (firstPlayCompleted == false)
            {
                yield return new WaitForSeconds(1.0f);
                gameStartCoroutine = null;
                readyStart = true;
                yield break;
            }
        }

        // GameManager.GameStart reports its outcome through GameStartReady rather than a return
        // value.
        yield return StartCoroutine(Singleton<GameManager>.Instance.GameStart());
        if (Singleton<GameManager>.Instance.GameStartReady == false)
        {
            yield return new WaitForSeconds(1.0f);
            gameStartCoroutine = null;
            readyStart = true;
            yield break;
        }

        // Stores the asset bundle version from app info only after GameManager's start has
        // succeeded.
        Singleton<DataManager>.Instance.UpdateAssetVersion(appInfo.AssetBundleVersion);

        Singleton<UIModalManager>.Instance.StartLoading();

        // Frame rate is 60 while StartPlay runs and goes back to 30 on both its failure path and
        // its success path.
        Application.targetFrameRate = 60;
        yield return StartCoroutine(StartPlay());
        // StartPlay has already shown its own error modal, so this path only waits, stops loading
        // and restores input.
        if (startPlayCompleted == false)
        {
            yield return new WaitForSeconds(1.0f);

            Singleton<UIModalManager>.Instance.StopLoading();

            gameStartCoroutine = null;
            readyStart = true;
            Application.targetFrameRate = 30;
            yield break;
        }
        Application.targetFrameRate = 30;

        Singleton<UIModalManager>.Instance.StopLoading();

        // MainSceneStarter reads this flag after the scene loads and shows the information view
        // once.
        Singleton<DataManager>.Instance.ShowInformationFlg = true;
        // A TutorialStatus of 0 routes to the Tutorial scene; any other value goes to Main.
        if (Singleton<DataManager>.Instance.TutorialStatus == 0)
        {
            StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Tutorial"));
        }
        else
        {
            StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Main"));
        }

        // readyStart stays false here, so no further tap starts a run while the scene changes.
        gameStartCoroutine = null;
    }

    /// <summary>
    /// Shows the terms window and then the entry window, polling each until IsDone at the end of
    /// every frame. Its result is left in firstPlayCompleted.
    /// </summary>
    private IEnumerator FirstPlay()
    {
        firstPlayCompleted = false;
        bool termsCompleted = false;

        // The using block disposes the window only after its result has been read.
        using (UserTermsWindow userTerms = CreateUserTermsWindow())
        {
            while (userTerms.IsDone == false)
            {
                yield return new WaitForEndOfFrame();
            }
            termsCompleted = userTerms.UserTermsCompleted;
        }

        // If the terms were declined, the entry window is never created.
        if (termsCompleted == false)
        {
            yield break;
        }

        bool entryCompleted = false;

        using (UserEntryWindow userEntry = CreateUserEntryWindow())
        {
            while (userEntry.IsDone == false)
            {
                yield return new WaitForEndOfFrame();
            }
            entryCompleted = userEntry.UserEntryCompleted;
        }

        if (entryCompleted == false)
        {
            yield break;
        }
        firstPlayCompleted = true;
    }

    /// <summary>
    /// Loads the player's state in a fixed order: login with UserId, then the daily check, user
    /// info, missions, presents, gacha, quests, event quests, friends, units and decks, each
    /// passing PlayerId.Value. Each response is stored in DataManager before the next request. The
    /// first error shows an API error modal tagged with the step name and stops, leaving
    /// startPlayCompleted false.
    /// </summary>
    private IEnumerator StartPlay()
    {
        startPlayCompleted = false;
        // Pairs with the ElapsedTime call at the end to log the total load time.
        float startTime = NLDebug.StartTime();

        IEnumerator userLoginRequest = Singleton<HTTPConnection>.Instance.RetryRequestUserLogin(Singleton<DataManager>.Instance.UserId, 62f);
        yield return StartCoroutine(userLoginRequest);
        NLResponse<UserLoginResponse> userLoginResponse = userLoginRequest.Current as NLResponse<UserLoginResponse>;
        if (userLoginResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(userLoginResponse.ErrorCode, userLoginResponse.ResponseErrorCode, "Login"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetLoginInfo(userLoginResponse.Data);

        IEnumerator dailyCheckRequest = Singleton<HTTPConnection>.Instance.RetryRequestDailyCheck(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(dailyCheckRequest);
        NLResponse<DailyCheckResponse> dailyCheckResponse = dailyCheckRequest.Current as NLResponse<DailyCheckResponse>;
        if (dailyCheckResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(dailyCheckResponse.ErrorCode, dailyCheckResponse.ResponseErrorCode, "Bonus"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetLoginBonusData(dailyCheckResponse.Data);

        IEnumerator userInfoRequest = Singleton<HTTPConnection>.Instance.RetryRequestUserInfo(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(userInfoRequest);
        NLResponse<UserInfoResponse> userInfoResponse = userInfoRequest.Current as NLResponse<UserInfoResponse>;
        if (userInfoResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(userInfoResponse.ErrorCode, userInfoResponse.ResponseErrorCode, "UserInfo"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetUserInfo(userInfoResponse.Data);

        IEnumerator missionListRequest = Singleton<HTTPConnection>.Instance.RetryRequestMissionList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(missionListRequest);
        NLResponse<MissionListResponse> missionListResponse = missionListRequest.Current as NLResponse<MissionListResponse>;
        if (missionListResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(missionListResponse.ErrorCode, missionListResponse.ResponseErrorCode, "Mission"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetMissionList(missionListResponse.Data);

        IEnumerator presentListRequest = Singleton<HTTPConnection>.Instance.RetryRequestPresentList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(presentListRequest);
        NLResponse<PresentListResponse> presentListResponse = presentListRequest.Current as NLResponse<PresentListResponse>;
        if (presentListResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(presentListResponse.ErrorCode, presentListResponse.ResponseErrorCode, "Present"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetPresentList(presentListResponse.Data);

        IEnumerator gachaListRequest = Singleton<HTTPConnection>.Instance.RetryRequestGachaList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(gachaListRequest);
        NLResponse<GachaListResponse> gachaListResponse = gachaListRequest.Current as NLResponse<GachaListResponse>;
        if (gachaListResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(gachaListResponse.ErrorCode, gachaListResponse.ResponseErrorCode, "Gacha"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetGachaList(gachaListResponse.Data);

        IEnumerator questListRequest = Singleton<HTTPConnection>.Instance.RetryRequestQuestList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(questListRequest);
        NLResponse<QuestListResponse> qestListResponse = questListRequest.Current as NLResponse<QuestListResponse>;
        if (qestListResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(qestListResponse.ErrorCode, qestListResponse.ResponseErrorCode, "Quest"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetQuestList(qestListResponse.Data);

        IEnumerator eventQuestListRequest = Singleton<HTTPConnection>.Instance.RetryRequestEventQuestList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(eventQuestListRequest);
        NLResponse<EventQuestListResponse> eventQuestListResponse = eventQuestListRequest.Current as NLResponse<EventQuestListResponse>;
        if (eventQuestListResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(eventQuestListResponse.ErrorCode, eventQuestListResponse.ResponseErrorCode, "EventQuest"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetEventQuestList(eventQuestListResponse.Data);

        IEnumerator friendListRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(friendListRequest);
        NLResponse<FriendListResponse> friendListResponse = friendListRequest.Current as NLResponse<FriendListResponse>;
        if (friendListResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(friendListResponse.ErrorCode, friendListResponse.ResponseErrorCode, "Friend"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetFriendList(friendListResponse.Data);

        IEnumerator unitListRequest = Singleton<HTTPConnection>.Instance.RetryRequestUnitList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(unitListRequest);
        NLResponse<UnitListResponse> unitListResponse = unitListRequest.Current as NLResponse<UnitListResponse>;
        if (unitListResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(unitListResponse.ErrorCode, unitListResponse.ResponseErrorCode, "Unit"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetUnitList(unitListResponse.Data);

        IEnumerator deckRequest = Singleton<HTTPConnection>.Instance.RetryRequestUnitDeckList(Singleton<DataManager>.Instance.PlayerId.Value, 62f);
        yield return StartCoroutine(deckRequest);
        NLResponse<UnitDeckListResponse> deckResponse = deckRequest.Current as NLResponse<UnitDeckListResponse>;
        if (deckResponse.IsError == true)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(deckResponse.ErrorCode, deckResponse.ResponseErrorCode, "Deck"));
            }
            yield break;
        }
        Singleton<DataManager>.Instance.SetDeckList(deckResponse.Data);

        // Once all lists are stored, images are loaded for the selected deck, the gacha and event
        // banners and the home background. The banner images are cleared before they are reloaded,
        // and pick-up banners are only cleared here.
        yield return StartCoroutine(Singleton<DataManager>.Instance.LoadSelectedDeckImage());
        Singleton<DataManager>.Instance.ClearPickUpBanner();

        Singleton<DataManager>.Instance.ClearGachaBannerImage();
        yield return StartCoroutine(Singleton<DataManager>.Instance.LoadGachaBannerImage());

        Singleton<DataManager>.Instance.ClearEventBannerImage();
        yield return StartCoroutine(Singleton<DataManager>.Instance.LoadEventBannerImage());

        yield return StartCoroutine(Singleton<DataManager>.Instance.LoadMainHomeBackgroundImage());

        // SE Preload
        foreach (string seName in preloadSeAudioNames)
        {
            // Each clip loads through a nested coroutine whose final Current is a
            // ResourceLoadAudioClip. Only loads that completed are registered with the sound
            // manager, and a failed load does not stop StartPlay.
            var seRequest = Singleton<NLResourceManager>.Instance.GetSEAudioClip(seName);
            yield return StartCoroutine(seRequest);
            ResourceLoadAudioClip response = seRequest.Current as ResourceLoadAudioClip;
            if (response.LoadCompleted == true)
            {
                Singleton<NLSoundManager>.Instance.RegistSeAudioSource(response.LoadAudioClip);
            }
        }

        Singleton<DataManager>.Instance.ClearQuestHelper();

        NLDebug.ElapsedTime(startTime, "Start APIRequest LoadTime");
        // Set only after every step above has succeeded; GameStart checks it right after this
        // coroutine ends.
        startPlayCompleted = true;
    }

    /// <summary>
    /// Instantiates the entry prefab under menuWindowParent as its last sibling, so it draws above
    /// earlier children. Resets its position and scale, and zeroes the RectTransform offsets so
    /// that, with stretched anchors, it fills the parent.
    /// </summary>
    protected UserEntryWindow CreateUserEntryWindow()
    {
        GameObject windowObj = Instantiate(prefabUserEntry);
        windowObj.transform.SetParent(menuWindowParent);
        windowObj.transform.SetAsLastSibling();
        windowObj.transform.localPosition = Vector3.zero;
        windowObj.transform.localScale = Vector3.one;
        RectTransform windowRect = windowObj.GetComponent<RectTransform>();
        windowRect.offsetMax = Vector2.zero;
        windowRect.offsetMin = Vector2.zero;

        return windowObj.GetComponent<UserEntryWindow>();
    }

    /// <summary>
    /// Same placement as CreateUserEntryWindow, for the transfer prefab; TransferButtonTapped keeps
    /// the result.
    /// </summary>
    protected TransferWindow CreateTransferWindow()
    {
        GameObject windowObj = Instantiate(prefabTransfer);
        windowObj.transform.SetParent(menuWindowParent);
        windowObj.transform.SetAsLastSibling();
        windowObj.transform.localPosition = Vector3.zero;
        windowObj.transform.localScale = Vector3.one;
        RectTransform windowRect = windowObj.GetComponent<RectTransform>();
        windowRect.offsetMax = Vector2.zero;
        windowRect.offsetMin = Vector2.zero;

        return windowObj.GetComponent<TransferWindow>();
    }

    /// <summary>
    /// Same placement as CreateUserEntryWindow, for the terms prefab that FirstPlay shows first.
    /// </summary>
    protected UserTermsWindow CreateUserTermsWindow()
    {
        GameObject windowObj = Instantiate(prefabUserTerms);
        windowObj.transform.SetParent(menuWindowParent);
        windowObj.transform.SetAsLastSibling();
        windowObj.transform.localPosition = Vector3.zero;
        windowObj.transform.localScale = Vector3.one;
        RectTransform windowRect = windowObj.GetComponent<RectTransform>();
        windowRect.offsetMax = Vector2.zero;
        windowRect.offsetMin = Vector2.zero;

        return windowObj.GetComponent<UserTermsWindow>();
    }
}
