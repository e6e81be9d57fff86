/*
 * Exercises account and friend-list flows against a lobby started by the shared LobbyWorld base,
 * with events recorded into a list so their order can be asserted. The first test drives one
 * client through registering, logging in and out, and each failure reason. The second adds a
 * second peer, Ann, reached only through reflective calls on OtherPeer, which must be stepped
 * inside every wait so its side makes progress while Bob's events arrive in this process.
 */
using System.Collections.Generic;
using uLobby;
using Xunit;

public class Issue6AccountTests : LobbyWorld
{
	[Fact]
	public void RegisterLogInAndOutAndEachFailure()
	{
		int port = StartLobby();
		var said = new List<string>();
		// Log-in is not announced on registration: after the two registrations only two entries
		// exist, and the later "out bob" shows that the second registration left bob logged in.
		AccountManager.OnAccountRegistered += a => said.Add("registered " + a.name);
		AccountManager.OnAccountLoggedIn += a => said.Add("in " + a.name);
		AccountManager.OnAccountLoggedOut += a => said.Add("out " + a.name);
		AccountManager.OnRegisterFailed += (name, error) => said.Add("register failed " + name + " " + error);
		AccountManager.OnLogInFailed += (name, error) => said.Add("log-in failed " + name + " " + error);
		Lobby.ConnectAsClient("", port);
		Assert.True(Until(() => Lobby.isClient));
		AccountManager.RegisterAccount("ann", "secret");
		AccountManager.RegisterAccount("bob", "pw");
		// Count 2 is the two "registered" entries; each later count adds one event: 3 "out bob", 4
		// "in ann", 5 "out ann", 6 register failure, 7 wrong password, 8 unknown name.
		Assert.True(Until(() => said.Count == 2));
		AccountManager.LogOut();
		AccountManager.LogIn("ann", "secret");
		Assert.True(Until(() => said.Count == 4));
		Assert.Equal("ann", AccountManager.loggedInAccount.name);
		AccountManager.LogOut();
		AccountManager.RegisterAccount("ann", "other");
		AccountManager.LogIn("ann", "wrong");
		Assert.True(Until(() => said.Count == 7));
		AccountManager.LogIn("cid", "pw");
		Assert.True(Until(() => said.Count == 8));
		// The order also proves that failures leave no account logged in, which the last assertion
		// checks.
		Assert.Equal(new[] { "registered ann", "registered bob", "out bob", "in ann", "out ann", "register failed ann NameAlreadyRegistered",
			"log-in failed ann InvalidPassword", "log-in failed cid NameNotRegistered" }, said);
		Assert.False(AccountManager.isLoggedIn);
	}

	[Fact]
	public void InviteAcceptSeeOnlineRefuseASecondInvitationAndRemove()
	{
		int port = StartLobby();
		var said = new List<string>();
		// The handler accepts each invitation as soon as it arrives, so Bob's side needs no
		// further call to become Ann's friend.
		FriendListManager.OnFriendInvitationReceived += i => { said.Add("invited by " + i.inviter.name); i.Accept(); };
		FriendListManager.OnFriendAdded += a => said.Add("friend " + a.name);
		FriendListManager.OnFriendLoggedOut += a => said.Add("out " + a.name);
		FriendListManager.OnFriendLoggedIn += a => said.Add("in " + a.name);
		FriendListManager.OnFriendRemoved += a => said.Add("removed " + a.name);
		Lobby.ConnectAsClient("", port);
		Assert.True(Until(() => Lobby.isClient));
		AccountManager.RegisterAccount("bob", "pw");
		Assert.True(Until(() => FriendListManager.isFriendListLoaded && AccountManager.isLoggedIn));

		var ann = new OtherPeer();
		ann.Call("uLobby.Lobby", "ConnectAsClient", "", port);
		// ann.Step() is called on each poll because the other peer only advances when stepped.
		Assert.True(Until(() => { ann.Step(); return (bool)ann.Call("uLobby.Lobby", "get_isClient"); }));
		ann.Call("uLobby.AccountManager", "RegisterAccount", "ann", "pw", new object[0]);
		Assert.True(Until(() => { ann.Step(); return (bool)ann.Call("uLobby.FriendListManager", "get_isFriendListLoaded"); }));
		// The Account is built in Ann's assembly from Bob's id value, since types from this
		// process cannot be passed to the other peer.
		object bob = ann.New("uLobby.Account", ann.New("uLobby.AccountID", AccountManager.loggedInAccount.id.value));
		ann.Call("uLobby.FriendListManager", "SendFriendInvitation", bob);
		dynamic annFriends = ann.Call("uLobby.FriendListManager", "get_friendList");
		Assert.True(Until(() => { ann.Step(); return annFriends.GetFriends().Length == 1 && said.Contains("friend ann"); }));
		// This FriendInfo is kept and read again after Ann logs out, so the test relies on the
		// same instance tracking her online state.
		FriendInfo annSeen = FriendListManager.friendList.GetFriends()[0];
		Assert.True(annSeen.isOnline && annFriends.GetFriends()[0].isOnline && annFriends.GetFriends()[0].account.name == "bob");

		ann.Call("uLobby.FriendListManager", "SendFriendInvitation", bob);
		// The refusal is only seen in the other peer's output, hence PeerSaid instead of an event
		// here.
		Assert.True(Until(() => { ann.Step(); return PeerSaid("SendFriendInvitation failed: AlreadyFriends"); }));
		ann.Call("uLobby.AccountManager", "LogOut");
		Assert.True(Until(() => { ann.Step(); return said.Contains("out ann"); }));
		Assert.False(annSeen.isOnline);
		ann.Call("uLobby.AccountManager", "LogIn", "ann", "pw");
		Assert.True(Until(() => { ann.Step(); return said.Contains("in ann"); }));
		ann.Call("uLobby.FriendListManager", "RemoveFriend", bob);
		Assert.True(Until(() => { ann.Step(); return said.Contains("removed ann"); }));
		Assert.Equal(new[] { "invited by ann", "friend ann", "out ann", "in ann", "removed ann" }, said);
		Assert.Empty(FriendListManager.friendList.GetFriends());
	}
}
