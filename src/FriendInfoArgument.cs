/// <summary>
/// プレイヤー情報の引数
/// </summary>
public class FriendInfoArgument : ContentsArgument
{
	public int PlayerId { get; private set; }
	public string NickName { get; private set; }
	public int PlayerLevel { get; private set; }
	public FriendInfoTypes InfoType { get; private set; }
	public UnitCoreData LeaderUnit { get; private set; }
	public FriendData Friend { get; private set; }

	/// <summary>
	/// リストのプレイヤーから (null なら種類だけ)
	/// </summary>
	public void SetData(PlayerListNodeData data, FriendInfoTypes infoType)
	{
		// A null list node forwards null, so only the info type is set.
		SetData(data == null ? null : data.Friend, infoType);
	}

	/// <summary>
	/// フレンドデータから (null なら種類だけ)
	/// </summary>
	public void SetData(FriendData data, FriendInfoTypes infoType)
	{
		InfoType = infoType;
		Friend = data;
		// With null data, Friend becomes null, but PlayerId, NickName, PlayerLevel and LeaderUnit
		// keep whatever an earlier SetData stored. On a fresh argument these are the defaults.
		if (data == null)
		{
			return;
		}
		PlayerId = data.PlayerId;
		NickName = data.NickName;
		PlayerLevel = data.PlayerLevel;
		LeaderUnit = data.LeaderUnit;
	}
}
