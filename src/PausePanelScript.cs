/*
 * Pause and settings panel that sets the sound icon when enabled, toggles light or dark colouring
 * and sound, and offers close, home and restart. UIManagerScript.LastPanelName records whether the
 * panel was reached from the game-over or watch-video flow. In that case the close button does
 * nothing, and the tag is cleared when the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

using Soomla;
using Soomla.Store;

public class PausePanelScript : MonoBehaviour {
	public SpriteRenderer background;
	public Image startUpImage;
	public Sprite[] soundButtonSprites;
	public Image soundButton;
	/// <summary>
	/// Near-black colour applied to the background and start-up image in dark mode.
	/// </summary>
	private Color blackTheme = new Color (0.1f, 0.1f, 0.1f, 1f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable()
	{
		if(AudioManager.Instance.IsSound){
			// Sprite 0 is the sound-on icon and sprite 1 is the sound-off icon.
			soundButton.sprite = soundButtonSprites[0]; 
		}else{
			soundButton.sprite = soundButtonSprites[1];
		}
	}
	void OnDisable()
	{
		if (UIManagerScript.Instance.LastPanelName == "NoMoreMoves" || UIManagerScript.Instance.LastPanelName == "WathVideo") {
			UIManagerScript.Instance.LastPanelName = string.Empty;
		}
	}
	public void OnCloseButtonClick(){
		// Closing is refused after game over or watch video, so those flows can leave only through
		// home or restart.
		if (UIManagerScript.Instance.LastPanelName != "NoMoreMoves" && UIManagerScript.Instance.LastPanelName != "WathVideo") {
			AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);
			UIManagerScript.Instance.IsEnablePausePanel=false;
			UIManagerScript.Instance.IsEnableSettingPanel = false;
			// Timed interstitials are turned back on here; the game-over path turns them off.
			GoogleAdsManager.Instance.isShowTimerInterstitial = true;
		}
	}
	public void OnHomeButtonClick(){
		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);
		ScoreManagerScript.Instance.ResetScoreStatistics ();
		UIManagerScript.Instance.IsEnablePausePanel=false;
		UIManagerScript.Instance.IsEnableStartUpPanel = true;
	}
	public void OnLightModeButtonClick(){
		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);
		// Flips the grid's light flag, then colours the background and start-up image white for
		// light mode or blackTheme for dark mode.
		GridManagerScript.Instance.IsLight = !GridManagerScript.Instance.IsLight;
		if (GridManagerScript.Instance.IsLight) {
			background.color = Color.white;
			startUpImage.color = Color.white;
		}else{
			background.color = blackTheme;
			startUpImage.color = blackTheme;
		}
	}
	public void OnRestatButtonClick(){
		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);
		ScoreManagerScript.Instance.ResetScoreStatistics ();
		GridManagerScript.Instance.ResetGrid (true);
		ShapeManagerScript.Instance.ReAnimateShapes ();
		UIManagerScript.Instance.IsEnablePausePanel=false;
		GoogleAdsManager.Instance.isShowTimerInterstitial = true;
	}
	public void OnSoundButtonClick(){
		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);
		// Sound and music are each inverted rather than set to one shared value, so they stay in
		// step only if they already matched; the music loop restarts with the new music flag in
		// both branches.
		AudioManager.Instance.IsSound = !AudioManager.Instance.IsSound;
		AudioManager.Instance.IsMusic = !AudioManager.Instance.IsMusic;
		if(AudioManager.Instance.IsSound){
			soundButton.sprite = soundButtonSprites[0];
			AudioManager.Instance.StartInGameLoop (AudioManager.Instance.IsMusic,1); 
		}else{
			soundButton.sprite = soundButtonSprites[1];
			AudioManager.Instance.StartInGameLoop (AudioManager.Instance.IsMusic,1); 
		}
	}
}
