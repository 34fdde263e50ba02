/*
 * Tracks a saved pumpkin kill count and drives a list of reward entries under menuContent, with
 * PlayerPrefs as the shared store between sessions. startFromHelper loads the reward records,
 * collects the matching child transforms, binds each entry to a record, restores reward flags and
 * shows the count against the next unlock threshold. checkForReward adds kills to the current and
 * lifetime counters and lets each active entry test the new total. startOver clears the reward
 * keys and the current count, raises a counter capped at 6, rebinds the entries and restarts the
 * pumpkin spawner. getAllUIEntries has to run before any method that walks allUIEntries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameDataEditor;

public class Dialog_HalloweenRewards : MonoBehaviour
{
    public Helper2 helper;
    /// <summary>
    /// Filled in startFromHelper; the record at index i is bound to the UI entry at the same index.
    /// </summary>
    private List<GDErevHalloweenRewardsData> allRewards;
    /// <summary>
    /// Rebuilt by getAllUIEntries in child order, so its order decides which record each entry
    /// shows and which threshold getNextReward reports.
    /// </summary>
    public List<Transform> allUIEntries;
    public Transform menuContent;
    public GameObject surpriseDialog;
    public Text text_pumpkinCounter;
    public Text text_pumpkinCounterHome;
    /// <summary>
    /// These flags are set to true by activateRewards from PlayerPrefs keys with the same suffix
    /// and are cleared by startOver.
    /// </summary>
    public bool reward_bird1;
    public bool reward_bird2;
    public bool reward_pumpkin1;
    public bool reward_pumpkin2;
    public bool reward_pumpkin3;
    public bool reward_pumpkinDouble;
    public bool reward_sSpawner;
    public bool reward_dSpawner;
    public bool reward_oSpawner1;
    public bool reward_oSpawner2;
    public bool reward_oSpawner3;
    public bool reward_oSpawner4;
    public bool reward_exploder;
    public int pumpkinParty_factor = 1;
    /// <summary>
    /// Shown by setPartyTexts as the number of kills left.
    /// </summary>
    public int pumpkinParty_restAmount;
    public Text text_killsLeft;
    public Text text_skipsLeft;

    public GameObject startOverObject;
    public Text text_secretTitle;
    public Text text_startOver;
    public ScrollRect scrollRect;
    public Toggle toggleGraphic;

    /// <summary>
    /// Holds the Unlock value of the first active locked entry as text, or "MAX" when there is
    /// none; it stays "0" until getNextReward runs.
    /// </summary>
    public string nextUnlock = "0";

    /// <summary>
    /// The steps run in this order because each one needs the one before: records must be loaded
    /// before binding, and getNextReward reads the unlocked state of entries that are already
    /// bound.
    /// </summary>
    public void startFromHelper()
    {
        allRewards = GDEDataManager.GetAllItems<GDErevHalloweenRewardsData>();       
        getAllUIEntries();
        initializeRewards();
        activateRewards();
        helper.eventData.activateParty();

        int killed = PlayerPrefs.GetInt("event_halloween_pumpkinsKilled", 0);
        getNextReward();
        // Given 37 kills and a next threshold of 50, the home counter reads "37/50".
        text_pumpkinCounterHome.text = killed.ToString() + "/" + nextUnlock;
    }

    public void OnEnable()
    {
        // The header is refreshed each time the dialog is enabled, so kills added while it was
        // hidden appear.
        setHeader();
        //reset toggle

        bool newbool = PlayerPrefs.GetInt("event_halloween_toggle01", 0) == 1 ? true : false;

        // A stored 1 means entries are hidden; toggleChanged applies it and writes the same value
        // back.
        toggleGraphic.isOn = newbool;
        toggleChanged(newbool);
    }

    void setHeader()
    {
        int killed = PlayerPrefs.GetInt("event_halloween_pumpkinsKilled", 0);
        text_pumpkinCounter.text = killed.ToString();
    }

    public void getAllUIEntries()
    {
        allUIEntries = new List<Transform>();

        for (int i = 0; i < menuContent.childCount; i++)
        {
            Transform child = menuContent.GetChild(i);
            // Only children whose names start with "Hallo" count as entries; other children of
            // menuContent are ignored.
            if (child.name.StartsWith("Hallo"))
            {
                allUIEntries.Add(child);
            }
        }
    }

    public void initializeRewards()
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform ghostUIFoodData = allUIEntries[i];
            // Entries past the number of records are hidden; with 25 entries and 22 records,
            // indices 22 to 24 become inactive.
            if (i > allRewards.Count - 1)
            {
                ghostUIFoodData.gameObject.SetActive(false);
            }
            else
            {
                ghostUIFoodData.gameObject.SetActive(true);
                // The unlock state is reset before setContent on every bound entry, including when
                // startOver calls this again.
                ghostUIFoodData.GetComponent<Event_HW_DialogEntry>().resetUnlockState();
                ghostUIFoodData.GetComponent<Event_HW_DialogEntry>().setContent(allRewards[i]);
            }
        }
    }

    /// <summary>
    /// The same amount goes into both the current and lifetime keys, and only the current key is
    /// zeroed by startOver. With 40 stored and newKilled 3, 43 is saved and passed to each active
    /// entry.
    /// </summary>
    public void checkForReward(int newKilled)
    {
        int killed = PlayerPrefs.GetInt("event_halloween_pumpkinsKilled", 0);
        killed = killed + newKilled;
        PlayerPrefs.SetInt("event_halloween_pumpkinsKilled", killed);

        int killedLife = PlayerPrefs.GetInt("event_halloween_pumpkinsKilled_lifetime", 0);
        killedLife = killedLife + newKilled;
        PlayerPrefs.SetInt("event_halloween_pumpkinsKilled_lifetime", killedLife);

        // The flag is set on every call, whatever the value of newKilled.
        helper.googleManager.pumpkin_clicked = true;

        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform ghostUIFoodData = allUIEntries[i];
            if (ghostUIFoodData.gameObject.activeSelf)
            {
                ghostUIFoodData.GetComponent<Event_HW_DialogEntry>().checkForReward(killed);
            }
        }

        // nextUnlock is not recomputed here, so the text shows whatever getNextReward produced
        // last.
        text_pumpkinCounterHome.text = killed.ToString() + "/" + nextUnlock;
    }

   
    /// <summary>
    /// Flags are only ever set to true here and are written through helper.dialogHalloweenRewards
    /// rather than this instance.
    /// </summary>
    public void activateRewards()
    {
        //activate in helper
        if(PlayerPrefs.GetInt("event_halloween_reward_bird1",0) == 1)
        {
            helper.dialogHalloweenRewards.reward_bird1 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_bird2", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_bird2 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_pumpkin1", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_pumpkin1 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_pumpkin2", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_pumpkin2 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_pumpkin3", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_pumpkin3 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_pumpkinDouble", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_pumpkinDouble = true;
        }
        // The secret key sets no flag; instead it shows the start-over panel.
        if (PlayerPrefs.GetInt("event_halloween_reward_secret", 0) == 1)
        {
            helper.dialogHalloweenRewards.startOverObject.SetActive(true);
            showStartOver();
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_sSpawner", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_sSpawner = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_dSpawner", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_dSpawner = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_oSpawner1", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_oSpawner1 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_oSpawner2", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_oSpawner2 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_oSpawner3", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_oSpawner3 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_oSpawner4", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_oSpawner4 = true;
        }
        if (PlayerPrefs.GetInt("event_halloween_reward_exploder", 0) == 1)
        {
            helper.dialogHalloweenRewards.reward_exploder = true;
        }


    }

    public void savebeforeQuit()
    {
    }

    public void setPartyTexts()
    {
        // With restAmount 12 this reads "12" and "kills left" on the next line.
        text_killsLeft.text = pumpkinParty_restAmount + "\nkills left";
        int adskips = PlayerPrefs.GetInt("adskips", 0);
        // The skip text is cleared when the stored count is zero or negative.
        if(adskips > 0)
        {
            text_skipsLeft.text = adskips + " Ad Skips available"; 
        }
        else
        {
            text_skipsLeft.text = string.Empty;
        }
    }

    /// <summary>
    /// Besides the keys read by activateRewards, this also clears the sweets keys. The lifetime
    /// kill count is left as it is.
    /// </summary>
    public void startOver()
    {
        PlayerPrefs.SetInt("event_halloween_reward_bird1", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsA10", 0);
        PlayerPrefs.SetInt("event_halloween_reward_pumpkin1", 0);
        PlayerPrefs.SetInt("event_halloween_reward_oSpawner1", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sSpawner", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsB10", 0);
        PlayerPrefs.SetInt("event_halloween_reward_pumpkin2", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsA25", 0);
        PlayerPrefs.SetInt("event_halloween_reward_oSpawner2", 0);
        PlayerPrefs.SetInt("event_halloween_reward_dSpawner", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsC5", 0);
        PlayerPrefs.SetInt("event_halloween_reward_pumpkin3", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsB25", 0);
        PlayerPrefs.SetInt("event_halloween_reward_bird2", 0);
        PlayerPrefs.SetInt("event_halloween_reward_oSpawner3", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsA50", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsD5", 0);
        PlayerPrefs.SetInt("event_halloween_reward_pumpkinDouble", 0);
        PlayerPrefs.SetInt("event_halloween_reward_oSpawner4", 0);
        PlayerPrefs.SetInt("event_halloween_reward_exploder", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsC15", 0);
        PlayerPrefs.SetInt("event_halloween_reward_sweetsA75", 0);
        PlayerPrefs.SetInt("event_halloween_reward_secret", 0);

        helper.dialogHalloweenRewards.reward_bird1 = false;
        helper.dialogHalloweenRewards.reward_bird2 = false;
        helper.dialogHalloweenRewards.reward_pumpkin1 = false;
        helper.dialogHalloweenRewards.reward_pumpkin2 = false;
        helper.dialogHalloweenRewards.reward_pumpkin3 = false;
        helper.dialogHalloweenRewards.reward_pumpkinDouble = false;
        helper.dialogHalloweenRewards.reward_sSpawner = false;
        helper.dialogHalloweenRewards.reward_dSpawner = false;
        helper.dialogHalloweenRewards.reward_oSpawner1 = false;
        helper.dialogHalloweenRewards.reward_oSpawner2 = false;
        helper.dialogHalloweenRewards.reward_oSpawner3 = false;
        helper.dialogHalloweenRewards.reward_oSpawner4 = false;
        helper.dialogHalloweenRewards.reward_exploder = false;

        PlayerPrefs.SetInt("event_halloween_pumpkinsKilled", 0);
        setHeader();

        startOverObject.SetActive(false);

        //für secret
        int startOverCounter = PlayerPrefs.GetInt("event_halloween_startOverCounter", 0);
        // The counter stops at 6, the value at which showStartOver switches to the limit message.
        if (startOverCounter < 6) { startOverCounter++; }
        PlayerPrefs.SetInt("event_halloween_startOverCounter", startOverCounter);

        // Entries are rebound after the count is zeroed, so each one starts again from a reset
        // unlock state.
        initializeRewards();

        // Turning the spawner off and on again makes Unity run OnDisable and then OnEnable on its
        // components.
        helper.dialogHalloween.pumpkinSpawner.SetActive(false);
        helper.dialogHalloween.pumpkinSpawner.SetActive(true);

        // initializeRewards reactivates entries, so the saved hide setting is applied to them
        // again.
        bool newbool = PlayerPrefs.GetInt("event_halloween_toggle01", 0) == 1 ? true : false;
        toggleGraphic.isOn = newbool;
        toggleChanged(newbool);

        getNextReward();
        // The count is known to be zero here, so a literal "0" is used instead of reading the key.
        text_pumpkinCounterHome.text = "0" + "/" + nextUnlock;
    }

    /// <summary>
    /// Each message is replaced only once its threshold is reached; below 1 both texts keep their
    /// current content.
    /// </summary>
    public void showStartOver()
    {
        startOverObject.SetActive(true);

        int startOverCounter = PlayerPrefs.GetInt("event_halloween_startOverCounter", 0);
        if (startOverCounter >= 1)
        {
            text_secretTitle.text = "You've already unlocked the title: <b>\"Hannibal Specter\"</b>";
        }
        if (startOverCounter >= 6)
        {
            text_startOver.text = "Start over to use your chance to earn the <b>Surprise</b> again.\nLimit reached. Your pumpkins will yield the same points.";
        }

        scrollToBottom();
    }

    void scrollToBottom()
    {
        // Forcing a canvas update first makes the layout sizes current before the scroll position
        // is set.
        Canvas.ForceUpdateCanvases();
        // A value below 0 puts the vertical position at the bottom, where ScrollRect treats 0 as
        // the lowest point.
        scrollRect.normalizedPosition = new Vector2(0, -0.1f);
    }

    public void hideEntries(bool hide)
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform ghostUIFoodData = allUIEntries[i];
            ghostUIFoodData.GetComponent<Event_HW_DialogEntry>().hideEntry(hide);
        }
    }

   /// <summary>
   /// A true value hides the entries and stores 1, and false stores 0, so OnEnable and startOver
   /// can restore the choice.
   /// </summary>
   public void toggleChanged(bool newValue)
    {
        hideEntries(newValue);
        if (!newValue)
        {
            PlayerPrefs.SetInt("event_halloween_toggle01", 0);
        }
        else
        {
            PlayerPrefs.SetInt("event_halloween_toggle01", 1);
        }
    }

    /// <summary>
    /// Entries are scanned in list order and the first active one that is still locked gives the
    /// result. With thresholds 10, 25 and 50 and only the first unlocked, nextUnlock becomes "25".
    /// When all are unlocked or none is active, it stays "MAX".
    /// </summary>
    public void getNextReward()
    {
        nextUnlock = "MAX";

        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform ghostUIFoodData = allUIEntries[i];
            if (ghostUIFoodData.gameObject.activeSelf)
            {
                Event_HW_DialogEntry diaverywhere = ghostUIFoodData.GetComponent<Event_HW_DialogEntry>();
                if (!diaverywhere.unlocked)
                {
                    nextUnlock = diaverywhere.rewardData.Unlock.ToString();
                    return;
                }
            }
        }
    }





}
