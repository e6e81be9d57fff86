/*
 * Keeps a hero's six skill slots and three item slots, each with its levels, states, grey flags
 * and cancel icons. UseSkill moves a skill from Ready to Anticipation, asks the server by RPC and
 * starts the NetSkill locally. Item use goes through ReUseItemServer, which spends one unit. On
 * the server it then replays the use on the other peers and pushes the slot's level and quantity
 * to the owner. InstantiateItem buys into a slot, giving either a new item or one more level of
 * the same item, and the server repeats it on the other peers. Awake registers this controller on
 * the hero's NetAttributesController, and StartMe binds every filled skill slot and turns on the
 * learned passives.
 */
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
	
	/// <summary>
	/// A skill runs Ready, then Anticipation while it waits for a target, then Using, then back to
	/// Ready. An item slot uses Ready, InCooldown and Empty.
	/// </summary>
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

	/// <summary>
	/// Sizes every per-slot array to six skills and three items. All skills start Ready and all
	/// item slots Empty.
	/// </summary>
	public NetSkillController()
    {
        skill = new GameObject[6];
        skillLevels = new int[6];
        maxSkillLevels = new int[6];
        initiated = new bool[6];
        started = new bool[6];

        items = new GameObject[3];
        itemLevels = new int[3];
        itemMaxLevels = new int[3];
        itemQuantity = new int[3];


        normalIcons = new Rect[6];
        grayIcons = new Rect[6];
        itemNormalIcons = new Rect[3];
        itemGrayIcons = new Rect[3];

        itemSlots = new Transform[3];

        skillState = new state[]
                    {
                        state.Ready, state.Ready, state.Ready, state.Ready, state.Ready, state.Ready
                    };
        itemState = new state[]
                    {
                        state.Empty, state.Empty, state.Empty
                    };

        inGray = new bool[] { false, false, false, false, false, false };
        itemInGray = new bool[] { false, false, false };
    }
	
	void OnDestroy() {
		
	}
	void Awake () {
		attributes = GetComponent<NetAttributesController>();
		// NetSkill reaches this controller through attributes.skillController, so this Awake must
		// run before any skill uses it.
		attributes.skillController = this;
	}
	
	public void DeactivateAllPassive()
    {
		// Only passives that have been learned, with a level above zero, are switched.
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

	/// <summary>
	/// Binds a skill object to slot i by setting its hero, index and icon rects. It then sends
	/// StartMe so the skill creates its feedback copies, and marks the slot initiated.
	/// </summary>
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

	/// <summary>
	/// Same binding as a skill, plus the item's maximum level, its user hero and team. The slot
	/// becomes Ready and its HUD slot is shown.
	/// </summary>
	public void SetItemSlot(int i, GameObject go)
	{
		items[i] = go;
		tmpSkill = go.GetComponent<NetSkill>();
		tmpSkill.SetHero(gameObject);
		tmpSkill.indexSkill = i;
		itemMaxLevels[i] = tmpSkill.itemMaxLevel;
		itemNormalIcons[i] = tmpSkill.picture;
		itemGrayIcons[i] = tmpSkill.grayPicture;
		go.SendMessage("StartMe", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("SetUserHero", gameObject, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("SetUserTeam", gameObject.layer, SendMessageOptions.DontRequireReceiver);
		itemState[i] = state.Ready;
		SetItemSlotActive(i, true);
	}
	
	void SetItemSlotActive(int slot, bool active)
    {
		// Until UpdateItemsHUD has found the HUD slots, this call does nothing.
		if(itemSlots[slot]) itemSlots[slot].gameObject.SetActive(active);
	}
	
	public void UpdateItemsHUD()
	{
		// The player's HUD slots Item0..Item2 show the slots that hold an item.
		for(int i = 0; i < items.Length; i++){
			if(!itemSlots[i]) itemSlots[i] = GameObject.Find(ITEM + i).transform;
			// An item reference converts to true only when set, so empty slots are hidden.
			SetItemSlotActive(i, items[i]);
		}
	}
	
	public void RemoveItem(int slot)
	{
		// Destroys the item and zeroes its level and quantity, leaving the slot Empty and hidden.
		Destroy(items[slot]);
		items[slot] = null;
		itemLevels[slot] = itemQuantity[slot] = 0;
		itemState[slot] = state.Empty;
		SetItemSlotActive(slot, false);
	}
	
	/// <summary>
	/// Every peer stores the quantity. Only the server then sends the level and the quantity to the
	/// hero's owner, in that order.
	/// </summary>
	public void SyncLevelQuantity(int index, int level_quantity)
	{
		itemQuantity[index] = level_quantity;
		if(!uLink.Network.isServer) return;
		networkView.RPC("SyncItemLevel", networkView.owner, index, itemLevels[index]);
		networkView.RPC("SyncItemQuantity", networkView.owner, index, level_quantity);
	}
	
	[RPC]
	void SyncItemLevel(int index, int level)
	{
		itemLevels[index] = level;
		// indexLevel is one below the level, so level 0 gives -1.
		items[index].GetComponent<NetSkill>().indexLevel = level - 1;
	}

	[RPC]
	void SyncItemQuantity(int index, int quantity)
	{
		itemQuantity[index] = quantity;
		if(MultiPlayerStoreManager.instance) MultiPlayerStoreManager.instance.UpdateStoreSlots();
	}

	[RPC]
	void ReUseItemServer(int index, int i)
	{
		// The receiver checks again. An empty slot, no units left or a running cooldown ends the
		// use here without effect.
		if(!items[index] || itemQuantity[index] <= 0 || attributes.cooldownToUseItem[index] > 0) return;
		ConfirmItemActivation(index);
		if(!uLink.Network.isServer) return;
		// After the local use, the server plays the use on the other peers and sends the owner the
		// new quantity.
		networkView.RPC("ProxyUseItem", uLink.RPCMode.Others, index);
		SyncLevelQuantity(index, itemQuantity[index]);
	}
	
	public void CreateItem(int index, int slot)
    {
		// A client asks the server to create the item; the server or a host creates it directly.
		if(uLink.Network.isClient) networkView.RPC("InstantiateItem", uLink.RPCMode.Server, index, slot);
		else InstantiateItem(index, slot);
    }
	
	
	[RPC]
	public void InstantiateItem(int index, int slot)
    {
		// Store item index goes into slot: a new item replaces what the slot held, the same item
		// rises a level and adds its quantity.
		GameObject prefab = MultiPlayerStoreManager.instance.inGameStoreItems[index];
		// Items are matched by object name, which is copied from the prefab when the item is
		// created.
		if(!items[slot] || items[slot].name != prefab.name){
			if(items[slot]) RemoveItem(slot);
			GameObject go = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
			go.name = prefab.name;
			go.transform.parent = transform;
			SetItemSlot(slot, go);
			if(attributes.isPlayer) MultiPlayerStoreManager.instance.SetUsingItem(go);
		}
		tmpSkill = items[slot].GetComponent<NetSkill>();
		// At the maximum level the level stays the same, but the quantity still grows. For
		// example, a passive at level 1 of 3: passive index 0 is turned off, the level becomes 2,
		// indexLevel becomes 1, and passive index 1 is turned on.
		if(itemLevels[slot] < itemMaxLevels[slot]){
			if(tmpSkill.isPassive && itemLevels[slot] > 0) items[slot].SendMessage("DeactivatePassive", itemLevels[slot] - 1);
			itemLevels[slot]++;
		}
		tmpSkill.indexLevel = itemLevels[slot] - 1;
		itemQuantity[slot] += tmpSkill.itemQuantity;
		if(tmpSkill.isPassive) items[slot].SendMessage("ActivatePassive", tmpSkill.indexLevel);
		// Only the server repeats the purchase on every other peer and then syncs level and
		// quantity to the owner.
		if(!uLink.Network.isServer) return;
		networkView.RPC("InstantiateItem", uLink.RPCMode.Others, index, slot);
		SyncLevelQuantity(slot, itemQuantity[slot]);
	}
	
	public void SetItemReady(int slot)
    {
		itemState[slot] = state.Ready;
		ItemGrayscale(slot, false);
	}
	
	public void ConfirmItemActivation(int index)
    {
		// One use: the slot spends a unit, waits its cooldown greyed, and the item's scripts run.
		tmpSkill = items[index].GetComponent<NetSkill>();
		tmpSkill.indexLevel = itemLevels[index] - 1;
		itemQuantity[index]--;
		itemState[index] = state.InCooldown;
		ItemGrayscale(index, true);
		// The cooldown length comes from the Item component on the item object.
		attributes.SetCooldownItem(index, items[index].GetComponent<Item>().cooldown);
		items[index].SendMessage("ActivateSkill", tmpSkill.indexLevel, SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void LevelUpSkill(int skillIndex)
	{
		// The ultimate is the last skill; it rises only once the hero has reached nextUltimateSkill.
		int ultimate = skill.Length - 1;
		while(ultimate > 0 && !skill[ultimate]) ultimate--;
		// Empty slots at the end are skipped. For example, skills in slots 0 to 3 with slots 4 and
		// 5 empty make slot 3 the ultimate.
		if(skillIndex == ultimate && attributes.levelCurrent < attributes.nextUltimateSkill) return;
		int level = skillLevels[skillIndex];
		attributes.IncreaseSkillLevel(skillIndex);
		tmpSkill = skill[skillIndex].GetComponent<NetSkill>();
		// The passive is refreshed only if the level really rose. The old level's passive is
		// turned off first, unless the old level was zero.
		if(tmpSkill.isPassive && skillLevels[skillIndex] > level){
			if(level > 0) tmpSkill.DisablePassive();
			tmpSkill.EnablePassive();
		}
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
		// isSecondTap is read before CheckDoubleTap fails the waiting skill. A second tap on the
		// same button therefore only cancels it. A tap on another button cancels the waiting skill
		// and goes on to start the new one, which is Ready again by then.
		isSecondTap = skillState[index] == state.Anticipation;
		CheckDoubleTap();
		// A skill starts only if it exists, has been learned, is Ready, has no cooldown left, and
		// skills are not disabled.
		if(isSecondTap || !skill[index] || skillLevels[index] == 0 || skillState[index] != state.Ready || attributes.cooldownToCast[index] > 0 || attributes.disableSkills)
			return;
		tmpSkill = skill[index].GetComponent<NetSkill>();
		// Passive skills are never cast.
		if(tmpSkill.isPassive) return;
		skillState[index] = state.Anticipation;
		// cancelIcon may hold fewer icons than there are slots.
		if(index < cancelIcon.Count) cancelIcon[index].SetActive(true);
		// A client asks the server and starts the skill locally without waiting for an answer.
		if(uLink.Network.isClient) networkView.RPC("TryUseSkill", uLink.RPCMode.Server, index);
		tmpSkill.UseSkill(index);
	}
	
	[RPC]
	public void ProxyUseSkill (int index)
	{
		// On peers that did not cast, marks the slot Using with its level index, without running
		// any targeting.
		tmpSkill = skill[index].GetComponent<NetSkill>();
		tmpSkill.indexSkill = index;
		tmpSkill.indexLevel = skillLevels[index] - 1;
		skillState[index] = state.Using;
	}
	

	public void UseItem (int index)
	{
		// An item is used only if the slot holds one, is Ready, has units left, has no cooldown
		// and skills are enabled. A client asks the server; a server or host runs the use itself.
		if(!items[index] || itemState[index] != state.Ready || itemQuantity[index] <= 0 || attributes.cooldownToUseItem[index] > 0 || attributes.disableSkills)
			return;
		if(uLink.Network.isClient) networkView.RPC("ReUseItemServer", uLink.RPCMode.Server, index, itemLevels[index]);
		else ReUseItemServer(index, itemLevels[index]);
	}
	
	
	[RPC]
	public void ProxyUseItem (int index)
	{
		ConfirmItemActivation(index);
	}
	

	public void Grayscale(int index, bool setGray)
	{
		inGray[index] = setGray;
	}
	
	public void ItemGrayscale(int index, bool setGray)
	{
		itemInGray[index] = setGray;
	}
	
	public void ForceHideCancel()
	{
		foreach(GameObject icon in cancelIcon)
			icon.SetActive(false);
	}
}
