/*
 * Runs the main UI canvas. It shows the start menu and header counters, starts a round in the
 * chosen game mode, and then shows results, a camera zoom-out and a screenshot prompt when the
 * round ends. It also keeps an energy stock in the PlayerPrefs key "buildings_left" that refills
 * one unit for every 900-second countdown. The countdown runs live in a coroutine and is caught up
 * after an absence by calculateOfflineBuildingTime. Pausing or quitting stamps the time and asks
 * the managers reached through helper to save. On launch or resume, checkOfflineTime turns that
 * stamp into Helper2.timeDiff and replays the offline catch-up. OnStart hides the menu and starts
 * the mode, OnGameOver shows results, and DoRestart restores the menu and books statistics, all
 * sharing PlayerPrefs keys with other managers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using TalroDor.SharingSystem;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Derives from TalroDorHelper and uses StartCoroutine, Invoke and the Unity message methods, so it
/// runs as a scene component.
/// </summary>
public class CanvasManager : TalroDorHelper
{
    /// <summary>
    /// Hub for the other managers and for shared flags such as ingame, startUpDone, gotAllHints and
    /// checkOfflineTimeDone, which this class both reads and writes.
    /// </summary>
    public Helper2 helper;
    public GDEManager gdeManager;
    public Birds birds;

    public Image imageTransition;

    public CanvasGroup uiMenu;
    public CanvasGroup menuButtons;
    public CanvasGroup menuTexts;
    public GameObject scoreContainer;
    public GameObject header;
    public GameObject footer;

    public Text STACK;
    public Text scoreText;
    public Text bestText;
    public GameObject bestText_leaderboard;

    public Text header_buildings;
    public Text header_citizens;

    public Text header_income;
    public Text header_balance;
    public Text header_balance_suffix;
    public Text header_balance_per_second;

    public Text header_gold;
    public Text header_heart;

    public Text header_build_time;
    public Text header_build_left;

    public Text header_expansion;
    public Text header_expansion_suffix;
    public Text header_expansion_per_second;

    public Text result_newCitizens;
    public GameObject result_newCitizens_container;
    public GameObject details_container;
    public GameObject result_allBricks_container;
    public GameObject result_newBricks_container;

    public GameObject menu_pod01;
    public GameObject menu_pod02;
    public GameObject menu_pod03;
    public GameObject menu_pod04;
    public GameObject menu_pod05;

    public GameObject menu_button01;
    public GameObject menu_button02;
    public GameObject menu_button03;
    public GameObject menu_button04;
    public GameObject menu_button05;

    public Text menu_district_name;
    public Text menu_buildings_left;

    public GameObject tapToContinue;
    public GameObject buttonStart;

    /// <summary>
    /// The new modifier hides same-named inherited members. deactivateCanvases and activateCanvases
    /// toggle only the last three canvases.
    /// </summary>
    public new Canvas Canvas;
    public new Canvas CanvasForUnits;
    public new Canvas CanvasForDistrictTemplate;
    public new Canvas CanvasForLevels;

    /// <summary>
    /// Vertical stretch applied to the camera container after a round; 1 means none. It is set from
    /// index 2 of getZoom.
    /// </summary>
    float camScaleLevel = 1f;

    private float balanceTimer;
    private Tweener tween;
    /// <summary>
    /// Holds the most recent warning flash, so a new flash starts only when none is playing. Both
    /// warning methods share it.
    /// </summary>
    private Tweener buildingsTween;

    private float startTime;
    /// <summary>
    /// While true, Update calls zoomOut every frame. OnGameOver sets it, and zoomOut clears it once
    /// the screenshot button has opened.
    /// </summary>
    private bool camZoomOut;
    private bool camZoomIn;
    /// <summary>
    /// Target orthographic size for the post-round zoom, from getZoom index 0.
    /// </summary>
    private float camZoomLevel;
    /// <summary>
    /// Distance the camera container is moved down after a round, from getZoom index 1.
    /// </summary>
    private float camDownLevel;

    /// <summary>
    /// Ensures one screenshot per zoom-out, even though zoomOut keeps running on later frames until
    /// the share button opens.
    /// </summary>
    private bool screenshotTaken;

    //Rotating Icon for Income
    public GameObject header_build_icon;
    private int incomeRotationIcon = 0;
    private float rotationTimer = 0f;
    public int rotationTimerBoost;
    public int rotationTimerBoostTime;
    public float rotationTimerBase = 0.0833333333f;
    public float rotationTimerCurrent = 0.0833f;
    private float rotationTimer2 = 0f;

    //Booster
    public GameObject header_speed_boost;
    public float clockTime = 15f;
    public float clockSpeedBoost = 1f;
    private float clockSpeed;
    private bool clockRunning = false;

    //Cube Podium
    public GameObject cubePodium;
    /// <summary>
    /// Guards GDEDataManager.Init so that repeated Awake calls from DoRestart initialise the data
    /// only once per instance.
    /// </summary>
    private bool gdeActive = false;

    //Image
    public Texture2D capturedImage;
    public GameObject lastCube;
    public Vector3 biggestSize;

    /// <summary>
    /// Seconds for one unit of energy to refill; 900 seconds is 15 minutes.
    /// </summary>
    private int build_time_max = 900;
    /// <summary>
    /// Seconds left on the running refill countdown, persisted as "buildings_time" so it survives
    /// quits and absences.
    /// </summary>
    private int build_time_value = 900;
    /// <summary>
    /// Set while startBuildingsTime runs, so SetHeaderValue does not start a second countdown next
    /// to it.
    /// </summary>
    public bool build_time_coroutine_active = false;
    public Coroutine cr_build_time;

    public GameObject playButton;
    public GameObject cameraContainer;

    public GameObject knowHow_container;
    public Text knowHow_text;
    public Text knowHow_title;

    public GameObject knowHow_container2;
    public Text knowHow_text2;
    public Text knowHow_title2;

    /// <summary>
    /// Lets only the first Awake show the transition image, not the re-runs triggered by DoRestart.
    /// </summary>
    private bool firstAwake = true;
    private bool warningEnergyActive = false;
    public GameObject warningEnergyObject;

    private bool warningNotReadyActive = false;
    public GameObject warningNotReadyObject;

    private System.Random rnd = new System.Random();

    /// <summary>
    /// Written by OnGameOver and read by DoRestart for statistics, tokens and task checks, so
    /// DoRestart relies on OnGameOver having run first.
    /// </summary>
    int lastScore;

    /// <summary>
    /// SetScore compares against the stored best only while this is true.
    /// </summary>
    public bool isGameOver = false;
    public float result_floors;
    public int result_knowHow;
    public int result_citizens;
    public int result_luxuryCitizens;
    public List<int[]> result_floorDetails;
    public int result_parts_total;
    public int result_parts_perfect;

    /// <summary>
    /// Bonus read from "mode_&lt;mode&gt;_bonus" when a round starts. The stored key is zeroed at
    /// that moment, so each bonus is used by one round only.
    /// </summary>
    public int gameModeBonus;
    /// <summary>
    /// Expected to be regular, hold, time, tactics or lucky. Any other value makes every mode
    /// switch in this class do nothing.
    /// </summary>
    public string gameMode = string.Empty;

    public GameObject quit_dialog;

    public GameObject move01;
    public GameObject move02;

    private float currentLerpTime;
    private float lerpTime = 1f;

    void FixedUpdate()
    {
    }

    /// <summary>
    /// Spawn point for the flyers from setMovingObject; refreshed on every press in Update.
    /// </summary>
    public Vector3 lastMousePosition = new Vector3(0f, 0f, 0f);

    public GameObject touchObject;
    public GameObject moveObject;
    public GameObject numberObject;
    public GameObject friendshipObject;

    /// <summary>
    /// Each frame: tracks presses, advances the zoom-out, and opens the quit dialog.
    /// </summary>
    void Update()
    {
        // Fires on a mouse press or while the first touch is held still. Both cases place the
        // marker at Input.mousePosition.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary))
        {
            touchObject.SetActive(true);
            touchObject.transform.position = Input.mousePosition;
            lastMousePosition = Input.mousePosition;
        }
        
        if (camZoomOut){
            zoomOut();
        }

        // Escape is also what Unity reports for the Android back button. The key only opens the
        // dialog, and quitGame does the actual exit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quit_dialog.SetActive(true);
        }
    }

    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    public void quitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Runs the offline check once at launch. OnApplicationPause(false) repeats it on each resume.
    /// </summary>
    void Start()
    {
        helper.addDebugPrint("============== CanvasManager START =============");

        StartCoroutine(checkOfflineTime());
    }

    /// <summary>
    /// Saving on pause and checking on resume means time spent in the background is paid out when
    /// the app returns.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        helper.addDebugPrint("============== CanvasManager PAUSE ============= " + pauseStatus);

        if (pauseStatus)
        {
            saveBeforeQuit();
        }
        if (!pauseStatus)
        {
            StartCoroutine(checkOfflineTime());
        }
    }

    void OnApplicationQuit()
    {
        helper.addDebugPrint("============== CanvasManager QUIT =============");
        saveBeforeQuit();
    }

    /// <summary>
    /// Called from both pause and quit, so it can run twice in a row and has to cope with repeats.
    /// </summary>
    public void saveBeforeQuit()
    {
        // Stores the live countdown so startBuildingsTime and calculateOfflineBuildingTime can
        // continue from it.
        PlayerPrefs.SetInt("buildings_time", build_time_value);

        // setOfflineTime writes the time stamp only once checkOfflineTimeDone is set.
        setOfflineTime();
        helper.researchRevamp.saveResearchesBeforeQuit();
        helper.blueprintManager.saveBlueprintsBeforeQuit();
        helper.taskManager.saveTaskDataBeforeQuit();
        helper.taskManagerReal.saveTaskDataBeforeQuit();
        helper.charger.saveChargerBeforeQuit();
        helper.prestige.savePromoBeforeQuit();
        helper.cityMap.saveBeforeQuit();
        helper.eventData.savebeforeQuit();
        helper.notifyManager.setNotification_comeBack();

        // The Easter order is saved only while that event is on.
        if (helper.easterTime)
        {
            helper.dialogEastEggRewards.saveOrder();
        }
    }

    /// <summary>
    /// Also called directly from DoRestart to rebuild the menu, so everything outside the gdeActive
    /// and firstAwake guards runs again on every restart.
    /// </summary>
    void Awake()
    {
        print("============== CanvasManager AWAKE =============");
        GoogleMobileAds.Api.Mediation.AppLovin.AppLovin.Initialize();

        helper.setGameValues();

        // Read fresh on each call, so a mode chosen in the menu applies to the next round.
        gameMode = PlayerPrefs.GetString("mode_currentGamemode", "regular");

        string idString = "272A";
        int tmp01 = int.Parse(idString, System.Globalization.NumberStyles.HexNumber);
        string tmp02 = char.ConvertFromUtf32(tmp01).ToString();

        try
        {
            
            // With vSync off, targetFrameRate takes effect. The menu runs at 30 fps; OnStart
            // raises it to 60 and OnGameOver lowers it back.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 30;
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
            // Keeps the screen from dimming while the game is open.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            if (!gdeActive)
            {
                GameDataEditor.GDEDataManager.Init("gde_data", false);
                gdeActive = true;
            }

            if (firstAwake)
            {
                firstAwake = false;
                imageTransition.gameObject.SetActive(true);
            }

            // Fills the header from stored values. The "buildings_left" case may also start the
            // refill countdown.
            SetHeaderValue("gold");
            SetHeaderValue("heart");
            SetHeaderValue("buildings_left");

            uiMenu.alpha = 1;
            uiMenu.gameObject.SetActive(true);

            menuTexts.alpha = 1;
            menuTexts.gameObject.SetActive(true);

            scoreContainer.SetActive(true);
            scoreText.gameObject.SetActive(false);
            bestText.gameObject.SetActive(false);
            bestText_leaderboard.SetActive(false);
            knowHow_container.gameObject.SetActive(false);
            knowHow_container2.gameObject.SetActive(false);

            result_newCitizens_container.gameObject.SetActive(false);
            details_container.gameObject.SetActive(false);

            result_allBricks_container.gameObject.SetActive(false);
            result_newBricks_container.gameObject.SetActive(false);



            balanceTimer = 10f;

            // Each pod is pushed 3 units down and then tweened back up, so it rises into place.
            // OnStart sinks them by 3 and DoRestart lifts them by 3 before calling Awake, so the
            // resting height stays the same every round.
            menu_pod01.transform.position = menu_pod01.transform.position + new Vector3(0f, -3f, 0);
            menu_pod02.transform.position = menu_pod02.transform.position + new Vector3(0f, -3f, 0);
            menu_pod03.transform.position = menu_pod03.transform.position + new Vector3(0f, -3f, 0);
            menu_pod04.transform.position = menu_pod04.transform.position + new Vector3(0f, -3f, 0);
            menu_pod05.transform.position = menu_pod05.transform.position + new Vector3(0f, -3f, 0);

            menu_pod01.transform.DOMoveY(menu_pod01.transform.position.y + 3, 1.5f).SetEase(Ease.OutQuint);
            menu_pod02.transform.DOMoveY(menu_pod02.transform.position.y + 3, 1.75f).SetEase(Ease.OutQuint);
            // Pod three has the longest tween (2 s), so its completion marks start-up as done.
            // OnStart returns early until then.
            menu_pod03.transform.DOMoveY(menu_pod03.transform.position.y + 3, 2f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                helper.startUpDone = true;
            });
            menu_pod04.transform.DOMoveY(menu_pod04.transform.position.y + 3, 1.75f).SetEase(Ease.OutQuint);
            menu_pod05.transform.DOMoveY(menu_pod05.transform.position.y + 3, 1.5f).SetEase(Ease.OutQuint);
        }
        catch (Exception e)
        {
            print("exception: " + e);
        }
    }

    /// <summary>
    /// Stamps the current time as whole seconds since 1970-01-01 local time under "lastTimeSaved".
    /// </summary>
    public void setOfflineTime()
    {
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Local);
        int cur_time = (int)(System.DateTime.Now - epochStart).TotalSeconds;

        // The write is skipped while checkOfflineTimeDone is false, so a save made before
        // checkOfflineTime has read and cleared the old stamp cannot replace it.
        if (cur_time != UnityEngine.PlayerPrefs.GetInt("lastTimeSaved", 999))
        {
            if (helper.checkOfflineTimeDone)
            {
                UnityEngine.PlayerPrefs.SetInt("lastTimeSaved", cur_time);
                MonoBehaviour.print("set lastTimeSaved for timeDiff");
            }
        }

        // Flushes every pending PlayerPrefs change to disk, including those made by the other save
        // steps.
        UnityEngine.PlayerPrefs.Save();

        helper.addDebugPrint("setOfflineTime timestamp = " + cur_time);
    }

    /// <summary>
    /// Clears checkOfflineTimeDone, waits for helper.opt_delay_1, then sets the flag and reads the
    /// stamp. Example: stamp 1,700,000,000 and now 1,700,003,600 give a time_diff of 3600 seconds.
    /// </summary>
    IEnumerator checkOfflineTime()
    {
        float timeStart = Time.realtimeSinceStartup;
        helper.checkOfflineTimeDone = false;

        yield return helper.opt_delay_1;

        helper.checkOfflineTimeDone = true;

        int lastTimeSaved = UnityEngine.PlayerPrefs.GetInt("lastTimeSaved", 0);

        // A stamp of 0 means no absence is pending: it was cleared by an earlier check or never
        // written.
        if (lastTimeSaved > 0)
        {
            System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Local);
            int cur_time = (int)(System.DateTime.Now - epochStart).TotalSeconds;
            int time_diff = cur_time - lastTimeSaved;
            helper.addDebugPrint("Time since last visit = " + time_diff);

            // Shared gap that calculateOfflineBuildingTime and the other offline steps read.
            Helper2.timeDiff = time_diff;

            // realtimeSinceStartup is above 20 s only when the check starts from a resume later in
            // the session. In that case the stored play-time start moves forward by the gap, never
            // below 0. Example: 1000 + 3600 gives 4600.
            if (timeStart > 20f)
            {
                int playtime_startTime = PlayerPrefs.GetInt("playtime_startTime", 0);
                playtime_startTime = System.Math.Max(playtime_startTime + time_diff, 0);
                PlayerPrefs.SetInt("playtime_startTime", playtime_startTime);
            }

            // Idle time is stored as a string holding a double; it grows by the gap on each check.
            double statistics_idleTime = System.Convert.ToDouble(PlayerPrefs.GetString("statistics_idleTime", "0")) + time_diff;
            UnityEngine.PlayerPrefs.SetString("statistics_idleTime", statistics_idleTime.ToString());

            // A zero or negative gap skips the catch-up; only the statistics above are updated.
            if (time_diff > 0)
            {
                StartCoroutine(cr_recalculateAfterOffline());
            }

            // Clearing the stamp keeps the same absence from being paid twice. The next save
            // writes a fresh stamp.
            UnityEngine.PlayerPrefs.SetInt("lastTimeSaved", 0);
            UnityEngine.PlayerPrefs.Save();
        }
        else
        {
            // No absence to pay, so no welcome-back reward waits to be claimed.
            helper.claimedWelcomeReward = true;
        }

        float timeEnd = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Runs the same catch-up steps as cr_recalculateAfterOffline, but all in one frame and without
    /// the Christmas and love-letter steps.
    /// </summary>
    public void recalculateAfterOffline()
    {
        helper.revamp_calculateOfflineIncome();

        helper.shop.checkDailyReward2();

        helper.shop.release_checkReleaseReward();
        // Uses Helper2.timeDiff, so it must run before resetTimeDiff clears it.
        calculateOfflineBuildingTime();
        helper.researchRevamp.calculateOfflineResearches();
        helper.speedUpManager.calculateOfflineSpeedRegeneration();
        helper.blueprintManager.calculateOfflineBlueprints();
        helper.tower.setFloorTimeAfterOffline();
        helper.tower.setBasementTimeAfterOffline();
        helper.charger.setChargerAfterOffline();
        helper.cityMap.setSitesAfterOffline();
        helper.prestige.setPromoAfterOffline();

        string task_status = PlayerPrefs.GetString("task_status", "ready");
        MonoBehaviour.print("#task# task_status1 = " + task_status);

        if (!helper.timeSaverActive || task_status == "waiting")
        {
            helper.taskManagerReal.setTimerAfterOffline(); // not only if task_status == waiting, because task_status may be not up to date
        }

        if (helper.easterTime)
        {
            helper.dialogEastEggRewards.setPresentsAfterOffline();
        }

        if (helper.beeTime)
        {
            helper.dialogBeeHoneyRewards.setPresentsAfterOffline();
        }

        if (helper.icecreamTime)
        {
            helper.dialogIceScoopRewards.setPresentsAfterOffline();
        }

        if (helper.halloweenActive)
        {
            helper.dialogHalloweenRewards2.setPresentsAfterOffline();
        }

        helper.dialogJanine.setPresentsAfterOffline();
    }

    /// <summary>
    /// Same catch-up as recalculateAfterOffline, with a helper.opt_delay_005 wait after most steps,
    /// so the work spreads over several frames. The order matters: offline income comes first, and
    /// the task timer and event presents come after the manager timers.
    /// </summary>
    public IEnumerator cr_recalculateAfterOffline()
    {
        helper.revamp_calculateOfflineIncome();

        yield return helper.opt_delay_005;

        helper.shop.checkDailyReward2();

        helper.shop.release_checkReleaseReward();
        yield return helper.opt_delay_005;
        calculateOfflineBuildingTime();
        yield return helper.opt_delay_005;
        helper.researchRevamp.calculateOfflineResearches();
        yield return helper.opt_delay_005;
        helper.speedUpManager.calculateOfflineSpeedRegeneration();
        yield return helper.opt_delay_005;
        helper.blueprintManager.calculateOfflineBlueprints();
        yield return helper.opt_delay_005;
        helper.tower.setFloorTimeAfterOffline();
        yield return helper.opt_delay_005;
        helper.tower.setBasementTimeAfterOffline();
        yield return helper.opt_delay_005;
        helper.charger.setChargerAfterOffline();
        yield return helper.opt_delay_005;
        helper.cityMap.setSitesAfterOffline();
        yield return helper.opt_delay_005;
        helper.prestige.setPromoAfterOffline();
        yield return helper.opt_delay_005;

        string task_status = PlayerPrefs.GetString("task_status", "ready");
        if (!helper.timeSaverActive || task_status == "waiting")
        {
            helper.taskManagerReal.setTimerAfterOffline(); // not only if task_status == waiting, because task_status may be not up to date
        }

        if (helper.easterTime)
        {
            helper.dialogEastEggRewards.setPresentsAfterOffline();
        }

        if (helper.beeTime)
        {
            helper.dialogBeeHoneyRewards.setPresentsAfterOffline();
        }

        if (helper.icecreamTime)
        {
            helper.dialogIceScoopRewards.setPresentsAfterOffline();
        }

        if (helper.halloweenActive)
        {
            helper.dialogHalloweenRewards2.setPresentsAfterOffline();
        }

        if (helper.christmasActive)
        {
            helper.dialogChristmasCookieRewards.setPresentsAfterOffline();
        }

        if (helper.loveActive)
        {
            helper.dialogLoveLetterRewards.setPresentsAfterOffline();
        }

        helper.dialogJanine.setPresentsAfterOffline();
    }

    /// <summary>
    /// Zeroes the shared gap so later readers see no pending absence.
    /// </summary>
    public void resetTimeDiff()
    {
        MonoBehaviour.print("Reset Helper2.timeDiff");
        Helper2.timeDiff = 0;
    }

    /// <summary>
    /// Always shows the score. After a game over, it also compares the score with a best stored per
    /// mode: "BEST_SCORE" plus a suffix, with no suffix for regular. Example: 42 in hold against a
    /// stored 30 saves 42 and shows "New Record!". An equal score only shows the record. An unknown
    /// mode gets an empty suffix and so shares the regular key.
    /// </summary>
    public void SetScore(int score)
    {
        scoreText.text = score.ToString();
        if (isGameOver)
        {
            string addString = string.Empty;
            if (gameMode == "regular")
            {
                addString = string.Empty;
            }
            if (gameMode == "hold")
            {
                addString = "_hold";
            }
            if (gameMode == "time")
            {
                addString = "_time";
            }
            if (gameMode == "tactics")
            {
                addString = "_tactics";
            }
            if (gameMode == "lucky")
            {
                addString = "_lucky";
            }
            int best = PlayerPrefs.GetInt("BEST_SCORE" + addString, 0);
            if (best < score)
            {
                best = score;
                PlayerPrefs.SetInt("BEST_SCORE" + addString, best);
                bestText.text = "New Record!";
                bestText_leaderboard.SetActive(true);
            }
            else
            {
                bestText.text = "Record: " + best.ToString();
                bestText_leaderboard.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts a round. It returns early until start-up is done, and also while the tutorial is
    /// unfinished and the "hint_gotHome01" hint has not been received.
    /// </summary>
    public void OnStart()
    {
        print("CanvasManager OnStart");
        MonoBehaviour.print(helper.startUpDone + " / " + helper.gotAllHints + " / " + PlayerPrefs.GetInt("hint_gotHome01", 0));

        if (!helper.startUpDone)
        {
            return;
        }

        if (!helper.gotAllHints && PlayerPrefs.GetInt("hint_gotHome01", 0) == 0)
        {
            showNotReadyWarning();
            return;
        }

        helper.uiMenuManager.menu_play.SetActive(false);

        helper.flagManager.removeFlag("playManually");
        Application.targetFrameRate = 60;
        
        // Energy is only charged when energyStatus is 1 and the stock is above 0. The default
        // stock is full capacity, helper.gEnergy plus "knowhow_energy". The round starts either
        // way, but energyUsed stays false when nothing was charged, and calculateBricks then gives
        // no bricks.
        if (helper.blueprintManager.energyStatus == 1 && PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) > 0)
        {
            PlayerPrefs.SetInt("buildings_left", PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) - 1);
            helper.canvasManager.SetHeaderValue("buildings_left");
            helper.blueprintManager.energyUsed = true;
        }

        // Reads the mode bonus, then clears the stored value.
        gameModeBonus = PlayerPrefs.GetInt("mode_" + gameMode + "_bonus", 0);
        PlayerPrefs.SetInt("mode_" + gameMode + "_bonus", 0);

        if (helper.gotAllHints)
        {
            if (helper.halloweenActive)
            {
                helper.eventData.destroyAll_hw();
            }
            else
            {
                helper.eventData.destroyAll();
            }
        }

        // While ingame is true, SetHeaderValue ignores all updates.
        helper.ingame = true;
        result_knowHow = 0;
        result_parts_total = 0;
        result_parts_perfect = 0;

        imageTransition.gameObject.SetActive(false);
        // Menu buttons stay disabled during and after the fade; DoRestart re-enables them.
        Button[] buttons = uiMenu.GetComponentsInChildren<Button>();
        foreach (var button in buttons)
        {
            button.interactable = false;
        }

        // The round begins only after the 0.5 s fade completes, when the mode's DoStart is called.
        uiMenu.DOFade(0f, 0.5f).OnComplete(() =>
        {
            imageTransition.gameObject.SetActive(false);
            menuTexts.gameObject.SetActive(false);

            scoreText.gameObject.SetActive(true);
            scoreText.color = new Color(1, 1, 1, 0);
            scoreText.DOFade(1f, 0.5f);

            int tBricks = PlayerPrefs.GetInt("curBricks", 0);
            int unlockedBricks = PlayerPrefs.GetInt("unlockedBricks", 1);
            int currentZone = (unlockedBricks - 1) / 10;
            int allBricks = 100 + 50 * currentZone + 10 * ((currentZone - 1) * currentZone) / 2;
            allBricks = 100;
            // Shows brick progress out of 100, the same cap calculateBricks uses.
            result_allBricks_container.GetComponentInChildren<Text>().text = tBricks + "/" + allBricks;
            result_allBricks_container.gameObject.SetActive(true);

            header.SetActive(false);
            footer.SetActive(false);

            print("gameMode = " + gameMode);
            if (gameMode == "regular")
            {
                gameManager.DoStart();
            }
            if (gameMode == "hold")
            {
                gameManager_Hold.DoStart();
            }
            if (gameMode == "time")
            {
                gameManager_Time.DoStart();
            }
            if (gameMode == "tactics")
            {
                gameManager_Tactics.DoStart();
            }
            if (gameMode == "lucky")
            {
                gameManager_Lucky.DoStart();
            }
        });
        
        tapToContinue.SetActive(false);

        // Sinks the pods 3 units; DoRestart moves them back up before the next rise.
        menu_pod01.transform.DOMoveY(menu_pod01.transform.position.y - 3, 2.25f).SetEase(Ease.OutQuint);
        menu_pod02.transform.DOMoveY(menu_pod02.transform.position.y - 3, 2f).SetEase(Ease.OutQuint);
        menu_pod03.transform.DOMoveY(menu_pod03.transform.position.y - 3, 1.75f).SetEase(Ease.OutQuint);
        menu_pod04.transform.DOMoveY(menu_pod04.transform.position.y - 3, 2f).SetEase(Ease.OutQuint);
        menu_pod05.transform.DOMoveY(menu_pod05.transform.position.y - 3, 2.25f).SetEase(Ease.OutQuint);

        birds.spotsCubeStart.ScareAllAndHide("hide");
        birds.birdsBackground.gameObject.SetActive(false);

        if (!helper.gotAllHints)
        {
            helper.tutorialManager.hintReminder.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gives one brick for every full 10 levels beyond the first. Examples: value 1 gives 0, value
    /// 11 gives 1, value 25 gives 2. Value 0 also gives 0, because C# integer division truncates
    /// toward zero.
    /// </summary>
    public void calculateBricks(int value)
    {
        int extraBricks = (value - 1) / 10;

        // No bricks are given unless OnStart charged energy for this round.
        if (!helper.blueprintManager.energyUsed)
        {
            extraBricks = 0;
        }

        int curBricks = PlayerPrefs.GetInt("curBricks", 0);
        int newBricks = curBricks + extraBricks;
        int maxBricks = 100;


        // Reaching 100 wraps the counter and awards 10 Gold. Example: 95 + 7 = 102 becomes 2. Only
        // one wrap happens per call.
        if (newBricks >= maxBricks)
        {
            MonoBehaviour.print("reached brick maximum");
            newBricks -= maxBricks;
            maxBricks = 100;
            helper.setBalance("ingame", 10, "Gold");

            helper.triggerAchievement("Brick Bonus", "Reached 100 Bricks", "+10 Golden Bricks");
        }

        // OnGameOver calls this before clearing ingame, so the result labels are updated.
        if (helper.ingame)
        {
            result_allBricks_container.GetComponentInChildren<Text>().text = newBricks + "/" + maxBricks;
            result_newBricks_container.GetComponentInChildren<Text>().text = "+" + extraBricks;
        }
        
        MonoBehaviour.print("Gave " + extraBricks + " bricks for level " + value);

        PlayerPrefs.SetInt("curBricks", newBricks);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Ends a round. The bricks are counted while ingame is still true. Clearing startUpDone blocks
    /// OnStart until Awake's pod tween, run from DoRestart, sets it again.
    /// </summary>
    public void OnGameOver(int value)
    {
        Application.targetFrameRate = 30;

        lastScore = value;

        calculateBricks(value);

        helper.ingame = false;
        helper.startUpDone = false;

        // Adds the know-how gathered during the round to the balance.
        helper.setBalance(result_knowHow, "Knowhow");

        imageTransition.gameObject.SetActive(false);
        scoreText.gameObject.SetActive(true);
        bestText.gameObject.SetActive(true);

        result_newCitizens_container.gameObject.SetActive(true);
        details_container.gameObject.SetActive(true);

        result_allBricks_container.gameObject.SetActive(true);
        result_newBricks_container.gameObject.SetActive(true);

        

        result_newCitizens.text = "+" + helper.formMoney(helper.buildResultMenu.result_citizens) + " Citizens";

        canvasManager.GetComponent<AudioSource>().pitch = 1f;

        buttonStart.SetActive(false);

        startTime = Time.time;
        // Zoom values depend on the stored "thisLevels" count; see getZoom.
        float[] zoomArray = getZoom();
        camZoomLevel = zoomArray[0];
        camDownLevel = zoomArray[1];
        camScaleLevel = zoomArray[2];

        // Hands the zoom animation over to Update and zoomOut.
        camZoomOut = true;

        MonoBehaviour.print("zoom = (" + camZoomLevel + ", " + camDownLevel + ", " + camScaleLevel + ")\n");

        // The camera container moves down only beyond 20 levels and stretches only beyond 50.
        // Example: at 60 levels it moves 2.5 down and its y scale grows by 1.0 over 0.3 s.
        if (camDownLevel > 0f) {
            cameraContainer.transform.DOMoveY(cameraContainer.transform.position.y - camDownLevel, 0.3f);
        }

        if (camScaleLevel > 1f) {
            cameraContainer.transform.DOScaleY(cameraContainer.transform.localScale.y + (camScaleLevel - 1f), 0.3f);
        }

        birds.birdsBackground.gameObject.SetActive(true);

        Debug.Log("ENDE---------------------");
    }

    /// <summary>
    /// Returns to the menu after a game over and books the round. The pods are lifted 3 units first
    /// because Awake moves them down 3 and tweens them back up.
    /// </summary>
    public void DoRestart()
    {
        helper.ingame = false;
        helper.blueprintManager.energyUsed = false;

        uiMenu.alpha = 1;
        menuTexts.gameObject.SetActive(true);
        buttonStart.SetActive(true);
        Button[] buttons = uiMenu.GetComponentsInChildren<Button>();
        foreach (var button in buttons)
        {
            button.interactable = true;
        }

        tapToContinue.SetActive(false);

        menu_pod01.transform.position = menu_pod01.transform.position + new Vector3(0f, 3f, 0);
        menu_pod02.transform.position = menu_pod02.transform.position + new Vector3(0f, 3f, 0);
        menu_pod03.transform.position = menu_pod03.transform.position + new Vector3(0f, 3f, 0);
        menu_pod04.transform.position = menu_pod04.transform.position + new Vector3(0f, 3f, 0);
        menu_pod05.transform.position = menu_pod05.transform.position + new Vector3(0f, 3f, 0);

        // Re-runs this class's Awake and the current mode manager's Awake, resetting the menu and
        // the game state for the next round.
        Awake();
        if (gameMode == "regular")
        {
            gameManager.Awake();
        }
        if (gameMode == "hold")
        {
            gameManager_Hold.Awake();
        }
        if (gameMode == "time")
        {
            gameManager_Time.Awake();
        }
        if (gameMode == "tactics")
        {
            gameManager_Tactics.Awake();
        }
        if (gameMode == "lucky")
        {
            gameManager_Lucky.Awake();
        }

        cubePodium.GetComponent<SetColorPodium>().Start();

        birds.cleanUp();

        header.SetActive(true);
        footer.SetActive(true);

        if (VSSHARE.haveScreenshotAvailable)
        {
            VSSHARE.DOHideScreenshotIcon();
            Destroy(GameObject.Find("__screenshot__"));
        }

        helper.updateTowerEntries = true;

        helper.quoteManager.showRandomQuote();

        int acTimes = 0;
        // Adds lastScore - 1 levels, so the first level is not counted.
        PlayerPrefs.SetInt("statistics_buildingLevels", PlayerPrefs.GetInt("statistics_buildingLevels", 0) + (lastScore - 1));

        // Each mode counts its own rounds and earns one token per full 10 levels beyond the first.
        // Example: lastScore 35 gives 3 tokens. The hold and time unlocks use only the regular
        // count. Tactics uses regular + hold + time, and lucky also adds tactics. A lucky round
        // checks no unlocks.
        if (gameMode == "regular")
        {
            acTimes = PlayerPrefs.GetInt("statistics_buildingManually", 0) + 1;
            PlayerPrefs.SetInt("statistics_buildingManually", acTimes);
            PlayerPrefs.SetInt("mode_regular_tokens", PlayerPrefs.GetInt("mode_regular_tokens", 0) + (lastScore - 1) / 10);
            helper.dialogGamemode.checkForReward("hold", acTimes);
            helper.dialogGamemode.checkForReward("time", acTimes);
            helper.dialogGamemode.checkForReward("tactics", PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0));
            helper.dialogGamemode.checkForReward("lucky", PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0) + PlayerPrefs.GetInt("statistics_buildingManually_tactics", 0));
        }
        else if (gameMode == "hold")
        {
            acTimes = PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + 1;
            PlayerPrefs.SetInt("statistics_buildingManually_hold", acTimes);
            PlayerPrefs.SetInt("mode_hold_tokens", PlayerPrefs.GetInt("mode_hold_tokens", 0) + (lastScore - 1) / 10);
            helper.dialogGamemode.checkForReward("tactics", PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0));
            helper.dialogGamemode.checkForReward("lucky", PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0) + PlayerPrefs.GetInt("statistics_buildingManually_tactics", 0));
        }
        else if (gameMode == "time")
        {
            acTimes = PlayerPrefs.GetInt("statistics_buildingManually_time", 0) + 1;
            PlayerPrefs.SetInt("statistics_buildingManually_time", acTimes);
            PlayerPrefs.SetInt("mode_time_tokens", PlayerPrefs.GetInt("mode_time_tokens", 0) + (lastScore - 1) / 10);
            helper.dialogGamemode.checkForReward("tactics", PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0));
            helper.dialogGamemode.checkForReward("lucky", PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0) + PlayerPrefs.GetInt("statistics_buildingManually_tactics", 0));
        }
        else if (gameMode == "tactics")
        {
            acTimes = PlayerPrefs.GetInt("statistics_buildingManually_tactics", 0) + 1;
            PlayerPrefs.SetInt("statistics_buildingManually_tactics", acTimes);
            PlayerPrefs.SetInt("mode_tactics_tokens", PlayerPrefs.GetInt("mode_tactics_tokens", 0) + (lastScore - 1) / 10);
            helper.dialogGamemode.checkForReward("lucky", PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0) + PlayerPrefs.GetInt("statistics_buildingManually_tactics", 0));
        }
        else if (gameMode == "lucky")
        {
            acTimes = PlayerPrefs.GetInt("statistics_buildingManually_lucky", 0) + 1;
            PlayerPrefs.SetInt("statistics_buildingManually_lucky", acTimes);
            PlayerPrefs.SetInt("mode_lucky_tokens", PlayerPrefs.GetInt("mode_lucky_tokens", 0) + (lastScore - 1) / 10);
        }
        
        MonoBehaviour.print("#g# DoRestart with " + result_parts_perfect + " / " + result_parts_total);

        // Reward checks use the perfect-part and total-part counts gathered during the round,
        // which OnStart resets to 0.
        helper.dialogGamemode.checkForPerfectReward(gameMode, result_parts_perfect);
        helper.dialogGamemode.addBonus(gameMode, result_parts_total);

        PlayerPrefs.SetInt("statistics_buildingPerfect", PlayerPrefs.GetInt("statistics_buildingPerfect", 0) + result_parts_perfect);
        helper.dialogOutfit.checkForReward("skilled", PlayerPrefs.GetInt("statistics_buildingPerfect", 0));

        // acTimes is 1 only on the first round ever played in the current mode. An unmatched mode
        // leaves it 0.
        if (!helper.gotAllHints && acTimes == 1)
        {
            helper.taskManager.progressTask(1);
        }

        helper.flagManager.removeFlag("playButton");

        // At most one branch runs, chosen by the current task kind. The task only advances if
        // lastScore reaches that kind's threshold. Example: 85 advances build_man02 but not
        // build_man03.
        if (helper.taskManagerReal.currentTask.kind == "build_man01" && lastScore >= 50)
        {
            helper.taskManagerReal.progressTask(1);
        }
        else if (helper.taskManagerReal.currentTask.kind == "build_man02" && lastScore >= 80)
        {
            helper.taskManagerReal.progressTask(1);
        }
        else if (helper.taskManagerReal.currentTask.kind == "build_man03" && lastScore >= 120)
        {
            helper.taskManagerReal.progressTask(1);
        }
        else if (helper.taskManagerReal.currentTask.kind == "build_man04" && lastScore >= 150)
        {
            helper.taskManagerReal.progressTask(1);
        }
        else if (helper.taskManagerReal.currentTask.kind == "build_man05" && lastScore >= 200)
        {
            helper.taskManagerReal.progressTask(1);
        }

        helper.openAchievement();
        helper.setBalanceFlow(result_citizens, "Citizen");
    }


    /// <summary>
    /// Reloads scene 0 after a 0.1 s delay instead of resetting state in place.
    /// </summary>
    public void DoRestartOld()
    {
        DOVirtual.DelayedCall(0.1f, () =>
        {
            SceneManager.LoadScene(0);
        });
    }



    /// <summary>
    /// Returns orthographic size, downward shift and vertical scale. Up to 20 levels the result is
    /// [2, 0, 1]. At 30 it is [3.0, 1.0, 1]. At 60 it is [4.5, 2.5, 2.0].
    /// </summary>
    private float[] getZoom()
    {
        int lvl = UnityEngine.PlayerPrefs.GetInt("thisLevels", 0);

        float[] zoomArray = new float []{2f, 0f, 1f};

        if (lvl > 20)
        {
            zoomArray[0] = 2.5f + (lvl - 20) * 0.05f;
            zoomArray[1] = 0.5f + (lvl - 20) * 0.05f;
        }

        if (lvl > 50)
        {
            zoomArray[2] = 1.5f + (lvl - 50) * 0.05f;
        }

        return zoomArray;
    }

    /// <summary>
    /// Progress is the time since OnGameOver divided by 0.3 s. Mathf.Lerp clamps it, so the size
    /// settles at camZoomLevel.
    /// </summary>
    private void zoomOut()
    {
        float time = (Time.time - startTime) / 0.3f;
        helper.uiMenuManager.camera_main.orthographicSize = Mathf.Lerp(2, camZoomLevel, time);
        if (time >= 1) {

            tapToContinue.SetActive(true);

            // Falling cubes are paused while the single screenshot is captured.
            if (!screenshotTaken)
            {
                cubePooler.current.deavtivateFallingCubes();
                VSSHARE.DOTakeScreenShot();
                screenshotTaken = true;
            }

            // Retried every frame until the share button opens. Then the cubes resume, the loop
            // stops, and the screenshot flag is reset for the next round.
            bool b = VSSHARE.DOOpenScreenshotButton();
            if (b)
            {
                cubePooler.current.avtivateFallingCubes();
                Debug.Log("succefully opened screenshot because one screenshot is available");

                camZoomOut = false;
                screenshotTaken = false;
            }

        }

        
    }


    /// <summary>
    /// Refreshes one header counter by key; does nothing during a round. For balance and expansion,
    /// if the formatted text contains a space, the part before it becomes the main number and the
    /// part after is shown upper-cased in the suffix label.
    /// </summary>
    public void SetHeaderValue(string name)
    {
        if (helper.ingame) return;

        if (name == "balance")
        {
            double val = helper.dataManager.balance;

            string valString = helper.formMoney(val);

            if (!valString.Contains(" "))
            {
                header_balance.text = "$" + valString;
                header_balance_suffix.gameObject.SetActive(false);
            }
            else
            {
                header_balance.text = "$" + valString.Split(' ')[0];
                header_balance_suffix.gameObject.SetActive(true);
                header_balance_suffix.text = valString.Split(' ')[1].ToUpper();
            }
        }
        else if (name == "gold")
        {
            int val = UnityEngine.PlayerPrefs.GetInt("gold", 0);

            header_gold.text = string.Empty + val;
        }
        else if (name == "heart")
        {
            int val = UnityEngine.PlayerPrefs.GetInt("heart", 0);
            header_heart.text = string.Empty + val;
        }
        else if (name == "expansion")
        {
            double val = helper.dataManager.expansion;

            // Expansion is rounded to 2 decimals before formatting.
            string valString = helper.formMoney(Math.Round(val, 2));

            if (!valString.Contains(" "))
            {
                header_expansion.text = "★" + valString;
                header_expansion_suffix.gameObject.SetActive(false);
            }
            else
            {
                header_expansion.text = "★" + valString.Split(' ')[0];
                header_expansion_suffix.gameObject.SetActive(true);
                header_expansion_suffix.text = valString.Split(' ')[1].ToUpper();
            }
        }
        else if (name == "buildings_left")
        {
            // The missing default is full capacity. Below capacity, a refill countdown starts
            // unless one is running; at capacity, the timer label reads "ready".
            int val = UnityEngine.PlayerPrefs.GetInt("buildings_left", helper.gEnergy + UnityEngine.PlayerPrefs.GetInt("knowhow_energy", 0));

            header_build_left.text = string.Empty + val;

            if (val < helper.gEnergy + UnityEngine.PlayerPrefs.GetInt("knowhow_energy", 0))
            {
                if (!build_time_coroutine_active)
                {
                    cr_build_time = StartCoroutine(startBuildingsTime());
                }
            }
            else
            {
                header_build_time.text = "ready";
            }
            helper.updateBlueprintButtons = true;
        }
    }

    /// <summary>
    /// Differs from SetHeaderValue by its lower-case name and value argument, and it also runs
    /// during a round. Text longer than 25 characters is cut to 25 and ends with a dot.
    /// </summary>
    public void setHeaderValue(string name, double value)
    {
        string val = helper.formMoney(value);
        if (val.Length > 25)
        {
            val = val.Substring(0, 25) + ".";
        }
        if (name == "balancePerSecond")
        {
            header_balance_per_second.text = "$ " + val + " / sec";
            // A negative income per second is tinted light red; anything else is white.
            if (value < 0)
            {
                header_balance_per_second.color = new Color32(255, 200, 200, 255);
            } else
            {
                header_balance_per_second.color = new Color32(255, 255, 255, 255);
            }
        }
        if (name == "expansionPerSecond")
        {
            header_expansion_per_second.text = "★ " + val + " / sec";
        }
    }

    /// <summary>
    /// Counts down one refill while the stock is below capacity. Each tick shows m:ss, so 900 reads
    /// "15:00" and 65 reads "1:05". The stock is read once at the start, so only the countdown ends
    /// the loop unless "knowhow_energy" changes meanwhile. A stored time of 0 grants the unit at
    /// once.
    /// </summary>
    IEnumerator startBuildingsTime()
    {
        build_time_coroutine_active = true;
        int buildings_left = PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0));
        build_time_value = PlayerPrefs.GetInt("buildings_time", build_time_max);

        while (build_time_value > 0 && buildings_left < helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0))
        {
            header_build_time.text = string.Format("{0}:{1:00}", build_time_value / 60, build_time_value % 60);
            build_time_value--;
            yield return helper.opt_delay_1;
        }
        // The active flag is cleared before SetHeaderValue below, which lets that call start the
        // next countdown if the stock is still below capacity.
        build_time_coroutine_active = false;
        build_time_value = build_time_max;
        PlayerPrefs.SetInt("buildings_time", build_time_value);
        PlayerPrefs.SetInt("buildings_left", PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) + 1);
        // Going from empty to one unit raises the home and play-button flags.
        if (PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) == 1)
        {
            helper.flagManager.setFlag("home");
            helper.flagManager.setFlag("playButton");
        }
        SetHeaderValue("buildings_left");
    }

    /// <summary>
    /// Stops the countdown and drops its partial progress; the next countdown starts again from 900
    /// seconds.
    /// </summary>
    public void stopBuildingTime()
    {
        if (build_time_coroutine_active && cr_build_time != null)
        {
            StopCoroutine(cr_build_time);
        }
        build_time_coroutine_active = false;
        build_time_value = build_time_max;
        PlayerPrefs.SetInt("buildings_time", build_time_value);
    }

    /// <summary>
    /// Applies the offline gap to the refill countdown. Example with capacity 5, stock 3, 300 s
    /// left and a 1000 s gap: one unit is granted, leaving 700 s of gap. The new 900 s countdown
    /// then drops to 200. Result: stock 4, 200 s left. With a 2000 s gap, stock reaches 5 and the
    /// time resets to 900.
    /// </summary>
    public void calculateOfflineBuildingTime()
    {
        int buildings_left = PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0));
        build_time_value = PlayerPrefs.GetInt("buildings_time", build_time_max);
        int offline_time = Helper2.timeDiff;
        if (buildings_left < helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0) && build_time_value > offline_time)
        {
            build_time_value -= offline_time;
        } else
        {
            // Grants one unit for every full countdown covered by the gap and stops at capacity;
            // any leftover gap is then taken from the new countdown.
            while (buildings_left < helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0) && build_time_value <= offline_time)
            {
                offline_time -= build_time_value;
                build_time_value = build_time_max;
                buildings_left++;
            }
            if (buildings_left < helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0) && build_time_value > offline_time)
            {
                build_time_value -= offline_time;
            }
        }

        PlayerPrefs.SetInt("buildings_left", buildings_left);
        PlayerPrefs.SetInt("buildings_time", build_time_value);

        // At full capacity a running countdown is stopped, because nothing is left to refill.
        if (buildings_left == helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0))
        {
            if (build_time_coroutine_active && cr_build_time != null)
            {
                StopCoroutine(cr_build_time);
            }
            build_time_coroutine_active = false;
        }
        SetHeaderValue("buildings_left");
    }

    public void deactivateCanvases()
    {
        CanvasForUnits.gameObject.SetActive(false);
        CanvasForDistrictTemplate.gameObject.SetActive(false);
        CanvasForLevels.gameObject.SetActive(false);
    }

    public void activateCanvases()
    {
        CanvasForUnits.gameObject.SetActive(true);
        CanvasForDistrictTemplate.gameObject.SetActive(true);
        CanvasForLevels.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the energy warning for 2 s through Invoke. The header counter, the play button and the
    /// warning flash to red and back, since two yoyo loops return to the start colour. Repeated
    /// calls within the 2 s are ignored.
    /// </summary>
    private void showEnergyWarning()
    {
        if (!warningEnergyActive)
        {
            warningEnergyObject.SetActive(true);
            warningEnergyActive = true;
            
            Invoke("hideEnergyWarning", 2);

            if (buildingsTween == null)
            {
                buildingsTween = header_build_left.DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
                playButton.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
                warningEnergyObject.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
            } else if (!buildingsTween.IsPlaying())
            {
                buildingsTween = header_build_left.DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
                playButton.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
                warningEnergyObject.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);

            }
        }
    }

    private void hideEnergyWarning()
    {
        warningEnergyObject.SetActive(false);
        warningEnergyActive = false;
    }

    /// <summary>
    /// Same 2-second flash as the energy warning, but on the play button and the not-ready warning
    /// only.
    /// </summary>
    private void showNotReadyWarning()
    {
        if (!warningNotReadyActive)
        {
            warningNotReadyObject.SetActive(true);
            warningNotReadyActive = true;

            Invoke("hideNotReadyWarning", 2);

            if (buildingsTween == null)
            {
                buildingsTween = playButton.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
                warningNotReadyObject.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
            }
            else if (!buildingsTween.IsPlaying())
            {
                buildingsTween = playButton.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
                warningNotReadyObject.GetComponent<Image>().DOColor(new Color(1f, 0f, 0f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
            }
        }
    }

    private void hideNotReadyWarning()
    {
        warningNotReadyObject.SetActive(false);
        warningNotReadyActive = false;
    }

    public void setMovingObject(double count, double amount, string kind)
    {
        StartCoroutine(cr_setMovingObject(count, amount, kind));
    }
    public float movingNumberRandomizer;

    /// <summary>
    /// A single flyer waits a delay that grows by 0.05 s per call and wraps back to 0.05 once past
    /// 0.3, so flyers triggered together stagger. Larger batches wait helper.opt_delay_001 and then
    /// spawn one flyer per frame.
    /// </summary>
    public IEnumerator cr_setMovingObject(double count, double amount, string kind)
    {
        if (count == 1)
        {

            movingNumberRandomizer += 0.05f;
            if (movingNumberRandomizer > 0.3f)
            {
                movingNumberRandomizer = 0.05f;
            }
            yield return new WaitForSeconds(movingNumberRandomizer);
        } else
        {
            yield return helper.opt_delay_001;
        }
        

        // count is a double, so a fractional count rounds up. Example: 2.5 spawns 3 flyers.
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(moveObject);
            obj.transform.SetParent(canvasManager.transform);
            obj.transform.position = lastMousePosition;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<MoveObject>().flowHome(amount, kind);

            yield return null;
        }
    }

    public void setMovingNumber(int amount)
    {
        StartCoroutine(cr_setMovingNumber(amount));
    }

    /// <summary>
    /// Spawns one number popup at the current pointer position.
    /// </summary>
    public IEnumerator cr_setMovingNumber(int amount)
    {
        GameObject obj = Instantiate(numberObject);
        obj.transform.SetParent(canvasManager.transform);
        obj.transform.position = Input.mousePosition;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<NumberObject>().createNumber(amount);

        yield return null;
    }

    public void setMovingNumber2(Vector3 vec, int amount)
    {
        StartCoroutine(cr_setMovingNumber2(vec, amount));
    }

    /// <summary>
    /// Same as cr_setMovingNumber, but at a given screen position.
    /// </summary>
    public IEnumerator cr_setMovingNumber2(Vector3 vec, int amount)
    {
        GameObject obj = Instantiate(numberObject);
        obj.transform.SetParent(canvasManager.transform);
        obj.transform.position = vec;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<NumberObject>().createNumber(amount);

        yield return null;
    }

    public void setMovingFriendship(int amount)
    {
        print("setMovingFriendship with " + amount);
        StartCoroutine(cr_setMovingFriendship(amount));
    }

    /// <summary>
    /// Shows the amount 40 px below the pointer, then one effect per started 25, one per frame.
    /// Example: 60 gives 3 effects. Horizontal offsets follow 0, +10, -10, +20, +30, -30, +40, and
    /// so on. An amount of 0 or less shows only the number.
    /// </summary>
    public IEnumerator cr_setMovingFriendship(int amount)
    {
        int r = 0;
        int r2 = 1;

        GameObject obj2 = Instantiate(numberObject);
        obj2.transform.SetParent(canvasManager.transform);
        obj2.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y - 40, Input.mousePosition.z);
        obj2.transform.localScale = Vector3.one;
        obj2.GetComponent<NumberObject>().createNumber(amount, "Friendship");

        while (amount > 0)
        {
            amount -= 25;


            GameObject obj = Instantiate(friendshipObject);
            obj.transform.SetParent(canvasManager.transform);
            obj.transform.position = new Vector3(Input.mousePosition.x + (r * 10) * r2, Input.mousePosition.y, Input.mousePosition.z);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<FriendshipObject>().createEffect();
            
            if ((r % 2 == 0 && r2 == 1) || r2 == -1)
            {
                r++;
                r2 = 1;
            } else
            {
                r2 = -1;
            }

            yield return null;
        }
    }
}
