using UnityEngine;

public class ChatServer : uLink.MonoBehaviour
{
	public string prefix = "Chat> ";	
	public string cursor = ".";
	public MessageList messageList = null;
	private string input = "";
	private bool showCursor = true;
	
	/// <summary>
	/// Static, so every ChatServer in the process shares this one flag instead of each having its
	/// own.
	/// </summary>
	public static bool isEnabled = false;

	void Awake()
	{
	}

	void BlinkCursor()
	{
	}	
	
	void Update()
	{
	}

	/// <summary>
	/// Public, so local code can call it directly as well as over the network.
	/// </summary>
	[RPC]
	public void Chat(string message, Color color)
	{
	}
}
