using UnityEngine;

public class LanguageOption : MonoBehaviour {
	/// <summary>
	/// These are static, so every LanguageOption shares one active index and one changed flag.
	/// </summary>
	public static int indexOfActiveLanguage=0;
	public static bool changedLanguage = false;	
	public int myIndex;
	
	public Transform switchOn;
	public Transform switchOff;
	
	void Start () {
	}
	
	void SelectLanguage()
	{
	}
	
	public void UnselectLanguage()
	{
	}
}
