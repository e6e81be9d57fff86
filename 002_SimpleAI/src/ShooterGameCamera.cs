/*
 * Orbits the camera around the player using mouse input. The camera is pulled in when geometry
 * blocks the view, and an aim target is placed ahead along the view.
 */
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
		if (player == null)
			player = GameObject.FindWithTag(findPlayerByTag).transform;
		cam = transform;
		// The starting distance to the player becomes the fixed orbit radius.
		maxCamDist = Vector3.Distance(cam.position, player.position);
		// The raycast mask excludes the player's own layer and Ignore Raycast, so the player never
		// blocks its own camera.
		mask = ~((1 << player.gameObject.layer) | (1 << LayerMask.NameToLayer("Ignore Raycast")));
		angleH = cam.eulerAngles.y;
	}
	
	void LateUpdate () 
	{
		angleH += Mathf.Clamp(Input.GetAxis("Mouse X"), -1, 1) * horizontalAimingSpeed * mouseSensitivity * Time.deltaTime;
		angleV -= Mathf.Clamp(Input.GetAxis("Mouse Y"), -1, 1) * verticalAimingSpeed * mouseSensitivity * Time.deltaTime;
		angleV = Mathf.Clamp(angleV, minVerticalAngle, maxVerticalAngle);
		
		Quaternion aimRotation = Quaternion.Euler(angleV, angleH, 0);
		Vector3 back = aimRotation * Vector3.back;
		float camDist = maxCamDist;
		RaycastHit hit;
		// A hit behind the player shortens the distance to the hit point; without a hit, the full
		// radius is used.
		if (Physics.Raycast(player.position, back, out hit, maxCamDist, mask))
			camDist = hit.distance;
		
		// Moves Time.deltaTime / smoothingTime of the way each frame. At 60 FPS with 0.15, that is
		// about 11% per frame.
		cam.position = Vector3.Lerp(cam.position, player.position + back * camDist, Time.deltaTime / smoothingTime);
		cam.rotation = aimRotation;
		// The aim target sits in front of the camera at twice the orbit radius.
		aimTarget.position = cam.position + cam.forward * (maxCamDist * 2);
	}
    
    void OnGUI()
    {	
        if (reticle != null)
            GUI.DrawTexture(new Rect(Screen.width / 2 - reticle.width / 2, Screen.height / 2 - reticle.height / 2, reticle.width, reticle.height), reticle);
    }
}
