/*
 * Account registration, login and logout over lobby messages. Public methods reject null, hash the
 * password and send a named message. The matching _RPC handler checks its inputs, drops senders
 * that have no LobbyPeer and starts a Master coroutine with a response handle. Notification RPCs
 * store or clear the local account in s_cache.account3 and then raise the matching event. Logout
 * runs through ReceiveLogOutRequest, both on an explicit request and, on a server, when a peer
 * disconnects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace uLobby
{
    public partial class AccountManager : ILobbyModule
    {
        #region ILobbyModule implementations

        /// <summary>
        /// This subscription links peer disconnects to automatic logout; Stop removes it so the
        /// handler does not outlive the module.
        /// </summary>
        void ILobbyModule.Start()
        {
            LobbyPeer.s_onPeerDisconnected += AccountManager.HandlePeerDisconnected;
        }

        void ILobbyModule.Stop()
        {
            LobbyPeer.s_onPeerDisconnected -= AccountManager.HandlePeerDisconnected;
        }

        #endregion

        #region Events

        public delegate void OnAccountRegisteredHandler(Account account);

        /// <summary>
        /// Public events forward to private static events that the RPC handlers null-check, so a
        /// notification with no subscribers raises nothing.
        /// </summary>
        public static event OnAccountRegisteredHandler OnAccountRegistered
        {
            add { AccountManager.s_OnAccountRegistered += value; }
            remove { AccountManager.s_OnAccountRegistered -= value; }
        }

        static event OnAccountRegisteredHandler s_OnAccountRegistered;

        public delegate void OnAccountLoggedInHandler(Account account);

        public static event OnAccountLoggedInHandler OnAccountLoggedIn
        {
            add { AccountManager.s_OnAccountLoggedIn += value; }
            remove { AccountManager.s_OnAccountLoggedIn -= value; }
        }

        static event OnAccountLoggedInHandler s_OnAccountLoggedIn;

        public delegate void OnAccountLoggedOutHandler(Account account);

        public static event OnAccountLoggedOutHandler OnAccountLoggedOut
        {
            add { AccountManager.s_OnAccountLoggedOut += value; }
            remove { AccountManager.s_OnAccountLoggedOut -= value; }
        }

        static event OnAccountLoggedOutHandler s_OnAccountLoggedOut;

        public delegate void OnRegisterFailedHandler(string name, AccountError error);

        public static event OnRegisterFailedHandler OnRegisterFailed
        {
            add { AccountManager.s_OnRegisterFailed += value; }
            remove { AccountManager.s_OnRegisterFailed -= value; }
        }

        static event OnRegisterFailedHandler s_OnRegisterFailed;

        public delegate void OnLogInFailedHandler(string name, AccountError error);

        public static event OnLogInFailedHandler OnLogInFailed
        {
            add { AccountManager.s_OnLogInFailed += value; }
            remove { AccountManager.s_OnLogInFailed -= value; }
        }

        static event OnLogInFailedHandler s_OnLogInFailed;

        #endregion

        #region Properties

        /// <summary>
        /// Derived from account3, which the register and login notifications set and the logout
        /// notification clears, so a successful registration also counts as logged in.
        /// </summary>
        public static bool isLoggedIn { get { return AccountManager.s_cache.account3 != null; } }
        public static Account loggedInAccount { get { return AccountManager.s_cache.account3; } }

        #endregion


        #region Master

        public static partial class Master
        {
        }
        #endregion


        #region Local

        static LoginState s_cache = new LoginState();
        /// <summary>
        /// account3 is the local view of the current account; peerAccounts maps each peer to its
        /// account on the receiving side, and ReceiveLogOutRequest checks and removes entries
        /// there.
        /// </summary>
        sealed class LoginState
        {
            public bool isLoggingIn;
            public bool isLoggedIn2;
            public Account account3;
            public Dictionary<LobbyPeer, Account> peerAccounts;
            public uGameDB.Bucket accountBucket;
            public uGameDB.Bucket nameBucket;
            public HashSet<string> registeredNames;
        }

        public static void RegisterAccount(string name, string password, params object[] data)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (password == null)
                throw new ArgumentNullException("password");

            if (data == null)
                throw new ArgumentNullException("data");

            // The message carries HashPassword's result instead of the plain password.
            LobbyMessage.Invoke(AccountManager.s_cache, "RegisterAccount", Identity.Create(name), Identity.Create(AccountManager.HashPassword(password)), Identity.Create(data));
        }
        /// <summary>
        /// 注册账户
        /// </summary>
        /// <param name="name">名称.</param>
        /// <param name="passwordHash">Password hash.</param>
        /// <param name="data">Data.</param>
        /// <param name="info">Info.</param>
        [RPC]
        protected static void _RPCRegisterAccount(string name, byte[] passwordHash, byte[] data, LobbyMessageInfo info)
        {
            // Each input is checked before the peer lookup, so a null argument throws even when
            // the sender is unknown.
            if (name == null)
                throw new NullReferenceException("name");

            if (passwordHash == null)
                throw new NullReferenceException("passwordHash");

            if (data == null)
                throw new NullReferenceException("data");

            // The registration runs as a coroutine on Lobby.Master, so this handler returns before
            // it completes.
            LobbyPeer peer;
            if (!LobbyPeer.TryFind(info.sender, out peer))
                return;

            //请求账户
            Lobby.Master.StartCoroutine(AccountManager.Master.RegisterAccount(peer, peer.RequestOrRespond("RegisterAccount", info.sender), name, passwordHash));
        }


        [RPC]
        protected static void _RPCOnAccountRegistered(Account account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            //将该账户作为已登录账户
            AccountManager.s_cache.account3 = account;
            // account3 is set before subscribers run, so a handler that reads loggedInAccount
            // already sees the new account.
            if (AccountManager.s_OnAccountRegistered != null)
                AccountManager.s_OnAccountRegistered(account);
        }

        [RPC]
        protected static void _RPCOnRegisterAccountFailed(string name, AccountError error)
        {
            // account3 is left unchanged, so a failed registration does not log out an account
            // that is already logged in.
            if (AccountManager.s_OnRegisterFailed != null)
                AccountManager.s_OnRegisterFailed(name, error);
        }

        public static void LogIn(string name, string password)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (password == null)
                throw new ArgumentNullException("password");

            LobbyMessage.Invoke(AccountManager.s_cache, "LogIn", Identity.Create(name), Identity.Create(AccountManager.HashPassword(password)));
        }

        [RPC]
        protected static void _RPCLogIn(string name, byte[] passwordHash, LobbyMessageInfo info)
        {
            if (name == null)
                throw new NullReferenceException("name");

            if (passwordHash == null)
                throw new NullReferenceException("passwordHash");

            LobbyPeer peer;
            // Two early exits follow: an unknown sender, then a peer that already has a logged-in
            // account; in both cases no coroutine starts and this handler sends no reply.
            if (!LobbyPeer.TryFind(info.sender, out peer))
                return;

            //如果peer已经登录则返回
            if (peer.loggedInAccount != null)
                return;

            //请求登录账户
            Lobby.Master.StartCoroutine(AccountManager.Master.LogInAccount(peer, peer.RequestOrRespond("LogIn", info.sender), name, passwordHash));
        }

        [RPC]
        protected static void _RPCOnAccountLoggedIn(Account account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            //将该账户作为已登录账户
            AccountManager.s_cache.account3 = account;

            // As with registration, account3 is updated before the handlers run.
            if (AccountManager.s_OnAccountLoggedIn != null)
                AccountManager.s_OnAccountLoggedIn(account);
        }

        [RPC]
        protected static void _RPCOnLogInFailed(string name, AccountError error)
        {
            if (AccountManager.s_OnLogInFailed != null)
                AccountManager.s_OnLogInFailed(name, error);
        }

        //注销请求
        public static void LogOut()
        {
            // Carries no arguments; the receiving side identifies the account by the sending peer.
            LobbyMessage.Invoke(AccountManager.s_cache, "LogOut");
        }

        [RPC]
        protected static void _RPCLogOut(LobbyMessageInfo info)
        {
            LobbyPeer peer;

            // TryFind already fails for a null sender, so the check below only repeats it.
            if (!LobbyPeer.TryFind(info.sender, out peer))
                return;

            if (info.sender == null)
                return;

            //账户注销
            AccountManager.ReceiveLogOutRequest(peer);
        }

        //核心注销处理方法
        static void ReceiveLogOutRequest(LobbyPeer peer)
        {
            // Does nothing unless peerAccounts is non-empty and the peer has a logged-in account.
            // If Remove finds no entry for the peer, loggedInAccount stays set, but the
            // OnAccountLoggedOut notification is still sent.
            if (peer == null)
                throw new ArgumentNullException("peer");

            //请求注销(有临时缓存且账户在线)
            if (AccountManager.s_cache.peerAccounts.Count > 0 && peer.loggedInAccount != null)
            {
                //从已登陆账户列表中移除该peer的账户数据
                if (AccountManager.s_cache.peerAccounts.Remove(peer))
                    peer.loggedInAccount = null;

                //触发账户注销动作
                LobbyMessage.InvokeFor(peer, AccountManager.s_cache, "OnAccountLoggedOut");
            }
        }

        [RPC]
        protected static void _RPCOnAccountLoggedOut()
        {
            // The account is read before the field is cleared so that subscribers learn which
            // account logged out; it is null if none was logged in.
            var account = AccountManager.s_cache.account3;

            //将当前账户状态重置为登出
            AccountManager.s_cache.account3 = null;

            //触发账户注销回调
            if (AccountManager.s_OnAccountLoggedOut != null)
                AccountManager.s_OnAccountLoggedOut(account);
        }


        //玩家断开时自动发送注销请求
        static void HandlePeerDisconnected(LobbyPeer peer)
        {
            // Only a server clears accounts on disconnect; on a client this handler returns at
            // once.
            if (!Lobby.isRunningAsServer)
                return;

            // If the peer logged on as an account - log it off
            AccountManager.ReceiveLogOutRequest(peer);
        }
        #endregion


        #region Obsolete Messages

        [Obsolete("This method has been renamed to RegisterAccount")]
        public static void Register(string name, string password, params object[] data)
        {
            // Forwards the arguments unchanged, so it has the same null checks and sends the same
            // message as RegisterAccount.
            AccountManager.RegisterAccount(name, password, data);
        }
        #endregion
    }
}
