/*
 * Checks the Space-key dump of the hexagon's diagonals, and that SpriteOutline sets the outline in
 * the renderer's property block only while enabled.
 */
using UnityEngine;
using Xunit;

public class DebugTests : GameTest
{
	[Fact]
	public void TheSpaceKeyPrintsTheHexDiagonalsWithEachCellsState ()
	{
		Play (1);
		Grid.clearanceGrid [0] [5] = 1;

		Engine.PressKey (KeyCode.Space);
		Engine.RunFrame ();

		string log = output.ToString ();
		// A line holding only 18 is expected, and cell 0-5, set to 1 above, is listed at index 0,0
		// and 13,0 with that value.
		Assert.Contains ("\n18\n", log);
		Assert.Contains ("Index0,0 Grid:0-5:1", log);
		Assert.Contains ("Index13,0 Grid:0-5:1", log);
		Assert.Contains ("Index17,4 Grid:8-5:0", log);
	}

	[Fact]
	public void SpriteOutlineSetsTheOutlineWhileEnabled ()
	{
		GameObject sprite = new GameObject ("Outlined");
		sprite.AddComponent<SpriteRenderer> ();
		SpriteOutline outline = sprite.AddComponent<SpriteOutline> ();
		outline.color = new Color (1, 0, 0);
		Engine.RunFrame ();

		MaterialPropertyBlock block = new MaterialPropertyBlock ();
		sprite.GetComponent<SpriteRenderer> ().GetPropertyBlock (block);
		Assert.Equal (1f, block.GetFloat ("_Outline"));
		Assert.Equal (new Color (1, 0, 0), block.GetColor ("_OutlineColor"));

		outline.enabled = false;
		sprite.GetComponent<SpriteRenderer> ().GetPropertyBlock (block);
		Assert.Equal (0f, block.GetFloat ("_Outline"));
	}
}
