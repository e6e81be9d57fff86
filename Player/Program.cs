// The start: does the Unity player's part and no more. Each argument names the components of one
// GameObject ("A,B" puts A and B on one object); arguments that begin with "-" are left for the game.
// What scenes and prefabs would hold: "--prefab Name=A,B" registers an inactive template with those
// components for Resources.Load(Name) ("Name=A,B/Child=C" gives it a child with C; its copies are active); "--set
// Type.field=value" sets a field, or a settable property such as tag, as the Inspector would (on every such component made here or in
// their children, or a static field; an object- or component-typed field naming a child takes that child,
// else a component-typed one that component of the prefab of that name, else of the same object) before the objects wake.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		float seconds = float.PositiveInfinity;
		var made = new List<GameObject>();
		var sets = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seconds" && i + 1 < args.Length) { seconds = float.Parse(args[++i], CultureInfo.InvariantCulture); continue; }
			if (args[i] == "--set" && i + 1 < args.Length) { sets.Add(args[++i]); continue; }
			bool prefab = args[i] == "--prefab" && i + 1 < args.Length;
			if (prefab) i++;
			if (args[i] == "--") break;
			if (args[i].StartsWith("-")) continue;
			GameObject go = null;
			foreach (string part in args[i].Split('/'))
			{
				bool named = prefab || go != null;
				string[] names = (named ? part.Substring(part.IndexOf('=') + 1) : part).Split(',');
				var o = new GameObject(named ? part.Substring(0, part.IndexOf('=')) : names[0]);
				if (go == null) { go = o; go.SetActive(false); } else o.transform.parent = go.transform;
				foreach (string name in names)
				{
					Type t = Engine.FindType(name);
					if (t == null) { Console.Error.WriteLine("No component named " + name); return 1; }
					o.AddComponent(t);
				}
			}
			if (prefab) Resources.Register(go.name, go); else made.Add(go);
		}
		foreach (string set in sets)
		{
			int dot = set.IndexOf('.'), eq = set.IndexOf('=');
			Type t = Engine.FindType(set.Substring(0, dot));
			string name = set.Substring(dot + 1, eq - dot - 1);
			var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo f = t?.GetField(name, flags);
			PropertyInfo property = f == null ? t?.GetProperty(name, flags) : null;
			if (f == null && property == null) { Console.Error.WriteLine("No field " + set); return 1; }
			Type type = f?.FieldType ?? property.PropertyType;
			Action<object, object> assign = f != null ? f.SetValue : property.SetValue;
			string text = set.Substring(eq + 1);
			if (f?.IsStatic == true) f.SetValue(null, Parse(text, type));
			foreach (GameObject go in made.Concat(Resources.LoadAll("").OfType<GameObject>()))
				foreach (Component c in go.GetComponentsInChildren(t, true))
					assign(c, typeof(Component).IsAssignableFrom(type) && !c.transform.Find(text) ? (Resources.Load(text) is GameObject p ? p.GetComponent(type) : c.GetComponent(Engine.FindType(text))) : Parse(text, type, c.transform));
		}
		foreach (GameObject go in made) go.SetActive(true);
		var clock = Stopwatch.StartNew();
		while (!Application.quitting && clock.Elapsed.TotalSeconds < seconds)
		{
			Engine.Step();
			double ahead = UnityEngine.Time.realtimeSinceStartup - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
		Application.Quit();
		return 0;
	}

	static object Parse(string s, Type t, Transform within = null)
	{
		if (t.IsArray) { string[] parts = s.Split(',', StringSplitOptions.RemoveEmptyEntries); var a = Array.CreateInstance(t.GetElementType(), parts.Length); for (int i = 0; i < parts.Length; i++) a.SetValue(Parse(parts[i], t.GetElementType(), within), i); return a; }
		if (typeof(System.Collections.IList).IsAssignableFrom(t)) { var l = (System.Collections.IList)Activator.CreateInstance(t); foreach (string part in s.Split(',', StringSplitOptions.RemoveEmptyEntries)) l.Add(Parse(part, t.GetGenericArguments()[0], within)); return l; }
		if (t == typeof(string)) return s;
		if (t.IsEnum) return Enum.Parse(t, s);
		if (t == typeof(uLink.NetworkViewID)) return new uLink.NetworkViewID(int.Parse(s));
		if (typeof(UnityEngine.Object).IsAssignableFrom(t)) { Transform child = within?.Find(s); return child == null ? Resources.Load(s) : t == typeof(GameObject) ? child.gameObject : child.GetComponent(t); }
		if (typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		return Activator.CreateInstance(t, s);
	}
}
