/*
 * One arrow trades eggsNeeded eggs from go_from for one egg in go_to, by a single tap or by
 * holding. available is cached from go_from's count and rechecked after each trade. While the
 * button is held, a coroutine repeats the silent trade with shorter waits as the hold goes on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Event_East_Egg_Arrow : MonoBehaviour
{
	public int eggsNeeded;
	public Image background;
	public Event_East_Egg_Clickable go_from;
	public Event_East_Egg_Clickable go_to;
	bool available;

	float clickhold_time;
	bool clickhold_buttonPressed;
	int clickhold_counter;
	Coroutine clickhold_routine;

	public void OnEnable()
	{
		available = go_from.arrow_enoughForArrow(eggsNeeded);
		setContent();
	}

	public void setContent()
	{
		if(available)
		{
			background.GetComponent<Image>().color = new Color32(249,211,110,255);
		}
		else
		{
			background.GetComponent<Image>().color = new Color32(255,237,191,255);
		}
	}

	public void use()
	{
		if(available)
		{
			go_from.helper.playClickSound();
			go_from.arrow_changeAmount(-eggsNeeded);
			go_to.arrow_changeAmount(1);
			available = go_from.arrow_enoughForArrow(eggsNeeded);
		}
	}

	public void use2()
	{
		if(available)
		{
			go_from.arrow_changeAmount(-eggsNeeded);
			go_to.arrow_changeAmount(1);
			available = go_from.arrow_enoughForArrow(eggsNeeded);
		}
	}

	public void buttonDown()
	{
		clickhold_buttonPressed = true;
		clickhold_time = Time.time;
		go_from.helper.playClickSound();
		// The coroutine runs use2 before its first wait, so a press trades immediately.
		clickhold_routine = StartCoroutine(cr_slowUpdate());
	}

	public void buttonUp()
	{
		clickhold_buttonPressed = false;
		clickhold_counter = 0;
		if(clickhold_routine != null)
		{
			StopCoroutine(clickhold_routine);
			clickhold_routine = null;
		}
	}

	void SlowUpdate()
	{
		use2();
	}

	IEnumerator cr_slowUpdate()
	{
		while(clickhold_buttonPressed)
		{
			use2();
			clickhold_counter++;
			// Waits helper.opt_delay_01 for steps 1 to 10, opt_delay_005 up to step 50, and
			// opt_delay_001 after that. Once available is false, use2 does nothing, but the loop
			// keeps running until buttonUp.
			if(clickhold_counter<11)
			{
				yield return go_from.helper.opt_delay_01;
			}
			else if(clickhold_counter<51)
			{
				yield return go_from.helper.opt_delay_005;
			}
			else
			{
				yield return go_from.helper.opt_delay_001;
			}
		}
	}
}
