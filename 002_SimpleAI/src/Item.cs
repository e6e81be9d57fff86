using UnityEngine;

public class Item : MonoBehaviour
{
	public enum SkillTypeEnum { None, FastoPepperTap }
	public enum Outtell { enable, disable }

	public SkillTypeEnum item;
}
