using UnityEngine;

public class GhostCameraController : MonoBehaviour 
{
    /// <summary>
    /// Unity saves enum fields as their integer values, so renumbering these changes what saved
    /// scenes load.
    /// </summary>
    public enum Axes 
	{
        MouseXandY = 0,
        MouseX = 1,
        MouseY = 2
    }
	
    public Axes axis = Axes.MouseXandY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
 
    /// <summary>
    /// From -360 to 360 spans 720 degrees horizontally. The Y limits span 120 degrees, from -60 to
    /// 60.
    /// </summary>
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
	}

	
	void KeyLookAround ()
	{
	}	
	
	void KeyLookUp()
	{	
	}
	
	void Adjust360andClamp()
	{
	}
	
	void Start ()
	{
	}
}
