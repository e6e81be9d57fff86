using UnityEngine;

public class MultiplayerLobbyState : MonoBehaviour
{
	/// <summary>
	/// matchState starts at SUBSCRIPTION, the first member, until it is set.
	/// </summary>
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
    }

	public void AddHeroCard(HeroStats heroSats, HeroStats singlePlayer)
	{
	}
	
	public void UpdateLobby()
	{
	}
	
	public void BringBackInvite()
	{
	}
	
	public void RemovePillBugCard()
	{
	}

    public void RemoveUnlockAllHeroes()
    {
    }
	
	public void UpdateMatchPrice()
	{
	}
}
