using UnityEngine;

public class RagdollInstantiator : MonoBehaviour
{
	public GameObject deadReplacement;
	/// <summary>
	/// This is a relative, slash-separated path with one child name per level.
	/// </summary>
	public string cameraTargetPath = "Ragdoll/Spine1";
	
    void Die()
    {
	}
   
    void Update () 
    {
	}
	
	void CopyTransformsRecurse (Transform src, Transform dst, Vector3 velocity) 
    {
	}
}
