/*
 * Runs one of the three timed egg presents. Its status and remaining seconds are saved in
 * PlayerPrefs under keys that end in present_number, and a once-per-second InvokeRepeating of
 * reduceTimer counts a cooldown down until the present can be claimed. When a claimable present is
 * opened, a reward is rolled as '#'-joined "id_count" pairs and saved inside the status text, so
 * reopening it shows the same roll. That text is parsed into currentOrder_dict and shown in
 * eggContainer. collectPresent restarts the cooldown and pays out currentOrder_dict, so
 * openPresent must fill the dictionary first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Event_East_Egg_Present : MonoBehaviour
{
    public Helper2 helper;
    public int present_number;
    public Image image_present;
    public Text text_present;
    public GameObject presentDialog;
    public Text text_dialog_title;
    public Text text_dialog_adSkips;
    public Transform eggContainer;

    /// <summary>
    /// Seconds left on the cooldown. It is written to PlayerPrefs on every tick and whenever it is
    /// cut from outside.
    /// </summary>
    private int timeLeft;
    /// <summary>
    /// Set by the first reduceTimer tick and cleared when the countdown ends. setContent and
    /// collectPresent check it so they do not start a second repeating invoke.
    /// </summary>
    private bool timer_running;

    System.Random rnd = new System.Random();
    /// <summary>
    /// Maps item id to count for the reward on show. uncryptReward fills it, displayReward reads
    /// it, and giveReward pays from it.
    /// </summary>
    private Dictionary<int, int> currentOrder_dict = new Dictionary<int, int>();
    /// <summary>
    /// Takes one of four values: "CollectStart", "CollectReady*&lt;reward&gt;", "WaitStart" or
    /// "WaitTicking".
    /// </summary>
    private string status = string.Empty;
    private string rewardString = string.Empty;

    public void setContent()
    {
        // The default "CollectStart" makes a present with nothing saved claimable at once.
        status = PlayerPrefs.GetString("event_easter_present_status_" + present_number, "CollectStart");
        timeLeft = PlayerPrefs.GetInt("event_easter_present_time_" + present_number, 0);

        // A saved WaitStart or WaitTicking resumes the countdown. It is reset to WaitStart so the
        // first tick saves WaitTicking again. Both Collect states keep their saved text, so a
        // rolled but unclaimed reward is kept.
        if (!status.StartsWith("Collect"))
        {
            status = "WaitStart";

            if (!timer_running)
            {
                InvokeRepeating("reduceTimer", 0f, 1f);
            }
        }
        else
        {
            text_present.text = "Ready to claim!";
            helper.flagManager.setFlag("easter_shop" + present_number);
        }

        setGraphic();
    }

    private void setGraphic()
    {
        // The present is golden while claimable and pale while waiting.
        if (status.StartsWith("Collect"))
        {
            image_present.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
        }
        else
        {
            image_present.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
        }
    }

    /// <summary>
    /// Example: timeLeft 3661 drops to 3660 and shows "Ready in 01:01:00". Hours come from
    /// TotalHours, so a 129600-second wait shows 36:00:00 instead of wrapping at a day.
    /// </summary>
    void reduceTimer()
    {
        timer_running = true;


        // The first tick switches to WaitTicking and falls into the next block in the same call,
        // so it already counts down one second.
        if (status == "WaitStart")
        {
            status = "WaitTicking";
            PlayerPrefs.SetString("event_easter_present_status_" + present_number, "WaitTicking");
        }

        if (status == "WaitTicking")
        {
            timeLeft--;

            TimeSpan t = new TimeSpan(0, 0, timeLeft);
            text_present.text = "Ready in " + string.Format("{0}:{1}:{2}", ((int)t.TotalHours).ToString("d2"), t.Minutes.ToString("d2"), t.Seconds.ToString("d2"));
            PlayerPrefs.SetInt("event_easter_present_time_" + present_number, timeLeft);
        }

        // This check sits outside the WaitTicking block. Offline time or rooster cuts that push
        // timeLeft to zero or below end the cooldown on the next tick, and the saved time is reset
        // to 0.
        if (timeLeft <= 0)
        {
            status = "CollectStart";

            print("#easter# ready to collect");

            text_present.text = "Ready to claim!";
            timer_running = false;
            setGraphic();
            PlayerPrefs.SetString("event_easter_present_status_" + present_number, "CollectStart");
            PlayerPrefs.SetInt("event_easter_present_time_" + present_number, 0);

            CancelInvoke("reduceTimer");

            helper.flagManager.setFlag("easter_shop" + present_number);
        }
    }

    /// <summary>
    /// The rewards dialog is told which present is open before any branch runs.
    /// </summary>
    public void openPresent()
    {
        helper.dialogEastEggRewards.present_currentlyOpen = present_number;

        // On the first open of a claimable present, the reward is rolled and saved as
        // "CollectReady*" + reward. The code then falls into the CollectReady branch below in the
        // same call, which parses it back out of status.
        if (status == "CollectStart")
        {
            presentDialog.SetActive(true);

            if (present_number == 1)
            {
                text_dialog_title.text = "Eggsited Hen";
            }

            if (present_number == 2)
            {
                text_dialog_title.text = "Eggstatic Hen";
            }
            if (present_number == 3)
            {
                text_dialog_title.text = "Eggseptional Hen";
            }

            getPresentContent();
            status = "CollectReady*" + rewardString;
            PlayerPrefs.SetString("event_easter_present_status_" + present_number, status);
        }

        if (status.StartsWith("CollectReady"))
        {
            // The reward text holds only digits, '_' and '#', so splitting on '*' gives exactly
            // the saved reward at index 1.
            rewardString = status.Split('*')[1];
            uncryptReward();
            presentDialog.SetActive(true);

            if (present_number == 1)
            {
                text_dialog_title.text = "Eggsited Hen";
            }

            if (present_number == 2)
            {
                text_dialog_title.text = "Eggstatic Hen";
            }
            if (present_number == 3)
            {
                text_dialog_title.text = "Eggseptional Hen";
            }
        }

        helper.playSound("hen01");
    }

    /// <summary>
    /// The tier index is the sum of four saved expansion values. Tiers 0 to 4 each set which items
    /// can drop and a random base budget. Any other sum leaves available empty and budget 0, so
    /// only item 1 is produced.
    /// </summary>
    public void getPresentContent()
    {
        int index = 0;
        index += PlayerPrefs.GetInt("event_easter_reward_expansion1", 0);
        index += PlayerPrefs.GetInt("event_easter_reward_expansion2", 0);
        index += PlayerPrefs.GetInt("event_easter_reward_expansion3", 0);
        index += PlayerPrefs.GetInt("event_easter_reward_expansion4", 0);

        //item id, min, max
        List<int[]> all = new List<int[]>();
        // Only index 0 (the id) and index 1 are read. Index 1 is the price of one unit, charged
        // against budget.
        all.Add(new int[] { 1, 1, 1 });
        all.Add(new int[] { 2, 25, 30 });
        all.Add(new int[] { 3, 10, 12 });
        all.Add(new int[] { 4, 100, 125 });
        all.Add(new int[] { 5, 275, 400 });
        all.Add(new int[] { 6, 50, 75 });
        all.Add(new int[] { 7, 600, 900 });
        all.Add(new int[] { 8, 750, 1500 });
        all.Add(new int[] { 9, 500, 800 });

        // all[0], id 1, is never added here because item 1 is appended on its own after the loop.
        // This keeps ids unique within a roll.
        List<int[]> available = new List<int[]>();

        int budget = 0;
        if (index == 0)
        {
            available.Add(all[2]);
            available.Add(all[1]);
            // rnd.Next has an exclusive upper bound, so the base budget here is 30 to 49.
            budget = rnd.Next(30, 50);
        }
        if (index == 1)
        {
            available.Add(all[5]);
            available.Add(all[3]);
            available.Add(all[2]);
            available.Add(all[1]);
            budget = rnd.Next(50, 100);
        }
        if (index == 2)
        {
            available.Add(all[4]);
            available.Add(all[5]);
            available.Add(all[3]);
            available.Add(all[2]);
            available.Add(all[1]);
            budget = rnd.Next(100, 200);
        }
        if (index == 3)
        {
            available.Add(all[8]);
            available.Add(all[6]);
            available.Add(all[4]);
            available.Add(all[5]);
            available.Add(all[3]);
            available.Add(all[2]);
            available.Add(all[1]);
            budget = rnd.Next(200, 500);
        }
        if (index == 4)
        {
            available.Add(all[7]);
            available.Add(all[8]);
            available.Add(all[6]);
            available.Add(all[4]);
            available.Add(all[5]);
            available.Add(all[3]);
            available.Add(all[2]);
            available.Add(all[1]);
            budget = rnd.Next(450, 850);
        }

        // multiplier_gift4 holds the per-present gift bonus: gift4 for present 1, gift5 for
        // present 2 and gift6 for present 3. gift7 applies to all three.
        float multiplier_globalEgg = 1;
        float multiplier_gift4 = 1;
        float multiplier_gift7 = 1;

        if (present_number == 1)
        {
            if (PlayerPrefs.GetInt("event_easter_reward_gift4", 0) == 1)
            {
                multiplier_gift4 = 1.2f;
            }
        }

        if (present_number == 2)
        {
            multiplier_globalEgg = 1.75f;

            if (PlayerPrefs.GetInt("event_easter_reward_gift5", 0) == 1)
            {
                multiplier_gift4 = 1.2f;
            }
        }

        if (present_number == 3)
        {
            multiplier_globalEgg = 2.5f;

            if (PlayerPrefs.GetInt("event_easter_reward_gift6", 0) == 1)
            {
                multiplier_gift4 = 1.2f;
            }
        }

        if (PlayerPrefs.GetInt("event_easter_reward_gift7", 0) == 1)
        {
            multiplier_gift7 = 1.2f;
        }

        // Example: tier 1 rolls 80 for present 2 with gift5 and gift7 owned, so 80 * 1.75 * 1.2 *
        // 1.2 = 201.6, truncated to 201.
        budget = (int)(budget * multiplier_globalEgg * multiplier_gift4 * multiplier_gift7);

        // Half the time the list is shuffled. Otherwise items earlier in the list get the first
        // claim on the budget.
        if (rnd.Next(0, 2) == 0)
        {
            available = ShuffleMe(available);
        }

        rewardString = string.Empty;

        int eggAmount = 0;

        // For each item, a random count from 0 to budget / price is drawn and its cost is
        // deducted, so budget never goes below zero. Example: budget 201 and price 25 give factor
        // 8. A draw of 3 leaves 126. Items priced above the remaining budget get factor 0 and are
        // skipped.
        for (int i = 0; i < available.Count; i++)
        {
            int factor = budget / available[i][1];
            int howMany = rnd.Next(0, factor + 1);

            if (howMany > 0)
            {

                if (rewardString.Length > 0)
                {
                    rewardString += "#";
                }

                rewardString += available[i][0] + "_" + howMany;
                budget -= (howMany * available[i][1]);




                eggAmount++;
            }

            // At most five items are picked besides item 1.
            if (eggAmount >= 5)
            {
                break;
            }
        }

        //egg #1 ALWAYS
        int eggAmountInt = PlayerPrefs.GetInt("event_easter_eggPercentage", 0);
        // The base count is 10 to 50, scaled by the saved percentage. Example: 30 with 50 gives
        // 45, then 45 * 1.75 = 78.75 truncates to 78 for present 2 with no gifts.
        int howManyEggs = (int)(rnd.Next(10, 51) * ((100f + eggAmountInt) / 100));
        howManyEggs = (int)(howManyEggs * multiplier_globalEgg * multiplier_gift4 * multiplier_gift7);
        // The separator is added only if items come before it, so the text never starts with '#'
        // and always ends with item 1.
        rewardString += (rewardString.Length > 0 ? "#" : "") + "1_" + howManyEggs;

        uncryptReward();
    }

    /// <summary>
    /// Parses "id_count#id_count" into currentOrder_dict. int.Parse throws on non-numeric parts and
    /// Dictionary.Add throws on a repeated id.
    /// </summary>
    private void uncryptReward()
    {
        // Cleared first so a second parse in the same session does not collide with old keys.
        currentOrder_dict.Clear();

        string[] changes = rewardString.Split('#');

        for (int i = 0; i < changes.Length; i++)
        {
            string[] data = changes[i].Split('_');
            currentOrder_dict.Add(int.Parse(data[0]), int.Parse(data[1]));
        }

        displayReward();
    }

    private void displayReward()
    {

        // All children are hidden, then only children named "egg" + id are shown. Each must exist
        // and have a Text on its first child to show the count.
        foreach (Transform child in eggContainer)
        {
            child.gameObject.SetActive(false);
        }

        foreach (KeyValuePair<int, int> kvp in currentOrder_dict)
        {
            Transform node = eggContainer.Find("egg" + kvp.Key);
            node.gameObject.SetActive(true);
            node.GetChild(0).GetComponent<Text>().text = kvp.Value.ToString();
        }
    }

    /// <summary>
    /// Works in place and also returns the same list. Each position, from the last down to index 2,
    /// is swapped with a random index at or below it.
    /// </summary>
    public List<int[]> ShuffleMe(List<int[]> list)
    {
        for (int i = list.Count - 1; i > 1; i--)
        {
            // The local name hides the field, so the field is reached through this.
            int rnd = this.rnd.Next(i + 1);

            int[] value = list[rnd];
            list[rnd] = list[i];
            list[i] = value;
        }
        return list;
    }

    public void collectPresent(int multiplier)
    {
        helper.playSound("luck");

        presentDialog.SetActive(false);
        // The saved status stays at CollectReady until the first tick writes WaitTicking.
        status = "WaitStart";
        // These waits are 4 h, 16 h and 36 h plus one second. The extra second is used up by the
        // immediate first tick, so the display starts on the whole hour.
        if (present_number == 1) timeLeft = 14401;
        if (present_number == 2) timeLeft = 57601;
        if (present_number == 3) timeLeft = 129601;

        if (!timer_running)
        {
            InvokeRepeating("reduceTimer", 0f, 1f);
        }

        setGraphic();

        StartCoroutine(giveReward(multiplier));
    }

    /// <summary>
    /// Each entry is paid as count times multiplier, under the name "Egg" + id, with
    /// helper.opt_delay_02 between payouts. The rewards dialog is then reloaded after 3 and after 6
    /// seconds.
    /// </summary>
    IEnumerator giveReward(int multiplier)
    {
        foreach (KeyValuePair<int, int> entry in currentOrder_dict)
        {
            helper.setBalanceFlow(entry.Value * multiplier, "Egg" + entry.Key);

            yield return helper.opt_delay_02;
        }



        helper.dialogEastEggRewards.Invoke("reloadDialog", 3f);
        helper.dialogEastEggRewards.Invoke("reloadDialog", 6f);
    }

    /// <summary>
    /// Helper2.timeDiff is taken off only while the countdown runs. If it passes zero, the next
    /// tick finishes the cooldown. The value is saved either way.
    /// </summary>
    public void setPresentAfterOffline()
    {
        if (timer_running)
        {
            timeLeft -= Helper2.timeDiff;
        }

        PlayerPrefs.SetInt("event_easter_present_time_" + present_number, timeLeft);
    }

    /// <summary>
    /// The rooster calls this with a cut in seconds. A claimable present has no running timer, so
    /// it is left as it is.
    /// </summary>
    public void reduceTimer(int reduce)
    {
        if (timer_running)
        {
            timeLeft -= reduce;
        }

        PlayerPrefs.SetInt("event_easter_present_time_" + present_number, timeLeft);
    }
}
