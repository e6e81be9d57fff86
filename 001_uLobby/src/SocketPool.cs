/// <summary>
/// Holds the packet and message codes used by the transports and Lobby.HandleUpdateMessage,
/// together with the module and synchronization interfaces. User packets carry RPC payloads, while
/// other packets are dispatched by MessageType during the connect handshake and disconnect
/// handling.
/// </summary>
internal enum PacketType
{
	None = 0,
	User = 1,
	UserFragmented = 2,
	Acknowledge = 3,
	AckBitVector = 4,
	OutOfBand = 5,
	Unused = 6,
	System = 7,
}

internal enum MessageType
{
	Error = 0,
	/// <summary>
	/// The handshake runs ConnectionEstablished, then Connect from the peer, then ConnectResponse
	/// from the lobby.
	/// </summary>
	Connect = 1,
	ConnectResponse = 2,
	ConnectionEstablished = 3,
	ConnectionRejected = 4,
	Disconnect = 5,
	Discovery = 50,
	DiscoveryResponse = 51,
	NatIntroduction = 75,
	Ping = 100,
	Pong = 101,
	StringTableAck = 200,
}

/// <summary>
/// Lobby.StartService calls Start after listing the module, and StopService calls Stop before
/// unlisting it.
/// </summary>
internal interface ILobbyModule
{
	void Start();
	void Stop();
}

internal interface ISynchronizable
{
	uLobby.ResourceID ID { get; }
	bool IsInSync { get; }
	bool IsDatabaseSyncEnabled { get; }

	object _GetCompleteSynchronization();
	void _ReadCompleteSynchronization(uLink.BitStream stream);
	void _ReadDeltaSynchronization(uLink.BitStream stream);
	void _OnInitialSynchronization();
	void _OnLoadFromDatabaseFailed(uGameDB.RequestError error, string message);
}

internal enum ConnectionState
{
	Disconnected = 0,
	Connecting,
	Connected,
	Reconnecting,
	Disconnecting,
}
