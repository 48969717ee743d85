/*
 * Main loads the scene, runs one second and prints, then handles one command per input line until
 * end of input or "quit". Execute parses the words and sends each command to Click, Scene.Drag,
 * Engine.PressKey or Engine.Run. An exception from any command is printed and the loop goes on.
 * PrintScreen reads the managers' current state: active panels, score texts, the board and the
 * tray.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the game from typed commands, one a line; after each, one second of game time runs and
/// the screen is printed.
/// </summary>
public static class Program
{
	const string Usage = "commands: click OBJECT METHOD [INT] | drag SLOT ROW-COL | key space | wait SECONDS | quit";

	public static void Main ()
	{
		Scene.Load ();
		Engine.Run (1);
		PrintScreen ();
		string line;
		// A line that fails or is not understood still advances one second of game time below.
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				// RemoveEmptyEntries drops empty words from repeated spaces, so an empty line
				// gives zero words and prints the usage.
				if (!Execute (line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
					Console.WriteLine (Usage);
			} catch (Exception e) {
				// Exceptions thrown inside invoked game methods arrive here unwrapped, because
				// Click and Engine.Call invoke with DoNotWrapExceptions.
				Console.WriteLine (e);
			}
			Engine.Run (1);
			PrintScreen ();
		}
	}

	static bool Execute (string[] words)
	{
		int slot, row, col;
		float seconds;
		if (words.Length >= 3 && words [0] == "click")
			return Click (words [1], words [2], words.Skip (3).Select (int.Parse).Cast<object> ().ToArray ());
		// The slot must be 0 to 2, one of the three tray positions; row and column only need to be
		// non-negative here, because Scene.Drag checks the upper bounds.
		if (words.Length == 3 && words [0] == "drag" && int.TryParse (words [1], out slot) && slot >= 0 && slot < 3) {
			string[] cell = words [2].Split ('-');
			if (cell.Length == 2 && int.TryParse (cell [0], out row) && int.TryParse (cell [1], out col) && row >= 0 && col >= 0) {
				if (!Scene.Drag (slot, row, col))
					Console.WriteLine ("nothing to drag there");
				// Returns true even when nothing was dragged, so the usage line is not printed as
				// well.
				return true;
			}
		}
		if (words.Length == 2 && words [0] == "key" && words [1] == "space") {
			Engine.PressKey (KeyCode.Space);
			return true;
		}
		if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], out seconds)) {
			// Engine.Run rounds to whole frames, so "wait 0.5" runs 30 frames; Main then adds its
			// usual second.
			Engine.Run (seconds);
			return true;
		}
		return false;
	}

	/// <summary>Calls a public method of a script on a visible object, as a button's On Click entry does.</summary>
	static bool Click (string objectName, string methodName, object[] args)
	{
		GameObject target = GameObject.Find (objectName);
		MethodInfo method = null;
		// The predicate assigns method as it goes, so after a match method belongs to the first
		// script that has a public method with that name and argument count, including inherited
		// methods.
		MonoBehaviour script = target == null ? null : target.GetComponents<MonoBehaviour> ().FirstOrDefault (s =>
			(method = s.GetType ().GetMethods ().FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == args.Length)) != null);
		if (script == null) {
			Console.WriteLine ("no visible " + objectName + " with a method " + methodName);
			// Returns true so that an unknown target prints only this message and not the usage.
			return true;
		}
		method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
		return true;
	}

	static void PrintScreen ()
	{
		UIManagerScript ui = UIManagerScript.Instance;
		GameObject[] panels = { ui.startUpPanel, GameObject.Find ("GamePlayPanel"), ui.gameOverPanel, ui.noMoreMovesPanel, ui.pausePanel,
			ui.themeChangerPanel, ui.watchVideoAlertPanel, ui.settingPanel, ui.fbLeaderboard
		};
		ScoreManagerScript score = ScoreManagerScript.Instance;
		Console.WriteLine ("---------------------------------------------");
		// Null entries and inactive panels are dropped; the rest are listed by object name.
		Console.WriteLine ("panels: " + string.Join (", ", panels.Where (p => p != null && p.activeSelf).Select (p => p.name)));
		Console.WriteLine ("score: " + score.scoreText.text + "  best: " + score.highScoreText.text + "  theme: " + SceneManagerScript.Instance.themeIndexText.text);
		GridManagerScript grid = GridManagerScript.Instance;
		// Rows print from GridHeight - 1 down to 0, so row 0 comes last, at the bottom; nothing
		// prints while clearanceGrid is null.
		for (int i = grid.GridHeight - 1; grid.clearanceGrid != null && i >= 0; i--) {
			int[] cells = grid.clearanceGrid [i].ToArray ();
			// -1 marks positions that are off the board. For row 3 with cells [-1, -1, 0, 1, 0],
			// first is 2, the label is "3-2" and the row prints ". # .".
			int first = Array.FindIndex (cells, c => c != -1);
			string row = string.Join (" ", cells.Skip (first).Select (c => c == 1 ? "#" : "."));
			// The label is right-aligned in five characters. Hex rows are indented by 9 -
			// cells.Length + first spaces, which for a 9-long row starting at index 2 is 2 spaces.
			Console.WriteLine (string.Format ("{0,5}  ", i + "-" + first) + new string (' ', grid.IsHexGrid ? 9 - cells.Length + first : 0) + row);
		}
		// The index printed before each tray piece is the SLOT that the drag command takes.
		Console.WriteLine ("tray: " + string.Join ("  ", ShapeManagerScript.Instance.currentShapes.Select ((s, i) => i + ": " + (s == null ? "(empty)" : s.name))));
	}
}
