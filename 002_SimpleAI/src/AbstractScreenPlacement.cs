using UnityEngine;

/// <summary>
/// Base class for placing sprites on a screen, independent of the aspect ratio or resolution
/// </summary>
[AddComponentMenu("EZ GUI/Melrolia/Abstract Screen Placement")]
public class AbstractScreenPlacement : MonoBehaviour
{
	#region Enumerated Types

	/// <summary>
	/// Horizontal alignment type.
	/// </summary>
	public enum HorizontalAlignment
	{
		/// <summary>
		/// Enum values are serialized as ints, so inserting or reordering members changes the
		/// alignment saved in existing scenes.
		/// </summary>
		NONE,
		LEFT,
		CENTER,
		RIGHT,
		/// <summary>
		/// Align horizontally to an another object
		/// </summary>
		OBJECT,
	};

	/// <summary>
	/// Vertical alignment type.
	/// </summary>
	public enum VerticalAlignment
	{
		/// <summary>
		/// Serialized as ints like HorizontalAlignment, so members must not be inserted or
		/// reordered.
		/// </summary>
		NONE,
		TOP,
		CENTER,
		BOTTOM,
		/// <summary>
		/// Align vertically to an another object
		/// </summary>
		OBJECT,
	};

	#endregion

	#region Public Fields

	/// <summary>
	/// The camera this control will use as its parent. If not specified, then the main camera will be used. It's also possible to use
	/// other cameras like the selection camera, but this is not really meant to be used this way.
	/// </summary>
	public Camera GUICamera;
	
	/// <summary>
	/// if TRUE, will scale and size this control as the screen resolution changes. This does not change the Aspect Ratio.
	/// </summary>
	public bool AutoScale;

	/// <summary>
	/// Expand to fit the screen. If TRUE, this will expand to fit the camera, regardless of aspect ratio. In othe words, if the Aspect
	/// ratio of the object is wider than the current screen resolution, then this will clip the horizontal part to fit. The alternative
	/// is to Set the pixel limits to the screen size.
	/// </summary>
	public bool FullScreen;
	
	/// <summary>
	/// Repositions this control's BTN/GO to the z=0 plane. This is mainly used with 3D scenes to reposition background controls to be behind everything else.
	/// </summary>
	public bool AdjustPosition;

	/// <summary>
	/// Ignore z position when AdjustPosition is true
	/// </summary>
	public bool ignoreZ;

	/// <summary>
	/// The Horizontal Align.
	/// </summary>
	public AbstractScreenPlacement.HorizontalAlignment horizontalAlignment = AbstractScreenPlacement.HorizontalAlignment.NONE;

	/// <summary>
	/// The vertical Align.
	/// </summary>
	public AbstractScreenPlacement.VerticalAlignment verticalAlignment = AbstractScreenPlacement.VerticalAlignment.NONE;

	/// <summary>
	/// Optional: if using Align by object, then this holds the reference for the object
	/// </summary>
	public Transform relativeObject;
	
	/// <summary>
	/// Enable this to have EZ_ScreenPlacement play nice with scrollers. This will rescale their rects instead of the object's rect
	/// </summary>
	public bool AdjustScrollArea;
	
	/// <summary>
	/// Enable Debug Mode if you want to see some debug messages in the console.
	/// </summary>
	public bool DebugMode;
	
	/// <summary>
	/// Enable InvokeDestroy if you want to destroy the script after this Screen has finished.
	/// </summary>
	public bool InvokeDestroy;

	/// <summary>
	/// Some parents item seems to have two EZ_ScreenPlacement script. This may be occur an issue.
	/// Enable reduceItemSpace to control the problem
	/// </summary>
    public bool reduceItemSpace;
	/// <summary>
	/// Used together with reduceItemSpace.
	/// </summary>
	public int reduceValue;
	
	/// <summary>
	/// alwaysRecursive: Will assure that the Screen Placement work on instantiated items
	/// </summary>
	public bool alwaysRecursive;

	/// <summary>
	/// Scratch values kept between calls instead of being reallocated.
	/// </summary>
	private float tmpX;
	private float tmpY;

	#endregion
	
	#region Public Methods

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		if (!onAwake)
			StartME();
	}
	/// <summary>
	/// Unity calls Awake once the object is active, even if this component is disabled. Start runs
	/// only once the component is enabled.
	/// </summary>
	void Awake()
	{
		if (onAwake)
			StartME();
	}
	/// <summary>
	/// onAwake is public and shows in the Inspector. scaled is private and not serialized, so it
	/// always starts false at runtime.
	/// </summary>
	public bool onAwake = false;
	bool scaled = false;
	void StartME()
	{
		if (GUICamera == null)
			GUICamera = Camera.main;
		Vector3 pos = transform.position;
		if (AdjustPosition && !ignoreZ)
			pos.z = 0;
		float depth = Vector3.Dot(pos - GUICamera.transform.position, GUICamera.transform.forward);
		Vector3 min = GUICamera.ViewportToWorldPoint(new Vector3(0, 0, depth));
		Vector3 max = GUICamera.ViewportToWorldPoint(new Vector3(1, 1, depth));
		Vector3 size = renderer.bounds.size;
		if (FullScreen && !scaled)
		{
			tmpX = (max.x - min.x) / size.x;
			tmpY = (max.y - min.y) / size.y;
			transform.localScale *= Mathf.Max(tmpX, tmpY);
			size *= Mathf.Max(tmpX, tmpY);
			pos = new Vector3((min.x + max.x) / 2, (min.y + max.y) / 2, pos.z);
			scaled = true;
		}
		switch (horizontalAlignment)
		{
			case HorizontalAlignment.LEFT: pos.x = min.x + size.x / 2; break;
			case HorizontalAlignment.CENTER: pos.x = (min.x + max.x) / 2; break;
			case HorizontalAlignment.RIGHT: pos.x = max.x - size.x / 2; break;
			case HorizontalAlignment.OBJECT: pos.x = relativeObject.position.x; break;
		}
		switch (verticalAlignment)
		{
			case VerticalAlignment.TOP: pos.y = max.y - size.y / 2; break;
			case VerticalAlignment.CENTER: pos.y = (min.y + max.y) / 2; break;
			case VerticalAlignment.BOTTOM: pos.y = min.y + size.y / 2; break;
			case VerticalAlignment.OBJECT: pos.y = relativeObject.position.y; break;
		}
		transform.position = pos;
		if (DebugMode)
			Debug.Log(name + " placed at " + pos);
		if (InvokeDestroy)
			Invoke("DestroyThis", 0);
	}

	void DestroyThis()
	{
		Destroy(this);
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so placement done here sees changes other
	/// scripts made this frame.
	/// </summary>
	void LateUpdate()
	{
		if (horizontalAlignment == HorizontalAlignment.OBJECT || verticalAlignment == VerticalAlignment.OBJECT)
			StartME();
	}

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
	{
		if (alwaysRecursive)
			BroadcastMessage("StartME", SendMessageOptions.DontRequireReceiver);
	}
	
	#endregion
}
