using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(uLink.NetworkView))]
public class NetSmoothRigidbody : uLink.MonoBehaviour
{
	private class State
	{
		public double timestamp;
		public float rot;
	}
	
	public float maxDistance = 5f;
	
    /// <summary>
    /// Remote copies are drawn this many milliseconds in the past, for example 100 ms.
    /// </summary>
    public float interPolationBackTimeMs = 100;
    /// <summary>
    /// Extrapolation beyond the last received state is capped at this many milliseconds.
    /// </summary>
    public float maxExtrapolationTimeMs = 500;
    public float maxSpeed = 7.0f;
	
	private float targetDistance;
	
	private bool firstState = false;
	private State mostCurrentReceivedState;
	
	private double mostCurrentReceivedTimestamp;
	
	private bool teleport = false;
	
	[HideInInspector]
	public float arrivalSpeed;
	
	public float arrivalDistance;
	
	public bool StopSync;

	void Awake()
    {
	}
	
	void uLink_OnSerializeNetworkViewOwner(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
	}
	
	void uLink_OnSerializeNetworkView(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
	}
	
	void UpdateState()
	{
	}

	void FixedUpdate()
	{
	}

	[RPC]
	void SyncImmediatly()
	{		
	}
	
	[RPC]
	public void Teleport (Vector3 pos)
	{
	}
}
