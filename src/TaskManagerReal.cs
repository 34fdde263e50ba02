using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GameDataEditor;

/// <summary>
/// Runs the timed tasks that follow the tutorial. A task is drawn from the revTasks data and
/// offered ("ready"); once the player picks a time limit it runs until its counter is full or its
/// time is up ("running"); a cool-down ("waiting") then comes before the next offer. The state is
/// kept in the task_* PlayerPrefs keys, which Prestige carries over a reset.
/// </summary>
public class TaskManagerReal : MonoBehaviour
{
    // Seconds an unanswered offer stays before a new one is drawn, and seconds between two tasks.
    private const int timeReady = 14400;
    private const int timeWaiting = 3600;

    public Helper2 helper;

    public GameObject taskObject;
    public Text text_counter;
    public Text text_description;

    public GameObject newTask_dialogObject;
    public Text text_newTask_dialogDescription;
    public Text text_newTask_dialogReward;
    public Dropdown newTask_timeLimit;

    public GameObject runningWaitingObject;
    public GameObject runningObject;
    public GameObject waitingObject;
    public Text text_running_task;
    public Text text_running_reward;
    public Text text_running_time;
    public Text text_waiting_time;

    public TaskEntryReal currentTask;

    public int task_timeLeft_running;
    public int task_timeLeft_waiting;
    public int task_timeLeft_ready;

    // "ready" (a task is offered), "running" or "waiting".
    private string task_status = "ready";
    private bool loaded = false;

    private IEnumerator cr_running;
    private IEnumerator cr_waiting;
    private IEnumerator cr_ready;

    private System.Random rnd = new System.Random();

    // The reward fields of a revTasks row and the reward kind each one pays.
    private static readonly string[] rewardKinds = { "Gold", "Hearts", "Dollar", "Star Coins", "Investors",
        "Spins at the Wheel of Fortune", "Dice", "Know-how", "Promotion" };

    void Awake()
    {
        // A blank placeholder, so callers comparing currentTask.kind never meet null.
        currentTask = emptyTask();
    }

    private TaskEntryReal emptyTask()
    {
        return new TaskEntryReal(string.Empty, string.Empty, string.Empty, string.Empty, 0, 0, string.Empty, 0,
            string.Empty, string.Empty);
    }

    public void restartTask()
    {
        loadTaskData();

        print("#task# restartTask with status = " + task_status);

        if (task_status == "running")
        {
            showTask();
            startTimer_running();
        }
        else if (task_status == "waiting")
        {
            startTimer_waiting();
        }
        else if (currentTask.kind != string.Empty)
        {
            helper.flagManager.setFlag("tasks");
            startTimer_ready();
        }
        else
        {
            timeUp_ready();
        }
    }

    private void loadTaskData()
    {
        task_status = PlayerPrefs.GetString("task_status", "ready");
        task_timeLeft_running = PlayerPrefs.GetInt("task_currentTask_timeLeft_running", 0);
        task_timeLeft_waiting = PlayerPrefs.GetInt("task_currentTask_timeLeft_waiting", 0);
        task_timeLeft_ready = PlayerPrefs.GetInt("task_currentTask_timeLeft_ready", 0);

        // Prestige keeps "0" when no task was stored, which holds no separator.
        string saved = PlayerPrefs.GetString("task_currentTaskString", string.Empty);
        if (saved.Contains("\t"))
        {
            currentTask = buildTask(saved);
            // Level tasks read their counter from the level itself; the others resume the saved count.
            if (currentTask.kind != "floor_level" && currentTask.kind != "base_level")
            {
                currentTask.counterCur = PlayerPrefs.GetInt("task_currentTask_progress", 0);
            }
        }
        else
        {
            currentTask = emptyTask();
        }

        loaded = true;
    }

