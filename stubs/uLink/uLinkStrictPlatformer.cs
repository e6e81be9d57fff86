// Stand-in for uLink's utility component that moves a networked character on a platform.
using UnityEngine;

public class uLinkStrictPlatformer : uLink.MonoBehaviour
{
	public void Move(Vector3 motion) { transform.position += motion; }
}
