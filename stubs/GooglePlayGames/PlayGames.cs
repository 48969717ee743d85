// Stand-in for the Google Play Games plug-in (GooglePlayGames): no Play Games service here.
// PlayGamesPlatform gets its client from the game's PlayGamesClientFactory; in the editor that is
// DummyClient, which signs in, keeps each leaderboard's best score and the reported achievements,
// and prints them when their UI is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		readonly IPlayGamesClient client;

		PlayGamesPlatform (IPlayGamesClient client)
		{
			this.client = client;
		}

		/// <summary>Makes Play Games the platform behind Social.</summary>
		public static PlayGamesPlatform Activate ()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform (PlayGamesClientFactory.GetPlatformPlayGamesClient (PlayGamesClientConfiguration.DefaultConfiguration));
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser {
			get { return this; }
		}

		public void Authenticate (Action<bool> callback)
		{
			client.Authenticate (callback);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			client.SubmitScore (board, score, callback);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			client.UnlockAchievement (achievementID, callback);
		}

		public void ShowLeaderboardUI ()
		{
			client.ShowLeaderboardUI ();
		}

		public void ShowAchievementsUI ()
		{
			client.ShowAchievementsUI ();
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration ();
	}

	public interface IPlayGamesClient
	{
		void Authenticate (Action<bool> callback);

		void SubmitScore (string leaderboardId, long score, Action<bool> callback);

		void UnlockAchievement (string achievementId, Action<bool> callback);

		void ShowLeaderboardUI ();

		void ShowAchievementsUI ();
	}

	/// <summary>Stands in for the service: calls made before sign-in fail.</summary>
	public class DummyClient : IPlayGamesClient
	{
		readonly Dictionary<string, long> bestScores = new Dictionary<string, long> ();
		readonly List<string> achievements = new List<string> ();
		bool signedIn;

		public void Authenticate (Action<bool> callback)
		{
			signedIn = true;
			callback (true);
		}

		public void SubmitScore (string leaderboardId, long score, Action<bool> callback)
		{
			if (signedIn) {
				long best;
				bestScores [leaderboardId] = bestScores.TryGetValue (leaderboardId, out best) ? Math.Max (best, score) : score;
			}
			callback (signedIn);
		}

		public void UnlockAchievement (string achievementId, Action<bool> callback)
		{
			if (signedIn) {
				achievements.Add (achievementId);
				Debug.Log ("Play Games: achievement " + achievementId + " unlocked");
			}
			callback (signedIn);
		}

		public void ShowLeaderboardUI ()
		{
			Debug.Log ("Play Games leaderboard: " + string.Join (", ", bestScores.Select (p => p.Key + " " + p.Value)));
		}

		public void ShowAchievementsUI ()
		{
			Debug.Log ("Play Games achievements: " + string.Join (", ", achievements));
		}
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static void d (string message)
		{
			Debug.Log (message);
		}
	}
}
