/*
 * Fills loose item templates from the items array at Start and initializes each item pack with its
 * index. It refreshes template quantities whenever the set-up panel opens.
 */
using UnityEngine;

/// <summary>
/// Single-player twin of MultiplayerSetupMatch: a chosen map brings its set-up panel, then the match loads.
/// </summary>
public class SetUpMatch : MonoBehaviour
{
	public UIPanelManager menuPanelManager;
	public GameObject[] items;
	string SETUP_PANEL = "Setup Panel";

	void Start()
	{
		int i = 0;
		// Templates inside an ItemPackage are skipped, and the rest take items in order until the
		// array runs out; for example, 5 templates and 3 items leave 2 unset.
		foreach (ItemTemplate entry in FindObjectsOfType(typeof(ItemTemplate)))
			if (!entry.GetComponentInParent<ItemPackage>() && i < items.Length)
				entry.SetItem(items[i++].GetComponent<Skill>(), false);
		ItemPackage[] packs = FindObjectsOfType<ItemPackage>();
		for (i = 0; i < packs.Length; i++)
			packs[i].InitializePack(FindObjectOfType<ItemInformation>(), i);
	}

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
