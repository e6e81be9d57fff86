using UnityEngine;

public class Item : MonoBehaviour
{
	public enum SkillTypeEnum { None, FastoPepperTap }
	public enum Outtell { enable, disable }

	public SkillTypeEnum item;
	/// <summary>
	/// Seconds the item's slot waits after each use.
	/// </summary>
	public float cooldown;
}
