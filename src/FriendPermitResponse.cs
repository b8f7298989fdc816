/// <summary>
/// フレンド承認のレスポンスデータ (friend_permit_ok, friend_permit_ng): the new friend when accepted, as a
/// search answers a player; a rejection carries none.
/// </summary>
public class FriendPermitResponse : FriendSearchResponse
{
	protected override bool FriendInfoRequired { get { return false; } }
}
