/*
 * Reads one mission entry from a parsed JSON dictionary into read-only fields and can render it
 * back as one line of text. DeserializeResponse fills the fields in a fixed order and stops at the
 * first key that is missing or not an integer. A false return can therefore leave the earlier
 * fields already overwritten. OutputText prints whatever the fields hold at the time it is called.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 任務情報
/// </summary>
[Serializable]
public class MissionData
{
	protected int missionId;
	protected MissionTypes missionType = MissionTypes.Unknown;
	protected int count;
	protected MissionStatusTypes status = MissionStatusTypes.Unknown;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public MissionData() { }

	/// <summary>
	/// 任務ID (任務マスタの mission_id)
	/// </summary>
	public int MissionId { get { return missionId; } }

	/// <summary>
	/// 任務の種類
	/// </summary>
	public MissionTypes MissionType { get { return missionType; } }

	/// <summary>
	/// 進捗数
	/// </summary>
	public int Count { get { return count; } }

	/// <summary>
	/// 状態
	/// </summary>
	public MissionStatusTypes Status { get { return status; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		if (dic == null)
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.MISSION_ID, out missionId))
		{
			return false;
		}
		int type;
		if (!JsonConverter.TryParseInt(dic, JsonKey.MISSION_TYPE, out type))
		{
			return false;
		}
		// A type number the enum does not define is not a failure: 99, for example, is stored as
		// Unknown and parsing goes on to the count.
		missionType = Enum.IsDefined(typeof(MissionTypes), type) ? (MissionTypes)type : MissionTypes.Unknown;
		if (!JsonConverter.TryParseInt(dic, JsonKey.MISSION_COUNT, out count))
		{
			return false;
		}
		int statusValue;
		if (!JsonConverter.TryParseInt(dic, JsonKey.MISSION_STATUS, out statusValue))
		{
			return false;
		}
		// The status follows the same rule, so an undefined value becomes Unknown instead of
		// failing the entry.
		status = Enum.IsDefined(typeof(MissionStatusTypes), statusValue) ? (MissionStatusTypes)statusValue : MissionStatusTypes.Unknown;
		return true;
	}

	public virtual string OutputText()
	{
		return string.Format("{{{0}:{1},{2}:{3},{4}:{5},{6}:{7}}}", JsonKey.MISSION_ID, missionId, JsonKey.MISSION_TYPE, missionType, JsonKey.MISSION_COUNT, count, JsonKey.MISSION_STATUS, status);
	}
}
