/*
 * Runs the same present state machine as the hive, for two presents, using the same
 * event_bee_hive_status_ and event_bee_hive_time_ keys with its own present_number. setContent
 * restores the status and time and restarts the per-second countdown when waiting. openPresent
 * rolls or reloads the reward string kept in the status, and collectPresent credits it and starts
 * a 4- or 16-hour cooldown. The roll has no honey-based tiers, and only the second present is
 * scaled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Event_Bee_Special_Jar : MonoBehaviour
{
    public Helper2 helper;

    public int present_number;
    public Image image_present;
    public Text text_present;

    public GameObject presentDialog;
    public Text text_dialog_title;
    public Text text_dialog_adSkips;
    public Text text_beeReward, text_honeyReward;
    private int bees;
    private int honey;
    private int timeLeft;
    /// <summary>
    /// Set on the first tick and cleared when the countdown ends, which keeps a second repeating
    /// invoke from being scheduled.
    /// </summary>
    private bool timer_running = false;


    private System.Random rnd = new System.Random();
    private string status = string.Empty;
    private string rewardString = string.Empty;

    public void setContent()
    {
        status = PlayerPrefs.GetString("event_bee_hive_status_" + present_number, "CollectStart");
        timeLeft = PlayerPrefs.GetInt("event_bee_hive_time_" + present_number, 0);
        // A stored WaitTicking resumes as WaitStart, and the first tick, which runs immediately,
        // restores WaitTicking.
        if (!status.StartsWith("Collect"))
        {
            status = "WaitStart";
            if (!timer_running)
                InvokeRepeating("reduceTimer", 0, 1);
        }
        else
        {
            text_present.text = "Ready to claim!";
        }

        setGraphic();
    }

    private void setGraphic()
    {
        if (status.StartsWith("Collect"))
        {
            image_present.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
        }
        else
        {
            image_present.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
        }
    }

    private void reduceTimer()
    {
        timer_running = true;
        if (status == "WaitStart")
        {
            status = "WaitTicking";
            PlayerPrefs.SetString("event_bee_hive_status_" + present_number, "WaitTicking");
        }
        if (status == "WaitTicking")
        {
            timeLeft -= 1;
            TimeSpan t = new TimeSpan(0,0,timeLeft);
            // TimeSpan.ToString prints hh:mm:ss for values under a day, so 57600 seconds shows as
            // 16:00:00.
            text_present.text = "Ready in " + t.ToString();
            PlayerPrefs.SetInt("event_bee_hive_time_" + present_number, timeLeft);
        }
        // Checked after the ticking branch, so a stored time of zero or below ends the wait on the
        // first tick.
        if (timeLeft <= 0)
        {
            status = "CollectStart";
            print("#bee# ready to collect");
            text_present.text = "Ready to claim!";
            timer_running = false;
            setGraphic();
            PlayerPrefs.SetString("event_bee_hive_status_" + present_number, "CollectStart");
            PlayerPrefs.SetInt("event_bee_hive_time_" + present_number, 0);
            CancelInvoke("reduceTimer");
        }
    }

    public void openPresent()
    {
        print("#bee# openPresent "+present_number);

        print("#bee# status = "+status);
        helper.dialogBeeHoneyRewards.present_currentlyOpen = present_number;
        if (status == "CollectStart")
        {
            presentDialog.SetActive(true);
            if(present_number == 1)
                text_dialog_title.text = "Bee-hive";
            if (present_number == 2)
                text_dialog_title.text = "Bigger Bee-hive";
            
            text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips", 0) + " Ad Skips available";

            getPresentContent();
            // Storing the roll in the status keeps the same reward across reopenings, and the
            // branch below displays it in this same call.
            status = "CollectReady*" + rewardString;
            PlayerPrefs.SetString("event_bee_hive_status_" + present_number, status);
        }
        if (status.StartsWith("CollectReady"))
        {
            // The part after '*' is the "bees_honey" string that uncryptReward splits.
            rewardString = status.Split('*')[1];
            uncryptReward();

            presentDialog.SetActive(true);
            if (present_number == 1)
                text_dialog_title.text = "Bee-hive";
            if (present_number == 2)
                text_dialog_title.text = "Bigger Bee-hive";
            
            text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips", 0) + " Ad Skips available";
        }
    }

    public void getPresentContent()
    {
        //3 options
        int api = rnd.Next(0, 100);  //100%
        int b = 0;
        int c = 0;
        // api ranges 0 to 99. Below 40 favours honey, 40 to 79 favours bees, and 80 to 99 gives
        // high amounts of both.
        if (api < 40) // 1-40 ..... 40%
        {
            b = rnd.Next(50, 100);
            c = rnd.Next(60, 120);
        }
        else if (api < 80)   // 41-80 ..... 40%
        {
            b = rnd.Next(80, 150);
            c = rnd.Next(30, 60);
        }
        else if (api < 100) // 81-100 ..... 20%
        {
            b = rnd.Next(80, 150);
            c = rnd.Next(60, 120);
        }

        if (present_number == 2)
        {
            // Present 2 scales both values by 2.5 with truncation, so 55 bees become 137.
            b = (int)((float)b*2.5f);
            c = (int)((float)c*2.5f);
        }
        rewardString = b + "_" + c;
    }

    private void uncryptReward()
    {
        string[] split = rewardString.Split('_');
        bees = int.Parse(split[0]);
        honey = int.Parse(split[1]);
        displayReward();
    }

    private void displayReward()
    {
        text_beeReward.text = bees.ToString();
        text_honeyReward.text = honey.ToString();
    }

    public void collectPresent(int multiplier)
    {
        helper.playSound("luck");

        presentDialog.SetActive(false);
        status = "WaitStart";
        if (present_number == 1)
            timeLeft = 14401; //4 hours
        if (present_number == 2)
            timeLeft = 57601; //16 hours
        if (!timer_running)
            InvokeRepeating("reduceTimer", 0, 1);
        setGraphic();

        StartCoroutine(giveReward(multiplier));
    }

    private IEnumerator giveReward(int multiplier)
    {
        // Bees are credited first and Honey after a short wait, then the rewards dialog is
        // reloaded after 3 and 6 seconds.
        helper.setBalanceFlow(bees, "Bee");
        yield return helper.opt_delay_02;
        helper.setBalanceFlow(honey, "Honey");
        helper.dialogBeeHoneyRewards.Invoke("reloadDialog", 3f);
        helper.dialogBeeHoneyRewards.Invoke("reloadDialog", 6f);
    }

    public void setPresentAfterOffline()
    {
        // Only the in-memory time changes here. The next tick writes it to PlayerPrefs.
        if (timer_running)
            timeLeft -= Helper2.timeDiff;
    }
}
