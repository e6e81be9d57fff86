using uLobby;
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerData
{
    // ReSharper disable once InconsistentNaming
    string AccountID;
    string UserName;

    public TEAM_COLOR TeamColor;
    public int MyIndexTeam;
    public HeroStats MyHeroStats;
    public long MatchServerID;
	
    /// <summary>
    /// NONE is 0, so a PlayerData whose color is never set counts as on no team.
    /// </summary>
    public enum TEAM_COLOR
    {
        NONE,
        BLUE,
        RED
    }

    public PlayerData(string accountID, TEAM_COLOR teamColor, int myIndexTeam)
	{
	}

    //Used for anonymous login to update account id if it changes
    public void SetAccountID(string accountID)
    {
    }
}

// ReSharper disable once CheckNamespace
public class MultiplayerSetupMatch : MonoBehaviour
{
    /// <summary>
    /// Players are keyed by int, not by their account ID string.
    /// </summary>
    public Dictionary<int, PlayerData> playersDataDict = new Dictionary<int, PlayerData>();

    public MultiplayerSelectTeam multiplayerSelectTeam;
    public MultiplayerSelectHero multiplayerSelectHero;
	
    public UIPanelManager menuPanelManager;
    string MENU_PANEL = "Menu Panel";

    public UIPanelManager multiplayerPanelManager;
    string LOBBY_PANEL = "Lobby Panel";
    string SELECT_PANEL = "Select Panel";

    public UIPanelManager pickUpPanelManager;
    string SELECT_TEAM_PANEL = "SelectTeamPanel";

    string SETUP_HERO_PANEL = "Setup Hero Panel";
    public UIPanelManager setupHeroPanelManager = null;
    string SELECT_HERO_PANEL = "Select Hero Panel";
    string SELECT_SKIN_PANEL = "Select Skin Panel";
    bool flowTest;

	//Visuals
    public GameObject backgroundFilled, backgroundHole;

    public List<HeroStats> heroStatList = new List<HeroStats>();
    public List<HeroStats> singlePlayerheroStatList = new List<HeroStats>();

    public GameObject heroIconTemplate;

    HeroStats selectedHero;
    
    public Transform skinBtnAvailable, skinBtnBuy, skinBtnSelected, skinBtnGold, skinBtnCrystal;
	
	public GameObject readyButton;
	
    public bool heroRandom;
	
	
	bool autoReady;
	
	
	/// <summary>
	/// multiplayerStep starts at LOBBY, the first member. The members list the lobby flow in order.
	/// </summary>
	enum MULTIPLAYER_STEPS
	{
		LOBBY,
		PICKUP_TEAM,
		SELECT_HERO,
		SELECT_SKIN,
		READY
	}
	MULTIPLAYER_STEPS multiplayerStep;

	LobbyClient lobbyClient;
	
	double searchingTime;
	bool searchingMatch;
	
    public PopUpFrame cancelWaitingPopUp;
	
	public PlayerData.TEAM_COLOR myTeamColor;
	
	bool heroSelected;
	
    /// <summary>
    /// These are public so other scripts can read and set them, but they are hidden from the
    /// Inspector.
    /// </summary>
    [HideInInspector]
    public bool timeoutRunning = false;
    [HideInInspector]
    public bool didTimeout = false;
	bool timeoutPaused;
    bool timeoutCounterStarted;
    float timeoutTimer;
    float timeoutTimerLimit;
    float timeoutTeamTimerLimit;

    float lobbyConnectionTimer;
    float lobbyConnectionTimeoutLimit;

	int crystalsPrice;
    int matchesAvailable;
	
	public MultiplayerLobbyState lobbyState;


    [HideInInspector]
    public bool foundInvitedMatchServer = false;

    bool tryingToFindInvitedMatchServer = false;
    float tryToFindinvitedServerTimer;
    float tryToFindinvitedServerTimerLimit;
	
	public bool autoSelectTeam;
	
	string myAccountID;
	
	SkinTemplate skinInFocus;
	SkinTemplate selectedSkin;
	
	//ReSharper disable once InconsistentNaming
	public static DateTime DateTimeExpire, ServerTime;

	#region Init

	public void Start()
	{
	}

    void Update()
    {
    }



    public void ResetMultiplayer()
    {
    }
	
	public void ReadyButton()
	{
	}
	
	public void BackToMenu()
	{
	}

	public void SetupMultiplayer()
	{
	}
	
	public void BringSelectScreen()
	{
	}

    void SetBackground(bool filled)
    {
    }

    public void AddHeroStatsToList(HeroStats heroStats, HeroStats singlePlayerStats)
    {
    }

    public void CreateList()
    {
    }

    public void SelectHero(HeroStats heroStats)
    {
    }

    public void HeroNotAvailable()
    {
    }

    public void HeroSelected(string accountID, int heroIndex)
    {
    }
	
	void CheckHerosAvailable()
	{
	}



    public void UpdateSelectedHero()
    {
    }

    void UpdateSnappedSkinCard(IUIListObject snappedItem)
    {
    }

    void SetSkinBtnBuyable()
    {
    }

    void SetSkinBtnSelected()
    {
    }

    void SetSkinBtnAvailable()
    {
    }
	
	void BuyHero()
	{
	}
	
	void SkinBtnBuy()
	{
	}
	
	void SkinBtnSelect()
	{
	}
	
	void UpdateTimer()
	{
	}
	
	void UpdateMatchMakingTime()
	{
	}
	
	void ResetLobbyConnectionTimer()
	{
	}
	
	void ResetCountdownTimeout()
	{
	}
	
	void UpdateLobbyConnectionTimeout()
	{
	}
	
	void CancelWaiting()
	{
	}
	
	public void StartClient(string accountID)
	{
	}
	
	public void SilentConnect(string accountID)
	{
	}
	
	public void BringMultiplayerSetupMatch(int multiplayerPrice, int freeMatches)
	{
	}
    public void BringMultiplayerSetupMatch()
    {
    }
	
	public void AddToTeam(string accountID, PlayerData.TEAM_COLOR teamColor, float currentTimeout, float finalTimeout, float teamTimeout)
	{
	}
	
	public void RemoveFromTeam(string accountID)
	{
	}

    void CheckToPauseTimeout()
    {
    }
	
	public void PickUpTeam(PlayerData.TEAM_COLOR teamColor)
	{
	}
	
	public void ShowMessage(string msg)
	{
	}
	
	public void UpdateGold()
	{
	}
	
	public void StartedInvitedServer(string invitedIDs)
	{
	}

	public void BringSkinScreen()
	{
	}
	
	public void PlayNowInvited()
	{
	}
	
	void TrytoFindInvitedMatchServer()
	{
	}
	
	public void SetFreeHero(int index)
	{
	}
	
	public void AsfkForUpdateGame()
	{
	}

	void OpenLinkUpdateGame()
	{
	}
	
	public void LoadExpireData(DateTime expireData)
	{
	}
	
	public void UpdateSubscriptionTime(int daysAdded)
	{
	}
	
	public void UpdateClientsServers(int clients_lobby, int clients_match, int servers, int activeServers)
	{
	}
	
	public void SwichToBlueTeam()
	{
	}
	
	public void SwitchToRedTeam()
	{
	}
	
	public void RepickTeam()
	{
	}
	
	public void ChangeAccountID(string accountID)
	{
	}
	#endregion
}
