using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private static AudioManager audioManager;

	/// <summary>
	/// At least two AudioSources are needed, in component order: index 0 plays effects and index 1
	/// plays music.
	/// </summary>
	private AudioSource[] audioSource;

	public AudioClip inGameLoop;

	public AudioClip menuLoop;

	public AudioClip[] clips;
	
	void Awake ()
	{
		audioManager = this;
	}
	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponents<AudioSource> ();
		// Music can only start here, after the sources have been fetched in this method.
		StartInGameLoop (IsMusic);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	//Plays music on loop for menu screen
	public void StartMenuMusicLoop (bool isMusic, float vol = 1)
	{
		// Volume is applied even when music is off.
		audioSource [1].volume = vol;
		if (isMusic) {
			audioSource [1].loop = true;
			audioSource [1].clip = menuLoop;
			audioSource [1].Play ();
		} else {
			// The clip is cleared, so a later Play or UnPause has nothing to play until a loop is
			// started again.
			audioSource [1].Stop ();
			audioSource [1].clip = null;
	
		}
	}
	//Plays music on loop for in game screen
	public void StartInGameLoop (bool isMusic, float vol = 1)
	{
		audioSource [1].volume = vol;
		if (isMusic) {
			audioSource [1].loop = true;
			audioSource [1].clip = inGameLoop;
			audioSource [1].Play ();
		} else {
			audioSource [1].Stop ();
			audioSource [1].clip = null;
		}
	}
	//Pauses the inn game music loop
	public void PauseInGameMusicLoop ()
	{
		audioSource [1].Pause ();
	}
	//UnPause the innGame music loop
	public void UnpauseInGameMusicLoop ()
	{
		audioSource [1].UnPause ();
	}
	//Stop the audio which is being currently played
	public void StopAudio ()
	{
		// Only the effects source is stopped; the music keeps playing.
		audioSource [0].Stop ();
		audioSource [0].clip = null;
	}
	//Fires a single sound clip
	public void PlayAudioClip (string audioClipName, float volume = 1)
	{
		// Clearing loop also lets a clip left looping by PlayAudioClipInLoop finish its current
		// pass and stop.
		audioSource [0].loop = false;
		if (IsSound) {
			// Clips are matched by asset name and the first match wins; an unknown name plays
			// nothing.
			for (int i = 0; i < clips.Length; i++) {
				if (clips [i].name == audioClipName) {
					audioSource [0].PlayOneShot (clips [i], volume);
					break;
				}
			}
		}
	}
	// playes the audio clip in loop
	public void PlayAudioClipInLoop (string audioClipName, float volume = 1)
	{
		audioSource [0].loop = true;
		if (IsSound) {
			for (int i = 0; i < clips.Length; i++) {
				if (clips [i].name == audioClipName) {
					audioSource [0].clip = clips [i];
					audioSource [0].Play ();
					break;
				}
			}
		}
	}

	#region get set
	public static AudioManager Instance {
		get{ return audioManager; }
	}


	/// <summary>
	/// A missing key defaults to on and is saved as 1; any nonzero value reads as on.
	/// </summary>
	public  bool IsSound {
		get { 
			if (!PlayerPrefs.HasKey ("isSound")) {
				PlayerPrefs.SetInt ("isSound", 1);
			}
			if (PlayerPrefs.GetInt ("isSound") == 0) {
				return false;
			} else {
				return true;
			}
	
		}
		set { 
			if (value) {
				PlayerPrefs.SetInt ("isSound", 1);
			} else {
				PlayerPrefs.SetInt ("isSound", 0);
			}
	
		}
	}

	public bool IsMusic {
		get { 
			if (!PlayerPrefs.HasKey ("isMusic")) {
				PlayerPrefs.SetInt ("isMusic", 1);
			}
			if (PlayerPrefs.GetInt ("isMusic") == 0) {
				return false;
			} else {
				return true;
			}

		}
		set { 
			if (value) {
				PlayerPrefs.SetInt ("isMusic", 1);
			} else {
				PlayerPrefs.SetInt ("isMusic", 0);
			}
		}
	}
	#endregion
}
