/*
 * Handles the in-game theme and pause buttons. The theme button advances the hex and square theme
 * indices together, wrapping each to zero, then applies the one that matches the current grid
 * type.
 */
using UnityEngine;

public class GamePlayPanelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region click buttons


	public void OnChangeThemeButtonClick(){

		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);

		SceneManagerScript.Instance.CurrentHexThemeIndex++;

		// With 3 hex themes, index 2 becomes 3, equals Length, and wraps to 0.
		if (SceneManagerScript.Instance.hexThemes.Length == SceneManagerScript.Instance.CurrentHexThemeIndex) {

						SceneManagerScript.Instance.CurrentHexThemeIndex = 0;
				}

		SceneManagerScript.Instance.CurrentSquareThemeIndex++;
		
		if (SceneManagerScript.Instance.squareThemes.Length == SceneManagerScript.Instance.CurrentSquareThemeIndex) {
			
			SceneManagerScript.Instance.CurrentSquareThemeIndex = 0;
		}

				#region Commit Changes
                if (GridManagerScript.Instance.IsHexGrid) {

                        SceneManagerScript.Instance.ChangeTheme (SceneManagerScript.Instance.CurrentHexThemeIndex);
		
				} else {

						SceneManagerScript.Instance.ChangeTheme(SceneManagerScript.Instance.CurrentSquareThemeIndex);
				}
		#endregion
	}



	public void OnPauseButtonClick(){

		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_CLICK, 1);

		UIManagerScript.Instance.IsEnablePausePanel = true;

		// Turns off the ad manager's timed interstitials, whose coroutine waits and shows an ad
		// only while this flag is true.
		GoogleAdsManager.Instance.isShowTimerInterstitial = false;
	}


	#endregion
}