    public void saveTaskDataBeforeQuit()
    {
        if (!loaded)
        {
            return;
        }

        PlayerPrefs.SetString("task_status", task_status);
        PlayerPrefs.SetInt("task_currentTask_timeLeft_running", task_timeLeft_running);
        PlayerPrefs.SetInt("task_currentTask_timeLeft_waiting", task_timeLeft_waiting);
        PlayerPrefs.SetInt("task_currentTask_timeLeft_ready", task_timeLeft_ready);
        // Progress is truncated to an int, as for the tutorial tasks.
        PlayerPrefs.SetInt("task_currentTask_progress", (int)currentTask.counterCur);
    }

    /// <summary>
    /// The saved task is one string of tab-separated fields: kind, description, counterKind,
    /// rewardKind, base reward, floor, time limits in seconds and their labels (each '#'-joined),
    /// reward factor and the chosen time limit (-1 while only offered).
    /// </summary>
    private TaskEntryReal buildTask(string saved)
    {
        string[] p = saved.Split('\t');
        string[] times = p[6].Split('#');
        string[] labels = p[7].Split('#');
        int chosen = int.Parse(p[9]);
        int index = chosen < 0 ? 0 : chosen;
        double reward = getReward(double.Parse(p[4], CultureInfo.InvariantCulture), p[8], index, times.Length);

        return new TaskEntryReal(p[0], p[1], p[2], p[3], reward, int.Parse(times[index]), labels[index],
            int.Parse(p[5]), p[6], p[7]);
    }

    /// <summary>
    /// Each shorter time limit multiplies the reward by the factor once, e.g. factor 1.5 with three
    /// limits pays 2.25, 1.5 and 1 times the base.
    /// </summary>
    private double getReward(double baseReward, string factorString, int index, int count)
    {
        double factor;
        if (!double.TryParse(factorString, NumberStyles.Float, CultureInfo.InvariantCulture, out factor) || factor <= 0)
        {
            factor = 1;
        }

        return Math.Round(baseReward * Math.Pow(factor, count - 1 - index));
    }

    /// <summary>
    /// Draws a new task and offers it. Called at the end of the tutorial, after the cool-down and
    /// when an offer was left unanswered.
    /// </summary>
    private void offerNewTask()
    {
        stopTimers();
        loaded = true;

        GDErevTasksData data = drawTask();
        if (data == null)
        {
            print("#task# no task available");
            startWaiting();
            return;
        }

        int amount = rnd.Next(data.amount_min, Math.Max(data.amount_min, data.amount_max) + 1);
        int floor = 0;
        int target = amount;

        // Level tasks name a floor or base, and their counter is the level to reach.
        if (data.kind == "floor_level")
        {
            floor = rnd.Next(1, Math.Max(1, (int)PlayerPrefs.GetFloat("rev_maxTower", 1)) + 1);
            target = (int)PlayerPrefs.GetFloat("rev_level_" + floor + "_level", 0) + amount;
        }
        if (data.kind == "base_level")
        {
            floor = rnd.Next(1, (int)PlayerPrefs.GetFloat("rev_maxBasement", 0) + 1);
            target = (int)PlayerPrefs.GetFloat("rev_basement_" + floor + "_level", 0) + amount;
        }

        // "#" in the description stands for the count and "@" for the floor or base.
        string description = (data.description ?? string.Empty).Replace("#", target.ToString()).Replace("@", floor.ToString());

        string rewardKind;
        double rewardValue = drawReward(data, out rewardKind);

        List<string> times = new List<string>();
        List<string> labels = new List<string>();
        foreach (string time in new string[] { data.time_01, data.time_02, data.time_03 })
        {
            int seconds = parseTime(time);
            if (seconds > 0)
            {
                times.Add(seconds.ToString());
                labels.Add(timeLabel(seconds));
            }
        }
        if (times.Count == 0)
        {
            times.Add(timeWaiting.ToString());
            labels.Add(timeLabel(timeWaiting));
        }

        string saved = string.Join("\t", new string[] { data.kind, description.Replace("\t", " "), "counter_" + target,
            rewardKind, rewardValue.ToString(CultureInfo.InvariantCulture), floor.ToString(), string.Join("#", times.ToArray()),
            string.Join("#", labels.ToArray()), data.reward_factor ?? "1", "-1" });

        PlayerPrefs.SetString("task_currentTaskString", saved);
        PlayerPrefs.SetInt("task_currentTask_progress", 0);
        currentTask = buildTask(saved);

        task_status = "ready";
        PlayerPrefs.SetString("task_status", task_status);
        task_timeLeft_ready = timeReady;
        PlayerPrefs.SetInt("task_currentTask_timeLeft_ready", task_timeLeft_ready);
        startTimer_ready();

        print("#task# new task " + currentTask.kind + ": " + currentTask.description);
        helper.flagManager.setFlag("tasks");

        if (newTask_dialogObject.activeSelf)
        {
            showDialog_newTask();
        }
    }

