namespace uLobby
{
	/// <summary>
	/// Sends a module's RPC by name; the other side runs the module's _RPC handler of that name.
	/// </summary>
	internal static class LobbyMessage
	{
		internal static void Invoke(object state, string name, params object[] args)
		{
		}

		internal static void InvokeFor(LobbyPeer peer, object state, string name, params object[] args)
		{
		}
	}

	/// <summary>
	/// Wraps an argument of a module RPC for the wire.
	/// </summary>
	internal static class Identity
	{
		internal static object Create(object value)
		{
			return value;
		}

		internal static object Request()
		{
			return null;
		}
	}
}
