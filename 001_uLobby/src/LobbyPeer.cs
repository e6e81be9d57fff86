/*
 * Represents one participant in the lobby: its role, its endpoint, the number the lobby assigned
 * it and the account currently logged in on it. RegisterMessages installs the stream codecs for
 * this type and the other types that travel between peers; Lobby.Initialize calls it once when the
 * context is first created. The static hooks let other code react when a peer disconnects or
 * changes its account.
 */
using System.Net;
using uLink;

namespace uLobby 
{
    public class LobbyPeer 
    {
        private LobbyPeerType _type;
        private IPEndPoint _endpoint;
        private uint _player;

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
        internal LobbyPeer(LobbyPeerType type, uint player, IPEndPoint endpoint) 
        {
            this.type = type;
            this.endpoint = endpoint;
            this.player = player;
        }

        internal static System.Action<LobbyPeer> s_onPeerDisconnected;
        /// <summary>
        /// Told the peer and the account it had before, each time loggedInAccount changes.
        /// </summary>
        internal static System.Action<LobbyPeer, Account> s_onLoggedInAccountChanged;

        private Account _loggedInAccount;
        public Account loggedInAccount
        {
            get { return _loggedInAccount; }
            internal set
            {
                // The previous account is captured first, so every assignment, even one that
                // leaves the value unchanged, notifies s_onLoggedInAccountChanged with the value
                // that was there before.
                Account old = _loggedInAccount;
                _loggedInAccount = value;
                if (s_onLoggedInAccountChanged != null)
                    s_onLoggedInAccountChanged(this, old);
            }
        }

        /// <summary>
        /// Returns true whenever sender is not null, giving back the same object.
        /// </summary>
        internal static bool TryFind(LobbyPeer sender, out LobbyPeer peer)
        {
            peer = sender;
            return peer != null;
        }

        internal Request RequestOrRespond(string rpcName, LobbyPeer sender)
        {
            // The request runs on Lobby.Master, so Lobby must be initialized first.
            Request request = new Request(Lobby.Master);
            request.OnException += (r, e) =>
            {
                Log.Warning(LogFlags.Lobby, rpcName, " failed: ", e.Message);
                // Only an AccountException triggers a failure reply; other exceptions are just
                // logged. For rpcName "Login", the sender gets "OnLoginFailed" together with the
                // account name and the error code.
                AccountException error = e as AccountException;
                if (error != null)
                    LobbyMessage.InvokeFor(sender, null, "On" + rpcName + "Failed", error.name, error.error);
            };
            return request;
        }

        internal static void RegisterMessages()
        {
            // Readers rely on left-to-right argument evaluation to consume fields in the order
            // WriteLobbyPeer writes them: type byte, player number, then endpoint.
            BitStreamCodec.Add<LobbyPeer>((s, o) => new LobbyPeer((LobbyPeerType)s.Read<byte>(), s.Read<uint>(), s.Read<IPEndPoint>()), WriteLobbyPeer);
            // The ServerInfo reader takes peer, endpoint and bytes, the same order
            // ServerInfo.DeserializeServerInfo writes them.
            BitStreamCodec.Add<ServerInfo>((s, o) => new ServerInfo(s.Read<LobbyPeer>(), s.Read<IPEndPoint>(), s.Read<byte[]>()), ServerInfo.DeserializeServerInfo);
            BitStreamCodec.Add<AccountID>((s, o) => new AccountID(s.Read<string>()), (s, v, o) => s.Write(((AccountID)v).value));
            BitStreamCodec.Add<Account>((s, o) => Account.Read(s), (s, v, o) => Account.SerializerStream(s, (Account)v, o));
            BitStreamCodec.Add<FriendInfo>((s, o) => new FriendInfo(Account.Read(s), s.Read<bool>()), FriendInfo.SerializeFriendInfo);
            BitStreamCodec.Add<FriendInvitation>((s, o) => new FriendInvitation(Account.Read(s), Account.Read(s)), FriendInvitation.SerializeInvitation);
            BitStreamCodec.Add<FriendList>(FriendList.Read, FriendList.Write);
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
