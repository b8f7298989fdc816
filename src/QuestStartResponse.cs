/*
 * Turns a quest-start reply into the quest settings, its battles and its scenario scenes, which
 * are sorted into start, boss and end lists by situation code. The quest id, mode, identifier,
 * fever point, speed clear and a non-empty battle list are all required. BGM names, backgrounds
 * and stamina are optional. The scenario array may be absent, but every entry it does hold must be
 * well formed or the parse fails. An NG result succeeds without reading anything. OutputText
 * summarises each battle by its number and enemy count, and the scenarios by their counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// クエスト開始のレスポンスデータ (quest_start): the battles of the quest, its music and backgrounds,
/// the scenarios, and the identifier the game echoes back with the result.
/// Scenarios come as "scenario": [{"situation": 1 start | 2 boss | 3 end, "scene": [...]}].
/// </summary>
public class QuestStartResponse : APIResponse
{
	/// <summary>
	/// Each situation value picks the list that an entry's scenes are added to. Any other value
	/// fails the parse.
	/// </summary>
	public const int SITUATION_START = 1;
	public const int SITUATION_BOSS = 2;
	public const int SITUATION_END = 3;

	protected int questID;
	protected int questMode;
	protected string questIdentifier;
	protected string normalBGM;
	protected string bossBGM;
	protected string background1;
	protected string background2;
	protected int feverPoint;
	protected int speedClear;
	protected int stamina;
	protected List<BattleData> battleList = new List<BattleData>();
	protected List<ScenarioSceneData> startScenario = new List<ScenarioSceneData>();
	protected List<ScenarioSceneData> bossScenario = new List<ScenarioSceneData>();
	protected List<ScenarioSceneData> endScenario = new List<ScenarioSceneData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// クエストID
	/// </summary>
	public int QuestID { get { return questID; } }

	/// <summary>
	/// クエストモード (1: ハイモード)
	/// </summary>
	public int QuestMode { get { return questMode; } }

	/// <summary>
	/// クエスト識別子 (結果送信時にそのまま返す)
	/// </summary>
	public string QuestIdentifier { get { return questIdentifier; } }

	/// <summary>
	/// 通常BGM / ボスBGM (空なら既定)
	/// </summary>
	public string NormalBGM { get { return normalBGM; } }
	public string BossBGM { get { return bossBGM; } }

	/// <summary>
	/// 背景 (空なら既定)
	/// </summary>
	public string Background1 { get { return background1; } }
	public string Background2 { get { return background2; } }

	/// <summary>
	/// フィーバーポイント
	/// </summary>
	public int FeverPoint { get { return feverPoint; } }

	/// <summary>
	/// スピードクリアのターン数
	/// </summary>
	public int SpeedClear { get { return speedClear; } }

	/// <summary>
	/// 開始後のスタミナ
	/// </summary>
	public int Stamina { get { return stamina; } }

	/// <summary>
	/// バトルリスト
	/// </summary>
	public List<BattleData> BattleList { get { return battleList; } }

	/// <summary>
	/// シナリオ (開始時 / ボス前 / クリア後)
	/// </summary>
	public List<ScenarioSceneData> StartScenario { get { return startScenario; } }
	public List<ScenarioSceneData> BossScenario { get { return bossScenario; } }
	public List<ScenarioSceneData> EndScenario { get { return endScenario; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// The base class fills ResultCode and the shared fields; if that fails, the base result is
		// passed back unchanged.
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// Returning true makes an NG reply a well-formed one; every quest field keeps its
			// earlier value.
			return true;
		}

		// Required fields fail at the first missing key, after the fields before it have already
		// been written.
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_ID, out questID))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_MODE, out questMode))
		{
			return false;
		}
		if (!JsonConverter.TryParseString(dic, JsonKey.QUEST_IDENTIFIER, out questIdentifier))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_FEVERPOINT, out feverPoint))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_SPEEDCLEAR, out speedClear))
		{
			return false;
		}
		// 任意
		JsonConverter.TryParseString(dic, JsonKey.QUEST_NORMAL_BGM, out normalBGM);
		JsonConverter.TryParseString(dic, JsonKey.QUEST_BOSS_BGM, out bossBGM);
		JsonConverter.TryParseString(dic, JsonKey.QUEST_BACKGROUND1, out background1);
		JsonConverter.TryParseString(dic, JsonKey.QUEST_BACKGROUND2, out background2);
		// Stamina is optional here, unlike the stamina values of the result reply.
		JsonConverter.TryParseInt(dic, JsonKey.STAMINA, out stamina);

		// The list is rebuilt so that battles from an earlier parse of the same object do not
		// build up.
		battleList = new List<BattleData>();
		IList battleArray = dic.ContainsKey(JsonKey.QUEST_BATTLE_PARAM) ? dic[JsonKey.QUEST_BATTLE_PARAM] as IList : null;
		// At least one battle is required. An empty array fails the parse, just as a missing one
		// does.
		if (battleArray == null || battleArray.Count == 0)
		{
			return false;
		}
		foreach (object value in battleArray)
		{
			BattleData battle = new BattleData();
			// The `as` cast passes null for a non-dictionary element. Any battle that fails ends
			// the parse, with the battles before it already added.
			if (!battle.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			battleList.Add(battle);
		}

		// All three lists are cleared before the scenario key is checked, so a reply without
		// scenarios leaves them empty.
		startScenario = new List<ScenarioSceneData>();
		bossScenario = new List<ScenarioSceneData>();
		endScenario = new List<ScenarioSceneData>();
		IList scenarioArray = dic.ContainsKey(JsonKey.SCENARIO) ? dic[JsonKey.SCENARIO] as IList : null;
		// A missing scenario key, or one that is not a list, is not an error; the parse goes on to
		// succeed.
		if (scenarioArray != null)
		{
			foreach (object value in scenarioArray)
			{
				Dictionary<string, object> scenario = value as Dictionary<string, object>;
				int situation;
				if (scenario == null || !JsonConverter.TryParseInt(scenario, JsonKey.SCENARIO_SITUATION, out situation))
				{
					return false;
				}
				// For example, situation 2 selects bossScenario and situation 4 gives null, which
				// fails below. Two entries with the same situation append to the same list in
				// reply order.
				List<ScenarioSceneData> target = situation == SITUATION_START ? startScenario : situation == SITUATION_BOSS ? bossScenario : situation == SITUATION_END ? endScenario : null;
				IList sceneArray = scenario.ContainsKey(JsonKey.SCENARIO_SCENE) ? scenario[JsonKey.SCENARIO_SCENE] as IList : null;
				// Each entry needs a known situation and a scene list; an empty scene list is
				// accepted.
				if (target == null || sceneArray == null)
				{
					return false;
				}
				foreach (object sceneValue in sceneArray)
				{
					ScenarioSceneData scene = new ScenarioSceneData();
					if (!scene.DeserializeResponse(sceneValue as Dictionary<string, object>))
					{
						return false;
					}
					// Scenes stay in array order within their situation's list.
					target.Add(scene);
				}
			}
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_ID, questID));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_MODE, questMode));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_IDENTIFIER, questIdentifier));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_NORMAL_BGM, normalBGM));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_BOSS_BGM, bossBGM));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_BACKGROUND1, background1));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_BACKGROUND2, background2));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_FEVERPOINT, feverPoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_SPEEDCLEAR, speedClear));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.STAMINA, stamina));
			foreach (BattleData battle in battleList)
			{
				// The doubled braces `{{` and `}}` print literal braces, so each battle comes out
				// as key:{number-key:n,enemies:m}.
				sb.AppendLine(string.Format("{0}:{{{1}:{2},enemies:{3}}}", JsonKey.QUEST_BATTLE_PARAM, JsonKey.BATTLE_NO, battle.BattleNo, battle.EnemyList.Count));
			}
			// Only the counts of the three scenario lists are printed, not their scenes.
			sb.AppendLine(string.Format("{0}:[start:{1},boss:{2},end:{3}]", JsonKey.SCENARIO, startScenario.Count, bossScenario.Count, endScenario.Count));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
