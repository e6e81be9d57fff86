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
		attributes = GetComponent<NetAttributesController>();
		attributes.skillController = this;
	}
	
	public void DeactivateAllPassive()
    {
		for(int i = 0; i < skill.Length; i++)
			if(skill[i] && skillLevels[i] > 0 && skill[i].GetComponent<NetSkill>().isPassive)
				skill[i].GetComponent<NetSkill>().DisablePassive();
	}
	public void ActivateAllPassive()
    {
		for(int i = 0; i < skill.Length; i++)
			if(skill[i] && skillLevels[i] > 0 && skill[i].GetComponent<NetSkill>().isPassive)
				skill[i].GetComponent<NetSkill>().EnablePassive();
	}
	public void StartSkillController()
    {
		for(int i = 0; i < skill.Length; i++)
			if(skill[i]) SetSkillSlot(i, skill[i]);
	}

	public void SetSkillSlot(int i, GameObject go)
	{
		skill[i] = go;
		tmpSkill = go.GetComponent<NetSkill>();
		tmpSkill.SetHero(gameObject);
		tmpSkill.indexSkill = i;
		normalIcons[i] = tmpSkill.picture;
		grayIcons[i] = tmpSkill.grayPicture;
		go.SendMessage("StartMe", SendMessageOptions.DontRequireReceiver);
		initiated[i] = true;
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
		// The ultimate is the last skill; it rises only once the hero has reached nextUltimateSkill.
		int ultimate = skill.Length - 1;
		while(ultimate > 0 && !skill[ultimate]) ultimate--;
		if(skillIndex == ultimate && attributes.levelCurrent < attributes.nextUltimateSkill) return;
		int level = skillLevels[skillIndex];
		attributes.IncreaseSkillLevel(skillIndex);
		tmpSkill = skill[skillIndex].GetComponent<NetSkill>();
		if(tmpSkill.isPassive && skillLevels[skillIndex] > level) tmpSkill.EnablePassive();
	}
	
	void CheckDoubleTap()
    {
		// A tap on a skill button while a skill waits for its target cancels that skill.
		for(int i = 0; i < skill.Length; i++)
			if(skillState[i] == state.Anticipation)
				skill[i].GetComponent<NetSkillPosition>().FailSkill();
		ForceHideCancel();
	}
	
	public void ResetSkills() 
    {
		for(int i = 0; i < skill.Length; i++){
			if(!skill[i]) continue;
			skillState[i] = state.Ready;
			skill[i].GetComponent<NetSkill>().ResetScriptz();
			Grayscale(i, false);
		}
		ForceHideCancel();
	}
	
	public void StartMe () 
	{
		StartSkillController();
		ActivateAllPassive();
	}
	
	public void UseSkill (int index)
	{
		isSecondTap = skillState[index] == state.Anticipation;
		CheckDoubleTap();
		if(isSecondTap || !skill[index] || skillLevels[index] == 0 || skillState[index] != state.Ready || attributes.cooldownToCast[index] > 0 || attributes.disableSkills)
			return;
		tmpSkill = skill[index].GetComponent<NetSkill>();
		if(tmpSkill.isPassive) return;
		skillState[index] = state.Anticipation;
		if(index < cancelIcon.Count) cancelIcon[index].SetActive(true);
		if(uLink.Network.isClient) networkView.RPC("TryUseSkill", uLink.RPCMode.Server, index);
		else if(uLink.Network.isServer) networkView.RPC("ProxyUseSkill", uLink.RPCMode.OthersExceptOwner, index);
		tmpSkill.UseSkill(index);
	}
	
	[RPC]
	public void ProxyUseSkill (int index)
	{
		tmpSkill = skill[index].GetComponent<NetSkill>();
		tmpSkill.indexSkill = index;
		tmpSkill.indexLevel = skillLevels[index] - 1;
		skillState[index] = state.Using;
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
		inGray[index] = setGray;
	}
	
	public void ItemGrayscale(int index, bool setGray)
	{
	}
	
	public void ForceHideCancel()
	{
		foreach(GameObject icon in cancelIcon)
			icon.SetActive(false);
	}
}
