/*
 * Holds one quest's state from the server together with its master row. DeserializeResponse fills
 * only the server fields, so the master row comes from the constructor or SetMasterData.
 * QuestDataCopy gives a new instance with the same values, and OutputText prints the server fields
 * on one line.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// クエスト情報
/// </summary>
[Serializable]
public class QuestData
{
	protected int questID;
	protected bool isRelease;
	protected bool isClear;
	protected int needStamina;
	protected QuestAchievementTypes achievement;
	/// <summary>
	/// Not read or written by DeserializeResponse or OutputText; it stays as set by the constructor
	/// or SetMasterData.
	/// </summary>
	protected Entity_QuestMaster.Param questMasterData;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public QuestData() { }

	public QuestData(int questId, bool isRelease, bool isClear, int needStamina, QuestAchievementTypes achievement, Entity_QuestMaster.Param masterData)
	{
		questID = questId;
		this.isRelease = isRelease;
		this.isClear = isClear;
		this.needStamina = needStamina;
		this.achievement = achievement;
		questMasterData = masterData;
	}

	/// <summary>
	/// クエストID
	/// </summary>
	public int QuestID { get { return questID; } }

	/// <summary>
	/// 解放されているか
	/// </summary>
	public bool IsRelease { get { return isRelease; } }

	/// <summary>
	/// クリア済みか
	/// </summary>
	public bool IsClear { get { return isClear; } }

	/// <summary>
	/// 消費スタミナ
	/// </summary>
	public int NeedStamina { get { return needStamina; } }

	/// <summary>
	/// 達成度
	/// </summary>
	public QuestAchievementTypes Achievement { get { return achievement; } }

	/// <summary>
	/// クエストマスタ
	/// </summary>
	public Entity_QuestMaster.Param QuestMasterData { get { return questMasterData; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// マスタ情報の設定
	/// </summary>
	public void SetMasterData(Entity_QuestMaster.Param masterData)
	{
		questMasterData = masterData;
	}

	/// <summary>
	/// データをコピーして新規インスタンスを生成
	/// </summary>
	public QuestData QuestDataCopy()
	{
		// Setting master data on the copy later does not change this instance's field.
		return new QuestData(questID, isRelease, isClear, needStamina, achievement, questMasterData);
	}

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		if (dic == null)
		{
			return false;
		}
		// Fields are read in order, and false comes back at the first missing or bad one, with the
		// earlier fields already overwritten.
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_ID, out questID))
		{
			return false;
		}
		if (!JsonConverter.TryParseBool(dic, JsonKey.RELEASE_FLG, out isRelease))
		{
			return false;
		}
		if (!JsonConverter.TryParseBool(dic, JsonKey.QUEST_CLEAR_FLG, out isClear))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_NEED_STAMINA, out needStamina))
		{
			return false;
		}
		int achieve;
		if (!JsonConverter.TryParseInt(dic, JsonKey.QUEST_ACHIEVEMENT, out achieve))
		{
			return false;
		}
		// Example: an achievement of 7 that the enum does not define becomes None, and the parse
		// still succeeds.
		achievement = Enum.IsDefined(typeof(QuestAchievementTypes), achieve) ? (QuestAchievementTypes)achieve : QuestAchievementTypes.None;
		return true;
	}

	public virtual string OutputText()
	{
		// The doubled braces print literal braces; the master data is left out.
		return string.Format("{{{0}:{1},{2}:{3},{4}:{5},{6}:{7},{8}:{9}}}", JsonKey.QUEST_ID, questID, JsonKey.RELEASE_FLG, isRelease,
			JsonKey.QUEST_CLEAR_FLG, isClear, JsonKey.QUEST_NEED_STAMINA, needStamina, JsonKey.QUEST_ACHIEVEMENT, achievement);
	}
}
