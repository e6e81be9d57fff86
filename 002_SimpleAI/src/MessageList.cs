/*
 * Stacks chat lines on screen. Each new GUIText from the prefab gets its own coloured material,
 * and every earlier line moves up by lineSize pixels. With a lineSize of 20, the third-newest line
 * sits 40 pixels above the newest.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageList : MonoBehaviour
{
	public GUIText messagePrefab;
	public float lineSize = 20;
	public int layerTag = 0;

	private List<GUIText> messages;
	
	void Awake()
	{
		messages = new List<GUIText>();
	}

	public void AddMessage(string text, Color color)
	{
		foreach (GUIText message in messages)
			message.pixelOffset += new Vector2(0, lineSize);
		GUIText line = (GUIText)Instantiate(messagePrefab);
		line.gameObject.layer = layerTag;
		line.text = text;
		line.material = new Material(line.material);
		line.material.color = color;
		messages.Add(line);
	}	
}
