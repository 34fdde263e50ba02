/*
 * Pools copies of one prefab for XP effects. Awake publishes the instance through the static
 * current field. Start creates pooledAmount inactive copies under poolerObject. getPooledObject
 * activates and returns the first inactive copy. When none is free it makes a new one if willGrow
 * is set, and otherwise returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class xpPooler : MonoBehaviour
{
	public GameObject poolerObject;

	public static xpPooler current;
	public GameObject pooledObject;
	public List<GameObject> pooledObjects;
	public int pooledAmount = 5;
    public bool willGrow = true;

	void Awake(){
		current = this;
	}

	// Use this for initialization
	void Start()
	{
		pooledObjects = new List<GameObject> ();
		for (int i = 0;i < pooledAmount;i++) {
			GameObject obj = (GameObject)Instantiate (pooledObject);
			obj.transform.SetParent(poolerObject.transform);
			obj.SetActive(false);
			pooledObjects.Add (obj);
		}
	}

	/// <summary>
	/// Gets the pooled object.
	/// </summary>
	/// <returns>The pooled object.</returns>
	public GameObject getPooledObject() {
		for (int i = 0;i < pooledObjects.Count;i++) {
			if(!pooledObjects[i].activeInHierarchy){
				pooledObjects[i].SetActive(true);
				return pooledObjects[i];
			}
		}
		// Copies made when the pool runs out are active but have no parent, unlike the ones made
		// in Start.
		if(willGrow){
			GameObject obj = (GameObject)Instantiate (pooledObject);
			obj.SetActive(true);
			pooledObjects.Add (obj);
			return obj;
		}
		return null;
	}
	
}
