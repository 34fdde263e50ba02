/*
 * Holds debug cheats, offline income calculation, a queued achievement popup, sound playback and
 * the startup sequencing of menus. Offline income is computed from the shared timeDiff:
 * cheatElapseTime sets it and then asks the canvas manager to recalculate.
 * revamp_calculateOfflineIncome sums tower and basement earnings, adjusts them for boosts that
 * lasted only part of that time, and hands the totals to openWelcomeBackDialog. Achievements wait
 * in the PlayerPrefs key "achievement_array", with '|' between entries and '~' between fields.
 * triggerAchievement appends to it, openAchievement pops and shows one entry, and the
 * _closeAchievement timer leads to closeAchievement, which shows the next entry.
 * initialHideMenusRevamp moves menus down by one screen height, and crHideMenues later moves them
 * back and deactivates them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public partial class Helper2 : TalroDorHelper {
	/// <summary>
	/// Once game services are initialized, each call alternates between the leaderboard UI and the
	/// achievements UI as em_counter cycles 0, 1, 0. Before that, each call only starts
	/// initialization, so the first call after it completes shows the leaderboard.
	/// </summary>
	private void easyMobileTest(){
		addDebugPrint("EasyMobile.GameServices.IsInitialized() = true");
		bool isInit = false;
		isInit = EasyMobile.GameServices.IsInitialized();
		addDebugPrint("GameServices.IsInitialized() = "+isInit);
		isInit = EasyMobile.GameServices.IsInitialized();
		addDebugPrint("GameServices.IsInitialized() = "+isInit);

		if(EasyMobile.GameServices.IsInitialized()){
			addDebugPrint("EasyMobile.GameServices.IsInitialized() = true with em_counter = "+em_counter);
			if(em_counter == 0){
				EasyMobile.GameServices.ShowLeaderboardUI();
			}else if(em_counter == 1){
				EasyMobile.GameServices.ShowAchievementsUI();
			}
			em_counter++;
			if(em_counter > 1)em_counter = 0;
		}else{
			addDebugPrint("EasyMobile.GameServices.IsInitialized() = false");
			addDebugPrint("Call EasyMobile.GameServices.Init()");
			EasyMobile.GameServices.Init();
		}
	}
	/// <summary>
	/// The cheat string drops two prefix characters, then reads digits and one kind letter: "xx12b"
	/// gives maxlevel 12 and kind "b". It builds one building for each entry in buildings_left. The
	/// first is at maxlevel and the rest are at random levels from 3 to maxlevel inclusive.
	/// </summary>
	private void cheatBuildMulti(string cheat){
		if (PlayerPrefs.GetInt("buildings_left", gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) < 1) {
			return;
		}
		cheat = cheat.Substring(2);
		int maxlevel = int.Parse(cheat.Substring(0, cheat.Length - 1));
		string kind = cheat.Substring(cheat.Length - 1);
		System.Random rnd = new System.Random();
		int level = 0;
		// The count is read once, so the decrement that each cheatBuildSingle call makes to
		// buildings_left does not shorten this loop. When more than one building is left, maxlevel
		// must be at least 2, because Random.Next throws when its lower bound exceeds its upper
		// bound.
		for (int count = PlayerPrefs.GetInt ("buildings_left", gEnergy + PlayerPrefs.GetInt ("knowhow_energy", 0)), i = 0; i < count; i++) {
			if (i == 0) {
				level = maxlevel;
			} else {
				level = rnd.Next (3, maxlevel + 1);
			}
			cheatBuildSingle ("bs" + level + kind);
		}
	}
	/// <summary>
	/// Adds bricks to each level from 1 to maxlevel, using a factor that starts at 100 and falls on
	/// every level. Only kinds "b" and "g" get a nonzero step; any other kind keeps the factor at
	/// 100, so each level gets 300 bricks. A maxlevel of 0 with kind b or g throws
	/// DivideByZeroException.
	/// </summary>
	private void cheatBuildSingle(string cheat) {
		if (PlayerPrefs.GetInt("buildings_left", gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) < 1) {
			print ("Not enough buildings left.");
			return;
		}
		cheat = cheat.Substring(2);
		int maxlevel = int.Parse (cheat.Substring (0, cheat.Length - 1));
		string kind = cheat.Substring (cheat.Length - 1);

		int range = 0;
		if (kind == "b") {
			// Integer division: for maxlevel 7, kind b gives a step of 17 and kind g gives 90/7 =
			// 12.
			range = 120/maxlevel;
		}
		if (kind == "g") {
			range = 90/maxlevel;
		}
		System.Random rnd = new System.Random ();
		int oldFactor = 100;
		for (int level = 1; level <= maxlevel; level++) {
			int bricksPerLayer = 300;
			// The factor falls by the step minus a random 0..step/2. With a step of 12, each level
			// drops it by 6 to 12, so the factor goes from 100 to somewhere between 88 and 94,
			// giving 264 to 282 bricks.
			int newFactor = oldFactor - range + rnd.Next (0, range / 2 + 1);
			int bricks = (bricksPerLayer * newFactor) / 100;
			// A minimum of 5 bricks, so deep levels whose factor falls to zero or below still add
			// something.
			if (bricks < 5) {
				bricks = 5;
			}
			oldFactor = newFactor;
			PlayerPrefs.SetFloat ("rev_level_" + level + "_citizens", PlayerPrefs.GetFloat ("rev_level_" + level + "_citizens") + bricks);
		}
		// rev_maxLevel only ever grows here.
		if (PlayerPrefs.GetFloat ("rev_maxLevel") < maxlevel) {
			PlayerPrefs.SetFloat ("rev_maxLevel", maxlevel);
		}
		canvasManager.calculateBricks(maxlevel*10+1);
		updateTowerEntries = true;
		// Uses the same default expression as the guard, so a missing key counts as gEnergy plus
		// the know-how energy before it is reduced by one.
		PlayerPrefs.SetInt ("buildings_left", PlayerPrefs.GetInt ("buildings_left", gEnergy + PlayerPrefs.GetInt ("knowhow_energy", 0)) - 1);
		canvasManager.SetHeaderValue ("buildings_left");
	}
	/// <summary>
	/// Drops one prefix character and reads an amount and a unit of s, m, h or d: "t3h" gives 3 *
	/// 3600 = 10800 seconds. Any other unit leaves 0. The arithmetic is int, so day amounts above
	/// about 24855 exceed the int range.
	/// </summary>
	public void cheatElapseTime(string cheat){
		cheat = cheat.Substring(1);
		int timeAmount = int.Parse(cheat.Substring(0, cheat.Length - 1));
		string timeType = cheat.Substring(cheat.Length - 1);
		int seconds = 0;
		if (timeType == "s") {
			seconds = timeAmount;
		}
		if (timeType == "m") {
			seconds = timeAmount * 60;
		}
		if (timeType == "h") {
			seconds = timeAmount * 60 * 60;
		}
		if (timeType == "d") {
			seconds = timeAmount * 60 * 60 * 24;
		}
		// timeDiff must be set before recalculateAfterOffline runs, because the offline
		// calculation reads it.
		timeDiff = seconds;
		canvasManager.recalculateAfterOffline ();
	}
	/// <summary>
	/// Returns the first match in GetComponentsInChildren order, which includes fromGameObject
	/// itself and skips inactive children. Returns null when nothing matches.
	/// </summary>
	public GameObject getChildGameObject(GameObject fromGameObject, string withName) {
   		Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>();
   		foreach(Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
  		return null;
	}	
	/// <summary>
	/// Shifts each menu down by one screen height while it stays active, then clears menu and
	/// achievement state. crHideMenues adds the same height back, so the two must run as a pair.
	/// </summary>
	public void initialHideMenusRevamp(){	
		print ("initialHideMenusRevamp Start");

		towerMenu.transform.position = new Vector3 (towerMenu.transform.position.x, towerMenu.transform.position.y - Screen.height);
		researchMenu.transform.position = new Vector3 (researchMenu.transform.position.x, researchMenu.transform.position.y - Screen.height);
		blueprintMenu.transform.position = new Vector3 (blueprintMenu.transform.position.x, blueprintMenu.transform.position.y - Screen.height);
		prestigeMenu.transform.position = new Vector3 (prestigeMenu.transform.position.x, prestigeMenu.transform.position.y - Screen.height);
		shuffleMenu.transform.position = new Vector3 (shuffleMenu.transform.position.x, shuffleMenu.transform.position.y - Screen.height);
		revampedUpgradeMenu.transform.position = new Vector3 (revampedUpgradeMenu.transform.position.x, revampedUpgradeMenu.transform.position.y - Screen.height);
		shopMenu.transform.position = new Vector3 (shopMenu.transform.position.x, shopMenu.transform.position.y - Screen.height);
		walletMenu.SetActive (false);
		menuOpen = string.Empty;
		achievementOpen = false;
		StartCoroutine (crHideMenues ());
		print ("initialHideMenusRevamp End");
	}
	/// <summary>
	/// Returns the position of entry among its parent's children, or -1. entry must have a parent.
	/// </summary>
	public int getIndexOfMyself(GameObject entry){
		Transform entryT = entry.transform;
		Transform parent = entryT.parent;
		for (int i = 0; i < parent.childCount; i++) {
			if (parent.GetChild (i) == entryT) {
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Any path other than "misc" goes to spriteManager. "misc" sprites are loaded from Resources
	/// and cached by name in loadedSprites. A missing sprite returns "dummy01" and is not cached,
	/// so later calls try the load again.
	/// </summary>
	public Sprite loadSprite(string path, string name){
		if (path != "misc") {
			return spriteManager.getSprite (path, name);
		} else {
			if(!loadedSprites.ContainsKey(name)){
				Sprite newSprite = Resources.Load<Sprite>(name);
				if (newSprite == null) {
					return Resources.Load<Sprite>("dummy01");
				}
				loadedSprites.Add (name, newSprite);
				return newSprite;
			} else{
				return loadedSprites[name];
			}
		}
	}
	/// <summary>
	/// Longs are stored as strings. A missing key parses as 0, and a non-numeric value throws
	/// FormatException, so the -1 start value is never returned.
	/// </summary>
	public long getPrefLong(string ident){
		long result = -1L;

			string lValueString = PlayerPrefs.GetString (ident,"0");
			result = long.Parse (lValueString);
		return result;
	}
	public void setPrefLong(string ident, long lValue){
		string lValueString = lValue.ToString();
			// The Save call below writes the value to disk right away instead of waiting for the
			// next automatic save.
			PlayerPrefs.SetString (ident, lValueString);

		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Computes cash and expansion income for the timeDiff seconds spent offline. It first removes
	/// multipliers that apply now, then multiplies back only the share of time each boost actually
	/// covered. Basement upkeep is paid from offline income plus the available balance, and the
	/// result goes to the welcome-back dialog.
	/// </summary>
	public void revamp_calculateOfflineIncome(){
		double offlineIncome = 0;
		double maxLevel = PlayerPrefs.GetFloat ("rev_maxLevel", 1);
		string nowCharging = PlayerPrefs.GetString ("charges_save", string.Empty);
		string nowChargingStatus = string.Empty;
		int nowChargingEntry = 0;
		float oldChargerBoost = 1;
		if (nowCharging.Length > 0) {
			// charges_save is '_'-separated: part 0 is a status and part 1 an entry number. The
			// charger factor is averaged over time only while the status is "running"; otherwise
			// it stays 1.
			nowChargingStatus = nowCharging.Split ('_') [0];
			if (nowChargingStatus == "running") {
				oldChargerBoost = getChargerFactor ();
			}
			nowChargingEntry = int.Parse (nowCharging.Split ('_') [1]);
		}
		// Reads the first ten tower entries, so allTowerEntries must hold at least ten.
		for (int i = 0; i < 10; i++) {
			Transform entry = tower.allTowerEntries [i];
			TowerEntry script = entry.GetComponent<TowerEntry> ();

			double upkeep = script.income;
			// Counts the whole maxTime cycles that fit in timeDiff. An entry whose maxTime is
			// below 1 earns once per second instead.
			int loops = (int)(timeDiff / script.maxTime);
			if (script.maxTime < 1) {
				loops = timeDiff;
			}

			double levelIncome = upkeep * loops;
			// Tower entries below nowChargingEntry - 10 are charged. Their chargerBoost is swapped
			// for the time-averaged factor: nowChargingEntry 13 affects entries 0, 1 and 2.
			if (i < nowChargingEntry - 10) {
				levelIncome = levelIncome / script.chargerBoost * oldChargerBoost;
			}

			offlineIncome = offlineIncome + levelIncome;
		}

		int vipBoost = PlayerPrefs.GetInt ("boost_cash_time", 0);
		float vipMultiplier = 1;
		if (vipBoost > 0) {
			vipMultiplier = PlayerPrefs.GetFloat ("boost_cash_multiplier", 2);
		}

		int originalVipBoost = PlayerPrefs.GetInt ("boost_vip_time", 0);
		float originalVipMultiplier = 1;
		if (originalVipBoost > 0) {
			originalVipMultiplier = PlayerPrefs.GetFloat ("vip_modifier", 1);
		}
		// Divides out the cash boost and VIP multipliers here, so the blocks below can reapply
		// each one only for the part of timeDiff it lasted.
		offlineIncome = offlineIncome / (vipMultiplier * originalVipMultiplier);

		/* Time Saver Price Calc */
		if (timeSaverActive) {
			// Time saver mode ignores the per-entry sums and uses the current rate times timeDiff.
			// The rate is at least 1 per second, and the result is capped below the double
			// maximum.
			double updatedBalance = tower.currentBalancePerSecond;
			if (updatedBalance <= 0) {
				updatedBalance = 1;
			}
			double newOfflineIncome = updatedBalance * timeDiff;
			if(newOfflineIncome > 9.99999e+305){
				newOfflineIncome = 9.99999e+305;
			}
			offlineIncome = newOfflineIncome;
		}
		/* 5h Cash Boost saving */
		else {
			int boost_vip_time = PlayerPrefs.GetInt ("boost_cash_time", 0);
			if (boost_vip_time > 0) {
				float saved_vipMultiplier = PlayerPrefs.GetFloat ("boost_cash_multiplier", 2);
				// timeDiff 3600 with 1800 boost seconds left at x2 gives (1800*2 + 1800) / 3600 =
				// 1.5. The leftover boost time drops by timeDiff, stops at 0, and is saved.
				// timeDiff must be positive here.
				int beforeVip = Math.Min(timeDiff, boost_vip_time);
				float newMultiplier = (beforeVip*saved_vipMultiplier + (timeDiff-beforeVip)) / timeDiff;
				offlineIncome = offlineIncome * newMultiplier;
				boost_vip_time = Math.Max(0, boost_vip_time - timeDiff);
				PlayerPrefs.SetInt ("boost_cash_time", boost_vip_time);
			}
			/* VIP boost saving */
			boost_vip_time = PlayerPrefs.GetInt ("boost_vip_time", 0);
			// The VIP boost uses the same time-weighted scheme with vip_modifier and saves its own
			// remaining time.
			if (boost_vip_time > 0) {
				float saved_vipMultiplier = PlayerPrefs.GetFloat ("vip_modifier", 1);
				int beforeVip = Math.Min(timeDiff, boost_vip_time);
				float newMultiplier = (beforeVip*saved_vipMultiplier + (timeDiff-beforeVip)) / timeDiff;
				offlineIncome = offlineIncome * newMultiplier;
				boost_vip_time = Math.Max(0, boost_vip_time - timeDiff);
				PlayerPrefs.SetInt ("boost_vip_time", boost_vip_time);
			}
		}

		/* Basement Income */
		double allBasementIncome = 0;
		// Basement levels are processed in order, up to the highest seen and never past ten.
		// Levels whose toggle is off are skipped.
		double allBasementUpkeep = 0;
		float allMaxBasementSeen = PlayerPrefs.GetFloat ("rev_maxBasement", 0);

		double availableBalance = dataManager.balance - dollarSum;
		for (int i = 0; i < allMaxBasementSeen; i++) {
			if (i >= 10) {
				break;
			}

			Transform entry = tower.allBasementEntries [i];
			BasementEntry script = entry.GetComponent<BasementEntry> ();
			if (!script.toggle.isOn) {
				continue;
			}

			double upkeep = script.loss;
			double loops = timeDiff / script.maxTime;
			if (script.maxTime < 1) {
				loops = timeDiff;
			}
			double levelUpkeep = upkeep * loops;
			double levelIncome = script.income * loops;
			// Charged basement entries are counted from the top: nowChargingEntry 3 affects
			// entries 7, 8 and 9.
			if (i >= 10 - nowChargingEntry) {
				levelIncome = levelIncome / script.chargerBoost * oldChargerBoost;
			}

			// Stops at the first level whose upkeep cannot be paid. It runs only the cycles the
			// remaining money covers: 50 left at 20 per cycle gives 2.5 cycles. No later levels
			// are processed after that.
			if (allBasementUpkeep + levelUpkeep > offlineIncome + availableBalance) {
				// upkeep is too much ~~> build as many els as possible!
				double upkeepRest = offlineIncome + availableBalance - allBasementUpkeep;
				double upkeepLoops = upkeepRest / upkeep;
				upkeepLoops = Math.Min (loops, upkeepLoops);
				double remainingUpkeep = upkeep * upkeepLoops;
				double remainingIncome = script.income * upkeepLoops;
				if (i >= 10 - nowChargingEntry) {
					remainingIncome = remainingIncome / script.chargerBoost * oldChargerBoost;
				}
				// A partial level that would earn 0.5 or less adds nothing, neither income nor
				// upkeep.
				if (remainingIncome <= 0.5) {
					break;
				}
				allBasementUpkeep = allBasementUpkeep + remainingUpkeep;
				allBasementIncome = allBasementIncome + remainingIncome;
				break;
			}

			allBasementUpkeep = allBasementUpkeep + levelUpkeep;
			allBasementIncome = allBasementIncome + levelIncome;
		}
		double usedOfflineIncome = offlineIncome;
		// reduce my offline Income by the upkeep I needed
		if(!timeSaverActive){
			// Upkeep is taken from offline income only outside time saver mode.
			usedOfflineIncome = offlineIncome - allBasementUpkeep;
		}

		/* Missing / Upsine Income */
		int vipExpansionBoost = PlayerPrefs.GetInt ("boost_expansion_time", 0);
		// Divides out the expansion boost and VIP multipliers in the same way as for cash. The VIP
		// time used is the value read before the cash block saved its reduced time.
		float vipExpansionModifier = 1;
		if (vipExpansionBoost > 0) {
			vipExpansionModifier = PlayerPrefs.GetFloat ("birds_modifier", 2);
		}
		int originalAssistantVipBoost = originalVipBoost;
		float originalAssistantVipMultiplier = 1;
		if (originalAssistantVipBoost > 0) {
			originalAssistantVipMultiplier = PlayerPrefs.GetFloat ("vip_modifier", 1);
		}
		allBasementIncome = allBasementIncome / (vipExpansionModifier * originalAssistantVipMultiplier);

		/* Time Saver Price Calc: Missing / Upsine Income */
		if (timeSaverActive) {
			// Time saver mode uses the current expansion rate times timeDiff, with no minimum and
			// no cap.
			double updatedExpansionPerSecond = tower.currentExpansionPerSecond;
			double newExpansionIncome = updatedExpansionPerSecond * timeDiff;
			allBasementIncome = newExpansionIncome;
		}
		/* Missing / Upsine Birds saving */
		else {
			// Stored expansion boost time is multiplied by birds_offlineTime to get seconds, and
			// the remainder is divided back before saving. Stored 100 at scale 3 gives 300 s;
			// after 120 s offline the modifier is 2, and (300-120)/3 = 60 is saved.
			int buff_expansion_time = PlayerPrefs.GetInt ("boost_expansion_time", 0);
			if (buff_expansion_time > 0) {
				int birds_offlineTime = PlayerPrefs.GetInt ("birds_offlineTime", 1);
				float buff_birds = PlayerPrefs.GetFloat ("birds_modifier", 2);
				buff_expansion_time = buff_expansion_time * birds_offlineTime;
				int offline = Math.Min(timeDiff, buff_expansion_time);
				float modifier = (offline*buff_birds + (timeDiff-offline)) / timeDiff;
				allBasementIncome = allBasementIncome * modifier;
				buff_expansion_time = Math.Max(0, (buff_expansion_time - timeDiff)/birds_offlineTime);
				PlayerPrefs.SetInt ("boost_expansion_time", buff_expansion_time);
			}
			/* VIP boost saving */
			buff_expansion_time = originalVipBoost;
			// VIP is reapplied to expansion without saving its time again, because the cash block
			// already reduced boost_vip_time.
			if (buff_expansion_time > 0) {
				float vipMod = PlayerPrefs.GetFloat ("vip_modifier", 1);
				int vipOffline = Math.Min(timeDiff, buff_expansion_time);
				float vipModifier = (vipOffline * vipMod + (timeDiff-vipOffline)) / timeDiff;
				allBasementIncome = allBasementIncome * vipModifier;
			}
		}
		if(allBasementIncome<0){
			print("#error# allExpansionIncome = "+allBasementIncome);
		}

		// Only cash income is capped; expansion income is passed on unchanged.
		if (usedOfflineIncome > 9.99999e+305) {
			usedOfflineIncome = 9.99999e+305;
		}

		// Simulation runs compute the totals but show no dialog; boosts restart in both cases.
		if (!simulationRunning) {
			openWelcomeBackDialog (timeDiff, usedOfflineIncome, allBasementIncome);
		}
		coroutineManager.restartBoosts();
	}
	/// <summary>
	/// Averages the charge bonus over timeDiff. Part 2 of charges_save is the bonus and part 4 the
	/// remaining charge time. timeDiff 600 with 200 s left at a bonus of 3 gives (600 + 400) / 600
	/// ≈ 1.67. An empty save gives 1.
	/// </summary>
	private float getChargerFactor(){
		float result = 1;
		string nowCharging = PlayerPrefs.GetString ("charges_save", string.Empty);
		if (nowCharging.Length > 0) {
			string[] nowChargingParts = nowCharging.Split ('_');
			string nowChargingStatus = nowChargingParts[0];
			int nowChargingEntry = int.Parse (nowChargingParts[1]);
			int original_chargeBonus = int.Parse (nowChargingParts[2]);
			int original_chargeTime = int.Parse (nowChargingParts[4]);
			int beforeRefill = Math.Min (timeDiff, original_chargeTime);
			float newMultiplier = (float)(beforeRefill * original_chargeBonus + (timeDiff - beforeRefill)) / timeDiff;
			result = newMultiplier;
		}
		return result;
	}

	/// <summary>
	/// collectedMissingOfflineReward is 0 before a stored reward is looked for, 1 after one was
	/// merged in this call, and 2 once the dialog has been shown. A stored reward, in the form
	/// time_income_expansion, is added only while the value is 0.
	/// </summary>
	public void openWelcomeBackDialog(int timeDiff, double income, double expansion){
		print ("#off# openWelcomeBackDialog with timeDiff = "+timeDiff);
		if (collectedMissingOfflineReward == 0) {
			string missingOfflineRewards = PlayerPrefs.GetString ("missingOfflineReward", string.Empty);
			if (missingOfflineRewards.Length > 0) {
			collectedMissingOfflineReward = 1;
				string[] missingOfflineRewardParts = missingOfflineRewards.Split ('_');
				timeDiff = timeDiff + int.Parse (missingOfflineRewardParts [0]);
				income = income + double.Parse (missingOfflineRewardParts [1]);
				expansion = expansion + double.Parse (missingOfflineRewardParts [2]);
				print ("#off# found missingOfflineReward, now timeDiff = "+timeDiff);
			}
		}
		// Claims silently only when there is nothing to show: no income or under a minute away,
		// the welcome reward already claimed, and no stored reward merged. Otherwise the dialog
		// opens and a return is logged.
		if ((income == 0 || timeDiff < 60) && claimedWelcomeReward && collectedMissingOfflineReward != 1) {
			welcomeBackMenu.GetComponent<Dialog_WelcomeBack> ().setText (timeDiff, income, expansion);
			welcomeBackMenu.GetComponent<Dialog_WelcomeBack> ().claimRewardSilent ();
		} else {
			welcomeBackMenu.SetActive (true);
			welcomeBackMenu.GetComponent<Dialog_WelcomeBack> ().setText (timeDiff, income, expansion);
			collectedMissingOfflineReward = 2;
			analytics.logEvent_statistics("appReturn", string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Appends "title~name~rewards" to the queue, adding a '|' separator only when the queue is not
	/// empty. The sound plays only when the queue was empty and the game is not in-game, so queued
	/// entries appear silently.
	/// </summary>
	public void triggerAchievement(string title,string name, string rewards){
		string oldAchievementStack = PlayerPrefs.GetString ("achievement_array");
		if (oldAchievementStack.Length == 0 && !ingame) {
			playAchievementSound ();
		}
		if (oldAchievementStack.Length > 0) {
			PlayerPrefs.SetString ("achievement_array", oldAchievementStack + "|");
		}
		PlayerPrefs.SetString ("achievement_array", PlayerPrefs.GetString ("achievement_array") + title + "~" +name + "~" + rewards);
		openAchievement ();
	}
	/// <summary>
	/// achievementOpenID tracks the popup state: "opening" while it slides in, the entry's name
	/// while it is shown, and "closing" after a close starts, so repeated closes are ignored.
	/// </summary>
	public void closeAchievement(){
		if (achievementOpenID == "closing") {
			return;
		}
		string newPayload = PlayerPrefs.GetString ("achievement_array");
		// When more entries wait, the slide-out is skipped. openAchievement puts the popup back at
		// its start position and shows the next entry at once.
		if (newPayload.Length > 1) {
			// there are more achievements to show
			achievementOpenID = "closing";
			achievementOpen = false;
			openAchievement ();
			return;
		}
		achievementOpenID = "closing";
		// Slides the popup right by half a screen over 1.5 s before checking the queue again.
		achievementPopup.transform.DOMoveX (achievementPopup.transform.position.x+Screen.width/2, 1.5f).SetEase (Ease.OutQuint).OnComplete (() => {
			achievementOpen = false;
			openAchievement ();
		});
	}
	/// <summary>
	/// Pops the first queued entry. Splitting with a count of 2 keeps the rest of the queue intact,
	/// and the queue is updated before the animation ends. Each entry needs at least three '~'
	/// fields, or indexing throws.
	/// </summary>
	public void openAchievement(){
		if (achievementOpenID == "opening") {
			return;
		}
		string newPayload = PlayerPrefs.GetString ("achievement_array");
		if (!achievementOpen && !ingame && newPayload.Length > 0) {
			achievementOpen = true;
			achievementOpenID = "opening";
			string[] newPayloadParts = newPayload.Split (new char[] { '|' }, 2);
			string[] achievementParts = newPayloadParts [0].Split ('~');
			achievement_failed.SetActive (false);
			achievement_title.SetActive (false);
			// A first field containing "title", in any case, uses the title layout, and exactly
			// "failed" shows the failed panel. Otherwise the three texts go into the normal
			// layout.
			if (achievementParts [0].ToLower ().Contains ("title")) {
				achievement_title.SetActive (true);
				Text[] texts = achievement_title.GetComponentsInChildren<Text> ();
				texts [0].text = achievementParts [0];
				texts [1].text = toUpperCase (achievementParts [1]);
				texts [2].text = achievementParts [2];
			} else if (achievementParts [0] == "failed") {
				achievement_failed.SetActive (true);
			} else {
				Text[] texts = achievement_normal.GetComponentsInChildren<Text> ();
				texts [0].text = achievementParts [0];
				texts [1].text = toUpperCase (achievementParts [1]);
				texts [2].text = achievementParts [2];
			}
			// Starts from the position recorded at startup, half a screen to the right, and slides
			// left over 1 s. Only then does it record the entry's name and start the 6 s close
			// timer, unless a close began meanwhile.
			achievementPopup.transform.position = achievementPosition;
			achievementPopup.transform.DOMoveX (achievementPopup.transform.position.x - (Screen.width / 2), 1f).SetEase (Ease.OutQuint).OnComplete 
			(() => {
				if(achievementOpenID != "closing"){
					achievementOpenID = achievementParts[1];
					StartCoroutine(_closeAchievement(achievementOpenID));
				}
			});
			if (newPayloadParts.Length > 1) {
				PlayerPrefs.SetString ("achievement_array", newPayloadParts [1]);
			} else {
				PlayerPrefs.SetString ("achievement_array", string.Empty);
			}
		}
	}
	/// <summary>
	/// Closes only if the same entry is still shown. A newer entry changes achievementOpenID, so an
	/// older timer does nothing.
	/// </summary>
	IEnumerator _closeAchievement(string id){
		yield return new WaitForSeconds (6);
		if (achievementOpen && id == achievementOpenID) {
			closeAchievement ();
		}
	}
	/// <summary>
	/// Produces title case rather than upper case: "GRAND TOWER" becomes "Grand Tower". It
	/// lowercases first because ToTitleCase leaves all-capital words unchanged.
	/// </summary>
	public string toUpperCase(string text){
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase (text.ToLower ());
	}

	public void timeForFunctionInitialize(){
		timerForFunction = Time.realtimeSinceStartup;
	}
	/// <summary>
	/// Prints the time since the previous call, or since timeForFunctionInitialize, then restarts
	/// the measurement.
	/// </summary>
	public void timeForFunction(string function){
		float now = Time.realtimeSinceStartup;
		print("<size=20>'"+function+"' = "+(now-timerForFunction)+"</size>\n");
		timerForFunction = now;
	}

	/// <summary>
	/// Every playback method here respects dialogSettings.soundSetting. PlayOneShot lets sounds
	/// overlap on the single audioSource.
	/// </summary>
	public void playCashSound(){
		if (dialogSettings.soundSetting) {
			audioSource.PlayOneShot (soundCash);
		}
	}
	public void playClickSound(){
		if (dialogSettings.soundSetting) {
			audioSource.PlayOneShot (soundClick);
		}
	}
	public void playApplauseSound(){
	}
	public void playClick2Sound(){
	}
	public void playBirdSound(){
		if (dialogSettings.soundSetting) {
			audioSource.PlayOneShot (soundBird);
		}
	}
	public void playAchievementSound(){
		if (dialogSettings.soundSetting) {
			audioSource.PlayOneShot (soundAchievement);
		}
	}
	/// <summary>
	/// An unknown kind plays nothing, and "flow" picks one of two clips at random.
	/// </summary>
	public void playSound(string kind){
		if (dialogSettings.soundSetting) {
			if (kind == "hammer") {
				audioSource.PlayOneShot (soundHammer);
			}
			if (kind == "luck") {
				audioSource.PlayOneShot (soundLuck);
			}
			if (kind == "knowhow") {
				audioSource.PlayOneShot (soundKnowhow);
			}
			if (kind == "shuffle") {
				audioSource.PlayOneShot (soundShuffle);
			}
			if (kind == "turnPage") {
				audioSource.PlayOneShot (soundTurnPage);
			}
			if (kind == "pumpkin") {
				audioSource.PlayOneShot (soundPumpkin);
			}
			if (kind == "flow") {
				System.Random rnd = new System.Random();
				if (rnd.Next(0, 2) == 0){
					audioSource.PlayOneShot (flow01);
				} else{
					audioSource.PlayOneShot (flow02);
				}
			}
			if (kind == "bell") {
				audioSource.PlayOneShot (bell01);
			}
			if (kind == "eat") {
				audioSource.PlayOneShot (soundEat);
			}
			if (kind == "drink") {
				audioSource.PlayOneShot (soundDrink);
			}
			if (kind == "present") {
				audioSource.PlayOneShot (soundPresent);
			}
			if (kind == "kiss") {
				audioSource.PlayOneShot (soundKiss);
			}
			if (kind == "hen01") {
				audioSource.PlayOneShot (soundHen01);
			}
			if (kind == "hen02") {
				audioSource.PlayOneShot (soundHen02);
			}
			if (kind == "ingameCut") {
				audioSource.PlayOneShot (soundIngameCut);
			}
			if (kind == "ingamePerfect") {
				audioSource.PlayOneShot (soundIngamePerfect);
			}
		}
	}
	/// <summary>
	/// Changes the pitch of the shared audioSource, so any sound started on it plays at that pitch
	/// until resetAudioPitch runs after 0.5 s or 1 s.
	/// </summary>
	public void playSoundPitch(string kind, float pitch){
		if (dialogSettings.soundSetting) {
			if (kind == "bee01") {
				audioSource.pitch = pitch;
				audioSource.PlayOneShot (soundBee01);
				Invoke ("resetAudioPitch", 0.5f);
			}
			if (kind == "bee02") {
				audioSource.pitch = pitch;
				audioSource.PlayOneShot (soundBee02);
				Invoke ("resetAudioPitch", 1f);
			}
		}
	}
	void resetAudioPitch(){
		audioSource.pitch = 1;
	}

	/// <summary>
	/// After 1.1 s it adds back the screen height removed by initialHideMenusRevamp and deactivates
	/// each menu, with a short wait between menus.
	/// </summary>
	public IEnumerator crHideMenues(){
		yield return new WaitForSeconds(1.1f);
		print ("crHideMenues Start");

		towerMenu.transform.position = new Vector3 (towerMenu.transform.position.x, towerMenu.transform.position.y + Screen.height);
		towerMenu.SetActive (false);

		yield return new WaitForSeconds (0.01f);

		researchMenu.transform.position = new Vector3 (researchMenu.transform.position.x, researchMenu.transform.position.y + Screen.height);
		researchMenu.SetActive (false);

		yield return new WaitForSeconds (0.01f);

		blueprintMenu.transform.position = new Vector3 (blueprintMenu.transform.position.x, blueprintMenu.transform.position.y + Screen.height);
		blueprintMenu.SetActive (false);

		yield return new WaitForSeconds (0.01f);

		prestigeMenu.transform.position = new Vector3 (prestigeMenu.transform.position.x, prestigeMenu.transform.position.y + Screen.height);
		prestigeMenu.SetActive (false);

		yield return new WaitForSeconds (0.01f);

		shuffleMenu.transform.position = new Vector3 (shuffleMenu.transform.position.x, shuffleMenu.transform.position.y + Screen.height);
		shuffleMenu.SetActive (false);

		yield return new WaitForSeconds (0.01f);

		revampedUpgradeMenu.transform.position = new Vector3 (revampedUpgradeMenu.transform.position.x, revampedUpgradeMenu.transform.position.y + Screen.height);
		revampedUpgradeMenu.SetActive (false);

		yield return new WaitForSeconds (0.01f);

		shopMenu.transform.position = new Vector3 (shopMenu.transform.position.x, shopMenu.transform.position.y + Screen.height);
		shopMenu.SetActive (false);

		startUpDone = true;
		print ("crHideMenues End");
	}

	/// <summary>
	/// Moves the achievement popup right by half a screen and records that as its start position,
	/// so a second call would shift it again. Each menu is activated one short delay apart, then
	/// all are deactivated except achievementPopup and VSSHARE.
	/// </summary>
	public IEnumerator initializeAllMenus(){
		print ("initializeAllMenus Load All");
		Vector3 oldPosition = new Vector3 (Screen.width / 2, 0);
		achievementPopup.transform.position += oldPosition;
		achievementPosition = achievementPopup.transform.position;
		achievementOpen = false;

		print ("#c# start " + Time.realtimeSinceStartup);

		prestigeMenu.SetActive (true);
		yield return opt_delay_005;
		shuffleMenu.SetActive (true);
		yield return opt_delay_005;
		researchMenu.SetActive (true);
		yield return opt_delay_005;
		blueprintMenu.SetActive (true);
		yield return opt_delay_005;
		walletMenu.SetActive (true);
		yield return opt_delay_005;
		achievementPopup.SetActive (true);
		yield return opt_delay_005;
		shopMenu.SetActive (true);
		yield return opt_delay_005;
		VSSHARE.SetActive (true);
		yield return opt_delay_005;
		revampedUpgradeMenu.SetActive (true);
		yield return opt_delay_005;
		towerMenu.SetActive (true);
		yield return opt_delay_005;

		prestigeMenu.SetActive (false);
		shuffleMenu.SetActive (false);
		researchMenu.SetActive (false);
		blueprintMenu.SetActive (false);
		walletMenu.SetActive (false);
		shopMenu.SetActive (false);
		revampedUpgradeMenu.SetActive (false);
		towerMenu.SetActive (false);

		// Runs the tutorial task manager until the tutorial is done, and the regular one after
		// that.
		if (PlayerPrefs.GetInt ("task_tutorialDone", 0) == 0) {
			taskManager.restartTask ();
		} else {
			taskManagerReal.restartTask ();
		}

		menuOpen = string.Empty;
		startUpDone = true;

		// Fades the transition image out over 0.5 s after 0.1 s and deactivates it once the fade
		// completes.
		canvasManager.imageTransition.DOFade (0, 0.5f).OnComplete (() => {
			canvasManager.imageTransition.gameObject.SetActive (false);
		}).SetDelay (0.1f);
		print ("Startup took " + Time.realtimeSinceStartup);
	}
	/// <summary>
	/// These three steps repeat the coroutine's startup as separate synchronous calls.
	/// </summary>
	public void initializeAllMenus2_1(){
		print ("initializeAllMenus2_1");
		Vector3 oldPosition = new Vector3 (Screen.width / 2, 0);
		achievementPopup.transform.position += oldPosition;
		achievementPosition = achievementPopup.transform.position;
		achievementOpen = false;
	}
	public void initializeAllMenus2_2(){
		print ("initializeAllMenus2_2");
		prestigeMenu.SetActive (true);
		// Sleep(0) only yields the thread, so every activation here happens within one frame.
		System.Threading.Thread.Sleep(0);
		shuffleMenu.SetActive (true);
		System.Threading.Thread.Sleep(0);
		researchMenu.SetActive (true);
		System.Threading.Thread.Sleep(0);
		blueprintMenu.SetActive (true);
		System.Threading.Thread.Sleep(0);
		walletMenu.SetActive (true);
		System.Threading.Thread.Sleep(0);
		achievementPopup.SetActive (true);
		System.Threading.Thread.Sleep(0);
		shopMenu.SetActive (true);
		System.Threading.Thread.Sleep(0);
		VSSHARE.SetActive (true);
		System.Threading.Thread.Sleep(0);
		revampedUpgradeMenu.SetActive (true);
		System.Threading.Thread.Sleep(0);
		towerMenu.SetActive (true);
		System.Threading.Thread.Sleep(0);

		prestigeMenu.SetActive (false);
		shuffleMenu.SetActive (false);
		researchMenu.SetActive (false);
		blueprintMenu.SetActive (false);
		walletMenu.SetActive (false);
		shopMenu.SetActive (false);
		revampedUpgradeMenu.SetActive (false);
		towerMenu.SetActive (false);
	}
	public void initializeAllMenus2_3(){
		print ("initializeAllMenus2_3");
		menuOpen = string.Empty;
		startUpDone = true;
		canvasManager.imageTransition.DOFade (0, 0.5f).OnComplete (() => {
			canvasManager.imageTransition.gameObject.SetActive (false);
		}).SetDelay (0.1f);
		print ("Startup took " + Time.realtimeSinceStartup);
	}

	/// <summary>
	/// After 0.5 s, zeroes balance and expansion both in memory and in PlayerPrefs.
	/// </summary>
	public IEnumerator crSafetyDeleteBalance(){
		yield return new WaitForSeconds (0.5f);
		dataManager.balance = 0;
		dataManager.expansion = 0;
		PlayerPrefs.SetString ("balance", "0");
		PlayerPrefs.SetString ("expansion", "0");
	}
	public void setMoveUpPointsButtonText(){
		moveUpPointsButtonText.text = string.Empty+PlayerPrefs.GetInt ("rev_moveUp_points", 0);
	}
	/// <summary>
	/// Starts both income updates as coroutines that run alongside each other.
	/// </summary>
	public void updateAllIncomes(){
		StartCoroutine (tower.updateTowerIncome ());
		StartCoroutine (tower.updateBasementIncome ());
}
	public void sim_activateAllMenus(){
		revampedUpgradeMenu.SetActive (true);
		researchMenu.SetActive (true);
		// Both menus are active and moved one screen width sideways, in opposite directions.
		researchMenu.transform.position = new Vector3 (researchMenu.transform.position.x - Screen.width, researchMenu.transform.position.y);
		revampedUpgradeMenu.transform.position = new Vector3 (revampedUpgradeMenu.transform.position.x + Screen.width, revampedUpgradeMenu.transform.position.y);
	}

	/// <summary>
	/// Unlike %, the result is never negative for positive m: mod(-1, 5) is (-1 + 5) % 5 = 4. It is
	/// then cut to an int, so mod(7.5f, 5) is 2.
	/// </summary>
	public int mod(float x, float m) {
		return (int)(( x%m + m) % m);
	}
	public int mod(double x, double m) {
		return (int)((x % m + m) % m);
	}
	public void shakeCamera(){
		// Shakes with the fields Magnitude, Roughness and FadeOutTime and no fade-in, so it starts
		// at full strength. The overload below takes these values as parameters instead.
		EZCameraShake.CameraShaker.Instance.ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);
	}
	public void shakeCamera(float Magnitude, float Roughness, float FadeOutTime){
		EZCameraShake.CameraShaker.Instance.ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);
	}
}
