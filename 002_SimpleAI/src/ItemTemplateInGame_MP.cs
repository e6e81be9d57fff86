/*
 * Backs one multiplayer store entry. SetTemplate keeps the item's price and its store index, and
 * BuyProduct checks the local hero's orbs before asking that hero to buy the index.
 */
using UnityEngine;

public class ItemTemplateInGame_MP : MonoBehaviour {
    public Transform orbIcon;
    public Transform buttonParent;
	
	public string sName;
	public int iPrice;
	
	public MultiplayerItemStoreButton button;
	
	int indexStoreItem;
	
	NetSkill attributes;
	
    private bool instanceCreated;
    public void SetTemplate(GameObject item, int index)
	{
        attributes = item.GetComponent<Skill>() as NetSkill;

        iPrice = attributes.price;
        sName = attributes.sName;
        // indexStoreItem is the position given by the caller; both the buy request and the info
        // popup identify the item by it.
        indexStoreItem = index;
	}

    public void SetNewAttributes(NetSkill newAttributes)
    {
        attributes = newAttributes;
    }
	
	public void BuyProduct()
	{
		MultiPlayerStoreManager store = MultiPlayerStoreManager.instance;
		store.PlayClickSound();
		NetAttributesController hero = NetInputController.instance.hero.GetComponent<NetAttributesController>();
		// With too few orbs the popup opens and no purchase request is sent.
		if(hero.currOrbs < iPrice) store.NotEnoughOrbsPopUp();
		else hero.BuyItemClient(indexStoreItem, iPrice);
	}
	
	public void ShowInfo()
	{
		MultiPlayerStoreManager.instance.ShowItemInfo(indexStoreItem);
	}
	
	public void UpdateButton()
	{
		button.UpdateButton();
	}
}
