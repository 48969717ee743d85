using UnityEngine;

public class ParticleScripts : MonoBehaviour {
	public float particleDestroyTime=0.5f;
	// Use this for initialization
	void Start () {
		// Self-destructs particleDestroyTime seconds after spawn, 0.5 by default.
		Invoke ("DestroyParticle", particleDestroyTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void DestroyParticle(){
		Destroy (gameObject);
	}
}
