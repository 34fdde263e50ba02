/*
 * Plays a burst of dollar sprites and returns it to a pool: activate launches every DollarScript
 * in dollars, then two seconds later moves dollarContainer under poolerObject and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DollarContainerScript : TalroDorHelper
{

    public GameObject dollarContainer;
	public GameObject poolerObject;

	//time variables
	private bool active = false;
	
	public GameObject[] dollars;
	

	// Use this for initialization
	void Start () {
	    // Looked up by name at start, replacing any value set in the inspector.
	    poolerObject = GameObject.Find("poolerObject");
	}
	
	public void activate() {
		activateDollars();
		StartCoroutine(ExecuteAfterTime2(dollarContainer, 2f));
	}

	private void activateDollars() {
		for(int i=0; i<dollars.Length; i++) {
			dollars[i].GetComponent<DollarScript>().activateDollar();
		}
	}

	private IEnumerator ExecuteAfterTime2(GameObject obj, float time) {
		active = true;
	    yield return new WaitForSeconds(time);
		active = false;
		obj.transform.SetParent(poolerObject.transform);
		obj.SetActive(false);
	}
}
