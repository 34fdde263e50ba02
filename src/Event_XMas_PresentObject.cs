/*
 * Lets a present be clicked or triggered to break, but only while the spawner's helper shows the
 * home menu with the extra menu closed. Breaking waits 0.2 seconds before checking the broken
 * flag.
 */
using System.Collections;
using UnityEngine;

public class Event_XMas_PresentObject : MonoBehaviour {

	public Transform fragments;
	private Transform fragmentd;

	private bool broken = false;

	public Event_XMas_Spawner spawnerSkript;

	public BoxCollider col;

	public float waitForRemoveCollider = 1f;
	public float waitForRemoveRigid = 10f;
	public float waitForDestroy = 2f;
	public float explosiveForce = 350f;
	public float durability = 5f;

	public void OnMouseDown(){
		triggerBreak();
	}

	public void triggerBreak(){
		if(spawnerSkript.helper.uiMenuManager.menuKind != "home" || spawnerSkript.helper.uiMenuManager.menu_more.activeSelf)
			return;

		StartCoroutine(breakObject());
	}


	public IEnumerator breakObject(){

		yield return new WaitForSeconds(0.2f);

		if(!broken){
		}
	}
}
