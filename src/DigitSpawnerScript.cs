/*
 * Keeps the most recently awakened instance as a static singleton and spawns the prefab for one
 * digit at a given position.
 */
using UnityEngine;

public class DigitSpawnerScript : MonoBehaviour {

	private static DigitSpawnerScript digitSpawnerInstance;

	public GameObject[] digits;

	#region getters and setters

	public static DigitSpawnerScript Instance{
		get{
			return digitSpawnerInstance;
		}
	}

	#endregion

	// Use this for initialization
	void Awake () {
	
		digitSpawnerInstance = this;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SpawnNumber(int number, Vector3 numberPosition){

		// Instantiates only digits[number]; a number outside 0 to digits.Length - 1 spawns
		// nothing.
		for (int a = 0; a< digits.Length; a++) {

			if(a == number){

				Instantiate(digits[a], numberPosition, Quaternion.identity);
				break;
			}
		}

	}
}
