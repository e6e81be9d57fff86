/*
 * Models a pending friend request as an inviter and recipient account pair. Accept passes the
 * invitation to FriendListManager, which sends it as the AcceptFriendInvitation lobby message. The
 * serializer writes the inviter before the recipient, and FriendList matches invitations by both
 * ids in that same order.
 */
namespace uLobby
{
	public class FriendInvitation
	{
		private Account m_inviter;
		private Account m_recipient;

		internal FriendInvitation(Account inviter, Account recipient)
		{
			this.m_inviter   = inviter;
			this.m_recipient = recipient;
		}


		/// <summary>
		/// Nothing changes locally here; the cached copy is removed later, when
		/// _RPCOnFriendInvitationAccepted or _RPCOnFriendInvitationRemoved runs.
		/// </summary>
		public void Accept() { FriendListManager.AcceptInvitationLocally(this); }


		public Account inviter { get { return this.m_inviter; } }
		private void OnInviterUpdated(Account value)
		{
			this.m_inviter = value;
		}


		public Account recipient { get { return this.m_recipient; } }
		private void OnRecipientUpdated(Account value)
		{
			this.m_recipient = value;
		}


		// ------------------------------------------------------------
		// Serialization

		internal static void SerializeInvitation(uLink.BitStream stream, object value, object[] codecOptions)
		{
			// Order matters: a reader must take the inviter first and the recipient second.
			Account.SerializerStream(stream, ((FriendInvitation)value).inviter, codecOptions);
			Account.SerializerStream(stream, ((FriendInvitation)value).recipient, codecOptions);
		}


		internal static void DeserializeInvitation(uGameDB.BitStream stream, object value, object[] codecOptions)
		{
			Account.SerializerProperty(stream, ((FriendInvitation)value).inviter, codecOptions);
			Account.SerializerProperty(stream, ((FriendInvitation)value).recipient, codecOptions);
		}
	}
}
