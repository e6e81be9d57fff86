/*
 * Drives the multiplayer flow from the lobby to ready. It connects to the lobby through
 * LobbyClient and keeps each player's team, slot and hero in playersDataDict. It moves through the
 * lobby, team, hero, skin and ready steps by switching panels. Lobby callbacks such as AddToTeam,
 * HeroSelected and RemoveFromTeam update the dictionary, then redraw the team and hero screens.
 * Update runs the selection countdown, which first assigns a team automatically and at its end
 * readies the player or picks a random hero; it also runs the lobby connection timeout and the
 * invited-server polling.
 */
using uLobby;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One lobby participant as this client sees it: team color, slot within the team and chosen hero,
/// which is null until a hero is picked.
/// </summary>
public class PlayerData
{
    // ReSharper disable once InconsistentNaming
    string AccountID;
    string UserName;

    public TEAM_COLOR TeamColor;
    /// <summary>
    /// Slot within the team; AddToTeam counts it from the other players already on that team.
    /// </summary>
    public int MyIndexTeam;
    public HeroStats MyHeroStats;
    public long MatchServerID;
	
    public enum TEAM_COLOR
    {
        NONE,
        BLUE,
        RED
    }

    public PlayerData(string accountID, TEAM_COLOR teamColor, int myIndexTeam)
	{
		AccountID = accountID;
		// The user name starts out equal to the account ID.
		UserName = accountID;
		TeamColor = teamColor;
		MyIndexTeam = myIndexTeam;
	}

    //Used for anonymous login to update account id if it changes
    public void SetAccountID(string accountID)
    {
        AccountID = accountID;
        UserName = accountID;
    }
}

// ReSharper disable once CheckNamespace
public class MultiplayerSetupMatch : MonoBehaviour
{
    /// <summary>
    /// Keyed by the hash of the account ID, so every lookup must hash the same way; ChangeAccountID
    /// moves the entry when the ID changes.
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
	
	
	enum MULTIPLAYER_STEPS
	{
		LOBBY,
		PICKUP_TEAM,
		SELECT_HERO,
		SELECT_SKIN,
		READY
	}
	/// <summary>
	/// Gates input: SelectHero is accepted only in SELECT_HERO or SELECT_SKIN, and ReadyButton only
	/// once until a reset.
	/// </summary>
	MULTIPLAYER_STEPS multiplayerStep;

	LobbyClient lobbyClient;
	
	double searchingTime;
	bool searchingMatch;
	
    public PopUpFrame cancelWaitingPopUp;
	
	public PlayerData.TEAM_COLOR myTeamColor;
	
	bool heroSelected;
	
    [HideInInspector]
    public bool timeoutRunning = false;
    [HideInInspector]
    public bool didTimeout = false;
	bool timeoutPaused;
    bool timeoutCounterStarted;
    /// <summary>
    /// Counts up while the countdown runs and is not paused; timeoutTeamTimerLimit triggers the
    /// automatic team pick, and timeoutTimerLimit ends the countdown.
    /// </summary>
    float timeoutTimer;
    float timeoutTimerLimit;
    float timeoutTeamTimerLimit;

    float lobbyConnectionTimer;
    /// <summary>
    /// A limit of 0 or less turns the connection timeout off; connecting sets it to 20 seconds, and
    /// reaching the lobby sets it back to 0.
    /// </summary>
    float lobbyConnectionTimeoutLimit;

