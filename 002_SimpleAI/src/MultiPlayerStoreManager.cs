/*
 * Runs the in-match multiplayer item store as one instance reached through the static instance.
 * StartStore enables it and fills any unset ItemTemplateInGame entries from inGameStoreItems by
 * position. OpenStore and CloseStore show and hide the background. Each refresh updates the item
 * buttons and the quantity labels of the local hero's item slots. FixedUpdate also returns the
 * hero's items to ready once their cooldowns end.
 */
using uLobby;
using UnityEngine;
using System.Collections.Generic;

public class MultiPlayerStoreManager : uLink.MonoBehaviour
{
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still points here, so destroying an
	/// older store does not clear a newer one.
	/// </summary>
	public static MultiPlayerStoreManager instance;
	
	public AudioClip audioClick;
	public AudioClip audioBack;
	
	public PopUpFrame notEnoughCash;
	public Transform selectedSlotMark;

    public List<Transform> itemSlots;

    public List<GameObject> inGameStoreItems;
    public List<KeyValuePair<int, GameObject>> usedItems; //uses the server ID and the array position as an int
    public List<KeyValuePair<int, int>> usedItemsQuantity; //uses the server ID and the array position as an int
	public int iSelectedSlot;
	
	public Transform background;
    public Transform upperFrame;
	public Transform bottomFrame;
	public Transform upperFrameDetail;
    public Transform bottomFrameDetail;
	public Transform leftShadow;
	public Transform rightShadow;
	
	UIPanelManager panelManager;
	public ItemInformationPopUp informationPopUp;
	NetItemInformationInGame itemInformation;
	
	Options options;
	
	BtnStoreGlowEffect btnGloweffect;
	
	public bool isOpened;

    private bool storeEnabled = false;
	
	Rect emptyTexture;
	
	float maxStoreDistance = 0.1f;
	
	public void PlayClickSound()
	{
		if(AudioManager.instance) AudioManager.instance.Play(audioClick);
	}
	
	public void PlayBackSound()
	{
		if(AudioManager.instance) AudioManager.instance.Play(audioBack);
	}
	
	void Awake()
	{
		instance = this;
		itemInformation = GetComponentInChildren<NetItemInformationInGame>();
	}
	
    
	void Start () {
		// The store starts hidden, and OpenStore does nothing until StartStore has set
		// storeEnabled.
		CloseImmediate();
	}
	
	
	void AdjustLayout()
	{
	}
	
	public void StartStore()
	{
		storeEnabled = true;
		ItemTemplateInGame[] entries = GetComponentsInChildren<ItemTemplateInGame>(true);
		// Pairs entries and items by position and stops at the shorter list; an entry whose sName
		// is already set keeps its item, so a second StartStore does not reset it.
		for(int i = 0; i < entries.Length && i < inGameStoreItems.Count; i++)
			if(string.IsNullOrEmpty(entries[i].sName)) entries[i].SetTemplate(inGameStoreItems[i]);
	}
	
	public void OpenStore()
	{
		// Ignored while disabled or already open, so a repeated press plays no extra click.
		if(!storeEnabled || isOpened) return;
		PlayClickSound();
		isOpened = true;
		background.gameObject.SetActive(true);
		RefreshItemList();
	}
	
	void RefreshItemList()
	{
		itemInformation.UpdateButtons();
		UpdateItemSlots();
	}
	
	public void CloseStore()
	{
		PlayBackSound();
		CloseImmediate();
	}
	
	public void CloseImmediate()
	{
		isOpened = false;
		background.gameObject.SetActive(false);
	}
	
	void UpdateItemSlots()
	{
		// Each slot shows how many uses the hero's item there holds; the mark sits on the chosen one.
		NetSkillController controller = Hero().skillController;
		// A slot with no item shows an empty label; the hero's items and itemQuantity arrays need
		// at least as many entries as itemSlots, and iSelectedSlot must be a valid slot index.
		for(int i = 0; i < itemSlots.Count; i++)
			itemSlots[i].guiText.text = controller.items[i] ? controller.itemQuantity[i].ToString() : "";
		selectedSlotMark.position = itemSlots[iSelectedSlot].position;
	}
	
	public void UpdateStoreSlots()
	{
		// A closed store is not redrawn; OpenStore redraws it when it opens again.
		if(isOpened) RefreshItemList();
	}
	
	public void UpdateCash()
	{
		Hero().RefreshOrbLabel();
		UpdateStoreSlots();
	}
	
	public void SelectStoredItem(int index)
	{
		ShowItemInfo(index);
	}
	
	public void ShowItemInfo(int index)
	{
		informationPopUp.Show(inGameStoreItems[index].GetComponent<NetSkill>());
	}
	
	public void SetUsingItem (GameObject item)
	{
	}
	
	void FixedUpdate()
	{
		// The local hero's used items come back once their cooldown has run out.
		if(!storeEnabled) return;
		NetAttributesController hero = Hero();
		for(int i = 0; i < hero.skillController.items.Length; i++)
			if(hero.skillController.itemState[i] == NetSkillController.state.InCooldown && hero.cooldownToUseItem[i] <= 0)
				hero.skillController.SetItemReady(i);
	}
	
	public void NotEnoughOrbsPopUp()
	{
		notEnoughCash.gameObject.SetActive(true);
	}

	public void UpdateButtons()
	{
		itemInformation.UpdateButtons();
	}
	
	public void OnSelectItemSlot(int slot)
	{
		iSelectedSlot = slot;
		UpdateStoreSlots();
	}
	
	public void SaveItemQuantity (int index, int quantity)
	{
	}
	
	public void SaveItemQuantity (string itemName, int quantity)
	{
	}

	NetAttributesController Hero()
	{
		// Looks up the hero on every call, so callers act on NetInputController's current hero.
		return NetInputController.instance.hero.GetComponent<NetAttributesController>();
	}

    void OnDestroy()
    {
		if(instance == this) instance = null;
    }
}
