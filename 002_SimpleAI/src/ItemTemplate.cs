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
		setupMatch = (SetUpMatch)FindObjectOfType(typeof(SetUpMatch));
	}
	
	public void SetItem(Skill attributes, bool isFeatured)
	{
		this.attributes = attributes;
		NetSkill item = (NetSkill)attributes;
		// An item priced in crystals shows the crystal icon; the button buys one purchase of it.
		bool inCrystals = item.itemCrystal > 0;
		int price = inCrystals ? item.itemCrystal : item.itemGold;
		crystalIcon.gameObject.SetActive(inCrystals);
		goldIcon.gameObject.SetActive(!inCrystals);
		featuredItem.gameObject.SetActive(isFeatured);
		levelBackground.gameObject.SetActive(false);
		buttonState.guiText.text = price.ToString();
		buttonState.onPress = () => {
			if(ItemInformation.Buy(attributes, item.itemQuantity, price, inCrystals)) setupMatch.UpdateGold();
		};
		UpdateQuantity();
	}
	
	//called on awake/when the user's cash changes
	//NOTE: this should show how many you have, not how many are available to purchase !!!
	public void UpdateQuantity()
	{
		if(!attributes) return;
		NetSkill item = (NetSkill)attributes;
		quantityBackground.guiText.text = ItemInformation.Quantity(attributes).ToString();
		buttonState.SetState(item.itemCrystal > 0 ? ItemInformation.crystals >= item.itemCrystal : ItemInformation.gold >= item.itemGold);
	}
}
