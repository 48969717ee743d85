/*
 * Checks dealing and running out of moves. The square board deals three new pieces only after all
 * three are placed, the hex board refills a freed slot at once, and a board with no fit opens the
 * end panel. The theory checks the fit tests against real drags.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MovesTests : GameTest
{
	[Fact]
	public void TheSquareBoardDealsThreeNewPiecesOnceAllThreeArePlaced ()
	{
		Play (0);
		GameObject[] dealt = Shapes.currentShapes.ToArray ();

		Drag (0, 0, 0);
		Drag (1, 0, 5);
		// After two placements slot 0 is empty and slot 2 still holds its first piece, so no new
		// deal has happened yet.
		Assert.Null (Shapes.currentShapes [0]);
		Assert.Same (dealt [2], Shapes.currentShapes [2]);
		Drag (2, 5, 0);

		Assert.All (Shapes.currentShapes, s => Assert.DoesNotContain (s, dealt));
		Assert.All (Shapes.currentShapes, Assert.NotNull);
	}

	[Fact]
	public void TheHexBoardRefillsTheFreedSlot ()
	{
		Play (1);
		GameObject[] dealt = Shapes.currentShapes.ToArray ();

		Drag (0, 4, 4);

		Assert.Equal (new[] { dealt [1], dealt [2] }, Shapes.currentShapes.Take (2));
		Assert.DoesNotContain (Shapes.currentShapes [2], dealt);
		Assert.NotNull (Shapes.currentShapes [2]);
	}

	[Fact]
	public void WhenNoPieceFitsTheNoMoreMovesPanelOpens ()
	{
		DateTimeMaster.Instance.ResetCounterStartTime ();

		EndOfMoves ();

		Assert.True (UI.noMoreMovesPanel.activeSelf);
		Assert.False (UI.watchVideoAlertPanel.activeSelf);
		Assert.Contains (ConstanceAndTags.AUDIO_NO_MORE_MOVES, Sounds ());
	}

	[Fact]
	public void OnTheHexBoardTooNoFitOpensTheEndOfMovesPanel ()
	{
		UnityEngine.Random.InitState (2);
		Play (1);
		DateTimeMaster.Instance.ResetCounterStartTime ();
		// Seed 2 deals no hex single, so the one free cell 4-4 fits nothing and HasMove is already
		// false before the frame that opens the panel.
		Assert.DoesNotContain (Shapes.currentShapes, s => s.name.StartsWith ("HexSingle"));
		SetBoard (0, "4-4");

		Assert.False (Shapes.HasMove ());
		Engine.Run (1);
		Assert.True (UI.noMoreMovesPanel.activeSelf);
	}

	[Fact]
	public void AHexPieceCheckedOnBothLineSetsOrReachingPastTheLastLineIsScannedToTheEnd ()
	{
		UnityEngine.Random.InitState (2);
		Play (1);
		// Only cell 8-5 is free: a single flagged BOTH must be found there, while a two-cell piece
		// flagged FORWORD must not fit anywhere.
		SetBoard (0, "8-5");

		Give (IndexOf ("HexSingle"));
		Shapes.currentShapes [2].GetComponent<HexaInputShapeScript> ().checInto = CheckIn.BOTH;
		Assert.True (Shapes.HasMove ());

		Give (IndexOf ("HexTwo"));
		Shapes.currentShapes [2].GetComponent<HexaInputShapeScript> ().checInto = CheckIn.FORWORD;
		Assert.False (Shapes.HasMove ());
	}

	/// <summary>
	/// For every piece and every anchor cell: the cells a drag fills on an empty board are, on a
	/// board where only they are free, a fit; with one of them taken, no fit.
	/// </summary>
	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	public void APieceFitsExactlyWhereADragCanPlaceIt (int mode)
	{
		Play (mode);
		// IsFitHexaToGrid is non-public, so it is reached by reflection and called with slot 2.
		MethodInfo hexFit = typeof(ShapeManagerScript).GetMethod ("IsFitHexaToGrid", BindingFlags.Instance | BindingFlags.NonPublic);
		int first = mode == 0 ? 0 : Shapes.HexShapeStartIndex, end = mode == 0 ? Shapes.HexShapeStartIndex : Shapes.shapes.Length;
		for (int piece = first; piece < end; piece++) {
			foreach (string anchor in CellsOf (0)) {
				SetBoard (1);
				Give (piece);
				string[] at = anchor.Split ('-');
				Drag (2, int.Parse (at [0]), int.Parse (at [1]));
				string[] placed = CellsOf (1);
				// A drag that did not place the piece leaves no filled cell, so that anchor is
				// skipped.
				if (placed.Length == 0)
					continue;
				SetBoard (0, placed);
				Give (piece);
				System.Func<bool> fits = () => mode == 0 ? Shapes.IsFitToGrid (2) : (bool)hexFit.Invoke (Shapes, new object[] { 2 });
				Assert.True (fits (), Shapes.shapes [piece].name + " at " + anchor + ": " + string.Join (",", placed));
				if (placed.Length > 1) {
					// Takes back the first placed cell; for a two-cell piece that filled 3-3 and
					// 3-4, only 3-4 stays free, so the fit check must fail.
					SetBoard (0, placed.Skip (1).ToArray ());
					Assert.False (fits (), Shapes.shapes [piece].name + " at " + anchor + " less one: " + string.Join (",", placed));
				}
				Grid.ResetGrid (false);
				Engine.Run (0.5f);
			}
		}
	}
}
