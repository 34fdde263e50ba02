/*
 * Runs the shop screen: a 30-day daily reward track, a release reward that can be collected ten
 * times, event and monthly in-app offers, free and paid presents, a confirmation dialog for Golden
 * Brick purchases, and scrolling to shop sections. Start restores both reward countdowns from
 * PlayerPrefs, reducing each stored remaining time by Helper2.timeDiff, and schedules delayed
 * price lookups for the offers. Each countdown is a once-a-second InvokeRepeating tick that moves
 * a status string from "WaitStart" to "WaitTicking" and finally to a ready state, saving the
 * remaining seconds on every tick. Offer buttons only start an EasyMobile purchase and log the
 * click. The safety dialog holds one pending purchase target in a field until it is confirmed or
 * closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;
using System;
using EasyMobile;
using GameDataEditor;

public partial class ShopRevamp : MonoBehaviour {

	/// <summary>
	/// Shared game object that almost every method uses for sounds, balance changes, analytics,
	/// flags, notifications and the event-period switches, so it has to be assigned before Start
	/// runs.
	/// </summary>
	public Helper2 helper;
	/// <summary>
	/// True while reduceDailyRewardTimer is repeating. It is checked before each InvokeRepeating so
	/// the countdown never runs twice and never drops two seconds per real second.
	/// </summary>
	bool dailyGoldTimer_running;
	Tween tween;

	public GameObject button_mainMenu;
	/// <summary>
	/// Every entry is refreshed by updateAllTimeSaver.
	/// </summary>
	public Shop_TimeSaver[] timeSavers;

	/// <summary>
	/// Welcome offer. manageSpecialOffers hides it for players with fewer than two logins and for
	/// players who have already bought it.
	/// </summary>
	public GameObject specialOffer01;
	public Text text_priceSpecialOffer01;
	/// <summary>
	/// The header and entries of the event offer section. They are visible only while at least one
	/// active event offer has not been bought.
	/// </summary>
	public GameObject level15Header;
	public GameObject level15Entries;
	public GameObject montlyEntries;
	public GameObject specialOffer02;
	public Text text_priceSpecialOffer02;
	public GameObject specialOffer03;
	public Text text_priceSpecialOffer03;
	public GameObject specialOffer03_money;
	public GameObject specialOffer04;
	public Text text_priceSpecialOffer04;
	public GameObject specialOffer05;
	public Text text_priceSpecialOffer05;
	public GameObject specialOffer06;
	public Text text_priceSpecialOffer06;
	public GameObject specialOffer07;
	public Text text_priceSpecialOffer07;
	public GameObject eventBoost;
	public GameObject present_val20;
	public Text text_present_val20;
	public GameObject monthlyOffer_march19;
	public Text text_monthlyOffer_march19;
	public GameObject monthlyOffer_april19;
	public Text text_monthlyOffer_april19;
	public GameObject boostSpecialOffer01;
	public Text text_priceBoostSpecialOffer01;
	public GameObject monthlyOffer_may19;
	public Text text_monthlyOffer_may19;
	public GameObject monthlyOffer_june19;
	public Text text_monthlyOffer_june19;
	public GameObject monthlyOffer_aug19;
	public Text text_monthlyOffer_aug19;
	public GameObject monthlyOffer_oct19;
	public Text text_monthlyOffer_oct19;
	public GameObject monthlyOffer_nov19;
	public Text text_monthlyOffer_nov19;
	public GameObject monthlyOffer_dec19;
	public Text text_monthlyOffer_dec19;
	public GameObject monthlyOffer_jan20;
	public Text text_monthlyOffer_jan20;
	public GameObject monthlyOffer_feb20;
	public Text text_monthlyOffer_feb20;
	public GameObject monthlyOffer_mar20;
	public Text text_monthlyOffer_mar20;
	public Text text_monthlyOffer_mar20_2;
	public GameObject monthlyOffer_apr20;
	public Text text_monthlyOffer_apr20;
	public GameObject monthlyOffer_may20;
	public Text text_monthlyOffer_may20;
	public Text text_monthlyOffer_may20_2;
	public GameObject monthlyOffer_june20;
	public Text text_monthlyOffer_june20;
	public Text text_monthlyOffer_june20_2;
	public GameObject monthlyOffer_jul20;
	public Text text_monthlyOffer_jul20;
	public GameObject monthlyOffer_aug20;
	public Text text_monthlyOffer_aug20;
	public GameObject monthlyOffer_sept20;
	public Text text_monthlyOffer_sept20;
	public GameObject monthlyOffer_oct20;
	public Text text_monthlyOffer_oct20;

	public GameObject ribbon_gold01;
	public GameObject ribbon_gold02;

	/// <summary>
	/// Reward rows from GDE data, indexed by day 0 to 29. setDailyRewardText can index up to 29, so
	/// at least 30 rows are expected.
	/// </summary>
	public List<GDErevDailyRewardData> dr_allRewardData;
	/// <summary>
	/// One entry per child of dr_menuContent, in child order. The list index is the day index used
	/// by dr_day_current and dr_day_collected.
	/// </summary>
	public List<DailyRewardEntry> dr_allRewardEntries;
	public Transform dr_menuContent;
	public GameObject dr_dialog;
	public Text dr_text_nextReward;
	public Button dr_button_collect;
	public Sprite dr_sprite_gold;
	public Sprite dr_sprite_spins;
	public Sprite dr_sprite_adskips;
	public Sprite dr_sprite_shuffles;
	public Sprite dr_sprite_hearts;
	public Sprite dr_sprite_boost2x1h;
	public Sprite dr_sprite_boost2x12h;
	public Sprite dr_sprite_boost10x1h;
	public Sprite dr_sprite_boost10x12h;
	public Sprite dr_sprite_time2h;
	public Sprite dr_sprite_time12h;

	/// <summary>
	/// Zero-based day whose slot is framed in the dialog. It wraps back to 0 after day 29.
	/// </summary>
	public int dr_day_current;
	/// <summary>
	/// Index of the last day collected in the current 30-day cycle. -1 means nothing has been
	/// collected yet.
	/// </summary>
	public int dr_day_collected = -1;
	/// <summary>
	/// "Collect" means the reward is ready. "WaitStart" means a countdown must begin, and the first
	/// tick turns it into "WaitTicking", which is the value stored in PlayerPrefs.
	/// </summary>
	string dailyReward_status;
	/// <summary>
	/// Seconds left until the next daily reward. The value is saved to PlayerPrefs on every tick.
	/// </summary>
	int dailyReward_time;

	public GameObject dr_further;

	public GameObject rr_dialog;
	public GameObject rr_panel;
	public Text rr_text_reward;
	public Button rr_button_collect;
	/// <summary>
	/// Seconds left for the release reward. Like the daily timer, it is restored from PlayerPrefs
	/// minus Helper2.timeDiff.
	/// </summary>
	int rr_timeLeft;
	bool rr_timer_running;
	int rr_collected;
	/// <summary>
	/// "Collect" or "CollectStart" mean the reward is ready. "WaitStart" and "WaitTicking" mean the
	/// countdown is running.
	/// </summary>
	string rr_status = string.Empty;

	public GameObject present01;
	public GameObject present02;
	public GameObject present03;
	public GameObject present04;
	public GameObject present05;

	public GameObject go_dr_info;
	public Text text_dr_boost_button;
	public Text text_dr_boost_description;
	public GameObject go_dr_purchase;
	public Text text_dr_purchase_desc1;
	public Text text_dr_purchase_desc2;
	public Text text_dr_purchase_desc3;
	public Text text_dr_purchase_price1;
	public Text text_dr_purchase_price2;
	public Text text_dr_purchase_price3;
	/// <summary>
	/// Multiplier for the daily reward while a timed boost has days left.
	/// </summary>
	public int dr_boost_size_current = 1;
	/// <summary>
	/// Permanent multiplier, used whenever dr_boost_days is not positive.
	/// </summary>
	public int dr_boost_size_base = 1;
	/// <summary>
	/// Days left on a timed boost. 0 means no timed boost, and a negative value is shown as a
	/// permanent boost by boostFooter_setTexts.
	/// </summary>
	public int dr_boost_days;

	public RectTransform snap_gold;
	public RectTransform snap_boosts;
	public RectTransform snap_timeSaver;
	public ScrollRect scrollRect;

	public GameObject goldNeededDialog;
	public GameObject internetNeededDialog;

	bool boughtWelcomeOffer;

	public GameObject safetyDialog;
	public Text text_safetyDialog;
	/// <summary>
	/// Pending targets for the safety dialog. A showSafetyDialog overload sets one of them,
	/// confirmSafetyDialog consumes the first non-null one, and closeSafetyDialog clears them all.
	/// </summary>
	Shop_Birds sBirds;
	Shop_TimeSaver sTimeSaver;
	BlueprintManager sEnergy;
	Shop_Boosts sBoosts;
	OutfitEntry sOutfit;

	/// <summary>
	/// Found lazily by Reset. Its rect is the reference point that CenterOnItem scrolls targets to.
	/// </summary>
	RectTransform maskTransform;

	/// <summary>
	/// The daily status is read first, so the timers and the collect button are set before the
	/// offer and present visibility. The price labels are filled one second later through Invoke.
	/// </summary>
	void Start() {
		checkDailyReward2();
		release_checkReleaseReward();
		manageSpecialOffers();
		managePresents();
		managePresentsDailyRewardOffers();
	}

	/// <summary>
	/// Rebuilds the extra-rewards text each time the shop object becomes active, because ice cream
	/// counts and purchases can change while it is inactive.
	/// </summary>
	public void OnEnable () {
		setFurtherDailyRewards();
	}

	public void release_openReleaseRewardDialog() {
		rr_dialog.SetActive(true);
	}

	/// <summary>
	/// Restores the release reward state. Remaining time is the stored seconds minus
	/// Helper2.timeDiff, for example 3600 - 1000 = 2600.
	/// </summary>
	public void release_checkReleaseReward() {
		rr_status = PlayerPrefs.GetString("releaseReward_status", "Collect");
		rr_timeLeft = PlayerPrefs.GetInt("releaseReward_time", 0) - Helper2.timeDiff;
		rr_collected = PlayerPrefs.GetInt("releaseReward_collected", 0);
		// The panel disappears for good after ten collections, and also whenever
		// helper.releaseActive is false.
		if(rr_collected >= 10 || !helper.releaseActive) {
			rr_panel.SetActive(false);
		}
		else {
			rr_panel.SetActive(true);
			// Every non-"Collect" status restarts as "WaitStart". A saved "CollectStart" with 0
			// seconds goes to -timeDiff or 0 on the first tick and ends in "CollectStart" again
			// right away.
			if(rr_status != "Collect") {
				rr_status = "WaitStart";
				// Guard against stacking a second repeating invoke on top of a running one.
				if(!rr_timer_running) {
					InvokeRepeating("release_reduceTimer", 0f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// Called once a second. It switches "WaitStart" to "WaitTicking", counts down, saves progress,
	/// and stops itself when time runs out.
	/// </summary>
	void release_reduceTimer () {
		rr_timer_running = true;
		// The status is saved as "WaitTicking" only on the first tick. This is why the collect
		// methods set just the field and rely on this tick to save it.
		if(rr_status == "WaitStart") {
			rr_status = "WaitTicking";
			PlayerPrefs.SetString("releaseReward_status", "WaitTicking");
		}
		if(rr_status == "WaitTicking") {
			rr_timeLeft--;
			// TimeSpan formatting shows the days once the time reaches a full day. 86400 seconds
			// displays as "1.00:00:00" and the next tick shows "23:59:59".
			rr_text_reward.text = "Ready in " + new System.TimeSpan(0, 0, rr_timeLeft).ToString();
			PlayerPrefs.SetInt("releaseReward_time", rr_timeLeft);
		}
	 
		// At zero or below, the reward becomes collectable. The saved time is reset to 0 and the
		// repeating invoke is cancelled.
		if(rr_timeLeft <= 0) {
			rr_status = "CollectStart";
			// Shows the number of the collection that comes next. After three collections it reads
			// "4/10".
			rr_text_reward.text = "Ready to collect reward " + (rr_collected + 1) + "/10";
			rr_timer_running = false;
			PlayerPrefs.SetString("releaseReward_status", "CollectStart");
			PlayerPrefs.SetInt("releaseReward_time", 0);
			CancelInvoke("release_reduceTimer");
		}
	}

	/// <summary>
	/// Does nothing while the countdown is still positive. Each collection grants 30 gold, 3 wheel
	/// spins and 3 ad skips, and then either ends the reward or starts the next 24-hour wait.
	/// </summary>
	public void release_collectReward() {
		if(rr_timeLeft > 0) {
			return;
		}
		rr_collected++;
		PlayerPrefs.SetInt("releaseReward_collected", rr_collected);
		helper.playSound("luck");
		helper.setBalanceFlow("releaseReward", 30.0, "Gold");
		helper.setBalanceFlow(3.0, "Wheel");
		helper.setBalanceFlow(3.0, "AdSkips");

		// Analytics are logged only for the first and the tenth collection.
		if(rr_collected == 1 || rr_collected == 10) {
			helper.analytics.logEvent_statistics("releaseReward", "count", rr_collected.ToString());
		}
		
		if(rr_collected >= 10) {
			rr_panel.SetActive(false);
			rr_dialog.SetActive(false);
		}
		else {
			rr_status = "WaitStart";
			// Starts at 86401 because the first tick runs at once and lowers it to 86400, a full
			// day.
			rr_timeLeft = 86401;
			if(!rr_timer_running) {
				InvokeRepeating("release_reduceTimer", 0f, 1f);
			}
		}
	}

	/// <summary>
	/// Reloads the reward rows and the saved progress, then works out which day to frame. With 4
	/// days collected, a ready reward frames day 5, and a running countdown keeps day 4 framed.
	/// </summary>
	public void openDailyRewardDialog() {
		dr_allRewardData = GDEDataManager.GetAllItems<GDErevDailyRewardData>();
		dr_day_collected = PlayerPrefs.GetInt("dailyReward_day_collected", -1);
		if(dailyReward_status == "Collect") {
			dr_day_current = dr_day_collected + 1;
		}
		else {
			dr_day_current = dr_day_collected;
		}

		// Past the last day the cycle restarts. The collected index is reset to -1 and saved, and
		// day 0 becomes current.
		if(dr_day_current >= 30) {
			dr_day_collected = -1;
			PlayerPrefs.SetInt("dailyReward_day_collected", dr_day_collected);
			dr_day_current = 0;
		}

		dr_dialog.SetActive(true);

		go_dr_info.SetActive(true);
		go_dr_purchase.SetActive(false);
		// Boost values are reloaded from PlayerPrefs before the footer texts are built from them.
		dr_boost_size_current = PlayerPrefs.GetInt("dailyReward_boost_size_current", 1);
		dr_boost_size_base = PlayerPrefs.GetInt("dailyReward_boost_size_base", 1);
		dr_boost_days = PlayerPrefs.GetInt("dailyReward_boost_days", 0);
		boostFooter_setTexts();

		// The entry list is built only once, from the children of dr_menuContent.
		if(dr_allRewardEntries.Count == 0) {
			getAllRewardEntries();
		}

		for(int d = 0; d < dr_allRewardEntries.Count; d++) {
			dr_allRewardEntries[d].setContent(d);
			// Marks every day up to and including the collected index. With dr_day_collected at
			// -1, nothing is marked.
			if(d <= dr_day_collected && dr_day_collected >= 0)
				dr_allRewardEntries[d].setCollected(true);
		}
		// dr_day_current is -1 only when nothing has been collected and the countdown is running.
		// In that case no slot is framed.
		if(dr_day_current != -1) {
			dr_allRewardEntries[dr_day_current].setFrame(true);
		}
		
	}

	/// <summary>
	/// Child order defines the day index. A child without a DailyRewardEntry component still takes
	/// a slot and adds null.
	/// </summary>
	public void getAllRewardEntries() {
		dr_allRewardEntries = new List<DailyRewardEntry>();
		for(int c = 0; c < dr_menuContent.childCount; c++) {
			Transform child = dr_menuContent.GetChild(c);
			dr_allRewardEntries.Add(child.GetComponent<DailyRewardEntry>());
		}
	}

	/// <summary>
	/// The entry for dr_day_current grants its own reward. This method then saves progress, uses up
	/// one timed-boost day, starts the 72001-second countdown, and schedules a notification.
	/// </summary>
	public void collectDailyReward() {
		dr_allRewardEntries[dr_day_current].collectReward();

		// The button is disabled at once so the same day cannot be collected twice before the
		// timer starts.
		dr_button_collect.interactable = false;
		dr_day_collected++;
		PlayerPrefs.SetInt("dailyReward_day_collected", dr_day_collected);

		// Only positive day counts go down. Permanent (negative) and zero values are left as they
		// are.
		if(dr_boost_days > 0) {
			dr_boost_days--;
			PlayerPrefs.SetInt("dailyReward_boost_days", dr_boost_days);
			boostFooter_setTexts();
		}

		helper.playSound("luck");
		dailyReward_status = "WaitStart";
		// 72001 because the first tick runs at once and brings it down to 72000 seconds, which is
		// 20 hours.
		dailyReward_time = 72001;
		// The next-reward text is refreshed only when this call starts a new timer.
		if(!dailyGoldTimer_running) {
			InvokeRepeating("reduceDailyRewardTimer", 0f, 1f);
			setDailyRewardText();
		}

		// Logs when the collected index is a multiple of 7: 0, 7, 14, 21 and 28.
		if(dr_day_collected % 7 == 0) {
			helper.analytics.logEvent_statistics("dailyReward", "day", dr_day_collected.ToString());
		}

		// Receives 72001, the countdown length set just above.
		helper.notifyManager.setNotification_dailyReward(dailyReward_time);

		helper.flagManager.removeFlag("daily");
	}

	/// <summary>
	/// Restores the daily countdown at startup from the saved status and time minus
	/// Helper2.timeDiff. A reward that is not ready resumes ticking, and a ready one sets the
	/// "daily" flag and enables the collect button.
	/// </summary>
	public void checkDailyReward2() {
		dailyReward_status = PlayerPrefs.GetString("dailyReward_status", "Collect");
		dailyReward_time = PlayerPrefs.GetInt("dailyReward_time", 0) - Helper2.timeDiff;
		if(dailyReward_status != "Collect") {
			dailyReward_status = "WaitStart";
			if(!dailyGoldTimer_running) {
				InvokeRepeating("reduceDailyRewardTimer", 0f, 1f);
			}
			dr_button_collect.interactable = false;
		}
		else {
			// The "store" flag is set only when helper.firstStart is nonzero. The "daily" flag is
			// set in both cases.
			if(helper.firstStart != 0) {
				helper.flagManager.setFlag("store");
			}

			helper.flagManager.setFlag("daily");

			dr_button_collect.interactable = true;
			dr_text_nextReward.text = "Reward ready to collect!";
			// Uses the current field value, not PlayerPrefs. With the initial -1 this gives day 0.
			dr_day_current = dr_day_collected + 1;
		}
		
		// The text is filled in 1.9 seconds later. setDailyRewardText changes the label only when
		// the reward is not ready.
		Invoke("setDailyRewardText", 1.9f);
		
	}

	/// <summary>
	/// While waiting, builds the "Next reward" text for the coming day with the active multiplier
	/// applied, and saves it as "dailyReward_nextReward".
	/// </summary>
	void setDailyRewardText() {
		
		if(dr_allRewardData == null) {
			dr_allRewardData = GDEDataManager.GetAllItems<GDErevDailyRewardData>();
		}

		if(dailyReward_status != "Collect") {
			dr_day_collected = PlayerPrefs.GetInt("dailyReward_day_collected", -1);
			int next = 0;
			// Wraps to day 0 when 29 or more days are collected. A collected index of -1 also
			// gives 0.
			if(dr_day_collected < 29) {
				next = dr_day_collected + 1;
			}
			print("dr_allRewardData.Count = " + dr_allRewardData.Count);
			print("next = " + next);

			dr_boost_size_current = PlayerPrefs.GetInt("dailyReward_boost_size_current", 1);
			dr_boost_size_base = PlayerPrefs.GetInt("dailyReward_boost_size_base", 1);
			dr_boost_days = PlayerPrefs.GetInt("dailyReward_boost_days", 0);
			int dr_boost_size = 1;
			// A timed boost uses the current size. Otherwise the permanent base size applies,
			// including when the day count is negative.
			if(dr_boost_days > 0) {
				dr_boost_size = dr_boost_size_current;
			}
			else {
				dr_boost_size = dr_boost_size_base;
			}
			// Example: Amount 50 with a boost size of 2 gives 100.
			int boosted_amount = dr_allRewardData[next].Amount * dr_boost_size;
			// Replaces every occurrence of the amount's digits in the description, so "50 Gold"
			// becomes "100 Gold".
			string boosted_desc = dr_allRewardData[next].Description.Replace(dr_allRewardData[next].Amount.ToString(), boosted_amount.ToString());
			// Boost and time rewards show the multiplied count in front instead, for example "2x "
			// followed by the unchanged description.
			if(dr_allRewardData[next].Category.StartsWith("boost")) {
				boosted_desc = boosted_amount + "x " + dr_allRewardData[next].Description;
			}
			if(dr_allRewardData[next].Category.StartsWith("time")) {
				boosted_desc = boosted_amount + "x " + dr_allRewardData[next].Description;
			}
			dr_text_nextReward.text = "Not ready yet.\nNext reward: " + boosted_desc;
			PlayerPrefs.SetString("dailyReward_nextReward", boosted_desc);
		}
		
	}

	/// <summary>
	/// The once-a-second daily countdown. When it reaches zero it makes the reward collectable,
	/// sets the flags, and moves the frame to the next day or restarts the cycle.
	/// </summary>
	void reduceDailyRewardTimer () {
		// The entries are made sure to exist, because this timer can start from Start before the
		// dialog has ever been opened.
		if(dr_allRewardEntries.Count == 0) {
			getAllRewardEntries();
		}
		dailyGoldTimer_running = true;
		if(dailyReward_status == "WaitStart") {
			dailyReward_status = "WaitTicking";
			PlayerPrefs.SetString("dailyReward_status", "WaitTicking");
		}
		if(dailyReward_status == "WaitTicking") {
			dailyReward_time--;
			PlayerPrefs.SetInt("dailyReward_time", dailyReward_time);
		}
		// Everything below runs once, on the tick that reaches zero, and then the repeating invoke
		// is cancelled.
		if(dailyReward_time <= 0) {
			dailyReward_status = "Collect";
			print("#dr# ready to collect");
			dr_text_nextReward.text = "Reward ready to collect!";
			dailyGoldTimer_running = false;
			dr_button_collect.interactable = true;
			PlayerPrefs.SetString("dailyReward_status", "Collect");
			PlayerPrefs.SetInt("dailyReward_time", 0);
			CancelInvoke("reduceDailyRewardTimer");

			helper.flagManager.setFlag("store");
			helper.flagManager.setFlag("daily");

			dr_day_current = dr_day_collected + 1;
			// Frames the new day and unframes the previous one. Example: 6 collected makes day 7
			// current, and day 6 loses its frame.
			if(dr_day_current < 30) {
				dr_allRewardEntries[dr_day_current].setFrame(true);
				if(dr_day_current >= 1) {
					dr_allRewardEntries[dr_day_current-1].setFrame(false);
				}
			}
			else {
				// After day 29 (current 30), progress resets and the dialog is rebuilt. That call
				// sees "Collect" and computes -1 + 1 = 0.
				dr_day_collected = -1;
				PlayerPrefs.SetInt("dailyReward_day_collected", dr_day_collected);
				dr_day_current = 0;
				openDailyRewardDialog();
			}
		}
	}

	/// <summary>
	/// Percentages are size times 100. With base 1, the text offers 100% now and 200% after
	/// boosting, and the three purchase cards always describe base + 1.
	/// </summary>
	public void boostFooter_setTexts() {

		if(dr_boost_days == 0) {
			text_dr_boost_button.text = "Boost it";
			text_dr_boost_description.text = "Your Daily Reward is at " + dr_boost_size_base*100 + "%. Do you want to boost it to " + (dr_boost_size_base+1)*100 + "%?";
		}
		else if(dr_boost_days < 0) {
			text_dr_boost_button.text = "Boost it";
			text_dr_boost_description.text = "Your Daily Reward is at " + dr_boost_size_base*100 + "% forever. Want to boost it even more?";
		}
		else {
			text_dr_boost_button.text = "Prolong it";
			// Only the singular or plural form of "day" differs between the two branches.
			if(dr_boost_days == 1) {
				text_dr_boost_description.text = "Your Daily Reward is at " + dr_boost_size_current*100 + "% for the next " + dr_boost_days + " day.";
			}
			else {
				text_dr_boost_description.text = "Your Daily Reward is at " + dr_boost_size_current*100 + "% for the next " + dr_boost_days + " days.";
			}
		}
		text_dr_purchase_desc1.text = (dr_boost_size_base+1) * 100 + "% for 7 days";
		text_dr_purchase_desc2.text = (dr_boost_size_base+1) * 100 + "% for 30 days";
		text_dr_purchase_desc3.text = (dr_boost_size_base+1) * 100 + "% for ever";
	}

	/// <summary>
	/// A positive days value adds a timed boost at base + 1. A value of zero or less raises the
	/// permanent base by one. Both paths then refresh the dialog and the next-reward text.
	/// </summary>
	public void boostFooter_addDays(int days) {
		
		if(days > 0) {
			// When the field holds -1, the saved count is reset to 0 first, so the added days
			// start from zero.
			if(dr_boost_days == -1) {
				PlayerPrefs.SetInt("dailyReward_boost_days", 0);
			}
			// Adds to the saved count, not to the field. Buying 7 days twice gives 14.
			PlayerPrefs.SetInt("dailyReward_boost_days", days + PlayerPrefs.GetInt("dailyReward_boost_days", 0));
			PlayerPrefs.SetInt("dailyReward_boost_size_current", 1 + PlayerPrefs.GetInt("dailyReward_boost_size_base", 1));
		}
		else {
			// Permanent upgrade: the base goes up by one and current copies it. An active timed
			// boost keeps running one step higher, so base 2 with days left gives current 3.
			PlayerPrefs.SetInt("dailyReward_boost_size_base", 1 + PlayerPrefs.GetInt("dailyReward_boost_size_base", 1));
			PlayerPrefs.SetInt("dailyReward_boost_size_current", PlayerPrefs.GetInt("dailyReward_boost_size_base", 1));
			if(dr_boost_days > 0) {
				PlayerPrefs.SetInt("dailyReward_boost_size_current", 1 + PlayerPrefs.GetInt("dailyReward_boost_size_current", 1));
			}
		}
		// openDailyRewardDialog reloads the new PlayerPrefs values into the fields before
		// setDailyRewardText recomputes the text.
		helper.playSound("luck");
		openDailyRewardDialog();
		setDailyRewardText();
	}

	/// <summary>
	/// Waits one second before reading the three boost-card prices.
	/// </summary>
	void managePresentsDailyRewardOffers() {
		Invoke("setPriceSpecialOffers", 1.0f);
	}

	/// <summary>
	/// Number 1 to 3 chooses which boost product to buy. The analytics label includes the current
	/// permanent base size.
	/// </summary>
	public void buyDailyRewardOffer(int number) {
		int cardNumber = PlayerPrefs.GetInt("dailyReward_boost_size_base", 1);
		if(number == 1) {
			EasyMobile.InAppPurchasing.Purchase("Daily Reward 01");
			helper.analytics.logEvent_money("clicked", "dailyReward" + cardNumber, "01");
		}
		if(number == 2) {
			EasyMobile.InAppPurchasing.Purchase("Daily Reward 02");
			helper.analytics.logEvent_money("clicked", "dailyReward" + cardNumber, "02");
		}
		if(number == 3) {
			EasyMobile.InAppPurchasing.Purchase("Daily Reward 03");
			helper.analytics.logEvent_money("clicked", "dailyReward" + cardNumber, "03");
		}
	}

	void setPriceSpecialOffers() {
		setPriceSpecialOffer(1);
		setPriceSpecialOffer(2);
		setPriceSpecialOffer(3);
	}

	/// <summary>
	/// Copies the store's localized price into the matching card. Numbers other than 1 to 3 change
	/// nothing.
	/// </summary>
	public void setPriceSpecialOffer(int number) {
		if(number == 1) {
			Product product = EasyMobile.InAppPurchasing.GetProduct("Daily Reward 01");
			text_dr_purchase_price1.text = product.metadata.localizedPriceString;
		}
		if(number == 2) {
			Product product = EasyMobile.InAppPurchasing.GetProduct("Daily Reward 02");
			text_dr_purchase_price2.text = product.metadata.localizedPriceString;
		}
		if(number == 3) {
			Product product = EasyMobile.InAppPurchasing.GetProduct("Daily Reward 03");
			text_dr_purchase_price3.text = product.metadata.localizedPriceString;
		}
	}

	/// <summary>
	/// Collects the extras granted with each daily reward, writes them into the shared question
	/// dialog text, and shows the dr_further button only when there is at least one extra.
	/// </summary>
	public void setFurtherDailyRewards() {
		string further = string.Empty;
		if(PlayerPrefs.GetInt("rev_love_friendship with miss melnitz_bought", 0) == 1) {
			further += "+" + helper.friendshipGrowth + " friendship with your secretary\n";
		}
		// Ice cream lines appear only during the ice cream event and only for flavours whose saved
		// daily amount is above zero.
		if(helper.icecreamTime) {
			int a = PlayerPrefs.GetInt("event_icecream_daily_A", 0);
			if(a > 0) {
				further += "+" + a + " scoops of vanilla ice cream\n";
			}
			int b = PlayerPrefs.GetInt("event_icecream_daily_B", 0);
			if(b > 0) {
				further += "+" + b + " scoops of chocolate ice cream\n";
			}
			int c = PlayerPrefs.GetInt("event_icecream_daily_C", 0);
			if(c > 0) {
				further += "+" + c + " scoops of strawberry ice cream\n";
			}
			int e = PlayerPrefs.GetInt("event_icecream_daily_E", 0);
			if(e > 0) {
				further += "+" + e + " scoops of peppermint ice cream\n";
			}
			int f = PlayerPrefs.GetInt("event_icecream_daily_F", 0);
			if(f > 0) {
				further += "+" + f + " scoops of blue moon ice cream\n";
			}
			int g = PlayerPrefs.GetInt("event_icecream_daily_G", 0);
			if(g > 0) {
				further += "+" + g + " scoops of coconut ice cream\n";
			}
		}
		if(further.Length > 0) {
			further = "Everytime you collect your daily reward you'll get the following further rewards:\n\n"+further;
			further += "\nAlso all these rewards are affected by your daily reward boost. E.g. if your next reward is at 200%, you will get twice as much further rewards too.";
			dr_further.SetActive(true);
			// The text is written into the shared question dialog now, and openFurtherDailyRewards
			// only shows that dialog.
			helper.questionManager.text_question.text = further;
		}
		else {
			dr_further.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the text, opens the dialog, and scrolls it to the top-left, which is normalized
	/// position (0, 1).
	/// </summary>
	public void openFurtherDailyRewards() {
		setFurtherDailyRewards();
		helper.questionManager.questionDialog.SetActive(true);
		helper.questionManager.scrollRect.normalizedPosition = new Vector2(0, 1);
	}

	public void updateAllTimeSaver() {
		for(int a = 0; a < timeSavers.Length; a++) {
			Shop_TimeSaver tS = timeSavers[a];
			tS.setContent();
		}
	}

	/// <summary>
	/// Every buy method follows the same steps: without an internet connection it shows the notice
	/// and stops, otherwise it starts the store purchase and logs a click. Nothing here grants the
	/// content.
	/// </summary>
	public void buySpecialOffer01() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Special Offer 1");
		helper.analytics.logEvent_money("clicked", "special", "01");
	}

	/// <summary>
	/// Every setPrice method copies the localized price string of its product id into its label.
	/// </summary>
	public void setPriceSpecialOffer01() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Special Offer 1");
		text_priceSpecialOffer01.text = product.metadata.localizedPriceString;
	}

	/// <summary>
	/// Schedules the price fills, then sets the visibility of each offer from the event switches
	/// and the purchase keys. It counts how many event offers are visible to decide whether the
	/// event section shows at all.
	/// </summary>
	public void manageSpecialOffers() {
		Invoke("setPriceSpecialOffer01", 1.0f);
		Invoke("setPriceSpecialOffer02", 1.0f);
		Invoke("setPriceSpecialOffer03", 1.0f);
		Invoke("setPriceSpecialOffer04", 1.0f);
		Invoke("setPriceSpecialOffer05", 1.0f);
		Invoke("setPriceSpecialOffer06", 1.0f);
		Invoke("setPriceSpecialOffer07", 1.0f);
		Invoke("setPriceBoostSpecialOffer01", 1.0f);
		Invoke("setPriceMonthlyOffer_october20", 1.0f);
		// Hidden during the first login. The check below hides it permanently after purchase and
		// records boughtWelcomeOffer.
		if(PlayerPrefs.GetInt("statistics_logins", 0) < 2) {
			specialOffer01.SetActive(false);
		}
		if(PlayerPrefs.GetInt("purchase_specialOffer01", 0) == 1) {
			specialOffer01.SetActive(false);
			boughtWelcomeOffer = true;
		}

		// Counts the visible, unbought event offers. Example: Halloween active and unbought gives
		// +1, Christmas active but bought gives +1 - 1, so the total is 1 and the section shows.
		int specialCheckLevel15 = 0;
		if(helper.halloweenTime)
		{
			specialOffer02.SetActive(true);
			specialCheckLevel15 = specialCheckLevel15 + 1;
			if(PlayerPrefs.GetInt("purchase_specialOffer02", 0) == 1) {
				specialOffer02.SetActive(false);
				specialCheckLevel15 = specialCheckLevel15 - 1;
			}
		}
		else 
		{
			specialOffer02.SetActive(false);
		}
		if(helper.christmasTime)
		{
			specialOffer03.SetActive(true);
			// When it is bought, only specialOffer03 is hidden. specialOffer03_money stays active
			// for the whole Christmas period.
			specialOffer03_money.SetActive(true);
			specialCheckLevel15 = specialCheckLevel15 + 1;
			if(PlayerPrefs.GetInt("purchase_specialOffer03", 0) == 1) {
				specialOffer03.SetActive(false);
				specialCheckLevel15 = specialCheckLevel15 - 1;
			}
		}
		else 
		{
			specialOffer03.SetActive(false);
			specialOffer03_money.SetActive(false);
		}
		if(helper.loveTime)
		{
			specialOffer04.SetActive(true);
			specialCheckLevel15 = specialCheckLevel15 + 1;
			if(PlayerPrefs.GetInt("purchase_specialOffer04", 0) == 1) {
				specialOffer04.SetActive(false);
				specialCheckLevel15 = specialCheckLevel15 - 1;
			}
		}
		else {
			specialOffer04.SetActive(false);
		}
		// The Easter offer also requires helper.gotAllHints.
		if(helper.easterTime && helper.gotAllHints)
		{
			specialOffer05.SetActive(true);
			specialCheckLevel15 = specialCheckLevel15 + 1;
			if(PlayerPrefs.GetInt("purchase_specialOffer05", 0) == 1) {
				specialOffer05.SetActive(false);
				specialCheckLevel15 = specialCheckLevel15 - 1;
			}
		}
		else {
			specialOffer05.SetActive(false);
		}
		if(helper.beeTime)
		{
			specialOffer06.SetActive(true);
			specialCheckLevel15 = specialCheckLevel15 + 1;
			if(PlayerPrefs.GetInt("purchase_specialOffer06", 0) == 1) {
				specialOffer06.SetActive(false);
				specialCheckLevel15 = specialCheckLevel15 - 1;
			}
		}
		else 
		{
			specialOffer06.SetActive(false);
		}
		if(helper.icecreamTime)
		{
			specialOffer07.SetActive(true);
			specialCheckLevel15 = specialCheckLevel15 + 1;
			if(PlayerPrefs.GetInt("purchase_specialOffer07", 0) == 1) {
				specialOffer07.SetActive(false);
				specialCheckLevel15 = specialCheckLevel15 - 1;
			}
		}
		else {
			specialOffer07.SetActive(false);
		}

		// This offer is only ever hidden here, never turned on.
		if(PlayerPrefs.GetInt("purchase_boostSpecialOffer01", 0) == 1) {
			boostSpecialOffer01.SetActive(false);
		}
		// An owned event boost sets the party boost to 2, even when no event is running.
		if(PlayerPrefs.GetInt("event_boost", 0) == 1) {
			helper.eventData.party_boost = 2;
		}

		if(specialCheckLevel15 > 0) {
			level15Entries.SetActive(true);
			level15Header.SetActive(true);
			// The event boost button appears only inside the visible event section and only until
			// it has been bought.
			if(PlayerPrefs.GetInt("event_boost", 0) == 1) {
				eventBoost.SetActive(false);
			}
			else {
				eventBoost.SetActive(true);
			}
		}
		else {
			level15Entries.SetActive(false);
			level15Header.SetActive(false);
			eventBoost.SetActive(false);
		}

		//Month specific
		if(!helper.september20Time) {
			// Outside its period a monthly offer is hidden. Inside the period it shows until its
			// purchase key is 1.
			monthlyOffer_sept20.SetActive(false);
		}
		else {
			monthlyOffer_sept20.SetActive(true);
			if(PlayerPrefs.GetInt("purchase_monthlyOffer_september20", 0) == 1) {
				monthlyOffer_sept20.SetActive(false);
			}
		}
		if(!helper.october20Time){
			monthlyOffer_oct20.SetActive(false);
		}
		else {
			monthlyOffer_oct20.SetActive(true);
			if(PlayerPrefs.GetInt("purchase_monthlyOffer_october20", 0) == 1) {
				monthlyOffer_oct20.SetActive(false);
			}
		}
	}


	public void buySpecialOffer02() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Special Offer 2");
		helper.analytics.logEvent_money("clicked", "special", "02");
	}

	public void setPriceSpecialOffer02() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Special Offer 2");
		text_priceSpecialOffer02.text = product.metadata.localizedPriceString;
	}

	public void buySpecialOffer03() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Special Offer 3");
		helper.analytics.logEvent_money("clicked", "special", "03");
	}

	public void setPriceSpecialOffer03() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Special Offer 3");
		text_priceSpecialOffer03.text = product.metadata.localizedPriceString;
	}

	public void buySpecialOffer04() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Special Offer 4");
		helper.analytics.logEvent_money("clicked", "special", "04");
	}

	public void setPriceSpecialOffer04() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Special Offer 4");
		text_priceSpecialOffer04.text = product.metadata.localizedPriceString;
	}

	public void buySpecialOffer05() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Special Offer 5");
		helper.analytics.logEvent_money("clicked", "special", "05");
	}

	public void setPriceSpecialOffer05() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Special Offer 5");
		text_priceSpecialOffer05.text = product.metadata.localizedPriceString;
	}

	public void buySpecialOffer06() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Special Offer 6");
		helper.analytics.logEvent_money("clicked", "special", "06");
	}

	public void setPriceSpecialOffer06() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Special Offer 6");
		text_priceSpecialOffer06.text = product.metadata.localizedPriceString;
	}

	public void buySpecialOffer07() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Special Offer 7");
		helper.analytics.logEvent_money("clicked", "special", "07");
	}

	public void setPriceSpecialOffer07() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Special Offer 7");
		text_priceSpecialOffer07.text = product.metadata.localizedPriceString;
	}

	public void buyBoostSpecialOffer01() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Onetime VIP Special");
		helper.analytics.logEvent_money("clicked", "boostSpecial", "01");
	}

	public void setPriceBoostSpecialOffer01() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Onetime VIP Special");
		text_priceBoostSpecialOffer01.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_march19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly March19");
		helper.analytics.logEvent_money("clicked", "monthly", "march19");
	}

	public void setPriceMonthlyOffer_march19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly March19");
		text_monthlyOffer_march19.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_april19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly April19");
		helper.analytics.logEvent_money("clicked", "monthly", "april19");
	}

	public void setPriceMonthlyOffer_april19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly April19");
		text_monthlyOffer_april19.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_may19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly May19");
		helper.analytics.logEvent_money("clicked", "monthly", "may19");
	}

	public void setPriceMonthlyOffer_may19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly May19");
		text_monthlyOffer_may19.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_june19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly June19");
		helper.analytics.logEvent_money("clicked", "monthly", "june19");
	}

	public void setPriceMonthlyOffer_june19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly June19");
		text_monthlyOffer_june19.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_august19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly August19");
		helper.analytics.logEvent_money("clicked", "monthly", "august19");
	}

	public void setPriceMonthlyOffer_august19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly August19");
		text_monthlyOffer_aug19.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_october19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly October19");
		helper.analytics.logEvent_money("clicked", "monthly", "october19");
	}

	public void setPriceMonthlyOffer_october19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly October19");
		text_monthlyOffer_oct19.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_november19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly November 19");
		helper.analytics.logEvent_money("clicked", "monthly", "november19");
	}

	public void setPriceMonthlyOffer_november19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly November 19");
		text_monthlyOffer_nov19.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_december19() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly December 19");
		helper.analytics.logEvent_money("clicked", "monthly", "december19");
	}

	public void setPriceMonthlyOffer_december19() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly December 19");
		text_monthlyOffer_dec19.text = product.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_january20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly January 20");
		helper.analytics.logEvent_money("clicked", "monthly", "january20");
	}

	public void setPriceMonthlyOffer_january20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly January 20");
		text_monthlyOffer_jan20.text = product.metadata.localizedPriceString;
	}

	public void buyMonthlyOffer_february20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly February 20");
		helper.analytics.logEvent_money("clicked", "monthly", "february20");
	}

	public void setPriceMonthlyOffer_february20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly February 20");
		text_monthlyOffer_feb20.text = product.metadata.localizedPriceString;
	}

	/// <summary>
	/// Kind 1 or 2 chooses between the two products. Any other value does nothing after the
	/// connection check.
	/// </summary>
	public void buyMonthlyOffer_march20(int kind) {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		if(kind == 1) {
			EasyMobile.InAppPurchasing.Purchase("Monthly March 20 1");
			helper.analytics.logEvent_money("clicked", "monthly", "march20_1");
		}
		if(kind == 2) {
			EasyMobile.InAppPurchasing.Purchase("Monthly March 20 2");
			helper.analytics.logEvent_money("clicked", "monthly", "march20_2");
		}
	}

	/// <summary>
	/// Fills both price labels, one for each product variant.
	/// </summary>
	public void setPriceMonthlyOffer_march20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly March 20 1");
		text_monthlyOffer_mar20.text = product.metadata.localizedPriceString;
		Product product2 = EasyMobile.InAppPurchasing.GetProduct("Monthly March 20 2");
		text_monthlyOffer_mar20_2.text = product2.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_april20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly April 20");
		helper.analytics.logEvent_money("clicked", "monthly", "april20");
	}

	public void setPriceMonthlyOffer_april20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly April 20");
		text_monthlyOffer_apr20.text = product.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_may20(int kind) {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		if(kind == 1) {
			EasyMobile.InAppPurchasing.Purchase("Monthly May 20 1");
			helper.analytics.logEvent_money("clicked", "monthly", "may20_1");
		}
		if(kind == 2) {
			EasyMobile.InAppPurchasing.Purchase("Monthly May 20 2");
			helper.analytics.logEvent_money("clicked", "monthly", "may20_2");
		}
	}

	public void setPriceMonthlyOffer_may20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly May 20 1");
		text_monthlyOffer_may20.text = product.metadata.localizedPriceString;
		Product product2 = EasyMobile.InAppPurchasing.GetProduct("Monthly May 20 2");
		text_monthlyOffer_may20_2.text = product2.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_june20(int kind) {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		if(kind == 1) {
			EasyMobile.InAppPurchasing.Purchase("Monthly June 20 1");
			helper.analytics.logEvent_money("clicked", "monthly", "june20_1");
		}
		if(kind == 2) {
			EasyMobile.InAppPurchasing.Purchase("Monthly June 20 2");
			helper.analytics.logEvent_money("clicked", "monthly", "june20_2");
		}
	}

	public void setPriceMonthlyOffer_june20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly June 20 1");
		text_monthlyOffer_june20.text = product.metadata.localizedPriceString;
		Product product2 = EasyMobile.InAppPurchasing.GetProduct("Monthly June 20 2");
		text_monthlyOffer_june20_2.text = product2.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_july20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthly July 20");
		helper.analytics.logEvent_money("clicked", "monthly", "july20");
	}

	public void setPriceMonthlyOffer_july20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthly July 20");
		text_monthlyOffer_jul20.text = product.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_august20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		// Product ids must match the store catalog exactly, so each buy method and its price
		// method use the same literal.
		EasyMobile.InAppPurchasing.Purchase("Monthy August 20");
		helper.analytics.logEvent_money("clicked", "monthly", "august20");
	}

	public void setPriceMonthlyOffer_august20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthy August 20");
		text_monthlyOffer_aug20.text = product.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_september20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthy September 20");
		helper.analytics.logEvent_money("clicked", "monthly", "september20");
	}

	public void setPriceMonthlyOffer_september20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthy September 20");
		text_monthlyOffer_sept20.text = product.metadata.localizedPriceString;
	}
	public void buyMonthlyOffer_october20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Monthy October 20");
		helper.analytics.logEvent_money("clicked", "monthly", "october20");
	}

	public void setPriceMonthlyOffer_october20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Monthy October 20");
		text_monthlyOffer_oct20.text = product.metadata.localizedPriceString;
	}

	/// <summary>
	/// Schedules the paid valentine price. The thank-you present stays visible until it has been
	/// collected.
	/// </summary>
	public void managePresents() {
		Invoke("setPricePresent_valentine20", 1.0f);
		if(PlayerPrefs.GetInt("present_thankyou1", 0) == 0) {
			present05.SetActive(true);
		}
		else {
			present05.SetActive(false);
		}
	}

	/// <summary>
	/// Each kind grants its items, saves its key and hides its present. Unknown kinds do nothing,
	/// and "choice1" and "choice2" share one key, so only one of them can be claimed.
	/// </summary>
	public void getPresent(string kind) {
		if(kind == "newYear") {
			helper.playSound("luck");
			helper.setBalanceFlow(10.0, "Wheel");
			PlayerPrefs.SetInt("present_newyear20", 1);
			present01.SetActive(false);
		}
		if(kind == "valentine") {
			helper.playSound("luck");
			helper.setBalanceFlow(3.0, "Heart");
			PlayerPrefs.SetInt("present_valentine20", 1);
			present02.SetActive(false);
			helper.analytics.logEvent_statistics("storePresent", "valentine20", "collected for free");
		}
		// The paid valentine variant grants 6 hearts with no sound and shares the free variant's
		// key. The diary entry is added only when the saved spouse differs from the key's default.
		if(kind == "valentine2") {
			helper.setBalanceFlow(6.0, "Heart");
			PlayerPrefs.SetInt("present_valentine20", 1);
			present02.SetActive(false);
			string spouse = PlayerPrefs.GetString("rev_love_wife", "Gerda");
			if(spouse != "Gerda") {
				helper.dialogDiary.addEntry("Dear diary. Today was a very special day. This morning #wife left a lovely valentine's day gift for me. She placed 7 little love messages for me to find in the whole house. Funny thing is, I did something similar and wrote a love letter for her. After the breakfast I gave it to #wife and she was very happy and kissed me over and over. I added some hints to the letter on what we were gonna do today. Starting with a walk through her favorite rose garden, followed by a meal at the hot-dog stand she loves so much. Later we had a hot stone massage for couples (Note to myself: Never do this again!! Those stones were freaking hot! But #wife enjoyed it very much.) For the night we checked in into a cozy hotel down the coast. What a great day. What a great woman. I just watched her fall asleep. She has a smile on her face.");
			}
			
			helper.analytics.logEvent_statistics("storePresent", "valentine20", "collected for money");
		}
		if(kind == "golden") {
			helper.playSound("luck");
			// Gold uses the overload with a source label, while the other items use the plain
			// amount-and-type overload.
			helper.setBalanceFlow("shop_presentGolden20", 44.0, "Gold");
			PlayerPrefs.SetInt("present_golden20", 1);
			present03.SetActive(false);
		}
		if(kind == "choice1") {
			helper.playSound("luck");
			helper.setBalanceFlow(5.0, "Wheel");
			PlayerPrefs.SetInt("present_choice20", 1);
			present04.SetActive(false);
		}
		if(kind == "choice2") {
			helper.playSound("luck");
			helper.setBalanceFlow("shop_presentChoice20", 25.0, "Gold");
			PlayerPrefs.SetInt("present_choice20", 1);
			present04.SetActive(false);
		}
		if(kind == "thankyou1") {
			helper.playSound("luck");
			helper.setBalanceFlow(1.0, "Boost10x1h");
			PlayerPrefs.SetInt("present_thankyou1", 1);
			present05.SetActive(false);
		}

	}

	public void buyPresent_valentine20() {
		if(!helper.internetConnection) {
			helper.shopManager.showInternetNeededDialog();
			return;
		}
		EasyMobile.InAppPurchasing.Purchase("Present Valentine 20");
		helper.analytics.logEvent_money("clicked", "present", "valentine20");
	}

	public void setPricePresent_valentine20() {
		Product product = EasyMobile.InAppPurchasing.GetProduct("Present Valentine 20");
		text_present_val20.text = product.metadata.localizedPriceString;
	}


	/// <summary>
	/// Always scrolls to the gold section.
	/// </summary>
	public void SnapTo() {
		print("Scroll to bottom");
		SnapToChild("gold");
	}

	/// <summary>
	/// Only "gold", "boosts" and "timeSaver" scroll anywhere. Any other string is ignored.
	/// </summary>
	public void SnapToChild(string kind) {
		if(kind == "gold") {
			CenterOnItem(snap_gold);
		}
		if(kind == "boosts") {
			CenterOnItem(snap_boosts);
		}
		if(kind == "timeSaver") {
			CenterOnItem(snap_timeSaver);
		}
	}

	public void showGoldNeededDialog() {
		print("showGoldNeededDialog");
		goldNeededDialog.SetActive(true);
	}

	/// <summary>
	/// Closes the overlays that can cover the store, opens the store through uiMenuManager, and
	/// then scrolls to gold so the player can buy bricks.
	/// </summary>
	public void confirmGoldNeededDialog() {
		goldNeededDialog.SetActive(false);
		helper.uiMenuManager.triggerButton("store");
		helper.wheelManager.gameObject.SetActive(false);
		helper.taskManagerReal.runningWaitingObject.SetActive(false);
		helper.prestige.confirmDialog.SetActive(false);
		helper.dialogOutfit.gameObject.SetActive(false);
		SnapTo();
	}

	public void showInternetNeededDialog() {
		print("showInternetNeededDialog");
		internetNeededDialog.SetActive(true);
	}

	/// <summary>
	/// Shows or hides both gold ribbons together.
	/// </summary>
	public void remoteConfig_setRibbons(bool visible) {
		ribbon_gold01.SetActive(visible);
		ribbon_gold02.SetActive(visible);
	}

	/// <summary>
	/// Each overload saves its caller in its own field and shows the same dialog with a matching
	/// question. The price is in Golden Bricks.
	/// </summary>
	public void showSafetyDialog(Shop_Birds kind, string name, int amount) {
		sBirds = kind;
		text_safetyDialog.text = "Do you want to buy the " + name + " for " + amount + " Golden Bricks?";
		safetyDialog.SetActive(true);
	}

	public void showSafetyDialog(Shop_TimeSaver kind, string name, int amount) {
		sTimeSaver = kind;
		text_safetyDialog.text = "Do you want to buy the " + name + "h Time Saver for " + amount + " Golden Bricks?";
		safetyDialog.SetActive(true);
	}

	public void showSafetyDialog(BlueprintManager kind, string name, int amount) {
		sEnergy = kind;
		text_safetyDialog.text = "Do you want to buy the " + name + " for " + amount + " Golden Bricks?";
		safetyDialog.SetActive(true);
	}

	public void showSafetyDialog(Shop_Boosts kind, string name, int amount) {
		sBoosts = kind;
		text_safetyDialog.text = "Do you want to buy this " + name + " for " + amount + " Golden Bricks?";
		safetyDialog.SetActive(true);
	}

	public void showSafetyDialog(OutfitEntry kind, string name, int amount) {
		sOutfit = kind;
		text_safetyDialog.text = "Do you want to buy the " + name + " Outfit for " + amount + " Golden Bricks?";
		safetyDialog.SetActive(true);
	}

	/// <summary>
	/// Only the first non-null target, checked in this order, is bought and cleared. The blueprint
	/// entry is checked before the outfit.
	/// </summary>
	public void confirmSafetyDialog() {
		if(sBirds != null) {
			sBirds.buy();
			sBirds = null;
		}
		else if(sTimeSaver != null) {
			sTimeSaver.buy();
			sTimeSaver = null;
		}
		else if(sEnergy != null) {
			sEnergy.refillEnergy();
			sEnergy = null;
		}
		else if(sBoosts != null) {
			sBoosts.buy();
			sBoosts = null;
		}
		else if(helper.blueprintManager.currentEntry != null) {
			helper.blueprintManager.currentEntry.buyGold_afterDialog();
			helper.blueprintManager.currentEntry = null;
		}
		else if(sOutfit != null) {
			sOutfit.buy();
			sOutfit = null;
		}
		
		safetyDialog.SetActive(false);
	}

	/// <summary>
	/// Clears all five pending fields, so a later confirm cannot act on this cancelled request.
	/// </summary>
	public void closeSafetyDialog() {
		sBirds = null;
		sTimeSaver = null;
		sEnergy = null;
		sBoosts = null;
		sOutfit = null;
		safetyDialog.SetActive(false);
	}

	/// <summary>
	/// Scrolls so the target point lines up with the mask's reference point. The view-space
	/// distance is divided by the scrollable extent and subtracted from normalizedPosition.
	/// </summary>
	public void CenterOnItem(RectTransform target)
	{
		ScrollRect scrollRect = this.scrollRect;
		var viewRect = scrollRect.transform as RectTransform;
		var content = scrollRect.content;
 
		// Makes sure maskTransform exists, because it is the reference point measured below.
		Reset();

		//Use content's local position to target widget's world space.
		//Cancel reaching widget's world space => widget's local space (apply on viewRect) 
		Vector3 worldPointInViewLocal = GetWorldPointInWidget(viewRect, GetWidgetWorldPoint(target));
		Vector3 viewCenterInViewLocal = GetWorldPointInWidget(viewRect, GetWidgetWorldPoint(maskTransform));
		Vector3 distanceView = viewCenterInViewLocal - worldPointInViewLocal;
		
		// Axes the ScrollRect cannot move along are zeroed so they keep their current position.
		distanceView.z = 0;
		if(!scrollRect.horizontal)
			distanceView.x = 0;
		if(!scrollRect.vertical)
			distanceView.y = 0;
		
		//Real distance that canvas content scale need to move
		var totalDis = new Vector2(distanceView.x / (content.rect.size.x - viewRect.rect.size.x),
		                           distanceView.y / (content.rect.size.y - viewRect.rect.size.y));
		// Example: content height 3000, view height 1000 and a distance of 400 give 0.2, so a
		// normalized y of 0.9 becomes 0.7.
		var targetAnchorPosition = scrollRect.normalizedPosition - totalDis;
		
		// Clamped to 0 to 1 unless the movement type is Unrestricted, so the content never scrolls
		// past its edges.
		if(scrollRect.movementType != ScrollRect.MovementType.Unrestricted)
		{
			targetAnchorPosition.x = Mathf.Clamp01(targetAnchorPosition.x);
			targetAnchorPosition.y = Mathf.Clamp01(targetAnchorPosition.y);
		}
		
		scrollRect.normalizedPosition = targetAnchorPosition;
	}

	/// <summary>
	/// Finds the mask once and caches it. A Mask is preferred over a RectMask2D, and inactive
	/// children are searched too.
	/// </summary>
	void Reset()
	{
		if (maskTransform == null) {
			var m = GetComponentInChildren<Mask>(true);
			if (m) {
				maskTransform = m.rectTransform;
			}
			if (maskTransform == null) {
				var m2d = GetComponentInChildren<RectMask2D> (true);
				if (m2d) {
					maskTransform = m2d.rectTransform;
				}
			}
		}
	}

	/// <summary>
	/// Returns the world position of the point at 90% of the rect's width and height from its
	/// lower-left corner. For pivot 0.5 and height 200, the offset is +80 above the pivot.
	/// </summary>
	Vector3 GetWidgetWorldPoint(RectTransform target)
	{
		var localizedWidgetPosition = new Vector3(
			(0.9f - target.pivot.x) * target.rect.size.x,
			(0.9f - target.pivot.y) * target.rect.size.y,
			0f);
		//pivot position + item size has to be included
		var worldPos = target.localPosition + localizedWidgetPosition;
		// localPosition is in the parent's space, so the parent transform converts it to world
		// space.
		return target.parent.TransformPoint(worldPos);
	}
	
	/// <summary>
	/// Converts a world point into the local space of the given rect.
	/// </summary>
	Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
	{
		return target.InverseTransformPoint(worldPoint);
	}
	
}
