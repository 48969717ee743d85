/*
 * Animates a spawned digit in one coroutine: it rises 1.5 units, sinks back while its child
 * sprites fade out, then destroys itself.
 */
using System.Collections;
using UnityEngine;

public class DigitScript : MonoBehaviour {

	// Use this for initialization

	void Start () {

		StartCoroutine(AnimateNumber(0.5f));


	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator AnimateNumber(float time){

		float i = 0;
		float rate = 1f / time;

		Vector3 from = this.transform.position;
		Vector3 to = this.transform.position;
		to.y += 1.5f;


		SpriteRenderer[] childSpriters = this.GetComponentsInChildren < SpriteRenderer>();

		while (i < 1){

			i += rate * Time.deltaTime;

			this.transform.position = Vector3.Lerp(from, to, i);

		yield return 0;
	}
			i = 0;
			// Half the rise rate, so the return takes twice as long: with time 0.5 the rise lasts
			// 0.5 s and the return 1 s.
			rate = 1f / (time + time);

			while (i < 1){

				i += rate * Time.deltaTime;

				this.transform.position = Vector3.Lerp(to, from, i);

				for(int a = 0; a< childSpriters.Length;a++){
			childSpriters[a].color = new Color(Color.white.r, Color.white.g, Color.white.b,1- i);
		}

		yield return 0;
		}
		Destroy(this.gameObject);

	}
}
