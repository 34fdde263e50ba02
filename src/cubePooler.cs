/*
 * Pools cube objects that can have a Rigidbody added or removed. Start creates pooledAmount
 * inactive cubes, each with a Rigidbody, under poolerObject. getPooledObject returns a free cube
 * and adds or removes its Rigidbody as asked. Unlike the other pools, it does not activate the
 * cube, so the caller must. Falling cubes are those named "fallingCube". deavtivateFallingCubes
 * hides them and remembers them, and avtivateFallingCubes shows them again. deactivateAllCubes
 * hides every pooled cube and renames falling cubes back to "Cube(Clone)".
 */
using System.Collections.Generic;
using UnityEngine;

public class cubePooler : MonoBehaviour {
    public GameObject poolerObject;

    public static cubePooler current;
    public GameObject pooledObject;
    public GameObject pooledObject_halloween;
    public List<GameObject> pooledObjects;
    public List<GameObject> fallingObjects;
    public int pooledAmount = 5;
    public bool willGrow = true;

    void Awake() {
        current = this;
    }
    
    // Use this for initialization
    void Start() {
        var seconds = Time.realtimeSinceStartup;

        fallingObjects = new List<GameObject>();
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++) {

            
            GameObject obj = (GameObject)Instantiate(pooledObject);
            obj.transform.SetParent(poolerObject.transform);
            obj.AddComponent<Rigidbody>();
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
        var duration = Time.realtimeSinceStartup - seconds;
    }
    
    /// <summary>
    /// Gets the pooled object.
    /// </summary>
    /// <returns>The pooled object.</returns>
    public GameObject getPooledObject(bool enableRigidbody) {
        for (int i = 0; i < pooledObjects.Count; i++) {
            if (!pooledObjects[i].activeInHierarchy) {
                // The returned cube is still inactive, so repeated calls before the caller
                // activates it return the same cube.
                addOrRemoveRigidbody(pooledObjects[i],enableRigidbody);
                return pooledObjects[i];
            }
        }
        if (willGrow) {
            // A cube made when the pool runs out gets a Rigidbody but no parent.
            GameObject obj = (GameObject)Instantiate(pooledObject);
            obj.AddComponent<Rigidbody>();
            pooledObjects.Add(obj);
            addOrRemoveRigidbody(obj,enableRigidbody);
            return obj;
        }
        return null;
    }

    public void addOrRemoveRigidbody(GameObject go, bool enableRigidbody){
        Rigidbody rigid = go.GetComponent<Rigidbody>();
        if (enableRigidbody) {
            if(rigid == null){
                go.AddComponent<Rigidbody>();
            }
        }else{
            if(rigid != null){
                // Unity destroys the component at the end of the frame, so GetComponent can still
                // find it until then.
                Destroy(rigid);
            }
        }
    }

    public void deactivateAllCubes(){
        for (int i = 0; i < pooledObjects.Count; i++) {
            GameObject cube = pooledObjects[i];
            cube.SetActive(false);
            // Renaming stops later deavtivateFallingCubes passes from treating this cube as
            // falling.
            if(cube.name == "fallingCube"){
                cube.name = "Cube(Clone)";
            }

        }

    }
    
    public void deavtivateFallingCubes(){
        // The list is replaced on each call, so avtivateFallingCubes restores only the cubes found
        // in the latest pass.
        fallingObjects = new List<GameObject>();
        for (int i = 0; i < pooledObjects.Count; i++) {
            GameObject cube = pooledObjects[i];
            if(cube.name == "fallingCube"){
                cube.SetActive(false);
                fallingObjects.Add(cube);
            }
            
        }
        
    }

    public void avtivateFallingCubes(){
        for (int i = 0; i < fallingObjects.Count; i++) {
            GameObject cube = fallingObjects[i];
            cube.SetActive(true);
            // Each cube in the list must have a Cube component, which rechecks its falling state
            // after it is shown again.
            cube.GetComponent<Cube>().CheckFallingObject();
        }
        
    }

}
