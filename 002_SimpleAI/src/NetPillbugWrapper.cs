using UnityEngine;

public class NetPillbugWrapper : MonoBehaviour 
{
	private uLink.NetworkView nv;
	
	void Start ()
	{
	}
	
	/// <summary>
	/// One target view ID is sent together with a count, not a list of IDs.
	/// </summary>
	[RPC]
	public void MultTargets(uLink.NetworkViewID target, int numTargets)
	{
	}
}
