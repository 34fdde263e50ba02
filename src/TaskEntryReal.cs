/*
 * Describes one non-tutorial task as a plain object: its kind, text, counter, reward, time-limit
 * strings and a floor or base number. The constructor reads the current level from PlayerPrefs for
 * level-based kinds. It then parses the target from counterKind and builds a display string for
 * the reward using Helper2.formMoney, with Helper2 found on the "GameManager" object.
 */
using System;
using UnityEngine;

public class TaskEntryReal
{
    public Helper2 helper;

    public string kind;
    public string description;
    public string counterKind;
    public double counterCur;
    public double counterMax;
    public string rewardKind;
    public double rewardValue;
    public string rewardString;
    public int timeOrig;
    public int timeCurrent;
    public string timeLimitString;
    public string timeLimitList;
    public string timeLimitListString;
    public int floor;

    public TaskEntryReal(string kind, string description, string counterKind, string rewardKind, double rewardValue,
        int timeOrig, string timeLimitString, int floor, string timeLimitList, string timeLimitListString)
    {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();

        this.kind = kind;
        this.description = description;
        this.counterKind = counterKind;
        this.rewardKind = rewardKind;
        this.rewardValue = rewardValue;
        this.timeOrig = timeOrig;
        this.timeLimitString = timeLimitString;
        this.floor = floor;
        this.timeLimitList = timeLimitList;
        this.timeLimitListString = timeLimitListString;

        // Counters start at 0 unless the kind ties them to a stored level.
        counterCur = 0;

        if (kind == "floor_level")
        {
            counterCur = PlayerPrefs.GetFloat("rev_level_" + floor + "_level", 0);
        }
        // For "base_level" the floor field is used as the base number in the "rev_basement_" key.
        if (kind == "base_level")
        {
            counterCur = PlayerPrefs.GetFloat("rev_basement_" + floor + "_level", 0);
        }
        this.counterMax = this.getCounterKindMax();

        // The default text is the formatted value plus the lowercased kind, so 10 "Gold" becomes
        // formMoney(10) + " gold". Dollar and Star Coins then replace it with a "$" or "★" prefix
        // and no kind name.
        rewardString = helper.formMoney(rewardValue) + " " + rewardKind.ToLower();
        if (rewardKind == "Dollar")
        {
            rewardString = "$" + helper.formMoney(rewardValue);
        }
        if (rewardKind == "Star Coins")
        {
            rewardString = "★" + helper.formMoney(rewardValue);
        }

        saveTask();
    }

    /// <summary>
    /// Logs the kind, then parses the number after the first underscore. "counter_12" gives 12, and
    /// other kinds give 0.
    /// </summary>
    public double getCounterKindMax()
    {
        Debug.Log("#t# getCounterKindMax");
        Debug.Log("#t# counterKind = " + counterKind);
        if (counterKind.Contains("counter"))
        {
            return double.Parse(counterKind.Split('_')[1]);
        }

        return 0;
    }

    public void saveTask()
    {
    }
}
