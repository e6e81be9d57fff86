/*
 * Holds the error codes for friend-list requests and the exception that carries one code, with the
 * code name as its message.
 */
using System;

namespace uLobby
{
	[Serializable]
	public enum FriendListError : byte
	{
		AlreadyFriends,
		Unknown
	}

	public class FriendListException : ApplicationException
	{
		public FriendListError error { get; private set; }

		internal FriendListException(FriendListError id) : base(id.ToString())
		{
			setError(id);
		}

		void setError(FriendListError id) { error = id; }
	}
}
