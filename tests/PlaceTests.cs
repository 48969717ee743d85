/*
 * Checks placement by drag: over free cells the piece fills them, frees its slot and plays the
 * place sound; off the board or over a filled cell it returns to its slot and changes nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlaceTests : GameTest
{
	[Fact]
	public void DraggingAPieceOverFreeCellsFillsThemAndFreesItsSlot ()
	{
		Play (0);
		Give (IndexOf ("Two"));

		Assert.True (Drag (2, 3, 3));

		Assert.Equal (new[] { "3-3", "3-4" }, CellsOf (1));
		Assert.Null (Shapes.currentShapes [2]);
		Assert.NotNull (Grid.fittingGrid [3, 4]);
		Assert.Equal (ConstanceAndTags.AUDIO_OBJECT_PLACE, LastSound ());
	}

	[Fact]
	public void APieceOffTheBoardOrOverAFilledCellGoesBackAndChangesNothing ()
	{
		Play (0);
		Give (IndexOf ("Three"));
		GameObject piece = Shapes.currentShapes [2];

		// Anchored at 0-8, the three-cell row would reach column 10, off the board; at 5-4 it
		// would cover the filled cell 5-6.
		Drag (2, 0, 8);
		Assert.Empty (CellsOf (1));
		Assert.Same (piece, Shapes.currentShapes [2]);
		Assert.Equal (Shapes.shapePositions [2].position, piece.transform.position);

		Grid.clearanceGrid [5] [6] = 1;
		Drag (2, 5, 4);
		Assert.Equal (new[] { "5-6" }, CellsOf (1));
		Assert.Same (piece, Shapes.currentShapes [2]);
		Assert.Equal (Shapes.shapePositions [2].position, piece.transform.position);
	}
}