	public int crystalsPrice;
    public int matchesAvailable;
	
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
		lobbyClient = (LobbyClient)FindObjectOfType(typeof(LobbyClient));
		CreateList();
		// Connects silently with the first entry of the comma-separated Accounts preference.
		SilentConnect(PlayerPrefs.GetString("Accounts").Split(',')[0]);
	}

    void Update()
    {
        UpdateTimer();
        UpdateMatchMakingTime();
        UpdateLobbyConnectionTimeout();
        if (tryingToFindInvitedMatchServer)
            TrytoFindInvitedMatchServer();
    }



    /// <summary>
    /// Returns all match state to the lobby step; the countdown is cleared before the team and hero
    /// screens are redrawn from the now empty dictionary.
    /// </summary>
    public void ResetMultiplayer()
    {
        playersDataDict.Clear();
        multiplayerStep = MULTIPLAYER_STEPS.LOBBY;
        myTeamColor = PlayerData.TEAM_COLOR.NONE;
        heroSelected = heroRandom = false;
        selectedHero = null;
        searchingMatch = foundInvitedMatchServer = tryingToFindInvitedMatchServer = false;
        ResetCountdownTimeout();
        multiplayerSelectTeam.ResetRoom();
        multiplayerSelectHero.ResetHeroes();
        multiplayerPanelManager.BringIn(LOBBY_PANEL);
        SetBackground(true);
    }
	
	public void ReadyButton()
	{
		// Needs a selected hero and acts once; the READY step blocks repeats.
		if (!heroSelected || multiplayerStep == MULTIPLAYER_STEPS.READY)
			return;
		multiplayerStep = MULTIPLAYER_STEPS.READY;
		if (readyButton)
			readyButton.SetActive(false);
		lobbyClient.SetReady();
	}
	
	public void BackToMenu()
	{
		// A running queue is left on the server before the state is cleared.
		if (searchingMatch)
			CancelWaiting();
		ResetMultiplayer();
		menuPanelManager.BringIn(MENU_PANEL);
	}

	public void SetupMultiplayer()
	{
		searchingMatch = true;
		searchingTime = 0;
		lobbyClient.QueuePlayNow();
	}
	
	public void BringSelectScreen()
	{
		searchingMatch = false;
		multiplayerStep = MULTIPLAYER_STEPS.PICKUP_TEAM;
		ResetCountdownTimeout();
		multiplayerSelectTeam.ResetRoom();
		multiplayerSelectHero.ResetHeroes();
		multiplayerPanelManager.BringIn(SELECT_PANEL);
		pickUpPanelManager.BringIn(SELECT_TEAM_PANEL);
		SetBackground(false);
		// With autoSelectTeam the player is placed at once instead of waiting for the team
		// timeout.
		if (autoSelectTeam)
			multiplayerSelectTeam.CheckRandomTeam();
	}

    void SetBackground(bool filled)
    {
        if (backgroundFilled)
            backgroundFilled.SetActive(filled);
        if (backgroundHole)
            backgroundHole.SetActive(!filled);
    }

    public void AddHeroStatsToList(HeroStats heroStats, HeroStats singlePlayerStats)
    {
        heroStatList.Add(heroStats);
        singlePlayerheroStatList.Add(singlePlayerStats);
        lobbyState.AddHeroCard(heroStats, singlePlayerStats);
    }

    public void CreateList()
    {
        if (!heroIconTemplate)
            return;
        // Icon indices follow heroStatList order, which also gives the HeroType sent to the lobby
        // and the index in the Hero product name.
        for (int i = 0; i < heroStatList.Count; i++)
            heroIconTemplate.GetComponent<MultiplayerHeroIconTemplate>().SetTemplate(heroStatList[i], singlePlayerheroStatList[i], i);
    }

    public void SelectHero(HeroStats heroStats)
    {
        if (multiplayerStep != MULTIPLAYER_STEPS.SELECT_HERO && multiplayerStep != MULTIPLAYER_STEPS.SELECT_SKIN)
            return;
        selectedHero = heroStats;
        // The hero's list position is cast to HeroType, so heroStatList order must match that
        // enum.
        lobbyClient.SelectHero((HeroType)heroStatList.IndexOf(heroStats));
    }

    public void HeroNotAvailable()
    {
        selectedHero = null;
        heroSelected = false;
        ShowMessage("This hero was already picked in your team");
        CheckHerosAvailable();
    }

    public void HeroSelected(string accountID, int heroIndex)
    {
        PlayerData player;
        // Unknown accounts are ignored; an out-of-range index clears the player's hero.
        if (!playersDataDict.TryGetValue(accountID.GetHashCode(), out player))
            return;
        player.MyHeroStats = heroIndex < heroStatList.Count ? heroStatList[heroIndex] : null;
        CheckHerosAvailable();
        UpdateSelectedHero();
        // Only the local player's own pick moves on to the skin screen, and after the countdown
        // has run out it also readies at once.
        if (accountID != myAccountID)
            return;
        heroSelected = true;
        BringSkinScreen();
        if (autoReady)
            ReadyButton();
    }
	
	void CheckHerosAvailable()
	{
		if (!heroIconTemplate)
			return;
		MultiplayerHeroIconTemplate icons = heroIconTemplate.GetComponent<MultiplayerHeroIconTemplate>();
		// Resets all icons, then marks heroes held by teammates as taken; picks on the other team
		// block nothing.
		icons.SetAllHeroAvailable();
		foreach (PlayerData player in playersDataDict.Values)
			if (player.TeamColor == myTeamColor && player.MyHeroStats != null)
				icons.SetHeroUnavailable(heroStatList.IndexOf(player.MyHeroStats));
	}



    public void UpdateSelectedHero()
    {
        multiplayerSelectHero.UpdateSelectedHero();
    }

    void UpdateSnappedSkinCard(IUIListObject snappedItem)
    {
        skinInFocus = snappedItem.gameObject.GetComponent<SkinTemplate>();
        // Selected wins over free; a skin that is neither shows the buy button with its gold or
        // crystal icon.
        if (skinInFocus.isSelected)
            SetSkinBtnSelected();
        else if (skinInFocus.isFree)
            SetSkinBtnAvailable();
        else
            SetSkinBtnBuyable();
    }

    void SetSkinBtnBuyable()
    {
        skinBtnAvailable.gameObject.SetActive(false);
        skinBtnSelected.gameObject.SetActive(false);
        skinBtnBuy.gameObject.SetActive(true);
        skinBtnGold.gameObject.SetActive(skinInFocus.isGold);
        skinBtnCrystal.gameObject.SetActive(!skinInFocus.isGold);
    }

    void SetSkinBtnSelected()
    {
        // Reuses SetSkinBtnAvailable to hide the buy and currency buttons, then swaps the
        // available button for the selected one.
        SetSkinBtnAvailable();
        skinBtnAvailable.gameObject.SetActive(false);
        skinBtnSelected.gameObject.SetActive(true);
    }

    void SetSkinBtnAvailable()
    {
        skinBtnAvailable.gameObject.SetActive(true);
        skinBtnSelected.gameObject.SetActive(false);
        skinBtnBuy.gameObject.SetActive(false);
        skinBtnGold.gameObject.SetActive(false);
        skinBtnCrystal.gameObject.SetActive(false);
    }
	
	/// <summary>
	/// The UpdateGold callback refreshes the match price label after the purchase.
	/// </summary>
	void BuyHero()
	{
		((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("Hero" + heroStatList.IndexOf(selectedHero), gameObject, "UpdateGold");
	}
	
	/// <summary>
	/// Once bought, SkinBtnSelect is called by name and makes the skin in focus the selected one.
	/// </summary>
	void SkinBtnBuy()
	{
		((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("Skin" + skinInFocus.skinID, gameObject, "SkinBtnSelect");
	}
	
	void SkinBtnSelect()
	{
		// Only one skin stays marked: the previous selection is cleared first.
		if (selectedSkin)
			selectedSkin.isSelected = false;
		selectedSkin = skinInFocus;
		selectedSkin.isSelected = true;
		selectedSkin.SetSkin();
		SetSkinBtnSelected();
	}
	
	void UpdateTimer()
	{
		if (!timeoutRunning || timeoutPaused)
			return;
		timeoutTimer += Time.deltaTime;
		// Without a team, reaching the team limit calls the automatic pick every frame;
		// CheckRandomTeam ignores the calls after a team is picked.
		if (myTeamColor == PlayerData.TEAM_COLOR.NONE && timeoutTimer >= timeoutTeamTimerLimit)
			multiplayerSelectTeam.CheckRandomTeam();
		if (timeoutTimer < timeoutTimerLimit)
			return;
		// At the final limit the countdown stops and sets autoReady, so a hero picked later
		// readies itself in HeroSelected; with no hero yet a random one is picked and heroRandom
		// records that.
		timeoutRunning = false;
		didTimeout = autoReady = true;
		if (heroSelected)
			ReadyButton();
		else if (heroIconTemplate && heroStatList.Count > 0)
		{
			heroRandom = true;
			heroIconTemplate.GetComponent<MultiplayerHeroIconTemplate>().SelectRandomHero();
		}
	}
	
	void UpdateMatchMakingTime()
	{
		if (searchingMatch)
			searchingTime += Time.deltaTime;
	}
	
	void ResetLobbyConnectionTimer()
	{
		lobbyConnectionTimer = 0;
		lobbyConnectionTimeoutLimit = 20;
	}
	
	void ResetCountdownTimeout()
	{
		timeoutTimer = 0;
		// Also clears didTimeout and autoReady, so a new round does not ready itself.
		timeoutRunning = timeoutPaused = timeoutCounterStarted = false;
		didTimeout = autoReady = false;
	}
	
	void UpdateLobbyConnectionTimeout()
	{
		if (lobbyConnectionTimeoutLimit <= 0)
			return;
		lobbyConnectionTimer += Time.deltaTime;
		if (lobbyConnectionTimer < lobbyConnectionTimeoutLimit)
			return;
		// Zeroing the limit makes this timeout act only once.
		lobbyConnectionTimeoutLimit = 0;
		ShowMessage("Could not connect to the lobby");
		lobbyClient.ForceDisconnect();
	}
	
	void CancelWaiting()
	{
		searchingMatch = false;
		lobbyClient.QuitServer();
	}
	
	public void StartClient(string accountID)
	{
		myAccountID = accountID;
		ResetLobbyConnectionTimer();
		// Same as SilentConnect, except the lobby client is started with false in place of true.
		lobbyClient.StartClient(accountID, false);
	}
	
	public void SilentConnect(string accountID)
	{
		myAccountID = accountID;
		ResetLobbyConnectionTimer();
		lobbyClient.StartClient(accountID, true);
	}
	
	public void BringMultiplayerSetupMatch(int multiplayerPrice, int freeMatches)
	{
		crystalsPrice = multiplayerPrice;
		matchesAvailable = freeMatches;
		BringMultiplayerSetupMatch();
	}
    public void BringMultiplayerSetupMatch()
    {
        // Reaching the lobby stops the connection timeout before the reset.
        lobbyConnectionTimeoutLimit = 0;
        ResetMultiplayer();
        lobbyState.UpdateLobby();
    }
	
	public void AddToTeam(string accountID, PlayerData.TEAM_COLOR teamColor, float currentTimeout, float finalTimeout, float teamTimeout)
	{
		PlayerData player;
		if (!playersDataDict.TryGetValue(accountID.GetHashCode(), out player))
			playersDataDict[accountID.GetHashCode()] = player = new PlayerData(accountID, teamColor, 0);
		player.TeamColor = teamColor;
		// The slot is the number of other players already on that team; e.g. with two blues
		// present a new blue gets slot 2.
		player.MyIndexTeam = 0;
		foreach (PlayerData other in playersDataDict.Values)
			if (other != player && other.TeamColor == teamColor)
				player.MyIndexTeam++;
		// A positive final timeout restarts the countdown at currentTimeout with the given limits;
		// otherwise the running countdown is left as it is.
		if (finalTimeout > 0)
		{
			timeoutTimer = currentTimeout;
			timeoutTimerLimit = finalTimeout;
			timeoutTeamTimerLimit = teamTimeout;
			timeoutRunning = timeoutCounterStarted = true;
		}
		CheckToPauseTimeout();
		multiplayerSelectTeam.AddToTeam(accountID, teamColor);
		if (teamColor != PlayerData.TEAM_COLOR.NONE)
			multiplayerSelectHero.AddToHeroSelection(accountID);
	}
	
	public void RemoveFromTeam(string accountID)
	{
		playersDataDict.Remove(accountID.GetHashCode());
		multiplayerSelectTeam.RemoveFromTeam(accountID);
		multiplayerSelectHero.RemoveFromHeroSelection(accountID);
		CheckToPauseTimeout();
	}

    void CheckToPauseTimeout()
    {
        // The countdown pauses while fewer than two players are present.
        timeoutPaused = playersDataDict.Count < 2;
    }
	
	public void PickUpTeam(PlayerData.TEAM_COLOR teamColor)
	{
		// Moves to hero selection for the confirmed team and redraws which heroes that team has
		// taken.
		myTeamColor = teamColor;
		heroSelected = false;
		multiplayerStep = MULTIPLAYER_STEPS.SELECT_HERO;
		pickUpPanelManager.BringIn(SETUP_HERO_PANEL);
		setupHeroPanelManager.BringIn(SELECT_HERO_PANEL);
		CheckHerosAvailable();
	}
	
	public void ShowMessage(string msg)
	{
		// Messages go only to the Unity log.
		Debug.Log(msg);
	}
	
	public void UpdateGold()
	{
		lobbyState.UpdateMatchPrice();
	}
	
	public void StartedInvitedServer(string invitedIDs)
	{
		searchingMatch = true;
		searchingTime = 0;
		ShowMessage("Waiting for " + invitedIDs);
	}

	public void BringSkinScreen()
	{
		multiplayerStep = MULTIPLAYER_STEPS.SELECT_SKIN;
		setupHeroPanelManager.BringIn(SELECT_SKIN_PANEL);
	}
	
	public void PlayNowInvited()
	{
		// Stops the invited-server polling and joins the normal queue.
		tryingToFindInvitedMatchServer = false;
		lobbyClient.QueuePlayNow();
	}
	
	void TrytoFindInvitedMatchServer()
	{
		tryToFindinvitedServerTimer += Time.deltaTime;
		// While active, asks the lobby for the invited match server once per interval, restarting
		// the timer after each request.
		if (tryToFindinvitedServerTimer < tryToFindinvitedServerTimerLimit)
			return;
		tryToFindinvitedServerTimer = 0;
		lobbyClient.TryToFindMatchServer();
	}
	
	public void SetFreeHero(int index)
	{
		if (heroIconTemplate)
			heroIconTemplate.GetComponent<MultiplayerHeroIconTemplate>().SetFreeHero(index);
	}
	
	public void AsfkForUpdateGame()
	{
		ShowMessage("A new version is available, please update");
	}

	void OpenLinkUpdateGame()
	{
		Application.OpenURL("https://example.com/");
	}
	
	public void LoadExpireData(DateTime expireData)
	{
		DateTimeExpire = expireData;
	}
	
	public void UpdateSubscriptionTime(int daysAdded)
	{
		// Adds the days to the later of expiry and server time, which are static so
		// MultiplayerLobbyState can compare them; e.g. an expiry last week plus 30 days gives 30
		// days from now.
		DateTimeExpire = (DateTimeExpire > ServerTime ? DateTimeExpire : ServerTime).AddDays(daysAdded);
		lobbyState.UpdateLobby();
	}
	
	public void UpdateClientsServers(int clients_lobby, int clients_match, int servers, int activeServers)
	{
		ShowMessage(clients_lobby + " online, " + clients_match + " in a match, servers " + activeServers + "/" + servers);
	}
	
	public void SwichToBlueTeam()
	{
		lobbyClient.SwichToBlueTeam();
	}
	
	public void SwitchToRedTeam()
	{
		lobbyClient.SwitchToRedTeam();
	}
	
	public void RepickTeam()
	{
		heroSelected = false;
		selectedHero = null;
		multiplayerStep = MULTIPLAYER_STEPS.PICKUP_TEAM;
		pickUpPanelManager.BringIn(SELECT_TEAM_PANEL);
	}
	
	public void ChangeAccountID(string accountID)
	{
		PlayerData player;
		// Moves the local player's entry to the new ID's hash so that later lookups with the new
		// ID find it.
		if (myAccountID != null && playersDataDict.TryGetValue(myAccountID.GetHashCode(), out player))
		{
			playersDataDict.Remove(myAccountID.GetHashCode());
			player.SetAccountID(accountID);
			playersDataDict[accountID.GetHashCode()] = player;
		}
		myAccountID = accountID;
	}
	#endregion
}
