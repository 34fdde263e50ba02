/*
 * Builds and updates the present reward list of the egg event. startFromHelper loads every reward
 * record, collects the child rows of menuContent whose names start with "Event", binds records to
 * rows by index, and shows "opened/next threshold" on the home counter. checkForReward passes the
 * opened-present count to every visible row and refreshes that counter. startOver resets the count
 * and rebinds the rows. A toggle saved as "event_easter_toggle01" hides unlocked rows.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Event_East_Dialog_Rewards : MonoBehaviour
{
    public Helper2 helper;

    List<GDErevEasterRewardsData> allRewards;

    public List<Transform> allUIEntries;
    public Transform menuContent;

    public GameObject surpriseDialog;

    public Text text_counter;
    public Text text_booster;

    public Text text_counterHome;

    public GameObject startOverObject;
    public Text text_startOver;

    public ScrollRect scrollRect;

    public Toggle toggleGraphic;

    /// <summary>
    /// Threshold of the first visible locked row as text, or "MAX" when there is none; set by
    /// getNextReward.
    /// </summary>
    public string nextUnlock = "0";

    public void startFromHelper()
    {
        // Get all reward items
        allRewards = GDEDataManager.GetAllItems<GDErevEasterRewardsData>();

        getAllUIEntries();

        initializeRewards();

        // Is Needed
        helper.eventData.activateRewards();

        // Is Needed
        helper.eventData.activateParty();

        // Number of opened presents, which checkForReward and the home counter use as the progress
        // value.
        int killed = PlayerPrefs.GetInt("event_presentsOpened", 0);

        // 10.1.4
        getNextReward();
        text_counterHome.text = killed + "/" + nextUnlock;
    }

    public void OnEnable()
    {
        // Header
        setHeader();

        // Toggle
        bool toggleState = PlayerPrefs.GetInt("event_easter_toggle01", 1) == 1;
        toggleGraphic.isOn = toggleState;
        toggleChanged(toggleState);
    }

    private void setHeader()
    {
        int killed = PlayerPrefs.GetInt("event_presentsOpened", 0);
        text_counter.text = killed.ToString();

        int booster = PlayerPrefs.GetInt("event_easter_eggPercentage", 0);
        text_booster.text = booster + "%";
    }

    public void getAllUIEntries()
    {
        allUIEntries = new List<Transform>();

        for (int i = 0; i < menuContent.childCount; i++)
        {
            Transform child = menuContent.GetChild(i);
            // Only children whose names start with "Event" count as reward rows; any other child
            // of the content is ignored.
            if (child.name.StartsWith("Event"))
            {
                allUIEntries.Add(child);
            }
        }
    }

    public void initializeRewards()
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform entry = allUIEntries[i];

            // Trim END
            if (i > allRewards.Count - 1)
            {
                entry.gameObject.SetActive(false);
                continue;
            }

            entry.gameObject.SetActive(true);
            entry.GetComponent<Event_East_DialogEntry>().resetUnlockState();
            entry.GetComponent<Event_East_DialogEntry>().setContent(allRewards[i]);
        }
    }

    public void checkForReward(int killed)
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform entry = allUIEntries[i];
            // Inactive rows are skipped, which covers trimmed rows and rows hidden by the toggle.
            if (entry.gameObject.activeSelf)
                entry.GetComponent<Event_East_DialogEntry>().checkForReward(killed);
        }

        getNextReward();
        text_counterHome.text = killed + "/" + nextUnlock;
    }

    public void startOver()
    {
        // Reset Reward Saves
        PlayerPrefs.SetInt("event_reward_yEgg30", 0);
        PlayerPrefs.SetInt("event_reward_yEgg50", 0);
        PlayerPrefs.SetInt("event_reward_bEgg4", 0);
        PlayerPrefs.SetInt("event_reward_yEgg70", 0);
        PlayerPrefs.SetInt("event_reward_rEgg4", 0);
        PlayerPrefs.SetInt("event_reward_yEgg90", 0);
        PlayerPrefs.SetInt("event_reward_yEgg111", 0);
        helper.eventData.resetRewardData();

        // Reset Counter
        PlayerPrefs.SetInt("event_presentsOpened", 0);
        setHeader();

        // Increment
        startOverObject.SetActive(false);
        int counter = PlayerPrefs.GetInt("event_startOverCounter", 0);
        // The start-over counter stops at 5, and showStartOver changes its message once it gets
        // there.
        if (counter < 5)
        {
            counter++;
        }
        PlayerPrefs.SetInt("event_startOverCounter", counter);

        // Refresh Rewards
        initializeRewards();
        // Turned off and on again so the podium clickable's OnEnable runs anew after the reset.
        helper.eventData.podiumEventClickable.SetActive(false);
        helper.eventData.podiumEventClickable.SetActive(true);

        // Reset Toggle
        bool toggleState = PlayerPrefs.GetInt("event_easter_toggle01", 1) == 1;
        toggleGraphic.isOn = toggleState;
        toggleChanged(toggleState);

        // 10.1.4
        getNextReward();
        text_counterHome.text = "0/" + nextUnlock;
    }

    public void showStartOver()
    {
        print("showStartOver");
        startOverObject.SetActive(true);

        scrollToBottom();

        // If max start over counter, update message
        int counter = PlayerPrefs.GetInt("event_startOverCounter", 0);
        if (counter >= 5)
        {
            text_startOver.text = "Start over to use your chance to earn the <b>Surprise</b> again.\nLimit reached. Your presents will yield the same points.";
        }
    }

    private void scrollToBottom()
    {
        Canvas.ForceUpdateCanvases();
        // ForceUpdateCanvases first, so the layout includes the just-shown start-over object; a y
        // of -0.1 aims slightly past the bottom edge.
        scrollRect.normalizedPosition = new Vector2(0, -0.1f);
    }

    public void hideEntries(bool hide)
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform entry = allUIEntries[i];
            entry.GetComponent<Event_East_DialogEntry>().hideEntry(hide);
        }
    }

    public void toggleChanged(bool newValue)
    {
        hideEntries(newValue);

        // Save
        if (!newValue)
            PlayerPrefs.SetInt("event_easter_toggle01", 0);
        else
            PlayerPrefs.SetInt("event_easter_toggle01", 1);
    }

    public void getNextReward()
    {
        nextUnlock = "MAX";

        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform entry = allUIEntries[i];
            // Hidden rows are skipped. Example: visible thresholds 10, 20 and 30 with the first
            // unlocked give "20", and all unlocked give "MAX".
            if (!entry.gameObject.activeSelf)
                continue;

            Event_East_DialogEntry script = entry.GetComponent<Event_East_DialogEntry>();
            if (script.unlocked == false)
            {
                nextUnlock = script.rewardData.Unlock.ToString();
                return;
            }
        }
    }
}
