/*
 * Shows and spends the stored count of one egg kind. A tap or hold delivers one egg to the current
 * order through the rewards dialog, but only while the count is positive and the kind is still
 * open in the order. Arrows move eggs between kinds through arrow_enoughForArrow and
 * arrow_changeAmount. Every count change is saved to PlayerPrefs and followed by setContent, which
 * refreshes the highlight and the attached arrows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Event_East_Egg_Clickable : MonoBehaviour
{
	public Helper2 helper;
	public int egg_number;
	public Image background;
	public Text text_egg_count;
	public Event_East_Egg_Arrow arrow1;
	public Event_East_Egg_Arrow arrow2;
	/// <summary>
	/// -1 marks the count as not yet loaded; arrow_enoughForArrow loads it if an arrow asks before
	/// OnEnable has run.
	/// </summary>
	int egg_counter = -1;
	bool hasOrder;

	float clickhold_time;
	bool clickhold_buttonPressed;
	int clickhold_amount;
	int clickhold_counter;
	Coroutine clickhold_routine;

	public void OnEnable()
	{
		egg_counter = PlayerPrefs.GetInt("event_easter_egg_count_" + egg_number,0);
		setContent();
		// Clears leftover hold state, since deactivation stops coroutines without calling
		// buttonUp.
		buttonUp();
	}

	public void setContent()
	{
		text_egg_count.text = egg_counter + " Eggs";

		// hasOrder is cached here and re-read after each delivery, so use2 stops delivering once
		// the target is met.
		hasOrder = helper.dialogEastEggRewards.isPartOfOrder(egg_number);

		if(egg_counter > 0 && hasOrder)
		{
			background.GetComponent<Image>().color = new Color32(249,211,110,255);
		}
		else
		{
			background.GetComponent<Image>().color = new Color32(255,237,191,255);
		}

		if(arrow1 != null)
		{arrow1.OnEnable();}
		if(arrow2 != null)
		{arrow2.OnEnable();}
	}

	public void use()
	{
		if(egg_counter > 0 && hasOrder)
		{
			helper.playClickSound();
			use2();
		}
	}

	public void use2()
	{
		if(egg_counter > 0 && hasOrder)
		{
			egg_counter--;
			PlayerPrefs.SetInt("event_easter_egg_count_" + egg_number,egg_counter);
			helper.dialogEastEggRewards.updateOrder(egg_number);
			setContent();
			helper.canvasManager.setMovingNumber(helper.dialogEastEggRewards.eggValues_dict[egg_number-1][2]);
			// Eggs 7 and up feed the exchanger, whose cost text and tint depend on these counts.
			if(egg_number >= 7)
			{helper.dialogEastEggRewards.clickable_setHeader_exchanger();}
		}
	}

	public bool arrow_enoughForArrow(int value)
	{
		if(egg_counter == -1)
		{
			egg_counter = PlayerPrefs.GetInt("event_easter_egg_count_" + egg_number,0);
		}
		if(egg_counter >= value)
		{return true;}
		return false;
	}

	public void arrow_changeAmount(int value)
	{
		egg_counter += value;
		PlayerPrefs.SetInt("event_easter_egg_count_" + egg_number,egg_counter);
		setContent();
		if(egg_number >= 7)
		{helper.dialogEastEggRewards.clickable_setHeader_exchanger();}
	}

	public void buttonDown()
	{
		clickhold_buttonPressed = true;
		clickhold_time = Time.time;
		helper.playClickSound();
		clickhold_routine = StartCoroutine(cr_slowUpdate());
	}

	public void buttonUp()
	{
		clickhold_buttonPressed = false;
		clickhold_counter = 0;
		if(clickhold_routine != null)
		{StopCoroutine(clickhold_routine);}
		clickhold_routine = null;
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
			if(clickhold_counter<11)
			{
				yield return helper.opt_delay_01;
			}
			else if(clickhold_counter<51)
			{
				yield return helper.opt_delay_005;
			}
			else
			{
				yield return helper.opt_delay_001;
			}
		}
	}
}
