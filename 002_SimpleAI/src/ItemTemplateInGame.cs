/*
 * Drives one entry of the in-game item store. SetTemplate reads the price and currency from the
 * item's NetSkill. BuyProduct spends through ItemInformation.Buy and refreshes the entry only when
 * that call returns true. UpdateButton redraws the owned count and enables the button.
 */
using UnityEngine;
public class ItemTemplateInGame : MonoBehaviour {
	GameObject instantiatedItem;
	public string sName;
	public int iPrice;
	public bool isGold;
	
	public InGameItemStoreButton button;
	
	Skill itemScript;
	
	public Transform quantityBackground;
	public Transform levelBackground;
	
	int quantity;

	public void SetTemplate (GameObject item) {
		instantiatedItem = item;
		itemScript = item.GetComponent<Skill>();
		NetSkill skill = (NetSkill)itemScript;
		sName = skill.sName;
		// An item with no crystal price counts as a gold item; e.g. itemCrystal 0 and itemGold 50
		// give isGold true and iPrice 50.
		isGold = skill.itemCrystal == 0;
		iPrice = isGold ? skill.itemGold : skill.itemCrystal;
		UpdateButton();
	}
	
	public void BuyProduct()
	{
		if(ItemInformation.Buy(itemScript, ((NetSkill)itemScript).itemQuantity, iPrice, !isGold)) UpdateButton();
	}
	
	public void UpdatePassivePrice()
	{
	}
	
	public void UpdateButton()
	{
		quantity = ItemInformation.Quantity(itemScript);
		quantityBackground.guiText.text = quantity.ToString();
		button.guiText.text = iPrice.ToString();
		// The button is enabled only when the balance in the item's own currency covers iPrice.
		button.SetState((isGold ? ItemInformation.gold : ItemInformation.crystals) >= iPrice);
	}
	
	public void ShowInfo()
	{
		((ItemInformationPopUp)FindObjectOfType(typeof(ItemInformationPopUp))).Show((NetSkill)itemScript);
	}
}
