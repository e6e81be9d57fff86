// Stand-in for the game's lobby server program: runs the project's uLobby as the lobby on the frame loop.
// dotnet run --project stubs/LobbyServer -- --port 6999 [--host name]
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main()
	{
		new GameObject("LobbyServer").AddComponent<LobbyServer>();
		var clock = Stopwatch.StartNew();
		while (!Application.quitting)
		{
			Engine.Step();
			double ahead = UnityEngine.Time.realtimeSinceStartup - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
	}
}