    /// <summary>
    /// Picks one row of the early tasks, weighted by its chance. Rows that cannot progress right
    /// now (no base yet, no pumpkins or presents outside their events) are left out.
    /// </summary>
    private GDErevTasksData drawTask()
    {
        List<GDErevTasksData> candidates = new List<GDErevTasksData>();
        int sum = 0;
        foreach (GDErevTasksData data in helper.gdeManager.allTasks_early.Values)
        {
            if (data.chance <= 0)
                continue;
            if (data.kind == "base_level" && PlayerPrefs.GetFloat("rev_maxBasement", 0) < 1)
                continue;
            if (data.kind == "pumpkins" && !helper.halloweenActive)
                continue;
            if (data.kind == "presents" && !(helper.christmasActive || helper.loveActive || helper.easterActive
                || helper.beeActive || helper.icecreamActive))
                continue;

            candidates.Add(data);
            sum += data.chance;
        }

        if (candidates.Count == 0)
        {
            return null;
        }

        int roll = rnd.Next(0, sum);
        for (int i = 0; i < candidates.Count; i++)
        {
            roll -= candidates[i].chance;
            if (roll < 0)
            {
                return candidates[i];
            }
        }
        return candidates[candidates.Count - 1];
    }

    /// <summary>
    /// Picks one of the row's non-zero rewards; the row gives the amount.
    /// </summary>
    private double drawReward(GDErevTasksData data, out string rewardKind)
    {
        string[] values = { data.rew_gold, data.rew_heart, data.rew_dollar, data.rew_xp, data.rew_investors,
            data.rew_spins, data.rew_shuffles, data.rew_knowhow, data.rew_promo };

        List<int> offered = new List<int>();
        for (int i = 0; i < values.Length; i++)
        {
            if (parseValue(values[i]) > 0)
            {
                offered.Add(i);
            }
        }

        if (offered.Count == 0)
        {
            rewardKind = "Gold";
            return 0;
        }

        int pick = offered[rnd.Next(0, offered.Count)];
        rewardKind = rewardKinds[pick];
        return parseValue(values[pick]);
    }

    private double parseValue(string value)
    {
        double result;
        if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return 0;
    }

    // A time is either plain seconds or a number with m, h or d, e.g. "2h" gives 7200.
    private int parseTime(string time)
    {
        if (string.IsNullOrEmpty(time))
        {
            return 0;
        }

        int seconds;
        if (int.TryParse(time, out seconds))
        {
            return seconds;
        }

        string unit = time.Substring(time.Length - 1);
        if (!int.TryParse(time.Remove(time.Length - 1), out seconds))
        {
            return 0;
        }
        if (unit == "m")
            seconds *= 60;
        if (unit == "h")
            seconds *= 3600;
        if (unit == "d")
            seconds *= 86400;
        return seconds;
    }

    private string timeLabel(int seconds)
    {
        if (seconds % 86400 == 0)
            return (seconds / 86400) + "d";
        if (seconds % 3600 == 0)
            return (seconds / 3600) + "h";
        if (seconds % 60 == 0)
            return (seconds / 60) + "m";
        return seconds + "s";
    }

