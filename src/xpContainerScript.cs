/*
 * Plays a burst of XP sprites and then returns their dollar container to the pool. activate calls
 * activateXP on each xpScript in xps. After two seconds it puts dollarContainer under the
 * "poolerObject" found at Start and deactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class xpContainerScript : MonoBehaviour {
    public GameObject dollarContainer;
    public GameObject poolerObject;
	private bool active = false;
    public GameObject[] xps;
    
    // Use this for initialization
    void Start() {
        // The pool parent is found by name, so an object named "poolerObject" must exist when
        // Start runs.
        poolerObject = GameObject.Find("poolerObject");
    }
    
    public void activate() {
        activateXPs();
        StartCoroutine(ExecuteAfterTime2(dollarContainer, 2));
    }
    
    void activateXPs() {
        for (int i = 0; i < xps.Length; i++) {
            xps[i].GetComponent<xpScript>().activateXP();
        }
    }
    
    IEnumerator ExecuteAfterTime2(GameObject obj, float time) {
		// active is true only during the two-second wait before the container is returned.
		active = true;
        yield return new WaitForSeconds(time);
		active = false;
        obj.transform.SetParent(poolerObject.transform);
        obj.SetActive(false);
    }
}
