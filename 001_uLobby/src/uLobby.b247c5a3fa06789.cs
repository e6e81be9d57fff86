/*
 * The friend system's request and notification side. Public calls reject null, then send a named
 * lobby message through s_cache. On the receiving side, the RPC handlers look up the sending peer
 * and hand the request, with a response handle, to Master. Notification RPCs update the cached
 * FriendList and then raise the matching static event. _RPCOnFriendListLoaded sets both
 * currentRecord and friendList, and later notifications dereference them, so that load must arrive
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace uLobby
{
	/// <summary>
	/// Friend list manager.
	/// </summary>
	public partial class FriendListManager : ILobbyModule
	{
		/// <summary>
		/// Start and Stop must be paired, or Master's handler stays subscribed to the static
		/// login-change event after the module stops.
		/// </summary>
		void ILobbyModule.Start()
		{
			LobbyPeer.s_onLoggedInAccountChanged += FriendListManager.Master.OnLoggedInAccountChanged;
		}

		void ILobbyModule.Stop()
		{
			LobbyPeer.s_onLoggedInAccountChanged -= FriendListManager.Master.OnLoggedInAccountChanged;
		}

		#region Master

		public static partial class Master
		{
		}
		#endregion

		#region Local

		/// <summary>
		/// Shared by every static method here; friendList stays null until _RPCOnFriendListLoaded,
		/// and isFriendListLoaded tests exactly that.
		/// </summary>
		static FriendListState s_cache = new FriendListState();


		/// <summary>
		/// currentRecord takes invitation changes and friendList takes friend changes; the load
		/// handler points both at the same object, so both kinds of change land in one list.
		/// </summary>
		sealed class FriendListState
		{
			/// <summary>
			/// Records are keyed by AccountID, so each account maps to at most one FriendList.
			/// </summary>
			public Dictionary<AccountID, FriendList> friendRecords;
			public uGameDB.Bucket friendBucket;
			public FriendList friendList;
			public FriendList currentRecord;
			public bool isLoaded;
		}

		#region Add

		public static void AddFriend(IAccount friend)
		{
			if (friend == null)
				throw new ArgumentNullException("friend");

			// The account goes out through Identity.Create; _RPCAddFriend receives it as an
			// AccountID and wraps it in a new Account before calling Master.
			LobbyMessage.Invoke(FriendListManager.s_cache, "AddFriend", Identity.Create(friend));
		}


		[RPC]
		protected static void _RPCAddFriend(AccountID friendID, LobbyMessageInfo info)
		{
			LobbyPeer peer;
			// A message whose sender has no LobbyPeer is dropped here, before Master is reached.
			if (!LobbyPeer.TryFind(info.sender, out peer))
				return;

			// The Account is built from the id alone, so no other field from the sender reaches
			// Master.
			FriendListManager.Master.AddFriend(peer, peer.RequestOrRespond("AddFriend", info.sender), new Account(friendID));
		}
		#endregion
		#region Removal

		public static void RemoveFriend(IAccount friend)
		{
			if (friend == null)
				throw new ArgumentNullException("friend");

			LobbyMessage.Invoke(FriendListManager.s_cache, "RemoveFriend", Identity.Create(friend));
		}


		[RPC]
		protected static void _RPCRemoveFriend(AccountID friendID, LobbyMessageInfo info)
		{
			LobbyPeer peer;
			if (!LobbyPeer.TryFind(info.sender, out peer))
				return;

			// Same forwarding as _RPCAddFriend, with the friend rebuilt from its id.
			FriendListManager.Master.RemoveFriend(peer, peer.RequestOrRespond("RemoveFriend", info.sender), new Account(friendID));
		}
		#endregion
		#region Invitation Sending

		public static void SendFriendInvitation(IAccount recipient)
		{
			if (recipient == null)
				throw new ArgumentNullException("recipient");

			LobbyMessage.Invoke(FriendListManager.s_cache, "SendFriendInvitation", Identity.Create(recipient));
		}


		[RPC]
		protected static void _RPCSendFriendInvitation(AccountID recipientID, LobbyMessageInfo info)
		{
			LobbyPeer peer;
			if (!LobbyPeer.TryFind(info.sender, out peer))
				return;

			// The recipient is rebuilt from its id, as in the add and remove handlers.
			FriendListManager.Master.SendFriendInvitation(peer, peer.RequestOrRespond("SendFriendInvitation", info.sender), new Account(recipientID));
		}


		//client接收到好友请求们,添加进cache记忆库
		[RPC]
		protected static void _RPCOnFriendInvitationReceived(FriendInvitation invitation)
		{
			// Requires a loaded friend list: currentRecord is null until _RPCOnFriendListLoaded
			// sets it, and this call dereferences it.
			FriendListManager.s_cache.currentRecord.AddInvitation(invitation);
			// Handlers run after the cache change, so they already see the invitation in the list.
			if (FriendListManager.s_OnFriendInvitationReceived != null)
				FriendListManager.s_OnFriendInvitationReceived(invitation);
		}
		#endregion
		#region Invitation Accepting

		/// <summary>
		/// Reached through FriendInvitation.Accept; the whole invitation is sent, so the receiving
		/// handler gets both accounts rather than a single id.
		/// </summary>
		internal static void AcceptInvitationLocally(FriendInvitation invitation)
		{
			if (invitation == null)
				throw new ArgumentNullException("invitation");

			LobbyMessage.Invoke(FriendListManager.s_cache, "AcceptFriendInvitation", Identity.Create(invitation));
		}


		[RPC]
		protected static void _RPCAcceptFriendInvitation(FriendInvitation invitation, LobbyMessageInfo info)
		{
			LobbyPeer peer;
			if (!LobbyPeer.TryFind(info.sender, out peer))
				return;

			// Unlike the decline path, Master receives an extra true argument here.
			FriendListManager.Master.AcceptFriendInvitation(peer, peer.RequestOrRespond("AcceptFriendInvitation", info.sender), invitation, true);
		}
		#endregion
		#region Invitation Denial

		internal static void DeclineInvitationLocally(FriendInvitation invitation)
		{
			if (invitation == null)
				throw new ArgumentNullException("invitation");

			LobbyMessage.Invoke(FriendListManager.s_cache, "DeclineFriendInvitation", Identity.Create(invitation));
		}


		[RPC]
		protected static void _RPCDeclineFriendInvitation(FriendInvitation invitation, LobbyMessageInfo info)
		{
			LobbyPeer peer;
			if (!LobbyPeer.TryFind(info.sender, out peer))
				return;

			// The invitation arrives whole from the message, so Master gets both the inviter and
			// the recipient.
			FriendListManager.Master.DeclineFriendInvitation(peer, peer.RequestOrRespond("DeclineFriendInvitation", info.sender), invitation);
		}


		[RPC]
		protected static void _RPCOnFriendInvitationDeclined(FriendInvitation invitation)
		{
			// RemoveInvitation matches by inviter and recipient ids, so the received object need
			// not be the cached instance; an unmatched invitation is ignored.
			FriendListManager.s_cache.currentRecord.RemoveInvitation(invitation);
			if (FriendListManager.s_OnFriendInvitationDeclined != null)
				FriendListManager.s_OnFriendInvitationDeclined(invitation);
		}


		[RPC]
		protected static void _RPCOnFriendInvitationAccepted(FriendInvitation invitation)
		{
			// Removes only the exact inviter→recipient pair, as the declined handler does.
			FriendListManager.s_cache.currentRecord.RemoveInvitation(invitation);
			if (FriendListManager.s_OnFriendInvitationAccepted != null)
				FriendListManager.s_OnFriendInvitationAccepted(invitation);
		}


		//客户端移除对应的好友邀请
		[RPC]
		protected static void _RPCOnFriendInvitationRemoved(FriendInvitation invitation)
		{
			// Clears both directions, A→B and B→A, and raises no event.
			FriendListManager.s_cache.currentRecord.EliminateInvitation(invitation);
		}
		#endregion
		#region Friends

		[RPC]
		protected static void _RPCOnFriendListLoaded(FriendList friendList)
		{
			// Stores one object in both fields, so updates through currentRecord and through
			// friendList change the same list; subscribers get it after the cache is set.
			FriendListManager.s_cache.friendList = FriendListManager.s_cache.currentRecord = friendList;
			if (FriendListManager.s_OnFriendListLoaded != null)
				FriendListManager.s_OnFriendListLoaded(friendList);
		}


		[RPC]
		protected static void _RPCOnFriendAdded(FriendInfo friend)
		{
			// Appends without checking for an existing entry, so a repeated notification leaves a
			// duplicate that RemoveFriend later drops together with the first.
			FriendListManager.s_cache.friendList.AddFriend(friend);
			if (FriendListManager.s_OnFriendAdded != null)
				FriendListManager.s_OnFriendAdded(friend.account);
		}


		[RPC]
		protected static void _RPCOnFriendRemoved(Account friend)
		{
			FriendListManager.s_cache.friendList.RemoveFriend(friend.id);
			if (FriendListManager.s_OnFriendRemoved != null)
				FriendListManager.s_OnFriendRemoved(friend);
		}


		[RPC]
		protected static void _RPCOnFriendLoggedIn(Account friend)
		{
			// The friend must already be in the list: FindFriend returns null otherwise, and
			// SetOnline is then called on null.
			FriendListManager.s_cache.friendList.FindFriend(friend.id).SetOnline(true);
			if (FriendListManager.s_OnFriendLoggedIn != null)
				FriendListManager.s_OnFriendLoggedIn(friend);
		}


		[RPC]
		protected static void _RPCOnFriendLoggedOut(Account friend)
		{
			// Same requirement as the login handler: the account must be in the cached list.
			FriendListManager.s_cache.friendList.FindFriend(friend.id).SetOnline(false);
			if (FriendListManager.s_OnFriendLoggedOut != null)
				FriendListManager.s_OnFriendLoggedOut(friend);
		}
		#endregion
		#endregion

		public delegate void OnFriendListLoadedHandler(FriendList friendList);


		/// <summary>
		/// Each public event forwards add and remove to a private static event, which the RPC
		/// handlers null-check before raising.
		/// </summary>
		public static event OnFriendListLoadedHandler OnFriendListLoaded
		{
			add{ FriendListManager.s_OnFriendListLoaded += value; }
			remove{ FriendListManager.s_OnFriendListLoaded -= value; }
		}

		static event OnFriendListLoadedHandler s_OnFriendListLoaded;



		public delegate void OnFriendAddedHandler(Account friend);


		public static event OnFriendAddedHandler OnFriendAdded
		{
			add { FriendListManager.s_OnFriendAdded += value; }
			remove { FriendListManager.s_OnFriendAdded -= value; }
		}

		static event OnFriendAddedHandler s_OnFriendAdded;

		public delegate void OnFriendRemovedHandler(Account friend);


		public static event OnFriendRemovedHandler OnFriendRemoved
		{
			add { FriendListManager.s_OnFriendRemoved += value; }
			remove { FriendListManager.s_OnFriendRemoved -= value; }
		}

		static event OnFriendRemovedHandler s_OnFriendRemoved;

		public delegate void OnFriendLoggedInHandler(Account friend);


		public static event OnFriendLoggedInHandler OnFriendLoggedIn
		{
			add { FriendListManager.s_OnFriendLoggedIn += value; }
			remove { FriendListManager.s_OnFriendLoggedIn -= value; }
		}

		static event OnFriendLoggedInHandler s_OnFriendLoggedIn;


		public delegate void OnFriendLoggedOutHandler(Account friend);


		public static event OnFriendLoggedOutHandler OnFriendLoggedOut
		{
			add { FriendListManager.s_OnFriendLoggedOut += value; }
			remove { FriendListManager.s_OnFriendLoggedOut -= value; }
		}

		static event OnFriendLoggedOutHandler s_OnFriendLoggedOut;


		public delegate void OnFriendInvitationReceivedHandler(FriendInvitation invitation);


		public static event OnFriendInvitationReceivedHandler OnFriendInvitationReceived
		{
			add{ FriendListManager.s_OnFriendInvitationReceived += value; }
			remove{ FriendListManager.s_OnFriendInvitationReceived -= value; }
		}

		static event OnFriendInvitationReceivedHandler s_OnFriendInvitationReceived;


		public delegate void OnFriendInvitationAcceptedHandler(FriendInvitation invitation);


		public static event OnFriendInvitationAcceptedHandler OnFriendInvitationAccepted
		{
			add{ FriendListManager.s_OnFriendInvitationAccepted += value; }
			remove{ FriendListManager.s_OnFriendInvitationAccepted -= value; }
		}

		static event OnFriendInvitationAcceptedHandler s_OnFriendInvitationAccepted;


		public delegate void OnFriendInvitationDeclinedHandler(FriendInvitation invitation);


		public static event OnFriendInvitationDeclinedHandler OnFriendInvitationDeclined
		{
			add{ FriendListManager.s_OnFriendInvitationDeclined += value; }
			remove{ FriendListManager.s_OnFriendInvitationDeclined -= value; }
		}

		static event OnFriendInvitationDeclinedHandler s_OnFriendInvitationDeclined;


		/// <summary>
		/// True once _RPCOnFriendListLoaded has stored a list.
		/// </summary>
		public static bool isFriendListLoaded { get { return FriendListManager.s_cache.friendList != null; } }
		/// <summary>
		/// Returns the cached object itself, so callers see later friend and invitation changes
		/// applied to it.
		/// </summary>
		public static FriendList friendList { get { return FriendListManager.s_cache.friendList; } }
	}
}
