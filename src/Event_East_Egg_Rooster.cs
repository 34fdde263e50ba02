/*
 * Runs the rooster's charges. A use is regained each 3600-second period, up to uses_max, and the
 * time and uses are saved in PlayerPrefs. Each use cuts reduceTime minutes off every active
 * present's cooldown through that present's reduceTimer(int). setContent starts the
 * once-per-second tick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Event_East_Egg_Rooster : MonoBehaviour
{
    public Helper2 helper;
    public Image image_present;
    public Text text_present;
    public Text text_uses;
    public Text text_minutes;

    private int timeLeft;
    private bool timer_running;
    private int uses;
    private int uses_max;
    private int reduceTime;

    System.Random rnd = new System.Random();

    public void setContent()
    {
        // The saved time is loaded only before the tick starts, so reopening does not rewind a
        // live countdown.
        if (!timer_running) timeLeft = PlayerPrefs.GetInt("event_easter_rooster_time", 0);
        uses = PlayerPrefs.GetInt("event_easter_rooster_uses", 0);
        // With nothing saved, the limit is 5 uses and a use cuts 10 minutes.
        uses_max = PlayerPrefs.GetInt("event_easter_rooster_uses_max", 5);
        reduceTime = PlayerPrefs.GetInt("event_easter_rooster_reduceTime", 10);

        if (!timer_running)
        {
            timer_running = true;
            InvokeRepeating("reduceTimer", 0f, 1f);
        }

        setGraphic();
        text_uses.text = uses + "/" + uses_max + " Uses";
        text_minutes.text = "-" + reduceTime + " min";
    }

    private void setGraphic()
    {
        if (uses > 0)
        {
            image_present.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
        }
        else
        {
            image_present.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
        }
    }

    void reduceTimer()
    {
        timeLeft--;

        if (timeLeft <= 0)
        {
            // Catches up after a large deficit, such as after offline time. Example: -7300 takes
            // three passes, adding up to three uses within the limit and leaving 3500.
            while (timeLeft <= 0)
            {
                if (uses < uses_max) uses++;
                timeLeft += 3600;
            }

            setGraphic();
            PlayerPrefs.SetInt("event_easter_rooster_time", timeLeft);
            PlayerPrefs.SetInt("event_easter_rooster_uses", uses);
            text_uses.text = uses + "/" + uses_max + " Uses";
        }

        TimeSpan t = new TimeSpan(0, 0, timeLeft);
        text_present.text = "+1 Use in " + string.Format("{0}:{1}", t.Minutes.ToString("d2"), t.Seconds.ToString("d2"));
    }

    /// <summary>
    /// reduceTime is in minutes and is sent as seconds. Only presents whose GameObject is active
    /// are cut. The tint depends only on uses &gt; 0, so it is refreshed only when uses reach zero.
    /// </summary>
    public void rooster_use()
    {
        if (uses > 0)
        {
            uses--;
            PlayerPrefs.SetInt("event_easter_rooster_uses", uses);
            text_uses.text = uses + "/" + uses_max + " Uses";

            //reduce cooldpwns
            if (helper.dialogEastEggRewards.go_present1.activeSelf)
            {
                helper.dialogEastEggRewards.go_present1.GetComponent<Event_East_Egg_Present>().reduceTimer(reduceTime * 60);
            }

            if (helper.dialogEastEggRewards.go_present2.activeSelf)
            {
                helper.dialogEastEggRewards.go_present2.GetComponent<Event_East_Egg_Present>().reduceTimer(reduceTime * 60);
            }

            if (helper.dialogEastEggRewards.go_present3.activeSelf)
            {
                helper.dialogEastEggRewards.go_present3.GetComponent<Event_East_Egg_Present>().reduceTimer(reduceTime * 60);
            }

            if (uses == 0)
            {
                setGraphic();
            }

            helper.playSound("hen02");
        }
    }

    /// <summary>
    /// Nothing is saved here. The next tick turns any deficit into uses and saves the result.
    /// </summary>
    public void setPresentAfterOffline()
    {
        timeLeft -= Helper2.timeDiff;
    }
}
