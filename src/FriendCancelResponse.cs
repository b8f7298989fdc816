/// <summary>
/// フレンド申請の取り消しのレスポンスデータ (friend_cancel): result only.
/// </summary>
public class FriendCancelResponse : APIResponse
{
}
