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
	}
	
	public void SetPositionType(NetSkill.typePosition _positionType)
    {
    }
	
	public void SetTargets(GameObject _target, GameObject _hero)
    {
	}
	
	void Start () 
	{
		
	}
	
	public void SetHeroPosition()
	{
	}
	
	void SetLocationTarget()
    {
    }
	
	public void SetSkillLocationTarget(Vector3 hitPos)
    {
		// The skill's target must be set by this call, because the next line reads it.
		skill.SetSkillTargetByPosition(hitPos);
        // Records this object as an origin on the target, so the target needs a
        // NetAttributesController.
        skill.target.GetComponent<NetAttributesController>().skillOrigins.Add(gameObject);
    }
	
	void SetOpponentTarget()
    {
    }
	
	public void SetSkillOpponentTarget(Vector3 hit)
    {
		// Only opponents on the opposing camera layer can be picked, and a miss leaves the
		// opponent unchanged.
		skill.SetSkillTargetOpponentByPosition(hit);
    }
	
	public void SetPositions()
	{
	}
	
	void SetRotationTarget()
    {
    }
	
	public void SetSkillRotationTarget(Vector3 hit)
    {
		skill.SetSkillTargetByPosition(hit);
        // Records this object as an origin, as the location target does.
        skill.target.GetComponent<NetAttributesController>().skillOrigins.Add(gameObject);
	}

	void Update () 
	{
		
	}
	
	void FixedUpdate()
	{
	}
	
	
	public void StartWave()
    {
	}
	
	public void StopWave()
    {
	}



	public void SetOpponent(uLink.NetworkViewID id)
    {
		// Find resolves the network view ID to its local object, so all peers resolve the same
		// opponent.
		myOpponent = uLink.NetworkView.Find(id).gameObject;
	}
	
	public void SetTarget(Vector3 pos)
    {
		// Moves this marker itself; the target can be placed without a hero.
		gameObject.transform.position = pos;
	}
	
	public void SetOutOfRange(bool rangeness)
    {
	}
	
	public void SetTempLocation(Vector3 hit)
    {
	}
	
	public void SetThisAsActiveSkill()
    {
	}
	
	public void FailSkill()
    {
	}
	
	public void FinishAnticipation()
    {
	}
	
	public void SetCanUseSkill(bool canUse)
    {
	}
}
