using UnityEngine;

/// <summary>
/// A hero's avatar: its team and whether this peer owns it (through its uLink view; always in single player, where it has none).
/// </summary>
public class AvatarSetup : MonoBehaviour
{
	public GameObject myTeam { get { return TeamManager.GetTeam(gameObject); } }

	public bool IsMine()
	{
		uLink.NetworkView view = GetComponent<uLink.NetworkView>();
		return view == null || view.isMine;
	}
}
