/*
 * Places a skill's object for a cast and ends the wait for a target with a finish or a fail. After
 * SetThisAsActiveSkill, Update waits for a finger or mouse release outside the GUI and raycasts
 * into the world. SetPositions then sets an opponent, a direction or a location by the position
 * type, checks the distance, and either fails or finishes. Finishing detaches the object unless it
 * is the parent or HeroStay, tells the server when the caster is the owning client, and sends
 * ActivateSkill to the object's scripts. Wave kinds then move forward in FixedUpdate until their
 * time or range runs out, and ResetScript puts the object back under its parent.
 */
using UnityEngine;

public class NetSkillPosition : uLink.MonoBehaviour {
	
	const string CURRENT_SKILL = "currentSkill";
	
	const string FINISH_ANTICIPATION = "FinishAnticipation";
	
	const string IS_VALID = "isValid";
	
	GameObject hero;
	GameObject target;
	
	public bool canUseSkill;
	
	NetSkill.typePosition positionType;
	
	Camera cameraGUI;
	
	NetSkill skill;
	
	public Transform myParent;
	
	public GameObject parent;
	
	public bool isParent;
	
	bool isOutOfRange;
	
	uLink.NetworkView nv;
	
	float distance;
	
	public GameObject myOpponent;
	
	float tmpDist;
	
	int blueSideLayer;
	int redSideLayer;
	int obstaculoLayer;
	int guiLayer;
	
	int tempLayer;
	
	Collider[] objectsAroundMe;
	
	RaycastHit hit;
	
	Ray ray;
	
	Ray rayHUD;
	
	public bool isWaveMoving = false;

    public bool updatePosition = false;
	HutongGames.PlayMaker.FsmBool isValid;
	
	float waveTimer;
	
	public void ResetScript() 
	{
		isOutOfRange = false;
		isWaveMoving = false;
		updatePosition = false;
		myOpponent = null;
		SetCanUseSkill(false);
		if(!isParent){
			transform.parent = myParent;
			transform.localPosition = Vector3.zero;
		}
	}
	
	public void SetPositionType(NetSkill.typePosition _positionType)
    {
		positionType = _positionType;
    }
	
	public void SetTargets(GameObject _target, GameObject _hero)
    {
		target = _target;
		hero = _hero;
	}
	
