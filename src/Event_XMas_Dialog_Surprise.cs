/*
 * Runs a timed click challenge: the first press starts a countdown, each press adds one cookie and
 * every 33rd press adds waffles. When the countdown ends, the dialog closes, an achievement
 * reports the totals and both counters reset. The stored start-over count lengthens the waiting
 * period and raises the waffle payout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Event_XMas_Dialog_Surprise : MonoBehaviour{

	public Helper2 helper;

	public GameObject dialog;

	public Text text_title;
	public Text text_desc;
	public Text text_result;

	bool started = false;
	int counter = 0;
	int counter2 = 0;

	/// <summary>
	/// Read from PlayerPrefs on each enable. 0 means the first run, and higher values pick a later
	/// helper delay and add that many extra waffles per 33 clicks.
	/// </summary>
	int startOver = 0;

	void OnEnable(){
		startOver = PlayerPrefs.GetInt("event_startOverCounter", 0);
		if(startOver > 0){
			text_title.text = "You've already unlocked the title: <b>\"Santa L. Helper\"</b>";
			text_desc.text = "You have <b>6+" + startOver + " seconds</b> to click the button as fast as you can. Get <b>1 cookie</b> for every click. Additionally get <b>1+" + startOver + " waffles</b> every 33 clicks.";
		}
		text_result.text = "Cookie counter: 0";
	}

	public void startPressing(){
		if(!started){
			StartCoroutine(stopPressing());
			started = true;
		}

		helper.setBalanceFlow(1, "Cookie");
		counter++;

		// Example: with startOver 2, the 33rd and 66th clicks each add 3 waffles, so counter2
		// reaches 6.
		if(counter % 33 == 0){
			helper.setBalanceFlow(1 + startOver, "Waffle");
			helper.playSound("knowhow");
			counter2 = counter2 + 1 + startOver;
			text_result.transform.DOScale(new Vector3(1.15f, 1.35f), 0.15f).SetLoops(2, LoopType.Yoyo);
		}

		string show_1 = string.Empty;
		if(counter2 > 0)
			show_1 = "   Waffle counter: " + counter2;

		text_result.text = "Cookie counter: " + counter + show_1;
	}

	public IEnumerator stopPressing(){
		print("stopPressing started with " + startOver);
		// A count of 6 or more uses the last delay.
		if(startOver == 0)
			yield return helper.opt_delay_6;
		if(startOver == 1)
			yield return helper.opt_delay_7;
		if(startOver == 2)
			yield return helper.opt_delay_8;
		if(startOver == 3)
			yield return helper.opt_delay_9;
		if(startOver == 4)
			yield return helper.opt_delay_10;
		if(startOver == 5)
			yield return helper.opt_delay_11;
		if(startOver >= 6)
			yield return helper.opt_delay_12;

		dialog.SetActive(false);
		started = false;

		// The suffix stays a plain period when no waffles were earned, and the singular form is
		// used for exactly one.
		string waf = ".";
		if(counter2 > 1)
			waf = " and " + counter2 + " waffles.";
		else if(counter2 == 1)
			waf = " and " + counter2 + " waffle.";

		helper.triggerAchievement("Cookie Reward", "Your Surprise Result", "Got " + counter + " cookies" + waf);

		counter = 0;
		counter2 = 0;
	}
}