    /// <summary>
    /// Starts the offered task with the time limit chosen in the dropdown.
    /// </summary>
    public void acceptTask()
    {
        if (task_status != "ready" || currentTask.kind == string.Empty)
        {
            return;
        }

        string saved = PlayerPrefs.GetString("task_currentTaskString", string.Empty);
        saved = saved.Substring(0, saved.LastIndexOf('\t') + 1) + newTask_timeLimit.value;
        PlayerPrefs.SetString("task_currentTaskString", saved);
        currentTask = buildTask(saved);

        stopTimers();
        task_status = "running";
        PlayerPrefs.SetString("task_status", task_status);
        task_timeLeft_running = currentTask.timeOrig;
        PlayerPrefs.SetInt("task_currentTask_timeLeft_running", task_timeLeft_running);
        PlayerPrefs.SetInt("task_currentTask_progress", 0);
        PlayerPrefs.SetInt("statistics_taskStarted", PlayerPrefs.GetInt("statistics_taskStarted", 0) + 1);

        newTask_dialogObject.SetActive(false);
        helper.flagManager.removeFlag("tasks");
        helper.notifyManager.setNotification_task(task_timeLeft_running);
        helper.analytics.logEvent_task("started", currentTask.kind, currentTask.timeLimitString);
        print("#task# acceptTask " + currentTask.kind + " for " + currentTask.timeLimitString);

        showTask();
        startTimer_running();

        // A level task can already be met when it starts.
        if (currentTask.counterCur >= currentTask.counterMax)
        {
            finishTask();
        }
    }

    public void progressTask(double value)
    {
        // The offered task already carries its kind, so progress counts only once it runs.
        if (task_status != "running")
        {
            return;
        }

        currentTask.counterCur += value;
        text_counter.text = currentTask.counterCur + "/" + currentTask.counterMax;

        if (currentTask.counterCur >= currentTask.counterMax)
        {
            finishTask();
        }
    }

    private void finishTask()
    {
        print("#task# finishTask " + currentTask.kind);

        helper.coroutineManager.stopCoroutine_task_reduceTime_running(cr_running);
        cr_running = null;
        helper.notifyManager.cancelNotification_task();

        claimReward();

        int successful = PlayerPrefs.GetInt("statistics_takSuccessful", 0) + 1;
        PlayerPrefs.SetInt("statistics_takSuccessful", successful);
        helper.dialogOutfit.checkForReward("diligent", successful);
        // Finishing within the shortest time limit counts as a taken challenge.
        helper.googleManager.achievement_task_success(currentTask.timeLimitString == currentTask.timeLimitListString.Split('#')[0]);
        helper.googleManager.achievement_task_success_row(true);
        helper.googleManager.leaderboard_setScore("tasks", successful);
        helper.analytics.logEvent_task("finished", currentTask.kind, currentTask.timeLimitString);

        startWaiting();
    }

    private void claimReward()
    {
        double value = currentTask.rewardValue;
        string kind = currentTask.rewardKind;

        if (kind == "Dollar")
            helper.setBalanceFlow(value, "Dollar");
        else if (kind == "Star Coins")
            helper.setBalanceFlow(value, "Expansion");
        else if (kind == "Gold")
            helper.setBalanceFlow("task_real", value, "Gold");
        else if (kind == "Hearts")
            helper.setBalanceFlow(value, "Heart");
        else if (kind == "Investors")
            helper.setBalanceFlow(value, "PrestigeNext");
        else if (kind == "Spins at the Wheel of Fortune")
            helper.setBalanceFlow(value, "Wheel");
        else if (kind == "Dice")
            helper.setBalanceFlow(value, "Key");
        else if (kind == "Know-how")
            helper.setBalanceFlow(value, "Knowhow");
        else if (kind == "Promotion")
            helper.setBalanceFlow(value, "Promotion");

        helper.triggerAchievement("You did it!", "Task resolved", "Earned +" + currentTask.rewardString);
    }

