/*
 * Checks start-up and the two boards. Load applies the stored preferences and starts the services,
 * Play(0) builds the 10 by 10 square board, and Play(1) builds the 61-cell hex board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartShowsTheStartUpPanelPlaysMusicAndStartsTheServices ()
	{
		// These are stored before Load, so the start panel must pick up the high score and the
		// sound-off choice.
		PlayerPrefs.SetInt ("highScore", 77);
		PlayerPrefs.SetInt ("isSound", 0);
		Load ();

		StartUpPanelScript start = Panel<StartUpPanelScript> (UI.startUpPanel);
		Assert.True (UI.startUpPanel.activeSelf);
		// Dark mode is the default, shown as 0.1 grey and the dark button.
		Assert.Equal (new Color (0.1f, 0.1f, 0.1f, 1f), start.startpanel.color);
		Assert.Equal ("darkButton", start.lightButton.sprite.name);
		Assert.Equal ("soundOff", start.soundButton.sprite.name);
		Assert.Equal ("77", ScoreManagerScript.Instance.highScoreText.text);
		AudioSource music = AudioManager.Instance.GetComponents<AudioSource> () [1];
		Assert.True (music.isPlaying && music.loop);
		Assert.Equal ("inGameLoop", music.clip.name);
		string log = output.ToString ();
		Assert.Contains ("Analytics screen: Game Start", log);
		Assert.Contains ("Successfully reported Score77", log);
		Assert.True (Facebook.Unity.FB.IsInitialized);
		Assert.Contains ("Soomla Store Initialized", log);
		Assert.Contains ("HandleInterstitialLoaded event received.", log);
	}

	[Fact]
	public void PlaySquareBuildsTheBoardAndDealsThreePieces ()
	{
		Play (0);

		Assert.False (Grid.IsHexGrid);
		Assert.Equal (100, CellsOf (0).Length);
		Assert.Equal ("9-9", Grid.grid [9, 9].name);
		Assert.All (Shapes.currentShapes, s => Assert.NotNull (s.GetComponent<InputShapScript> ()));
		Assert.False (UI.startUpPanel.activeSelf);
		Assert.Equal ("square1-0", Grid.grid [0, 0].GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("1", SceneManagerScript.Instance.themeIndexText.text);
	}

	[Fact]
	public void PlayHexBuildsTheHexagonWithItsDiagonalLines ()
	{
		Play (1);

		Assert.True (Grid.IsHexGrid);
		Assert.Equal (61, CellsOf (0).Length);
		// Hex rows hold 5 to 9 free cells, because cells outside the hexagon are -1; the rows add
		// up to 61.
		Assert.Equal (new[] { 5, 6, 7, 8, 9, 8, 7, 6, 5 }, Grid.clearanceGrid.Select (r => r.Count (c => c == 0)));
		// The diagonal lists hold 18 lines and 122 entries, twice the 61 cells.
		Assert.Equal (18, Grid.hexRowColumnGrid.Count);
		Assert.Equal (122, Grid.hexRowColumnGrid.Sum (l => l.Count));
		Assert.All (Shapes.currentShapes, s => Assert.NotNull (s.GetComponent<HexaInputShapeScript> ()));
		// Cell 4-1 lies in the hexagon's middle row and carries the first hex theme.
		Assert.Equal ("hex1-0", Grid.grid [4, 1].GetComponent<SpriteRenderer> ().sprite.name);
	}
}
