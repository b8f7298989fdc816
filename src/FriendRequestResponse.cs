/// <summary>
/// フレンド申請のレスポンスデータ (friend_request): result only.
/// </summary>
public class FriendRequestResponse : APIResponse
{
}
