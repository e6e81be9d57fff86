// Stand-in for the Unity engine's physics as plain geometry: sphere and box colliders, trigger and
// collision messages from overlaps each fixed step, ray and sphere casts, rigidbodies that hold a velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		/// <summary>
		/// A box's bounds here are a cube as wide as its diagonal, larger than the axis-aligned box
		/// Unity reports.
		/// </summary>
		public Bounds bounds { get { float r = Radius; return new Bounds(Center, new Vector3(2 * r, 2 * r, 2 * r)); } }
		internal virtual Vector3 Center => transform.position;
		internal virtual float Radius => 0;
		/// <summary>Distance from the point to the collider's surface (0 inside).</summary>
		internal virtual float Distance(Vector3 p) => Mathf.Max(0, Vector3.Distance(p, Center) - Radius);
		/// <summary>Distance along the ray (unit direction) to where a sphere of the radius first touches it; 0 from inside, -1 for a miss.</summary>
		internal virtual float Enter(Vector3 o, Vector3 d, float radius)
		{
			Vector3 oc = o - Center;
			float r = Radius + radius, b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
			if (disc < 0) return -1;
			float far = -b + Mathf.Sqrt(disc);
			return far < 0 ? -1 : Mathf.Max(0, -b - Mathf.Sqrt(disc));
		}
		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
		public bool Raycast(Ray ray, out RaycastHit hit, float distance) => Physics.Cast(this, ray, 0, distance, out hit);
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override Vector3 Center => transform.TransformPoint(center);
		internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		internal override Vector3 Center => transform.TransformPoint(center);
		internal override float Radius => Vector3.Scale(size * 0.5f, transform.lossyScale).magnitude;
		// Slab test in the box's own space, the box grown by the cast radius.
		internal override float Enter(Vector3 o, Vector3 d, float radius)
		{
			Vector3 s = transform.lossyScale, l = transform.InverseTransformPoint(o) - center, ld = transform.InverseTransformDirection(d);
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float scale = Mathf.Max(Mathf.Abs(s[i]), 1e-6f), h = size[i] * 0.5f + radius / scale, dir = ld[i] / scale;
				if (Mathf.Abs(dir) < 1e-9f) { if (Mathf.Abs(l[i]) > h) return -1; continue; }
				float t1 = (-h - l[i]) / dir, t2 = (h - l[i]) / dir;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near > far ? -1 : near;
		}
		internal override float Distance(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
			Vector3 q = new Vector3(Mathf.Max(0, Mathf.Abs(l.x) - h.x), Mathf.Max(0, Mathf.Abs(l.y) - h.y), Mathf.Max(0, Mathf.Abs(l.z) - h.z));
			return Vector3.Scale(q, transform.lossyScale).magnitude;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 position { get => transform.position; set => transform.position = value; }
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		/// <summary>The project's layer table (the scenes' layer names; the engine reserves 0-7).</summary>
		public static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
			"BlueSide", "RedSide", "BlueStructures", "RedStructures", "Dead", "MainCameraBlue", "MainCameraRed", "Ground", "Minimap", "GUI", "Obstaculo" };
		public static int NameToLayer(string name) => Array.IndexOf(names, name);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = -1;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		internal static void Reset() { touching.Clear(); ignored.Clear(); }
		static IEnumerable<Collider> All(int mask) => Object.FindObjectsOfType<Collider>().Where(c => c.Live && (mask & (1 << c.gameObject.layer)) != 0);

		/// <summary>One fixed step: moves rigidbodies by their velocity, then sends trigger and collision messages for overlaps that began, stayed or ended.</summary>
		internal static void Step()
		{
			// Non-kinematic rigidbodies only move by their stored velocity, with no gravity, mass
			// or collision response. In Unity a body with default settings also falls and is
			// pushed apart from what it hits.
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
				rb.transform.position += rb.velocity * Time.fixedDeltaTime;
			Collider[] all = All(AllLayers).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					// Each collider is tested against the other's center and Radius, so the other
					// side counts as a sphere (a box as the sphere through its corners). This is
					// looser than Unity's exact shapes.
					if (a.Distance(b.Center) > b.Radius && b.Distance(a.Center) > a.Radius) continue;
					var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
					now.Add(key);
				}
			foreach (var p in now) Notify(p, touching.Contains(p) ? "Stay" : "Enter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Notify(p, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Notify((Collider a, Collider b) p, string phase)
		{
			// Trigger messages go out here even when neither collider has a rigidbody. Unity sends
			// trigger events only when at least one of the pair has one.
			if (p.a.isTrigger || p.b.isTrigger)
			{
				Tell(p.a, "OnTrigger" + phase, p.b);
				Tell(p.b, "OnTrigger" + phase, p.a);
			}
			else if (p.a.attachedRigidbody || p.b.attachedRigidbody)
			{
				Tell(p.a, "OnCollision" + phase, new Collision { collider = p.b });
				Tell(p.b, "OnCollision" + phase, new Collision { collider = p.a });
			}
		}

		// The collider's object hears it, and the object of the rigidbody it belongs to (a compound body's root).
		static void Tell(Collider c, string message, object arg)
		{
			if (!c.gameObject) return;
			Rigidbody rb = c.attachedRigidbody;
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (rb && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static bool Cast(Collider c, Ray ray, float radius, float max, out RaycastHit hit)
		{
			hit = default;
			Vector3 d = ray.direction.normalized;
			// A ray or sphere that starts inside a collider hits it here at distance 0. Unity's
			// Raycast and SphereCast skip colliders they start inside.
			float t = c.Enter(ray.origin, d, radius);
			if (t < 0 || t > max) return false;
			Vector3 p = ray.origin + d * t;
			hit = new RaycastHit { point = p, distance = t, collider = c };
			return true;
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in All(layerMask))
				if (Cast(c, ray, radius, distance, out RaycastHit h)) hits.Add(h);
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => SphereCastAll(new Ray(origin, direction), radius, distance, layerMask);
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = SphereCastAll(ray, radius, distance, layerMask);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => SphereCast(ray, 0, out hit, distance, layerMask);
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) => All(layerMask).Where(c => c.Distance(position) <= radius).ToArray();
	}
}
