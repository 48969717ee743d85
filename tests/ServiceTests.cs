/*
 * Checks the game's calls into the leaderboard, achievements, store, ads and sharing by counting
 * the lines the services print to the captured console. Count escapes the text, so dots and other
 * symbols are matched literally.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using Soomla.AssetsExample;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	static StartUpPanelScript Start {
		get { return Panel<StartUpPanelScript> (UI.startUpPanel); }
	}

	int Count (string text)
	{
		return Regex.Matches (output.ToString (), Regex.Escape (text)).Count;
	}

	[Fact]
	public void TheLeaderboardButtonSignsInAndReportsTheHighScoreNotTheCurrentOne ()
	{
		PlayerPrefs.SetInt ("highScore", 120);
		ScoreManagerScript.Instance.Score = 5;

		Start.OnLeaderboadButtonClick ();

		Assert.Contains ("Successfully reported Score120", output.ToString ());
		Assert.Contains ("Play Games leaderboard: YOUR_LEADERBOARD_ID 120", output.ToString ());
	}

	[Fact]
	public void AnAchievementIsReportedOnceWhenItsPointsAreReached ()
	{
		ScoreManagerScript.Instance.Score = 40;
		// At 40 points the 50-point achievement is not reported; crossing 50 at 60 reports it, and
		// rising further to 70 must not report it again.
		Assert.Equal (0, Count ("achievement achivement_50 unlocked"));

		ScoreManagerScript.Instance.Score = 60;
		ScoreManagerScript.Instance.Score = 70;

		Assert.Equal (1, Count ("achievement achivement_50 unlocked"));
		Assert.True (AchivementManagerScript.Instance.IsAlreadyUnlocked ("achivement_50"));
		Assert.False (AchivementManagerScript.Instance.IsAlreadyUnlocked ("achivement_200"));
	}

	[Fact]
	public void RateUsOpensTheStoreAddress ()
	{
		Start.OnRateUsButtonClick ();

		Assert.Contains ("OpenURL " + ConstanceAndTags.AndroidRateUsUrl, output.ToString ());
	}

	[Fact]
	public void RemoveAdsIsCancelledByTheStoreAndOnlyTheNoAdsPurchaseTurnsAdsOff ()
	{
		Start.OnRemoveAdsButtonClick ();
		// The store cancels the purchase, so ads stay on. A purchase of some other item leaves
		// them on too, and only the no-ads item turns them off and hides the banner.
		Assert.Contains ("Market Purchasing Faild..", output.ToString ());
		Assert.True (GoogleAdsManager.Instance.IsEnableAdvertisement);

		StoreEvents.OnItemPurchased (new LifetimeVG ("Other", string.Empty, "other", new PurchaseWithMarket ("other", 1)), string.Empty);
		Assert.True (GoogleAdsManager.Instance.IsEnableAdvertisement);

		StoreEvents.OnItemPurchased (MyIAPAssets.NO_ADDS, string.Empty);
		Assert.False (GoogleAdsManager.Instance.IsEnableAdvertisement);
		Assert.Contains ("Banner hidden", output.ToString ());
	}

	[Fact]
	public void EveryThirdInterstitialRequestShowsOneAndNoneWithAdsOff ()
	{
		GoogleAdsManager ads = GoogleAdsManager.Instance;
		// Requests are counted, so the third and the sixth show an interstitial and the others do
		// not; with ads off, six more requests show nothing.
		ads.ShowInterstitial ();
		ads.ShowInterstitial ();
		Assert.Equal (0, Count ("Interstitial shown"));
		ads.ShowInterstitial ();
		Assert.Equal (1, Count ("Interstitial shown"));
		ads.ShowInterstitial ();
		ads.ShowInterstitial ();
		ads.ShowInterstitial ();
		Assert.Equal (2, Count ("Interstitial shown"));

		ads.IsEnableAdvertisement = false;
		for (int i = 0; i < 6; i++)
			ads.ShowInterstitial ();
		Assert.Equal (2, Count ("Interstitial shown"));
	}

	[Fact]
	public void AnInterstitialThatFailedToLoadIsRequestedAgain ()
	{
		GoogleAdsManager ads = GoogleAdsManager.Instance;
		// Setting offline makes the load fail with a network error, and clearing it before the
		// retry lets the reload succeed, so one of the next four requests shows an ad.
		InterstitialAd.offline = true;
		ads.RequestInterstitial ();
		InterstitialAd.offline = false;
		Assert.Contains ("HandleInterstitialFailedToLoad event received with message: Network Error", output.ToString ());

		for (int i = 0; i < 4; i++)
			ads.ShowInterstitial ();
		Assert.Equal (1, Count ("Interstitial shown"));
	}

	[Fact]
	public void ATimedInterstitialComesOnlyAfterPlayBetween120And150Seconds ()
	{
		// Time on the start-up panel does not count. Play runs one second itself, so the checks
		// fall at 120 s and 150 s of play.
		Engine.Run (200);
		Assert.Equal (0, Count ("Interstitial shown"));

		Play (0);
		Engine.Run (119);
		Assert.Equal (0, Count ("Interstitial shown"));
		Engine.Run (30);
		Assert.Equal (1, Count ("Interstitial shown"));
	}

	[Fact]
	public void TheBannerIsRequestedAtTheBottomEvery120Seconds ()
	{
		// The first banner comes at start-up. With the constructor's one second, there is still
		// only one banner 119 s in, and a second by 121 s.
		Assert.Equal (1, Count ("Banner shown at Bottom"));
		Engine.Run (118);
		Assert.Equal (1, Count ("Banner shown at Bottom"));
		Engine.Run (2);
		Assert.Equal (2, Count ("Banner shown at Bottom"));
	}

	/// <summary>
	/// Records Time.timeScale at the moment the post line is written, because it is back at 1 once
	/// the share has finished.
	/// </summary>
	class TimeScaleAtPost : StringWriter
	{
		public float timeScale = -1;

		public override void WriteLine (string value)
		{
			if (value.StartsWith ("Facebook post"))
				timeScale = Time.timeScale;
			base.WriteLine (value);
		}
	}

	[Fact]
	public void ShareLogsInFirstThenPostsTheHighScoreWhileGameTimeStops ()
	{
		// Logging out first makes the share log in; the second share must post again without a new
		// login.
		Facebook.Unity.FB.LogOut ();
		DateTimeMaster.Instance.ResetCounterStartTime ();
		PlayerPrefs.SetInt ("highScore", 88);
		EndOfMoves ();
		TimeScaleAtPost writer = new TimeScaleAtPost ();
		// Output is redirected again for this test only; Dispose still restores the console that
		// the constructor saved.
		System.Console.SetOut (writer);

		Panel<NoMoreMovesPanelScript> (UI.noMoreMovesPanel).OnShareButtonClick ();
		Engine.RunFrame ();
		Assert.Contains ("Facebook: logged in", writer.ToString ());
		Assert.Contains ("I have reached score of 88 ", writer.ToString ());
		Assert.Contains ("Post Successfull", writer.ToString ());
		Assert.Equal (0, writer.timeScale);
		Assert.Equal (1, Time.timeScale);

		Panel<NoMoreMovesPanelScript> (UI.noMoreMovesPanel).OnShareButtonClick ();
		Engine.RunFrame ();
		Assert.Single (Regex.Matches (writer.ToString (), "Facebook: logged in"));
		Assert.Equal (2, Regex.Matches (writer.ToString (), "Post Successfull").Count);
	}
}
