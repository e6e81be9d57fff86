using System.Collections.Generic;

namespace uLobby
{
	/// <summary>
	/// Friend list.
	/// </summary>
	public class FriendList
	{
		/// <summary>
		/// Both lists start out empty, so a new owner has no friends and no pending invitations.
		/// </summary>
		internal FriendList(Account account)
		{
			this.owner     = account;
			this.friends     = new List<FriendInfo>();
			this.invitations = new List<FriendInvitation>();
		}


		private List<FriendInfo>       friends;
		private List<FriendInvitation> invitations;
		private Account owner;
		internal void AddInvitation(FriendInvitation invitation)
		{
			this.invitations.Add(invitation);
		}

		internal void RemoveInvitation(FriendInvitation invitation)
		{
			this.invitations.Remove(invitation);
		}

		internal void EliminateInvitation(FriendInvitation invitation)
		{
			this.invitations.Remove(invitation);
		}

		private void OnAccountUpdated(Account value)
		{
			this.owner = value;
		}
	}
}
