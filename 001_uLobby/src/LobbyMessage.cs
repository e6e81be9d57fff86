namespace uLobby
{
	/// <summary>
	/// Sends a module's RPC by name; the other side runs the module's _RPC handler of that name.
	/// </summary>
	internal static class LobbyMessage
	{
		internal static void Invoke(object state, string name, params object[] args)
		{
			LobbyMessage.InvokeFor(Lobby.lobby, state, name, args);
		}

		internal static void InvokeFor(LobbyPeer peer, object state, string name, params object[] args)
		{
			Lobby.SendRPCToPeer(ResourceSync.SyncKind.Module, peer, new object[] { name, args });
		}
	}

	/// <summary>
	/// Wraps an argument of a module RPC for the wire.
	/// </summary>
	internal static class Identity
	{
		/// <summary>
		/// An account travels as its id, an array of values as their serialized bytes.
		/// </summary>
		internal static object Create(object value)
		{
			if (value is IAccount)
				return ((IAccount)value).id;
			object[] values = value as object[];
			if (values == null)
				return value;
			var stream = new uLink.BitStream(true);
			foreach (object v in values)
				stream.Write<object>(v);
			return stream.GetDataByteArray();
		}
	}
}
