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
	}
	
	public void InitializePack(ItemInformation itemInfo, int index)
	{
	}
	
	//call this when your store data updates
	//this method assumes you want to display the
	//entire live price (including the currency symbol) of the package
	public void UpdatePrice(float price, string currencySymbol)
	{
	}
	
	public void BuyPackage()
	{
	}
	
	public void PackagePurchased()
	{
	}
}
