/*
 * Replaces the character with a ragdoll when K is pressed. The ragdoll copies each bone's pose by
 * matching names and takes on the body's velocity. It becomes the follow camera's target before
 * the original object is destroyed.
 */
using UnityEngine;

public class RagdollInstantiator : MonoBehaviour
{
	public GameObject deadReplacement;
	public string cameraTargetPath = "Ragdoll/Spine1";
	
    void Die()
    {
		GameObject dead = (GameObject)Instantiate(deadReplacement, transform.position, transform.rotation);
		CopyTransformsRecurse(transform, dead.transform, rigidbody ? rigidbody.velocity : Vector3.zero);
		ShooterGameCamera follower = (ShooterGameCamera)FindObjectOfType(typeof(ShooterGameCamera));
		if (follower)
			follower.player = dead.transform.Find(cameraTargetPath);
		Destroy(gameObject);
	}
   
    void Update () 
    {
		if (Input.GetKeyDown(KeyCode.K))
			Die();
	}
	
	void CopyTransformsRecurse (Transform src, Transform dst, Vector3 velocity) 
    {
		dst.position = src.position;
		dst.rotation = src.rotation;
		if (dst.rigidbody)
			dst.rigidbody.velocity = velocity;
		// Pairs each child of the ragdoll with the same-named direct child of the source;
		// unmatched children keep their prefab pose.
		foreach (Transform child in dst)
		{
			Transform curSrc = src.Find(child.name);
			if (curSrc)
				CopyTransformsRecurse(curSrc, child, velocity);
		}
	}
}
