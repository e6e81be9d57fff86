// The start: does the Unity player's part and no more. Each argument names the components of one
// GameObject ("A,B" puts A and B on one object); arguments that begin with "-" are left for the game.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		float seconds = float.PositiveInfinity;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seconds" && i + 1 < args.Length) { seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture); continue; }
			if (args[i] == "--") break;
			if (args[i].StartsWith("-")) continue;
			string[] names = args[i].Split(',');
			var go = new GameObject(names[0]);
			foreach (string name in names)
			{
				Type t = Engine.FindType(name);
				if (t == null) { Console.Error.WriteLine("No component named " + name); return 1; }
				go.AddComponent(t);
			}
		}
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
}
