using UnityEngine;

public class MultiplayerHeroIconTemplate : MonoBehaviour
{
	public Transform[] blackScreen;
	public Transform[] locked;
	public Transform[] explanationMark;
	
	HeroStats[] myHeroStats;
	HeroStats[] mySingleHeroStats;
	
	MultiplayerSetupMatch multiplayerSetupMatch;
	
	bool didTouch;
	float touchTimer;

	HeroStatsPopUp heroStatsPopup;
	
	int selectedIndex;
	
	bool[] unavailable;
	bool[] boughtHero;
	bool[] freeHero;

	float intialScrollValue;
	
	public void SetTemplate(HeroStats heroStats, HeroStats singlePlayerStats, int index)
	{
	}
	
	public void SetIcons()
	{
	}
	
	public void DestroyFrame(int index)
	{
	}
	
	public void SelectHero(int index)
	{
	}

	void Update()
	{
	}
	
	public void StopTouch()
	{
	}

	public void SetHeroAvailable(int index)
	{
	}
	
	public void SetHeroUnavailable(int index)
	{
	}
	
	public void SetAllHeroAvailable()
	{
	}
	
	public void BoughtHero(int index)
	{
	}
	
	public void SetFreeHero(int index)
    {
    }
}
