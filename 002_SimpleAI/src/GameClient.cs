using UnityEngine;
using System.Net;

public class GameClient : uLink.MonoBehaviour 
{
	public string quickHost;
	public int quickPort;
	
	public HeroType heroIndex;
	public int skinIndex;
		
	//Used by the GUI to show the last error that happened in the connection either because of a disconnection or because of an interrupted attempt to connect to the server
	[HideInInspector]
	public static uLink.NetworkConnectionError lastError = uLink.NetworkConnectionError.NoError;
	private string playerName;
	
	/// <summary>
	/// Static fields live outside any scene, so these values carry across level loads into
	/// OnLevelWasLoaded.
	/// </summary>
	[HideInInspector]
	public static string currentDisconnectionMode = null;
	public static bool isQuitingMatch = false;
			
	private void OnLevelWasLoaded()
	{
		if (isQuitingMatch)
		{
			isQuitingMatch = false;
			currentDisconnectionMode = null;
		}
	}
	
	// Use this for initialization
	void Awake() 
	{
		if (!string.IsNullOrEmpty(quickHost))
			ConnectToGameServer();
	}
	
	void ConnectToGameServer()
	{
		Connect(quickHost, quickPort, LobbyClient.playerName, LobbyClient.team.ToString());
	}
	
	void OnDisable()
	{
		if (isQuitingMatch)
			uLink.Network.Disconnect();
	}
	
	/// <summary>
	/// team is passed as a string here, unlike the lobby's TeamMember enum.
	/// </summary>
	public void Connect(string host, int port, string playerName, string team)
	{
		this.playerName = playerName;
		lastError = uLink.NetworkConnectionError.NoError;
		currentDisconnectionMode = null;
		uLink.NetworkConnectionError error = uLink.Network.Connect(host, port, "", playerName, team, (int)heroIndex, skinIndex);
		if (error != uLink.NetworkConnectionError.NoError)
			uLink_OnFailedToConnect(error);
	}
	
	void uLink_OnConnectedToServer(IPEndPoint server)
	{
		Debug.Log(playerName + " connected to the game server " + server);
		LobbyClient.isMatchActive = true;
	}
	
	void uLink_OnFailedToConnect(uLink.NetworkConnectionError error)
	{
		Debug.Log("Could not connect to the game server: " + error);
		lastError = error;
		DisconnectionEvent();
	}
	
	void uLink_OnDisconnectedFromServer(uLink.NetworkDisconnection mode)
	{
		Debug.Log("Disconnected from the game server: " + mode);
		if (!isQuitingMatch)
			currentDisconnectionMode = mode.ToString();
		DisconnectionEvent();
	}
	
    // This way we can hook a single SoundScript from the Unity inspector to both the
    // uLink_OnFailedToConnect & uLink_OnDisconnected methods.
    void DisconnectionEvent()
    {
		LobbyClient.isMatchActive = false;
	}
	
	/// <summary>
	/// Unity calls this with true when the app pauses and false when it resumes.
	/// </summary>
	public void OnApplicationPause(bool paused)
	{
		if (!paused && LobbyClient.isMatchActive && !uLink.Network.isClient)
			uLink_OnDisconnectedFromServer(uLink.NetworkDisconnection.LostConnection);
	}
}
