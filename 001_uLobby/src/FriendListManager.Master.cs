namespace uLobby
{
	public partial class FriendListManager
	{
		public static partial class Master
		{
			internal static void AddFriend(LobbyPeer peer, Request request, Account friend)
			{
			}

			internal static void RemoveFriend(LobbyPeer peer, Request request, Account friend)
			{
			}

			internal static void SendFriendInvitation(LobbyPeer peer, Request request, Account recipient)
			{
			}

			internal static void AcceptFriendInvitation(LobbyPeer peer, Request request, FriendInvitation invitation, bool accept)
			{
			}

			internal static void DeclineFriendInvitation(LobbyPeer peer, Request request, FriendInvitation invitation)
			{
			}
		}
	}
}
