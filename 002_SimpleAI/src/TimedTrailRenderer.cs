using UnityEngine;
using System.Collections;

public class TimedTrailRenderer : MonoBehaviour
{
	/// <summary>
	/// Point is a reference type, so entries in points are shared objects, not copies.
	/// </summary>
	public class Point 
	{
		public float timeCreated = 0.0f; // The time this point was created.
		public bool  lineBreak   = false; // Whether to put a break between this point and the next.
	}

	public bool emit = true;
	public float emitTime = 1.5f; // How long should the trail be left on after the emitter stops emitting?
	public Material material;
	public float lifeTime = 1.0f;
	public float[] sizes;
	public float uvLengthScale = 10.0f;
	public bool higherQualityUVs = false;
	
	// How much must the object move after which the mesh is rebuilt, 0 is update each frame which is
	// the smoothest, but can be costly for minor movements.
	//
	// If the result is too jerky, increase this value, but never more than 10, otherwise the mesh rebuilds
	// will become visible.
	public int movePixelsForRebuild = 0; 

	// Mesh rebuilding can be a costly operation, this fires no more often than the specified time.
	public float maxRebuildTime = .1f;
	
	// mostly used to reduce artifacting due to the renderer being behind the emitter
	public float minVertexDistance = 0.2f; 
	// this gives artistic control over how it looks in motion (changing vertex distances)
	public float maxVertexDistance = 10.0f;
	// the renderer now disappears when not moving, the trail looked bad when stopping, cutting off too
	// quickly when the emitter is not moved for longer than the trail time. Set to 360 to get old style.
	public float maxAngle = 3.0f;
	
	// indicate whether the object will be destroyed together with its last trail
	public bool autoDestruct = false;
		
	/// <summary>
	/// An ArrayList stores plain objects with no type check, so anything other than a Point only
	/// fails when it is cast back. The initializer runs once per instance, so points keeps its
	/// contents across disable and enable.
	/// </summary>
	private ArrayList points = new ArrayList();


	private GameObject o;
	private float lastRebuildTime = 0.0f;
	private bool lastFrameEmit = false;

	/// <summary>
	/// OnEnable and OnDisable run on every enable and disable of the component, not just once.
	/// </summary>
	void OnEnable()
	{	
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{	
	}
	
}
