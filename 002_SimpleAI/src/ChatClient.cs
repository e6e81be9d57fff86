using UnityEngine;

public class ChatClient : uLink.MonoBehaviour
{
	public string prefix = "Chat> ";	
	public string cursor = ".";
	public MessageList messageList = null;
	private string input = "";
	private bool showCursor = true;
	
	/// <summary>
	/// Static, so every ChatClient in the process shares this one flag instead of each having its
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

	[RPC]
	void Chat(string message, Color color)
	{
	}
}
