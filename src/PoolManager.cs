using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Pools inactive objects keyed by tag, so prefabs sharing a tag share a pool.
/// </summary>
public class PoolManager : MonoBehaviour {

	static PoolManager poolManager;
	private Dictionary<string, List<GameObject>> objectPool =  new Dictionary<string, List<GameObject>>() ;

	public int poolLength = 3;
	/// <summary>
	/// Instantiates the pool.
	/// </summary>
	/// <param name="prefabe">Prefabe.</param>
	/// <param name="length">Length.</param>
	private void InstantiatePool(GameObject prefabe,int length){
		// Pool is keyed by the prefab's tag; clones inherit it, so the key also matches them.
		if (!objectPool.ContainsKey (prefabe.tag)) {
			objectPool.Add(prefabe.tag,new List<GameObject>());
		}
		for (int i=0; i<length; i++) {
			GameObject shapeObject = Instantiate (prefabe);
			shapeObject.transform.SetParent (transform);
			shapeObject.SetActive (false);
			objectPool[shapeObject.tag].Add (shapeObject);
				
		}
	}
	/// <summary>
	/// Gets the object from pool.
	/// </summary>
	/// <returns>The object from pool.</returns>
	/// <param name="gameobject">Gameobject.</param>
	public GameObject GetObjectFromPool(GameObject gameobject){
		GameObject obj=null;
		
		if (objectPool.ContainsKey (gameobject.tag)) {
			bool isEmptyElement=false;
			for(int i=0;i<objectPool[gameobject.tag].Count;i++){
				// Takes the first inactive entry and removes it; destroyed entries compare null
				// and are skipped.
				if(objectPool[gameobject.tag][i]!=null && !objectPool[gameobject.tag][i].activeSelf)
				{
					obj = objectPool[gameobject.tag][i];
					objectPool[gameobject.tag].RemoveAt (i);
					isEmptyElement = true;
					break;
				}
			}
			if(!isEmptyElement){
				// No free entry: a new instance is created and not added to the pool.
				obj = Instantiate (gameobject);
			}
			return obj;
		} else {
			// First request for a tag fills poolLength copies and hands out the first; poolLength
			// 0 would throw.
			AddGameObjectToPool (gameobject, poolLength);
			obj = objectPool[gameobject.tag][0];
			objectPool[gameobject.tag].RemoveAt (0);
			return obj;
		}
		
	}
	/// <summary>
	/// Adds the game object to pool.
	/// </summary>
	/// <param name="prefabe">Prefabe.</param>
	/// <param name="length">Length.</param>
	public void AddGameObjectToPool(GameObject prefabe,int length){
		InstantiatePool (prefabe,length);
	}
	/// <summary>
	/// Adds the game object to pool.
	/// </summary>
	/// <param name="prefabe">Prefabe.</param>
	/// <param name="lengthOfEachGameObject">Length of each game object.</param>
	public void AddGameObjectToPool(GameObject[] prefabe,int lengthOfEachGameObject){
		foreach (GameObject prefab in prefabe) {
			InstantiatePool(prefab,lengthOfEachGameObject);
		}
	}	
	/// <summary>
	/// Res the cycle game object.
	/// </summary>
	/// <param name="gameobject">Gameobject.</param>
	public void  ReCycleGameObject(GameObject gameobject){
		if (!objectPool.ContainsKey (gameobject.tag)) {
			objectPool.Add(gameobject.tag,new List<GameObject>());
		}
		// Adds without checking for duplicates; recycling an object twice lists it twice.
		gameobject.transform.SetParent (transform);
		gameobject.SetActive (false);
		objectPool[gameobject.tag].Add (gameobject);

	}
	public void RecycleAllGameObject(){
		// Recycles every active object whose tag has a pool.
		foreach(string key in objectPool.Keys){
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag (key);
			foreach(GameObject go in gameObjects){
				ReCycleGameObject(go);
			}
		}
	}
	public void RecycleAllGameObject(string tag){
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag (tag);
			foreach(GameObject go in gameObjects){
				ReCycleGameObject(go);
			}
		
	}
	/// <summary>
	/// Clears the pool objects.
	/// </summary>
	/// <param name="gameObjectTag">Game object tag.</param>
	public void ClearPoolObjects(string gameObjectTag){
		if (objectPool.ContainsKey (gameObjectTag)) {
			objectPool[gameObjectTag].Clear();
		}
	}
	public int GetLength(string key){
		// Throws for a tag never pooled.
		return objectPool [key].Count;
	}
	void Awake(){
		poolManager = this;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static PoolManager Instance
	{
		get{
			return poolManager;
		}
	}
}
