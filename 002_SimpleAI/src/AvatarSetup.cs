using UnityEngine;

/// <summary>
/// A hero's avatar: its team and whether this peer owns it through a uLink view (never in single player).
/// </summary>
public class AvatarSetup : MonoBehaviour
{
	public GameObject myTeam { get { return TeamManager.GetTeam(gameObject); } }

	public bool IsMine()
	{
		uLink.NetworkView view = GetComponent<uLink.NetworkView>();
		return view != null && view.isMine;
	}
}
