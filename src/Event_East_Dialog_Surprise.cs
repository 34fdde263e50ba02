/*
 * Lets the player tap to raise the egg-income percentage. The first tap starts one timed window,
 * and each tap inside it adds one percent. When the window ends, the dialog closes, the new total
 * is saved and the reward entries are rebuilt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Event_East_Dialog_Surprise : MonoBehaviour
{
	public Helper2 helper;
	public GameObject dialog;
	public Text text_title;
	public Text text_percentage;
	bool started;
	int counter;
	int newCounter;
	void OnEnable()
	{
		int startOverCounter = PlayerPrefs.GetInt("event_startOverCounter",0);
		if(startOverCounter > 0)
		{
			text_title.text = "You've already unlocked the title: <b>\"Bucks Bunny\"</b>";
		}

		counter = PlayerPrefs.GetInt("event_easter_eggPercentage",0);
		text_percentage.text = "Current raise: " + counter + "%";
	}

	public void startPressing()
	{
		if(!started)
		{
			StartCoroutine(stopPressing());
			started = true;
		}
		newCounter++;
		text_percentage.text = "Current raise: " + (counter + newCounter) + "%";
		helper.canvasManager.setMovingNumber(1);
	}

	/// <summary>
	/// counter + newCounter is saved before both are reset, so the next opening starts from the
	/// stored total.
	/// </summary>
	public IEnumerator stopPressing()
	{
		yield return helper.opt_delay_7;
		dialog.SetActive(false);
		started = false;
		PlayerPrefs.SetInt("event_easter_eggPercentage",counter + newCounter);
		helper.triggerAchievement("Egg Reward","Your Surprise Result","Raised egg income\nby " + newCounter + "%. Now " + (counter + newCounter) + "%.");
		counter = 0;
		newCounter = 0;
		helper.dialogEastPresentRewards.initializeRewards();
	}

}
