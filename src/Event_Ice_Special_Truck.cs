/*
 * Runs one truck slot through a saved cycle. setContent restores the status and the seconds left
 * from PlayerPrefs. reduceTimer then counts down once per second and makes the slot claimable at
 * zero. openPresent rolls a reward once and stores it inside the status, and collectPresent pays
 * it and restarts the countdown. Status and time are written back on every change, so a restart
 * resumes the same state, and a UI flag marks the slot while it can be claimed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DG.Tweening;

/// <summary>
/// An ice cream truck that cycles between a countdown and a claimable gift of two ice cream kinds
/// (iceA, iceB), saving state in PlayerPrefs per present_number.
/// </summary>
public class Event_Ice_Special_Truck : MonoBehaviour{

	public Helper2 helper;
	public int present_number;

	public Image image_present;
	public Text text_present;

	public GameObject presentDialog;
	public Text text_dialog_title;
	public Text text_dialog_adSkips;

	public GameObject go_reward_iceA, go_reward_iceB;
	public Text text_reward_iceA, text_reward_iceB;
	/// <summary>
	/// Parsed from rewardString by uncryptReward, then read by displayReward and giveReward.
	/// </summary>
	private int reward_iceA = 0;
	private int reward_iceB = 0;

	/// <summary>
	/// Seconds left on the countdown, mirrored each tick to "event_icecream_shop_time_" plus
	/// present_number.
	/// </summary>
	private int timeLeft = 0;
	/// <summary>
	/// Set on the first tick and cleared when the countdown ends. It stops a second InvokeRepeating
	/// from starting while one is ticking, and it limits offline subtraction to a running
	/// countdown.
	/// </summary>
	private bool timer_running = false;
	/// <summary>
	/// When true, the next tick sets timeLeft to 0, so that same tick ends the countdown.
	/// </summary>
	private bool zeroTime = false;

	private System.Random rnd = new System.Random();

	/// <summary>
	/// Holds "CollectStart", "CollectReady*" plus the reward, "WaitStart" or "WaitTicking"; the
	/// stored copy uses the same values.
	/// </summary>
	private string status = string.Empty;
	private string rewardString = string.Empty;


	public void setContent () {
		
		status = PlayerPrefs.GetString("event_icecream_shop_status_" + present_number, "CollectStart");
		timeLeft = PlayerPrefs.GetInt("event_icecream_shop_time_" + present_number, 0);

		// Any waiting status restarts as "WaitStart" with the saved seconds. Its first tick stores
		// "WaitTicking" again and takes one second off, so a saved 100 becomes 99.
		if(!status.StartsWith("Collect")){
			status = "WaitStart";
			if(!timer_running)
				InvokeRepeating("reduceTimer", 0f, 1f);
		}else{
			text_present.text = "Ready to claim!";
			helper.flagManager.setFlag("ice_shop"+present_number);
		}

		setGraphic();
	}

	private void setGraphic(){
		// Claimable slots get one tint and waiting slots get the other.
		if(status.StartsWith("Collect"))
			image_present.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
		else
			image_present.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
	}

	private void reduceTimer(){
		timer_running = true;

		if(zeroTime){
			timeLeft = 0;
			zeroTime = false;
		}

		if(status == "WaitStart"){
			status = "WaitTicking";
			PlayerPrefs.SetString("event_icecream_shop_status_"+present_number, "WaitTicking");
		}
		// (int)TotalHours lets the hours run past 24: on the first tick after collecting the third
		// truck, 129601 drops to 129600 and shows 36:00:00.
		if(status == "WaitTicking"){
			timeLeft = timeLeft - 1;
			TimeSpan ts = new TimeSpan(0, 0, timeLeft);
			text_present.text = "Ready in " + string.Format("{0}:{1}:{2}", ((int)ts.TotalHours).ToString("d2"), ts.Minutes.ToString("d2"), ts.Seconds.ToString("d2"));
			PlayerPrefs.SetInt("event_icecream_shop_time_"+present_number, timeLeft);
		}
		// Also reached when offline time pushed timeLeft below zero, so a long absence ends the
		// countdown on the next tick.
		if(timeLeft <= 0){
			status = "CollectStart";
			text_present.text = "Ready to claim!";
			timer_running = false;
			setGraphic();

			PlayerPrefs.SetString("event_icecream_shop_status_"+present_number, "CollectStart");
			PlayerPrefs.SetInt("event_icecream_shop_time_"+present_number, 0);
			CancelInvoke("reduceTimer");

			helper.flagManager.setFlag("ice_shop"+present_number);
		}
	}

	public void openPresent(){

		print("#ice# openPresent " + present_number);
		print("#ice# status = " + status);

		// Records on the scoop rewards dialog which slot is open.
		helper.dialogIceScoopRewards.present_currentlyOpen = present_number;

		// The rolled reward is saved inside the status as "CollectReady*iceA_iceB", so
		// reopening shows the same gift instead of rolling again.
		if(status == "CollectStart"){
			presentDialog.SetActive(true);
			if(present_number == 1)
				text_dialog_title.text = "Ice Cream Truck";
			if(present_number == 2)
				text_dialog_title.text = "Bigger Ice Cream Truck";
			if(present_number == 3)
				text_dialog_title.text = "Uber Ice Cream Truck";

			text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips",0) + " Ad Skips available";

			getPresentContent();

			status = "CollectReady*" + rewardString;
			PlayerPrefs.SetString("event_icecream_shop_status_" + present_number, status);
		}
		// After the roll above, status already starts with "CollectReady", so the same call falls
		// through here to parse and show the new reward. A waiting slot matches neither branch and
		// keeps its status.
		if(status.StartsWith("CollectReady")){

			rewardString = status.Split('*')[1];
			uncryptReward();

			presentDialog.SetActive(true);
			if(present_number == 1)
				text_dialog_title.text = "Ice Cream Truck";
			if(present_number == 2)
				text_dialog_title.text = "Bigger Ice Cream Truck";
			if(present_number == 3)
				text_dialog_title.text = "Uber Ice Cream Truck";

			text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips",0) + " Ad Skips available";
		}

		helper.flagManager.removeFlag("ice_shop"+present_number);
	}

	public void getPresentContent(){

		// With fewer than 100 scoops, iceA is 10 to 25, and iceB is 1 with a one in ten chance and
		// 0 otherwise.
		int new_iceA = 0;
		int new_iceB = 0;

		// A higher event counter moves the roll to larger iceA ranges and more iceB chances.
		// rnd.Next upper bounds are exclusive, so Next(10, 26) gives 10 to 25.
		int counter = PlayerPrefs.GetInt("event_icecream_scoops", 0);

		// Give % chance by the event counter
		if(counter < 100){
			new_iceA = rnd.Next(10, 26);

			if(rnd.Next(0, 10) == 0)
				new_iceB = 1;
		}else if(counter < 1000){
			new_iceA = rnd.Next(20, 46);

			if(rnd.Next(0, 5) == 0)
				new_iceB = rnd.Next(1, 3);
		}else if(counter < 5000){
			new_iceA = rnd.Next(30, 66);

			if(rnd.Next(0, 3) == 0)
				new_iceB = rnd.Next(1, 3);

			// Later checks override earlier ones, so this can replace a smaller second count with
			// 3.
			if(rnd.Next(0, 10) == 0)
				new_iceB = 3;

		}else if(counter < 10000){
			new_iceA = rnd.Next(40, 86);

			new_iceB = 1;

			if(rnd.Next(0, 3) == 0)
				new_iceB = rnd.Next(1, 4);

			if(rnd.Next(0, 10) == 0)
				new_iceB = 3;
		}else if(counter < 20000){
			new_iceA = rnd.Next(60, 106);

			new_iceB = 1;

			if(rnd.Next(0, 2) == 0)
				new_iceB = rnd.Next(1, 4);

			if(rnd.Next(0, 5) == 0)
				new_iceB = 3;
		}else if(counter < 40000){
			new_iceA = rnd.Next(70, 116);

			new_iceB = 1;

			if(rnd.Next(0, 2) == 0)
				new_iceB = rnd.Next(1, 4);

			if(rnd.Next(0, 4) == 0)
				new_iceB = 3;
		}else if(counter < 80000){
			new_iceA = rnd.Next(80, 126);

			new_iceB = 1;

			if(rnd.Next(0, 2) == 0)
				new_iceB = rnd.Next(1, 5);

			if(rnd.Next(0, 4) == 0)
				new_iceB = 4;
		}else{
			new_iceA = rnd.Next(90, 136);

			new_iceB = 1;

			if(rnd.Next(0, 2) == 0)
				new_iceB = rnd.Next(1, 5);

			if(rnd.Next(0, 3) == 0)
				new_iceB = 4;
		}



		// Slots 1, 2 and 3 scale by 1, 1.75 and 2.5; any other number keeps 1.
		float level_multi = 1.0f;
		if(present_number == 2)
			level_multi = 1.75f;
		if(present_number == 3)
			level_multi = 2.5f;

		// Truncated after scaling: 40 iceA at level 1.75 give 70; one iceB at level 1.75 gives 1.
		new_iceA = (int)( new_iceA * level_multi );
		// At level 2.5, 25 iceA give 62 and one iceB gives 2.
		new_iceB = (int)( new_iceB * level_multi );

		rewardString = new_iceA + "_" + new_iceB;
	}

	private void uncryptReward(){
		// Expects "iceA_iceB" as written by getPresentContent.
		string[] cryptedReward = rewardString.Split('_');
		// int.Parse throws on a part that is not a number, and a string with no underscore has no
		// second part.
		reward_iceA = int.Parse(cryptedReward[0]);
		reward_iceB = int.Parse(cryptedReward[1]);

		displayReward();
	}

	private void displayReward(){

		// A zero count hides its reward row, so a gift without iceB shows only iceA.
		if(reward_iceA > 0){
			go_reward_iceA.SetActive(true);
			text_reward_iceA.text = reward_iceA.ToString();
		}else
			go_reward_iceA.SetActive(false);

		if(reward_iceB > 0){
			go_reward_iceB.SetActive(true);
			text_reward_iceB.text = reward_iceB.ToString();
		}else
			go_reward_iceB.SetActive(false);
	}



	public void collectPresent(int multiplier){
		
		helper.playSound("luck");

		presentDialog.SetActive(false);

		// Set before the timer starts so that its first tick stores "WaitTicking". The next
		// "CollectStart" rolls a new reward.
		status = "WaitStart";

		// The extra second is taken by the first tick, so the display starts at exactly 4, 16 or
		// 36 hours. Any other present_number leaves timeLeft as it was.
		if(present_number == 1)
			timeLeft = 14401; //4 hours
		if(present_number == 2)
			timeLeft = 57601; //16 hours
		if(present_number == 3)
			timeLeft = 129601; //36 hours

		if(!timer_running)
			InvokeRepeating("reduceTimer", 0f, 1f);

		setGraphic();

		// Pays after the slot already shows its countdown, using the counts parsed by the last
		// openPresent.
		StartCoroutine(giveReward(multiplier));
	}

	/// <summary>
	/// multiplier scales both counts, so 2 turns 62 iceA into 124. The delay separates the two
	/// balance updates, and iceB is paid without waiting when there is no iceA.
	/// </summary>
	IEnumerator giveReward(int multiplier){
		if(reward_iceA > 0){
			helper.setBalanceFlow(reward_iceA * multiplier, "IceA");
			yield return helper.opt_delay_02;
		}			
		if(reward_iceB > 0){
			helper.setBalanceFlow(reward_iceB * multiplier, "IceB");
		}
	}




	public void setPresentAfterOffline(){
		print("#event# setPresentAfterOffline for present " + present_number);
		// Helper2.timeDiff is subtracted only while a countdown runs; a claimable slot keeps its
		// timeLeft.
		if(timer_running)
			timeLeft = timeLeft - Helper2.timeDiff;
	}

}
