/*
 * Runs a persistent countdown for one present slot, identified by present_number, and lets the
 * player open and collect the present once the countdown reaches zero. The slot's state is a
 * status string plus a seconds count, stored in PlayerPrefs under keys ending in present_number. A
 * status starting with 'Wait' means counting down, 'CollectStart' means ready, and 'CollectReady*'
 * means the dialog was already opened. setContent restores that state and starts reduceTimer once
 * a second, and reduceTimer switches the slot to CollectStart at zero and raises flags.
 * openPresent shows the reward dialog, and collectPresent pays friendship and restarts the
 * countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Janine_Timers : MonoBehaviour
{
    public Helper2 helper;
    public int present_number;
    public float present_factor;
    public Image image_present;
    public Text text_present;
    public GameObject presentDialog;
    public Text text_title, text_friendship, text_factor;

    /// <summary>
    /// Seconds remaining; timer_running becomes true on the first reduceTimer tick and false when
    /// the countdown ends, which guards against a second InvokeRepeating.
    /// </summary>
    int timeLeft;
    string status = string.Empty;
    string rewardString = string.Empty;
    bool timer_running = false;

    System.Random rnd = new System.Random();

    public void setContent ()
    {
        status = PlayerPrefs.GetString ("janine_timer_status_" + present_number, "CollectStart");
        timeLeft = PlayerPrefs.GetInt ("janine_timer_time_" + present_number, 0);
        // Any stored status that does not start with 'Collect' resumes counting from the saved
        // seconds.
        if (!status.StartsWith("Collect")) {
            status = "WaitStart";
            if (!timer_running) {
                InvokeRepeating("reduceTimer", 0f, 1f);
            }
        } else {
            text_present.text = "Ready!";
            helper.flagManager.setFlag ("janine_shop" + present_number);
            helper.flagManager.setFlag ("more");
        }
        setGraphic();
    }

    void setGraphic ()
    {
        if (status.StartsWith("Collect")) {
            image_present.GetComponent<Image>().color = (Color32)new Color32(249, 211, 110, 255);
        } else {
            image_present.GetComponent<Image>().color = (Color32)new Color32(255, 237, 191, 255);
        }
    }

    void reduceTimer ()
    {
        timer_running = true;
        // The first tick after a restart promotes WaitStart to WaitTicking and persists it, so a
        // reload resumes ticking.
        if (status == "WaitStart") {
            status = "WaitTicking";
            PlayerPrefs.SetString ("janine_timer_status_" + present_number, "WaitTicking");
        }

        if (status == "WaitTicking") {
            timeLeft -= 1;
            TimeSpan t = new TimeSpan (0, 0, timeLeft);
            // Hours come from TotalHours, so they can pass 24: 129600 seconds show as 36:00:00,
            // and 3661 as 01:01:01.
            text_present.text = "Ready in " + string.Format("{0}:{1}:{2}", ((int)t.TotalHours).ToString("d2"), t.Minutes.ToString("d2"), t.Seconds.ToString("d2"));
            PlayerPrefs.SetInt ("janine_timer_time_" + present_number, timeLeft);
        }

        // Checked after decrementing, so a timeLeft already pushed below zero by
        // setPresentAfterOffline ends on the next tick.
        if (timeLeft <= 0) {
            status = "CollectStart";
            text_present.text = "Ready to claim!";
            timer_running = false;
            setGraphic();
            PlayerPrefs.SetString ("janine_timer_status_" + present_number, "CollectStart");
            PlayerPrefs.SetInt ("janine_timer_time_" + present_number, 0);
            CancelInvoke("reduceTimer");
            helper.flagManager.setFlag ("janine_shop" + present_number);
            helper.flagManager.setFlag ("more");
        }
    }

    public void openPresent ()
    {
        print ("#ice# openPresent " + present_number);

        print ("#ice# status = " + status);
        helper.dialogJanine.present_currentlyOpen = present_number;

        // Opening a ready present moves it to CollectReady so that state is saved; the following
        // block then matches the new status too and fills the same texts again.
        if (status == "CollectStart") {
            presentDialog.SetActive(true);

            if (present_number == 1) {
                text_title.text = "Lunch Break";
            }
            if (present_number == 4) {
                text_title.text = "Bike Ride";
            }
            text_factor.text = "(Daily Friendship Growth x" + present_factor + ")";
            text_friendship.text = "+" + getFriendship() + " Friendship";

            status = "CollectReady*" + rewardString;
            PlayerPrefs.SetString("janine_timer_status_" + present_number, status);
        }

        if (status.StartsWith("CollectReady")) {
            presentDialog.SetActive(true);

            if (present_number == 1) {
                text_title.text = "Lunch Break";
            }
            if (present_number == 4) {
                text_title.text = "Bike Ride";
            }
            text_factor.text = "(Daily Friendship Growth x" + present_factor + ")";
            text_friendship.text = "+" + getFriendship() + " Friendship";
        }
    }

    int getFriendship ()
    {
        // Rounds up: growth 7 with factor 1.5 gives 10.5, which is shown and paid as 11.
        return (int)Math.Ceiling((double)(helper.friendshipGrowth * present_factor));
    }


    public void collectPresent (int multiplier)
    {
         helper.playSound("luck");
        presentDialog.SetActive(false);

        status = "WaitStart";
        // The counts start one second over because the first tick runs immediately and subtracts
        // one: 28801 first shows 08:00:00, and 129601 shows 36:00:00.
        if (present_number == 1) timeLeft = 28801;
        if (present_number == 4) timeLeft = 129601;
        // status is only written to PlayerPrefs when reduceTimer runs; if a timer is already
        // running, it simply continues with the new timeLeft.
        if (!timer_running) InvokeRepeating("reduceTimer", 0f, 1f);

        //save stats
        if (present_number == 1) {
            PlayerPrefs.SetInt ("janine_act_bowling", PlayerPrefs.GetInt ("janine_act_bowling", 0) + 1);
            helper.dialogJanine.clickable_setHeader("bowling");
        }
        if (present_number == 4) {
            PlayerPrefs.SetInt ("janine_act_movie", PlayerPrefs.GetInt ("janine_act_movie", 0) + 1);
            helper.dialogJanine.clickable_setHeader("movie");
        }

        setGraphic();

        //award friendship
        helper.dialogJanine.checkForReward(getFriendship() * multiplier);
    }


    public void setPresentAfterOffline ()
    {
        if (timer_running) {
            // Subtracts Helper2.timeDiff only for a running countdown; a result at or below zero
            // completes on the next tick.
            timeLeft -= Helper2.timeDiff;
        }
    }
}
