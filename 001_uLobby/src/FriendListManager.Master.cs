/*
 * Manages friend lists and pending invitations for logged-in accounts. Each list is loaded once
 * into a per-account cache, either from the friendLists bucket or as a new FriendList for the
 * account, and every change is written back with Save. Friendship is kept symmetric by updating
 * both accounts' lists. Tell forwards each change as an RPC only to accounts that have a logged-in
 * peer. Master calls report through the Request, with SetException on failure and
 * RaiseDoneIfNeeded on success.
 */
using System.Collections.Generic;

namespace uLobby
{
	public partial class FriendListManager
	{
		/// <summary>
		/// Creates the cache that Load fills and the bucket that Save writes to, before any Master
		/// call uses them.
		/// </summary>
		static FriendListManager()
		{
			s_cache.friendRecords = new Dictionary<AccountID, FriendList>();
			s_cache.friendBucket = new uGameDB.Bucket("friendLists");
		}

		public static partial class Master
		{
			/// <summary>
			/// Makes the two accounts friends of each other and tells both peers that are online.
			/// </summary>
			internal static void AddFriend(LobbyPeer peer, Request request, Account friend)
			{
				// This is the caller's own list; the peer must be logged in, since loggedInAccount
				// is dereferenced.
				FriendList list = Load(peer.loggedInAccount.id);
				// Only the id is taken from the argument; the stored record supplies the rest of
				// the account.
				friend = AccountManager.Master.FindAccount(friend.id);
				if (friend == null || list.FindFriend(friend.id) != null)
				{
					// A missing account gives Unknown, and an existing entry gives AlreadyFriends.
					request.SetException(new FriendListException(friend == null ? FriendListError.Unknown : FriendListError.AlreadyFriends));
					return;
				}
				// Both lists are updated, so each names the other and each online owner gets
				// OnFriendAdded.
				Befriend(list, friend);
				Befriend(Load(friend.id), peer.loggedInAccount);
				request.RaiseDoneIfNeeded();
			}

			internal static void RemoveFriend(LobbyPeer peer, Request request, Account friend)
			{
				FriendList list = Load(peer.loggedInAccount.id);
				// The lookup is in the caller's list, and the stored FriendInfo's account is used
				// below, not the argument.
				FriendInfo info = list.FindFriend(friend.id);
				if (info == null)
				{
					request.SetException(new FriendListException(FriendListError.Unknown));
					return;
				}
				Unfriend(list, info.account);
				Unfriend(Load(info.account.id), peer.loggedInAccount);
				request.RaiseDoneIfNeeded();
			}

			/// <summary>
			/// The invitation is kept in the recipient's list until it is accepted or declined.
			/// </summary>
			internal static void SendFriendInvitation(LobbyPeer peer, Request request, Account recipient)
			{
				// As in AddFriend, the recipient is re-read by id, and an invitation to someone
				// already in the sender's list is refused.
				recipient = AccountManager.Master.FindAccount(recipient.id);
				if (recipient == null || Load(peer.loggedInAccount.id).FindFriend(recipient.id) != null)
				{
					request.SetException(new FriendListException(recipient == null ? FriendListError.Unknown : FriendListError.AlreadyFriends));
					return;
				}
				var invitation = new FriendInvitation(peer.loggedInAccount, recipient);
				// The invitation lives in the recipient's list, so it is saved under the
				// recipient's id.
				FriendList list = Load(recipient.id);
				list.AddInvitation(invitation);
				Save(list);
				Tell(recipient, "OnFriendInvitationReceived", invitation);
				request.RaiseDoneIfNeeded();
			}

			internal static void AcceptFriendInvitation(LobbyPeer peer, Request request, FriendInvitation invitation, bool accept)
			{
				FriendList list = Load(peer.loggedInAccount.id);
				// The argument is replaced by the copy held in the caller's list; one not found
				// there fails as Unknown.
				invitation = list.FindInvitation(invitation);
				if (invitation == null)
				{
					request.SetException(new FriendListException(FriendListError.Unknown));
					return;
				}
				// The invitation is removed and saved before any answer is sent, so a second
				// answer finds nothing and fails as Unknown.
				list.EliminateInvitation(invitation);
				Save(list);
				LobbyMessage.InvokeFor(peer, s_cache, "OnFriendInvitationRemoved", invitation);
				Tell(invitation.inviter, accept ? "OnFriendInvitationAccepted" : "OnFriendInvitationDeclined", invitation);
				// On accept, AddFriend completes or fails the request, with the inviter as the new
				// friend.
				if (accept)
					AddFriend(peer, request, invitation.inviter);
				else
					request.RaiseDoneIfNeeded();
			}

			internal static void DeclineFriendInvitation(LobbyPeer peer, Request request, FriendInvitation invitation)
			{
				// This follows the same path with accept set to false: the invitation is removed
				// and the inviter is told OnFriendInvitationDeclined.
				AcceptFriendInvitation(peer, request, invitation, false);
			}

			/// <summary>
			/// On log-in the peer gets its friend list and its online friends hear of it; on log-out they hear too.
			/// </summary>
			internal static void OnLoggedInAccountChanged(LobbyPeer peer, Account old)
			{
				// Friends of the old account hear of the log-out first, even when a new account is
				// logged in on the same peer.
				if (old != null)
					foreach (FriendInfo friend in Load(old.id).GetFriends())
						Tell(friend.account, "OnFriendLoggedOut", old);
				if (peer.loggedInAccount == null)
					return;

				FriendList list = Load(peer.loggedInAccount.id);
				foreach (FriendInfo friend in list.GetFriends())
				{
					// Each cached FriendInfo has its online flag recomputed from the current peer
					// map.
					friend.SetOnline(AccountManager.Master.FindPeer(friend.account.id) != null);
					Tell(friend.account, "OnFriendLoggedIn", peer.loggedInAccount);
				}
				LobbyMessage.InvokeFor(peer, s_cache, "OnFriendListLoaded", list);
			}

			static void Befriend(FriendList list, Account friend)
			{
				// The online state is taken at the moment of befriending.
				var info = new FriendInfo(friend, AccountManager.Master.FindPeer(friend.id) != null);
				list.AddFriend(info);
				Save(list);
				Tell(list.account, "OnFriendAdded", info);
			}

			static void Unfriend(FriendList list, Account friend)
			{
				list.RemoveFriend(friend.id);
				Save(list);
				Tell(list.account, "OnFriendRemoved", friend);
			}

			/// <summary>
			/// Offline accounts get nothing here; they receive their list through
			/// OnFriendListLoaded at their next log-in.
			/// </summary>
			static void Tell(Account account, string name, object arg)
			{
				LobbyPeer peer = AccountManager.Master.FindPeer(account.id);
				if (peer != null)
					LobbyMessage.InvokeFor(peer, s_cache, name, arg);
			}

			static FriendList Load(AccountID id)
			{
				FriendList list;
				// The cache hands back the same FriendList object, so in-place changes are seen by
				// every later call.
				if (s_cache.friendRecords.TryGetValue(id, out list))
					return list;
				uGameDB.GetRequest record = s_cache.friendBucket.Get(id.value);
				// A missing record yields a new list owned by the account found for this id.
				list = record.isSuccessful ? record.GetValue().Read<FriendList>() : new FriendList(AccountManager.Master.FindAccount(id));
				s_cache.friendRecords[id] = list;
				return list;
			}

			static void Save(FriendList list)
			{
				var record = new uGameDB.BitStream(true);
				record.Write(list);
				// The list is stored under its owner's id value, the same key Load reads.
				s_cache.friendBucket.Set(list.account.id.value, record);
			}
		}
	}
}
