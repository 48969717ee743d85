/*
 * Wraps Google Play Games leaderboard and achievement calls behind a static Instance set in Awake.
 * Each public leaderboard action first authenticates the local user and does its work in the
 * callback, logging the outcome. Every score it sends is ScoreManagerScript's high score.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaderBoardManager : MonoBehaviour {
	static LeaderBoardManager leaderboard;
	private const string LEADERBOARD_ID="YOUR_LEADERBOARD_ID";
	void Awake(){
		leaderboard = this;
	}
	public static LeaderBoardManager Instance
	{
		get{

			return leaderboard;
		}	
	}
	// Use this for initialization
	void Start () {
		// Play Games is activated as the Social platform before any Social call, then the stored
		// high score is submitted at startup.
		PlayGamesPlatform.Activate ();
		ReportScoreToLeaderboard ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void ProcessAuthentication(bool success) {
		if (success) {  
			Debug.Log ("Authentication successful");
		} else {
			Debug.Log ("Failed to authenticate");
		}  
	} 
	void ReportScore(bool success) {
		if (success) {  
			Debug.Log ("Authentication successful");
			Social.ReportScore(ScoreManagerScript.Instance.HighScore, LEADERBOARD_ID, (bool result) => {    
				if (result) {
					Debug.Log("Successfully reported Score"+ScoreManagerScript.Instance.HighScore);
				} else {
					Debug.Log("Failed to report Score");
				}
			});
		} else {
			Debug.Log ("Failed to authenticate");
		}  
	} 
	/// <summary>
	/// Submits the high score and opens the leaderboard UI right away, without waiting for the
	/// report's callback.
	/// </summary>
	void ShowLeaderboard(bool success) {
		if (success) {  
			Debug.Log ("Authentication successful");
			Social.ReportScore(ScoreManagerScript.Instance.HighScore, LEADERBOARD_ID, (bool result) => {    
				if (result) {
					Debug.Log("Successfully reported Score"+ScoreManagerScript.Instance.HighScore);
				} else {
					Debug.Log("Failed to report Score");
				}
			});
			
			Social.ShowLeaderboardUI ();
			
		} else {
			Debug.Log ("Failed to authenticate");
		}  
	} 
	public void Authenticate() {
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	public void ReportScoreToLeaderboard() {
		Social.localUser.Authenticate(ReportScore);
	}
	/// <summary>
	/// The method group resolves to the bool overload above, which then serves as the
	/// authentication callback.
	/// </summary>
	public void ShowLeaderboard() {
		Social.localUser.Authenticate(ShowLeaderboard);
	}
	public void ShowAchivementUI() {
		Social.ShowAchievementsUI();
	}
	/// <summary>
	/// The outcome of the report is handed to AchivementManagerScript along with the achievement
	/// id.
	/// </summary>
	public void ReportAchivementProgress(string achivementId,float progress){
		Social.ReportProgress(achivementId, progress, (bool success) => {
			AchivementManagerScript.Instance.SetUnlockedAchivement(achivementId,success);
		});
	}
}
