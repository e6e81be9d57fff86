/*
 * Holds one hero skill or item and drives its cast. UseSkill records the slot and level and starts
 * the PlayMaker graph with OnTapSkill. It then hands the position type and targets to
 * NetSkillPosition and NetSkillTargets on the same object and shows the matching range, area or
 * line feedback. Targets arrive by sphere casts from a tapped point or by network view IDs. Each
 * Apply method passes its call to every NetSkillEffect under the Effects child, or on this object
 * when there is no such child. StartMe, sent by NetSkillController when the slot is bound, must
 * run before the first cast. ResetScriptz restores the target and the position type that StartMe
 * saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetSkill : Skill
{
	/// <summary>
	/// Sets how a cast is placed. HeroLocal and HeroStay land on the hero and need no target. The
	/// three Wave kinds also travel as a wave once activated (see isWaveType).
	/// </summary>
	public enum typePosition{
		Rotation,
		Opponent,
		HeroLocal,
		HeroStay,
		Local,
		WaveOpponent,
		WaveRotation,
		WaveLocal
	}
	public enum typeSkill{
		Start,
		Stay
	}
	
	const string INDEX_SKILL = "indexSkill";
	const string TARGET = "target";
	const string ON_TAP_SKILL = "OnTapSkill";
	const string EFFECTS = "Effects";
	const string ON_FAIL_SKILL = "OnFailSkill";
	const string UPDATE_FEEDBACK = "UpdateFeedback";
	const string START_FEEDBACK = "StartFeedback";

	public GameObject target;
	public GameObject hero;
	public GameObject opponent;
	
	public Rect picture;
	public Rect grayPicture;
    public string sName;
    public string sDescription;
    
    public AudioClip[] sounds;
	bool didStartAnticipation;
	bool didFinishAnticipation;

	uLink.NetworkView nv;

	NetSkillEffect[] effects;
    public NetAttributesController heroAttributes;
	NetSkillTargets skillTargets;
	NetSkillPosition skillPosition;
	
	
	public List<GameObject> redTeam;
	
	public List<GameObject> blueTeam;
	
	public ItemTemplateInGame_MP myInGameTemplate;

	public bool	isFrequent;
	public bool	isAssassinate;
	public bool	isMovement;
	public bool isHealing;
	public bool isDefensive;
	public bool isItem;
	public bool isPassive;
	
	public Transform feedbackArea;
	
	public Transform feedbackRange;
	
	public Transform feedbackLine;
	
	Transform myTransform;
	GameObject feedbackEffect;
	GameObject feedbackEffectLine;
	GameObject feedbackRangeEffect;
	
	bool showFeedback;
	
	public bool isPlayer;

	Ray ray;
	RaycastHit hit;
	float rayDistance;
	Camera mainCamera;

	public typePosition positionType;
	public typeSkill skillType;
	/// <summary>
	/// The position type saved by StartMe. SetSkillPosType may change positionType for one cast,
	/// and ResetScriptz puts this value back.
	/// </summary>
	typePosition tmpPosType;

	public float waveSpeed;
	public float waveMinDistance;
	public float waveDuration;
	public bool limitedWaveRange;
	float waveTimer;

	public float skillRange;
	public bool customRange;
	public int indexSkill;

	public Rect itemCardImage;
	public int itemGold;
	public int itemPremiumGold;
	public int itemCrystal;
	
	public int price { get { return itemGold; } }
	public int[] itemOrbs;
	public int itemQuantity;
	public ItemTemplate itemCard;
	public int ItemAutoID;
	public int itemMaxLevel;
	public string itemHint;
	public bool exitSkillState;
	public int indexLevel;

	AudioSource audioSource;
	bool bStarted;
	bool touchStart;
	float timeToFail;
	
	public void SetDidFinishAnticipation(bool _didFinishAnticipation)
    {
		didFinishAnticipation = _didFinishAnticipation;
    }
	
	/// <summary>
	/// Undoes a cast that failed while it waited for a target. Feedback and sound stop, the cancel
	/// icons hide, the slot is Ready again, the graph receives OnFailSkill, and the object's
	/// scripts are reset.
	/// </summary>
	public void FailSKill()
	{
		HideFeedback();
		StopSound();
		heroAttributes.skillController.ForceHideCancel();
		heroAttributes.skillController.skillState[indexSkill] = NetSkillController.state.Ready;
		GetComponent<PlayMakerFSM>().SendEvent(ON_FAIL_SKILL);
		ResetScriptz();
	}
	
	void StopSound()
	{
		if(audioSource) audioSource.Stop();
	}
	
	public void ResetScriptz()
	{
		opponent = null;
		// With no chosen target, the target falls back to the hero itself. The ResetScript message
		// below reaches NetSkillPosition and NetSkillTargets, because Awake finds both on this
		// object.
		target = hero;
		didStartAnticipation = false;
		didFinishAnticipation = false;
		positionType = tmpPosType;
		SendMessage("ResetScript", SendMessageOptions.DontRequireReceiver);
	}
	
	void Awake()
	{
		myTransform = transform;
		nv = GetComponent<uLink.NetworkView>();
		skillTargets = GetComponent<NetSkillTargets>();
		skillPosition = GetComponent<NetSkillPosition>();
		audioSource = GetComponent<AudioSource>();
		Transform effectsParent = myTransform.Find(EFFECTS);
		// Effects live on an Effects child when there is one, otherwise on this object.
		effects = effectsParent ? effectsParent.GetComponents<NetSkillEffect>() : GetComponents<NetSkillEffect>();
	}
	
	public void SetHero(GameObject newHero)
    {
		hero = newHero;
		heroAttributes = hero.GetComponent<NetAttributesController>();
		target = hero;
		isPlayer = heroAttributes.isPlayer;
	}
	
	void Start()
    {
	}
	
	void StartMe()
	{
		// Runs only once; later StartMe messages return here.
		if(bStarted) return;
		bStarted = true;
		tmpPosType = positionType;
		gold = itemGold;
		// needTarget is false only for HeroLocal and HeroStay.
		needTarget = positionType != typePosition.HeroLocal && positionType != typePosition.HeroStay;
		mainCamera = Camera.main;
		// Each feedback prefab is copied into the scene once. The copies are sized by ChangeRange
		// and ChangeArea and hidden until a cast shows them. They are not parented to the hero.
		if(feedbackArea) feedbackEffect = ((Transform)Instantiate(feedbackArea, myTransform.position, myTransform.rotation)).gameObject;
		if(feedbackLine) feedbackEffectLine = ((Transform)Instantiate(feedbackLine, myTransform.position, myTransform.rotation)).gameObject;
		if(feedbackRange) feedbackRangeEffect = ((Transform)Instantiate(feedbackRange, myTransform.position, myTransform.rotation)).gameObject;
		ChangeRange();
		ChangeArea();
		HideFeedback();
	}

	/// <summary>
	/// Called when the cast is done. The slot becomes Ready, a moving wave is stopped, and the
	/// skill is reset for the next use.
	/// </summary>
	public void SetFinishedSkill()
    {
		heroAttributes.skillController.skillState[indexSkill] = NetSkillController.state.Ready;
		if(isWaveType()) skillPosition.StopWave();
		ResetScriptz();
	}

	void Update () {
		if(!hero) return;
		// The icon stays grey until the skill is back to Ready and its cooldown has run out.
		NetSkillController controller = heroAttributes.skillController;
		isAvailable = controller.skillState[indexSkill] == NetSkillController.state.Ready && heroAttributes.cooldownToCast[indexSkill] <= 0;
		// Clears the controller's grey flag once the slot is Ready and the cooldown has reached
		// zero or below.
		if(controller.inGray[indexSkill] && controller.skillState[indexSkill] == NetSkillController.state.Ready && heroAttributes.cooldownToCast[indexSkill] <= 0)
			controller.Grayscale(indexSkill, false);
		// The range ring is not parented to the hero, so it is moved onto the hero every frame
		// while feedback shows.
		if(showFeedback && feedbackRangeEffect) feedbackRangeEffect.transform.position = hero.transform.position;
	}
	
	public void HideFeedback()
    {
		showFeedback = false;
		if(feedbackEffect) feedbackEffect.SetActive(false);
		if(feedbackEffectLine) feedbackEffectLine.SetActive(false);
		if(feedbackRangeEffect) feedbackRangeEffect.SetActive(false);
	}
	
	public void SetRotationFeedback()
    {
		ShowFeedback(feedbackEffect);
	}
	
	public void SetLocalFeedback()
    {
		ShowFeedback(feedbackEffect);
		ShowFeedback(feedbackRangeEffect);
	}
	
	public void SetLineFeedback()
    {
		ShowFeedback(feedbackEffectLine);
	}
	
	public void SetRangeFeedback()
    {
		ShowFeedback(feedbackRangeEffect);
	}
	
	public void UseSkill(int skillIndex)
	{
		indexSkill = skillIndex;
		// indexLevel is zero-based, so a skill at level 3 reads entry 2 of each effect's per-level
		// arrays.
		indexLevel = heroAttributes.skillController.skillLevels[indexSkill] - 1;
		didStartAnticipation = true;
		didFinishAnticipation = false;
		PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
		// The slot and target are written into the FSM before OnTapSkill is sent, so the graph
		// reads this cast's values.
		fsm.FsmVariables.GetFsmInt(INDEX_SKILL).Value = indexSkill;
		fsm.FsmVariables.GetFsmGameObject(TARGET).Value = target;
		fsm.SendEvent(ON_TAP_SKILL);
		skillPosition.SetPositionType(positionType);
		skillPosition.SetTargets(target, hero);
		skillTargets.SetSkillType(skillType);
		skillTargets.SetTargets(target, hero);
		// Targeted kinds show feedback and then wait for a tap. Opponent kinds show the range
		// ring, Local kinds show the area and the ring, and WaveRotation shows a line.
		switch(positionType){
		case typePosition.Rotation:
			SetRotationFeedback();
			break;
		case typePosition.Opponent:
		case typePosition.WaveOpponent:
			SetRangeFeedback();
			break;
		case typePosition.Local:
		case typePosition.WaveLocal:
			SetLocalFeedback();
			break;
		case typePosition.WaveRotation:
			SetLineFeedback();
			break;
		default:
			// HeroLocal and HeroStay land on the hero: no target to wait for.
			skillPosition.SetHeroPosition();
			// A client finishes at once. The server waits for the owner's FinishAnticipation call
			// from NetSkillPosition.
			if(!uLink.Network.isServer) skillPosition.FinishAnticipation();
			return;
		}
		// Only targeted casts get here. They become the hero graph's currentSkill and start
		// NetSkillPosition's tap handling.
		skillPosition.SetThisAsActiveSkill();
	}
	
	public void SetSkillPosType(typePosition tmpPosType)
    {
		positionType = tmpPosType;
		skillPosition.SetPositionType(tmpPosType);
    }
	
	public void SetSkillTarget(uLink.NetworkViewID id)
	{
	    // Resolves the network view ID sent by NetSkillPosition on this object into its object and
	    // takes it as the target.
	    SetSkillTargetHelper(uLink.NetworkView.Find(id).gameObject);
    }
		
	public void SetSkillTargetByPosition(Vector3 pos)
	{
        // Sweeps a sphere of radius 0.25 for 100 units along the main camera's forward from the
        // tapped point. The first hit, in the returned order, whose parent is on MainCameraBlue
        // becomes the target. If nothing matches, the target is unchanged.
        RaycastHit[] hits = Physics.SphereCastAll(pos, 0.25f, mainCamera.transform.forward, 100);
        foreach (RaycastHit hit in hits)
        {
            if (hit.transform.parent != null && hit.transform.parent.gameObject.layer == LayerMask.NameToLayer("MainCameraBlue"))
            {
                SetSkillTargetHelper(hit.transform.parent.gameObject);
                break;
            }
        }
	}

    private void SetSkillTargetHelper(GameObject go)
    {
		// A chosen target also sets the graph's isValid, through NetSkillTargets.
		target = go;
		if (skillTargets != null)
			skillTargets.SetCanUseSkill(true);
    }
	
	public void UseItem(int itemIndex)
	{
	}
	
	/* EFFECT CODE */
	
	public override void ApplyEffectCurrent()
	{
		// Each Apply call goes to every effect in turn. Each effect picks its own units and reads
		// its own per-level values.
		foreach(NetSkillEffect effect in effects)
			effect.ApplyEffectCurrent();
	}	
	
	public override void ApplyEffectBuff()
	{
		foreach(NetSkillEffect effect in effects)
			effect.ApplyEffectBuff();
	}
	
    public override void ApplyEffectBuffAgent(GameObject go)
	{
		foreach(NetSkillEffect effect in effects)
			effect.ApplyEffectBuffAgent(go);
	}
	
	public override void ApplyEffectCurrentAgent(GameObject go)
	{
		foreach(NetSkillEffect effect in effects)
			effect.ApplyEffectCurrentAgent(go);
	}
	
	public void ApplyHealthOverTime()
	{
		foreach(NetSkillEffect effect in effects)
			effect.ApplyHealthOverTime();
	}

	public void ApplyHealthOverTimeAgent(GameObject go)
	{
		foreach(NetSkillEffect effect in effects)
			effect.ApplyHealthOverTimeAgent(go);
	}
	
	public void OutOfRadius(GameObject go)
	{
		foreach(NetSkillEffect effect in effects)
			effect.OutOfEffectRange(go);
	}
	
	public void InsideRadius(GameObject go)
	{
		foreach(NetSkillEffect effect in effects)
			effect.InEffectRange(go);
	}
	
	public override void RemoveBuff(GameObject go)
	{
		foreach(NetSkillEffect effect in effects)
			effect.RemoveBuff(go);
	}	
	
	/* Generic Code */
	public void SetSkillTargetOpponent(uLink.NetworkViewID id)
	{
	    SetSkillTargetHelperOpponent(uLink.NetworkView.Find(id).gameObject);
	    // On the server, the opponent is passed on to every peer except the owner, which chose it.
	    if(uLink.Network.isServer) nv.RPC("SetSkillTargetOpponent", uLink.RPCMode.OthersExceptOwner, id);
    }
	internal void SetSkillTargetOpponentByPosition(Vector3 pos)
	{
        RaycastHit[] hits = Physics.SphereCastAll(pos, 0.25f, mainCamera.transform.forward, 100);
        foreach (RaycastHit hit in hits)
        {
            // Same sweep as SetSkillTargetByPosition, but it looks for parents on MainCameraRed
            // and stores the hit as the opponent instead of the target.
            if (hit.transform.parent != null && hit.transform.parent.gameObject.layer == LayerMask.NameToLayer("MainCameraRed"))
            {
                SetSkillTargetHelperOpponent(hit.transform.parent.gameObject);
                break;
            }
        }
	}
	
	private void SetSkillTargetHelperOpponent(GameObject go)
	{
        opponent = go;
        if (skillTargets != null)
            skillTargets.SetCanUseSkill(true);
    }
	
	public void ActivateSkill(int index)
    {
		// Every script on the skill gets ActivateSkill(level index) by message; this one keeps the
		// controller's state and icon (an item's slot is kept by the controller's item members).
		if(!isItem){
			NetSkillController controller = heroAttributes.skillController;
			controller.skillState[indexSkill] = NetSkillController.state.Using;
			controller.Grayscale(indexSkill, true);
			controller.ForceHideCancel();
		}
		Debug.Log(heroAttributes.userName + " uses " + sName);
		// Only the first clip is played, and only when clips and an AudioSource exist.
		if(sounds != null && sounds.Length > 0 && audioSource){
			audioSource.clip = sounds[0];
			audioSource.Play();
		}
		// Wave kinds start moving at activation. SetFinishedSkill stops them.
		if(isWaveType()) skillPosition.StartWave();
	}

	public void DisablePassive()
	{
		// Sends the level index stored by the last EnablePassive or cast, so the passive of the
		// level that was turned on is the one turned off.
		SendMessage("DeactivatePassive", indexLevel, SendMessageOptions.DontRequireReceiver);
	}
	
	public void EnablePassive()
	{
		// The level is read again here, so a passive enabled after a level-up uses its new index.
		indexLevel = heroAttributes.skillController.skillLevels[indexSkill] - 1;
		SendMessage("ActivatePassive", indexLevel, SendMessageOptions.DontRequireReceiver);
	}
	
	public void UpgradeItem()
	{
	}
	
	[RPC]
	void SyncItemLevel(int level)
	{
	}
    
    public void ChangeRange()
    {
		// The ring's scale is a diameter: skillRange 5 gives scale 10 on every axis.
		if(feedbackRangeEffect) feedbackRangeEffect.transform.localScale = Vector3.one * skillRange * 2;
    }
    
    public void ChangeArea()
    {
		SphereCollider area = GetComponent<SphereCollider>();
		// The area's scale is twice the SphereCollider's radius. Without a collider, the area
		// keeps its prefab size.
		if(feedbackEffect && area) feedbackEffect.transform.localScale = Vector3.one * area.radius * 2;
    }

	void ShowFeedback(GameObject feedback)
	{
		// showFeedback is set even when that prefab is missing, so Update still moves the range
		// ring whenever the ring exists.
		showFeedback = true;
		if(!feedback) return;
		feedback.SetActive(true);
		// The feedback receives the hero's layer before it starts, so it can adapt to the caster's
		// side.
		feedback.SendMessage(UPDATE_FEEDBACK, hero.layer, SendMessageOptions.DontRequireReceiver);
		feedback.SendMessage(START_FEEDBACK, SendMessageOptions.DontRequireReceiver);
	}
	
	bool isWaveType()
	{
		return positionType == typePosition.WaveOpponent || positionType == typePosition.WaveRotation || positionType == typePosition.WaveLocal;
	}
}
