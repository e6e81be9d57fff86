/*
 * Keeps one account's friend entries and pending invitations, and looks them up and removes them
 * by AccountID rather than by object identity. Two invitations match when both the inviter ids and
 * the recipient ids are equal, so a reversed pair counts as a different invitation. Write and Read
 * form a codec pair: owner, then the friend array, then the invitation array, read back in the
 * same order into a fresh list.
 */
using System.Collections.Generic;

namespace uLobby
{
	/// <summary>
	/// Friend list.
	/// </summary>
	public class FriendList
	{
		internal FriendList(Account account)
		{
			this.owner     = account;
			this.friends     = new List<FriendInfo>();
			this.invitations = new List<FriendInvitation>();
		}


		private List<FriendInfo>       friends;
		private List<FriendInvitation> invitations;
		private Account owner;

		public Account account { get { return this.owner; } }
		public FriendInfo[] GetFriends() { return this.friends.ToArray(); }

		/// <summary>
		/// Returns the first entry with the id, or null when none has it.
		/// </summary>
		internal FriendInfo FindFriend(AccountID id)
		{
			return this.friends.Find(f => f.account.id.Equals(id));
		}

		/// <summary>
		/// No duplicate check: adding the same account twice leaves two entries, which RemoveFriend
		/// later removes together.
		/// </summary>
		internal void AddFriend(FriendInfo friend)
		{
			this.friends.Add(friend);
		}

		internal void RemoveFriend(AccountID id)
		{
			this.friends.RemoveAll(f => f.account.id.Equals(id));
		}

		internal void AddInvitation(FriendInvitation invitation)
		{
			this.invitations.Add(invitation);
		}

		internal void RemoveInvitation(FriendInvitation invitation)
		{
			// Looks the entry up by ids first; when nothing matches, Remove(null) returns false
			// and the list stays unchanged.
			this.invitations.Remove(this.FindInvitation(invitation));
		}

		/// <summary>
		/// Removes every invitation between the two accounts, whichever way it was sent.
		/// </summary>
		internal void EliminateInvitation(FriendInvitation invitation)
		{
			this.RemoveInvitation(invitation);
			// Example: for the pair A→B it removes A→B, then builds B→A only as a search key so
			// that the reverse request goes too.
			this.RemoveInvitation(new FriendInvitation(invitation.recipient, invitation.inviter));
		}

		internal FriendInvitation FindInvitation(FriendInvitation invitation)
		{
			return this.invitations.Find(i => i.inviter.id.Equals(invitation.inviter.id) && i.recipient.id.Equals(invitation.recipient.id));
		}

		internal static void Write(uLink.BitStream stream, object value, object[] codecOptions)
		{
			FriendList list = (FriendList)value;
			stream.Write(list.owner);
			stream.Write(list.friends.ToArray());
			stream.Write(list.invitations.ToArray());
		}

		internal static object Read(uLink.BitStream stream, object[] codecOptions)
		{
			// The owner is read first, because the constructor needs it before the arrays can be
			// appended.
			FriendList list = new FriendList(stream.Read<Account>());
			list.friends.AddRange(stream.Read<FriendInfo[]>());
			list.invitations.AddRange(stream.Read<FriendInvitation[]>());
			return list;
		}

		private void OnAccountUpdated(Account value)
		{
			this.owner = value;
		}
	}
}
