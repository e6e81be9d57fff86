/*
 * Holds one friend entry: the friend's account plus an online flag, which only code inside the
 * assembly can change, through SetAccount and SetOnline. SerializeFriendInfo writes the account
 * first and the flag second, so a reader must take them back in that order.
 */
using System;

namespace uLobby
{
	/// <summary>
	/// Friend info.
	/// </summary>
	public class FriendInfo
	{
		private Account m_account;
		private bool m_isOnline;

		/// <summary>
		/// isOnline defaults to false, so an entry built from an account alone reads as offline
		/// until SetOnline(true) is called.
		/// </summary>
		internal FriendInfo(Account account, bool isOnline = false)
		{
			this.m_account = account;
			this.m_isOnline = isOnline;
		}


		/// <summary>
		/// Gets the friend account.
		/// </summary>
		/// <value>The account.</value>
		public Account account { get { return this.m_account; } }

		internal void SetAccount(Account value)
		{
			this.m_account = value;
		}


		/// <summary>
		/// Gets a value indicating whether this instance is online.
		/// </summary>
		public bool isOnline { get { return this.m_isOnline; } }
		internal void SetOnline(bool value)
		{
			this.m_isOnline = value;
		}


		// ------------------------------------------------------------
		// Serialization

		internal static void SerializeFriendInfo(uLink.BitStream stream, object value, object[] codecOptions)
		{
			// Both values are read through the public properties after a cast, so value must be a
			// FriendInfo or the cast throws.
			Account.SerializerStream(stream, ((FriendInfo)value).account, codecOptions);
			stream.Write<Boolean>(((FriendInfo)value).isOnline, codecOptions);
		}


		internal static void DeserializeFriendInfo(uGameDB.BitStream stream, object value, object[] codecOptions)
		{
			Account.SerializerProperty(stream, ((FriendInfo)value).account, codecOptions);
			stream.Write<Boolean>(((FriendInfo)value).isOnline, codecOptions);
		}
	}
}
