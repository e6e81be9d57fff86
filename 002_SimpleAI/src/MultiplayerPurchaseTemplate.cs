/*
 * One purchase card in the multiplayer lobby. Its kind decides the label. The purchase methods
 * call Etcetera.Purchase with a product name and a callback method name that is sent back to this
 * object.
 */
using UnityEngine;

public class MultiplayerPurchaseTemplate : MonoBehaviour
{
	public enum KIND
	{
		SINGLE_MATCH,
		ONE_MONTH,
		CRYSTAL_PACK,
		HERO_CARD,
	};

	public KIND kind;
	public int crystalQuantity;
	
	MultiplayerSetupMatch multiplayerSetupMatch;
	
	HeroStats myHeroStats;
	HeroStats mySingleHeroStats;

	/// <summary>
	/// Labels are drawn only after Start has found MultiplayerSetupMatch, so a SetHeroStats call
	/// before Start leaves drawing to Start.
	/// </summary>
	bool started;


	void Start()
	{
		multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
		started = true;
		SetIcons();
	}

	public void SetHeroStats(HeroStats heroStats, HeroStats singleHeroStats)
	{
		myHeroStats = heroStats;
		mySingleHeroStats = singleHeroStats;
		// Hero cards get their kind here; other cards keep the kind set on the object.
		kind = KIND.HERO_CARD;
		UpdateHeroInfo();
	}
	
	/// <summary>
	/// The product name is Hero plus the hero's index in heroStatList, e.g. Hero2 for the third
	/// hero; after purchase the card destroys itself.
	/// </summary>
	public void BuyHero()
	{
		((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("Hero" + multiplayerSetupMatch.heroStatList.IndexOf(myHeroStats), gameObject, "RemoveFromList");
	}
	
	public void RemoveFromList()
	{
		Destroy(gameObject);
	}
	
	void UpdateHeroInfo()
	{
		if (started)
			SetIcons();
	}
	
	void SetIcons()
	{
		// A card without a GUIText shows nothing.
		if (!guiText)
			return;
		if (kind == KIND.HERO_CARD)
			guiText.text = myHeroStats.name;
		else if (kind == KIND.CRYSTAL_PACK)
			guiText.text = crystalQuantity + " crystals";
		else
			UpdateMatchPrice();
	}
	
	void BuyTime()
	{
		((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("OneMonth", gameObject, "UpdateMatchPrice");
	}
	
	void CrystalPalck1()
	{
		((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("CrystalPack1", gameObject, "UpdateMatchPrice");
	}
	
	void CrystalPalck2()
	{
		((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("CrystalPack2", gameObject, "UpdateMatchPrice");
	}

	void CrystalPalck3()
	{
		((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("CrystalPack3", gameObject, "UpdateMatchPrice");
	}
	
	void PlayNow()
	{
		multiplayerSetupMatch.SetupMultiplayer();
	}
	
	void UpdateMatchPrice()
	{
		// Only single-match cards show the crystal price; other kinds also receive this purchase
		// callback and stay unchanged.
		if (guiText && kind == KIND.SINGLE_MATCH)
			guiText.text = multiplayerSetupMatch.crystalsPrice + " crystals";
	}
}
