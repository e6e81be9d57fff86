using UnityEngine;
using System.Collections.Generic;

public class MessageList : MonoBehaviour
{
	public GUIText messagePrefab;
	public float lineSize = 20;
	public int layerTag = 0;

	/// <summary>
	/// There is no initializer, so messages stays null until it is assigned.
	/// </summary>
	private List<GUIText> messages;
	
	void Awake()
	{
	}

	public void AddMessage(string text, Color color)
	{
	}	
}
