using UnityEngine;

/// <summary>
/// Builds hero info entries from heroTemplate; lastItem is the last entry created.
/// </summary>
public class NetHeroInformation : MonoBehaviour
{

	public GameObject heroTemplate;

	void Awake() 
	{
	}
	public GameObject lastItem;

}
