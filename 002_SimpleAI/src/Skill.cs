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
	}
}
