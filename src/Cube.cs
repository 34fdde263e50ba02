/*
 * Once started, polls every second until the renderer is no longer visible, then resets the
 * object's rotation and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class Cube : MonoBehaviour 
{
	public Renderer r;

	public void CheckFallingObject()
	{
		StartCoroutine( _CheckFallingObject() );
	}
	IEnumerator _CheckFallingObject()
	{
		WaitForSeconds opt_delay_1 = new WaitForSeconds( 1 );
		while(true)	{
			yield return opt_delay_1;
			if(!r.isVisible){
				break;
			}
		}
		this.gameObject.transform.rotation = Quaternion.identity;
		this.gameObject.SetActive(false);	
	}
}
