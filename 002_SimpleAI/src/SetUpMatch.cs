using UnityEngine;

/// <summary>
/// Single-player twin of MultiplayerSetupMatch: a chosen map brings its set-up panel, then the match loads.
/// </summary>
public class SetUpMatch : MonoBehaviour
{
	public UIPanelManager menuPanelManager;
	string SETUP_PANEL = "Setup Panel";

	public void SetupMatch()
	{
		menuPanelManager.BringIn(SETUP_PANEL);
		UpdateGold();
	}

	public void StartMatch()
	{
		LoadingManager.instance.SetLoadingLevel(MapInfoLoader.unityMap);
	}

	public void UpdateGold()
	{
		foreach (ItemTemplate item in FindObjectsOfType(typeof(ItemTemplate)))
			item.UpdateQuantity();
	}
}
