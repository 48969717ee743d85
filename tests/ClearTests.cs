/*
 * Drops pieces onto seeded boards and checks the cleared lines, score, score text, effects and
 * sounds, then the stored high score and the lifetime kill total. Every expected score is (placed
 * cells + cleared cells) * 2, a cell on two cleared lines counting once for each.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClearTests : GameTest
{
	[Fact]
	public void AFullRowAndColumnClearTogetherAndScoreTheCrossingInBoth ()
	{
		Play (0);
		Give (IndexOf ("L"));
		// Leaves only 0-0, 0-1 and 1-0 empty, so the L completes row 0 and column 0: (3 + 10 + 10)
		// * 2 = 46.
		SetBoard (1, Enumerable.Range (2, 8).SelectMany (i => new[] { "0-" + i, i + "-0" }).ToArray ());

		Scene.Drag (2, 0, 0);
		// Checks for the star particle after 0.2 s, before the rest of the clear runs.
		Engine.Run (0.2f);
		Assert.NotNull (GameObject.Find ("Star1Particle(Clone)"));
		Engine.Run (1);

		Assert.Empty (CellsOf (1));
		Assert.Equal ((3 + 20) * 2, ScoreManagerScript.Instance.Score);
		Assert.Equal ("46", ScoreManagerScript.Instance.scoreText.text);
		Assert.NotNull (GameObject.Find ("Digit46(Clone)"));
		Assert.Contains (ConstanceAndTags.AUDIO_MULTIPLE_ROW_CLEAR, Sounds ());
	}

	[Fact]
	public void OneLineClearsWithTheSingleLineSound ()
	{
		Play (0);
		Give (IndexOf ("Single"));
		SetBoard (1, Enumerable.Range (0, 9).Select (i => "4-" + i).ToArray ());

		Drag (2, 4, 9);

		Assert.Empty (CellsOf (1));
		Assert.Equal ((1 + 10) * 2, ScoreManagerScript.Instance.Score);
		Assert.DoesNotContain (ConstanceAndTags.AUDIO_MULTIPLE_ROW_CLEAR, Sounds ());
		Assert.Contains (ConstanceAndTags.AUDIO_LINE_CLEARE, Sounds ());
	}

	[Fact]
	public void OnTheHexagonARowAndADiagonalOfEachDirectionClearWithoutTheMissingSlots ()
	{
		Play (1);
		Give (IndexOf ("HexSingle"));
		string[] row = Enumerable.Range (2, 8).Select (j => "4-" + j).ToArray ();
		string[] backward = { "0-5", "1-4", "2-3", "3-2" }, forward = { "5-2", "6-3", "7-4", "8-5" };
		SetBoard (1, row.Concat (backward).Concat (forward).ToArray ());

		// Filling 4-1 completes the row 4-1 to 4-9 and both diagonals of five: (1 + 9 + 5 + 5) * 2
		// = 40, while slot 4-0 stays -1.
		Drag (2, 4, 1);

		Assert.Empty (CellsOf (1));
		Assert.Equal ((1 + 9 + 5 + 5) * 2, ScoreManagerScript.Instance.Score);
		Assert.Equal (-1, Grid.clearanceGrid [4] [0]);
	}

	[Fact]
	public void TheHighScoreRisesWithTheScoreAndIsShownOnTheNextRun ()
	{
		PlayerPrefs.SetInt ("highScore", 30);
		Play (0);
		ScoreManagerScript.Instance.Score = 20;
		Assert.Equal (30, ScoreManagerScript.Instance.HighScore);
		ScoreManagerScript.Instance.Score = 44;
		Assert.Equal (44, ScoreManagerScript.Instance.HighScore);

		Load ();
		Assert.Equal ("44", ScoreManagerScript.Instance.highScoreText.text);
	}

	[Fact]
	public void TheLifetimeKillTotalGrowsByEachNewKill ()
	{
		ScoreManagerScript score = ScoreManagerScript.Instance;
		score.KillEnemy = 1;
		score.KillEnemy = 2;
		score.KillEnemy = 3;
		// Setting 1, 2 then 3 adds each rise, 1 + 1 + 1 = 3, not their sum of 6.
		Assert.Equal (3, score.TotalKillEnemy);

		score.ResetScoreStatistics ();
		score.KillEnemy = 1;
		Assert.Equal (4, score.TotalKillEnemy);
	}
}
