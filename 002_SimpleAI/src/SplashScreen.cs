/*
 * Decides on start-up between the main menu and the tutorial. A saved Language key loads that
 * language and goes to the main menu. Without one, the language picker is shown, and each Load
 * method saves its index, applies it, and starts the tutorial. Both paths fade to black and hand
 * the scene name to LoadingManager half a second later.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	
	const string LANGUAGE = "Language";
	private string SceneToLoad;
	
	//MultiLanguage
	public GameObject multilanguageGroup;
	public GameObject blackScreenMultiLanguage;
	public FontSelector loadingTextFontSelector;
	public GameObject gameCenterPopUp;

	//A saved language means the game was played before; otherwise ask, then start with the tutorial
	void Start()
	{
		// Only the presence of the saved key decides the path. Its value is read later, in
		// LoadLanguage.
		if (PlayerPrefs.HasKey(LANGUAGE))
		{
			LoadLanguage();
			StartGame();
		}
		else
			multilanguageGroup.SetActive(true);
	}
	
	private void LoadPortuguese()
	{
		// Each language method stores its own index, 0 to 3, in the Language key before applying
		// it.
		PlayerPrefs.SetInt(LANGUAGE, 0);
		LoadLanguage();
		LoadTutorial();
	}
	
	private void LoadEnglish()
	{
		PlayerPrefs.SetInt(LANGUAGE, 1);
		LoadLanguage();
		LoadTutorial();
	}
	
	private void LoadRussian()
	{
		PlayerPrefs.SetInt(LANGUAGE, 2);
		LoadLanguage();
		LoadTutorial();
	}
	
	private void LoadChinese()
	{
		PlayerPrefs.SetInt(LANGUAGE, 3);
		LoadLanguage();
		LoadTutorial();
	}
	
	private void LoadLanguage()
	{
		// The saved index is published to LanguageOption before the loading text's font is chosen.
		LanguageOption.indexOfActiveLanguage = PlayerPrefs.GetInt(LANGUAGE);
		multilanguageGroup.SetActive(false);
		SetLoadingText();
	}
	
	private void SetLoadingText()
	{
		loadingTextFontSelector.SelectFont();
	}

	private void StartGame()
	{
		SceneToLoad = LoadingManager.MAIN_MENU;
		LoadLevel();
	}
	
	private void LoadLevel()
	{	
		blackScreenMultiLanguage.SetActive(true);
		// The half-second delay lets the black screen show before the scene load begins.
		Invoke("FadedToBlack", 0.5f);
	}
	
	private void FadedToBlack()
	{
		LoadingManager.instance.SetLoadingLevel(SceneToLoad);
	}
	
	private void LoadTutorial()
	{
		// The tutorial objective is set before the load, so it is already in place when the scene
		// is requested.
		MapInfoLoader.primaryObjective = MapInfoLoader.PrimaryObjective.TUTORIAL;
		SceneToLoad = LoadingManager.TUTORIAL;
		LoadLevel();
	}
}