    /// <summary>
    /// Clears the task and starts the cool-down before the next offer.
    /// </summary>
    private void startWaiting()
    {
        stopTimers();
        loaded = true;

        task_status = "waiting";
        PlayerPrefs.SetString("task_status", task_status);
        PlayerPrefs.SetString("task_currentTaskString", string.Empty);
        PlayerPrefs.SetInt("task_currentTask_progress", 0);
        currentTask = emptyTask();
        taskObject.SetActive(false);

        task_timeLeft_waiting = timeWaiting;
        PlayerPrefs.SetInt("task_currentTask_timeLeft_waiting", task_timeLeft_waiting);
        startTimer_waiting();

        if (runningWaitingObject.activeSelf)
        {
            showDialog_waiting();
        }
    }

    private void showTask()
    {
        taskObject.SetActive(true);
        text_counter.text = currentTask.counterCur + "/" + currentTask.counterMax;
        text_description.text = currentTask.description;
    }

    public void showDialog()
    {
        print("#task# showDialog with status = " + task_status);
        helper.flagManager.removeFlag("tasks");

        if (task_status == "running")
        {
            showDialog_running();
        }
        else if (task_status == "waiting")
        {
            showDialog_waiting();
        }
        else if (currentTask.kind != string.Empty)
        {
            showDialog_newTask();
        }
    }

    private void showDialog_newTask()
    {
        newTask_dialogObject.SetActive(true);
        text_newTask_dialogDescription.text = currentTask.description;

        // One line per time limit, each with its reward.
        string saved = PlayerPrefs.GetString("task_currentTaskString", string.Empty);
        string start = saved.Substring(0, saved.LastIndexOf('\t') + 1);
        string[] labels = currentTask.timeLimitListString.Split('#');
        string rewards = string.Empty;
        for (int i = 0; i < labels.Length; i++)
        {
            if (i > 0)
                rewards += "\n";
            rewards += labels[i] + ": " + buildTask(start + i).rewardString;
        }
        text_newTask_dialogReward.text = rewards;

        newTask_timeLimit.ClearOptions();
        newTask_timeLimit.AddOptions(new List<string>(labels));
        newTask_timeLimit.value = 0;
    }

    private void showDialog_running()
    {
        runningWaitingObject.SetActive(true);
        runningObject.SetActive(true);
        waitingObject.SetActive(false);
        text_running_task.text = currentTask.description;
        text_running_reward.text = currentTask.rewardString;
        text_running_time.text = formTime(task_timeLeft_running);
    }

    private void showDialog_waiting()
    {
        runningWaitingObject.SetActive(true);
        runningObject.SetActive(false);
        waitingObject.SetActive(true);
        text_waiting_time.text = formTime(task_timeLeft_waiting);
    }

