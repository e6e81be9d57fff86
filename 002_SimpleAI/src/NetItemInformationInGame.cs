using UnityEngine;

/// <summary>
/// Builds in-match item buttons, with emptySpace filling unused slots.
/// </summary>
public class NetItemInformationInGame : MonoBehaviour
{
	public GameObject itemTemplate;
	public GameObject emptySpace;
	
	void StartInGameItems() {
	}

	public void UpdateButtons() {
	}
}
