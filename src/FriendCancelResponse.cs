// The game's reply class FriendCancelResponse (missing from the first commit), written from its callers and the server stand-in's reply.

/// <summary>
/// フレンド申請の取り消しのレスポンスデータ (friend_cancel): result only.
/// </summary>
public class FriendCancelResponse : APIResponse
{
}
