/*
 * Moves this object's transform on a sphere of radius distance around a target, turning it from
 * mouse movement. Start seeds yaw and pitch from the current rotation. LateUpdate, which runs
 * after all Update calls, adds the mouse input to them, passes pitch through ClampAngle, then sets
 * rotation and position.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public partial class MouseOrbit : MonoBehaviour
{
	public virtual void Start()
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}
	
	public Transform target;
	
	public float distance = 10.0f;
	
	public float xSpeed = 250.0f;
	
	public float ySpeed = 120.0f;
	
	public int yMinLimit = -20;
	
	public int yMaxLimit = 80;
	
	public int zoomRate = 40;
	
	private float x = 0.0f;
	
	private float y = 0.0f;
	
	public virtual void LateUpdate()
	{
		if (target)
		{
			// Each axis reading is scaled by speed times 0.02. With xSpeed 250, a reading of 1
			// adds 5 degrees of yaw. The vertical axis is subtracted, which inverts its sign.
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			// The point at distance behind along the rotated forward axis. With zero angles and
			// distance 10, this is target.position plus (0,0,-10), facing +z toward the target.
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			transform.rotation = rotation;
			transform.position = position;
		}
	}
}
