using UnityEngine;

public class LanguageMenu : MonoBehaviour
{
	void Start()
	{
	}
}
