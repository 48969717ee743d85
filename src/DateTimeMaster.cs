/*
 * Measures elapsed wall-clock time since a start moment saved in PlayerPrefs as the string form of
 * DateTime.ToBinary. Start seeds a missing start time four hours in the past,
 * ResetCounterStartTime moves it to now, and GetDiffrenceInSeconds decodes it and subtracts it
 * from the current local time.
 */
using UnityEngine;

public class DateTimeMaster : MonoBehaviour
{
	public static DateTimeMaster dateTimeInstance;
	private System.DateTime currentDate;
	private System.DateTime counterStartTime;
	private System.TimeSpan difference;

	void Awake ()
	{
		dateTimeInstance = this;
	}

	// Use this for initialization
	void Start ()
	{
		if (!PlayerPrefs.HasKey ("counterStartTime")) {
			// With no saved start, the first reading right after launch is about 14400 seconds.
			System.DateTime setDate = System.DateTime.Now.Add (new System.TimeSpan (-4, 0, 0));
			PlayerPrefs.SetString ("counterStartTime", setDate.ToBinary ().ToString ());
		}
	}

	//Call to reset counter start time 
	public void ResetCounterStartTime ()
	{
		System.DateTime setDate = System.DateTime.Now;
		PlayerPrefs.SetString ("counterStartTime", setDate.ToBinary ().ToString ());
	}

	// Returns the diffrence in counter start time adn the cuurent real time
	public double GetDiffrenceInSeconds ()
	{
		currentDate = System.DateTime.Now;

		long temp = System.Convert.ToInt64 (PlayerPrefs.GetString ("counterStartTime"));

		System.DateTime startTime = System.DateTime.FromBinary (temp);

		difference = currentDate - startTime;

		return difference.TotalSeconds;
	}

	#region get set

	public static DateTimeMaster Instance {
		get{ return dateTimeInstance;}
	}
	#endregion
}
