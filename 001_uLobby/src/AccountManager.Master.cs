/*
 * Keeps accounts in two uGameDB buckets: one maps an account id to the serialized account followed
 * by its password hash, and the other maps a name to that id. It also tracks which lobby peer is
 * logged in to which account. Registration and log-in are coroutines that yield each database
 * request before reading its result. Both end through LogIn, which updates the peer map and the
 * peer, and then they notify the peer and complete the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace uLobby
{
	public partial class AccountManager
	{
		/// <summary>
		/// Runs before s_cache is first used, so the peer map and both buckets exist for every
		/// Master call.
		/// </summary>
		static AccountManager()
		{
			s_cache.peerAccounts = new Dictionary<LobbyPeer, Account>();
			s_cache.accountBucket = new uGameDB.Bucket("accounts");
			s_cache.nameBucket = new uGameDB.Bucket("accountNames");
		}

		/// <summary>
		/// The client sends this hash, never the password itself.
		/// </summary>
		static byte[] HashPassword(string password)
		{
			return SHA256.HashData(Encoding.UTF8.GetBytes(password));
		}

		public static partial class Master
		{
			/// <summary>
			/// Stores the account under a new id (record: account, password hash) and its name (record: id).
			/// </summary>
			internal static IEnumerator RegisterAccount(LobbyPeer peer, Request request, string name, byte[] passwordHash)
			{
				uGameDB.GetRequest existing = s_cache.nameBucket.Get(name);
				yield return existing;
				// A successful lookup means the name is taken; a failed one is treated as free.
				if (existing.isSuccessful)
				{
					request.SetException(new AccountException(name, AccountError.NameAlreadyRegistered));
					yield break;
				}

				// The new id is a fresh GUID in its "N" form, 32 hex digits with no hyphens.
				var account = new Account(new AccountID(Guid.NewGuid().ToString("N")), name);
				var record = new uGameDB.BitStream(true);
				// The hash is written after the serialized account, and LogInAccount reads them
				// back in that same order.
				Account.SerializerProperty(record, account, null);
				record.Write(passwordHash);
				yield return s_cache.accountBucket.Set(account.id.value, record);
				var id = new uGameDB.BitStream(true);
				id.Write(account.id.value);
				yield return s_cache.nameBucket.Set(name, id);

				LogIn(peer, account);
				LobbyMessage.InvokeFor(peer, s_cache, "OnAccountRegistered", account);
				request.RaiseDoneIfNeeded();
			}

			internal static IEnumerator LogInAccount(LobbyPeer peer, Request request, string name, byte[] passwordHash)
			{
				uGameDB.GetRequest id = s_cache.nameBucket.Get(name);
				yield return id;
				if (!id.isSuccessful)
				{
					request.SetException(new AccountException(name, AccountError.NameNotRegistered));
					yield break;
				}

				// The name entry holds only the account id, which is the key of the account
				// record.
				uGameDB.GetRequest record = s_cache.accountBucket.Get(id.GetValue().Read<string>());
				yield return record;
				uGameDB.BitStream stream = record.GetValue();
				Account account = Account.Read(stream);
				// Account.Read consumes the account fields, so the stored hash comes next. An
				// account already bound to any peer is refused after the password check.
				if (!stream.Read<byte[]>().SequenceEqual(passwordHash))
					request.SetException(new AccountException(name, AccountError.InvalidPassword));
				else if (FindPeer(account.id) != null)
					request.SetException(new AccountException(name, AccountError.AlreadyLoggedIn));
				else
				{
					LogIn(peer, account);
					LobbyMessage.InvokeFor(peer, s_cache, "OnAccountLoggedIn", account);
					request.RaiseDoneIfNeeded();
				}
			}

			static void LogIn(LobbyPeer peer, Account account)
			{
				// The indexer overwrites any account this peer held, so a peer maps to at most one
				// account.
				s_cache.peerAccounts[peer] = account;
				peer.loggedInAccount = account;
			}

			internal static LobbyPeer FindPeer(AccountID id)
			{
				// This is a linear scan over logged-in peers and returns null when no peer holds
				// the id.
				return s_cache.peerAccounts.Where(p => p.Value.id.Equals(id)).Select(p => p.Key).FirstOrDefault();
			}

			internal static Account FindAccount(AccountID id)
			{
				// Unlike the coroutines, this reads the request without yielding it, and a null id
				// value becomes an empty key.
				uGameDB.GetRequest record = s_cache.accountBucket.Get(id.value ?? "");
				return record.isSuccessful ? Account.Read(record.GetValue()) : null;
			}
		}
	}
}
