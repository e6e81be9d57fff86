// Stand-in for the Unity engine's immediate-mode GUI and on-screen keyboard. Nothing is drawn: a host or
// test may press a button by its text (GUI.Press), and what was last drawn is kept for reading.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static bool enabled = true;
		/// <summary>Texts of the buttons to report as clicked on their next draw.</summary>
		public static readonly HashSet<string> pressed = new HashSet<string>();
		/// <summary>Everything drawn since the last clear, as its text.</summary>
		public static readonly List<string> drawn = new List<string>();
		public static void Press(string text) => pressed.Add(text);
		static bool Clicked(string text) { drawn.Add(text); return enabled && pressed.Remove(text); }

		public static void Label(Rect r, string text) => drawn.Add(text);
		public static void DrawTexture(Rect r, Texture t) { }
		public static bool Button(Rect r, string text) => Clicked(text);
		public static string TextField(Rect r, string text) { drawn.Add(text); return text; }
	}

	public class GUILayoutOption { }
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] o) => GUI.Label(default, text);
		public static bool Button(string text, params GUILayoutOption[] o) => GUI.Button(default, text);
		public static string TextField(string text, params GUILayoutOption[] o) => GUI.TextField(default, text);
	}

	/// <summary>The on-screen keyboard: text a host or a test types, done when it says so.</summary>
	public class iPhoneKeyboard
	{
		public string text = "";
		public bool done, wasCanceled;
		public static iPhoneKeyboard Open(string text) => last = new iPhoneKeyboard { text = text };
		public static iPhoneKeyboard last;
	}

}
