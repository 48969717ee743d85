using System;
using System.IO;
using System.Linq;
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

	protected static GridManagerScript Grid {
		get { return GridManagerScript.Instance; }
	}

	protected static ShapeManagerScript Shapes {
		get { return ShapeManagerScript.Instance; }
	}

	protected static UIManagerScript UI {
		get { return UIManagerScript.Instance; }
	}

	protected static T Panel<T> (GameObject panel)
	{
		return panel.GetComponent<T> ();
	}

	protected static void Play (int mode)
	{
		Panel<StartUpPanelScript> (UI.startUpPanel).OnPlayButtonClick (mode);
		Engine.Run (1);
	}

	/// <summary>Puts the piece shapes[index] into the third tray slot, as Save Me does.</summary>
	protected static void Give (int index)
	{
		Shapes.InstantiateObjectForCheckin (index);
		Engine.Run (0.1f);
	}

	protected static int IndexOf (string pieceName)
	{
		return System.Array.FindIndex (Shapes.shapes, s => s.name.StartsWith (pieceName + "+"));
	}

	protected static bool Drag (int slot, int row, int col)
	{
		bool dragged = Scene.Drag (slot, row, col);
		Engine.Run (0.5f);
		return dragged;
	}

	/// <summary>
	/// Plays a square game to its end: a Single placed on a board where only isolated cells stay
	/// free, which no piece of this deal fits.
	/// </summary>
	protected static void EndOfMoves ()
	{
		UnityEngine.Random.InitState (2);
		Play (0);
		Give (IndexOf ("Single"));
		SetBoard (0, System.Linq.Enumerable.Range (0, 10).Select (i => i + "-" + i).Concat (new[] { "0-1" }).ToArray ());
		Drag (2, 0, 1);
	}

	/// <summary>Sets every existing cell to filled (1), then the given "row-col" cells to value.</summary>
	protected static void SetBoard (int value, params string[] cells)
	{
		for (int i = 0; i < Grid.GridHeight; i++)
			for (int j = 0; j < Grid.GridWidth; j++)
				if (Grid.clearanceGrid [i] [j] != -1)
					Grid.clearanceGrid [i] [j] = 1 - value;
		foreach (string cell in cells)
			Grid.clearanceGrid [int.Parse (cell.Split ('-') [0])] [int.Parse (cell.Split ('-') [1])] = value;
	}

	protected static string[] CellsOf (int value)
	{
		var cells = new System.Collections.Generic.List<string> ();
		for (int i = 0; i < Grid.GridHeight; i++)
			for (int j = 0; j < Grid.GridWidth; j++)
				if (Grid.clearanceGrid [i] [j] == value)
					cells.Add (i + "-" + j);
		return cells.ToArray ();
	}

	protected static string[] Sounds ()
	{
		return AudioManager.Instance.GetComponents<AudioSource> () [0].oneShots.ConvertAll (c => c.name).ToArray ();
	}

	protected static string LastSound ()
	{
		string[] sounds = Sounds ();
		return sounds.Length == 0 ? null : sounds [sounds.Length - 1];
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}
}
