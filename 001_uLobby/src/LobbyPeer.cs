using System.Net;
using uLink;

namespace uLobby 
{
    /// <summary>
    /// Identity of one participant: its role, network endpoint and player number.
    /// </summary>
    public class LobbyPeer 
    {
        private LobbyPeerType _type;
        private IPEndPoint _endpoint;
        private uint _player;

        /// <summary>
        /// Setters are private, and in this class only the constructor assigns them.
        /// </summary>
        public LobbyPeerType type
        {
            get { return _type; }
            private set { _type = value; }
        }
        public IPEndPoint endpoint
        {
            get { return _endpoint; }
            private set { _endpoint = value; }
        }
        /// <summary>
        /// The number the lobby gave this peer.
        /// </summary>
        internal uint player
        {
            get { return _player; }
            private set { _player = value; }
        }
        /// <summary>
        /// The constructor is internal, so only this assembly can create peers.
        /// </summary>
        internal LobbyPeer(LobbyPeerType type, uint player, IPEndPoint endpoint) 
        {
            this.type = type;
            this.endpoint = endpoint;
            this.player = player;
        }

        internal static System.Action<LobbyPeer> s_onPeerDisconnected;

        public Account loggedInAccount { get; set; }

        internal static bool TryFind(LobbyPeer sender, out LobbyPeer peer)
        {
            peer = sender;
            return peer != null;
        }

        internal Request RequestOrRespond(string rpcName, LobbyPeer sender)
        {
            return new Request(Lobby.Master);
        }

        internal static void RegisterMessages()
        {
            BitStreamCodec.Add<LobbyPeer>((s, o) => new LobbyPeer((LobbyPeerType)s.Read<byte>(), s.Read<uint>(), s.Read<IPEndPoint>()), WriteLobbyPeer);
            BitStreamCodec.Add<ServerInfo>((s, o) => new ServerInfo(s.Read<LobbyPeer>(), s.Read<IPEndPoint>(), s.Read<byte[]>()), ServerInfo.DeserializeServerInfo);
        }

        static void WriteLobbyPeer(BitStream stream, object value, object[] codecOptions)
        {
            LobbyPeer peer = (LobbyPeer)value;
            stream.Write((byte)peer.type);
            stream.Write(peer.player);
            stream.Write(peer.endpoint);
        }
     }
}
