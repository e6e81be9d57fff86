/*
 * Gives the server its own chat line, with text entered the same way as on the client. Chat prints
 * a message locally and then relays it to every other connection. Lines typed on the server itself
 * are shown in white.
 */
using UnityEngine;

public class ChatServer : uLink.MonoBehaviour
{
	public string prefix = "Chat> ";	
	public string cursor = ".";
	public MessageList messageList = null;
	private string input = "";
	private bool showCursor = true;
	
	public static bool isEnabled = false;

	void Awake()
	{
		InvokeRepeating("BlinkCursor", 0.5f, 0.5f);
	}

	void BlinkCursor()
	{
		showCursor = !showCursor;
	}	
	
	void Update()
	{
		foreach (char c in Input.inputString)
		{
			if (c == '\n' || c == '\r')
			{
				if (isEnabled && input.Length > 0)
					Chat(input, Color.white);
				input = "";
				isEnabled = !isEnabled;
			}
			else if (c == '\b')
				input = input.Substring(0, Mathf.Max(0, input.Length - 1));
			else if (isEnabled)
				input += c;
		}
		guiText.text = isEnabled ? prefix + input + (showCursor ? cursor : "") : "";
	}

	[RPC]
	public void Chat(string message, Color color)
	{
		messageList.AddMessage(message, color);
		// Relaying with RPCMode.Others is what lets one client's message reach all the other
		// clients.
		networkView.RPC("Chat", uLink.RPCMode.Others, message, color);
	}
}
