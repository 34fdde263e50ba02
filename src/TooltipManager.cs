/*
 * Shows the tooltip while a button is held and hides it on release. showHideTooltip flips it
 * instead, tracking its own visible flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//tooltip for buttons
public class TooltipManager : MonoBehaviour
{
	private float time0;
	private bool button0_pressed;
	public GameObject toolTip;
	private bool visible;

	void Start () 
	{
		
	}

	private void Update()
	{
		// The tooltip appears on the first frame more than 0.01 seconds after buttonDown. Clearing
		// the flag stops it being activated again every frame.
		if(button0_pressed && Time.time - time0 > 0.01f)
		{
			print("buttonDown Hold");
			toolTip.SetActive(true);
			button0_pressed = false;
		}
	}
	public void buttonDown()
	{
		print("buttonDown Start");
		button0_pressed = true;
		time0 = Time.time;
	}
	public void buttonUp()
	{
		print("buttonDown End");
		toolTip.SetActive(false);
		button0_pressed = false;
	}
	public void showHideTooltip()
	{
		visible = !visible;
		toolTip.SetActive(visible);
	}
}
