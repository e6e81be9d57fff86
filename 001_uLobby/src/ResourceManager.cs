/*
 * Holds the shared enums for log levels, connection errors, peer roles and log flag bits.
 */
using System;

using uGameDB;
using uLink;

namespace uLobby
{
	[Serializable]
	public enum LogLevel : byte
	{
		/// <summary>
		/// Off through Debug are 0 to 4; Log indexes its per-level flag masks by value minus one.
		/// </summary>
		Off,
		Error,
		Warning,
		Info,
		Debug,

		[Obsolete("NetworkLogLevel.Informational is deprecated, please use NetworkLogLevel.Info instead", false)]
		Informational = Info,
		[Obsolete("NetworkLogLevel.Full is deprecated, please use NetworkLogLevel.Debug instead", false)]
		Full = Debug,
	}

	[Serializable]
	public enum LobbyConnectionError
	{
		NoError = 0,
		CreateSocketOrThreadFailure,
		ConnectionTimeout,
		ConnectionFailed
	}

	[Serializable]
	public enum LobbyPeerType : byte
	{
		Lobby = 0,
		Server,
		Client,
		/// <summary>
		/// Connecting and Disconnected describe local connection states rather than roles assigned
		/// by the lobby.
		/// </summary>
		Connecting,
		Disconnected,
	}

	[Serializable]
	public enum LogFlags : uint
	{
		None = 0,

		Lobby = 0x00000001,
		Client = 0x00000002,
		Server = 0x00000004,
		RPC = 0x00000008,
		Network = 0x00000010,
		BadMessage = 0x00000020,
		Resource = 0x00000040,
		Account = 0x00000080,
		ServerRegistry = 0x00000100,
		FriendList = 0x00000200,

		UserDefined1 = 0x40000000,
		UserDefined2 = 0x20000000,
		UserDefined3 = 0x10000000,
		UserDefined4 = 0x08000000,
		UserDefined5 = 0x04000000,
		UserDefined6 = 0x02000000,
		UserDefined7 = 0x01000000,
		UserDefined8 = 0x00800000,
		UserDefined9 = 0x00400000,

		All = 0xffffffff
	}
}
