/*
 * Turns a quest-result reply dictionary into the stamina figures, rewards, helper details, gained
 * units and drop-reward models, and writes them back out as labelled debug text.
 * DeserializeResponse lets the base class read the common result fields first. An NG result ends
 * the parse as a success without reading anything else. A missing required key fails the whole
 * parse at the first one, while optional keys are read without checking. Both lists are rebuilt on
 * every parse, so a parse that fails partway leaves them partly filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// クエスト結果のレスポンスデータ (quest_result_failed; base of the clear reply): the player's stamina and the rewards.
/// </summary>
public class QuestResultResponse : APIResponse
{
	protected int questId;
	protected int? eventQuestId;
	protected int addMoney;
	protected int addExec;
	protected int addStaminaMax;
	protected int playerOldStamina;
	protected int? playerRecoveredStamina;
	protected int playerMaxStamina;
	protected int playerResultMaxStamina;
	protected string helperName;
	protected int helperLevel;
	protected List<UnitData> unitList = new List<UnitData>();
	protected List<RewardModel> rewardModelList = new List<RewardModel>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// クエストID
	/// </summary>
	public int QuestId { get { return questId; } }

	/// <summary>
	/// イベントクエストID (通常クエストは null)
	/// </summary>
	public int? EventQuestId { get { return eventQuestId; } }

	/// <summary>
	/// 獲得したお金
	/// </summary>
	public int AddMoney { get { return addMoney; } }

	/// <summary>
	/// 獲得した経験値
	/// </summary>
	public int AddExec { get { return addExec; } }

	/// <summary>
	/// 最大スタミナの増加
	/// </summary>
	public int AddStaminaMax { get { return addStaminaMax; } }

	/// <summary>
	/// クエスト前のスタミナ
	/// </summary>
	public int PlayerOldStamina { get { return playerOldStamina; } }

	/// <summary>
	/// 回復後のスタミナ (回復なしは null)
	/// </summary>
	public int? PlayerRecoveredStamina { get { return playerRecoveredStamina; } }

	/// <summary>
	/// 最大スタミナ
	/// </summary>
	public int PlayerMaxStamina { get { return playerMaxStamina; } }

	/// <summary>
	/// 結果表示用の最大スタミナ
	/// </summary>
	public int PlayerResultMaxStamina
	{
		get { return playerResultMaxStamina; }
		set { playerResultMaxStamina = value; }
	}

	/// <summary>
	/// 助っ人の名前
	/// </summary>
	public string HelperName { get { return helperName; } }

	/// <summary>
	/// 助っ人のレベル
	/// </summary>
	public int HelperLevel { get { return helperLevel; } }

	/// <summary>
	/// 獲得したユニット
	/// </summary>
	public List<UnitData> UnitList { get { return unitList; } }

	/// <summary>
	/// ドロップ報酬のモデル (画像のアセットパスと個数)
	/// </summary>
	public List<RewardModel> RewardModelList { get { return rewardModelList; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// The base class reads the shared reply fields, ResultCode among them; if that fails, this
		// class reads nothing.
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// Returning true tells the caller the reply was well formed. Every field keeps the
			// value it had before, which is its default on a fresh object.
			return true;
		}

		// クエストID
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_ID, out questId))
		{
			// Required keys are checked in order, so any field read before the missing key has
			// already been overwritten.
			return false;
		}

		// イベントクエストID (通常クエストは null) (任意)
		JsonConverter.TryParseNullableInt(dic, "event_quest_id", out eventQuestId);

		// 獲得したお金
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_MONEY, out addMoney))
		{
			return false;
		}

		// 獲得した経験値
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_EXP, out addExec))
		{
			return false;
		}

		// 最大スタミナの増加
		if (!JsonConverter.TryParseInt(dic, JsonKey.STAMINA_ADD, out addStaminaMax))
		{
			return false;
		}

		// クエスト前のスタミナ
		if (!JsonConverter.TryParseInt(dic, "old_stamina", out playerOldStamina))
		{
			return false;
		}

		// 回復後のスタミナ (回復なしは null) (任意)
		JsonConverter.TryParseNullableInt(dic, JsonKey.STAMINA, out playerRecoveredStamina);

		// 最大スタミナ
		if (!JsonConverter.TryParseInt(dic, JsonKey.MAX_STAMINA, out playerMaxStamina))
		{
			return false;
		}

		// 結果表示用の最大スタミナ (任意)
		JsonConverter.TryParseInt(dic, "result_max_stamina", out playerResultMaxStamina);

		// 助っ人の名前 (任意)
		JsonConverter.TryParseString(dic, "helper_name", out helperName);

		// 助っ人のレベル (任意)
		JsonConverter.TryParseInt(dic, "helper_level", out helperLevel);

		// 獲得したユニット (任意)
		unitList = new List<UnitData>();
		// A missing key and a value that is not a list both give null here. The null is replaced
		// with an empty list, so the loop runs zero times and unitList stays empty.
		IList unitListArray = dic.ContainsKey(JsonKey.QUEST_GET_UNITS) ? dic[JsonKey.QUEST_GET_UNITS] as IList : null;
		if (unitListArray == null)
		{
			unitListArray = new List<object>();
		}
		foreach (object value in unitListArray)
		{
			UnitData item = new UnitData();
			// The `as` cast turns a non-dictionary element into null before it reaches UnitData.
			// Any unit that fails aborts the parse, and the units before it stay in unitList.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			unitList.Add(item);
		}

		// ドロップ報酬のモデル (任意)
		rewardModelList = new List<RewardModel>();
		IList rewardArray = dic.ContainsKey("reward_models") ? dic["reward_models"] as IList : null;
		// The `??` gives the same empty-list handling as the unit loop above, so a reply without
		// reward_models leaves rewardModelList empty.
		foreach (object value in rewardArray ?? new List<object>())
		{
			Dictionary<string, object> row = value as Dictionary<string, object>;
			RewardModel model = new RewardModel();
			// The checks short-circuit: a null row fails before any parse runs. Each model needs
			// both asset_path and count, and both are written straight into the model's fields.
			if (row == null || !JsonConverter.TryParseString(row, "asset_path", out model.assetPath) || !JsonConverter.TryParseInt(row, "count", out model.Count))
			{
				return false;
			}
			rewardModelList.Add(model);
		}

		return true;
	}

	/// <summary>
	/// The output opens with the class name and the base text. Labelled fields follow only for an
	/// OK result, then the units, each in its own OutputText form.
	/// </summary>
	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_ID, questId));
			// A null int? boxes to null and is formatted as an empty string, so a regular quest
			// prints as "event_quest_id:".
			sb.AppendLine(string.Format("{0}:{1}", "event_quest_id", eventQuestId));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_MONEY, addMoney));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_EXP, addExec));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.STAMINA_ADD, addStaminaMax));
			sb.AppendLine(string.Format("{0}:{1}", "old_stamina", playerOldStamina));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.STAMINA, playerRecoveredStamina));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MAX_STAMINA, playerMaxStamina));
			sb.AppendLine(string.Format("{0}:{1}", "result_max_stamina", playerResultMaxStamina));
			sb.AppendLine(string.Format("{0}:{1}", "helper_name", helperName));
			sb.AppendLine(string.Format("{0}:{1}", "helper_level", helperLevel));
			sb.AppendLine(string.Format("{0}:[", JsonKey.QUEST_GET_UNITS));
			foreach (var item in unitList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
