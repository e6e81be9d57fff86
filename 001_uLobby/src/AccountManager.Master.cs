using System.Collections;

namespace uLobby
{
	public partial class AccountManager
	{
		public static partial class Master
		{
			internal static IEnumerator RegisterAccount(LobbyPeer peer, Request request, string name, byte[] passwordHash)
			{
				yield break;
			}

			internal static IEnumerator LogInAccount(LobbyPeer peer, Request request, string name, byte[] passwordHash)
			{
				yield break;
			}
		}
	}
}
