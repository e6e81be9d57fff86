/*
 * Runs the options and pause screens. It toggles sound effects, music, notifications and quality,
 * each stored in PlayerPrefs as 1 or 0 and shown by a pair of on and off sprites. It pauses and
 * resumes the match by hiding or showing the HUD and the minimap camera. Start applies the stored
 * settings to the audio manager when one exists. A login popup reads a nickname from the on-screen
 * keyboard, which Update polls. The name is added to a comma-separated account list in PlayerPrefs
 * and used to start the multiplayer client. Other buttons open links, the store panel, purchases,
 * social posts and platform services through helper objects found in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class Options : MonoBehaviour {

    /// <summary>
    /// Static: HideHUD sets it, ShowHUD clears it, and it can be read without an instance.
    /// </summary>
    public static bool HideInterface;

    public AudioClip audioClick;
    public AudioClip audioBack;

    public Renderer spriteSoundFXOn;				// SoundFX On and Off toggle sprites
    public Renderer spriteSoundFXOff;

    public Renderer spriteMusicOn;					// Music On and Off toggle sprites
    public Renderer spriteMusicOff;

    public Renderer notificationOn;
    public Renderer notificationOff;

    public GameObject resetDataButton;
    public GameObject btnBackFrame;
    public UIBtnChangePanel backButton;

    public bool isPause;
    public bool isMultiplayer;

    Transform myTransform;

    GameObject HUDPanel;

    public GameObject switchQualityBtn;

    AIStats aiStats;

    public bool paused;

    GameObject miniMapCam;

    ItemManager itemManager;

    Etcetera etcetera;
    FacebookPlugin facebookPlugin;
    TwitterPlugin twitterPlugin;

    public GameObject disableAds;
    public GameObject moreGames;
    public GameObject languageButton;
    public Transform languagePopUp;

    MultiplayerSetupMatch multiplayerSetupMatch;
    PauseCharacterStats characterStats;
    SetUpMatch setupMatch;

    int accountIndex;
    string[] accountIDs;
    string inputName;
    string current_full_account_ID;

    iPhoneKeyboard keyboard;

    public Transform loginPopUp;

    UIPanelManager menuPanelManager;
    string previousPanel;

    const string SOUND_FX = "SoundFX";
    const string MUSIC = "Music";
    const string NOTIFICATION = "Notification";
    const string QUALITY = "Quality";
    const string ACCOUNTS = "Accounts";
    const string STORE_PANEL = "Store Panel";
    const string WEBSITE_URL = "https://example.com/";
    const string MORE_GAMES_URL = "https://example.com/games";
    

    public void PlayClickSound()
    {
        if (AudioManager.instance)
            AudioManager.instance.Play(audioClick);
    }

    public void PlayBackSound()
    {
        if (AudioManager.instance)
            AudioManager.instance.Play(audioBack);
    }

    public void Awake() {
        HUDPanel = GameObject.Find("HUD");
        miniMapCam = GameObject.Find("MiniMap Camera");
        multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
        characterStats = (PauseCharacterStats)FindObjectOfType(typeof(PauseCharacterStats));
        setupMatch = (SetUpMatch)FindObjectOfType(typeof(SetUpMatch));
        etcetera = (Etcetera)FindObjectOfType(typeof(Etcetera));
        facebookPlugin = (FacebookPlugin)FindObjectOfType(typeof(FacebookPlugin));
        twitterPlugin = (TwitterPlugin)FindObjectOfType(typeof(TwitterPlugin));
        if (backButton)
            menuPanelManager = backButton.panelManager;
    }

	public void Start () {
		// Missing keys read as 1, so sound effects, music and notifications start on.
		bool soundFX = PlayerPrefs.GetInt(SOUND_FX, 1) == 1;
		bool music = PlayerPrefs.GetInt(MUSIC, 1) == 1;
		spriteSoundFXOn.enabled = soundFX;
		spriteSoundFXOff.enabled = !soundFX;
		spriteMusicOn.enabled = music;
		spriteMusicOff.enabled = !music;
		notificationOn.enabled = PlayerPrefs.GetInt(NOTIFICATION, 1) == 1;
		notificationOff.enabled = !notificationOn.enabled;
		// Quality reads as 0 when it has never been stored.
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt(QUALITY));
		if (AudioManager.instance)
		{
			if (soundFX) AudioManager.instance.TurnOnSoundFX(); else AudioManager.instance.TurnOffSoundFX();
			if (music) AudioManager.instance.TurnOnMusic(); else AudioManager.instance.TurnOffMusic();
		}
	}

    private void AddToList() {
        // Empty entries are dropped when the list is split, and a name already listed is not added
        // again. For example, stored "a,b" with the name "b" keeps "a,b" and selects index 1.
        List<string> ids = new List<string>(PlayerPrefs.GetString(ACCOUNTS).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
        if (!ids.Contains(inputName))
            ids.Add(inputName);
        accountIDs = ids.ToArray();
        accountIndex = ids.IndexOf(inputName);
        PlayerPrefs.SetString(ACCOUNTS, string.Join(",", accountIDs));
        current_full_account_ID = accountIDs[accountIndex];
    }

    private void Dismiss() {
        btnBackFrame.SetActive(false);
    }

	public void SetSoundFx(){
		// Flips the stored value. Reading 0 means the setting was off, so it is now on and 1 is
		// stored.
		bool soundFX = PlayerPrefs.GetInt(SOUND_FX, 1) == 0;
		PlayerPrefs.SetInt(SOUND_FX, soundFX ? 1 : 0);
		spriteSoundFXOn.enabled = soundFX;
		spriteSoundFXOff.enabled = !soundFX;
		if (soundFX) AudioManager.instance.TurnOnSoundFX(); else AudioManager.instance.TurnOffSoundFX();
	}

	public void SetMusic(){
		// Same flip as SetSoundFx, for music.
		bool music = PlayerPrefs.GetInt(MUSIC, 1) == 0;
		PlayerPrefs.SetInt(MUSIC, music ? 1 : 0);
		spriteMusicOn.enabled = music;
		spriteMusicOff.enabled = !music;
		if (music) AudioManager.instance.TurnOnMusic(); else AudioManager.instance.TurnOffMusic();
	}

    public void ShowGameStats()
    {
        characterStats.ShowGameStats();
    }

    public void ShowCharacterStats()
    {
        characterStats.ShowCharacterStats();
    }

    public void Pause()
    {
        paused = true;
        // In multiplayer, time keeps running and only the HUD hides.
        if (!isMultiplayer)
            Time.timeScale = 0;
        HideHUD();
    }

    public void Resume()
    {
        paused = false;
        Time.timeScale = 1;
        if (isMultiplayer)
            ShowHUD_Network();
        else
            ShowHUD();
    }

    public void HideHUD()
    {
        HideInterface = true;
        HUDPanel.SetActive(false);
        miniMapCam.SetActive(false);
    }

    public void ShowHUD()
    {
        HideInterface = false;
        HUDPanel.SetActive(true);
        miniMapCam.SetActive(true);
    }

    public void ShowHUD_Network(){
        ShowHUD();
    }
    public void AskToMainMenu()
    {
        btnBackFrame.SetActive(true);
    }

    public void CallMainMenu()
    {
        paused = false;
        Time.timeScale = 1;
        LoadingManager.instance.SetLoadingLevel(LoadingManager.MAIN_MENU);
    }

    public void DeleteSave()
    {
        // Clears every PlayerPrefs key, the settings and the account list included.
        PlayerPrefs.DeleteAll();
        resetDataButton.SetActive(false);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void MoreGames()
    {
        Application.OpenURL(MORE_GAMES_URL);
    }

    public void Website()
    {
        Application.OpenURL(WEBSITE_URL);
    }

	public void ScrollBackAbout (){
	}

	public void ReactivateAbout (){
	}

    public void RestorePurchases()
    {
        etcetera.RestorePurchases();
    }

    public void AskChangeLanguage()
    {
        languagePopUp.gameObject.SetActive(true);
    }

    private void ChangeLanguage()
    {
        // Only a changed language is saved, and the current level is reloaded for it. Either way,
        // the popup closes and the active index is read back from PlayerPrefs.
        if (LanguageOption.changedLanguage)
        {
            PlayerPrefs.SetInt("Language", LanguageOption.indexOfActiveLanguage);
            LanguageOption.changedLanguage = false;
            LoadingManager.instance.SetLoadingLevel(Application.loadedLevelName);
        }
        BackFromLanguage();
    }
    public void BackFromLanguage()
    {
        // The stored index, 0 when never stored, replaces any unsaved choice.
        LanguageOption.indexOfActiveLanguage = PlayerPrefs.GetInt("Language");
        languagePopUp.gameObject.SetActive(false);
    }

    private void ChangeNotification()
    {
        bool notification = PlayerPrefs.GetInt(NOTIFICATION, 1) == 0;
        PlayerPrefs.SetInt(NOTIFICATION, notification ? 1 : 0);
        notificationOn.enabled = notification;
        notificationOff.enabled = !notification;
    }

    private void ChangeQuality()
    {
        // Quality switches between levels 0 and 1.
        PlayerPrefs.SetInt(QUALITY, PlayerPrefs.GetInt(QUALITY) == 0 ? 1 : 0);
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt(QUALITY));
    }

    private void GetLeaderBoards()
    {
        etcetera.ShowLeaderboards();
    }

    private void GetAchievements()
    {
        etcetera.ShowAchievements();
    }

    private void DisableBanner()
    {
        // Passes this object and the name BannerDisabled along with the purchase.
        etcetera.Purchase("DisableAds", gameObject, "BannerDisabled");
    }

    private void BannerDisabled()
    {
        etcetera.HideBanner();
        disableAds.SetActive(false);
    }

    private void Twitter()
    {
        twitterPlugin.Post(WEBSITE_URL);
    }

    private void Facebook()
    {
        facebookPlugin.Post(WEBSITE_URL);
    }

    private void Email()
    {
        etcetera.ShowMailComposer(WEBSITE_URL);
    }


    void Update () {
		// Polls the open keyboard each frame: done submits the name, cancel closes the popup.
		if (keyboard == null)
			return;
		if (keyboard.done)
			EnterNickname();
		else if (keyboard.wasCanceled)
			DismissLogin();
	}

    void StartClientMultiplayer()
    {
        multiplayerSetupMatch.StartClient(current_full_account_ID);
    }

    public void ShowLogin()
    {
        loginPopUp.gameObject.SetActive(true);
        // The keyboard opens prefilled with the last name, or empty.
        keyboard = iPhoneKeyboard.Open(inputName ?? "");
    }

    public void DismissLogin()
    {
        keyboard = null;
        loginPopUp.gameObject.SetActive(false);
    }

    public void EnterNickname()
    {
        // A name that is empty after trimming reopens the keyboard and leaves the popup open.
        inputName = keyboard.text.Trim();
        if (inputName == "")
        {
            keyboard = iPhoneKeyboard.Open("");
            return;
        }
        // The name is stored and selected before the client starts, because StartClientMultiplayer
        // reads the selected account.
        AddToList();
        DismissLogin();
        StartClientMultiplayer();
    }

    public void ShowStore()
    {
        // The panel that was open before the store is kept, so BackFromStore returns to it.
        previousPanel = menuPanelManager.CurrentPanel.name;
        menuPanelManager.BringIn(STORE_PANEL);
        UpdateGold();
    }

    public void BackFromStore()
    {
        menuPanelManager.BringIn(previousPanel);
    }

    public void UpdateGold()
    {
        if (isMultiplayer)
            multiplayerSetupMatch.UpdateGold();
        else
            setupMatch.UpdateGold();
    }
    
    
    
    
    public void CheckAutoDateTime()
    {
    }

    public void OnApplicationPause(bool applicationPaused) {
        // When the app is sent to the background on a pause-capable screen, the match pauses
        // unless it is already paused. PlayerPrefs are saved on both pause and resume.
        if (applicationPaused && isPause && !paused)
            Pause();
        PlayerPrefs.Save();
    }
}
