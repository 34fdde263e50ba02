using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the speed-up points and which section they speed up. A portrait selects its section
/// ("tower", "basement", "research" or "turbocharger"; "" is none), the points regenerate one at a
/// time in CoroutineManager.increaseSpeedUpPoints, and the count is saved in speedUp_current_number.
/// </summary>
public class SpeedUpManager : MonoBehaviour
{
    public Helper2 helper;

    public GameObject speedUpButton;
    public Text text_number;

    public string speedUpSection = string.Empty;
    public int number;

    private Vector3 buttonPosition;
    private bool buttonPositionSaved = false;

    void Start()
    {
        changeSpeedUpButton();
    }

    public int getNumber()
    {
        return number;
    }

    /// <summary>
    /// Rewards may raise the count above the regeneration limit.
    /// </summary>
    public void increaseNumber(int amount)
    {
        number += amount;
        PlayerPrefs.SetInt("speedUp_current_number", number);
        text_number.text = number.ToString();
    }

    /// <summary>
    /// The green speed-up button. A point counts one tap on the selected floor, base or research
    /// (averageClicks, which CoroutineManager turns into a faster tick, at most 7 a second) or
    /// charges the turbo charger one second on; the tutorial's speed-up task counts each press.
    /// </summary>
    public void useSpeedUp()
    {
        if (number < 1 || speedUpSection.Length == 0)
        {
            return;
        }
        if (speedUpSection == "tower") helper.tower.toggledEntry.averageClicks++;
        if (speedUpSection == "basement") helper.tower.toggledEntryB.averageClicks++;
        if (speedUpSection == "research") helper.researchRevamp.toggledEntry.averageClicks++;
        if (speedUpSection == "turbocharger") helper.charger.reduceTime_charging_turbo();
        increaseNumber(-1);
        PlayerPrefs.SetInt("statistics_speedUps", PlayerPrefs.GetInt("statistics_speedUps", 0) + 1);
        helper.googleManager.speedups_clicked = true;
        if (!helper.gotAllHints && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_tower02")
        {
            helper.taskManager.progressTask(1);
        }
    }

    /// <summary>
    /// Hides the selection mark of every section; the next portrait click sets a new one.
    /// </summary>
    public void deselectToggles()
    {
        if (helper.tower.toggledEntry != null)
        {
            helper.tower.toggledEntry.toggle.SetActive(false);
            helper.tower.toggledEntry = null;
        }
        if (helper.tower.toggledEntryB != null)
        {
            helper.tower.toggledEntryB.toggleB.SetActive(false);
            helper.tower.toggledEntryB = null;
        }
        if (helper.researchRevamp.toggledEntry != null)
        {
            helper.researchRevamp.toggledEntry.toggle.SetActive(false);
            helper.researchRevamp.toggledEntry = null;
        }
        helper.charger.toggleB.SetActive(false);

        speedUpSection = string.Empty;
    }

    /// <summary>
    /// The scene places the button for settings_lefthand 0; 1 mirrors it to the other side.
    /// </summary>
    public void changeSpeedUpButton()
    {
        if (!buttonPositionSaved)
        {
            buttonPosition = speedUpButton.transform.localPosition;
            buttonPositionSaved = true;
        }

        Vector3 position = buttonPosition;
        if (PlayerPrefs.GetInt("settings_lefthand", 0) == 1)
        {
            position.x = -position.x;
        }
        speedUpButton.transform.localPosition = position;
    }

    /// <summary>
    /// Adds the points regenerated while away, one per speedUp_regeneration_speed seconds, up to
    /// the limit. A count already above the limit is kept.
    /// </summary>
    public void calculateOfflineSpeedRegeneration()
    {
        int limit = PlayerPrefs.GetInt("speedUp_max_number", 100);
        float reg = PlayerPrefs.GetFloat("speedUp_regeneration_speed", 2f);

        if (number < limit && Helper2.timeDiff > 0)
        {
            int regenerated = (int)Math.Min((double)limit - number, Math.Floor(Helper2.timeDiff / reg));
            increaseNumber(regenerated);
        }
    }
}
