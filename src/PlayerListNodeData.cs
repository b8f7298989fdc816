/// <summary>
/// プレイヤーリストのノードデータ (フレンド・申請・承認・助っ人)
/// </summary>
public class PlayerListNodeData
{
	/// <summary>
	/// Every property reads through this one FriendData, so a helper's values are seen through a
	/// FriendData built from them.
	/// </summary>
	private FriendData friend;

	/// <summary>
	/// The FriendData is kept by reference, so Friend returns the very object passed in.
	/// </summary>
	public PlayerListNodeData(FriendData friend)
	{
		this.friend = friend;
	}

	/// <summary>
	/// 助っ人はフレンドと同じ項目を持つ
	/// </summary>
	public PlayerListNodeData(QuestHelperData helper)
	{
		// Builds a new FriendData from the helper's values in the order that constructor takes
		// them, so no reference to the helper is kept.
		friend = new FriendData(helper.PlayerID, helper.NickName, helper.PlayerLevel, helper.ElapsedTime, helper.LeaderUnit, helper.IsFriend);
	}

	/// <summary>
	/// プレイヤーID
	/// </summary>
	public int Id { get { return friend.PlayerId; } }

	public string NickName { get { return friend.NickName; } }

	public int PlayerLevel { get { return friend.PlayerLevel; } }

	/// <summary>
	/// 最終ログインからの経過時間
	/// </summary>
	public int ElapsedTime { get { return friend.ElapsedTime; } }

	public UnitCoreData LeaderUnit { get { return friend.LeaderUnit; } }

	public bool IsFriend { get { return friend.IsFriend; } }

	/// <summary>
	/// このプレイヤーのフレンドデータ
	/// </summary>
	public FriendData Friend { get { return friend; } }
}
