/*
 * Game-over panel that shows the current and best scores each time it is enabled. Its buttons
 * offer a rewarded video or open the pause panel as a final screen, restart, go home, or share.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class NoMoreMovesPanelScript : MonoBehaviour {

	public Text scoreText;
	public Text bestScoreText;
	void OnEnable () {
		scoreText.text = string.Empty+ScoreManagerScript.Instance.Score;
		bestScoreText.text = string.Empty + ScoreManagerScript.Instance.HighScore;
	}

	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickNoMoreMovesPanelButton(){
		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);
		// The rewarded-video offer appears only when the ad timer allows it, a Chartboost video is
		// ready and ads are enabled. Otherwise the game-over sound plays and the pause panel opens
		// tagged "NoMoreMoves", a tag PausePanelScript uses to block closing. This panel closes in
		// either case.
		if (ChartboostAdsManager.Instance.IsItsTimeToAdShow () && ChartboostAdsManager.Instance.HasRewardedVideo && GoogleAdsManager.Instance.IsEnableAdvertisement) {
			UIManagerScript.Instance.IsEnableWatchVideoAlertPanel = true;
		}
		else{
			AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_GAME_OVER, 1);
			UIManagerScript.Instance.LastPanelName = "NoMoreMoves";
			UIManagerScript.Instance.IsEnablePausePanel=true;
			GoogleAdsManager.Instance.isShowTimerInterstitial = false;
		} 
		UIManagerScript.Instance.IsEnableNoMoreMovesPanel = false;
	}
	public void RestartButtonClick(){
		// Grid, score and tray are reset in that order before the panel hides.
		GridManagerScript.Instance.ResetGrid (true);
		ScoreManagerScript.Instance.ResetScoreStatistics ();
		ShapeManagerScript.Instance.ReAnimateShapes ();
		UIManagerScript.Instance.IsEnableNoMoreMovesPanel = false;
	}
	public void OnHomebuttonClick(){
		ScoreManagerScript.Instance.ResetScoreStatistics ();
		UIManagerScript.Instance.IsEnableNoMoreMovesPanel = false;
		UIManagerScript.Instance.IsEnableStartUpPanel = true;
	}
	public void OnShareButtonClick(){
		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK,1);
		StartCoroutine (PostFBScreenshot ());
	}
	IEnumerator PostFBScreenshot()
	{
		
		// Waiting for the end of the frame lets rendering finish before the screen pixels are read
		// into the texture.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply(); 
		FacebookManager.Instance.PostWithAuthenticationCheck();
		Destroy(tex);
	}
}
