/*
 * Defines the account key, the account record (an id plus an optional name) and the exception type
 * for failed account requests. Account.Read and SerializerStream form a matched pair that reads
 * and writes the id string followed by the name string. LobbyPeer.RegisterMessages wires this pair
 * into the stream codec.
 */
using System;

namespace uLobby
{
	public interface IAccount
	{
		AccountID id { get; }
	}

	/// <summary>
	/// The key the lobby stores an account under.
	/// </summary>
	public struct AccountID
	{
		public readonly string value;

		public AccountID(string value) { this.value = value; }
	}

	public class Account : IAccount
	{
		public AccountID id { get; private set; }
		public string name { get; private set; }

		public Account(AccountID id)
		{
			this.id = id;
		}

		internal Account(AccountID id, string name) : this(id)
		{
			this.name = name;
		}

		/// <summary>
		/// Reads what both serializers below write: id, then name.
		/// </summary>
		internal static Account Read(uLink.BitStream stream)
		{
			// C# evaluates arguments left to right, so the first string read becomes the id and
			// the second the name, matching the write order in SerializerStream.
			return new Account(new AccountID(stream.Read<string>()), stream.Read<string>());
		}

		internal static void SerializerStream(uLink.BitStream stream, Account account, object[] codecOptions)
		{
			stream.Write(account.id.value);
			stream.Write(account.name);
		}

		internal static void SerializerProperty(uGameDB.BitStream stream, Account account, object[] codecOptions)
		{
			SerializerStream(stream, account, codecOptions);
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
		public AccountError error { get; private set; }
		internal readonly string name;

		/// <summary>
		/// The message joins the name and the error code, so a name of "bob" with InvalidPassword
		/// gives "bob: InvalidPassword"; the name is also kept so it can be sent back in a failure
		/// reply.
		/// </summary>
		internal AccountException(string name, AccountError id) : base(name + ": " + id)
		{
			this.name = name;
			setError(id);
		}

		void setError(AccountError id) { error = id; }
	}
}
