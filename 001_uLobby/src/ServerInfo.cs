/*
 * Describes one registered game server: the peer that registered it, the endpoint clients should
 * use and an opaque data blob.
 */
using System.Net;
using uLink;

namespace uLobby
{
	public class ServerInfo
	{
		/// <summary>
		/// Left internal and mutable so that ServerRegistry can replace the data when a server
		/// sends an update.
		/// </summary>
		internal byte[] rawData;

		LobbyPeer _peer;
		IPEndPoint _endpoint;

		internal ServerInfo(LobbyPeer peer, IPEndPoint endpoint, byte[] data)
		{
			this.peer = peer;
			this.endpoint = endpoint;
			this.rawData = data;
		}

		public LobbyPeer peer { get; private set; }
		public IPEndPoint endpoint { get; private set; }

		internal static void DeserializeServerInfo(BitStream stream, object obj, object[] codecOptions)
		{
			ServerInfo server = (ServerInfo)obj;
			// Writes peer, endpoint and data in that order, the order the reader in
			// LobbyPeer.RegisterMessages expects.
			stream.Write(server.peer);
			stream.Write(server.endpoint);
			stream.Write(server.rawData);
		}
	}
}
