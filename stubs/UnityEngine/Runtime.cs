// Stand-in for the Unity engine's static services: Time, Input, Debug, Application, Screen, PlayerPrefs, Resources, Random.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameStep = 0.02f;
		public static float time { get; private set; }
		/// <summary>
		/// Each frame lasts a fixed 0.02 seconds scaled by timeScale in this stub, while Unity
		/// measures how long each real frame took.
		/// </summary>
		public static float deltaTime => FrameStep * timeScale;
		public static float fixedDeltaTime = FrameStep;
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance() { time += deltaTime; realtimeSinceStartup += FrameStep; frameCount++; }
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
	}

	public enum TouchPhase { Began, Ended }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, K = 107, LeftShift = 304 }

	/// <summary>Input state a host or a test sets; keys and buttons pressed this frame count as down until the frame ends.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static string inputString = "";

		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void SetKey(string key, bool pressed)
		{
			key = key.ToLowerInvariant();
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed) held.Remove(key);
		}
		public static void SetKey(KeyCode key, bool pressed) => SetKey(key.ToString(), pressed);
		public static void SetMouseButton(int b, bool pressed)
		{
			if (pressed && !buttons[b]) buttonsDown[b] = true;
			if (!pressed && buttons[b]) buttonsUp[b] = true;
			buttons[b] = pressed;
		}
		internal static void EndFrame()
		{
			down.Clear(); inputString = "";
			Array.Clear(buttonsDown, 0, 3); Array.Clear(buttonsUp, 0, 3);
		}
		internal static void Reset()
		{
			axes.Clear(); held.Clear(); EndFrame(); Array.Clear(buttons, 0, 3);
			mousePosition = Vector3.zero; touches = new Touch[0];
		}

		/// <summary>
		/// An axis that was never set gives 0 here, but Unity throws an ArgumentException for an
		/// axis that is not set up in the Input Manager.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static bool GetButtonDown(string name) => down.Contains(name.ToLowerInvariant());
		/// <summary>
		/// Any key name is accepted without regard to case, and an unknown name gives false, while
		/// Unity throws an ArgumentException for a key name it does not know.
		/// </summary>
		public static bool GetKey(string key) => held.Contains(key.ToLowerInvariant());
		public static bool GetKey(KeyCode key) => GetKey(key.ToString());
		public static bool GetKeyDown(string key) => down.Contains(key.ToLowerInvariant());
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
		public static bool GetMouseButtonDown(int b) => buttonsDown[b];
		public static bool GetMouseButtonUp(int b) => buttonsUp[b];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
		/// <summary>
		/// The line is only recorded and duration is ignored; Unity draws it in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) => lines.Add((start, end, color));
		/// <summary>Lines drawn since the world was cleared (nothing renders them).</summary>
		public static readonly List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3, Vector3, Color)>();
	}


	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		public static bool quitting { get; private set; }
		public static int targetFrameRate = -1;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string lastOpenedURL;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		/// <summary>The build's level names by index; a level loaded by a new name is added.</summary>
		public static readonly List<string> levels = new List<string>();

		public static void Quit() { if (!quitting) { quitting = true; Engine.Quit(); } }
		/// <summary>
		/// The URL is only stored in lastOpenedURL and nothing is opened, unlike Unity, which hands
		/// it to the system browser.
		/// </summary>
		public static void OpenURL(string url) => lastOpenedURL = url;
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
		internal static void SetLevel(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevel = levels.IndexOf(name);
			loadedLevelName = name;
		}
		internal static void Reset() { quitting = false; loadedLevel = 0; loadedLevelName = ""; lastOpenedURL = null; targetFrameRate = -1; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	/// <summary>Key/value settings kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string dataFile;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, string> Data
		{
			get
			{
				// Read again when persistentDataPath has been pointed elsewhere.
				if (data != null && dataFile == FilePath) return data;
				data = new Dictionary<string, string>();
				dataFile = FilePath;
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf('\t');
						if (i > 0) data[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
				return data;
			}
		}
		/// <summary>
		/// Each change is written to the file at once, while Unity keeps changes in memory until
		/// Save or a normal quit.
		/// </summary>
		static void Set(string key, string value) { Data[key] = value; Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Data.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int def = 0) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int r) ? r : def;
		public static string GetString(string key, string def = "") => Data.TryGetValue(key, out string v) ? v : def;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
	}

	/// <summary>Assets by path; a host or a test registers them (no asset files are built here).</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) => assets[path] = asset;
		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : LoadFile(path);
		/// <summary>A text file shipped beside the program under Resources/ (any extension), as a TextAsset.</summary>
		static Object LoadFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : assets[path] = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
		public static Object[] LoadAll(string path) => assets.Where(p => p.Key.StartsWith(path)).Select(p => p.Value).ToArray();
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) => level = index;
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed repeats the same sequence on every run, while Unity seeds its generator
		/// differently at startup.
		/// </summary>
		static System.Random rng = new System.Random(1);
		public static float value => (float)rng.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3);
		public static Vector3 onUnitSphere => new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)).normalized;
	}
}
