/*
 * Pools copies of one prefab. Awake publishes the instance through the static current field. Start
 * creates pooledAmount inactive copies under poolerObject. getPooledObject activates and returns a
 * free copy, growing the pool when allowed.
 */
using System.Collections.Generic;
using UnityEngine;

public class cashPooler : MonoBehaviour {

    public GameObject poolerObject;

    public static cashPooler current;
    public GameObject pooledObject;
    public List<GameObject> pooledObjects;
    public int pooledAmount = 5;
    public bool willGrow = true;

    void Awake() {
        current = this;
    }

    // Use this for initialization
    void Start() {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++) {
            GameObject obj = (GameObject)Instantiate(pooledObject);
            obj.transform.SetParent(poolerObject.transform);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// Gets the pooled object.
    /// </summary>
    /// <returns>The pooled object.</returns>
    public GameObject getPooledObject() {
        // A copy counts as free when it is inactive in the hierarchy, which includes copies whose
        // parent is inactive.
        for (int i = 0; i < pooledObjects.Count; i++) {
            if (!pooledObjects[i].activeInHierarchy) {
                pooledObjects[i].SetActive(true);
                return pooledObjects[i];
            }
        }
        // When no copy is free, a new one is made and kept without a parent, or null is returned
        // if willGrow is false.
        if (willGrow) {
            GameObject obj = (GameObject)Instantiate(pooledObject);
            obj.SetActive(true);
            pooledObjects.Add(obj);
            return obj;
        }
        return null;
    }

}
