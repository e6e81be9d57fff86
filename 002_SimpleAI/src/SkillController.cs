using UnityEngine;

public class SkillController : MonoBehaviour
{
	public void SetActiveSkillEffect()
	{
	}

	public void SetInstanceItens(ItemManager itemManager)
	{
	}

	public void SkillPass1(int i)
	{
	}

	public void SkillPass2(int i)
	{
	}
}
