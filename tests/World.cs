using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: each starts from a cleared world; peers it spawns are ended with it.</summary>
public abstract class World : IDisposable
{
	readonly List<Process> peers = new List<Process>();
	protected readonly List<string> peerOutput = new List<string>();

	protected World() { Engine.Reset(); }

	public void Dispose()
	{
		foreach (Process p in peers) { try { if (!p.HasExited) p.Kill(true); } catch (InvalidOperationException) { } }
		Engine.Reset();
	}

	protected static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

	/// <summary>Steps the loop in real time until the condition holds; false after the timeout.</summary>
	protected static bool Until(Func<bool> condition, float seconds = 10)
	{
		var clock = Stopwatch.StartNew();
		while (!condition())
		{
			if (clock.Elapsed.TotalSeconds > seconds) return false;
			Engine.Step();
			Thread.Sleep(5);
		}
		return true;
	}

	protected static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>Starts a program built beside the tests (Player.dll, ...) as another process.</summary>
	protected Process Spawn(string dll, params string[] args)
	{
		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
		foreach (string a in args) info.ArgumentList.Add(a);
		Process p = Process.Start(info);
		DataReceivedEventHandler log = (s, e) => { if (e.Data != null) lock (peerOutput) peerOutput.Add(e.Data); };
		p.OutputDataReceived += log;
		p.ErrorDataReceived += log;
		p.BeginOutputReadLine();
		p.BeginErrorReadLine();
		peers.Add(p);
		return p;
	}

	/// <summary>True once a spawned peer has printed a line containing the text.</summary>
	protected bool PeerSaid(string text)
	{
		lock (peerOutput) return peerOutput.Exists(l => l.Contains(text));
	}
}
