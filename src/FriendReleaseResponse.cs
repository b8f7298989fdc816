// The game's reply class FriendReleaseResponse (missing from the first commit), written from its callers and the server stand-in's reply.

/// <summary>
/// フレンド解除のレスポンスデータ (friend_release): result only.
/// </summary>
public class FriendReleaseResponse : APIResponse
{
}
