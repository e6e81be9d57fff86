using UnityEngine;
using System.Collections.Generic;

public class SkillTargets : MonoBehaviour
{
	Skill skill;

	void Start()
	{
		skill = GetComponent<Skill>();
	}

	void OnTriggerEnter(Collider col)
	{
		GameObject go = col.gameObject;
		List<GameObject> team = go.layer == LayerMask.NameToLayer("BlueSide") ? skill.blueTeam : go.layer == LayerMask.NameToLayer("RedSide") ? skill.redTeam : null;
		if(team != null && !team.Contains(go)) team.Add(go);
	}

	void OnTriggerExit(Collider col)
	{
		if(!skill.blueTeam.Remove(col.gameObject)) skill.redTeam.Remove(col.gameObject);
	}
}
