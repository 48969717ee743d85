/*
 * Attempts an interstitial whenever the game-over panel is enabled and handles its restart,
 * save-me and home buttons.
 */
using UnityEngine;

public class GameOverPanelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){

		// The ad manager shows an ad only on every adDisplayRatio-th call (3 by default) once one
		// is loaded.
		GoogleAdsManager.Instance.ShowInterstitial ();

	}

	#region click buttons

	public void RestartButtonClick(){

		GridManagerScript.Instance.ResetGrid (true);

		ScoreManagerScript.Instance.ResetScoreStatistics ();

		ShapeManagerScript.Instance.ReAnimateShapes();

		UIManagerScript.Instance.IsEnableGameOverPanel = false;

	}

	public void OnSaveMeButtonClick(){

		// Unlike restart, this leaves the grid and score untouched and only asks the shape manager
		// for a fitting shape before hiding the panel.
		ShapeManagerScript.Instance.GetFitableShape ();

		UIManagerScript.Instance.IsEnableGameOverPanel = false;

	}

	public void OnHomebuttonClick(){

		ScoreManagerScript.Instance.ResetScoreStatistics ();

		UIManagerScript.Instance.IsEnableGameOverPanel = false;

		UIManagerScript.Instance.IsEnableStartUpPanel = true;

	}

	#endregion
}
