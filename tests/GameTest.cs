using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Loads the example's scene on fresh PlayerPrefs and keeps what the game prints.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (1);
		Load ();
	}

	/// <summary>Loads the scene again and runs its first second, keeping PlayerPrefs.</summary>
	protected static void Load ()
	{
		Scene.Load ();
		Engine.Run (1);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}
}
