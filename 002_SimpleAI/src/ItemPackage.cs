using System.Collections.Generic;
using UnityEngine;

public class ItemPackage : MonoBehaviour
{
    /// <summary>
    /// An unset packKind reads as HEALER, the first member.
    /// </summary>
    public enum Kind { HEALER, ATTACKER, LEADER };
    public Kind packKind;
    public Skill[] itemsInPack;
    private List<ItemTemplate> itemInPackTemplates;
    public int[] packQuantity;
	SetUpMatch setupMatch;
	float totalCrystals;
	int index;
	
	public void Awake()
	{
		setupMatch = (SetUpMatch)FindObjectOfType(typeof(SetUpMatch));
		itemInPackTemplates = new List<ItemTemplate>(GetComponentsInChildren<ItemTemplate>());
	}
	
	public void InitializePack(ItemInformation itemInfo, int index)
	{
		for(int i = 0; i < itemsInPack.Length; i++){
			itemInPackTemplates[i].SetItem(itemsInPack[i], false);
		}
		float price;
		string currencySymbol;
		if(((Etcetera)FindObjectOfType(typeof(Etcetera))).Price(packKind.ToString().ToLower() + "_pack", out price, out currencySymbol))
			UpdatePrice(price, currencySymbol);
	}
	
	//call this when your store data updates
	//this method assumes you want to display the
	//entire live price (including the currency symbol) of the package
	public void UpdatePrice(float price, string currencySymbol)
	{
		guiText.text = currencySymbol + price.ToString("0.00");
	}
	
	public void BuyPackage()
	{
		// Packs are paid with real money through the store; the items come only once it has paid.
		Etcetera etcetera = (Etcetera)FindObjectOfType(typeof(Etcetera));
		etcetera.Purchase(packKind.ToString().ToLower() + "_pack", gameObject, "PackagePurchased");
	}
	
	public void PackagePurchased()
	{
		for(int i = 0; i < itemsInPack.Length; i++)
			PlayerPrefs.SetInt(itemsInPack[i].name, ItemInformation.Quantity(itemsInPack[i]) + packQuantity[i]);
		setupMatch.UpdateGold();
	}
}
