/*
 * Gathers the units inside a skill's trigger area into a blue list and a red list by layer. It
 * shares those same lists with NetSkill, whose effects use them as their teams. Entering or
 * leaving calls the skill's aura handlers, and for the hero it also sends SetTarget or UnsetTarget
 * to this object's scripts. The skill is marked usable while its opponent or a chosen ally stays
 * inside, and unusable when one of them leaves. ResetScript empties both lists in place, so
 * NetSkill keeps the same list objects.
 */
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
		redTeam.Clear();
		blueTeam.Clear();
		SetCanUseSkill(false);
	}

	void Start () {
		skill = GetComponent<NetSkill>();
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		redSideLayer = LayerMask.NameToLayer("RedSide");
		redTeam = new List<GameObject>();
		blueTeam = new List<GameObject>();
		// NetSkill holds these exact list objects. Replacing a list instead of clearing it would
		// break that link.
		skill.redTeam = redTeam;
		skill.blueTeam = blueTeam;
	}
	
	public void SetSkillType(NetSkill.typeSkill _skillType)
    {
		skillType = _skillType;
	}
	
	public void SetTargets(GameObject _target, GameObject _hero)
    {
		hero = _hero;
	}
	

	void OnTriggerEnter(Collider col)
    {
		otherGameObject = col.gameObject;
		// Units on other layers are ignored, and a unit already listed is not handled twice.
		if(otherGameObject.layer == blueSideLayer && !blueTeam.Contains(otherGameObject))
			blueTeam.Add(otherGameObject);
		else if(otherGameObject.layer == redSideLayer && !redTeam.Contains(otherGameObject))
			redTeam.Add(otherGameObject);
		else
			return;
		skill.InsideRadius(otherGameObject);
		if(otherGameObject == hero) SendMessage(SET_TARGET_IN_AREA, col.transform, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTriggerExit(Collider col)
    {
		otherGameObject = col.gameObject;
		// A unit found in neither list is ignored; removal from either one counts.
		if(!blueTeam.Remove(otherGameObject) && !redTeam.Remove(otherGameObject)) return;
		skill.OutOfRadius(otherGameObject);
		if(otherGameObject == skill.opponent || otherGameObject == skill.target) SetCanUseSkill(false);
		if(otherGameObject == hero) SendMessage(UNSET_TARGET_IN_AREA, col.transform, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTriggerStay(Collider col)
	{
		// The skill may go on while its opponent (or its allied target) stands in the area.
		if(col.gameObject == skill.opponent || (col.gameObject == skill.target && skill.target != skill.hero))
			SetCanUseSkill(true);
	}

	public void SetCanUseSkill(bool canUse)
	{
		canUseSkill = canUse;
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool(IS_VALID).Value = canUse;
	}
	
	void Update () {
		// Units that died or were destroyed inside the area leave the teams.
		redTeam.RemoveAll(go => !go || go.layer != redSideLayer);
		blueTeam.RemoveAll(go => !go || go.layer != blueSideLayer);
	}
}
