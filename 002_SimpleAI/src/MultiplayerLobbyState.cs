/*
 * Shows the lobby's purchase offers and play buttons according to the player's match access, and
 * creates hero purchase cards from a template.
 */
using UnityEngine;

public class MultiplayerLobbyState : MonoBehaviour
{
	private enum STATE
	{
		SUBSCRIPTION,
		FREE_MATCHES,
		NO_MATCHES,
	}
	
	STATE matchState;
	
	public GameObject oneMonth;
	public GameObject oneMatch;
	public GameObject unlockAllHeroes;
    public GameObject unlockPillbug;
	public GameObject[] crystalsPackage;
	
	public GameObject betaPopUp;
	public GameObject heroCardTemplate;
	
	MultiplayerSetupMatch multiplayerSetupMatch;
	
	//Visuals
    public Transform playNowBtn;
    public Transform inviteBtn;
	
	void Start()
	{
		multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
    }

	public void AddHeroCard(HeroStats heroSats, HeroStats singlePlayer)
	{
		if (heroCardTemplate)
			((GameObject)Instantiate(heroCardTemplate)).GetComponent<MultiplayerPurchaseTemplate>().SetHeroStats(heroSats, singlePlayer);
	}
	
	public void UpdateLobby()
	{
		// An expiry later than server time means an active subscription; otherwise access depends
		// on the free matches left, e.g. 0 left gives NO_MATCHES.
		if (MultiplayerSetupMatch.DateTimeExpire > MultiplayerSetupMatch.ServerTime)
			matchState = STATE.SUBSCRIPTION;
		else
			matchState = multiplayerSetupMatch.matchesAvailable > 0 ? STATE.FREE_MATCHES : STATE.NO_MATCHES;
		// Play and invite show unless no matches remain; the month offer hides during a
		// subscription, and the single-match offer shows only when play is blocked.
		bool canPlay = matchState != STATE.NO_MATCHES;
		if (playNowBtn)
			playNowBtn.gameObject.SetActive(canPlay);
		if (inviteBtn)
			inviteBtn.gameObject.SetActive(canPlay);
		if (oneMonth)
			oneMonth.SetActive(matchState != STATE.SUBSCRIPTION);
		if (oneMatch)
			oneMatch.SetActive(!canPlay);
		UpdateMatchPrice();
	}
	
	public void BringBackInvite()
	{
		if (inviteBtn)
			inviteBtn.gameObject.SetActive(true);
	}
	
	public void RemovePillBugCard()
	{
		Destroy(unlockPillbug);
	}

    public void RemoveUnlockAllHeroes()
    {
        Destroy(unlockAllHeroes);
    }
	
	public void UpdateMatchPrice()
	{
		// DontRequireReceiver lets oneMatch be an object with no UpdateMatchPrice method.
		if (oneMatch)
			oneMatch.SendMessage("UpdateMatchPrice", SendMessageOptions.DontRequireReceiver);
	}
}
