using UnityEngine;

public class LanguageMenu : MonoBehaviour
{
	//The menu opens on the saved language, nothing changed yet
	void Start()
	{
		LanguageOption.indexOfActiveLanguage = PlayerPrefs.GetInt("Language");
		LanguageOption.changedLanguage = false;
	}
}
