/*
 * Runs a game to its end and walks the end panels: the rewarded-video offer, the no-more-moves and
 * game-over panels, their restart and home buttons, save-me, and the pause panel in game-over
 * state. Which panel comes first depends on whether the video offer is due and ads are on. Each
 * click is followed by a second of game time before the panels are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	static PausePanelScript Pause {
		get { return Panel<PausePanelScript> (UI.pausePanel); }
	}

	/// <summary>
	/// A fresh game: an empty board, a zero score shown as "0", and every shape slot holding an
	/// object not among those from before the restart.
	/// </summary>
	static void AssertNewGame (GameObject[] before)
	{
		Assert.Empty (CellsOf (1));
		Assert.Equal (0, ScoreManagerScript.Instance.Score);
		Assert.Equal ("0", ScoreManagerScript.Instance.scoreText.text);
		Assert.All (Shapes.currentShapes, s => Assert.True (s != null && !before.Contains (s)));
	}

	[Fact]
	public void NoMoreMovesShowsTheScoresAndLeadsToTheGameOverPauseWhoseCloseDoesNothing ()
	{
		// With the counter start time just reset the video offer is not due, so the no-more-moves
		// panel opens straight away.
		DateTimeMaster.Instance.ResetCounterStartTime ();
		PlayerPrefs.SetInt ("highScore", 9);
		EndOfMoves ();
		NoMoreMovesPanelScript panel = Panel<NoMoreMovesPanelScript> (UI.noMoreMovesPanel);
		// The game ended at 2 points; best shows the 9 stored above.
		Assert.Equal ("2", panel.scoreText.text);
		Assert.Equal ("9", panel.bestScoreText.text);

		panel.OnClickNoMoreMovesPanelButton ();
		Engine.Run (1);
		Assert.False (UI.noMoreMovesPanel.activeSelf);
		Assert.True (UI.pausePanel.activeSelf);
		Assert.Contains (ConstanceAndTags.AUDIO_GAME_OVER, Sounds ());

		// In game-over state Close leaves the pause panel up and starts no interstitial timer.
		Pause.OnCloseButtonClick ();
		Engine.Run (1);
		Assert.True (UI.pausePanel.activeSelf);
		Assert.False (GoogleAdsManager.Instance.isShowTimerInterstitial);

		Pause.OnHomeButtonClick ();
		Engine.Run (1);
		Assert.False (UI.pausePanel.activeSelf);
		Assert.True (UI.startUpPanel.activeSelf);
		Assert.Equal (string.Empty, UI.LastPanelName);
	}

	[Fact]
	public void NoMoreMovesRestartAndHome ()
	{
		DateTimeMaster.Instance.ResetCounterStartTime ();
		EndOfMoves ();
		GameObject[] before = Shapes.currentShapes.ToArray ();

		Panel<NoMoreMovesPanelScript> (UI.noMoreMovesPanel).RestartButtonClick ();
		Engine.Run (1);
		AssertNewGame (before);
		Assert.False (UI.noMoreMovesPanel.activeSelf);

		EndOfMoves ();
		Panel<NoMoreMovesPanelScript> (UI.noMoreMovesPanel).OnHomebuttonClick ();
		Engine.Run (1);
		Assert.False (UI.noMoreMovesPanel.activeSelf);
		Assert.True (UI.startUpPanel.activeSelf);
		Assert.Equal (0, ScoreManagerScript.Instance.Score);
	}

	[Fact]
	public void TheVideoOfferComesWhenDueAndYesShowsTheVideoThenTheGameOverPanel ()
	{
		EndOfMoves ();
		Assert.True (UI.watchVideoAlertPanel.activeSelf);
		Assert.False (UI.noMoreMovesPanel.activeSelf);

		Panel<WatchVideoAlertScript> (UI.watchVideoAlertPanel).OnYesButtonClick ();
		Engine.Run (1);
		Assert.Contains ("Rewarded video played", output.ToString ());
		Assert.False (UI.watchVideoAlertPanel.activeSelf);
		Assert.True (UI.gameOverPanel.activeSelf);
		Assert.True (ChartboostAdsManager.Instance.HasRewardedVideo);

		// Right after a video, a second end skips the offer and shows the no-more-moves panel.
		EndOfMoves ();
		Assert.False (UI.watchVideoAlertPanel.activeSelf);
		Assert.True (UI.noMoreMovesPanel.activeSelf);
	}

	[Fact]
	public void WithAdsOffNoVideoIsOffered ()
	{
		GoogleAdsManager.Instance.IsEnableAdvertisement = false;

		EndOfMoves ();

		Assert.False (UI.watchVideoAlertPanel.activeSelf);
		Assert.True (UI.noMoreMovesPanel.activeSelf);
	}

	[Fact]
	public void NoOpensTheNoMoreMovesPanelInGameOverState ()
	{
		EndOfMoves ();

		Panel<WatchVideoAlertScript> (UI.watchVideoAlertPanel).OnNoButtonClick ();
		Engine.Run (1);
		Assert.False (UI.watchVideoAlertPanel.activeSelf);
		Assert.True (UI.noMoreMovesPanel.activeSelf);

		// Pausing after No, then pressing Close, must also leave the pause panel up.
		Panel<GamePlayPanelScript> (GameObject.Find ("GamePlayPanel")).OnPauseButtonClick ();
		Engine.Run (1);
		Pause.OnCloseButtonClick ();
		Engine.Run (1);
		Assert.True (UI.pausePanel.activeSelf);
	}

	[Fact]
	public void SaveMePutsAPieceThatFitsInTheThirdSlot ()
	{
		EndOfMoves ();
		Panel<WatchVideoAlertScript> (UI.watchVideoAlertPanel).OnYesButtonClick ();
		Engine.Run (1);

		Panel<GameOverPanelScript> (UI.gameOverPanel).OnSaveMeButtonClick ();
		Engine.Run (1);
		Assert.False (UI.gameOverPanel.activeSelf);
		// Save-me fills the third slot with a piece that fits, back at its slot position, and
		// GetFreeShapeLength reports 0.
		Assert.True (Shapes.IsFitToGrid (2));
		Assert.Equal (Shapes.shapePositions [2].position, Shapes.currentShapes [2].transform.position);
		Assert.Equal (0, Shapes.GetFreeShapeLength ());

		Drag (2, 5, 5);
		Assert.Null (Shapes.currentShapes [2]);
		// 44 is the earlier 2 plus (1 + 10 + 10) * 2: one placed cell completing two lines of 10.
		Assert.Equal (2 + (1 + 10 + 10) * 2, ScoreManagerScript.Instance.Score);
	}

	[Fact]
	public void GameOverRestartAndHome ()
	{
		EndOfMoves ();
		Panel<WatchVideoAlertScript> (UI.watchVideoAlertPanel).OnYesButtonClick ();
		Engine.Run (1);
		GameObject[] before = Shapes.currentShapes.ToArray ();

		Panel<GameOverPanelScript> (UI.gameOverPanel).RestartButtonClick ();
		Engine.Run (1);
		AssertNewGame (before);
		Assert.False (UI.gameOverPanel.activeSelf);

		// Sets IsEnableGameOverPanel directly instead of replaying an end before Home is tried.
		UI.IsEnableGameOverPanel = true;
		Engine.Run (1);
		Panel<GameOverPanelScript> (UI.gameOverPanel).OnHomebuttonClick ();
		Engine.Run (1);
		Assert.False (UI.gameOverPanel.activeSelf);
		Assert.True (UI.startUpPanel.activeSelf);
	}
}
