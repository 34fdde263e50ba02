/*
 * Runs a timed click challenge. The first call to startPressing starts a coroutine that waits for
 * a delay chosen by the stored start-over count. Each press adds one bee, and every 25th press
 * also adds a bonus swarm and pulses the result text. When the wait ends, the dialog is hidden,
 * the total is announced and credited as Bee, and both counters are reset, so the next press
 * starts a new round.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Event_Bee_Dialog_Surprise : MonoBehaviour
{
    public Helper2 helper;
    public GameObject dialog;
    public Text text_title, text_desc;
    public Text text_result;

    private bool started = false;
    /// <summary>
    /// Running bee total, including bonus swarms.
    /// </summary>
    private int counter = 0;
    /// <summary>
    /// Counts presses only, so the 25-press check is not shifted by bonuses added to counter.
    /// </summary>
    private int counter2 = 0;
    private int startOver;

    void OnEnable()
    {
        startOver = PlayerPrefs.GetInt("event_startOverCounter", 0);
        if (startOver > 0)
        {
            text_title.text = "You've already unlocked the title: <b>\"Best Bee In The Buzz\"</b>";
            text_desc.text = "You have <b>7+" + startOver + " seconds</b> to click the button as fast as you can. Get <b>1 bee</b> for every click. Get an additional swarm of <b>5x" + (startOver + 1) + " bees</b> every 25 clicks.";
        }
        text_result.text = "Bee counter: 0";
    }

    public void startPressing()
    {
        if (!started)
        {
            StartCoroutine(stopPressing());
            started = true;
        }
        counter++;
        counter2++;
        if (counter2 % 25 == 0)
        {
            helper.playSound("knowhow");
            // With startOver 0 the swarm is 5 bees and with startOver 2 it is 15, so 25 presses at
            // startOver 2 give 25 + 15 = 40.
            counter = counter + 5 * (startOver + 1);
            text_result.transform.DOScale(new Vector3(1.15f, 1.35f), 0.15f).SetLoops(2, LoopType.Yoyo);
        }
        text_result.text = "Bee counter: " + counter;
    }

    public IEnumerator stopPressing()
    {
        // Only one of these branches matches, because startOver values of 5 and above all share
        // the last wait.
        if (startOver == 0)
            yield return helper.opt_delay_7;
        if (startOver == 1)
            yield return helper.opt_delay_8;
        if (startOver == 2)
            yield return helper.opt_delay_9;
        if (startOver == 3)
            yield return helper.opt_delay_10;
        if (startOver == 4)
            yield return helper.opt_delay_11;
        if (startOver >= 5)
            yield return helper.opt_delay_12;

        dialog.SetActive(false);
        started = false;
        helper.triggerAchievement("Bee Reward", "Your Surprise Result", "Got " + counter + " bees.");
        helper.setBalanceFlow(counter, "Bee");
        counter = 0;
        counter2 = 0;
    }

}
