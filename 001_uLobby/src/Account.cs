using System;

namespace uLobby
{
	public interface IAccount
	{
		AccountID id { get; }
	}

	public struct AccountID
	{
	}

	public class Account : IAccount
	{
		public AccountID id { get; private set; }

		public Account(AccountID id)
		{
			this.id = id;
		}

		internal static void SerializerStream(uLink.BitStream stream, Account account, object[] codecOptions)
		{
		}

		internal static void SerializerProperty(uGameDB.BitStream stream, Account account, object[] codecOptions)
		{
		}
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
