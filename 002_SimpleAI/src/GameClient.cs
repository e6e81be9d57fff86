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
	}
	
	// Use this for initialization
	void Awake() 
	{
	}
	
	void ConnectToGameServer()
	{
	}
	
	void OnDisable()
	{
	}
	
	/// <summary>
	/// team is passed as a string here, unlike the lobby's TeamMember enum.
	/// </summary>
	public void Connect(string host, int port, string playerName, string team)
	{
	}
	
	void uLink_OnConnectedToServer(IPEndPoint server)
	{
	}
	
	void uLink_OnFailedToConnect(uLink.NetworkConnectionError error)
	{
	}
	
	void uLink_OnDisconnectedFromServer(uLink.NetworkDisconnection mode)
	{
	}
	
    // This way we can hook a single SoundScript from the Unity inspector to both the
    // uLink_OnFailedToConnect & uLink_OnDisconnected methods.
    void DisconnectionEvent()
    {
	}
	
	/// <summary>
	/// Unity calls this with true when the app pauses and false when it resumes.
	/// </summary>
	public void OnApplicationPause(bool paused)
	{
	}
}
