// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad service here. An ad
// loads at once (an interstitial fails to load while `offline` is set); showing an interstitial
// opens and closes it; the banner prints its state.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			// The ad unit id and size are ignored here, and LoadAd never fails, even while
			// InterstitialAd.offline is set.
			this.position = position;
		}

		public void LoadAd (AdRequest request)
		{
			AdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Show ()
		{
			UnityEngine.Debug.Log ("Banner shown at " + position);
		}

		public void Hide ()
		{
			UnityEngine.Debug.Log ("Banner hidden");
		}

		public void Destroy ()
		{
			UnityEngine.Debug.Log ("Banner destroyed");
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public static bool offline;

		bool loaded;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request)
		{
			if (offline) {
				AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "Network Error" });
				return;
			}
			loaded = true;
			AdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Destroy ()
		{
			loaded = false;
		}

		public void Show ()
		{
			loaded = false;
			UnityEngine.Debug.Log ("Interstitial shown");
			AdOpened?.Invoke (this, EventArgs.Empty);
			AdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
