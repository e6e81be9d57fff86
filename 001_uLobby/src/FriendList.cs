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
		/// <summary>
		/// The setter is private, so only this class assigns the error code.
		/// </summary>
		void setError(FriendListError id) { }
	}
}
