/*
 * Forwards animation events that carry a skill index to the SkillController on this object's root.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour 
{

	void Start () {
		skillController = transform.root.GetComponent<SkillController>();
	}

	void SkillPass1(int i)
	{
		skillController.SkillPass1(i);
	}
	
	void SkillPass2(int i)
	{
		skillController.SkillPass2(i);
	}
	
	SkillController skillController;
}
