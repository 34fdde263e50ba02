/*
 * Shows one Easter event reward row from GameDataEditor data: its unlock count, its text adjusted
 * by the stored egg-boost percentage, and a background colour for locked or unlocked.
 * checkForReward receives a current count. The first time that count reaches Unlock, it saves the
 * event_reward_ flag for the row's Category, recolours the row, announces the reward and grants it
 * through giveReward. giveReward dispatches on Category to event-data flags, titles, an offer
 * modifier, egg balances or the start-over dialog. The unlock state is read from PlayerPrefs once
 * and cached until resetUnlockState clears that cache.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Event_East_DialogEntry : MonoBehaviour {
    
    public Helper2 helper;

    public Text text_unlock;
    public Text text_title, text_description;
    public Image image_bgLeft, image_bgRight;
    public GameDataEditor.GDErevEasterRewardsData rewardData;
    public bool unlocked;
    /// <summary>
    /// True once the unlock flag has been read, so later calls use the cached unlocked value.
    /// </summary>
    private bool gotUnlockState;

	void Start () {
        // setContent repeats this lookup in case it is called before Start has run.
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }

    public void resetUnlockState()
    {
        gotUnlockState = false;
    }

    /// <summary>
    /// Items which can be picked up in the present get modified with the egg boost respectively.
    /// </summary>
    /// <param name="data"></param>
    public void setContent(GameDataEditor.GDErevEasterRewardsData data)
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        rewardData = data;
        // Unlock is the count that checkForReward compares against. The announcement presents it
        // as a number of opened presents.
        text_unlock.text = rewardData.Unlock.ToString();

        //check if special reward would use egg boost and modify if needed
        string[] modified = modifyWithEggBoost();
        text_title.text = modified[0];
        text_description.text = modified[1];

        setBackground();
    }

    private string[] modifyWithEggBoost()
    {
        string[] newContent = new string[] { rewardData.Name, rewardData.Description };
        //check if special reward would use egg boost and modify if needed
        if (rewardData.Category.Contains("Egg"))
        {
            // The base amount is read from the Category text starting at index 4. Integer math
            // truncates, so 7 with a 15 percent boost gives 7 × 115 / 100 = 8.
            int original = int.Parse(rewardData.Category.Substring(4));
            int currentlyEarned = PlayerPrefs.GetInt("event_easter_eggPercentage", 0);
            int modified = (original * (100 + currentlyEarned)) / 100;
            newContent[0] = rewardData.Name.Replace(original.ToString(), modified.ToString());
            newContent[1] = rewardData.Description.Replace(original.ToString(), modified.ToString());
        }
        if (rewardData.Category.Contains("oSpawner"))
        {
            int currentlyEarned = PlayerPrefs.GetInt("event_easter_eggPercentage", 0);
            int oldLight = 0, oldFull = 0;
            if (rewardData.Category == "oSpawner1")
                oldLight = 1;
            if (rewardData.Category == "oSpawner2")
                {oldLight = 3; oldFull = 1;}
            if (rewardData.Category == "oSpawner3")
                {oldLight = 5; oldFull = 3;}

            // Both counts are boosted and truncated, so oSpawner2 at 50 percent gives light 3 → 4
            // and full 1 → 1.
            int newLight = (int)((oldLight * (100f + currentlyEarned)) / 100);
            int newFull = (int)((oldFull * (100f + currentlyEarned)) / 100);
            newContent[0] = rewardData.Name;
            // The light count is matched with spaces around it and the full count just before a
            // period.
            string modified = rewardData.Description.Replace(" "+oldLight+" ", " "+newLight+" ").Replace(oldFull+".", newFull+".");
            // The wording is made plural once more than one light egg is given.
            if (newLight > 1)
            {
                modified = modified.Replace("egg when", "eggs when");
            }
            newContent[1] = modified;
        }
        
        return newContent;
    }

    private void setBackground()
    {
        if (!gotUnlockState)
        {
            unlocked = PlayerPrefs.GetInt("event_reward_" + rewardData.Category, 0) == 1;
            gotUnlockState = true;
        }

        if (unlocked)
        {
            image_bgLeft.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
            image_bgRight.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
        }
        else
        {
            image_bgLeft.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
            image_bgRight.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
        }
    }

    public void checkForReward(int current)
    {
        if (!gotUnlockState)
        {
            unlocked = PlayerPrefs.GetInt("event_reward_" + rewardData.Category, 0) == 1;
            gotUnlockState = true;
        }
        // Once unlocked, later calls skip this block, so each reward is granted at most once.
        if (!unlocked && current >= rewardData.Unlock)
        {
            print("Give reward for " + rewardData.Name);
            PlayerPrefs.SetInt("event_reward_" + rewardData.Category, 1);
            unlocked = true;
            setBackground();

            // The announcement uses the boosted name, matching the row's text.
            string[] modified = modifyWithEggBoost();
            helper.triggerAchievement("Egg Event Reward", "Opened " + rewardData.Unlock + " presents", "Unlocked the reward: '" + modified[0] + "'");

            giveReward();
        }
    }

    private void giveReward()
    {
        if (rewardData.Category == "scarecrow")
        {
            helper.eventData.reward_scarecrow = true;
        }
        else if (rewardData.Category == "present1")
        {
            helper.eventData.reward_present1 = true;
        }
        else if (rewardData.Category == "present2")
        {
            helper.eventData.reward_present2 = true;
        }
        else if (rewardData.Category == "present3")
        {
            helper.eventData.reward_present3 = true;
        }
        else if (rewardData.Category == "present4")
        {
            helper.eventData.reward_present4 = true;
        }
        else if (rewardData.Category == "pDouble")
        {
            helper.eventData.reward_presentDouble = true;
        }
        else if (rewardData.Category == "oSpawner1")
        {
            helper.eventData.reward_objectSpawner = true;
        }
        else if (rewardData.Category == "oSpawner2")
        {
            helper.eventData.reward_objectSpawner2 = true;
        }
        else if (rewardData.Category == "oSpawner3")
        {
            helper.eventData.reward_objectSpawner3 = true;
        }
        else if (rewardData.Category == "dSpawner")
        {
            helper.eventData.reward_dollarSpawner = true;
        }
        else if (rewardData.Category == "sSpawner")
        {
            helper.eventData.reward_starcoinSpawner = true;
        }
        else if (rewardData.Category.StartsWith("title"))
        {
            //has a text for every title
            string existingTitles = PlayerPrefs.GetString("wallet_eventTitles", string.Empty);
            // Titles are kept as one string separated by '<'. The separator is added only when a
            // title already exists, and the new title also becomes the active one.
            if (existingTitles.Length > 0)
            {
                existingTitles = existingTitles + "<";
            }
            existingTitles = existingTitles + rewardData.Name + " (Egg Event)";
            PlayerPrefs.SetString("wallet_eventTitles", existingTitles);
            PlayerPrefs.SetString("wallet_titleName", rewardData.Name + " (Egg Event)");

            helper.triggerAchievement("New Title", "\"" + rewardData.Name + "\"", "Golden Bricks +20");
            helper.setBalanceFlow("playerTitle", 20, "Gold");
        }
        else if (rewardData.Category == "offer")
        {
            PlayerPrefs.SetInt("event_offer_special05_mod", 1);
        }
        else if (rewardData.Category.Contains("Egg"))
        {
            // The first character selects the balance: y credits Egg1, r credits Egg2 and b
            // credits Egg3.
            string color = rewardData.Category.Substring(0, 1);
            int original = int.Parse(rewardData.Category.Substring(4));
            int currentlyEarned = PlayerPrefs.GetInt("event_easter_eggPercentage",0);
            int modified = (original * (100 + currentlyEarned)) / 100;
            if(color == "y")
                helper.setBalanceFlow(modified, "Egg1");
            if (color == "b")
                helper.setBalanceFlow(modified, "Egg3");
            if (color == "r")
                helper.setBalanceFlow(modified, "Egg2");
            print(rewardData.Category + ": " + original + " -> " + modified);
        }
        else if (rewardData.Category == "secret")
        {
            // When no start-over has happened yet, the Bucks Bunny title and 20 Gold are granted
            // as well. Both branches open the surprise dialog and show the start-over option.
            int startOver = PlayerPrefs.GetInt("event_startOverCounter", 0);
            if (startOver == 0)
            {
                helper.dialogEastPresentRewards.surpriseDialog.SetActive(true);
                string existingTitles = PlayerPrefs.GetString("wallet_eventTitles", string.Empty);
                if (existingTitles.Length > 0)
                {
                    existingTitles = existingTitles + "<";
                }
                existingTitles = existingTitles + "Bucks Bunny (Egg Event)";
                PlayerPrefs.SetString("wallet_eventTitles", existingTitles);
                PlayerPrefs.SetString("wallet_titleName", "Bucks Bunny (Egg Event)");

                helper.triggerAchievement("New Title", "\"Bucks Bunny\"", "Golden Bricks +20");
                helper.setBalanceFlow("playerTitle", 20, "Gold");

                helper.dialogEastPresentRewards.showStartOver();
            }
            else
            {
                helper.dialogEastPresentRewards.surpriseDialog.SetActive(true);
                helper.dialogEastPresentRewards.showStartOver();
            }
        }

        // With the toggle at its default of 1, entries are hidden after every grant, including
        // categories that match none of the branches.
        if (PlayerPrefs.GetInt("event_easter_toggle01", 1) == 1)
        {
            helper.dialogEastPresentRewards.hideEntries(true);
        }
    }

    /// <summary>
    /// hide an entry if you don't want to unlock it but rather be oppressed by it >.>
    /// </summary>
    /// <param name="hide"></param>
    public void hideEntry(bool hide)
    {
        if (hide)
        {
            // When hiding, only locked entries stay visible. Unhiding shows every entry.
            gameObject.SetActive(unlocked == false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
