// Stand-in for the Unity player's frame loop: lifecycle messages by reflection, coroutines, Invoke,
// Destroy at end of frame, Instantiate by cloning, level loads, and the world's static state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction { internal Engine.Routine routine; }

	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float waitUntil;
			public Routine waitFor;
			public bool stopped, done;
		}
		internal class Invocation { public string method; public float time, repeat; public bool cancelled; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		internal static string pendingLevel;
		/// <summary>Hooks the stand-ins run each frame (networking, tweens) before Update.</summary>
		public static event Action BeforeUpdate;
		/// <summary>Hooks run when the world is cleared.</summary>
		public static event Action OnReset;

		/// <summary>Clears the world: every object, time, input and level state.</summary>
		public static void Reset()
		{
			OnReset?.Invoke();
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			objects.Clear(); behaviours.Clear(); destroys.Clear();
			pendingLevel = null;
			Time.Reset(); Input.Reset(); Application.Reset(); Physics.Reset();
		}

		public static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}

		public static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
				.FirstOrDefault(x => x.FullName == name || x.Name == name);
			return types[name] = t;
		}

		internal static object Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object result = m.Invoke(b, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
				if (result is IEnumerator e) b.StartCoroutine(e);
				return result;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			catch (ArgumentException e) { Debug.LogError(name + ": " + e.Message); return null; }
		}

		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (v is IConvertible && (t.IsPrimitive || t.IsEnum)) return t.IsEnum ? Enum.ToObject(t, v) : System.Convert.ChangeType(v, t);
			return v;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed && Method(b.GetType(), name) != null) { any = true; Call(b, name, arg); }
			return any;
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			behaviours.Add(b);
			if (b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (nowActive) Wake(b);
				else
				{
					if (b.enabled && b.awoken) Call(b, "OnDisable");
					foreach (Routine r in b.routines) r.stopped = true;
				}
			}
			foreach (Transform c in go.transform.children.ToList())
				if (c.gameObject.activeSelf) ActivationChanged(c.gameObject, nowActive);
		}

		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e)
		{
			var r = new Routine { owner = b };
			r.stack.Push(e);
			b.routines.Add(r);
			Advance(r);
			return new Coroutine { routine = r };
		}

		static void Advance(Routine r)
		{
			while (!r.stopped && r.stack.Count > 0)
			{
				if (r.waitFor != null && !r.waitFor.done && !r.waitFor.stopped) return;
				r.waitFor = null;
				if (r.waitUntil > Time.time) return;
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); r.stopped = true; break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
				else if (y is Coroutine c) { r.waitFor = c.routine; continue; }
				// Any other yielded value, null included, resumes on the next frame after Update,
				// whereas Unity's WaitForEndOfFrame and WaitForFixedUpdate resume at those points
				// of the frame.
				return;
			}
			r.done = r.stack.Count == 0;
			r.owner.routines.Remove(r);
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.gameObject != null && b.gameObject.activeInHierarchy;
		static bool Runs(MonoBehaviour b) => Live(b) && b.enabled;

		static void Each(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b) && b.started && Method(b.GetType(), name) != null) Call(b, name);
		}

		/// <summary>Runs one frame: Start, FixedUpdate and physics, Update, coroutines, Invoke, LateUpdate, OnGUI, then destroys and level loads.</summary>
		public static void Step()
		{
			Time.Advance();
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
			// FixedUpdate and the physics step run exactly once per frame here, whereas Unity runs
			// them zero or more times per frame on a fixed timestep.
			Each("FixedUpdate");
			Physics.Step();
			BeforeUpdate?.Invoke();
			Each("Update");
			foreach (MonoBehaviour b in behaviours.ToList())
			{
				if (!Live(b)) continue;
				foreach (Routine r in b.routines.ToList()) Advance(r);
				foreach (Invocation i in b.invokes.ToList())
				{
					if (i.cancelled) { b.invokes.Remove(i); continue; }
					if (i.time > Time.time) continue;
					if (i.repeat < 0) b.invokes.Remove(i); else i.time += Mathf.Max(i.repeat, 1e-4f);
					Call(b, i.method);
				}
			}
			Each("LateUpdate");
			// OnGUI is called once per frame here, whereas Unity calls it once for each GUI event,
			// such as layout, repaint and input, so often several times a frame.
			Each("OnGUI");
			Input.EndFrame();
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
			if (pendingLevel != null) LoadLevelNow();
		}

		internal static void ScheduleDestroy(Object o, float at) => destroys.Add((o, at));

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform c in go.transform.children.ToList()) DestroyNow(c.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToList()) Remove(c, active);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c && !(c is Transform)) { Remove(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		static void Remove(Component c, bool active)
		{
			if (c is MonoBehaviour b)
			{
				if (active && b.enabled && b.awoken) Call(b, "OnDisable");
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		static void LoadLevelNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			Application.SetLevel(level);
			foreach (GameObject g in objects.ToList()) Send(g, "OnLevelWasLoaded", Application.loadedLevel);
		}

		public static void Quit()
		{
			foreach (GameObject g in objects.ToList()) Send(g, "OnApplicationQuit", null);
		}

		// Instantiate: clones the hierarchy, copies component fields and points references inside it at the copies.
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original is Material m ? new Material(m) : original;
			var map = new Dictionary<object, object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			foreach (var pair in map.Where(p => p.Value is MonoBehaviour).ToList())
			{
				var b = (MonoBehaviour)pair.Value;
				behaviours.Add(b);
				if (b.gameObject.activeInHierarchy) Wake(b);
			}
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.SetActive(src.activeSelf || parent == null && Resources.LoadAll("").Contains(src));
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (parent == null) { go.transform.position = src.transform.position; go.transform.rotation = src.transform.rotation; }
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.Attach(go);
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Every instance field is copied, private and non-serialized ones included, whereas
			// Unity's Instantiate copies only serialized fields and leaves the others at their
			// initial values.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) copy.Add(Remap(x, map));
				return copy;
			}
			// Tables and [Serializable] classes (the Inspector's nested data) are copied too, not shared.
			if (v is IDictionary table)
			{
				var copy = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry x in table) copy[Remap(x.Key, map)] = Remap(x.Value, map);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsClass && !(v is Object) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				object copy = map[v] = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (; t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Remap(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}
}
