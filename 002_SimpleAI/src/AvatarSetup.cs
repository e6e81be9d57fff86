using UnityEngine;

public class AvatarSetup : MonoBehaviour
{
	public GameObject myTeam;

	public bool IsMine()
	{
		return false;
	}
}
