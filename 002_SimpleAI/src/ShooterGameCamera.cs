using UnityEngine;
// Simple smooth follow camera useful for third person or first person
// view control in a shooter game or stealth game

public class ShooterGameCamera : MonoBehaviour 
{
	public string findPlayerByTag = "Player";
	public Transform player;
	public Transform aimTarget;
	
	public float smoothingTime = 0.15f;	
	public float horizontalAimingSpeed = 360;
	public float verticalAimingSpeed = 360;
	
	/// <summary>
	/// With a minimum of 0 and a maximum of 60, vertical aim spans 60 degrees.
	/// </summary>
	public float maxVerticalAngle =    60;
	public float minVerticalAngle =     0;
	
	public float mouseSensitivity = 0.4f;
    
    public Texture reticle = null;

	private float angleH =  0.0f;
	private float angleV =  0.0f;
	
	private Transform cam;  // the transform of the camera
	private float maxCamDist;
	
	private LayerMask mask;

	void Start () 
	{
	}
	
	/// <summary>
	/// LateUpdate runs only after every Update in the frame has finished.
	/// </summary>
	void LateUpdate () 
	{
	}
    
    /// <summary>
    /// Unity can call OnGUI several times per frame, once for each GUI event.
    /// </summary>
    void OnGUI()
    {	
    }
}
