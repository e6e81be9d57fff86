using UnityEngine;
using System.Collections.Generic;

public class NetSkill : Skill
{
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
    }
	
	public void FailSKill()
	{
	}
	
	void StopSound()
	{
	}
	
	public void ResetScriptz()
	{
	}
	
	void Awake()
	{
	}
	
	public void SetHero(GameObject newHero)
    {
	}
	
	void Start()
    {
	}
	
	void StartMe()
	{
	}

	public void SetFinishedSkill()
    {
	}

	void Update () {
	}
	
	public void HideFeedback()
    {
	}
	
	public void SetRotationFeedback()
    {
	}
	
	public void SetLocalFeedback()
    {
	}
	
	public void SetLineFeedback()
    {
	}
	
	public void SetRangeFeedback()
    {
	}
	
	public void UseSkill(int skillIndex)
	{
	}
	
	public void SetSkillPosType(typePosition tmpPosType)
    {
    }
	
	public void SetSkillTarget(uLink.NetworkViewID id)
	{
	    // Find resolves the view ID to its local object, so server and clients pick the same
	    // target from one ID.
	    SetSkillTargetHelper(uLink.NetworkView.Find(id).gameObject);
    }
		
	public void SetSkillTargetByPosition(Vector3 pos)
	{
        // Casts a 0.25-radius sphere up to 100 units along the camera's forward, so a tap near a
        // unit still selects it.
        RaycastHit[] hits = Physics.SphereCastAll(pos, 0.25f, mainCamera.transform.forward, 100);
        foreach (RaycastHit hit in hits)
        {
            // Tests the parent's layer, not the hit collider's, so the hit collider must sit under
            // a parent on the team layer.
            if (hit.transform.parent.gameObject.layer == LayerMask.NameToLayer("MainCameraBlue"))
            {
                SetSkillTargetHelper(hit.transform.parent.gameObject);
                // Stops at the first match, so only one target is set even when several units
                // overlap.
                break;
            }
        }
	}

    private void SetSkillTargetHelper(GameObject go)
    {
    }
	
	public void UseItem(int itemIndex)
	{
	}
	
	/* EFFECT CODE */
	
	public void ApplyEffectCurrent()
	{
	}	
	
	public void ApplyEffectBuff()
	{
	}
	
    public void ApplyEffectBuffAgent(GameObject go)
	{
	}
	
	public void ApplyEffectCurrentAgent(GameObject go)
	{
	}
	
	public void ApplyHealthOverTime()
	{
	}

	public void ApplyHealthOverTimeAgent(GameObject go)
	{
	}
	
	public void OutOfRadius(GameObject go)
	{
	}
	
	public void InsideRadius(GameObject go)
	{
	}
	
	public void RemoveBuff(GameObject go)
	{
	}	
	
	/* Generic Code */
	public void SetSkillTargetOpponent(uLink.NetworkViewID id)
	{
	    SetSkillTargetHelperOpponent(uLink.NetworkView.Find(id).gameObject);
    }
	internal void SetSkillTargetOpponentByPosition(Vector3 pos)
	{
        // Same sphere cast as the allied lookup, but it accepts only parents on the opposing
        // camera layer.
        RaycastHit[] hits = Physics.SphereCastAll(pos, 0.25f, mainCamera.transform.forward, 100);
        foreach (RaycastHit hit in hits)
        {
            if (hit.transform.parent.gameObject.layer == LayerMask.NameToLayer("MainCameraRed"))
            {
                SetSkillTargetHelperOpponent(hit.transform.parent.gameObject);
                break;
            }
        }
	}
	
	private void SetSkillTargetHelperOpponent(GameObject go)
	{
        // Sets the opponent before enabling use, so the targets script never allows the skill with
        // no opponent.
        opponent = go;
        // skillTargets may be absent, in which case only the opponent is stored.
        if (skillTargets != null)
            skillTargets.SetCanUseSkill(true);
    }
	
	public void ActivateSkill(int index)
    {
	}

	public void DisablePassive()
	{
	}
	
	public void EnablePassive()
	{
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
    }
    
    public void ChangeArea()
    {
    }
}
