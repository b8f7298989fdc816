// The game's screen argument FriendSlammerDetailArgument (missing from the first commit), written from its callers: the listed player whose leader unit is shown.

/// <summary>
/// フレンド(助っ人)のスラマー詳細の引数
/// </summary>
public class FriendSlammerDetailArgument : ContentsArgument
{
	public PlayerListNodeData FriendData { get; set; }
}
