namespace uLobby
{
	internal class Connection
	{
	}

	internal class PacketWriter
	{
	}

	internal class IncomingMessage
	{
	}

	internal class ServerTransport
	{
	}

	internal class SocketTransport
	{
	}

	internal class MethodRegistry
	{
	}

	internal class SubscriptionSet
	{
	}

	internal class ResourceSync
	{
		internal enum SyncKind
		{
		}
	}
}
