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
		public Vector3 position;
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
		o = new GameObject("Trail");
		o.AddComponent<MeshFilter>();
		o.AddComponent<MeshRenderer>().material = material;
	}
	
	void OnDisable()
	{
		Destroy(o);
	}
	
	void Update()
	{	
		if (!emit && emitTime > 0)
			emitTime -= Time.deltaTime;
		bool emitting = emit || emitTime > 0;

		while (points.Count > 0 && Time.time - ((Point)points[0]).timeCreated > lifeTime)
			points.RemoveAt(0);

		if (emitting)
		{
			Vector3 position = transform.position;
			Point last = points.Count > 0 ? (Point)points[points.Count - 1] : null;
			if (last == null || !lastFrameEmit)
			{
				if (last != null)
					last.lineBreak = true;
				points.Add(new Point { timeCreated = Time.time, position = position });
			}
			else if (Vector3.Distance(last.position, position) >= minVertexDistance)
			{
				Point prev = points.Count > 1 ? (Point)points[points.Count - 2] : null;
				if (prev == null || prev.lineBreak || Vector3.Distance(prev.position, position) > maxVertexDistance
					|| Vector3.Angle(last.position - prev.position, position - last.position) > maxAngle)
					points.Add(new Point { timeCreated = Time.time, position = position });
				else
				{
					last.position = position;
					last.timeCreated = Time.time;
				}
			}
		}
		else if (points.Count == 0 && autoDestruct)
			Destroy(gameObject);
		lastFrameEmit = emitting;

		if (Time.time - lastRebuildTime < maxRebuildTime)
			return;
		lastRebuildTime = Time.time;
		Mesh mesh = o.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = new Vector3[points.Count * 2];
		Vector2[] uv = new Vector2[points.Count * 2];
		var triangles = new System.Collections.Generic.List<int>();
		for (int i = 0; i < points.Count; i++)
		{
			Point p = (Point)points[i];
			float age = (Time.time - p.timeCreated) / lifeTime;
			float size = sizes != null && sizes.Length > 0 ? sizes[Mathf.Min((int)(age * sizes.Length), sizes.Length - 1)] : 1;
			vertices[i * 2] = p.position + Vector3.up * size / 2;
			vertices[i * 2 + 1] = p.position - Vector3.up * size / 2;
			uv[i * 2] = new Vector2(i / uvLengthScale, 0);
			uv[i * 2 + 1] = new Vector2(i / uvLengthScale, 1);
			if (i > 0 && !((Point)points[i - 1]).lineBreak)
				triangles.AddRange(new int[] { i * 2 - 2, i * 2 - 1, i * 2, i * 2 - 1, i * 2 + 1, i * 2 });
		}
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles.ToArray();
	}
	
}
