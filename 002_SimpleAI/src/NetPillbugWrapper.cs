/*
 * Resolves a target view ID and passes that GameObject and the target count to the
 * NetPillbugChakram on this object.
 */
using UnityEngine;

public class NetPillbugWrapper : MonoBehaviour 
{
	private uLink.NetworkView nv;
	
	void Start ()
	{
		nv = GetComponent<uLink.NetworkView>();
	}
	
	[RPC]
	public void MultTargets(uLink.NetworkViewID target, int numTargets)
	{
		GetComponent<NetPillbugChakram>().SetTargets(uLink.NetworkView.Find(target).gameObject, numTargets);
	}
}
