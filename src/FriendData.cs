/*
 * Holds one player as friend-related replies describe them: id, nickname, level, minutes since
 * last login, friend flag and an optional leader unit. DeserializeResponse fills the fields from a
 * reply dictionary. FriendDataCopy builds a new instance whose leader carries the given character
 * data, using the full constructor. OutputText prints the fields as one brace-wrapped line. Parsed
 * instances start from the empty constructor.
 */
using System.Collections.Generic;

/// <summary>
/// フレンド情報
/// </summary>
[System.Serializable]
public class FriendData
{
	protected int playerId;
	protected string nickName;
	protected int playerLevel;
	protected int elapsedTime;
	protected UnitCoreData leaderUnit;
	protected bool isFriend;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public FriendData() { }

	public FriendData(int playerId, string nickName, int playerLevel, int elapsedTime, UnitCoreData leaderUnit, bool isFriend)
	{
		this.playerId = playerId;
		this.nickName = nickName;
		this.playerLevel = playerLevel;
		this.elapsedTime = elapsedTime;
		this.leaderUnit = leaderUnit;
		this.isFriend = isFriend;
	}

	/// <summary>
	/// プレイヤーID
	/// </summary>
	public int PlayerId { get { return playerId; } }

	/// <summary>
	/// ニックネーム
	/// </summary>
	public string NickName { get { return nickName; } }

	/// <summary>
	/// プレイヤーレベル
	/// </summary>
	public int PlayerLevel { get { return playerLevel; } }

	/// <summary>
	/// 最終ログインからの経過時間 (分)
	/// </summary>
	public int ElapsedTime { get { return elapsedTime; } }

	/// <summary>
	/// リーダーユニット (なければ null)
	/// </summary>
	public UnitCoreData LeaderUnit { get { return leaderUnit; } }

	/// <summary>
	/// フレンドか
	/// </summary>
	public bool IsFriend { get { return isFriend; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// リーダーユニットにマスタ情報を付けたコピー
	/// </summary>
	public FriendData FriendDataCopy(UnitCharacterData unitCharacter)
	{
		UnitCoreData leader = null;
		if (leaderUnit != null)
		{
			// The leader is rebuilt field by field rather than shared, so the copy's leader holds
			// unitCharacter while this instance's leader stays as it was. A missing leader stays
			// null in the copy.
			leader = new UnitCoreData(leaderUnit.UnitID, leaderUnit.TypeID, leaderUnit.Level, leaderUnit.Hp, leaderUnit.Attack, leaderUnit.Heal,
				leaderUnit.HpAdd, leaderUnit.AttackAdd, leaderUnit.HealAdd, leaderUnit.Ambition, unitCharacter);
		}
		return new FriendData(playerId, nickName, playerLevel, elapsedTime, leader, isFriend);
	}

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// Each required field is written through its out argument as it is read. A false return
		// partway therefore leaves the fields before the failure already overwritten.
		if (dic == null)
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.PLAYER_ID, out playerId))
		{
			return false;
		}
		if (!JsonConverter.TryParseString(dic, JsonKey.FRIEND_NAME, out nickName))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.PLAYER_LEVEL, out playerLevel))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.ELAPSED_TIME, out elapsedTime))
		{
			return false;
		}
		// 任意: フレンドフラグ
		JsonConverter.TryParseBool(dic, JsonKey.FRIEND_FLG, out isFriend);

		// A player without a leader sends null or no leader_unit.
		leaderUnit = null;
		// A leader_unit that is present but not a dictionary is treated like a missing one and
		// leaves leaderUnit null. Only a dictionary that UnitCoreData rejects fails the parse.
		Dictionary<string, object> leader = dic.ContainsKey(JsonKey.LEADER_UNIT) ? dic[JsonKey.LEADER_UNIT] as Dictionary<string, object> : null;
		if (leader != null)
		{
			leaderUnit = new UnitCoreData();
			if (!leaderUnit.DeserializeResponse(leader))
			{
				return false;
			}
		}
		return true;
	}

	public virtual string OutputText()
	{
		// Doubled braces print literal braces, so the result reads like {KEY:value,...} with the
		// JsonKey names in order. A missing leader prints the word null.
		return string.Format("{{{0}:{1},{2}:{3},{4}:{5},{6}:{7},{8}:{9},{10}:{11}}}",
			JsonKey.PLAYER_ID, playerId, JsonKey.FRIEND_NAME, nickName, JsonKey.PLAYER_LEVEL, playerLevel, JsonKey.ELAPSED_TIME, elapsedTime,
			JsonKey.FRIEND_FLG, isFriend, JsonKey.LEADER_UNIT, leaderUnit == null ? "null" : leaderUnit.OutputText());
	}
}
