/*
 * Runs one shop present, identified by present_number, through a cycle that is saved in
 * PlayerPrefs under per-present status and time keys. The cycle goes from CollectStart, to
 * CollectReady with the rolled reward stored in the status, to WaitStart and WaitTicking while
 * reduceTimer counts down once per second, and back to CollectStart. setContent restores the cycle
 * from saved data. openPresent rolls and shows the reward, and collectPresent pays it out and
 * restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class Event_HW_Special_Shop : MonoBehaviour
{
    public Helper2 helper;
    public int present_number;
    public Image image_present;
    public Text text_present;

    public GameObject presentDialog;
    public Text text_dialog_title;
    public Text text_dialog_adSkips;

    public GameObject go_reward_iceA;
    public GameObject go_reward_iceB;
    public GameObject go_reward_iceC;
    public GameObject go_reward_iceD;
    public Text text_reward_iceA;
    public Text text_reward_iceB;
    public Text text_reward_iceC;
    public Text text_reward_iceD;
    private int reward_iceA;
    private int reward_iceB;
    private int reward_iceC;
    private int reward_iceD;

    private int timeLeft;
    /// <summary>
    /// Guards against starting reduceTimer twice. It is set on the first tick and cleared when the
    /// countdown ends.
    /// </summary>
    private bool timer_running;
    /// <summary>
    /// Set by refillInstantly; the next tick forces the countdown to zero.
    /// </summary>
    private bool zeroTime;
    private string status = string.Empty;
    System.Random rnd = new System.Random();

    private string rewardString = string.Empty;


    public void setContent()
    {
        status = PlayerPrefs.GetString("event_hw_shop_status_" + present_number, "CollectStart");
        timeLeft = PlayerPrefs.GetInt("event_hw_shop_time_" + present_number, 0);
        // Any saved status that doesn't start with "Collect" resumes as WaitStart with the saved
        // seconds left. The first tick then turns it into WaitTicking.
        if (status.StartsWith("Collect") == false)
        {
            status = "WaitStart";
            if (timer_running == false)
            {
                InvokeRepeating("reduceTimer", 0f, 1f);
            }
        }
        else {
            text_present.text = "Ready to claim!";
            helper.flagManager.setFlag("hw_shop" + present_number);
        }
        setGraphic();
    }

    private void setGraphic()
    {
        // Both Collect states use the golden tint, and waiting uses the pale tint.
        if (status.StartsWith("Collect") == true)
        {
            image_present.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
        }
        else {
            image_present.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
        }
    }

    private void reduceTimer()
    {
        timer_running = true;
        if (zeroTime == true)
        {
            timeLeft = 0;
            zeroTime = false;
        }

        // Both status checks run in the same tick, so the WaitStart tick also decrements the
        // timer.
        if (status == "WaitStart")
        {
            status = "WaitTicking";
            PlayerPrefs.SetString("event_hw_shop_status_" + present_number, "WaitTicking");
        }

        if (status == "WaitTicking")
        {
            timeLeft--;

            System.TimeSpan t = new System.TimeSpan(0, 0, timeLeft);
            // TotalHours lets the hours go past 24. Example: 129600 seconds left shows "Ready in
            // 36:00:00".
            text_present.text = "Ready in " + string.Format("{0}:{1}:{2}", ((int)t.TotalHours).ToString("d2"), ((int)t.Minutes).ToString("d2"), ((int)t.Seconds).ToString("d2"));

            PlayerPrefs.SetInt("event_hw_shop_time_" + present_number, timeLeft);
        }

        // This check runs whatever the status. Finishing clears the saved time, stops the
        // repeating call and sets the ready flag.
        if (timeLeft <= 0)
        {
            status = "CollectStart";
            text_present.text = "Ready to claim!";
            timer_running = false;
            setGraphic();
            PlayerPrefs.SetString("event_hw_shop_status_" + present_number, "CollectStart");
            PlayerPrefs.SetInt("event_hw_shop_time_" + present_number, 0);
            CancelInvoke("reduceTimer");
            helper.flagManager.setFlag("hw_shop" + present_number);
        }
    }


    public void openPresent()
    {
        // Records which present the shared dialog belongs to.
        helper.dialogHalloweenRewards2.present_currentlyOpen = present_number;
        if (status == "CollectStart")
        {

            presentDialog.SetActive(true);
            if (present_number == 1) text_dialog_title.text = "Sweets Dispenser";
            if (present_number == 2) text_dialog_title.text = "Massive Dispenser";
            if (present_number == 3) text_dialog_title.text = "Sweets Shop";
            text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips", 0) + " Ad Skips available";
            // The roll is saved into the status at once, so closing and reopening the dialog shows
            // the same reward instead of rolling again.
            getPresentContent();
            // save status for restart
            status = "CollectReady*" + rewardString;
            PlayerPrefs.SetString("event_hw_shop_status_" + present_number, status);
        }
        // After the branch above sets CollectReady, this branch runs in the same call. It parses
        // the saved reward and fills the reward slots.
        if (status.StartsWith("CollectReady"))
        {
            rewardString = status.Split('*')[1];
            uncryptReward();


            presentDialog.SetActive(true);
            if (present_number == 1) text_dialog_title.text = "Sweets Dispenser";
            if (present_number == 2) text_dialog_title.text = "Massive Dispenser";
            if (present_number == 3) text_dialog_title.text = "Sweets Shop";
            text_dialog_adSkips.text = PlayerPrefs.GetInt("adskips", 0) + " Ad Skips available";
        }
    }

    /// <summary>
    /// weaker values for first: A=8,B=4,C=2,D=1
    /// Factor for present2: *1.75
    /// Factor for present3: *2.5
    /// Factor for kids: kids/50
    /// combine all factors
    /// </summary>
    public void getPresentContent()
    {
        // collect all the basics:
        int base_A = 8;
        int base_B = 4;
        int base_C = 2;
        int base_D = 1;

        int kids = PlayerPrefs.GetInt("event_hw_kids", 0);
        float kidsFactor = 1 + ((float)kids / 50f);
        float presentFactor = 1f;
        if (present_number == 2) presentFactor = 1.75f;
        if (present_number == 3) presentFactor = 2.5f;

        // Example for present 2 with 25 kids: kidsFactor 1.5 times 1.75 gives A = 8*2.625 = 21.
        // Mathf.RoundToInt rounds halves to even, so B = 10.5 becomes 10.
        base_A = Mathf.RoundToInt(base_A * kidsFactor * presentFactor);
        base_B = Mathf.RoundToInt(base_B * kidsFactor * presentFactor);
        base_C = Mathf.RoundToInt(base_C * kidsFactor * presentFactor);
        base_D = Mathf.RoundToInt(base_D * kidsFactor * presentFactor);

        // final calculation:
        float inflationFactor = 2f;
        // The first assignment is overwritten. The factor grows by one for every 80 kids.
        inflationFactor = 2 + ((float)kids / 80f);

        // The upper bound of rnd.Next is exclusive. With 25 kids A gets round(21*2.3125 + 1) = 50,
        // so A ends up from 21 to 49.
        base_A = rnd.Next(base_A, Mathf.RoundToInt((base_A * inflationFactor) + 1));
        base_B = rnd.Next(base_B, Mathf.RoundToInt((base_B * inflationFactor) + 1));
        base_C = rnd.Next(base_C, Mathf.RoundToInt((base_C * inflationFactor) + 1));
        base_D = rnd.Next(base_D, Mathf.RoundToInt((base_D * inflationFactor) + 1));

        // Rolls 0 to 3 out of 0 to 29, a 4 in 30 chance per sweet, multiply the amount by 1.5 and
        // truncate it.
        if (rnd.Next(0, 30) <= 3) base_A = (int)(base_A * 1.5f);
        if (rnd.Next(0, 30) <= 3) base_B = (int)(base_B * 1.5f);
        if (rnd.Next(0, 30) <= 3) base_C = (int)(base_C * 1.5f);
        if (rnd.Next(0, 30) <= 3) base_D = (int)(base_D * 1.5f);

        rewardString = (base_A + "_" + base_B + "_" + base_C + "_" + base_D);
    }

    private void uncryptReward()
    {
        // Expects exactly four underscore-separated integers, in the A_B_C_D order that
        // getPresentContent writes.
        string[] arg = rewardString.Split('_');
        reward_iceA = int.Parse(arg[0]);
        reward_iceB = int.Parse(arg[1]);
        reward_iceC = int.Parse(arg[2]);
        reward_iceD = int.Parse(arg[3]);
        displayReward();
    }

    private void displayReward()
    {
        // A slot is shown only when its amount is above zero.
        if (reward_iceA > 0)
        {
            go_reward_iceA.SetActive(true);
            text_reward_iceA.text = reward_iceA.ToString();
        }
        else {
            go_reward_iceA.SetActive(false);
        }
        if (reward_iceB > 0)
        {
            go_reward_iceB.SetActive(true);
            text_reward_iceB.text = reward_iceB.ToString();
        }
        else {
            go_reward_iceB.SetActive(false);
        }
        if (reward_iceC > 0)
        {
            go_reward_iceC.SetActive(true);
            text_reward_iceC.text = reward_iceC.ToString();
        }
        else {
            go_reward_iceC.SetActive(false);
        }
        if (reward_iceD > 0)
        {
            go_reward_iceD.SetActive(true);
            text_reward_iceD.text = reward_iceD.ToString();
        }
        else {
            go_reward_iceD.SetActive(false);
        }
    }

    public void collectPresent(int multiplier)
    {
        helper.playSound("luck");
        presentDialog.SetActive(false);
        status = "WaitStart";
        // The waits are 4, 16 and 36 hours plus one second. The extra second is used up by the
        // tick that InvokeRepeating runs immediately.
        if (present_number == 1) timeLeft = 14401;
        if (present_number == 2) timeLeft = 57601;
        if (present_number == 3) timeLeft = 129601;
        // If the timer is still running from before, the new timeLeft is picked up by the existing
        // repeating call.
        if (timer_running == false)
        {
            InvokeRepeating("reduceTimer", 0f, 1f);
        }
        setGraphic();

        // Each sweet is multiplied by the given multiplier, and payouts are spaced by the helper's
        // opt_delay_02.
        StartCoroutine(giveReward(multiplier));
    }
    private IEnumerator giveReward(int multiplier)
    {
        if (reward_iceA > 0)
        {
            helper.setBalanceFlow(reward_iceA * multiplier, "SweetsA");
            yield return helper.opt_delay_02;
        }
        if (reward_iceB > 0)
        {
            helper.setBalanceFlow(reward_iceB * multiplier, "SweetsB");
            yield return helper.opt_delay_02;
        }
        if (reward_iceC > 0)
        {
            helper.setBalanceFlow(reward_iceC * multiplier, "SweetsC");
            yield return helper.opt_delay_02;
        }
        if (reward_iceD > 0)
        {
            helper.setBalanceFlow(reward_iceD * multiplier, "SweetsD");
        }
    }

    /// <summary>
    /// Subtracts the offline time only while a countdown runs. The next tick finishes the countdown
    /// if the result is at or below zero.
    /// </summary>
    public void setPresentAfterOffline()
    {
        if (timer_running == true)
        {
            timeLeft -= Helper2.timeDiff;
        }
    }

    /// <summary>
    /// Has an effect only while the countdown runs. reduceTimer zeroes the time and completes on
    /// its next tick.
    /// </summary>
    public void refillInstantly()
    {
        if (timer_running == true)
        {
            zeroTime = true;
        }
    }
}
