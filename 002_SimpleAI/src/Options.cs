using UnityEngine;

public class Options : MonoBehaviour {

    /// <summary>
    /// Static, so the hidden-interface setting is shared across scenes and every Options instance.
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
    

    public void PlayClickSound()
    {
    }

    public void PlayBackSound()
    {
    }

    public void Awake() {
    }

	public void Start () {
	}

    private void AddToList() {
    }

    private void Dismiss() {
    }

	public void SetSoundFx(){
	}

	public void SetMusic(){
	}

    public void ShowGameStats()
    {
    }

    public void ShowCharacterStats()
    {
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }

    public void HideHUD()
    {
    }

    public void ShowHUD()
    {
    }

    public void ShowHUD_Network(){
    }
    public void AskToMainMenu()
    {
    }

    public void CallMainMenu()
    {
    }

    public void DeleteSave()
    {
    }

    public void Quit()
    {
    }

    public void MoreGames()
    {
    }

    public void Website()
    {
    }

	public void ScrollBackAbout (){
	}

	public void ReactivateAbout (){
	}

    public void RestorePurchases()
    {
    }

    public void AskChangeLanguage()
    {
    }

    private void ChangeLanguage()
    {
    }
    public void BackFromLanguage()
    {
    }

    private void ChangeNotification()
    {
    }

    private void ChangeQuality()
    {
    }

    private void GetLeaderBoards()
    {
    }

    private void GetAchievements()
    {
    }

    private void DisableBanner()
    {
    }

    private void BannerDisabled()
    {
    }

    private void Twitter()
    {
    }

    private void Facebook()
    {
    }

    private void Email()
    {
    }


    void Update () {
	}

    void StartClientMultiplayer()
    {
    }

    public void ShowLogin()
    {
    }

    public void DismissLogin()
    {
    }

    public void EnterNickname()
    {
    }

    public void ShowStore()
    {
    }

    public void BackFromStore()
    {
    }

    public void UpdateGold()
    {
    }
    
    
    
    
    public void CheckAutoDateTime()
    {
    }

    public void OnApplicationPause(bool applicationPaused) {
    }
}
