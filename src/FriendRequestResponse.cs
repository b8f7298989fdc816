// The game's reply class FriendRequestResponse (missing from the first commit), written from its callers and the server stand-in's reply.

/// <summary>
/// フレンド申請のレスポンスデータ (friend_request): result only.
/// </summary>
public class FriendRequestResponse : APIResponse
{
}
