/*
 * Runs the cash-boost menu that players extend by watching ads. The remaining boost time in
 * seconds lives in helper.coroutineManager.cashMultiplier. openBoostTowerMenu shows one of three
 * panels based on that time, and setTexts fills the chosen panel. activateBoostTower adds four
 * hours up to a 24-hour cap, stores the time, restarts the multiplier coroutine, and grants Gold
 * on every 33rd activation. It then reopens the menu to refresh it. setRemaining takes a seconds
 * value and writes the countdown label while the menu is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;



public class boostCash : MonoBehaviour {
    
	public bool showAds = true;
    public Helper2 helper;
    public GameObject boostTowerMenu;
    /// <summary>
    /// One of "first", "next" or "last"; it picks which panel's texts setTexts and setRemaining
    /// write to.
    /// </summary>
    string currentState;
    public GameObject first;
    public GameObject next;
    public GameObject last;
    public Text nextRemaining;
    public Text lastRemaining;
    Text currentRemaining;
    public Text rewardText;
    public Text aboveMultiplier;
    public Text firstMultiplier;
    public Text nextMultiplier;
    public Text lastMultiplier;
    public Text nextDescription;
    public GameObject waitingDialog;
    public Text text_info;
    public Text text_waitingTime;
    private IEnumerator coroutineWait;
    private string adReward = string.Empty;

    void Start() {

    }
    
    /// <summary>
    /// Opens the boost tower menu.
    /// </summary>
    public void openBoostTowerMenu() {
        boostTowerMenu.SetActive(true);
        // 0 seconds or less shows "first", up to 79200 seconds (22 hours) shows "next", and
        // anything above shows "last"; e.g. 36000 seconds (10 hours) gives "next".
        if (helper.coroutineManager.cashMultiplier <= 0) {
            currentState = "first";
            first.SetActive(true);
            next.SetActive(false);
            last.SetActive(false);
        } else if (helper.coroutineManager.cashMultiplier <= 22*3600) {
            currentState = "next";
            first.SetActive(false);
            next.SetActive(true);
            last.SetActive(false);
        }
        else if (helper.coroutineManager.cashMultiplier > 22*3600) {
            currentState = "last";
            first.SetActive(false);
            next.SetActive(false);
            last.SetActive(true);
        }

		// The ad hint and its flag are shown and removed every time the menu opens while
		// hint_gotAd is still at its default 0.
		if (PlayerPrefs.GetInt ("hint_gotAd", 0) == 0) {
			helper.tutorialManager.showHint("ad");
			helper.flagManager.removeFlag("ad");
		}
        setTexts();
    }
    
    /// <summary>
    /// Activates the boost tower.
    /// </summary>
    public void activateBoostTower() {
        print("Show ad and activate boost.");

        // Each activation adds 14400 seconds, clamped to 86400; e.g. 22 hours plus 4 gives 26
        // hours, which is cut to 24.
        helper.coroutineManager.cashMultiplier += 4*3600;
        if (helper.coroutineManager.cashMultiplier > 24*3600) {
            helper.coroutineManager.cashMultiplier = 24*3600;
        }

        PlayerPrefs.SetInt("boost_cash_time", helper.coroutineManager.cashMultiplier);
        setRemaining(helper.coroutineManager.cashMultiplier);

        helper.coroutineManager.startCashMultiplier();


        // The activation count is saved each time. When it reaches 33 it resets to 0 and grants
        // round(multiplier * 3) Gold, which is 6 with the default multiplier of 2.
        int currentCounter = PlayerPrefs.GetInt("boost_ad_rewardCounter", 0);
        currentCounter++;

        PlayerPrefs.SetInt("boost_ad_rewardCounter", currentCounter);
        if (currentCounter >= 33) {
            currentCounter = 0;
            PlayerPrefs.SetInt("boost_ad_rewardCounter", currentCounter);
            float currentMultiplier = PlayerPrefs.GetFloat("boost_cash_multiplier", 2f);
            int rewardAmount = (int)Math.Round(currentMultiplier * 3);
            helper.setBalanceFlow("adBoost", rewardAmount, "Gold");
            helper.playSound("luck");
        }



        // Reopening re-selects the panel and rewrites the texts for the new time and counter.
        openBoostTowerMenu();


    }
    
    /// <summary>
    /// Sets the remaining and displays the time.
    /// </summary>
    /// <param name="time">Time.</param>
    public void setRemaining(int time) {

        // Nothing is written while the menu is hidden or no boost time remains, which also keeps
        // currentRemaining from being used unset.
        if (boostTowerMenu.active == false || helper.coroutineManager.cashMultiplier <= 0) {
            return;
        }

        // The panel is chosen from the live multiplier, not from the time argument.
        if (helper.coroutineManager.cashMultiplier <= 22 * 3600) {
            currentState = "next";
        } else if (helper.coroutineManager.cashMultiplier > 22 * 3600) {
            currentState = "last";
        }
        if (currentState == "next") {
            currentRemaining = nextRemaining;
        } else if (currentState == "last") {
            currentRemaining = lastRemaining;
        }

        // Writes hours, minutes and seconds, e.g. 14400 becomes "04:00:00 remaining" and 86400
        // becomes "24:00:00 remaining".
        currentRemaining.text = String.Format("{0:00}:{1:00}:{2:00}",
            time / 3600, (time % 3600) / 60, time % 60) + " remaining";
    }
    
    /// <summary>
    /// Sets the texts.
    /// </summary>
    void setTexts() {

        float curMultiplier = PlayerPrefs.GetFloat("boost_cash_multiplier", 2);
        int adskips = PlayerPrefs.GetInt("adskips", 0);
        aboveMultiplier.text = "x" + curMultiplier;

        if (currentState == "first") {
            firstMultiplier.text = "Watch one of these superb ads\nand your <b>Tower Income</b> will recieve\na <b>x" + curMultiplier + " boost for 4 hours</b>!";
        }
        if (currentState == "next") {
            nextMultiplier.text = "Sir, enjoy your\nx" + curMultiplier + " cash boost!";

            // Above 72000 seconds (20 hours), another 4 hours would pass the cap, so the text
            // promises only a fill to 24 hours.
            if (helper.coroutineManager.cashMultiplier <= 20 * 3600) {
                nextDescription.text = "Watch another ad to increase\nyour timer by 4 hours.";
            } else {
                nextDescription.text = "Watch another ad to <b>maximize</b>\nyour timer to 24 hours.";
            }
        }
        if (currentState == "last") {
            lastMultiplier.text = "Sir, enjoy your\nx" + curMultiplier + " cash boost!";
        }

        // Uses the same formula as activateBoostTower, so the promised amount matches what is
        // paid.
        int rewardAmount = (int)Math.Round(curMultiplier * 3);
        int currentCounter = PlayerPrefs.GetInt("boost_ad_rewardCounter", 0);
        rewardText.text = "Get "+rewardAmount + " Golden Bricks (boost size x 3)\nevery 33 cash boosts. You have " + currentCounter+"/33.";
    }
    
    public void resetCashBoost() {
        PlayerPrefs.SetInt("boost_ad_counter", 0);
    }

    public void hint_giveAdSkip() {

    }


}
