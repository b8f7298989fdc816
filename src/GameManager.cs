using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲーム管理
/// Lives through every scene. GameStart downloads and loads the master data; ChangeScene is the
/// only place the game changes scene; VersionMaintenance and RecoveryAPIError are the checks the
/// screens run around their requests, each yielding its result object last; SaveDeck is the deck
/// screens' request.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	private const float RequestTimeout = 62f;

	private const string StorePackageName = "com.example.game";

	private bool gameStartReady = false;
	private bool gachaEnable = true;
	private bool questEnable = true;
	private bool purchaseEnable = true;
	private bool showApplicationQuitWindow = false;
	private bool changingScene = false;

	/// <summary>
	/// Server time minus device time, from the last app info.
	/// </summary>
	private TimeSpan serverTimeOffset = TimeSpan.Zero;

	/// <summary>
	/// 各マスタのAssetBundle名 → 読み込み (asset name = the Entity class name)
	/// </summary>
	private static readonly Dictionary<string, Func<string, AssetBundleLoadOperationLocalAsset>> masterLoaders = new Dictionary<string, Func<string, AssetBundleLoadOperationLocalAsset>>
	{
		{ AssetBundleKey.MASTER_CHARACTER, LoadMasterAsset<Entity_CharacterMaster> },
		{ AssetBundleKey.MASTER_UNIT, LoadMasterAsset<Entity_UnitMaster> },
		{ AssetBundleKey.MASTER_TYPE, LoadMasterAsset<Entity_TypeMaster> },
		{ AssetBundleKey.MASTER_SKILL, LoadMasterAsset<Entity_SkillMaster> },
		{ AssetBundleKey.MASTER_EVOLUTION, LoadMasterAsset<Entity_EvolutionMaster> },
		{ AssetBundleKey.MASTER_AREA, LoadMasterAsset<Entity_AreaMaster> },
		{ AssetBundleKey.MASTER_SCHOOL, LoadMasterAsset<Entity_SchoolMaster> },
		{ AssetBundleKey.MASTER_QUEST, LoadMasterAsset<Entity_QuestMaster> },
		{ AssetBundleKey.MASTER_EVENT, LoadMasterAsset<Entity_EventMaster> },
		{ AssetBundleKey.MASTER_EVENTQUEST, LoadMasterAsset<Entity_EventQuestMaster> },
		{ AssetBundleKey.MASTER_PRODUCT, LoadMasterAsset<Entity_ProductMaster> },
		{ AssetBundleKey.MASTER_MISSION, LoadMasterAsset<Entity_MissionMaster> },
		{ AssetBundleKey.MASTER_LOGIN_BONUS, LoadMasterAsset<Entity_LoginBonusMaster> },
		{ AssetBundleKey.MASTER_LOGIN_BONUS_INFO, LoadMasterAsset<Entity_LoginBonusInfoMaster> },
		{ AssetBundleKey.MASTER_SETTING, LoadMasterAsset<Entity_SettingMaster> },
	};

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		// Android の戻るボタン: アプリ終了の確認
		if (showApplicationQuitWindow == false && Input.GetKeyDown(KeyCode.Escape))
		{
			showApplicationQuitWindow = true;
			NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
			window.ShowDoubleButtonWindow("\nアプリを終了しますか？\n", "はい", "いいえ", QuitApplication, CancelQuitApplication);
		}
	}

	private void QuitApplication()
	{
		showApplicationQuitWindow = false;
		Application.Quit();
	}

	private void CancelQuitApplication()
	{
		showApplicationQuitWindow = false;
	}

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// True after the last GameStart loaded every bundle it needs.
	/// </summary>
	public bool GameStartReady
	{
		get { return gameStartReady; }
	}

	public bool GachaEnable
	{
		get { return gachaEnable; }
	}

	public bool QuestEnable
	{
		get { return questEnable; }
	}

	public bool PurchaseEnable
	{
		get { return purchaseEnable; }
	}

	/// <summary>
	/// True while the quit-application dialog is open (the battle takes no taps then).
	/// </summary>
	public bool ShowApplicationQuitWindow
	{
		get { return showApplicationQuitWindow; }
	}

	public string StoreURL_Android
	{
		get { return "https://play.google.com/store/apps/details?id=" + StorePackageName; }
	}

	public string SupportMailAddress
	{
		get { return "support@example.com"; }
	}

	//==============================================================================
	// 初期化・ゲーム開始
	//==============================================================================

	public void Initialize()
	{
		gameStartReady = false;
		changingScene = false;
	}

	/// <summary>
	/// アセットのダウンロードとマスタ読み込み
	/// Bundles first (AssetBatchLoader), then every master table to DataManager, then the resources
	/// NLResourceManager reads at start-up. GameStartReady tells the caller whether all of it worked;
	/// a failure shows a dialog.
	/// </summary>
	public IEnumerator GameStart()
	{
		gameStartReady = false;
		float startTime = NLDebug.StartTime();

		Singleton<UIModalManager>.Instance.StartLoading();

		AssetBatchLoader batchLoader = Singleton<AssetBatchLoader>.Instance;
		yield return StartCoroutine(batchLoader.DownloadAssetBundles());
		if (batchLoader.AssetBundlesLoadCompleted == false)
		{
			NLDebug.Log("AssetBundle Download Error " + batchLoader.DownloadError);
			yield return StartCoroutine(ShowGameStartError("\nデータのダウンロードに失敗しました。\n通信環境の良い所で再度お試しください。"));
			yield break;
		}

		foreach (string key in AssetBundleKey.GetMasterKeyList())
		{
			Func<string, AssetBundleLoadOperationLocalAsset> loader;
			if (masterLoaders.TryGetValue(key, out loader) == false)
			{
				NLDebug.Log("Unknown Master " + key);
				yield return StartCoroutine(ShowGameStartError("\nデータの読み込みに失敗しました。\n"));
				yield break;
			}
			AssetBundleLoadOperationLocalAsset request = loader(key);
			yield return StartCoroutine(request);
			ScriptableObject table = request.GetAsset<ScriptableObject>();
			if (table == null)
			{
				NLDebug.Log("Master Load Error " + key);
				yield return StartCoroutine(ShowGameStartError("\nデータの読み込みに失敗しました。\n"));
				yield break;
			}
			LocalAssetLoader.Instance.UnloadAsset(key);
			Singleton<DataManager>.Instance.SetMasterData(table);
		}

		Singleton<NLResourceManager>.Instance.Initialize();
		yield return StartCoroutine(Singleton<NLResourceManager>.Instance.InitialResourceLoad());
		if (Singleton<NLResourceManager>.Instance.ResourceLoadCompleted == false)
		{
			yield return StartCoroutine(ShowGameStartError("\nデータの読み込みに失敗しました。\n"));
			yield break;
		}

		Singleton<UIModalManager>.Instance.StopLoading();
		NLDebug.ElapsedTime(startTime, "GameStart LoadTime");
		gameStartReady = true;
	}

	private static AssetBundleLoadOperationLocalAsset LoadMasterAsset<T>(string bundleName) where T : ScriptableObject
	{
		return LocalAssetLoader.Instance.LoadAsset<T>(bundleName, typeof(T).Name);
	}

	private IEnumerator ShowGameStartError(string message)
	{
		Singleton<UIModalManager>.Instance.StopLoading();
		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
		{
			yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(message, "OK"));
		}
	}

	//==============================================================================
	// シーン遷移
	//==============================================================================

	/// <summary>
	/// シーン遷移
	/// The loading layer shows from the call until the new scene has run its first frame. The work
	/// runs on this object, which outlives the scene, so it finishes even though the caller is
	/// destroyed with the old scene. A call while a change is under way is ignored.
	/// </summary>
	public IEnumerator ChangeScene(string sceneName)
	{
		if (changingScene)
		{
			yield break;
		}
		changingScene = true;
		yield return StartCoroutine(ChangeSceneProcess(sceneName));
	}

	private IEnumerator ChangeSceneProcess(string sceneName)
	{
		Singleton<UIModalManager>.Instance.StartLoading();
		yield return null;

		// The engine builds the new scene at the start of the next frame; the new scene's
		// SceneAwake may stop the loading layer first, which is harmless.
		bool loadRequested = true;
		try
		{
			SceneManager.LoadScene(sceneName);
		}
		catch (ArgumentException e)
		{
			NLDebug.Log(e.Message);
			loadRequested = false;
		}
		if (loadRequested)
		{
			yield return null;
		}

		changingScene = false;
		Singleton<UIModalManager>.Instance.StopLoading();
	}

	//==============================================================================
	// バージョン・メンテナンス
	//==============================================================================

	/// <summary>
	/// アプリバージョンチェック
	/// false when the app is older than appVer; a review build whose version is reviewAppVer counts
	/// as current. Versions compare number by number ("1.10" is newer than "1.9").
	/// </summary>
	public bool CheckAppVersion(string appVer, string reviewAppVer)
	{
		string currentVersion = Application.version;
		if (string.IsNullOrEmpty(reviewAppVer) == false && CompareVersion(currentVersion, reviewAppVer) == 0)
		{
			return true;
		}
		if (string.IsNullOrEmpty(appVer))
		{
			return true;
		}
		return CompareVersion(currentVersion, appVer) >= 0;
	}

	private static int CompareVersion(string a, string b)
	{
		string[] partsA = (a ?? string.Empty).Trim().Split('.');
		string[] partsB = (b ?? string.Empty).Trim().Split('.');
		int length = Math.Max(partsA.Length, partsB.Length);
		for (int i = 0; i < length; i++)
		{
			long valueA = 0;
			long valueB = 0;
			if (i < partsA.Length)
			{
				long.TryParse(partsA[i], out valueA);
			}
			if (i < partsB.Length)
			{
				long.TryParse(partsB[i], out valueB);
			}
			if (valueA != valueB)
			{
				return valueA < valueB ? -1 : 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// サーバー時刻と機能制限の更新
	/// </summary>
	public void UpdateServerTimeAndContentDisabled(AppInfoResponse appInfo)
	{
		if (appInfo == null)
		{
			return;
		}
		if (appInfo.ServerTime.HasValue)
		{
			serverTimeOffset = appInfo.ServerTime.Value - DateTime.Now;
		}
		gachaEnable = !appInfo.GachaDisabled;
		questEnable = !appInfo.QuestDisabled;
		purchaseEnable = !appInfo.PurchaseDisabled;
	}

	/// <summary>
	/// バージョン・メンテナンスチェック
	/// Asks the app info again. An old app or a maintenance shows its dialog and answers
	/// ChangeTitleScene; a failed request shows the error and answers IsError (ChangeTitleScene
	/// too when the server's error is one that sends the player back to the title).
	/// Yields a VersionMaintenanceResponse last.
	/// </summary>
	public IEnumerator VersionMaintenance()
	{
		VersionMaintenanceResponse result = new VersionMaintenanceResponse();

		IEnumerator appInfoRequest = Singleton<HTTPConnection>.Instance.RetryRequestAppInfo(RequestTimeout);
		yield return StartCoroutine(appInfoRequest);
		NLResponse<AppInfoResponse> appInfoResponse = appInfoRequest.Current as NLResponse<AppInfoResponse>;

		if (appInfoResponse == null || appInfoResponse.IsError)
		{
			NLHTTPError errorCode = appInfoResponse == null ? NLHTTPError.NullResponse : appInfoResponse.ErrorCode;
			APIErrorCode responseErrorCode = appInfoResponse == null ? APIErrorCode.None : appInfoResponse.ResponseErrorCode;
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(errorCode, responseErrorCode, "AppInfo"));
			}
			if (errorCode == NLHTTPError.ResultError && appInfoResponse.IsFatalError)
			{
				result.ChangeTitleScene = true;
			}
			else
			{
				result.IsError = true;
			}
			yield return result;
			yield break;
		}

		AppInfoResponse appInfo = appInfoResponse.Data;
		UpdateServerTimeAndContentDisabled(appInfo);

		if (CheckAppVersion(appInfo.AppVersion, appInfo.ReviewAppVersion) == false)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n新しいバージョンがあります。\nアップデートを行ってください。", "更新する"));
			}
			// ストアへ誘導する
			Application.OpenURL(StoreURL_Android);
			result.ChangeTitleScene = true;
			yield return result;
			yield break;
		}

		if (appInfo.IsMaintenance)
		{
			string maintenanceText = "\nただいまメンテナンス中です。\n\n終了時間は未定となっております。";
			if (appInfo.Maintenance != null && string.IsNullOrEmpty(appInfo.Maintenance.Message) == false)
			{
				maintenanceText = string.Format("ただいまメンテナンス中です。\n\n{0}", appInfo.Maintenance.Message);
			}
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(maintenanceText, "OK"));
			}
			result.ChangeTitleScene = true;
			yield return result;
			yield break;
		}

		yield return result;
	}

	//==============================================================================
	// APIエラーからの復帰
	//==============================================================================

	/// <summary>
	/// データ更新エラーからの復帰
	/// For a stale-data error (HTTPConnection.IsDataUpdateError) the lists that code concerns are
	/// fetched again and handed to DataManager, then a dialog says what was updated. Any other code,
	/// no logged-in player, or a failed fetch answers ChangeTitleScene.
	/// Yields a RecoveryAPIErrorResponse last.
	/// </summary>
	public IEnumerator RecoveryAPIError(APIErrorCode code, bool isEventQuest = false)
	{
		RecoveryAPIErrorResponse result = new RecoveryAPIErrorResponse();

		if (HTTPConnection.IsDataUpdateError(code) == false || Singleton<DataManager>.Instance.PlayerId.HasValue == false)
		{
			result.ChangeTitleScene = true;
			yield return result;
			yield break;
		}
		int playerId = Singleton<DataManager>.Instance.PlayerId.Value;

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		bool completed = false;
		string message;
		switch (code)
		{
			case APIErrorCode.InvalidPresentId:
			case APIErrorCode.ReceivePresent:
			{
				IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestPresentList(playerId, RequestTimeout);
				yield return StartCoroutine(request);
				NLResponse<PresentListResponse> response = request.Current as NLResponse<PresentListResponse>;
				if (response != null && response.IsError == false)
				{
					Singleton<DataManager>.Instance.SetPresentList(response.Data);
					completed = true;
				}
				message = "\nプレゼント情報を更新しました。\n";
				break;
			}
			case APIErrorCode.EventQuestTimeout:
			case APIErrorCode.InvalidQuestId:
			{
				if (isEventQuest || code == APIErrorCode.EventQuestTimeout)
				{
					IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestEventQuestList(playerId, RequestTimeout);
					yield return StartCoroutine(request);
					NLResponse<EventQuestListResponse> response = request.Current as NLResponse<EventQuestListResponse>;
					if (response != null && response.IsError == false)
					{
						Singleton<DataManager>.Instance.SetEventQuestList(response.Data);
						completed = true;
					}
				}
				else
				{
					IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestQuestList(playerId, RequestTimeout);
					yield return StartCoroutine(request);
					NLResponse<QuestListResponse> response = request.Current as NLResponse<QuestListResponse>;
					if (response != null && response.IsError == false)
					{
						Singleton<DataManager>.Instance.SetQuestList(response.Data);
						completed = true;
					}
				}
				message = "\nクエスト情報を更新しました。\n";
				break;
			}
			case APIErrorCode.InvalidUnitUniqueId:
			{
				IEnumerator unitRequest = Singleton<HTTPConnection>.Instance.RetryRequestUnitList(playerId, RequestTimeout);
				yield return StartCoroutine(unitRequest);
				NLResponse<UnitListResponse> unitResponse = unitRequest.Current as NLResponse<UnitListResponse>;
				if (unitResponse != null && unitResponse.IsError == false)
				{
					Singleton<DataManager>.Instance.SetUnitList(unitResponse.Data);
					IEnumerator deckRequest = Singleton<HTTPConnection>.Instance.RetryRequestUnitDeckList(playerId, RequestTimeout);
					yield return StartCoroutine(deckRequest);
					NLResponse<UnitDeckListResponse> deckResponse = deckRequest.Current as NLResponse<UnitDeckListResponse>;
					if (deckResponse != null && deckResponse.IsError == false)
					{
						Singleton<DataManager>.Instance.SetDeckList(deckResponse.Data);
						completed = true;
					}
				}
				message = "\nスラマー情報を更新しました。\n";
				break;
			}
			case APIErrorCode.GachaTimeout:
			{
				IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestGachaList(playerId, RequestTimeout);
				yield return StartCoroutine(request);
				NLResponse<GachaListResponse> response = request.Current as NLResponse<GachaListResponse>;
				if (response != null && response.IsError == false)
				{
					Singleton<DataManager>.Instance.SetGachaList(response.Data);
					completed = true;
				}
				message = "\nガチャ情報を更新しました。\n";
				break;
			}
			default:
			{
				// フレンド関連
				IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestFriendList(playerId, RequestTimeout);
				yield return StartCoroutine(request);
				NLResponse<FriendListResponse> response = request.Current as NLResponse<FriendListResponse>;
				if (response != null && response.IsError == false)
				{
					Singleton<DataManager>.Instance.SetFriendList(response.Data);
					completed = true;
				}
				message = "\nフレンド情報を更新しました。\n";
				break;
			}
		}
		Singleton<UIModalManager>.Instance.StopLoading();

		if (completed == false)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n最新のデータを取得できませんでした。\nタイトル画面へ戻ります。", "OK"));
			}
			result.ChangeTitleScene = true;
			yield return result;
			yield break;
		}

		using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
		{
			yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(message, "OK"));
		}
		yield return result;
	}

	//==============================================================================
	// デッキ
	//==============================================================================

	/// <summary>
	/// デッキ保存
	/// Sends the deck deckNo and the selected deck, as DataManager now holds them, to the server and
	/// keeps the decks it answers, then loads the home's images of the selected deck. After an error
	/// the decks in memory are no longer the server's: the game goes back to the title, which reads them.
	/// </summary>
	public IEnumerator SaveDeck(int deckNo)
	{
		DataManager data = Singleton<DataManager>.Instance;
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		IEnumerator request = Singleton<HTTPConnection>.Instance.RetryRequestDeckUpdate(data.PlayerId.Value, data.GetUnitDeckOfNo(deckNo), data.SelectDeckNo, RequestTimeout);
		yield return StartCoroutine(request);
		Singleton<UIModalManager>.Instance.StopLoading();
		NLResponse<UnitDeckListResponse> response = request.Current as NLResponse<UnitDeckListResponse>;
		if (response.IsError)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(response.ErrorCode, response.ResponseErrorCode, "Deck"));
			}
			StartCoroutine(ChangeScene("Title"));
			yield break;
		}
		data.SetDeckList(response.Data);
		yield return StartCoroutine(data.LoadSelectedDeckImage());
	}
}
