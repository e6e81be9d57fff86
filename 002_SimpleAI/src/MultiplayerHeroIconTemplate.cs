/*
 * Manages a row of hero icons for hero selection. Per-index arrays hold stats and the unavailable,
 * bought and free flags, sized from blackScreen and created by the first SetTemplate. Every flag
 * change redraws all icons. A tap is split by time: SelectHero starts a timer, a half-second hold
 * opens the stats popup from Update, and a StopTouch before that picks the hero or reports it as
 * taken.
 */
using UnityEngine;
using System.Collections.Generic;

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
		if (myHeroStats == null)
		{
			// Sized by blackScreen, so locked and explanationMark need at least as many entries
			// and every index passed in must be below this length.
			myHeroStats = new HeroStats[blackScreen.Length];
			mySingleHeroStats = new HeroStats[blackScreen.Length];
			unavailable = new bool[blackScreen.Length];
			boughtHero = new bool[blackScreen.Length];
			freeHero = new bool[blackScreen.Length];
			multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
			heroStatsPopup = (HeroStatsPopUp)FindObjectOfType(typeof(HeroStatsPopUp));
		}
		myHeroStats[index] = heroStats;
		mySingleHeroStats[index] = singlePlayerStats;
		SetIcons();
	}
	
	public void SetIcons()
	{
		for (int i = 0; i < myHeroStats.Length; i++)
		{
			blackScreen[i].gameObject.SetActive(unavailable[i]);
			// The lock shows unless the hero is bought or free; a free hero also shows its
			// explanation mark.
			locked[i].gameObject.SetActive(!boughtHero[i] && !freeHero[i]);
			explanationMark[i].gameObject.SetActive(freeHero[i]);
		}
	}
	
	public void DestroyFrame(int index)
	{
		Destroy(locked[index].gameObject);
	}
	
	public void SelectHero(int index)
	{
		selectedIndex = index;
		didTouch = true;
		touchTimer = 0;
	}

	void Update()
	{
		if (!didTouch)
			return;
		touchTimer += Time.deltaTime;
		// A hold under 0.5 s keeps waiting; opening the popup clears didTouch, so a later
		// StopTouch does nothing.
		if (touchTimer < 0.5f || !heroStatsPopup)
			return;
		didTouch = false;
		heroStatsPopup.gameObject.SetActive(true);
	}
	
	public void StopTouch()
	{
		if (!didTouch)
			return;
		didTouch = false;
		// A taken hero is reported; a hero that is neither bought nor free is ignored.
		if (unavailable[selectedIndex])
			multiplayerSetupMatch.HeroNotAvailable();
		else if (boughtHero[selectedIndex] || freeHero[selectedIndex])
			multiplayerSetupMatch.SelectHero(myHeroStats[selectedIndex]);
	}
	
	public void SelectRandomHero()
	{
		// Picks uniformly among heroes that are available and bought or free; e.g. with 3 such
		// heroes Random.Range returns 0 to 2, and with none nothing is selected.
		List<HeroStats> usable = new List<HeroStats>();
		for (int i = 0; i < myHeroStats.Length; i++)
			if (!unavailable[i] && (boughtHero[i] || freeHero[i]))
				usable.Add(myHeroStats[i]);
		if (usable.Count > 0)
			multiplayerSetupMatch.SelectHero(usable[Random.Range(0, usable.Count)]);
	}

	public void SetHeroAvailable(int index)
	{
		unavailable[index] = false;
		SetIcons();
	}
	
	public void SetHeroUnavailable(int index)
	{
		unavailable[index] = true;
		SetIcons();
	}
	
	public void SetAllHeroAvailable()
	{
		// A new array clears every flag to false and keeps the same length.
		unavailable = new bool[unavailable.Length];
		SetIcons();
	}
	
	public void BoughtHero(int index)
	{
		boughtHero[index] = true;
		SetIcons();
	}
	
	public void SetFreeHero(int index)
    {
        freeHero[index] = true;
        SetIcons();
    }
}
