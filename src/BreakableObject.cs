using System.Collections;
using UnityEngine;

/// <summary>
/// A clickable pumpkin that breaks once: it reports to its spawner (wasKilled pays the reward and
/// schedules the next pumpkin), shows its broken pieces and removes itself. The spawner sets
/// pumpkinScript when it creates a pumpkin; the first one gets it in the scene.
/// </summary>
public class BreakableObject : MonoBehaviour {

	public Event_HW_PumpkinSpawner pumpkinScript;

	public GameObject fragments;
	public BoxCollider col;

	public float waitForDestroy = 2f;

	private bool broken = false;

	public void OnMouseDown(){
		triggerBreak();
	}

	public void triggerBreak(){
		// Breaking is allowed only on the home menu while the more menu and event menus are closed
		// and the welcome reward was claimed.
		Helper2 helper = pumpkinScript.helper;
		if(helper.uiMenuManager.menuKind != "home" || helper.uiMenuManager.menu_more.activeSelf || !helper.claimedWelcomeReward || helper.uiMenuManager.eventMenuOpen)
			return;

		StartCoroutine(breakObject());
	}

	public IEnumerator breakObject(){
		// The broken flag keeps repeat clicks from paying twice.
		if(!broken){
			broken = true;

			if(col != null)
				col.enabled = false;

			pumpkinScript.wasKilled();

			// The pieces replace the pumpkin and are removed after waitForDestroy.
			if(fragments != null){
				GameObject pieces = Instantiate(fragments, transform.position, transform.rotation);
				pieces.transform.localScale = transform.localScale;
				Destroy(pieces, waitForDestroy);
			}

			yield return null;

			Destroy(gameObject);
		}
	}
}
