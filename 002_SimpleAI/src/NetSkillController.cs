using UnityEngine;

using System.Collections.Generic;

public class NetSkillController : uLink.MonoBehaviour {
	
	const string SKILL = "Skill";
	const string USE_SKILL = "UseSkill";
	
	const string ITEM = "Item";
	const string USE_ITEM = "UseItem";
	
	public GameObject[] skill;
	public int[] skillLevels;
	public int[] maxSkillLevels;
	public bool isSecondTap;
	
	string skillName;
	GameObject newSkillLevel;
	NetSkill tmpSkill;
	NetAttributesController attributes;
	
	 Rect[] normalIcons;
	 Rect[] grayIcons;
	
	public bool[] initiated;
	public bool[] started;
	
	public GameObject[] items;
	public int[] itemLevels;
	public int[] itemMaxLevels;
	public int[] itemQuantity;
	Transform[] itemSlots;
	Rect[] itemNormalIcons;
	Rect[] itemGrayIcons;
	
	public enum state{
			Ready,
			Anticipation,
			Using,
			InCooldown,
			Empty
	}
	
	public state[] skillState;
	public state[] itemState;
	
	public List<GameObject> cancelIcon;
	
	public List<GameObject> itemCancelIcon;
	
	public bool[] inGray;
	
	public bool[] itemInGray;

	public NetSkillController()
    {
        // Six skill slots; every per-skill array below must keep this length so one index
        // addresses them all.
        skill = new GameObject[6];
        skillLevels = new int[6];
        maxSkillLevels = new int[6];
        initiated = new bool[6];
        started = new bool[6];

        // Three item slots, with the same rule for the per-item arrays.
        items = new GameObject[3];
        itemLevels = new int[3];
        itemMaxLevels = new int[3];
        itemQuantity = new int[3];


        normalIcons = new Rect[6];
        grayIcons = new Rect[6];
        itemNormalIcons = new Rect[3];
        itemGrayIcons = new Rect[3];

        itemSlots = new Transform[3];

        // Skills begin Ready, while items below begin Empty until a slot is filled.
        skillState = new state[]
                    {
                        state.Ready, state.Ready, state.Ready, state.Ready, state.Ready, state.Ready
                    };
        itemState = new state[]
                    {
                        state.Empty, state.Empty, state.Empty
                    };

        // No icon starts greyed out.
        inGray = new bool[] { false, false, false, false, false, false };
        itemInGray = new bool[] { false, false, false };
    }
	
	void OnDestroy() {
		
	}
	void Awake () {
	}
	
	public void DeactivateAllPassive()
    {

	}
	public void ActivateAllPassive()
    {

	}
	public void StartSkillController()
    {
	}

	public void SetSkillSlot(int i, GameObject go)
	{
	}

	public void SetItemSlot(int i, GameObject go)
	{
	}
	
	void SetItemSlotActive(int slot, bool active)
    {
	}
	
	public void UpdateItemsHUD()
	{
	}
	
	public void RemoveItem(int slot)
	{
	}
	
	public void SyncLevelQuantity(int index, int level_quantity)
	{
	}
	
	[RPC]
	void SyncItemLevel(int index, int level)
	{
	}

	[RPC]
	void SyncItemQuantity(int index, int quantity)
	{
	}

	[RPC]
	void ReUseItemServer(int index, int i)
	{
	}
	
	public void CreateItem(int index, int slot)
    {
    }
	
	
	[RPC]
	public void InstantiateItem(int index, int slot)
    {
	}
	
	public void SetItemReady(int slot)
    {
	}
	
	public void ConfirmItemActivation(int index)
    {
	}
	
	
	public void LevelUpSkill(int skillIndex)
	{
	}
	
	void CheckDoubleTap()
    {
	}
	
	public void ResetSkills() 
    {
	}
	
	public void StartMe () 
	{
	}
	
	public void UseSkill (int index)
	{
	
	}
	
	[RPC]
	public void ProxyUseSkill (int index)
	{
	}
	

	public void UseItem (int index)
	{
	
	}
	
	
	[RPC]
	public void ProxyUseItem (int index)
	{
	}
	

	public void Grayscale(int index, bool setGray)
	{
	}
	
	public void ItemGrayscale(int index, bool setGray)
	{
	}
	
	public void ForceHideCancel()
	{
	}
}
