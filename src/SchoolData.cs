/*
 * Holds one school's position, ID, release flag, quest list and master row. The class is filled
 * either by the constructor or by DeserializeResponse from a reply dictionary; the master row is
 * attached separately through SetMasterData. SchoolDataCopy builds a new quest list from each
 * quest's QuestDataCopy but passes on the same master row reference. AllQuestClear reports whether
 * no quest is left uncleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// スクール情報
/// </summary>
[Serializable]
public class SchoolData
{
	protected int index;
	protected int schoolID;
	protected bool isRelease;
	protected Entity_SchoolMaster.Param schoolMasterData;
	protected List<QuestData> questList = new List<QuestData>();

	//==============================================================================
	// プロパティ
	//==============================================================================
	public SchoolData() { }

	/// <summary>
	/// The list reference is stored as given, so the caller and this object share the list.
	/// </summary>
	public SchoolData(int index, int schoolId, bool isRelease, List<QuestData> questList, Entity_SchoolMaster.Param masterData)
	{
		this.index = index;
		schoolID = schoolId;
		this.isRelease = isRelease;
		this.questList = questList;
		schoolMasterData = masterData;
	}

	/// <summary>
	/// 順番
	/// </summary>
	public int Index { get { return index; } }

	/// <summary>
	/// スクールID
	/// </summary>
	public int SchoolID { get { return schoolID; } }

	/// <summary>
	/// 解除状態
	/// </summary>
	public bool IsRelease { get { return isRelease; } }

	/// <summary>
	/// クエストリスト
	/// </summary>
	public List<QuestData> QuestList { get { return questList; } }

	/// <summary>
	/// スクールマスタ
	/// </summary>
	public Entity_SchoolMaster.Param SchoolMasterData { get { return schoolMasterData; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// マスタ情報の設定
	/// </summary>
	public void SetMasterData(Entity_SchoolMaster.Param masterData)
	{
		schoolMasterData = masterData;
	}

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic, int index)
	{
		// A null dictionary fails before any field changes.
		if (dic == null)
		{
			return false;
		}
		// The index comes from the caller rather than the reply. It is set even if the parse then
		// fails.
		this.index = index;
		if (!JsonConverter.TryParseInt(dic, JsonKey.SCHOOL_ID, out schoolID))
		{
			return false;
		}
		if (!JsonConverter.TryParseBool(dic, JsonKey.RELEASE_FLG, out isRelease))
		{
			return false;
		}

		questList = new List<QuestData>();
		IList questArray = dic.ContainsKey(JsonKey.QUEST) ? dic[JsonKey.QUEST] as IList : null;
		// The quest key is required; an empty array is accepted and gives an empty list.
		if (questArray == null)
		{
			return false;
		}
		foreach (object questValue in questArray)
		{
			QuestData quest = new QuestData();
			if (!quest.DeserializeResponse(questValue as Dictionary<string, object>))
			{
				return false;
			}
			questList.Add(quest);
		}
		return true;
	}

	/// <summary>
	/// データをコピーして新規インスタンスを生成
	/// </summary>
	public SchoolData SchoolDataCopy()
	{
		List<QuestData> copyList = new List<QuestData>();
		foreach (QuestData quest in questList)
		{
			copyList.Add(quest.QuestDataCopy());
		}
		// The copy shares schoolMasterData with this instance, while the quests come from
		// QuestDataCopy.
		return new SchoolData(index, schoolID, isRelease, copyList, schoolMasterData);
	}

	/// <summary>
	/// 全クエストをクリアしているか
	/// </summary>
	public bool AllQuestClear()
	{
		// A null list counts as all clear.
		if (questList == null)
		{
			return true;
		}
		// This is true when no quest is uncleared. For an empty list Exists returns false, so the
		// result is true.
		return !questList.Exists((x) => { return !x.IsClear; });
	}
}
