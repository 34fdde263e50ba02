/*
 * Runs an event rewards dialog. It loads every reward record from the game data store and binds
 * them in order onto child UI entries under a content transform, then keeps a "presents / next
 * threshold" counter in sync. Progress is kept in PlayerPrefs keys: presents opened, per-reward
 * flags, a start-over count and a show/hide toggle. startFromHelper must run before the other
 * methods, because it fills the reward and entry lists they iterate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.Purchasing;
using System;

public class Event_Bee_Dialog_Rewards : MonoBehaviour
{
    public Helper2 helper;
    List<GDErevBeeRewardsData> allRewards;
    public List<Transform> allUIEntries;

    public Transform menuContent;
    public GameObject surpriseDialog;

    public Text text_counter;
    public Text text_counterHome;

    public GameObject startOverObject;
    public Text text_startOver;

    public ScrollRect scrollRect;
    public Toggle toggleGraphic;
    /// <summary>
    /// Holds, as text, the unlock threshold of the first locked active entry, or "MAX" once none
    /// are locked.
    /// </summary>
    public string nextUnlock = "0";
    
    public void startFromHelper()
    {
        allRewards = GDEDataManager.GetAllItems<GDErevBeeRewardsData>();

        getAllUIEntries();
        initializeRewards();


        helper.eventData.activateRewards();
        helper.eventData.activateParty();

        int presents = PlayerPrefs.GetInt("event_presentsOpened", 0);
        // This runs after initializeRewards so the scan sees the freshly reset unlock states of
        // the entries.
        getNextReward();
        text_counterHome.text = presents.ToString() + "/" + nextUnlock;
    }
    
    public void OnEnable()
    {
        setHeader();
        bool newBool = PlayerPrefs.GetInt("event_bee_toggle01", 1) == 1;
        toggleGraphic.isOn = newBool;
        // Re-applies the stored choice and writes it back. With the default of 1, hideEntries
        // receives true.
        toggleChanged(newBool);
    }

    void setHeader()
    {

        int presents = PlayerPrefs.GetInt("event_presentsOpened", 0);
        text_counter.text = presents.ToString();
    }



    public void getAllUIEntries()
    {
        allUIEntries = new List<Transform>();
        for (int i = 0; i < menuContent.childCount; i++)
        {
            Transform activeChild = menuContent.GetChild(i);
            // Only children whose names start with "Event" are collected. Their hierarchy order
            // decides which reward record each one shows.
            if (activeChild.name.StartsWith("Event"))
            {

                allUIEntries.Add(activeChild);
            }
        }

    }


    public void initializeRewards()
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform curEntry = allUIEntries[i];
            // Entries past the end of the reward list are deactivated. For example, with 12
            // entries and 10 rewards, indices 10 and 11 are turned off. checkForReward and
            // getNextReward skip inactive entries.
            if (i > allRewards.Count - 1)
            {

                curEntry.gameObject.SetActive(false);


            }
            else
            {
                curEntry.gameObject.SetActive(true);

                curEntry.GetComponent<Event_Bee_DialogEntry>().resetUnlockState();
                curEntry.GetComponent<Event_Bee_DialogEntry>().setContent(allRewards[i]);
            }


        }
    }



    public void checkForReward(int killed)
    {

        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform curEntry = allUIEntries[i];
            if (curEntry.gameObject.activeSelf)
            {

                curEntry.GetComponent<Event_Bee_DialogEntry>().checkForReward(killed);
            }


        }
        getNextReward();
        // The counter shows the passed killed value, not the stored presents count.
        text_counterHome.text = killed.ToString() + "/" + nextUnlock;

    }

    public void startOver()
    {
        PlayerPrefs.SetInt("event_reward_bee10", 0);
        PlayerPrefs.SetInt("event_reward_bee25", 0);
        PlayerPrefs.SetInt("event_reward_bee35", 0);
        PlayerPrefs.SetInt("event_reward_bee50", 0);
        PlayerPrefs.SetInt("event_reward_bee70", 0);
        PlayerPrefs.SetInt("event_reward_bee100", 0);


        PlayerPrefs.SetInt("event_reward_honey33", 0);
        PlayerPrefs.SetInt("event_reward_honey55", 0);
        PlayerPrefs.SetInt("event_reward_honey99", 0);

        PlayerPrefs.SetInt("event_reward_spawnerBoost", 0);

        helper.eventData.resetRewardData();

        PlayerPrefs.SetInt("event_presentsOpened", 0);
        setHeader();

        startOverObject.SetActive(false);

        int cnt = PlayerPrefs.GetInt("event_startOverCounter", 0);
        // The count stops at 5. At that value showStartOver replaces its text with the limit
        // message.
        if (cnt < 5)
        {
            cnt++;
        }
        PlayerPrefs.SetInt("event_startOverCounter", cnt);



        initializeRewards();


        // Deactivating and then reactivating the object makes Unity run its disable and enable
        // handlers again.
        helper.eventData.podiumEventClickable.SetActive(false);
        helper.eventData.podiumEventClickable.SetActive(true);
        bool newBool = PlayerPrefs.GetInt("event_bee_toggle01", 1) == 1;
        toggleGraphic.isOn = newBool;
        toggleChanged(newBool);
        getNextReward();
        // The presents count was reset to 0 above, so the counter starts at 0.
        text_counterHome.text = "0/" + nextUnlock;
    }

    public void showStartOver()
    {
        print("showStartOver");

        

        startOverObject.SetActive(true);

        scrollToBottom();
        int cnt = PlayerPrefs.GetInt("event_startOverCounter", 0);
        if (cnt >= 5)
        {
            text_startOver.text = "Start over to use your chance to earn the <b>Surprise</b> again.\nLimit reached. Your presents will yield the same points.";
        }
    }

    void scrollToBottom()
    {
        // Layout is rebuilt first so the scroll position applies to the current content size.
        Canvas.ForceUpdateCanvases();
        // A y of -0.1 is below 0, the bottom end of the normalized scroll range.
        scrollRect.normalizedPosition = new Vector2(0, -0.1f);
    }


    public void hideEntries(bool hide)
    {

        for (int i = 0; i < allUIEntries.Count; i++)
        {

            Transform curEntry = allUIEntries[i];
            curEntry.GetComponent<Event_Bee_DialogEntry>().hideEntry(hide);
        }


    }

    public void toggleChanged(bool newValue)
    {
        hideEntries(newValue);
        if (!newValue)
        {
            PlayerPrefs.SetInt("event_bee_toggle01", 0);
        }
        else
        {
            PlayerPrefs.SetInt("event_bee_toggle01", 1);
        }
    }

    public void getNextReward()
    {
        nextUnlock = "MAX";
        // The search returns the first locked active entry in list order, not the one with the
        // lowest threshold. For example, if entries hold 10, 25 and 35 and only the first is
        // unlocked, the result is "25".
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform curEntry = allUIEntries[i];
            if (curEntry.gameObject.activeSelf)
            {
               
                Event_Bee_DialogEntry entry = curEntry.GetComponent<Event_Bee_DialogEntry>();
                if (!entry.unlocked)
                {
                    nextUnlock = entry.rewardData.Unlock.ToString();
                    return;
                }
            }
        }
    }
}
