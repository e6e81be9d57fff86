using UnityEngine;

/// <summary>
/// Splash scene that offers a language choice before the next scene loads.
/// </summary>
public class SplashScreen : MonoBehaviour {
	
	private string SceneToLoad;
	
	//MultiLanguage
	public GameObject multilanguageGroup;
	/// <summary>
	/// Scene objects assigned in the Inspector for the language picker and loading text.
	/// </summary>
	public GameObject blackScreenMultiLanguage;
	public FontSelector loadingTextFontSelector;
	public GameObject gameCenterPopUp;

	void Start()
	{
	}
	
	private void LoadPortuguese()
	{
	}
	
	private void LoadEnglish()
	{
	}
	
	private void LoadRussian()
	{
	}
	
	private void LoadChinese()
	{
	}
	
	private void LoadLanguage()
	{
	}
	
	private void SetLoadingText()
	{
	}

	private void StartGame()
	{
	}
	
	private void LoadLevel()
	{	
	}
	
	private void FadedToBlack()
	{
	}
	
	private void LoadTutorial()
	{
	}
}
