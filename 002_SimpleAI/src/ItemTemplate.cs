using UnityEngine;

public class ItemTemplate : MonoBehaviour {
	public Transform crystalIcon;
	public Transform goldIcon;
	public Transform featuredItem;
	
	public GUIButtonState buttonState;
	
	private Skill attributes;
	SetUpMatch setupMatch;
	
	public Transform quantityBackground;
	public Transform levelBackground;
	
	private void Awake()
	{
	}
	
	public void SetItem(Skill attributes, bool isFeatured)
	{
	}
	
	//called on awake/when the user's cash changes
	//NOTE: this should show how many you have, not how many are available to purchase !!!
	public void UpdateQuantity()
	{
	}
}
