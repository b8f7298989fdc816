using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// クエストクリアのレスポンスデータ (quest_result_clear): the result plus level change, friend frame and the next quest released.
/// </summary>
public class QuestResultClearResponse : QuestResultResponse
{
	protected int levelBefore;
	protected int levelAfter;
	protected int friendFrameAdd;
	protected int achievement;
	protected int? nextAreaId;
	protected int? nextSchoolId;
	protected int? nextQuestId;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// クエスト前のレベル
	/// </summary>
	public int LevelBefore { get { return levelBefore; } }

	/// <summary>
	/// クエスト後のレベル
	/// </summary>
	public int LevelAfter { get { return levelAfter; } }

	/// <summary>
	/// フレンド枠の増加
	/// </summary>
	public int FriendFrameAdd { get { return friendFrameAdd; } }

	/// <summary>
	/// 達成度
	/// </summary>
	public int Achievement { get { return achievement; } }

	/// <summary>
	/// 次に解放されたエリア (なければ null)
	/// </summary>
	public int? NextAreaId { get { return nextAreaId; } }

	/// <summary>
	/// 次に解放されたスクール (なければ null)
	/// </summary>
	public int? NextSchoolId { get { return nextSchoolId; } }

	/// <summary>
	/// 次に解放されたクエスト (なければ null)
	/// </summary>
	public int? NextQuestId { get { return nextQuestId; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			return true;
		}

		// クエスト前のレベル
		if (!JsonConverter.TryParseInt(dic, JsonKey.BEFORE_LEVEL, out levelBefore))
		{
			return false;
		}

		// クエスト後のレベル
		if (!JsonConverter.TryParseInt(dic, JsonKey.AFTER_LEVEL, out levelAfter))
		{
			return false;
		}

		// フレンド枠の増加 (任意)
		JsonConverter.TryParseInt(dic, JsonKey.FRIEND_FRAME_ADD, out friendFrameAdd);

		// 達成度 (任意)
		JsonConverter.TryParseInt(dic, JsonKey.QUEST_ACHIEVEMENT, out achievement);

		// 次に解放されたエリア (なければ null) (任意)
		JsonConverter.TryParseNullableInt(dic, JsonKey.NEXT_AREA_ID, out nextAreaId);

		// 次に解放されたスクール (なければ null) (任意)
		JsonConverter.TryParseNullableInt(dic, JsonKey.NEXT_SCHOOL_ID, out nextSchoolId);

		// 次に解放されたクエスト (なければ null) (任意)
		JsonConverter.TryParseNullableInt(dic, JsonKey.NEXT_QUEST_ID, out nextQuestId);

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.BEFORE_LEVEL, levelBefore));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.AFTER_LEVEL, levelAfter));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FRIEND_FRAME_ADD, friendFrameAdd));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.QUEST_ACHIEVEMENT, achievement));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.NEXT_AREA_ID, nextAreaId));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.NEXT_SCHOOL_ID, nextSchoolId));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.NEXT_QUEST_ID, nextQuestId));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
