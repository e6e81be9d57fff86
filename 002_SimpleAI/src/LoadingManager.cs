using UnityEngine;

public class LoadingManager : MonoBehaviour
{
	//THIS SHOULD ALWAYS BE ORGANIZED ACCORDING TO THE BUILD INDEX
	public const string SPLASH = "Splash";
	public const string MAIN_MENU = "MainMenu";
	public const string TUTORIAL = "Tutorial";

	const string LOADING_PANEL = "Loading Panel";
	const string DISCONNECTED_PANEL = "Disconnected Panel";
	
    public static LoadingManager instance;
    /// <summary>
    /// Only instance is static. bInstance belongs to each object.
    /// </summary>
    bool bInstance;
	
	string levelToLoad;
	bool fadeEffect;
	
	public bool showLabels;
	public bool showItems;
	
	public PlayerData[] players;
	public string multiplayerCharacterChosen;
	public string multiplayerSkinChosen;
	
	bool alreadyLoading;
	
    void Awake()
    {
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		bInstance = true;
		DontDestroyOnLoad(gameObject);
    }
	
	//Asynchronous loading for loading screen
	private void LoadLevel()
	{
		Application.LoadLevelAsync(levelToLoad);
	}
	
	//Asynchronous loading for loading screen
	private void LoadLevelMultiplayer()
	{
		Application.LoadLevelAsync(levelToLoad);
	}
	
	//Public method to trigger the loading animation + the fade out the previous/currently loaded scene
	public void SetLoadingMultiplayerLevel(string level, bool showHeroes, PlayerData[] players)
	{
		if (alreadyLoading)
			return;
		this.players = players;
		levelToLoad = level;
		showLabels = showHeroes;
		showItems = false;
		fadeEffect = false;
		SetLoadingScene();
		Clear("LoadLevelMultiplayer");
	}
	
	//Public method to trigger the loading animation + the fade out the previous/currently loaded scene
    public void SetLoadingLevel(string level)
    {
		SetLoadingLevel(level, true, true, true);
    }
	
	public void SetLoadingLevel(string level, bool showLoadingLabels, bool showItemLabels, bool fadeOut)
	{
		if (alreadyLoading)
			return;
		players = null;
		levelToLoad = level;
		showLabels = showLoadingLabels;
		showItems = showItemLabels;
		fadeEffect = fadeOut;
		SetLoadingScene();
		Clear("LoadLevel");
	}
	
	private void SetLoadingScene()
	{
		alreadyLoading = true;
		GetComponent<UIPanelManager>().BringIn(LOADING_PANEL);
	}
	
	//Called by Unity automatically when a level has been loaded
	private void OnLevelWasLoaded(int level)
	{
		if (!alreadyLoading)
			return;
		alreadyLoading = false;
		Clear("DismissLoading");
	}
	
	
	public void Clear(string nextMethod)
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Invoke(nextMethod, 0);
	}


	//Dismisses the Loading Panel and enables the new scene
	public void DismissLoading()
	{
		if (fadeEffect)
			Invoke("FadedToBlack", 0.5f);
		else
			FadedToBlack();
	}
	
	//This is used as a callback when the panel has completely faded out
	//to better hide the moment it goes to background and destroys
	private void FadedToBlack()
	{
		GetComponent<UIPanelManager>().Dismiss();
	}
	

    void OnDestroy()
    {
		if (bInstance)
			instance = null;
    }
	
	//Shows a disconnected popup when needed
	void uLink_OnDisconnectedFromServer()
	{
		if (players != null)
			GetComponent<UIPanelManager>().BringIn(DISCONNECTED_PANEL);
	}
}
