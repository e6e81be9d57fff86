/*
 * Free-look rotation for a camera. Each frame, mouse input and the Horizontal and Vertical axes
 * add to yaw and pitch angles. The angles are wrapped, clamped and applied as a local rotation,
 * with pitch negated.
 */
using UnityEngine;

public class GhostCameraController : MonoBehaviour 
{
    public enum Axes 
	{
        MouseXandY = 0,
        MouseX = 1,
        MouseY = 2
    }
	
    public Axes axis = Axes.MouseXandY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
 
    public float minimumX = -360F;
    public float maximumX = 360F;
 
    public float minimumY = -60F;
    public float maximumY = 60F;
 
    private float rotationX = 0F;
	private float rotationY = 0F;
 
    public float lookSpeed = 0.9f;
	
	// Update is called once per frame
	void Update () 
	{
		if (axis != Axes.MouseY)
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		if (axis != Axes.MouseX)
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		KeyLookAround();
		KeyLookUp();
		Adjust360andClamp();
		transform.localRotation = Quaternion.Euler(-rotationY, rotationX, 0);
	}

	
	void KeyLookAround ()
	{
		rotationX += Input.GetAxis("Horizontal") * lookSpeed;
	}	
	
	void KeyLookUp()
	{	
		rotationY += Input.GetAxis("Vertical") * lookSpeed;
	}
	
	void Adjust360andClamp()
	{
		// Wrapping by 360 before clamping keeps yaw within one turn when the limits are the
		// default ±360.
		if (rotationX < -360) rotationX += 360;
		if (rotationX > 360) rotationX -= 360;
		rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
		rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
	}
	
	void Start ()
	{
		rotationX = transform.localEulerAngles.y;
		// DeltaAngle maps the stored 0–360 x angle into the range -180 to 180. For example, a
		// camera tilted 30° up (x = 330) starts with rotationY 30.
		rotationY = -Mathf.DeltaAngle(0, transform.localEulerAngles.x);
	}
}
