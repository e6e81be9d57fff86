/*
 * Builds the in-game store buttons from MultiPlayerStoreManager's item list on first use, one
 * template per item with its index. Each UpdateButtons call then refreshes every button.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetItemInformationInGame : MonoBehaviour
{
	public GameObject itemTemplate;
	public GameObject emptySpace;
	
	void StartInGameItems() {
		List<GameObject> storeItems = MultiPlayerStoreManager.instance.inGameStoreItems;
		for(int i = 0; i < storeItems.Count; i++){
			GameObject template = (GameObject)Instantiate(itemTemplate);
			template.transform.parent = transform;
			template.GetComponent<ItemTemplateInGame_MP>().SetTemplate(storeItems[i], i);
		}
	}

	public void UpdateButtons() {
		// Templates are created only when none exist yet, so later calls reuse them.
		if(GetComponentsInChildren<ItemTemplateInGame_MP>().Length == 0) StartInGameItems();
		foreach(ItemTemplateInGame_MP template in GetComponentsInChildren<ItemTemplateInGame_MP>()) template.UpdateButton();
	}
}
