/*
 * Manages one timed bee-hive present, selected by present_number, and keeps its status and
 * remaining seconds in PlayerPrefs keys that end with that number. The status moves from
 * CollectStart to CollectReady*bees_honey when the present is opened and its reward rolled. After
 * collection it moves to WaitStart and then WaitTicking, while reduceTimer runs once a second
 * until the time reaches zero and sets CollectStart again. setContent restores this state from
 * storage, openPresent shows the stored or newly rolled reward, and collectPresent pays it out and
 * restarts the cooldown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Event_Bee_Special_Hive : MonoBehaviour {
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
    /// <summary>
    /// Remaining cooldown in seconds, saved to PlayerPrefs on every tick.
    /// </summary>
    private int timeLeft;
    /// <summary>
    /// Set by the first reduceTimer call and cleared when it cancels itself, so a second repeating
    /// invoke is not scheduled while one is running.
    /// </summary>
    private bool timer_running = false;


    private System.Random rnd = new System.Random();
    private string status = string.Empty;
    private string rewardString = string.Empty;
    
    public void setContent()
    {
        // The CollectStart default makes a hive with no saved state claimable at once.
        status = PlayerPrefs.GetString("event_bee_hive_status_" + present_number, "CollectStart");
        timeLeft = PlayerPrefs.GetInt("event_bee_hive_time_" + present_number, 0);
        // Any saved status other than a Collect one, including WaitTicking, resumes as WaitStart.
        // The repeating invoke has no start delay, so its first call turns that back into
        // WaitTicking at once.
        if (!status.StartsWith("Collect"))
        {
            status = "WaitStart";
            if(!timer_running)
                InvokeRepeating("reduceTimer", 0,1);
        }
        else
        {
            text_present.text = "Ready to claim!";
            helper.flagManager.setFlag("bee_shop" + present_number);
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
            // The first tick after a cooldown starts saves WaitTicking, so a reload resumes the
            // countdown.
            status = "WaitTicking";
            PlayerPrefs.SetString("event_bee_hive_status_" + present_number, "WaitTicking");
        }
        if (status == "WaitTicking")
        {
            timeLeft -= 1;
            TimeSpan t = new TimeSpan(0, 0, timeLeft);
            // TotalHours keeps long cooldowns from wrapping at a day, so 129600 seconds shows as
            // 36:00:00.
            string answer = string.Format("{0}:{1}:{2}", ((int)t.TotalHours).ToString("d2"), t.Minutes.ToString("d2"), t.Seconds.ToString("d2"));
            text_present.text = "Ready in " + answer;
            PlayerPrefs.SetInt("event_bee_hive_time_" + present_number, timeLeft);
        }
        // This check sits outside the ticking branch, so a stored time that is already zero or
        // below still ends the wait on the first tick.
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
            helper.flagManager.setFlag("bee_shop" + present_number);
        }
    }

    public void openPresent()
    {
        print("#bee# openPresent " + present_number);

        print("#bee# status = " + status);
        // The open present's number is written to the shared rewards dialog before either branch
        // runs.
        helper.dialogBeeHoneyRewards.present_currentlyOpen = present_number;
        if (status == "CollectStart")
        {
            presentDialog.SetActive(true);
            if(present_number == 1)
                text_dialog_title.text = "Bee Hive";
            if (present_number == 2)
                text_dialog_title.text = "Bigger Bee Hive";
            if (present_number == 3)
                text_dialog_title.text = "Uber Bee Hive";

            text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips",0)+" Ad Skips available";

            getPresentContent();
            // The rolled reward is saved inside the status. Reopening therefore shows the same
            // numbers instead of rolling again, and the branch below then parses and displays it
            // within this same call.
            status = "CollectReady*" + rewardString;
            PlayerPrefs.SetString("event_bee_hive_status_" + present_number, status);
        }
        if (status.StartsWith("CollectReady"))
        {
            // For example, "CollectReady*52_60" yields "52_60".
            rewardString = status.Split('*')[1];
            uncryptReward();

            presentDialog.SetActive(true);
            if (present_number == 1)
                text_dialog_title.text = "Bee Hive";
            if (present_number == 2)
                text_dialog_title.text = "Bigger Bee Hive";
            if (present_number == 3)
                text_dialog_title.text = "Uber Bee Hive";
            text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips", 0) + " Ad Skips available";
        }
    }

    public void getPresentContent()
    {
        //3 options
        int api = rnd.Next(0, 100);  //100%
        // api is 0 to 99, since Next excludes its upper bound. Below 45 gives fewer bees and more
        // honey, 45 to 89 gives more bees and less honey, and 90 to 99 gives more of both.
        int b = 0;
        int c = 0;
        if (api < 45) // 1-45 ..... 45%
        {
            b = rnd.Next(30, 60);
            c = rnd.Next(40, 80);
        }
        else if (api < 90)  // 46-90 ..... 45%
        {
            b = rnd.Next(60, 110);
            c = rnd.Next(30, 50);
        }
        else if (api < 100) // 91-100 ..... 10%
        {
            b = rnd.Next(60, 110);
            c = rnd.Next(40, 80);
        }

        int total = PlayerPrefs.GetInt("event_bee_honey", 0);
        float multiplier = 0;
        // The tier comes from event_bee_honey, for example 700 selects 0.7.
        if (total < 100)
        {
            multiplier = 0.3f;
        }
        else if (total < 500)
        {
            multiplier = 0.5f;
        }
        else if (total < 1000)
        {
            multiplier = 0.7f;
        }
        else if (total < 5000)
        {
            multiplier = 1f;
        }
        else if (total < 10000)
        {
            multiplier = 1.2f;
        }
        else if (total < 50000)
        {
            multiplier = 1.4f;
        }
        else if (total < 150000)
        {
            multiplier = 1.6f;
        }
        else
        {
            multiplier = 2f;
        }
        // With b = 50 and a total of 700, b becomes 35. The cast truncates any fraction.
        b = (int)(b*multiplier);
        c = (int)(c*multiplier);

        float factor_hive = 1;
        float factor_event = 1;
        float factor_rewards = 1;
        if (present_number == 1 && PlayerPrefs.GetInt("event_bee_reward_hive4",0) == 1)
        {
            factor_event = 1.20f;
        }

        if (present_number == 2)
        {
            factor_hive = 1.75f;
            if (PlayerPrefs.GetInt("event_bee_reward_hive5", 0) == 1)
            {
                factor_event = 1.20f;
            }
        }
        if (present_number == 3)
        {
            factor_hive = 2.50f;
            if (PlayerPrefs.GetInt("event_bee_reward_hive6", 0) == 1)
            {
                factor_event = 1.20f;
            }
        }
        if (PlayerPrefs.GetInt("event_bee_reward_hive7", 0) == 1)
        {
            factor_rewards = 1.20f;
        }

        // All three factors multiply together, up to 2.5 × 1.2 × 1.2 = 3.6 for hive 3. Hive 2 with
        // no flags turns 40 bees into 70.
        b = (int)((float)b * factor_hive * factor_event * factor_rewards);
        c = (int)((float)c * factor_hive * factor_event * factor_rewards);
        // The "bees_honey" format is what uncryptReward splits on.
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
        if (present_number == 3)
            timeLeft = 129601; //36 hours
        // If a timer is already running, it picks up the WaitStart status on its next tick.
        if (!timer_running)
            InvokeRepeating("reduceTimer", 0, 1);
        setGraphic();

        StartCoroutine(giveReward(multiplier));
    }

    private IEnumerator giveReward(int multiplier)
    {
        // Bees and honey are credited multiplied, with a short wait between them, and the rewards
        // dialog is reloaded after 3 and 7 seconds.
        helper.setBalanceFlow(bees * multiplier, "Bee");
        yield return helper.opt_delay_02;
        helper.setBalanceFlow(honey * multiplier, "Honey2");
        helper.dialogBeeHoneyRewards.Invoke("reloadDialog", 3f);
        helper.dialogBeeHoneyRewards.Invoke("reloadDialog", 7f);
    }
    
    public void setPresentAfterOffline()
    {
        // Helper2.timeDiff is subtracted only while a countdown is running, and the result is
        // saved right away.
        if (timer_running)
            timeLeft -= Helper2.timeDiff;
        PlayerPrefs.SetInt("event_bee_hive_time_" + present_number, timeLeft);
    }
}
