// Stand-in for the Unity engine's immediate-mode GUI and on-screen keyboard. Nothing is drawn: a host or
// test may press a button by its text (GUI.Press), and what was last drawn is kept for reading.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent { public string text; public Texture image; public GUIContent(string text) { this.text = text; } public GUIContent(Texture image) { this.image = image; } }
	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; font = other.font; alignment = other.alignment; }
	}
	public class GUIStyleState { public Color textColor = Color.white; public Texture2D background; }
	public class GUISkin : Object { public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle(); }

	public static class GUI
	{
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static GUISkin skin = new GUISkin();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>Texts of the buttons to report as clicked on their next draw.</summary>
		public static readonly HashSet<string> pressed = new HashSet<string>();
		/// <summary>Everything drawn since the last clear, as its text.</summary>
		public static readonly List<string> drawn = new List<string>();
		public static void Press(string text) => pressed.Add(text);
		static bool Clicked(string text) { drawn.Add(text); return enabled && pressed.Remove(text); }

		public static void Label(Rect r, string text) => drawn.Add(text);
		public static void Label(Rect r, string text, GUIStyle s) => drawn.Add(text);
		public static void Label(Rect r, Texture t) { }
		public static void Label(Rect r, GUIContent c, GUIStyle s = null) => drawn.Add(c.text);
		public static void Box(Rect r, string text) => drawn.Add(text);
		public static void Box(Rect r, string text, GUIStyle s) => drawn.Add(text);
		public static void DrawTexture(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alphaBlend = true) { }
		public static bool Button(Rect r, string text) => Clicked(text);
		public static bool Button(Rect r, string text, GUIStyle s) => Clicked(text);
		public static bool Button(Rect r, Texture t) => Clicked(t?.name);
		public static string TextField(Rect r, string text) { drawn.Add(text); return text; }
		public static string TextField(Rect r, string text, GUIStyle s) { drawn.Add(text); return text; }
		public static bool Toggle(Rect r, bool value, string text) => Clicked(text) ? !value : value;
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view) => scroll;
		public static void EndScrollView() { }
	}
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUILayoutOption { }
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] o) => GUI.Label(default, text);
		public static bool Button(string text, params GUILayoutOption[] o) => GUI.Button(default, text);
		public static string TextField(string text, params GUILayoutOption[] o) => GUI.TextField(default, text);
		public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] o) => scroll;
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
	}

	public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	/// <summary>The on-screen keyboard: text a host or a test types, done when it says so.</summary>
	public class iPhoneKeyboard
	{
		public string text = "";
		public bool active = true, done, wasCanceled;
		public static bool hideInput;
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type = iPhoneKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
			=> last = new iPhoneKeyboard { text = text };
		public static iPhoneKeyboard last;
	}
	public class TouchScreenKeyboard
	{
		public string text = "";
		public bool active = true, done, wasCanceled;
		public static bool hideInput;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
			=> last = new TouchScreenKeyboard { text = text };
		public static TouchScreenKeyboard last;
	}

}
