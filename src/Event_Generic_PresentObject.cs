/*
 * Handles one clickable present. A click counts only on the home menu, with the extra menu and the
 * event menu closed and the welcome reward claimed. It then plays the open or explode animation,
 * tells its spawner, waits, turns off its collider and destroys itself. The broken flag makes
 * later clicks during the animation do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event_Generic_PresentObject : MonoBehaviour
{
    private bool broken;
    public Event_Generic_Spawner spawnerSkript;
    public BoxCollider col;
    public void OnMouseDown()
    {
        triggerBreak();
    }

    public void triggerBreak()
    {
        if (spawnerSkript.helper.uiMenuManager.menuKind != "home" || spawnerSkript.helper.uiMenuManager.menu_more.activeSelf || !spawnerSkript.helper.claimedWelcomeReward || spawnerSkript.helper.uiMenuManager.eventMenuOpen)
        {
            return;
        }

        StartCoroutine(breakObject());
    }

    public IEnumerator breakObject()
    {
        if (!broken)
        {
            broken = true;

            // The seed is the instance ID, so the 1-in-20 explode roll is fixed for each object.
            System.Random rnd = new System.Random(GetInstanceID());

            // The explode path is used only when the first object-spawner reward is owned. It also
            // calls giveObject after 0.75 s.
            if (rnd.Next(0, 20) == 0 && spawnerSkript.helper.eventData.reward_objectSpawner)
            {
                gameObject.GetComponent<Animation>().CrossFade("Explode");
                spawnerSkript.wasKilled(true);

                yield return new WaitForSeconds(0.75f);

                spawnerSkript.giveObject();

                yield return new WaitForSeconds(0.75f);
            }
            else
            {
                gameObject.GetComponent<Animation>().CrossFade("Open");
                spawnerSkript.wasKilled(false);

                yield return new WaitForSeconds(1f);
            }

            // The collider is turned off 0.2 s before the object is destroyed.
            col.enabled = false;

            yield return new WaitForSeconds(0.2f);


            Destroy(gameObject.transform.gameObject);
        }
    }
}
