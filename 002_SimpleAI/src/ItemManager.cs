/*
 * Runs the local player's item bar: per-slot cooldowns, stock counts, grey or normal icons, and
 * the checks made before an item's Skill fires. StartMe builds the per-slot lists from scene
 * objects found by index, and Initialize binds the local hero and sets bInitialized, which
 * FixedUpdate waits for before ticking slots. UseItem screens a request, then calls Skill.Trigger
 * with ConfirmItemActivation as callback. That callback starts the global and slot cooldowns,
 * spends one unit of stock and syncs a particle. Every per-slot list, including the public
 * itemQuantity and icon lists, is read by the same slot index, so each needs at least
 * lstItens.Count entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Linq;

public partial class ItemManager : MonoBehaviour {
	/// <summary>
	/// Command name whose listener is removed from NetworkCommon in OnDestroy.
	/// </summary>
	private const string USE_SKILL = "UseSkill";

	public static ItemManager instance;

	/// <summary>
	/// Lets Awake call AwakeMe only if this object has not registered itself yet.
	/// </summary>
	private bool bInstance = false;

	public List <GameObject> lstItens;

	private int redSide;
	private int blueSide;

	/// <summary>
	/// Set by a first tap on "MayaSpell" while cSpell is available, so that tap only arms the
	/// spell; cleared once cSpell or tSpell is no longer available.
	/// </summary>
	public bool isSecondTap;

	private float globalCooldown;
	/// <summary>
	/// Seconds left on the shared cooldown; UseItem refuses any slot while it is above zero.
	/// </summary>
	private float globalCooldownComparer;
	
	[HideInInspector]
	public AttributesController playerHero;

	private List <GameObject> ItemSlot;

    public List<Rect> normalIcons = new List<Rect>();
    public List<Rect> grayIcons  = new List<Rect>();

	List <UIProgressBar> cooldownBar;
    public List<Transform> quantityBackground;
    public List<Transform> levelBackground;
	public List <float> cooldownLst;

	List <bool> isItemActive;

	List <float> cooldownComparer;

	public List<int> itemQuantity;

	/// <summary>
	/// Whether each slot currently shows its grey icon, so materials are rewritten only when the
	/// state flips.
	/// </summary>
	List <bool> isIconChanged;
	List<Renderer> cancelIcons;

	private bool itensEnabled;

	private Analytics analytics;

	private bool bInitialized;

	bool isGray;

	Skill checkingSkill;
	public bool bSelectedItem;

	public GameObject tutorialItem;

	void Awake(){
		if( GameplaySettings.instance != null && !bInstance ){
			AwakeMe();
		}
	}

	public void AwakeMe(){
		instance = this;
		bInstance = true;
	}


	/// <summary>
	/// Needs objects named "ItemSlot0", "ItemCooldownBar0" and so on for each index; a missing name
	/// makes GetComponent fail. Must run before FixedUpdate or UseItem index these lists.
	/// </summary>
	public void StartMe(){
		ItemSlot = new List<GameObject>();
		cooldownBar = new List<UIProgressBar>();
		cooldownLst = new List<float>();
		isItemActive = new List<bool>();
		cooldownComparer = new List<float>();
		isIconChanged = new List<bool>();
		for( int i=0; i<lstItens.Count; i++ ){
			ItemSlot.Add(GameObject.Find("ItemSlot" + i));
			cooldownBar.Add(GameObject.Find("ItemCooldownBar" + i).GetComponent<UIProgressBar>());
			cooldownLst.Add(0);
			isItemActive.Add(false);
			cooldownComparer.Add(0);
			isIconChanged.Add(false);
		}
		itensEnabled = true;
	}

	void FixedUpdate(){
		if( globalCooldownComparer > 0 ){

			// Ticks before the bInitialized check, so the shared cooldown still expires before
			// Initialize.
			globalCooldownComparer -= Time.deltaTime;
		}
		if( !bInitialized ) return;
		// Each slot's cooldown runs down on its bar; a slot on cooldown, out of stock or disabled
		// is unavailable and shows its grey icon.
		for( int i=0; i<cooldownLst.Count; i++ ){
			cooldownLst[i] = Mathf.Max(0, cooldownLst[i] - Time.deltaTime);
			Item item = lstItens[i].GetComponent<Item>();
			// Fraction of cooldown left: cooldown 10 with 2.5 remaining gives 0.25; a zero
			// cooldown shows 0 instead of dividing by zero.
			cooldownBar[i].Value = item.cooldown > 0 ? cooldownLst[i] / item.cooldown : 0;
			Skill skill = lstItens[i].GetComponent<Skill>();
			skill.isAvailable = cooldownLst[i] <= 0 && itemQuantity[i] > 0;
			isGray = !skill.isAvailable || !itensEnabled;
			if( isGray == isIconChanged[i] ) continue;
			isIconChanged[i] = isGray;
			// The Rect picks an atlas region: x and y become the texture offset, width and height
			// the scale.
			Rect icon = isGray ? grayIcons[i] : normalIcons[i];
			ItemSlot[i].renderer.material.mainTextureOffset = new Vector2(icon.x, icon.y);
			ItemSlot[i].renderer.material.mainTextureScale = new Vector2(icon.width, icon.height);
		}
	}

	/*********CHAMADA NO INPUT RECEIVER***********/
	//CHAMA UM ITEM DE ACORDO COM O SEU INDEX
	public void UseItem(int index, GameObject hero ){

		// Runs only when the given hero is locally owned, and only then are cooldown, gold and
		// conditions checked. A null hero skips the whole method.
		if( hero != null && hero.GetComponent <AvatarSetup>().IsMine() ){

			//DESCONSIDERO O VALOR DA SEGUNDA BARRA DE COOLDOWN, PARA O CASO DO ITEM N SER USAVEL NA PRIMEIRA BARRA
			if( !itensEnabled || cooldownLst[index] > 0.0000f || isItemActive[index] ) return;
			// Items are refused while the hero's normal attack is available.
			if( playerHero.normalAttack.isAvailable ) return;

			if( playerHero.cSpell.isAvailable && !isSecondTap &&
			    lstItens[index].name.Equals("MayaSpell") ){
				isSecondTap = true;
				return;
			} else if( !playerHero.cSpell.isAvailable && isSecondTap &&
			          lstItens[index].name.Equals("MayaSpell") ){
				isSecondTap = false;
			}
			
			if( !playerHero.tSpell.isAvailable && isSecondTap &&
			   lstItens[index].name.Equals("PepsSpell") ){
				isSecondTap = false;
			}
			
			
			
			if( globalCooldownComparer > 0.0f || cooldownComparer[index] > 0.0f )
				return;

			checkingSkill = lstItens[index].GetComponent <Skill>();
			
			// && binds tighter than ||, so failed use conditions always block, while too little
			// gold blocks only items not named here. Example: gold 5, cost 10, name "Potion": the
			// gold clause is false, so the item proceeds.
			if( !checkingSkill.CheckUseConditions() || playerHero.gold < lstItens[index].GetComponent <Skill>().gold && 
			   !lstItens[index].name.Equals("MayaSpell") && !lstItens[index].name.Equals("PepsSpell") && !lstItens[index].name.Equals("Tap") &&
			   !lstItens[index].name.Equals("Potion") && !lstItens[index].name.Equals("RedPotion") && !lstItens[index].name.Equals("BluePotion") ){
				
				return;
			}
			
			// Counts the use on the hero's team.
			if( index != -1)
				hero.GetComponent <AvatarSetup>().myTeam.GetComponent <TeamManager>().nbAbilitiesUsed++;
			
			// Cooldown and stock are not spent here; Trigger calls ConfirmItemActivation back with
			// the team and slot.
			checkingSkill.Trigger(ConfirmItemActivation);
			
			hero.GetComponent <HUDTexture>().mySkillManager.SetActiveSkillEffect();

			CancelLifePotionCooldown.CheckAbilityUse(checkingSkill);
			
			if (checkingSkill.needTarget && CancelItemCooldown.cancelItemCooldown)
				CancelItemCooldown.CheckAbilityUse(checkingSkill);
			
			//IF SKILL IS FASTTAP - START A BATTERY OR FASTTAPSPELL
			if (lstItens[index].GetComponent <Item>() != null &&
			    lstItens[index].GetComponent <Item>().item == Item.SkillTypeEnum.FastoPepperTap|| 
			    lstItens[index].name.Equals("PepsSpell")){
				
				// The test reads (Item exists and is FastoPepperTap) or name is "PepsSpell", so
				// "PepsSpell" starts the battery even without an Item component.
				playerHero.gameObject.GetComponent <FastoTapAttack>().BatteryStart();
				
			}
		}
		
	}
	
	
	/// <summary>
	/// Both parameters are ignored. Raises the shared cooldown to at least 0.2 s without shortening
	/// a longer one: 0.05 becomes 0.2, 0.5 stays 0.5.
	/// </summary>
	public void SetGlobalCooldown(int team, float CooldownValue, int itemIndex){
		globalCooldown = 0.0f;
		globalCooldownComparer = globalCooldownComparer < 0.2f ? 0.2f : globalCooldownComparer;
	}
	
	
	public void ConfirmItemActivation(int team, int itemIndex){
		SetGlobalCooldown(team, 0, itemIndex);
		SetCooldown(team, itemIndex, lstItens[itemIndex].GetComponent<Item>().cooldown);

        // Users without Essentials are skipped; the particle goes to each user whose hero has the
        // same GameObject name as the local hero.
        foreach ( NetUser nu in NetHandler.OnlineUsers ) {
            if ( nu.Essentials == null)
                continue;
            InputManager o = nu.EntityFor<InputManager>();

            if ( o.Hero.name == playerHero.gameObject.name ){
                NetworkController.SyncItemParticle( nu, itemIndex );
            }

        }
	}
	
	/// <summary>
	/// Stock never goes below zero: 1 becomes 0, and 0 becomes -1 and is clamped back to 0.
	/// </summary>
	public void SetCooldown(int team, int itemIndex, float cooldown){
		cooldownLst[itemIndex] = cooldown;
		itemQuantity[itemIndex]--;
        if (itemQuantity[itemIndex] <= 0) {
            itemQuantity[itemIndex] = 0;
        }
    }

	/// <summary>
	/// Assigns the flag directly, just as EnableItemUsage does.
	/// </summary>
	public void SetTutorial(bool isTutorial){
		itensEnabled = isTutorial;
	}
	
	public void EnableItemUsage(bool enableItens){
		itensEnabled = enableItens;
	}

	/// <summary>
	/// A slot and its parent are shown only where the matching ITEMLIST entry has a non-zero item;
	/// ITEMLIST needs at least as many entries as ItemSlot. The first child of the slot's
	/// grandparent is hidden every time.
	/// </summary>
	public void UpdateShowItemSlots(){
		for( int i=0; i<ItemSlot.Count; i++ ){
			ItemSlot[i].SetActive( GameplaySettings.ITEMLIST[i].item != 0 );
            var itemTransform = ItemSlot[i].transform;
            itemTransform.parent.gameObject.SetActive(GameplaySettings.ITEMLIST[i].item != 0);
            var itemIndex = NetUtil.GetChild(ItemSlot[i].transform.parent.parent.transform, 0);
            itemIndex.gameObject.SetActive(false);
        }
	}

	//CHECA SE TODOS OS HEROIS, DENTRO DO TEAM, ESTAO MORTOS
	public void CheckDeadHeros(){
		// Only the team holding the local hero is checked. Items are disabled when every hero
		// there is destroyed; an empty herolist gives 0 >= 0 and also disables them. Items are
		// re-enabled only if currently disabled.
		for( int i=0; i<GameManager.instance.TEAMLIST.Length; i++ ){
			
			if( TeamManager.GetTeam(playerHero.gameObject) == GameManager.instance.TEAMLIST[i] ){
				int dead = 0;
				
				for( int j=0; j<GameManager.instance.TEAMLIST[i].GetComponent <TeamManager>().herolist.Count; j++ ){
					
					if( GameManager.instance.TEAMLIST[i].GetComponent <TeamManager>().herolist[j].GetComponent <AttributesController>().m_entity.IsDestroyed ){
						dead++;
					}
				}
				
				if( dead >= GameManager.instance.TEAMLIST[i].GetComponent <TeamManager>().herolist.Count ){
					EnableItemUsage(false);
				} else if( !itensEnabled ){
					EnableItemUsage(true);
				}
			}
			
		}
	}

	/// <summary>
	/// Needs the local InputManager and its hero; setting bInitialized lets FixedUpdate start
	/// updating slots.
	/// </summary>
	public void Initialize() {
        var localInputManager = NetworkCommon.Local_Shortcut<InputManager>();
        playerHero = localInputManager.Hero.GetComponent<AttributesController>();

        var avatarSetup = localInputManager.Hero.GetComponent<AvatarSetup>();

		#region new one

		playerHero.mySkillManager.SetInstanceItens(this);
        
		bInitialized = true;

		//	DEACTIVATE ALL TEXTS WHEN IN MENU
		DisableTexts();

		#endregion
	}



	/*****CHAMADO NO ITEMRECEIVER*****/
	public void FailedItem(int index) {
		//------- Chama a função para que a cor do item seja alterada
		if( itensEnabled ) 
			ItemSlot[index].GetComponent<ItemColorModifier>().ItemFailModifier();
	}
	private void OnDestroy()
	{
		NetworkCommon.RemCommandListener(USE_SKILL);

	}	
	/// <summary>
	/// Visits every MonoBehaviour on each object under HERO that has a Collider. An object with
	/// several colliders is visited once per collider, and one without a collider is skipped. Each
	/// IPassiveItem found is told to enable the given slot.
	/// </summary>
	public void ActivateAllPassives(int index){
        var heroObjects = GameManager.instance.HERO.GetComponentsInChildren<Collider>();

        for(int i = 0; i < heroObjects.Length; i++) {
            foreach (MonoBehaviour mb in heroObjects[i].gameObject.GetComponents<MonoBehaviour>()) {
                IPassiveItem ip = mb as IPassiveItem;
			
				if(ip != null) ip.ChangeItemState(index, Item.Outtell.enable);
            }
        }
	}
	
	/// <summary>
	/// Same traversal as ActivateAllPassives, sending disable instead.
	/// </summary>
	public void DeactivateAllPassives(int index){
        var heroObjects = GameManager.instance.HERO.GetComponentsInChildren<Collider>();

        for(int i = 0; i < heroObjects.Length; i++) {
            foreach (MonoBehaviour mb in heroObjects[i].gameObject.GetComponents<MonoBehaviour>()) {
                IPassiveItem ip = mb as IPassiveItem;
			
				if(ip != null) ip.ChangeItemState(index, Item.Outtell.disable);
            }
        }
	}
}