	void Start () 
	{
		skill = GetComponent<NetSkill>();
		nv = GetComponent<uLink.NetworkView>();
		isValid = GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool(IS_VALID);
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		redSideLayer = LayerMask.NameToLayer("RedSide");
		obstaculoLayer = LayerMask.NameToLayer("Obstaculo");
		guiLayer = LayerMask.NameToLayer("GUI");
		// A camera assigned earlier is kept; otherwise the main camera is used to test for GUI
		// hits.
		cameraGUI = cameraGUI ? cameraGUI : Camera.main;
		// The parent found at start is remembered, so ResetScript can reattach the object after a
		// cast detaches it.
		if(!myParent) myParent = transform.parent;
	}
	
	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
		// Copies created over the network run the same setup.
		Start();
	}
	
	public void SetHeroPosition()
	{
		transform.position = hero.transform.position;
		transform.rotation = hero.transform.rotation;
	}
	
	void SetLocationTarget()
    {
		// Moves the object onto the hit point and picks the ally under it. A client repeats both
		// on the server. If no ally is found, skill.target keeps its value, which is the hero
		// after a reset.
		SetTarget(hit.point);
		SetSkillLocationTarget(hit.point);
		if(uLink.Network.isClient){
			nv.RPC("SetTarget", uLink.RPCMode.Server, hit.point);
			nv.RPC("SetSkillTarget", uLink.RPCMode.Server, uLink.NetworkView.Get(skill.target).viewID);
		}
		distance = Vector3.Distance(hero.transform.position, hit.point);
    }
	
	public void SetSkillLocationTarget(Vector3 hitPos)
    {
		skill.SetSkillTargetByPosition(hitPos);
        // The skill object is added to the target's skillOrigins each time a location is chosen.
        skill.target.GetComponent<NetAttributesController>().skillOrigins.Add(gameObject);
    }
	
	void SetOpponentTarget()
    {
		SetSkillOpponentTarget(hit.point);
		myOpponent = skill.opponent;
		// Without an opponent nothing is sent, and SetPositions fails the cast.
		if(!myOpponent) return;
		if(uLink.Network.isClient) nv.RPC("SetSkillTargetOpponent", uLink.RPCMode.Server, uLink.NetworkView.Get(myOpponent).viewID);
		if(uLink.Network.isClient) nv.RPC("SetTarget", uLink.RPCMode.Server, myOpponent.transform.position);
		SetTarget(myOpponent.transform.position);
		distance = Vector3.Distance(hero.transform.position, myOpponent.transform.position);
    }
	
	public void SetSkillOpponentTarget(Vector3 hit)
    {
		skill.SetSkillTargetOpponentByPosition(hit);
    }
	
	public void SetPositions()
	{
		// A tap picks the target by the skill's position type, then the cast goes on only in range.
		distance = 0;
		// Rotation kinds leave distance at 0, so they always pass the range check.
		switch(positionType){
		case NetSkill.typePosition.Opponent:
		case NetSkill.typePosition.WaveOpponent:
			SetOpponentTarget();
			break;
		case NetSkill.typePosition.Rotation:
		case NetSkill.typePosition.WaveRotation:
			SetRotationTarget();
			break;
		default:
			SetLocationTarget();
			break;
		}
		if((positionType == NetSkill.typePosition.Opponent || positionType == NetSkill.typePosition.WaveOpponent) && !myOpponent){
			FailSkill();
			return;
		}
		// The range is skillRange when customRange is set, otherwise the hero's attack range. For
		// example, with attack range 4, a tap 5 units away fails and one exactly 4 away passes.
		SetOutOfRange(distance > (skill.customRange ? skill.skillRange : skill.heroAttributes.attackRange));
		if(isOutOfRange)
			FailSkill();
		else
			FinishAnticipation();
	}
	
	void SetRotationTarget()
    {
		SetHeroPosition();
		// Only the horizontal direction counts: the target's height is replaced by the object's
		// own height.
		transform.LookAt(new Vector3(hit.point.x, transform.position.y, hit.point.z));
		SetSkillRotationTarget(hit.point);
		if(uLink.Network.isClient) nv.RPC("SetSkillTarget", uLink.RPCMode.Server, uLink.NetworkView.Get(skill.target).viewID);
    }
	
	public void SetSkillRotationTarget(Vector3 hit)
    {
		skill.SetSkillTargetByPosition(hit);
        skill.target.GetComponent<NetAttributesController>().skillOrigins.Add(gameObject);
	}

	void Update () 
	{
		if(!updatePosition) return;
		// While the skill waits for its target, lifting the finger (or the button) on the world picks
		// it; a touch on the GUI is left to the buttons.
		Vector3 touch;
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			touch = Input.GetTouch(0).position;
		else if(Input.GetMouseButtonUp(0))
			touch = Input.mousePosition;
		else
			return;
		rayHUD = cameraGUI.ScreenPointToRay(touch);
		// A hit on the GUI layer within 1000 units leaves the tap to the buttons.
		if(Physics.Raycast(rayHUD, 1000, 1 << guiLayer)) return;
		ray = Camera.main.ScreenPointToRay(touch);
		// A tap that hits nothing keeps the skill waiting.
		if(Physics.Raycast(ray, out hit, 1000))
			SetPositions();
	}
	
	void FixedUpdate()
	{
		if(!isWaveMoving) return;
		// The wave moves waveSpeed units per second along its forward. For example, speed 10 with
		// duration 0.5 covers 5 units, unless a limited range stops it earlier.
		transform.position += transform.forward * skill.waveSpeed * Time.deltaTime;
		waveTimer += Time.deltaTime;
		if(waveTimer >= skill.waveDuration || (skill.limitedWaveRange && Vector3.Distance(hero.transform.position, transform.position) > skill.skillRange))
			StopWave();
	}
	
	
	public void StartWave()
    {
		// WaveLocal starts from where it was placed, the other kinds from the hero. It aims at the
		// opponent when there is one.
		if(!isParent) transform.parent = null;
		if(positionType != NetSkill.typePosition.WaveLocal) transform.position = hero.transform.position;
		if(myOpponent) transform.LookAt(myOpponent.transform.position);
		waveTimer = 0;
		isWaveMoving = true;
	}
	
	public void StopWave()
    {
		isWaveMoving = false;
	}



	public void SetOpponent(uLink.NetworkViewID id)
    {
		myOpponent = uLink.NetworkView.Find(id).gameObject;
	}
	
	public void SetTarget(Vector3 pos)
    {
		gameObject.transform.position = pos;
	}
	
	public void SetOutOfRange(bool rangeness)
    {
		isOutOfRange = rangeness;
	}
	
	public void SetTempLocation(Vector3 hit)
    {
		if(!isParent) transform.parent = null;
		transform.position = hit;
	}
	
	public void SetThisAsActiveSkill()
    {
		hero.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject(CURRENT_SKILL).Value = gameObject;
		updatePosition = true;
	}
	
	public void FailSkill()
    {
		updatePosition = false;
		// The owner's client asks the server to fail the cast too, then resets the local skill.
		if(uLink.Network.isClient) nv.RPC("FailSkill", uLink.RPCMode.Server);
		skill.FailSKill();
	}
	
	public void FinishAnticipation()
    {
		updatePosition = false;
		skill.HideFeedback();
		// The owner's cast goes on to the server, which passes it on to the proxies; all run the skill's scripts.
		if(uLink.Network.isClient && nv.isMine) nv.RPC(FINISH_ANTICIPATION, uLink.RPCMode.Server);
		// HeroStay and parent objects stay attached, so they move with their parent during the
		// effect.
		if(!isParent && positionType != NetSkill.typePosition.HeroStay) transform.parent = null;
		skill.SetDidFinishAnticipation(true);
		SendMessage("ActivateSkill", skill.indexLevel);
	}
	
	public void SetCanUseSkill(bool canUse)
    {
		canUseSkill = canUse;
		// isValid is the PlayMaker bool looked up in Start, so Start must have run before this
		// call.
		isValid.Value = canUse;
	}
}
