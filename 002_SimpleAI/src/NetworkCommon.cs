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
	public object Essentials;

	public T EntityFor<T>() where T : Component
	{
		return null;
	}
}

public static class NetHandler
{
	public static List<NetUser> OnlineUsers = new List<NetUser>();
}

public static class NetworkController
{
	public static void SyncItemParticle(NetUser user, int itemIndex)
	{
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
