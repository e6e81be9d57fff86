using System;

namespace uLobby
{
	public interface IAccount
	{
		AccountID id { get; }
	}

	[Serializable]
	public enum AccountError : byte
	{
		NameAlreadyRegistered,
		NameNotRegistered,
		AlreadyLoggedIn,
		NotLoggedIn,
		InvalidPassword,
		Unknown
	}

	public class AccountException : ApplicationException
	{
		/// <summary>
		/// The setter is private, so only this class assigns the error code.
		/// </summary>
		void setError(AccountError id) { }
	}
}
