/*
 * Drives the in-game tutorial. checkForHint reads per-hint PlayerPrefs integers and helper state
 * for the section the player just opened, and when a hint is due it passes the hint's key to
 * showHint. showHint schedules one of the hint_* methods by name through Invoke after a short
 * delay, and each of those only forwards a fixed key to hintReminder.showDialog. closeHint runs
 * the follow-up for a dismissed hint, such as starting a tutorial task, setting UI flags or
 * blinking buttons. checkBasement shows or hides the basement from the Expansion balance and
 * queues the tower02 hint, all through the shared Helper2 reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



using DG.Tweening;


/// <summary>
/// does only words the tutorial of the game
/// </summary>
///
 public class TutorialManager : MonoBehaviour {

    /// <summary>
    /// Most methods here reach the task, flag, blueprint and UI managers and the gotAllHints state
    /// through this reference, so it has to be assigned before Start runs.
    /// </summary>
    public Helper2 helper;
    public GameObject basement;
    /// <summary>
    /// Target of every hint_* wrapper; checkForHint, showHint and closeHint also deactivate its
    /// GameObject when they fall to a hide branch.
    /// </summary>
    public HintReminder hintReminder;
    string section;

    public GameObject orangeButton;

    public GameObject portrait;
    public TowerEntry towerEntry;

    public GameObject blueprint01Button;
    public GameObject blueprint02Button;
    public GameObject blueprint03Button;
    public GameObject blueprint04Button;


    static Dictionary<string, int> cmf;
    static Dictionary<string, int> cmg;


    /// <summary>
    /// Sets the basement state first, then evaluates hints as if the home section had just been
    /// opened, which matches the initial home value of menuKind in UIMenuManager.
    /// </summary>
    void Start () {
        checkBasement();
        checkForHint("home");
    }

    /// <summary>
    /// used to check for a hint. contains the states in which a last minute hint might be needed. only will be shown if state fits 
    /// </summary>
    /// <param name="section">the section it has been called from</param>
    public void checkForHint(string section)
    {
        // This switch only runs while the tutorial is unfinished. The PlayerPrefs values it
        // compares are 0 (the default for a key never written), -1 (written by checkBasement and
        // closeHint to mark a hint as queued) and 1 (the gate tested for tower01).
        if (helper.gotAllHints == false)
        { // dont continue check as soon as it is know one doesnt need to get hint reminders
            switch (section)
            {
                case "tower":
                    // tower01 is shown while its key is still unwritten (0). tower02 is shown only
                    // after checkBasement has marked it -1. Any other state hides the reminder.
                    if (PlayerPrefs.GetInt("hint_gotTower01", 0) == 0)
                    {
                        showHint("tower01");
                    }
                    else if (PlayerPrefs.GetInt("hint_gotTower02", 0) == -1)
                    {
                        showHint("tower02");
                    }
                    else
                    {
                        hintReminder.gameObject.SetActive(false);
                    }
                    break;
                case "home":
                    if (PlayerPrefs.GetInt("hint_gotTower01", 0) == 1) // only hint for home01 or home03 after hint_gotTower01
                    {
                        // home01 takes priority over home03. Each needs its key at exactly -1, so
                        // 0 and 1 both skip it.
                        if (PlayerPrefs.GetInt("hint_gotHome01", 0) == -1)
                        {
                            showHint("home01");
                        }
                        else if (PlayerPrefs.GetInt("hint_gotHome03", 0) == -1)
                        {
                            showHint("home03");
                        }
                        else
                        {
                            hintReminder.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        hintReminder.gameObject.SetActive(false);
                    }
                    break;
                case "blueprints":
                    // The task manager must report ready before currentTask.name is read. Outside
                    // task_blue01 and task_tower03 nothing is shown, and the reminder is left in
                    // whatever state it had.
                    if (helper.taskManager.ready == true)
                    {
                        if (helper.taskManager.currentTask.name == "task_blue01"
                        || helper.taskManager.currentTask.name == "task_tower03")
                        {
                            if (PlayerPrefs.GetInt("hint_gotBlueprint01", 0) == 0)
                            {
                                showHint("blueprint01");
                            }
                            else if (PlayerPrefs.GetInt("hint_gotBlueprint02", 0) == -1)
                            {
                                showHint("blueprint02");
                            }
                        }
                    }
                    break;
                case "investors":
                    if (PlayerPrefs.GetInt("hint_gotInvestors01", 0) == -1)
                    {
                        // The investors section shows the hint with the key prestige01, which maps
                        // to hint_prestige01 in showHint.
                        showHint("prestige01");
                    }
                    break;
                // Sections without a case here, for example upgrades, research, wallet or shuffle,
                // hide the reminder.
                default:
                    hintReminder.gameObject.SetActive(false);
                    break;
            }
        }

        // This switch runs even after gotAllHints is set, so home03 and prestige01 can still
        // appear for a key at -1. Example: closeHint("tower03") writes hint_gotHome03 = -1, and
        // the next home visit reaches showHint("home03") here even when hint_gotTower01 is not 1.
        switch (section)
        { // following hints are double check - count may be changed within section
            case "home":
                if (PlayerPrefs.GetInt("hint_gotHome03", 0) == -1)
                {
                    showHint("home03");
                }
                break;
            case "investors":
                if (PlayerPrefs.GetInt("hint_gotInvestors01", 0) == -1)
                {
                    showHint("prestige01");
                }
                break;
        }
    }


    public void checkBasement()
	{
        // The basement is visible only while checkBalance(3, "Expansion") is true. Helper2.setBalance
        // calls this again after every change of the stars.
        if (helper.checkBalance(3, "Expansion"))
        {
            basement.SetActive(true);
            // The first time it shows in the tutorial, the tower menu shows the tower02 hint next.
            if (!helper.gotAllHints && PlayerPrefs.GetInt("hint_gotTower02", 0) == 0)
            {
                // The key is written only while it is still 0, so a hint that has already been
                // queued or recorded is not queued again each time the balance changes.
                PlayerPrefs.SetInt("hint_gotTower02", -1);
            }
        }
        else
        {
            basement.SetActive(false);
        }

    }

    // hint methods to allow indirect call
    public void hint_firstVisit()
    {
        // Each wrapper takes no arguments so that Invoke, which finds methods by name, can
        // schedule it. The string is passed to showDialog unchanged.
        hintReminder.showDialog("firstVisit");
    }
    public void hint_tower01()
    {
        hintReminder.showDialog("tower01");
    }
    public void hint_tower01_5()
    {
        hintReminder.showDialog("tower01_5");
    }
    public void hint_tower02()
    {
        hintReminder.showDialog("tower02");
    }
    public void hint_tower03()
    {
        hintReminder.showDialog("tower03");
    }
    public void hint_home01()
    {
        hintReminder.showDialog("home01");
    }
    public void hint_home02()
    {
        hintReminder.showDialog("home02");
    }
    public void hint_home03()
    {
        hintReminder.showDialog("home03");
    }
    public void hint_home04()
    {
        hintReminder.showDialog("home04");
    }

    public void hint_blueprint01()
    {
        hintReminder.showDialog("blueprint01");
    }
    public void hint_blueprint02()
    {
        hintReminder.showDialog("blueprint02");
    }
    public void hint_research01()
    {
        hintReminder.showDialog("research01");
    }
    public void hint_prestige01()
    {
        hintReminder.showDialog("prestige01");
    }
    public void hint_friendship()
    {
        hintReminder.showDialog("friendship");
    }
    public void hint_rate()
    {
        hintReminder.showDialog("rate");
    }
    public void hint_ad()
    {
        hintReminder.showDialog("ad");
    }
    public void hint_adBonus()
    {
        hintReminder.showDialog("adBonus");
    }
    public void hint_highSociety()
    {
        hintReminder.showDialog("highSociety");
    }
    public void hint_turboCharger()
    {
        hintReminder.showDialog("turboCharger");
    }
    public void hint_researchBirds()
    {
        hintReminder.showDialog("researchBirds");
    }
    public void hint_beta01()
    {
        hintReminder.showDialog("beta01");
    }
    public void hint_beta02()
    {
        hintReminder.showDialog("beta02");
    }
    public void hint_beta03()
    {
        hintReminder.showDialog("beta03");
    }
    public void hint_beta04()
    {
        hintReminder.showDialog("beta04");
    }

    public void hint_gamemode()
    {
        hintReminder.showDialog("gamemode");
    }


    public void hint_release01()
    {
        hintReminder.showDialog("release01");
    }



    /// <summary>
    /// top manage to show given hint
    /// </summary>
    /// <param name="kind">kind of the hint to show</param>
    public void showHint(string kind)
    {
        // Each known kind maps to the wrapper of the same name, scheduled with Invoke. firstVisit,
        // rate and ad wait 1 second and the others 0.5 seconds. Because the method name is a
        // string, renaming a wrapper breaks its case without any compile error.
        print("#hint# task Show hint for " + kind);

        switch (kind)
        {
            case "firstVisit":
                Invoke("hint_firstVisit", 1f);
                break;
            case "tower01":
                Invoke("hint_tower01", 0.5f);
                break;
            case "home01":
                Invoke("hint_home01", 0.5f);
                break;
            case "home02":
                Invoke("hint_home02", 0.5f);
                break;
            case "blueprint01":
                Invoke("hint_blueprint01", 0.5f);
                // The blueprint timer is reset at once, before the delayed dialog appears 0.5
                // seconds later.
                helper.blueprintManager.resetTime();
                break;
            case "blueprint02":
                Invoke("hint_blueprint02", 0.5f);
                break;
            case "tower02":
                Invoke("hint_tower02", 0.5f);
                break;
            case "tower03":
                Invoke("hint_tower03", 0.5f);
                break;
            case "prestige01":
                Invoke("hint_prestige01", 0.5f);
                break;
            case "home03":
                Invoke("hint_home03", 0.5f);
                break;
            case "research01":
                Invoke("hint_research01", 0.5f);
                break;
            case "home04":
                Invoke("hint_home04", 0.5f);
                break;
            case "rate":
                Invoke("hint_rate", 1f);
                break;
            case "ad":
                Invoke("hint_ad", 1f);
                break;
            case "adBonus":
                Invoke("hint_adBonus", 0.5f);
                break;
            case "highSociety":
                Invoke("hint_highSociety", 0.5f);
                break;
            case "turboCharger":
                Invoke("hint_turboCharger", 0.5f);
                break;
            case "researchBirds":
                Invoke("hint_researchBirds", 0.5f);
                break;
            case "beta01":
                Invoke("hint_beta01", 0.5f);
                break;
            case "beta02":
                Invoke("hint_beta02", 0.5f);
                break;
            case "beta03":
                Invoke("hint_beta03", 0.5f);
                break;
            case "beta04":
                Invoke("hint_beta04", 0.5f);
                break;
            case "gamemode":
                Invoke("hint_gamemode", 0.5f);
                break;
            case "release01":
                Invoke("hint_release01", 0.5f);
                break;
            // Unknown kinds hide the reminder. This includes tower01_5, home04's neighbours and
            // friendship, which have wrappers but are only reachable here if they have a case.
            default:
                hintReminder.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// closing the hint and set flags.
    /// </summary>
    /// <param name="kind"></param>
    public void closeHint(string kind)
    {
        print("closeHint " + kind);
        // The set of kinds handled here differs from showHint. veryFirst has no showHint case, and
        // shown hints without a case here, such as home03 or prestige01, hide the reminder when
        // closed.
        switch (kind)
        {
            case "veryFirst":
                // This opens the tower menu through triggerButton, which ends with
                // checkForHint("tower") and can therefore queue tower01 straight after this hint.
                helper.uiMenuManager.triggerButton("tower");
                break;
            case "tower01":
                // Starts the first tutorial task and sets the tower_floor01 flag.
                helper.taskManager.startTask_tutorial("task_tower01");
                helper.flagManager.setFlag("tower_floor01");
                break;
            case "home01":
                helper.flagManager.setFlag("playButton");
                helper.flagManager.setFlag("playManually");

                helper.taskManager.startTask_tutorial("task_home01");
                
                break;
            case "home02":
                helper.flagManager.setFlag("playButton");
                helper.flagManager.setFlag("playBlueprints");

                helper.taskManager.startTask_tutorial("task_blue01");
                break;
            case "blueprint01":
                // Starts two rounds of pulses on all four blueprint buttons.
                StartCoroutine(blueprintBlink());
                break;
            case "friendship":
                break;
            case "tower02":
                helper.taskManager.startTask_tutorial("task_base01");
                break;
            case "tower03":
                helper.taskManager.startTask_tutorial("task_base02");
                // Queues home03 by setting its key to -1 and sets the home flag. Opening home then
                // shows the hint through the second switch of checkForHint, and openMenu removes
                // the flag.
                PlayerPrefs.SetInt("hint_gotHome03", -1);
                helper.flagManager.setFlag("home");
                break;
            case "hint_ad":
                // Adds 1 to the AdSkips balance through setBalanceFlow, then plays the knowhow
                // sound.
                helper.setBalanceFlow(1, "AdSkips");
                helper.playSound("knowhow");
                break;
            default:
                hintReminder.gameObject.SetActive(false);
                break;
        }
    }


    /// <summary>
    /// Four Yoyo loops of 0.3 s give two grow-and-shrink cycles to scale 1.15 that end back at the
    /// start scale, 1.2 s in total. The second round starts 2 s after the first, so the two rounds
    /// never overlap.
    /// </summary>
    IEnumerator orangeButtonBlink()
    {
        orangeButton.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        yield return new WaitForSeconds(2f);
        orangeButton.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
    }

    public void portraitBlink()
    {
        // One round of the same pulse on the portrait, with no second round.
        portrait.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
    }

    public void togglePortrait()
    {
        // Forwards to the tower entry so that a UI event bound to this object can toggle the
        // portrait.
        towerEntry.clickPortrait();
    }



    IEnumerator blueprintBlink()
    {
        // All four buttons are tweened together. The two rounds follow the same 1.2 s on, 2 s
        // start-to-start timing as orangeButtonBlink.
        blueprint01Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        blueprint02Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        blueprint03Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        blueprint04Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        yield return new WaitForSeconds(2f);
        blueprint01Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        blueprint02Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        blueprint03Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
        blueprint04Button.transform.DOScale(1.15f, 0.3f).SetLoops(4, LoopType.Yoyo);
    }

}
