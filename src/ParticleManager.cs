using UnityEngine;

public class ParticleManager : MonoBehaviour {
	static ParticleManager particleMangerInstance;
	void Awake(){
		particleMangerInstance = this;
	}
	public static ParticleManager Instance
	{
		get{
			return particleMangerInstance;
		}
	}
	public GameObject star1Particle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Spawns a fresh copy per call; its ParticleScripts removes it.
	/// </summary>
	public void SpawnStar1Particle(Vector3 pos){
		GameObject go = Instantiate (star1Particle, pos, Quaternion.identity);
		go.SetActive (true);
	}
}
