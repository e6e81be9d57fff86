using UnityEngine;

public class HUDTexture : MonoBehaviour
{
	public SkillController mySkillManager;
}
