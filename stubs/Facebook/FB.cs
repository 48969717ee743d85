// Stand-in for the Facebook SDK for Unity (Facebook.Unity): no Facebook service here. Init and
// login succeed; a feed share covers the game (onHideUnity false), prints the post, uncovers it
// and answers with a new post id.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface ILoginResult
	{
	}

	public interface IShareResult
	{
		string PostId { get; }
	}

	class Result : ILoginResult, IShareResult
	{
		public string PostId { get; set; }
	}

	public static class FB
	{
		static Action<bool> hideUnity;
		static int posts;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get; private set; }

		public static void Init (Action onInitComplete, Action<bool> onHideUnity)
		{
			hideUnity = onHideUnity;
			IsInitialized = true;
			onInitComplete ();
		}

		public static void ActivateApp ()
		{
		}

		public static void LogInWithPublishPermissions (IEnumerable<string> permissions, Action<ILoginResult> callback)
		{
			IsLoggedIn = true;
			UnityEngine.Debug.Log ("Facebook: logged in with " + string.Join (",", permissions));
			callback (new Result ());
		}

		public static void LogOut ()
		{
			IsLoggedIn = false;
		}

		public static void FeedShare (string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, Action<IShareResult> callback)
		{
			hideUnity (false);
			UnityEngine.Debug.Log ("Facebook post: " + linkName + " - " + linkDescription + " " + link);
			hideUnity (true);
			callback (new Result { PostId = "post" + ++posts });
		}
	}
}
