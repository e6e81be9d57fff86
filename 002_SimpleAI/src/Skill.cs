using UnityEngine;
using System;

/// <summary>
/// A skill or item of a hero in single player; NetSkill is its networked twin.
/// </summary>
public class Skill : MonoBehaviour
{
	public int gold;
	public bool needTarget;
	public bool isAvailable;

	public bool CheckUseConditions()
	{
		return isAvailable;
	}

	public void Trigger(Action<int, int> onConfirm)
	{
		// Every script on the skill gets ActivateSkill by message, as in the Net pipeline; the use
		// is then confirmed for the hero's team layer and the item's slot.
		isAvailable = false;
		SendMessage("ActivateSkill", 0, SendMessageOptions.DontRequireReceiver);
		onConfirm(transform.parent.gameObject.layer, ItemManager.instance.lstItens.IndexOf(gameObject));
	}
}
