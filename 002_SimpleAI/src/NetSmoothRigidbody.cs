/*
 * Keeps the copies of a networked rigidbody close to its owner. The writer sends position,
 * velocity and yaw in each serialization, and the reader keeps only the newest state by timestamp.
 * After each new state, and on every physics step on non-server peers, UpdateState steers the body
 * by velocity toward where that state puts it a short delay back. It teleports the body when the
 * gap is too large. Teleport and SyncImmediatly jump the body directly.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(uLink.NetworkView))]
public class NetSmoothRigidbody : uLink.MonoBehaviour
{
	private class State
	{
		public double timestamp;
		public float rot;
		public Vector3 pos;
		public Vector3 velocity;
	}
	
	public float maxDistance = 5f;
	
    public float interPolationBackTimeMs = 100;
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
		arrivalSpeed = maxSpeed;
	}
	
	void uLink_OnSerializeNetworkViewOwner(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
		// The owner's stream is handled exactly like any other peer's.
		uLink_OnSerializeNetworkView(stream, info);
	}
	
	void uLink_OnSerializeNetworkView(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.Write(rigidbody.position);
			stream.Write(rigidbody.velocity);
			stream.Write(transform.eulerAngles.y);
			return;
		}
		State state = new State();
		state.pos = stream.Read<Vector3>();
		state.velocity = stream.Read<Vector3>();
		state.rot = stream.Read<float>();
		state.timestamp = info.timestamp;
		// Older states are dropped, and nothing is taken while StopSync is on.
		if (StopSync || state.timestamp < mostCurrentReceivedTimestamp)
			return;
		mostCurrentReceivedState = state;
		mostCurrentReceivedTimestamp = state.timestamp;
		firstState = true;
		UpdateState();
	}
	
	/// <summary>
	/// Moves the copy toward where the last state puts it interPolationBackTimeMs ago, extrapolating
	/// along its velocity up to maxExtrapolationTimeMs, and teleports it past maxDistance.
	/// </summary>
	void UpdateState()
	{
		State state = mostCurrentReceivedState;
		// For example, network time 10.0, a back time of 100 ms and a state stamped 9.7 give ahead
		// = 0.2 s. The target is the state's position plus 0.2 s of its velocity, with ahead
		// clamped to 0 to 0.5 s.
		float ahead = (float)(uLink.Network.time - interPolationBackTimeMs / 1000 - state.timestamp);
		Vector3 target = state.pos + state.velocity * Mathf.Clamp(ahead, 0, maxExtrapolationTimeMs / 1000);
		targetDistance = Vector3.Distance(rigidbody.position, target);
		// A gap larger than maxDistance (5 by default) teleports the body instead of steering it.
		teleport = targetDistance > maxDistance;
		// Past the extrapolation limit the body stops, and within arrivalDistance it takes the
		// state's velocity. Otherwise its velocity closes the gap over the back time, capped at
		// arrivalSpeed; for example, 0.3 units off with 0.1 s gives 3 units per second.
		if (teleport)
		{
			rigidbody.position = target;
			rigidbody.velocity = state.velocity;
		}
		else if (ahead > maxExtrapolationTimeMs / 1000 || targetDistance <= arrivalDistance)
			rigidbody.velocity = ahead > maxExtrapolationTimeMs / 1000 ? Vector3.zero : state.velocity;
		else
			rigidbody.velocity = Vector3.ClampMagnitude((target - rigidbody.position) / (interPolationBackTimeMs / 1000), arrivalSpeed);
		// Each update closes half of the remaining yaw difference.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, state.rot, 0), 0.5f);
	}

	void FixedUpdate()
	{
		// The server does not steer its own body, and a client starts only after it receives its
		// first state.
		if (uLink.Network.isServer || !firstState || StopSync)
			return;
		UpdateState();
	}

	[RPC]
	void SyncImmediatly()
	{		
		if (firstState)
		{
			rigidbody.position = mostCurrentReceivedState.pos;
			rigidbody.velocity = mostCurrentReceivedState.velocity;
		}
	}
	
	[RPC]
	public void Teleport (Vector3 pos)
	{
		rigidbody.position = pos;
		rigidbody.velocity = Vector3.zero;
		// The server passes the teleport on to every other peer.
		if (uLink.Network.isServer)
			networkView.RPC("Teleport", uLink.RPCMode.Others, pos);
	}
}
