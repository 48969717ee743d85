/*
 * Handles the watch-video alert's two buttons. Yes resets the DateTimeMaster counter start time
 * and asks Chartboost for a rewarded video. No records "WathVideo" as the last panel, opens the
 * no-more-moves panel and closes the alert.
 */
using UnityEngine;

public class WatchVideoAlertScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnYesButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        DateTimeMaster.Instance.ResetCounterStartTime();
        // The alert panel is not closed in this handler.
        ChartboostAdsManager.Instance.ShowRewardedVideo();
    }
    public void OnNoButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        // Stored before the switch so code that reads LastPanelName can tell which panel the
        // player came from.
        UIManagerScript.Instance.LastPanelName = "WathVideo";
        UIManagerScript.Instance.IsEnableNoMoreMovesPanel = true;
        UIManagerScript.Instance.IsEnableWatchVideoAlertPanel = false;
    }

}
