/*
 * Initializes the Facebook SDK on Awake and shares a feed post with the player's high score,
 * logging in with publish permission first when needed. The hide handler freezes game time while
 * the SDK hides the game and restores it when the game is shown again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Facebook.Unity; 

public class FacebookManager: MonoBehaviour 
{
	private static FacebookManager facebookInstance;

	#region getters && setters
	public static FacebookManager Instance{

		get{ return facebookInstance;}

	}
	#endregion

	// Use this for initialization
	void Start () 
	{
		

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void Awake (){

		facebookInstance = this;

		// If the SDK is already initialized, only the app activation call is made.
		if (!FB.IsInitialized) {

						FB.Init (InitCallback, OnHideUnity);
				} else {

						FB.ActivateApp ();
				}
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {

						FB.ActivateApp ();
			Debug.Log ("Facebook Initialized");
				} else {

						Debug.Log ("Failed to Initialize the Facebook SDK");
				}

	}
		private void OnHideUnity (bool isGameShown)
		{
				if (!isGameShown) {

						// A time scale of 0 pauses all time-scaled gameplay until the game is
						// shown again.
						Time.timeScale = 0;
				} else {

						Time.timeScale = 1;
				}

		}

	#region

	public void PostWithAuthenticationCheck(){

		if(FB.IsLoggedIn){

			Post();
		}
		else{

			LoginWithPublishPermission();
		}
	}


	void LoginWithPublishPermission(){

		FB.LogInWithPublishPermissions (new List<string>(){"publish_actions"}, AuthCallback) ;
	}

	/// <summary>
	/// Checks the SDK login state rather than the result, so a cancelled login and a failed login
	/// both end in the log message without posting.
	/// </summary>
	private void AuthCallback(ILoginResult result){

		if(FB.IsLoggedIn){


			Post();
		}
		else{

			Debug.Log("User cancelled login");
		}
	}

	void Post(){

		FB.FeedShare (

			string.Empty,
			new Uri ("https://play.google.com/store/apps/developer?id=SolneTec"),
			"Block Puzzle Magic Hexagon",
			"A New Incredible Classic Hexagon 2016",
			" I have reached score of " + ScoreManagerScript.Instance.HighScore + " on the Block Puzzle Magic Hexagon. Can you beat me? It's insanely simple puzzle game that is fun at any age.",
			new Uri ("http://i.imgur.com/zO4DlSZ.png"),
			string.Empty,
			FeedCallback

			);
	}

	private void FeedCallback(IShareResult result){

		if(result != null && result.PostId != string.Empty){

			Debug.Log ("Post Successfull");
		}
	}

	#endregion
}
