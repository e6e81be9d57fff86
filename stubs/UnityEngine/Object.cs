// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		static int s_nextId;
		readonly int id = ++s_nextId;
		internal bool destroyed;
		string m_name;
		public virtual string name { get => m_name; set => m_name = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
		public override int GetHashCode() => id;

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj != null) Engine.ScheduleDestroy(obj, Time.time + t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// This marks the root of whatever hierarchy the object is in, so calling it on a child
			// keeps the whole tree. Unity accepts only root objects (or their components) and
			// warns for a child instead.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);
		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type t)
		{
			if (typeof(GameObject).IsAssignableFrom(t)) return Engine.objects.Where(g => g.activeInHierarchy).ToArray();
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c)).ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool m_active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(t);
			foreach (var f in t.GetFields())
				if (!f.IsStatic && f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(f.FieldType)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			c.Attach(this);
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component[] GetComponents(Type t) => components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
		public Component GetComponentInChildren(Type t) => GetComponentsInChildren(t, false).FirstOrDefault();
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(t, includeInactive, list);
			return list.ToArray();
		}
		void Collect(Type t, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents(t));
			foreach (Transform c in transform) c.gameObject.Collect(t, includeInactive, list);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		/// <summary>
		/// This climbs from this object through each parent and returns the first live component of
		/// the type, whatever the objects' active state. Unity's GetComponentInParent without
		/// includeInactive skips inactive objects.
		/// </summary>
		public Component GetComponentInParent(Type t)
		{
			for (Transform p = transform; p != null; p = p.parent)
			{
				Component c = p.gameObject.GetComponent(t);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

		public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void BroadcastMessage(string method) => BroadcastMessage(method, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string method, object value) => BroadcastMessage(method, value, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string method, SendMessageOptions options) => BroadcastMessage(method, null, options);
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			if (!Broadcast(method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + method + " has no receiver!");
		}
		bool Broadcast(string method, object value)
		{
			if (!activeInHierarchy) return false;
			bool any = Engine.Send(this, method, value);
			foreach (Transform c in transform.Cast<Transform>().ToList()) any |= c.gameObject.Broadcast(method, value);
			return any;
		}
		public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform p = transform; p != null; p = p.parent) any |= Engine.Send(p.gameObject, method, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + method + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Engine.objects.Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy).ToList())
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			// A Plane gets a unit BoxCollider here, where Unity gives it a MeshCollider. No
			// MeshFilter is added, unlike Unity's primitives, which carry one.
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
			return go;
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	}

	public enum PrimitiveType { Sphere, Cube, Plane }

	public class Component : Object
	{
		GameObject m_gameObject;
		internal void Attach(GameObject go) { m_gameObject = go; }
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.transform;
		public override string name { get => m_gameObject?.name; set { if (m_gameObject != null) m_gameObject.name = value; } }
		public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
		public bool CompareTag(string t) => m_gameObject.tag == t;
		public Component GetComponent(Type t) => m_gameObject.GetComponent(t);
		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
		public void SendMessage(string m) => m_gameObject.SendMessage(m);
		public void SendMessage(string m, object v) => m_gameObject.SendMessage(m, v);
		public void SendMessage(string m, SendMessageOptions o) => m_gameObject.SendMessage(m, o);
		public void SendMessage(string m, object v, SendMessageOptions o) => m_gameObject.SendMessage(m, v, o);
		public void BroadcastMessage(string m) => m_gameObject.BroadcastMessage(m);
		public void BroadcastMessage(string m, object v) => m_gameObject.BroadcastMessage(m, v);
		public void BroadcastMessage(string m, SendMessageOptions o) => m_gameObject.BroadcastMessage(m, o);
		public void BroadcastMessage(string m, object v, SendMessageOptions o) => m_gameObject.BroadcastMessage(m, v, o);
		public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => m_gameObject.SendMessageUpwards(m, v, o);
		public Renderer renderer => m_gameObject.renderer;
		public Collider collider => m_gameObject.collider;
		public Rigidbody rigidbody => m_gameObject.rigidbody;
		public Animation animation => m_gameObject.animation;
		public AudioSource audio => m_gameObject.audio;
		public GUIText guiText => m_gameObject.guiText;
		public ParticleEmitter particleEmitter => m_gameObject.particleEmitter;
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.awoken)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public void Invoke(string method, float time) => invokes.Add(new Engine.Invocation { method = method, time = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string method, float time, float repeat) => invokes.Add(new Engine.Invocation { method = method, time = Time.time + time, repeat = repeat });
		public void CancelInvoke() { foreach (var i in invokes) i.cancelled = true; }
		public void CancelInvoke(string method) { foreach (var i in invokes.Where(i => i.method == method)) i.cancelled = true; }
	}

	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => m_parent;
			set => SetParent(value, true);
		}
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			m_parent?.children.Remove(this);
			m_parent = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.Where(c => !c.destroyed).ToList().GetEnumerator();
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		Vector3 lossyScaleParent => m_parent == null ? Vector3.one : m_parent.lossyScale;
		/// <summary>
		/// Scales multiply per axis down the chain, and rotations between levels are ignored, while
		/// Unity derives lossyScale from the world matrix. Example: a parent scaled (2,1,1) with a
		/// child turned 90 degrees about y gives (2,1,1) here but about (1,1,2) in Unity;
		/// TransformPoint and the colliders inherit this.
		/// </summary>
		public Vector3 lossyScale => Vector3.Scale(lossyScaleParent, localScale);
		public Vector3 position
		{
			get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
			set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public void Rotate(Vector3 euler, Space space = Space.Self)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space space = Space.Self) => Rotate(new Vector3(x, y, z), space);
		public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
		public void LookAt(Vector3 target, Vector3 up) { if (target != position) rotation = Quaternion.LookRotation(target - position, up); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
}
