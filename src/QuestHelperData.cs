/// <summary>
/// クエスト助っ人情報 (get_quest_friend): the same record as a friend's, read as a helper.
/// </summary>
[System.Serializable]
public class QuestHelperData : FriendData
{
	/// <summary>
	/// プレイヤーID
	/// </summary>
	public int PlayerID { get { return playerId; } }

	/// <summary>
	/// 装備中のアクセサリー (なければ null)。This game has no accessories, so a helper never carries one.
	/// </summary>
	public int? AccessoryId { get { return null; } }
}
