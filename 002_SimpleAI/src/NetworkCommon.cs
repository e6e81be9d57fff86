using UnityEngine;
using System.Collections.Generic;

public interface IPassiveItem
{
	void ChangeItemState(int index, Item.Outtell state);
}

public static class NetworkCommon
{
	public static T Local_Shortcut<T>() where T : Component
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}

	public static void RemCommandListener(string command)
	{
	}
}

public class NetUser
{
	/// <summary>
	/// The user's player object (the one holding its InputManager), null until it has joined.
	/// </summary>
	public GameObject Essentials;

	public T EntityFor<T>() where T : Component
	{
		return Essentials.GetComponent<T>();
	}
}

public static class NetHandler
{
	public static List<NetUser> OnlineUsers = new List<NetUser>();
}

public static class NetworkController
{
	/// <summary>
	/// Shows the item's use on the user's copy of the hero, as NetSkillController.ProxyUseItem does.
	/// </summary>
	public static void SyncItemParticle(NetUser user, int itemIndex)
	{
		user.EntityFor<InputManager>().Hero.SendMessage("ProxyUseItem", itemIndex, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NetUtil
{
	public static Transform GetChild(Transform parent, int index)
	{
		return parent.GetChild(index);
	}
}

public static class CancelLifePotionCooldown
{
	public static void CheckAbilityUse(Skill skill)
	{
	}
}

public static class CancelItemCooldown
{
	public static bool cancelItemCooldown;

	public static void CheckAbilityUse(Skill skill)
	{
	}
}
