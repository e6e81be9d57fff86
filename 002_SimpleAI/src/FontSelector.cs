using UnityEngine;

/// <summary>
/// Gives this object's text the font of the active language (fonts in LanguageOption's order).
/// </summary>
public class FontSelector : MonoBehaviour
{
	public Font[] fonts;

	public void SelectFont()
	{
		guiText.font = fonts[LanguageOption.indexOfActiveLanguage];
	}
}
