/*
 * Runs the fixed chain of tutorial tasks and its on-screen task widget. startTask_tutorial builds
 * currentTask for a named step, stores the current and next step names in PlayerPrefs and shows
 * the widget. If the count already meets the target it finishes at once; otherwise it plays the
 * intro animation. Outside code reports progress through progressTask. finishTask marks the step
 * done and claimReward pays out, sets feature flags, and either starts the next step directly or
 * clears the current one so that restartTask later starts the stored next step. The
 * "task_tutorial_<name>" key stores 0 for unseen, 1 for shown and 2 for done.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SocialPlatforms;
using DG.Tweening;
using System.Collections.Generic;

public class TaskManager : MonoBehaviour
{
    public Helper2 helper;

    public GameObject taskObject;
    public GameObject background_normal;

    public GameObject descriptionObject;
    public GameObject shimmerObject;
    public Text text_counter;
    public Text text_description;
		
    public GameObject tutorial_dialogObject;
    public Text text_tutorial_dialogDescription;
    public Text text_tutorial_dialogReward;
		
    public GameObject newTask_dialogObject;
    public Text text_newTask_dialogDescription;
    public Text text_newTask_dialogReward;
    public Dropdown newTask_timeLimit;
		
    public GameObject runningWaitingObject;
    public GameObject runningObject;
    public GameObject waitingObject;
    public Text text_running_task;
    public Text text_running_reward;
		
    /// <summary>
    /// Replaced on each step start. Every display and reward method reads whichever entry is
    /// current.
    /// </summary>
    public TaskEntry currentTask;
		
    /// <summary>
    /// Set to true when a step start is attempted, and back to false for an unknown step name.
    /// </summary>
    public bool ready = false;

    /// <summary>
    /// Toggled by short taps on the task button. The shimmer only plays while this is true.
    /// </summary>
    private bool textFieldVisible = true;
    private bool progressAnimationActive = false;

    /// <summary>
    /// Keeps one shimmer loop at most and lets finishTask stop it.
    /// </summary>
    private Coroutine cr_shimmer;

    void Awake()
    {
        // A placeholder so currentTask is set before any step starts. Its empty counter kind gives
        // a target of 0, but the TaskEntry constructor still picks up any saved progress.
        currentTask = new TaskEntry(string.Empty, string.Empty, string.Empty, 0, string.Empty, 0);
    }

    public void startTask_tutorial(string kind)
    {
        print("#task# startTask_tutorial " + kind);

        ready = true;

        // The chain runs tower01, tower02, home01, blue01, tower03, upgrade01, base01, base02,
        // upgrade02, research01, upgrade03, upgrade04. Each case stores its own name and its
        // successor so restartTask can resume the chain.
        switch (kind)
        {
            case "task_tower01":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_tower02");
                // Level-based steps start from the stored level, so levels already reached count.
                // With floor 1 at level 5 the counter reads 5 of 5 and the step finishes at once.
                currentTask = new TaskEntry("Upgrade floor 1 to level 5.", "counter_5", "Dollar", 2000, kind,
                    PlayerPrefs.GetFloat("rev_level_1_level", 1));
                break;

            case "task_tower02":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_home01");
                currentTask = new TaskEntry("Use the green Speed-Ups button 30 times.", "counter_30", "Gold", 10, kind,
                    0);
                break;

            case "task_home01":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_blue01");
                currentTask = new TaskEntry("Build your first skyscraper.", "counter_1", "Dollar", 3000, kind, 0);
                break;

            case "task_blue01":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_tower03");
                currentTask = new TaskEntry("Use blueprints to build 3 more skyscrapers.", "counter_3", "Dollar", 5000,
                    kind, 0);
                break;

            case "task_tower03":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_upgrade01");
                currentTask = new TaskEntry("Unlock floor 2 and upgrade it to level 15.", "counter_15",
                    "Spins at the Wheel of Fortune", 3, kind, PlayerPrefs.GetFloat("rev_level_2_level", 0));
                break;

            case "task_upgrade01":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_base01");
                currentTask = new TaskEntry("Buy the first 3 tower upgrades.", "counter_3", "Dollar", 2000000, kind,
                    helper.counterManager.cur_buildings);
                break;

            case "task_base01":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_base02");
                currentTask = new TaskEntry("Unlock your first base.", "counter_1", "Star Coins", 25, kind,
                    PlayerPrefs.GetFloat("rev_basement_1_level", 0));
                break;

            case "task_base02":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_upgrade02");
                currentTask = new TaskEntry("Upgrade base 1 to level 5.", "counter_5", "Star Coins", 200, kind,
                    PlayerPrefs.GetFloat("rev_basement_1_level", 1));
                break;

            case "task_upgrade02":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_research01");
                currentTask = new TaskEntry("Buy your first city upgrade.", "counter_1", "Star Coins", 350, kind,
                    helper.counterManager.cur_city);
                break;

            case "task_research01":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_upgrade03");
                currentTask = new TaskEntry("Finish your first research.", "counter_1", "Gold", 20, kind,
                    helper.counterManager.cur_research);
                break;

            case "task_upgrade03":
                PlayerPrefs.SetString("task_currentTask", kind);
                PlayerPrefs.SetString("task_nextTask", "task_upgrade04");
                currentTask = new TaskEntry("Fulfill yourself 10 wishes. Upgrade yourself!", "counter_10",
                    "Spins at the Wheel of Fortune", 5, kind, helper.counterManager.cur_wishes);
                break;

            case "task_upgrade04":
                PlayerPrefs.SetString("task_currentTask", kind);
                // The last step stores an empty successor, so restartTask starts nothing after it.
                PlayerPrefs.SetString("task_nextTask", string.Empty);
                currentTask = new TaskEntry("Enhance your private life and spend 3 hearts.", "counter_3", "Ad Skips", 2,
                    kind, helper.counterManager.cur_love);
                break;

            default:
                // currentTask keeps its previous entry, and the lines below still show and test
                // that entry.
                this.ready = false;
                break;
        }

        showTask();
        // The check uses counterCur after the constructor applied any saved progress. A saved 3
        // against counter_5 shows "3/5" and plays the intro.
        if (currentTask.counterCur >= currentTask.counterMax)
        {
            finishTask(currentTask.name);
        }
        else
        {
            StartCoroutine(playStartAnimation());
        }
    }

    public void progressTask(double value)
    {
        // Progress arrives from outside in any amount. The counter text prints the raw double,
        // such as "7/30".
        this.currentTask.counterCur += value;

        text_counter.text = this.currentTask.counterCur + "/" + this.currentTask.counterMax;
        this.playProgressAnimation();
        
        if (currentTask.counterCur >= currentTask.counterMax)
        {
            finishTask(currentTask.name);
        }
    }

    private void playProgressAnimation()
    {
        // After the short shake, OnComplete sets the scale back to 1 so the background returns to
        // its normal size.
        this.background_normal.transform.DOShakeScale(0.2f, 0.3f, 1, 1f).OnComplete(() =>
            //Reset scale
            this.background_normal.transform.localScale = new Vector3(1, 1, 1));
    }
    
    IEnumerator playStartAnimation()
    {
        // Hiding taskObject and showing it again after a brief wait lets the pop animation start
        // from a visible reappearance.
        this.descriptionObject.SetActive(false);
        this.taskObject.SetActive(false);
        yield return new WaitForSeconds(0.01f);
        this.taskObject.SetActive(true);
        // Scales to 1.15 and back over 0.3 s each way, which the 0.6 s wait covers before the
        // description appears.
        this.taskObject.transform.DOScale(1.15f, 0.3f).SetLoops(2, LoopType.Yoyo);
        yield return new WaitForSeconds(0.6f);
        this.descriptionObject.SetActive(true);

        // Shifts the description 400 units left, then slides it back over 1 s so it ends where it
        // started. The shimmer loop starts only after this slide, and only if none is running.
        var oldPosition = new Vector3(-400, 0, 0);
        this.descriptionObject.transform.position += oldPosition;
        this.descriptionObject.transform.DOMoveX(this.descriptionObject.transform.position.x + 400, 1).SetEase(Ease.OutQuint)
            .OnComplete(() =>
            {
                if (this.cr_shimmer == null)
                {
                    this.cr_shimmer = this.StartCoroutine(this.playShimmerAnimation());
                }
            });
    }

    /// <summary>
    /// Plays the shimmer animation every 10 seconds.
    /// </summary>
    IEnumerator playShimmerAnimation()
    {
        // Waits helper.opt_delay_1 once, then repeats after each helper.opt_delay_10 until
        // finishTask stops the loop.
        yield return helper.opt_delay_1;
        while (true)
        {
            if (this.textFieldVisible)
            {
                this.shimmerObject.SetActive(true);
                var oldPosition = new Vector3(-400, 0, 0);
                // The same shift-and-slide as the description, 400 units left then back over 1.1 s
                // at constant speed. Passes made while the text field is hidden are skipped.
                this.shimmerObject.transform.position += oldPosition;
                this.shimmerObject.transform.DOMoveX(this.shimmerObject.transform.position.x + 400, 1.1f)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                    });
            }

            yield return helper.opt_delay_10;
        }
    }

    private void showTask()
    {
        // Marks an unseen step as shown. A step already marked done with 2 keeps its value.
        if (PlayerPrefs.GetInt("task_tutorial_" + currentTask.name, 0) == 0)
        {
            PlayerPrefs.SetInt("task_tutorial_" + currentTask.name, 1);
        }

        this.text_counter.text = this.currentTask.counterCur + "/" + this.currentTask.counterMax;
        this.text_description.text = this.currentTask.description;
    }
		
    void finishTask(string kind)
    {
        print("#task# finishTask " + kind);

        // Clearing the saved count keeps the next TaskEntry from inheriting this step's progress.
        // The 2 makes restartTask skip this step.
        PlayerPrefs.SetInt("task_currentTask_tutorial_progress", 0);
        PlayerPrefs.SetInt("task_tutorial_" + kind, 2);

        // Hides the shimmer and clears the handle, so the next step's intro can start a fresh
        // loop.
        if (this.cr_shimmer != null)
        {
            this.StopCoroutine(this.cr_shimmer);
            this.cr_shimmer = null;
            this.shimmerObject.SetActive(false);
        }

        this.claimReward();
    }

    public void restartTask()
    {
        // These locals hold the saved step names and hide the currentTask field inside this
        // method.
        string currentTask = PlayerPrefs.GetString("task_currentTask", string.Empty);
        string nextTask = PlayerPrefs.GetString("task_nextTask", string.Empty);

        // Loads the saved count and name into the existing entry first. startTask_tutorial then
        // replaces that entry, and its constructor reads the same saved count.
        loadTaskDataAfterRestart();

        print("#task# restartTask " + currentTask);

        // An unfinished saved step resumes; otherwise the stored next step starts. If current is
        // "task_base02" with flag 1, base02 restarts; with flag 2, "task_upgrade02" starts. If
        // both names are empty, nothing starts.
        if (currentTask != string.Empty && PlayerPrefs.GetInt("task_tutorial_" + currentTask, 0) < 2)
        {
            this.startTask_tutorial(currentTask);
        }
        else
        {
            if (nextTask != string.Empty)
            {
                this.startTask_tutorial(nextTask);
            }
        }
    }

    /// <summary>
    /// Maps the reward kind to a balance key: Star Coins to "Expansion", Ad Skips to "AdSkips",
    /// Investors to "PrestigeNext" and Spins to "Wheel". A kind matching none of these pays
    /// nothing, but the achievement and analytics calls still run.
    /// </summary>
    public void claimReward()
    {
        // claim reward
        if (this.currentTask.rewardKind == "Dollar")
        {
            helper.setBalanceFlow(this.currentTask.rewardValue, "Dollar");
        }
        else if (this.currentTask.rewardKind == "Star Coins")
        {
            helper.setBalanceFlow(this.currentTask.rewardValue, "Expansion");
        }
        else if (this.currentTask.rewardKind == "Gold")
        {
            helper.setBalanceFlow("task_tutorial", this.currentTask.rewardValue, "Gold");
        }
        else if (this.currentTask.rewardKind == "Ad Skips")
        {
            helper.setBalanceFlow(this.currentTask.rewardValue, "AdSkips");
        }
        else if (this.currentTask.rewardKind == "Investors")
        {
            this.setInvestors(this.currentTask.rewardValue);
        }
        else if (this.currentTask.rewardKind == "Spins at the Wheel of Fortune")
        {
            this.setWheel(this.currentTask.rewardValue);
        }

        helper.triggerAchievement("You did it!", "Task resolved", "Earned +" + this.currentTask.rewardString);
        helper.analytics.logEvent_tutorial(string.Empty, "taskFinished", this.currentTask.name);

        // proceed
        bool showNextTaskDirectly = false;
        print("task claimReward " + this.currentTask.name);
        // The flag steps of the next step run on the finished entry, because the switch reads its
        // name before any case starts a new step.
        switch (this.currentTask.name)
        {
            case "task_tower01":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("speedUpButton");
                helper.tutorialManager.togglePortrait();
                // startTask_tutorial replaces currentTask. If the new step's count is already met,
                // it also finishes and claims that step inside this call.
                this.startTask_tutorial("task_tower02");
                showNextTaskDirectly = true;
                break;

            case "task_tower02":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("home");
                PlayerPrefs.SetInt("hint_gotHome01", -1);
                // tower02, home01, upgrade01 and upgrade04 do not chain. They leave
                // showNextTaskDirectly false, so the block below clears the current step.
                break;

            case "task_home01":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.tutorialManager.showHint("home02");
                break;

            case "task_blue01":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("tower");

                if (PlayerPrefs.GetInt("hint_gotAd", 0) == 0)
                {
                    helper.flagManager.setFlag("ad");
                }

                this.startTask_tutorial("task_tower03");
                showNextTaskDirectly = true;
                break;

            case "task_tower03":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("upgrades");
                helper.flagManager.setFlag("buildings");
                this.startTask_tutorial("task_upgrade01");
                showNextTaskDirectly = true;
                break;

            case "task_upgrade01":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("tower");
                break;

            case "task_base01":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                PlayerPrefs.SetInt("hint_gotHome03", -1);
                helper.flagManager.setFlag("home");
                this.startTask_tutorial("task_base02");
                showNextTaskDirectly = true;
                break;

            case "task_base02":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("upgrades");
                helper.flagManager.setFlag("city");
                this.startTask_tutorial("task_upgrade02");
                showNextTaskDirectly = true;
                break;

            case "task_upgrade02":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("research");
                this.startTask_tutorial("task_research01");
                showNextTaskDirectly = true;
                break;

            case "task_research01":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("upgrades");
                helper.flagManager.setFlag("yourself");
                this.startTask_tutorial("task_upgrade03");
                showNextTaskDirectly = true;
                break;

            case "task_upgrade03":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("upgrades");
                helper.flagManager.setFlag("yourself");
                helper.flagManager.setFlag("loveHeader");
                this.startTask_tutorial("task_upgrade04");
                showNextTaskDirectly = true;
                break;

            case "task_upgrade04":
                PlayerPrefs.SetInt("task_tutorial_" + this.currentTask.name, 2);
                helper.flagManager.setFlag("more");
                helper.flagManager.setFlag("investors");
                helper.flagManager.setFlag("tasks");

                PlayerPrefs.SetInt("hint_gotInvestors01", -1);
                // also set all hints to true
                PlayerPrefs.SetInt("task_tutorialDone", 1);
                PlayerPrefs.SetInt("hint_gotAllHints", 1);
                helper.gotAllHints = true;
                helper.checkForSpecialEvent();
                // Calls the named method on taskManagerReal after 1 s, handing over to the regular
                // tasks once the tutorial is complete.
                helper.taskManagerReal.Invoke("timeUp_ready", 1f);
                helper.analytics.logEvent_tutorial("completed", string.Empty, string.Empty);
                break;
        }

        if (!showNextTaskDirectly)
        {
            // Clears the stored current task so showDialog reports waiting and restartTask falls
            // through to the next task, and its count so the next task does not take it over.
            this.currentTask.name = string.Empty;
            this.currentTask.counterCur = 0;
            PlayerPrefs.SetString("task_currentTask", string.Empty);
            this.taskObject.SetActive(false);
        }
    }


    public void switchTextfield()
    {
        // Flips the stored visibility first, so the shimmer loop sees the same state as the
        // description.
        this.textFieldVisible = !this.textFieldVisible;
        showHideTextfield(this.textFieldVisible);
    }

    private void showHideTextfield(bool visible)
    {
        this.descriptionObject.SetActive(visible);
    }
		
    void setWheel(double value)
    {
        helper.setBalanceFlow(value, "Wheel");
    }
		
    public void showDialog()
    {
        // The tutorial dialog shows only until "task_tutorialDone" is set. A saved step name
        // selects the running view; an empty one selects the waiting view.
        if (PlayerPrefs.GetInt("task_tutorialDone", 0) == 0)
        {
            string currentTaskName = PlayerPrefs.GetString("task_currentTask", string.Empty);
            print("#task# showDialog with status = " + currentTaskName);

            if (currentTaskName != string.Empty)
            {
                showDialog_running();
            }
            else
            {
                showDialog_waiting();
            }
        }
    }

    public void showDialog_running()
    {
        this.runningWaitingObject.SetActive(true);
        this.runningObject.SetActive(true);
        this.waitingObject.SetActive(false);
        // Shows the current entry's description and reward text.
        this.text_running_task.text = currentTask.description;
        this.text_running_reward.text = currentTask.rewardString;
    }

    public void showDialog_waiting()
    {
        this.runningWaitingObject.SetActive(true);
        this.runningObject.SetActive(false);
        this.waitingObject.SetActive(true);
    }
		
    public void setInvestors(double value)
    {
        helper.setBalanceFlow(value, "PrestigeNext");
    }
		
    /// <summary>
    /// Press-and-hold state for the task button. Releasing within 0.25 s toggles the description;
    /// holding longer opens a dialog from Update instead.
    /// </summary>
    bool clickhold_buttonPressed = false;
    float clickhold_time = 0;
    public void buttonDown()
    {
        print("buttonDown Start");
        this.clickhold_buttonPressed = true;
        this.clickhold_time = Time.time;
    }
    public void buttonUp()
    {
        print("buttonDown End "+(Time.time-this.clickhold_time));
        if (this.clickhold_buttonPressed)
        {
            this.switchTextfield();
            // The flag is cleared only after a short tap. After a long hold Update has already
            // cleared it, so the release does not also toggle.
            this.clickhold_buttonPressed = false;
        }
    }

    void Update()
    {
        // A hold of 0.3 s passes this check on the next frame. Clearing the flag below stops the
        // dialog from reopening every frame.
        if (this.clickhold_buttonPressed && (Time.time - this.clickhold_time) > (0.25f))
        {
            if (PlayerPrefs.GetInt("task_tutorialDone", 0) == 0)
            {
                showDialog();
            }
            else
            {
                // After the tutorial, the hold opens the regular task dialog instead.
                helper.taskManagerReal.showDialog();
            }

            this.clickhold_buttonPressed = false;
        }
    }

    public void saveTaskDataBeforeQuit()
    {
        // The count is saved as an int, so 2.7 is stored as 2. The next TaskEntry constructor or
        // loadTaskDataAfterRestart reads it back.
        PlayerPrefs.SetInt("task_currentTask_tutorial_progress", (int)this.currentTask.counterCur);
        PlayerPrefs.SetString("task_currentTask_tutorial_name", this.currentTask.name);
    }

    public void loadTaskDataAfterRestart()
    {
        // Restores the saved count and name into the existing entry. Empty defaults give 0 and "".
        this.currentTask.counterCur = PlayerPrefs.GetInt("task_currentTask_tutorial_progress", 0);
        this.currentTask.name = PlayerPrefs.GetString("task_currentTask_tutorial_name", string.Empty);
    }
}
