/// <summary>
/// フレンド(助っ人)のスラマー詳細の引数
/// </summary>
public class FriendSlammerDetailArgument : ContentsArgument
{
	/// <summary>
	/// The player list node, including its FriendData, that this argument carries.
	/// </summary>
	public PlayerListNodeData FriendData { get; set; }
}
