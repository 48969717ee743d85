/*
 * Checks the hint: once a tray piece fits and about ten idle seconds pass, the first fitting slot
 * blinks, and re-animating the tray restarts the wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HintTests : GameTest
{
	static bool[] Blinking ()
	{
		return Shapes.currentShapes.Select (s => s.GetComponent<InputShapScript> ().isBlinking).ToArray ();
	}

	[Fact]
	public void AfterTenSecondsTheFirstPieceThatFitsBlinksAndEveryDealRestartsTheWait ()
	{
		UnityEngine.Random.InitState (2);
		Play (0);
		SetBoard (0, Enumerable.Range (0, 10).Select (i => i + "-" + i).ToArray ());
		Give (IndexOf ("Single"));

		Engine.Run (8);
		Assert.Equal (new[] { false, false, false }, Blinking ());
		Engine.Run (1.5f);
		Assert.Equal (new[] { false, false, true }, Blinking ());

		// SetBoard(1) with no cells frees every cell, so slot 0 now fits and becomes the first
		// fitting piece.
		SetBoard (1);
		Shapes.ReAnimateShapes ();
		Engine.Run (9);
		Assert.Equal (new[] { false, false, false }, Blinking ());
		Engine.Run (1.5f);
		Assert.Equal (new[] { true, false, false }, Blinking ());
	}
}
