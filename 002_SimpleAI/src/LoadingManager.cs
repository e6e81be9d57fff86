using UnityEngine;

public class LoadingManager : MonoBehaviour
{
	//THIS SHOULD ALWAYS BE ORGANIZED ACCORDING TO THE BUILD INDEX
	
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
    }
	
	//Asynchronous loading for loading screen
	private void LoadLevel()
	{
	}
	
	//Asynchronous loading for loading screen
	private void LoadLevelMultiplayer()
	{
	}
	
	//Public method to trigger the loading animation + the fade out the previous/currently loaded scene
	public void SetLoadingMultiplayerLevel(string level, bool showHeroes, PlayerData[] players)
	{
	}
	
	//Public method to trigger the loading animation + the fade out the previous/currently loaded scene
    public void SetLoadingLevel(string level)
    {
    }
	
	public void SetLoadingLevel(string level, bool showLoadingLabels, bool showItemLabels, bool fadeOut)
	{
	}
	
	private void SetLoadingScene()
	{
	}
	
	//Called by Unity automatically when a level has been loaded
	private void OnLevelWasLoaded(int level)
	{
	}
	
	
	public void Clear(string nextMethod)
	{
	}


	//Dismisses the Loading Panel and enables the new scene
	public void DismissLoading()
	{
	}
	
	//This is used as a callback when the panel has completely faded out
	//to better hide the moment it goes to background and destroys
	private void FadedToBlack()
	{
	}
	

    void OnDestroy()
    {
    }
	
	//Shows a disconnected popup when needed
	void OnDisconnectedFromServer()
	{
	}
}
