using UnityEngine;
using System.Collections.Generic;

public class NetSkillTargets : MonoBehaviour 
{
	const string IS_VALID = "isValid";
	
	const string SET_TARGET_IN_AREA = "SetTarget";
    const string UNSET_TARGET_IN_AREA = "UnsetTarget";
	
	List<GameObject> redTeam;
	
	List<GameObject> blueTeam;
	
	GameObject hero;
	
	float timeToStop;
	
	bool doTimer;
	
	bool canUseSkill;
	
	NetSkill.typeSkill skillType;
	
	NetSkill skill;
	
	int blueSideLayer;
	int redSideLayer;
	GameObject otherGameObject;
	
	public void ResetScript()
	{
	}

	void Start () {
	
	}
	
	public void SetSkillType(NetSkill.typeSkill _skillType)
    {
	}
	
	public void SetTargets(GameObject _target, GameObject _hero)
    {
	}
	

	void OnTriggerEnter(Collider col)
    {
	}
	
	void OnTriggerExit(Collider col)
    {
	}
	
	void OnTriggerStay(Collider col)
	{
	}

	public void SetCanUseSkill(bool canUse)
	{
	}
	
	void Update () {
	
	}
}
