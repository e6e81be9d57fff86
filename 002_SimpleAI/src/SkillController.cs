using UnityEngine;

public class SkillController : MonoBehaviour
{
	public Skill[] skills;

	AttributesController attributes;
	ItemManager itemManager;

	void Awake()
	{
		attributes = GetComponent<AttributesController>();
		attributes.skillController = this;
	}

	void Update()
	{
		SetActiveSkillEffect();
	}

	/// <summary>
	/// A skill is available again once its cooldown has run out.
	/// </summary>
	public void SetActiveSkillEffect()
	{
		for(int i = 0; i < skills.Length; i++)
			skills[i].isAvailable = attributes.cooldownToCast[i] <= 0;
	}

	public void SetInstanceItens(ItemManager itemManager)
	{
		this.itemManager = itemManager;
	}

	public void UseItem(int index)
	{
		itemManager.UseItem(index, gameObject);
	}

	public void SkillPass1(int i)
	{
		skills[i].SendMessage("SkillPass1", SendMessageOptions.DontRequireReceiver);
	}

	public void SkillPass2(int i)
	{
		skills[i].SendMessage("SkillPass2", SendMessageOptions.DontRequireReceiver);
	}
}
