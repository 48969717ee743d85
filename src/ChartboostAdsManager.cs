using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Rewarded videos. A video is due once DateTimeMaster's counter has run four hours; a completed
/// video opens the game-over panel, whose Save Me button hands out a piece that fits.
/// </summary>
public class ChartboostAdsManager : MonoBehaviour
{
	private static ChartboostAdsManager chartboostInstance;

	void Awake ()
	{
		chartboostInstance = this;
	}

	void OnEnable ()
	{
		Chartboost.didCompleteRewardedVideo += OnCompleteRewardedVideo;
	}

	void OnDisable ()
	{
		Chartboost.didCompleteRewardedVideo -= OnCompleteRewardedVideo;
	}

	void Start ()
	{
		Chartboost.cacheRewardedVideo (CBLocation.Default);
	}

	public bool IsItsTimeToAdShow ()
	{
		return DateTimeMaster.Instance.GetDiffrenceInSeconds () >= 14400;
	}

	public void ShowRewardedVideo ()
	{
		Chartboost.showRewardedVideo (CBLocation.Default);
	}

	void OnCompleteRewardedVideo (CBLocation location, int reward)
	{
		UIManagerScript.Instance.IsEnableWatchVideoAlertPanel = false;
		UIManagerScript.Instance.IsEnableGameOverPanel = true;
		Chartboost.cacheRewardedVideo (CBLocation.Default);
	}

	#region get set
	public static ChartboostAdsManager Instance {
		get{ return chartboostInstance; }
	}

	public bool HasRewardedVideo {
		get { return Chartboost.hasRewardedVideo (CBLocation.Default); }
	}
	#endregion
}
