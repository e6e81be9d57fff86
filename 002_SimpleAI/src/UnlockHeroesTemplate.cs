/*
 * Shows a crystal price on this object's GUIText, using the scene's MultiplayerSetupMatch.
 */
using UnityEngine;

public class UnlockHeroesTemplate : MonoBehaviour {
	
	public bool singleHero;

	// Use this for initialization
	void Start ()
	{
		UpdatePrice();
	}
	
	public void UpdatePrice ()
	{
		MultiplayerSetupMatch multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
		// The shown price is the per-hero price, multiplied by the hero count unless singleHero is
		// set. For example, a price of 50 with 4 heroes shows "200 crystals".
		if (guiText)
			guiText.text = multiplayerSetupMatch.crystalsPrice * (singleHero ? 1 : multiplayerSetupMatch.heroStatList.Count) + " crystals";
	}
}
