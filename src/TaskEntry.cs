/*
 * Holds one tutorial task: its text, a progress counter, the target parsed from counterKind and a
 * reward. The constructor finds the Helper2 on the "GameManager" object to format the reward text,
 * then lets saved tutorial progress replace the starting count.
 */
using System;
using UnityEngine;

public class TaskEntry : MonoBehaviour
{
    public Helper2 helper;

    public string description;
    public string counterKind;
    public double counterCur;
    public double counterMax;
    public string rewardKind;
    public double rewardValue;
    public string rewardString;
    public string name;

    public TaskEntry(string description, string counterKind, string rewardKind, double rewardValue, string name,
        double counterCur)
    {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();

        this.description = description;
        this.counterKind = counterKind;
        this.rewardKind = rewardKind;
        this.rewardValue = rewardValue;
        this.name = name;
        this.counterCur = counterCur;

        // The target comes from counterKind and is set after the other fields are assigned.
        this.counterMax = this.getCounterKindMax();

        rewardString = helper.formMoney(rewardValue) + " " + rewardKind.ToLower();

        // Any saved progress above zero overrides the counterCur argument. A saved 3 turns a
        // passed 0 into 3.
        int task_currentTask_tutorial_progress = PlayerPrefs.GetInt("task_currentTask_tutorial_progress", 0);
        if (task_currentTask_tutorial_progress > 0)
        {
            this.counterCur = task_currentTask_tutorial_progress;
        }
    }

    /// <summary>
    /// "counter_5" gives 5. A kind without "counter", including an empty string, gives 0.
    /// </summary>
    public double getCounterKindMax()
    {
        if (counterKind.Contains("counter"))
        {
            return double.Parse(counterKind.Split('_')[1]);
        }

        return 0;
    }
}
