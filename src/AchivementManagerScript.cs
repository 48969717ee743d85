/*
 * Tracks achievement unlock state in PlayerPrefs, with one int per achievement id where 0 means
 * locked and any other value means unlocked. It forwards reached thresholds to LeaderBoardManager.
 * Awake stores the instance served by Instance, and Start seeds any missing keys with 0.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Achivements
{
	public string achivementId;
	public int unlockPoints;
}

public class AchivementManagerScript : MonoBehaviour
{
	private static AchivementManagerScript achivementInstance;

	public Achivements[] myAchivements;

	void Awake ()
	{
		achivementInstance = this;
	}

	// Use this for initialization
	void Start ()
	{
		InitializeAchivementStastitics ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void InitializeAchivementStastitics ()
	{
		for (int i = 0; i < myAchivements.Length; i++) {
			if (!PlayerPrefs.HasKey (myAchivements [i].achivementId)) {
				PlayerPrefs.SetInt (myAchivements [i].achivementId, 0);
			}
		}
	}

	public void CheckAchivementProgress (int points)
	{
		for (int i = 0; i < myAchivements.Length; i++) {
			if (IsAlreadyUnlocked (myAchivements [i].achivementId) == false) {
				// Example: with 120 points and achievements needing 100 and 150, only the 100 one
				// is reported. This method never writes the flag, so that achievement is reported
				// again on every later call until SetUnlockedAchivement stores 1.
				if (points >= myAchivements [i].unlockPoints) {
					LeaderBoardManager.Instance.ReportAchivementProgress (myAchivements [i].achivementId, myAchivements [i].unlockPoints);
				}
			}
		}
	}

	public bool IsAlreadyUnlocked (string achivementId)
	{
		if (!PlayerPrefs.HasKey (achivementId)) {
			PlayerPrefs.SetInt (achivementId, 0);
		}
	
		if (PlayerPrefs.GetInt (achivementId) == 0) {
			return false;
		} else {
			return true;
		}
	}

	public void SetUnlockedAchivement (string achivementId, bool achivementStatus)
	{
		if (!PlayerPrefs.HasKey (achivementId)) {
			PlayerPrefs.SetInt (achivementId, 0);
		}
		
		if (achivementStatus) {
			PlayerPrefs.SetInt (achivementId, 1);
		} else {
			PlayerPrefs.SetInt (achivementId, 0);
		}
	}

	#region get set
	public static AchivementManagerScript Instance {
		get{ return achivementInstance; }
	}
	#endregion
	
}
