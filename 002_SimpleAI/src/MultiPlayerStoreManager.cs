using uLobby;
using UnityEngine;
using System.Collections.Generic;

public class MultiPlayerStoreManager : uLink.MonoBehaviour
{
	
	public static MultiPlayerStoreManager instance;
	
	public AudioClip audioClick;
	public AudioClip audioBack;
	
	public PopUpFrame notEnoughCash;
	public Transform selectedSlotMark;

    public List<Transform> itemSlots;

    public List<GameObject> inGameStoreItems;
    /// <summary>
    /// Each pair's int is the server ID. The GameObject is the used item.
    /// </summary>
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

    /// <summary>
    /// The store starts disabled.
    /// </summary>
    private bool storeEnabled = false;
	
	Rect emptyTexture;
	
	float maxStoreDistance = 0.1f;
	
	public void PlayClickSound()
	{
	}
	
	public void PlayBackSound()
	{
	}
	
	void Awake()
	{
	}
	
    
	void Start () {
	}
	
	
	void AdjustLayout()
	{
	}
	
	public void StartStore()
	{
	}
	
	public void OpenStore()
	{
	}
	
	void RefreshItemList()
	{
	}
	
	public void CloseStore()
	{
	}
	
	public void CloseImmediate()
	{
	}
	
	void UpdateItemSlots()
	{
	}
	
	public void UpdateStoreSlots()
	{
	}
	
	public void UpdateCash()
	{
	}
	
	public void SelectStoredItem(int index)
	{
			
	}
	
	public void ShowItemInfo(int index)
	{
	}
	
	public void SetUsingItem (GameObject item)
	{
	}
	
	void FixedUpdate()
	{

	}
	
	public void NotEnoughOrbsPopUp()
	{
	}

	public void UpdateButtons()
	{
	}
	
	public void OnSelectItemSlot(int slot)
	{
	}
	
	public void SaveItemQuantity (int index, int quantity)
	{
	}
	
	public void SaveItemQuantity (string itemName, int quantity)
	{
	}

    void OnDestroy()
    {
    }
}
