/// <summary>
/// フレンド解除のレスポンスデータ (friend_release): result only.
/// </summary>
public class FriendReleaseResponse : APIResponse
{
}
