/*
 * One toggle in a language list. The static index and changed flag are shared by all options, and
 * selecting one turns every option off before marking itself on.
 */
using UnityEngine;

public class LanguageOption : MonoBehaviour {
	/// <summary>
	/// Start draws each switch from this shared value, so it must hold the active language before
	/// Start runs.
	/// </summary>
	public static int indexOfActiveLanguage=0;
	public static bool changedLanguage = false;	
	public int myIndex;
	
	public Transform switchOn;
	public Transform switchOff;
	
	void Start () {
		switchOn.gameObject.SetActive(myIndex == indexOfActiveLanguage);
		switchOff.gameObject.SetActive(myIndex != indexOfActiveLanguage);
	}
	
	void SelectLanguage()
	{
		foreach (LanguageOption option in FindObjectsOfType(typeof(LanguageOption)))
			option.UnselectLanguage();
		indexOfActiveLanguage = myIndex;
		changedLanguage = true;
		switchOn.gameObject.SetActive(true);
		switchOff.gameObject.SetActive(false);
	}
	
	public void UnselectLanguage()
	{
		switchOn.gameObject.SetActive(false);
		switchOff.gameObject.SetActive(true);
	}
}
