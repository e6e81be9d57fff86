using UnityEngine;

public class MultiplayerPurchaseTemplate : MonoBehaviour
{
	/// <summary>
	/// kind is set per instance in the Inspector. SINGLE_MATCH is the default.
	/// </summary>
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

	bool started;


	void Start()
	{
	}

	public void SetHeroStats(HeroStats heroStats, HeroStats singleHeroStats)
	{
	}
	
	public void BuyHero()
	{
	}
	
	public void RemoveFromList()
	{
	}
	
	void UpdateHeroInfo()
	{
	}
	
	void SetIcons()
	{
	}
	
	void BuyTime()
	{
	}
	
	void CrystalPalck1()
	{
	}
	
	void CrystalPalck2()
	{
	}

	void CrystalPalck3()
	{
	}
	
	void PlayNow()
	{
	}
	
	void UpdateMatchPrice()
	{
		
	}
}
