/*
 * Carries the peer an incoming RPC came from to its handler.
 */
namespace uLobby
{
	public struct LobbyMessageInfo
	{
		public readonly LobbyPeer sender;

		internal LobbyMessageInfo(LobbyPeer sender) { this.sender = sender; }
	}
}
