// Stand-in for the game server: the friend requests (search, request, cancel, release, accept, reject)
// between real players of the state, with the friend limits and the error codes the game's friend screens check.
using System.Collections.Generic;

namespace GameServer {

	/// <summary>
	/// A friendship is kept on both players (Player.Friends); a request lives on its sender only
	/// (Player.SentRequests) and the receiver sees it as incoming (friend_list's confirm_list).
	/// A player's friend slots are its friends plus the requests it has sent (a request keeps a slot until answered).
	/// </summary>
	public static class FriendApi {

		/// <summary>Friends and sent requests: the slots in use against MaxFriendCount.</summary>
		public static int UsedFriendSlots(Player p) { return p.Friends.Count + p.SentRequests.Count; }

		/// <summary>The player named by target_player_id (NG InvalidUser when unknown or the player itself).</summary>
		static Player Target(ApiRequest request, Player p) {
			Player target = request.State.FindPlayer(request.Int("target_player_id"));
			if (target == null || target == p) throw new ApiError(ErrorCode.InvalidUser);
			return target;
		}

		//==============================================================================
		// API
		//==============================================================================

		/// <summary>The player with this user id, as a friend entry. NG InvalidUser when none (or the player itself).</summary>
		[Api("friend_search")]
		static Dictionary<string, object> FriendSearch(ApiRequest request) {
			Player p = request.Player;
			Player found = request.State.FindByUserId(request.Str("user_id").Trim());
			if (found == null || found == p) throw new ApiError(ErrorCode.InvalidUser);
			return new Dictionary<string, object> { { "friend_info", ListApi.PlayerJson(found, p.Friends.Contains(found.PlayerId)) } };
		}

		/// <summary>Sends a request. NG InvalidUser (no such player), AlreadyFriend (friends, or a request already sent),
		/// FriendFrameMax (the sender's slots are full), OppFriendFrameMax (the receiver's friends are full).</summary>
		[Api("friend_request")]
		static Dictionary<string, object> FriendRequest(ApiRequest request) {
			Player p = request.Player;
			Player target = Target(request, p);
			if (p.Friends.Contains(target.PlayerId) || p.SentRequests.Contains(target.PlayerId)) throw new ApiError(ErrorCode.AlreadyFriend);
			if (UsedFriendSlots(p) >= p.MaxFriendCount) throw new ApiError(ErrorCode.FriendFrameMax);
			if (target.Friends.Count >= target.MaxFriendCount) throw new ApiError(ErrorCode.OppFriendFrameMax);
			p.SentRequests.Add(target.PlayerId);
			return null;
		}

		/// <summary>Withdraws a sent request. NG PermitFriend when it was accepted meanwhile, RejectFriend when it is
		/// gone otherwise (rejected: the game then drops it as cancelled).</summary>
		[Api("friend_cancel")]
		static Dictionary<string, object> FriendCancel(ApiRequest request) {
			Player p = request.Player;
			Player target = Target(request, p);
			if (!p.SentRequests.Remove(target.PlayerId)) {
				throw new ApiError(p.Friends.Contains(target.PlayerId) ? ErrorCode.PermitFriend : ErrorCode.RejectFriend);
			}
			return null;
		}

		/// <summary>Ends a friendship on both sides. NG InvalidUser when the two are not friends.</summary>
		[Api("friend_release")]
		static Dictionary<string, object> FriendRelease(ApiRequest request) {
			Player p = request.Player;
			Player target = Target(request, p);
			if (!p.Friends.Remove(target.PlayerId)) throw new ApiError(ErrorCode.InvalidUser);
			target.Friends.Remove(p.PlayerId);
			return null;
		}

		/// <summary>Accepts the target's request: both become friends, and the new friend is answered. NG PermitFriend
		/// (already friends), OppCancelFriend (the request was withdrawn), FriendFrameMax / OppFriendFrameMax (no room).</summary>
		[Api("friend_permit_ok")]
		static Dictionary<string, object> FriendPermitOK(ApiRequest request) {
			Player p = request.Player;
			Player target = Target(request, p);
			if (p.Friends.Contains(target.PlayerId)) throw new ApiError(ErrorCode.PermitFriend);
			if (!target.SentRequests.Contains(p.PlayerId)) throw new ApiError(ErrorCode.OppCancelFriend);
			// A request of its own to the same player is answered by the friendship and frees its slot.
			int used = UsedFriendSlots(p) - (p.SentRequests.Contains(target.PlayerId) ? 1 : 0);
			if (used >= p.MaxFriendCount) throw new ApiError(ErrorCode.FriendFrameMax);
			if (target.Friends.Count >= target.MaxFriendCount) throw new ApiError(ErrorCode.OppFriendFrameMax);
			target.SentRequests.Remove(p.PlayerId);
			p.SentRequests.Remove(target.PlayerId);
			p.Friends.Add(target.PlayerId);
			target.Friends.Add(p.PlayerId);
			return new Dictionary<string, object> { { "friend_info", ListApi.PlayerJson(target, true) } };
		}

		/// <summary>Rejects the target's request. NG OppCancelFriend when it was withdrawn.</summary>
		[Api("friend_permit_ng")]
		static Dictionary<string, object> FriendPermitNG(ApiRequest request) {
			Player p = request.Player;
			Player target = Target(request, p);
			if (!target.SentRequests.Remove(p.PlayerId)) throw new ApiError(ErrorCode.OppCancelFriend);
			return null;
		}
	}
}
