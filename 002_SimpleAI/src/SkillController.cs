using UnityEngine;

public class SkillController : MonoBehaviour
{
	public void SetActiveSkillEffect()
	{
	}

	public void SetInstanceItens(ItemManager itemManager)
	{
	}
}