    // Hours are not wrapped at 24, e.g. 90061 seconds gives "25:01:01".
    private string formTime(int seconds)
    {
        seconds = Math.Max(seconds, 0);
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// Ends the cool-down at once (rewarded ad "skipTaskWaiting").
    /// </summary>
    public void skipWaiting()
    {
        if (task_status != "waiting")
        {
            return;
        }

        helper.coroutineManager.stopCoroutine_task_reduceTime_waiting(cr_waiting);
        cr_waiting = null;
        task_timeLeft_waiting = 0;
        PlayerPrefs.SetInt("task_currentTask_timeLeft_waiting", 0);
        timeUp_waiting();
    }

    /// <summary>
    /// Takes the offline seconds off the timer of the current state. A timer at zero or below ends
    /// on its next tick.
    /// </summary>
    public void setTimerAfterOffline()
    {
        if (!loaded)
        {
            loadTaskData();
        }

        if (task_status == "running")
        {
            task_timeLeft_running -= Helper2.timeDiff;
            PlayerPrefs.SetInt("task_currentTask_timeLeft_running", task_timeLeft_running);
        }
        else if (task_status == "waiting")
        {
            task_timeLeft_waiting -= Helper2.timeDiff;
            PlayerPrefs.SetInt("task_currentTask_timeLeft_waiting", task_timeLeft_waiting);
        }
        else if (currentTask.kind != string.Empty)
        {
            task_timeLeft_ready -= Helper2.timeDiff;
            PlayerPrefs.SetInt("task_currentTask_timeLeft_ready", task_timeLeft_ready);
        }
    }

    private void startTimer_running()
    {
        helper.coroutineManager.stopCoroutine_task_reduceTime_running(cr_running);
        cr_running = helper.coroutineManager.task_reduceTime_running();
        helper.coroutineManager.startCoroutine_task_reduceTime_running(cr_running);
    }

    private void startTimer_waiting()
    {
        helper.coroutineManager.stopCoroutine_task_reduceTime_waiting(cr_waiting);
        cr_waiting = helper.coroutineManager.task_reduceTime_waiting();
        helper.coroutineManager.startCoroutine_task_reduceTime_waiting(cr_waiting);
    }

    private void startTimer_ready()
    {
        helper.coroutineManager.stopCoroutine_task_reduceTime_ready(cr_ready);
        cr_ready = helper.coroutineManager.task_reduceTime_ready();
        helper.coroutineManager.startCoroutine_task_reduceTime_ready(cr_ready);
    }

    private void stopTimers()
    {
        helper.coroutineManager.stopCoroutine_task_reduceTime_running(cr_running);
        helper.coroutineManager.stopCoroutine_task_reduceTime_waiting(cr_waiting);
        helper.coroutineManager.stopCoroutine_task_reduceTime_ready(cr_ready);
        cr_running = null;
        cr_waiting = null;
        cr_ready = null;
    }

    public void reduceTime_running()
    {
        task_timeLeft_running--;
        PlayerPrefs.SetInt("task_currentTask_timeLeft_running", task_timeLeft_running);
        if (runningObject.activeInHierarchy)
        {
            text_running_time.text = formTime(task_timeLeft_running);
        }
    }

    public void reduceTime_waiting()
    {
        task_timeLeft_waiting--;
        PlayerPrefs.SetInt("task_currentTask_timeLeft_waiting", task_timeLeft_waiting);
        if (waitingObject.activeInHierarchy)
        {
            text_waiting_time.text = formTime(task_timeLeft_waiting);
        }
    }

    public void reduceTime_ready()
    {
        task_timeLeft_ready--;
        PlayerPrefs.SetInt("task_currentTask_timeLeft_ready", task_timeLeft_ready);
    }

    /// <summary>
    /// The time limit ran out before the counter was full: the task fails and the cool-down starts.
    /// </summary>
    public void timeUp_running()
    {
        if (task_status != "running")
        {
            return;
        }

        // Called from the ending coroutine itself, so it is not stopped again.
        cr_running = null;
        print("#task# timeUp_running " + currentTask.kind);

        helper.notifyManager.cancelNotification_task();
        // The achievement popup has its own layout for a failed task.
        helper.triggerAchievement("failed", "Task failed", currentTask.description);
        helper.googleManager.achievement_task_success_row(false);
        helper.analytics.logEvent_task("failed", currentTask.kind, currentTask.timeLimitString);

        startWaiting();
    }

    public void timeUp_waiting()
    {
        if (task_status != "waiting")
        {
            return;
        }

        cr_waiting = null;
        offerNewTask();
    }

    /// <summary>
    /// Draws a new offer. Invoked by name at the end of the tutorial, so it keeps this name.
    /// </summary>
    public void timeUp_ready()
    {
        if (task_status == "running")
        {
            return;
        }

        cr_ready = null;
        offerNewTask();
    }
}
