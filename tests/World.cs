using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: each starts from a cleared world.</summary>
public abstract class World : IDisposable
{
	protected World() { Engine.Reset(); }
	public void Dispose() { Engine.Reset(); }

	protected static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }
}
