/*
 * Sends each game API call as a form POST and turns the reply into a typed response wrapped in
 * NLResponse. Each public RetryRequestXxx packs its arguments with Fields and hands the dictionary
 * to Retry, which runs Request as a child coroutine up to three times. Request builds the form,
 * waits for WWW and parses the JSON, then lets the response type deserialize itself. It yields one
 * NLResponse as its last value, which Retry reads from Current and yields last in turn. Callers
 * start the returned enumerator with StartCoroutine and read Current afterwards, as
 * IAPManager.SendReceipt does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバー通信
/// Every request is a POST of form fields to the server's base address plus the API name; the reply
/// is a JSON object with "result" (0 OK, 1 NG) and "error_cd" beside the API's own fields. Each
/// RetryRequestXxx is a coroutine whose last yielded value is its NLResponse&lt;T&gt;.
/// </summary>
public class HTTPConnection : Singleton<HTTPConnection>
{
	/// <summary>
	/// Counts attempts, not re-sends: 3 means at most three requests in total.
	/// </summary>
	private const int RetryCount = 3;

	/// <summary>
	/// 接続先 (設定 GAME_SERVER_URL)
	/// </summary>
	public static string BaseURL
	{
		get {
			// Read on every access, so a change to the variable applies to the next request. A
			// value without a trailing slash gets one added, so joining it with the API name
			// leaves exactly one slash between them.
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(url))
			{
				url = "http://127.0.0.1:8080/";
			}
			return url.EndsWith("/") ? url : url + "/";
		}
	}

	void Awake()
	{
		// A later duplicate destroys itself, so the first instance is the one that persists across
		// scene loads.
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// 最新データの取り直しで回復できるエラーか
	/// </summary>
	public static bool IsDataUpdateError(APIErrorCode code)
	{
		// Any code not listed below, including None, gives false.
		switch (code)
		{
			case APIErrorCode.InvalidPresentId:
			case APIErrorCode.ReceivePresent:
			case APIErrorCode.EventQuestTimeout:
			case APIErrorCode.InvalidQuestId:
			case APIErrorCode.InvalidUnitUniqueId:
			case APIErrorCode.GachaTimeout:
			case APIErrorCode.InvalidUser:
			case APIErrorCode.AlreadyFriend:
			case APIErrorCode.FriendFrameMax:
			case APIErrorCode.OppFriendFrameMax:
			case APIErrorCode.PermitFriend:
			case APIErrorCode.RejectFriend:
			case APIErrorCode.OppCancelFriend:
				return true;
		}
		return false;
	}

	private static Dictionary<string, object> Fields(params object[] keyValues)
	{
		Dictionary<string, object> fields = new Dictionary<string, object>();
		// Reads the arguments as key, value pairs. An odd last element is dropped, and a repeated
		// key keeps its later value. Example: Fields("player_id", 5, "quest_id", 7) gives two
		// entries. Each key must be a string, or the cast throws.
		for (int i = 0; i + 1 < keyValues.Length; i += 2)
		{
			fields[(string)keyValues[i]] = keyValues[i + 1];
		}
		return fields;
	}

	/// <summary>
	/// 通信エラーの時だけ再送する
	/// </summary>
	private IEnumerator Retry<T>(string api, Dictionary<string, object> fields, float timeout) where T : APIResponse, new()
	{
		NLResponse<T> response = null;
		// Only URL, Request and Timeout errors lead to another attempt; any other outcome returns
		// at once. Example: Request error, Request error, then OK makes three requests with a
		// one-second pause after each failure. Three Request errors yield the third failed
		// response.
		for (int i = 0; i < RetryCount; i++)
		{
			IEnumerator request = Request<T>(api, fields, timeout);
			yield return StartCoroutine(request);
			// Request yields its NLResponse last, so Current is that result once the child
			// coroutine has finished.
			response = request.Current as NLResponse<T>;
			if (response.ErrorCode != NLHTTPError.URL && response.ErrorCode != NLHTTPError.Request && response.ErrorCode != NLHTTPError.Timeout)
			{
				break;
			}
			yield return new WaitForSeconds(1f);
		}
		// The last attempt's response, yielded last so the caller can read it from Current.
		yield return response;
	}

	private IEnumerator Request<T>(string api, Dictionary<string, object> fields, float timeout) where T : APIResponse, new()
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, object> field in fields)
		{
			// List values go as JSON text, so a List<int> of 3 and 5 travels as one JSON array
			// field. Everything else is sent as its Convert.ToString text, and a null value
			// becomes an empty field.
			form.AddField(field.Key, field.Value is IList ? JsonParser.Serialize(field.Value) : Convert.ToString(field.Value));
		}
		NLDebug.APILog("Request:" + api);
		WWW www = new WWW(BaseURL + api, form);
		yield return www;

		// A transport error carries no data. Retry treats this Request code as worth another
		// attempt.
		if (!string.IsNullOrEmpty(www.error))
		{
			yield return new NLResponse<T>(null, NLHTTPError.Request);
			yield break;
		}
		// An empty body and a reply that is not a JSON object are returned without another
		// attempt.
		if (string.IsNullOrEmpty(www.text))
		{
			yield return new NLResponse<T>(null, NLHTTPError.NullResponse);
			yield break;
		}
		Dictionary<string, object> dic = JsonParser.Deserialize(www.text) as Dictionary<string, object>;
		if (dic == null)
		{
			yield return new NLResponse<T>(null, NLHTTPError.Deserialize);
			yield break;
		}
		T data = new T();
		// The parse result is kept aside because NG is checked first. An NG reply is ResultError
		// even when parsing also failed, and only an OK reply that failed to parse is
		// DataParseError. Both carry the response object.
		bool parsed = data.DeserializeResponse(dic);
		data.OutputDebug();
		if (data.ResultCode == APIResultCode.NG)
		{
			yield return new NLResponse<T>(data, NLHTTPError.ResultError);
		}
		else if (!parsed)
		{
			yield return new NLResponse<T>(data, NLHTTPError.DataParseError);
		}
		else
		{
			yield return new NLResponse<T>(data, NLHTTPError.None);
		}
	}

	//==============================================================================
	// ユーザー
	//==============================================================================

	public IEnumerator RetryRequestAppInfo(float timeout = 62f)
	{
		// Sends only the platform name from Utility.GetPlatformName.
		return Retry<AppInfoResponse>("app_info", Fields("platform", Utility.GetPlatformName()), timeout);
	}

	public IEnumerator RetryRequestUserEntry(string nickName, float timeout = 62f)
	{
		// A null nickname is sent as an empty field, because Convert.ToString turns null into an
		// empty string. user_entry, transfer and user_login send strings; every call after them
		// sends the numeric player_id.
		return Retry<UserEntryResponse>("user_entry", Fields("nickname", nickName), timeout);
	}

	public IEnumerator RetryRequestTransfer(string userId, string password, float timeout = 62f)
	{
		// The API name doubles as the URL path after BaseURL, here "transfer".
		return Retry<TransferResponse>("transfer", Fields("user_id", userId, "password", password), timeout);
	}

	public IEnumerator RetryRequestUserLogin(string userId, float timeout = 62f)
	{
		return Retry<UserLoginResponse>("user_login", Fields("user_id", userId), timeout);
	}

	public IEnumerator RetryRequestDailyCheck(int playerId, float timeout = 62f)
	{
		return Retry<DailyCheckResponse>("daily_check", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestUserInfo(int playerId, float timeout = 62f)
	{
		return Retry<UserInfoResponse>("user_info", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestUserUpdate(int playerId, string nickName, string comment, float timeout = 62f)
	{
		// nickname and comment are sent together in every call, so both must be supplied even when
		// only one changes.
		return Retry<UserUpdateResponse>("user_update", Fields("player_id", playerId, "nickname", nickName, "comment", comment), timeout);
	}

	public IEnumerator RetryRequestTutorialEnd(int playerId, int status, float timeout = 62f)
	{
		// status is sent under the name tutorial_status, as its decimal text.
		return Retry<TutorialEndResponse>("tutorial_end", Fields("player_id", playerId, "tutorial_status", status), timeout);
	}

	public IEnumerator RetryRequestTransferPassword(int playerId, float timeout = 62f)
	{
		return Retry<TransferPasswordResponse>("transfer_password", Fields("player_id", playerId), timeout);
	}

	//==============================================================================
	// 一覧
	//==============================================================================

	public IEnumerator RetryRequestMissionList(int playerId, float timeout = 62f)
	{
		// Each list call in this group sends only player_id. They differ in API name and in the
		// response type, which decides how the reply is parsed.
		return Retry<MissionListResponse>("mission_list", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestPresentList(int playerId, float timeout = 62f)
	{
		return Retry<PresentListResponse>("present_list", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestGachaList(int playerId, float timeout = 62f)
	{
		return Retry<GachaListResponse>("gacha_list", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestQuestList(int playerId, float timeout = 62f)
	{
		return Retry<QuestListResponse>("quest_list", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestEventQuestList(int playerId, float timeout = 62f)
	{
		return Retry<EventQuestListResponse>("event_quest_list", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestFriendList(int playerId, float timeout = 62f)
	{
		return Retry<FriendListResponse>("friend_list", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestUnitList(int playerId, float timeout = 62f)
	{
		return Retry<UnitListResponse>("unit_list", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestUnitDeckList(int playerId, float timeout = 62f)
	{
		return Retry<UnitDeckListResponse>("unit_deck_list", Fields("player_id", playerId), timeout);
	}

	//==============================================================================
	// クエスト
	//==============================================================================

	public IEnumerator RetryRequestQuestStart(int playerId, int questId, int needStamina, int helperId, int deckNo, int totalAmbition, int isEvent, float timeout = 62f)
	{
		// isEvent is already an int here, while the result calls take a bool and convert it to 1
		// or 0.
		return Retry<QuestStartResponse>("quest_start", Fields("player_id", playerId, "quest_id", questId, "need_stamina", needStamina, "helper_id", helperId, "deck_no", deckNo, "total_ambition", totalAmbition, "is_event", isEvent), timeout);
	}

	public IEnumerator RetryRequestQuestContinue(int playerId, int questId, float timeout = 62f)
	{
		return Retry<QuestContinueResponse>("quest_continue", Fields("player_id", playerId, "quest_id", questId), timeout);
	}

	public IEnumerator RetryRequestQuestResultClear(int playerId, int questId, int turnCount, int reserved1, int reserved2, int continueCount, int totalAmbition, bool isEvent, string identifier, List<int> dropList, float timeout = 62f)
	{
		// isEvent becomes 1 or 0 rather than the bool's text. A null dropList becomes an empty
		// list, so drop_units is always present, as an empty JSON array.
		return Retry<QuestResultClearResponse>("quest_result_clear", Fields("player_id", playerId, "quest_id", questId, "turn_count", turnCount, "reserved1", reserved1, "reserved2", reserved2,
			"continue_count", continueCount, "total_ambition", totalAmbition, "is_event", isEvent ? 1 : 0, "identifier", identifier, "drop_units", dropList ?? new List<int>()), timeout);
	}

	public IEnumerator RetryRequestQuestResultFailed(int playerId, int questId, int continueCount, int totalAmbition, bool isEvent, string identifier, float timeout = 62f)
	{
		// Failure is parsed as the plain QuestResultResponse and sends no turn count or drop list.
		return Retry<QuestResultResponse>("quest_result_failed", Fields("player_id", playerId, "quest_id", questId, "continue_count", continueCount, "total_ambition", totalAmbition,
			"is_event", isEvent ? 1 : 0, "identifier", identifier), timeout);
	}

	public IEnumerator RetryRequestGetQuestFriend(int playerId, float timeout = 62f)
	{
		// The reply is a GetQuestFriendResponse, whose HelperList is filled only for an OK reply.
		return Retry<GetQuestFriendResponse>("get_quest_friend", Fields("player_id", playerId), timeout);
	}

	public IEnumerator RetryRequestStaminaRepair(int playerId, float timeout = 62f)
	{
		return Retry<StaminaRepairResponse>("stamina_repair", Fields("player_id", playerId), timeout);
	}

	//==============================================================================
	// ガチャ・プレゼント
	//==============================================================================

	public IEnumerator RetryRequestGachaPlay(int playerId, int gachaId, float timeout = 62f)
	{
		// gacha_id picks the gacha. The reply type GachaPlayResponse decides what is parsed from
		// the result.
		return Retry<GachaPlayResponse>("gacha_play", Fields("player_id", playerId, "gacha_id", gachaId), timeout);
	}

	public IEnumerator RetryRequestPresentGet(int playerId, int presentId, float timeout = 62f)
	{
		// present_get and present_all_get below parse with the same PresentGetResponse; only the
		// API name and the present_id field differ.
		return Retry<PresentGetResponse>("present_get", Fields("player_id", playerId, "present_id", presentId), timeout);
	}

	public IEnumerator RetryRequestPresentAllGet(int playerId, float timeout = 62f)
	{
		return Retry<PresentGetResponse>("present_all_get", Fields("player_id", playerId), timeout);
	}

	//==============================================================================
	// フレンド
	//==============================================================================

	public IEnumerator RetryRequestFriendSearch(int playerId, string userId, float timeout = 62f)
	{
		// Searches by the user id string. The friend calls after it target a numeric player id
		// instead.
		return Retry<FriendSearchResponse>("friend_search", Fields("player_id", playerId, "user_id", userId), timeout);
	}

	public IEnumerator RetryRequestFriendRequest(int playerId, int targetPlayerId, float timeout = 62f)
	{
		return Retry<FriendRequestResponse>("friend_request", Fields("player_id", playerId, "target_player_id", targetPlayerId), timeout);
	}

	public IEnumerator RetryRequestFriendCancel(int playerId, int targetPlayerId, float timeout = 62f)
	{
		return Retry<FriendCancelResponse>("friend_cancel", Fields("player_id", playerId, "target_player_id", targetPlayerId), timeout);
	}

	public IEnumerator RetryRequestFriendRelease(int playerId, int targetPlayerId, float timeout = 62f)
	{
		return Retry<FriendReleaseResponse>("friend_release", Fields("player_id", playerId, "target_player_id", targetPlayerId), timeout);
	}

	public IEnumerator RetryRequestFriendPermitOK(int playerId, int targetPlayerId, float timeout = 62f)
	{
		// The OK and NG answers to a friend request go to different API names but parse with the
		// same FriendPermitResponse.
		return Retry<FriendPermitResponse>("friend_permit_ok", Fields("player_id", playerId, "target_player_id", targetPlayerId), timeout);
	}

	public IEnumerator RetryRequestFriendPermitNG(int playerId, int targetPlayerId, float timeout = 62f)
	{
		return Retry<FriendPermitResponse>("friend_permit_ng", Fields("player_id", playerId, "target_player_id", targetPlayerId), timeout);
	}

	//==============================================================================
	// ユニット
	//==============================================================================

	public IEnumerator RetryRequestUnitEvolution(int playerId, int unitEvolutionId, long baseUniqueId, List<long> materialList, int cost, float timeout = 62f)
	{
		// base_unit_id and material_unit_ids are long unique ids. A null material list is sent as
		// an empty JSON array.
		return Retry<UnitEvolutionResponse>("unit_evolution", Fields("player_id", playerId, "unit_evolution_id", unitEvolutionId, "base_unit_id", baseUniqueId, "material_unit_ids", materialList ?? new List<long>(), "cost", cost), timeout);
	}

	public IEnumerator RetryRequestUnitSell(int playerId, List<long> uniqueIdList, float timeout = 62f)
	{
		return Retry<UnitSellResponse>("unit_sell", Fields("player_id", playerId, "unit_ids", uniqueIdList ?? new List<long>()), timeout);
	}

	public IEnumerator RetryRequestDeckUpdate(int playerId, UnitDeckData deck, int selectedDeck, float timeout = 62f)
	{
		// deck must not be null, since its fields are read while building Fields. The reply is
		// parsed as a full UnitDeckListResponse.
		return Retry<UnitDeckListResponse>("deck_update", Fields("player_id", playerId, "deck_no", deck.DeckNo, "unit1", deck.Unit1UniqueId, "unit2", deck.Unit2UniqueId, "unit3", deck.Unit3UniqueId,
			"leader", deck.Leader, "selected_deck", selectedDeck), timeout);
	}

	public IEnumerator RetryRequestUnitMix(int playerId, long baseUniqueId, List<long> materialList, int cost, float timeout = 62f)
	{
		// A null material list becomes an empty JSON array, as in unit_evolution.
		return Retry<UnitMixResponse>("unit_mix", Fields("player_id", playerId, "base_unit_id", baseUniqueId, "material_unit_ids", materialList ?? new List<long>(), "cost", cost), timeout);
	}

	//==============================================================================
	// ショップ
	//==============================================================================

	public IEnumerator RetryRequestReceipt(int playerId, int itemId, int ageCategory, string receipt, string signedData, float timeout = 62f)
	{
		// IAPManager.SendReceipt calls this with a saved ReceiptData; ageCategory is -1 for
		// receipts stored without a known purchase.
		return Retry<BuyDiamondResponse>("receipt", Fields("player_id", playerId, "item_id", itemId, "age_category", ageCategory, "receipt", receipt, "signed_data", signedData), timeout);
	}

	public IEnumerator RetryRequestAddUnitFrame(int playerId, float timeout = 62f)
	{
		// Sends only player_id.
		return Retry<AddUnitFrameResponse>("add_unit_frame", Fields("player_id", playerId), timeout);
	}
}
