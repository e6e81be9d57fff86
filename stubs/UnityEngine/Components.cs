// Stand-in for the Unity engine's built-in components and assets. Rendering, audio and animation keep
// state only; nothing is drawn or heard. Missing art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Every texture reports a size of 1 by 1 here, whereas Unity reports the image's real pixel
	/// size.
	/// </summary>
	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { }
	public class Shader : Object { }
	public class Font : Object { }
	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public int[] triangles = new int[0]; public Vector2[] uv = new Vector2[0]; public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; } }
	public class TextAsset : Object
	{
		public string text = "";
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		internal Renderer owner;
		public Material() { name = "Material"; }
		public Material(Material source) : this()
		{
			name = source.name; shader = source.shader;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
			foreach (var p in source.scales) scales[p.Key] = p.Value;
			foreach (var p in source.textures) textures[p.Key] = p.Value;
			foreach (var p in source.colors) colors[p.Key] = p.Value;
		}
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
		public Color GetColor(string n) => colors.TryGetValue(n, out Color c) ? c : Color.white;
		public void SetColor(string n, Color c) => colors[n] = c;
		public Texture GetTexture(string n) => textures.TryGetValue(n, out Texture t) ? t : null;
		public void SetTexture(string n, Texture t) => textures[n] = t;
		public Vector2 GetTextureOffset(string n) => offsets.TryGetValue(n, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureOffset(string n, Vector2 v) => offsets[n] = v;
		public Vector2 GetTextureScale(string n) => scales.TryGetValue(n, out Vector2 v) ? v : Vector2.one;
		public void SetTextureScale(string n, Vector2 v) => scales[n] = v;
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material() };
		public bool enabled = true;
		/// <summary>This renderer's own first material: the one given to it here, else a copy made on first use (sharedMaterial is the one shared).</summary>
		public Material material
		{
			get
			{
				if (m_materials.Length > 0 && m_materials[0] != null && m_materials[0].owner != this) m_materials[0] = new Material(m_materials[0]) { owner = this };
				return sharedMaterial;
			}
			set { sharedMaterial = value; if (value != null) value.owner = this; }
		}
		public Material sharedMaterial { get => m_materials.Length > 0 ? m_materials[0] : null; set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; } }
		/// <summary>
		/// These bounds are a box centred on the transform's position and sized by its world scale,
		/// not the mesh's world-space extent that Unity computes.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int particleCount;
		/// <summary>
		/// Each call adds exactly one particle here, whereas Unity's legacy emitter emits a random
		/// count between its minimum and maximum emission.
		/// </summary>
		public void Emit() => particleCount++;
	}
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers, PlayNow }
	public class AnimationClip : Object { public float length = 1; public WrapMode wrapMode; }
	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1, weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public float length => clip != null ? clip.length : 1;
	}

	/// <summary>Plays clips by name: the playing state's time advances each frame and stops at its length unless it loops.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		/// <summary>
		/// An unknown name adds an empty one-second clip under that name and returns its state,
		/// whereas Unity returns null for a state it does not have.
		/// </summary>
		public AnimationState this[string name] { get { if (!states.ContainsKey(name)) AddClip(new AnimationClip { name = name }, name); return states[name]; } }
		public void AddClip(AnimationClip c, string name) { states[name] = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode }; Hook(); }
		void Hook() { Engine.BeforeUpdate -= Tick; Engine.BeforeUpdate += Tick; }
		public AnimationClip GetClip(string name) => states.TryGetValue(name, out AnimationState s) ? s.clip : null;
		public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.enabled;
		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
		public bool Play(PlayMode mode) => Play();
		/// <summary>
		/// This always returns true, even for a name that had no clip, whereas Unity returns false
		/// and logs an error when the state is not found.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			AnimationState st = this[name];
			foreach (AnimationState s in states.Values) if (s != st && (mode == PlayMode.StopAll || s.layer == st.layer)) s.enabled = false;
			st.enabled = true; st.time = 0; st.weight = 1;
			Hook();
			return true;
		}
		/// <summary>
		/// The fade time is ignored, so the clip starts at once at full weight, whereas Unity
		/// blends the weights over the fade length.
		/// </summary>
		public void CrossFade(string name, float fade = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(name, mode);
		readonly Queue<string> queued = new Queue<string>();
		public AnimationState PlayQueued(string name, QueueMode q = QueueMode.CompleteOthers, PlayMode m = PlayMode.StopSameLayer)
		{
			if (q == QueueMode.PlayNow || !states.Values.Any(s => s.enabled)) Play(name, m); else queued.Enqueue(name);
			return this[name];
		}
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
		void Tick()
		{
			if (destroyed) { Engine.BeforeUpdate -= Tick; return; }
			if (!enabled || !gameObject.activeInHierarchy) return;
			foreach (AnimationState s in states.Values.Where(s => s.enabled))
			{
				s.time += Time.deltaTime * s.speed;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (s.time >= s.length && w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
			}
			if (queued.Count > 0 && !states.Values.Any(s => s.enabled)) Play(queued.Dequeue());
		}
	}

	public class AudioClip : Object { public float length = 1; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, dopplerLevel = 1;
		public bool loop;
		float startedAt = -1;
		public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length);
		public AudioClip lastOneShot;
		public void Play() { startedAt = Time.time; }
		/// <summary>
		/// The delay is ignored and playback starts at once, whereas Unity holds the start back by
		/// that many samples at 44.1 kHz.
		/// </summary>
		public void Play(ulong delay) => Play();
		public void Stop() => startedAt = -1;
		/// <summary>
		/// Pause is the same as Stop here and keeps no position, whereas Unity keeps the playback
		/// point so that UnPause can resume from it.
		/// </summary>
		public void Pause() => startedAt = -1;
		public void PlayOneShot(AudioClip c, float volumeScale = 1) => lastOneShot = c;
	}
	public class AudioListener : Behaviour { }

	/// <summary>A perspective (or orthographic) camera: projection math only.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		public float pixelWidth => Screen.width * rect.width;
		public float pixelHeight => Screen.height * rect.height;
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);
		public float aspect => pixelWidth / pixelHeight;
		float HalfHeight(float z) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z), w = h * aspect;
			if (!orthographic && Mathf.Abs(l.z) < 1e-6f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(0.5f + l.x / (2 * w), 0.5f + l.y / (2 * h), l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z), w = h * aspect;
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * w, (v.y - 0.5f) * 2 * h, v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(pixelRect.x + v.x * pixelWidth, pixelRect.y + v.y * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z);
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
		public Font font;
		public Vector2 pixelOffset;
		public Color color { get => material.color; set => material.color = value; }
	}
}
