/*
 * Exposes the skill controller of this object's AttributesController component.
 */
using UnityEngine;

public class HUDTexture : MonoBehaviour
{
	public SkillController mySkillManager { get { return GetComponent<AttributesController>().mySkillManager; } }
}
