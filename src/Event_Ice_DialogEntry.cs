/*
 * Shows one reward row of an event reward list and grants that reward when its threshold is
 * reached. setContent fills the texts from a GDErevIceRewardsData entry and rewrites numbers in
 * spawner and scoop texts by the iceBoost percentage saved in PlayerPrefs. The unlock state is
 * read from PlayerPrefs once and cached until resetUnlockState. checkForReward saves the unlock,
 * tints the row and calls giveReward, which acts on the category. hideEntry hides rows that are
 * already unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Event_Ice_DialogEntry : MonoBehaviour
{
    public Helper2 helper;

    public Text text_unlock;
    public Text text_title;
    public Text text_description;
    public Image image_bgLeft;
    public Image image_bgRight;

    public GDErevIceRewardsData rewardData;
    public bool unlocked;
    /// <summary>
    /// Cache flag for the saved unlock state. Clearing it makes the next setBackground or
    /// checkForReward read PlayerPrefs again.
    /// </summary>
    private bool gotUnlockState;

    private void Start()
    {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }
    public void resetUnlockState()
    {
        gotUnlockState = false;
    }

    public void setContent(GDErevIceRewardsData data)
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        rewardData = data;
        text_unlock.text = rewardData.Unlock.ToString();
        text_title.text = rewardData.Name;
        text_description.text = rewardData.Description;
        if (rewardData.Category.StartsWith("oSpawner") == true)
        {
            text_description.text = modifySpawner();
        }
        if (rewardData.Category.StartsWith("ice") == true)
        {
            string[] newContent = modifyScoops();
            text_title.text = newContent[0];
            text_description.text = newContent[1];
        }
        setBackground();
    }


    /// <summary>
    /// Scales the numbers quoted in a spawner description by iceBoost percent, truncating. Example:
    /// with boost 50, oSpawner2 changes " 6 " to " 9 " and "2." to "3.". Categories without a
    /// listed number keep 0, so their replacement changes nothing.
    /// </summary>
    private string modifySpawner()
    {
        int iceBoost = PlayerPrefs.GetInt("event_icecream_iceBoost", 0);
        int original = 0;
        int extra = 0;
        if (rewardData.Category == "oSpawner1") original = 2;
        if (rewardData.Category == "oSpawner2")
        {
            original = 6;
            extra = 2;
        }
        if (rewardData.Category == "oSpawner3")
        {
            original = 10;
            extra = 6;
        }
        int moddedOriginal = (int)(original * (100f + iceBoost) / 100f);
        int moddedExtra = (int)(extra * (100f + iceBoost) / 100f);

        return rewardData.Description.Replace(" " + original + " ", " " + moddedOriginal + " ").Replace(extra + ".", moddedExtra + ".");
    }

    private string[] modifyScoops()
    {
        int iceBoost = PlayerPrefs.GetInt("event_icecream_iceBoost", 0);
        // The category is "ice", one kind letter, then the amount. Example: "iceA12" gives 12.
        int original = int.Parse(rewardData.Category.Substring(4));

        // The cast truncates: 12 with boost 25 gives 15, and 7 with boost 25 gives 8.75, which
        // becomes 8.
        int moddedOriginal = (int)(original * (100f + iceBoost) / 100f);

        string[] retValue = { string.Empty, string.Empty };
        retValue[0] = rewardData.Name.Replace(original + " ", moddedOriginal + " ");
        retValue[1] = rewardData.Description.Replace(" " + original + " ", " " + moddedOriginal + " ");
        return retValue;
    }

    private void setBackground()
    {
        if (gotUnlockState == false)
        {
            unlocked = PlayerPrefs.GetInt("event_reward_" + rewardData.Category, 0) == 1;
            gotUnlockState = true;
        }
        if (unlocked == true)
        {
            image_bgLeft.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
            image_bgRight.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
        }
        else {
            image_bgLeft.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
            image_bgRight.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
        }
    }

    public void checkForReward(int current)
    {
        if (gotUnlockState == false)
        {
            unlocked = PlayerPrefs.GetInt("event_reward_" + rewardData.Category, 0) == 1;
            gotUnlockState = true;
        }
        // Grants the reward only once, and only when the count has reached the Unlock threshold.
        if (unlocked == false && current >= rewardData.Unlock)
        {
            //save reward - needs to be visible even during restart
            print("Give reward for " + rewardData.Name);
            // The unlock is saved before the reward is granted, so it stays recorded.
            PlayerPrefs.SetInt("event_reward_" + rewardData.Category, 1);
            unlocked = true;
            setBackground();

            helper.triggerAchievement("Ice Event Reward", "Opened " + rewardData.Unlock + " presents", "Unlocked the reward: '" + text_title.text + "'");

            giveReward();
        }
    }
    private void giveReward()
    {
        if (rewardData.Category == "scarecrow") helper.eventData.reward_scarecrow = true;
        if (rewardData.Category == "present1") helper.eventData.reward_present1 = true;
        if (rewardData.Category == "present2") helper.eventData.reward_present2 = true;
        if (rewardData.Category == "present3") helper.eventData.reward_present3 = true;
        if (rewardData.Category == "present4") helper.eventData.reward_present4 = true;
        if (rewardData.Category == "pDouble") helper.eventData.reward_presentDouble = true;
        if (rewardData.Category == "oSpawner1") helper.eventData.reward_objectSpawner = true;
        if (rewardData.Category == "oSpawner2") helper.eventData.reward_objectSpawner2 = true;
        if (rewardData.Category == "oSpawner3") helper.eventData.reward_objectSpawner3 = true;
        if (rewardData.Category == "dSpawner") helper.eventData.reward_dollarSpawner = true;
        if (rewardData.Category == "sSpawner") helper.eventData.reward_starcoinSpawner = true;

        // Titles are appended to a "<"-separated list and become the current title, and the player
        // gets 20 Gold.
        if (rewardData.Category.StartsWith("title"))
        {
            string titlesReal = PlayerPrefs.GetString("wallet_eventTitles", string.Empty);
            if (titlesReal.Length > 0) titlesReal += "<";
            titlesReal += rewardData.Name + " (Icecream Event)";
            PlayerPrefs.SetString("wallet_eventTitles", titlesReal);
            PlayerPrefs.SetString("wallet_titleName", rewardData.Name + " (Icecream Event)");
            helper.triggerAchievement("New Title", "\"" + rewardData.Name + "\"", "Golden Bricks +20");
            helper.setBalanceFlow("playerTitle", 20.0, "Gold");
        }

        if (rewardData.Category == "offer") PlayerPrefs.SetInt("event_offer_special07_mod", 1);

        if (rewardData.Category.StartsWith("ice"))
        {
            string kind = rewardData.Category.Substring(3, 1);
            int original = int.Parse(rewardData.Category.Substring(4));
            int iceBoost = PlayerPrefs.GetInt("event_icecream_iceBoost", 0);
            float factor = (100f + iceBoost) / 100f;
            // Uses the same boost and truncation as modifyScoops, so the amount paid matches the
            // number shown in the row.
            helper.setBalanceFlow((int)(original * factor), "Ice" + kind);
        }

        if (rewardData.Category == "secret")
        {
            int number = PlayerPrefs.GetInt("event_startOverCounter", 0);
            // On a start-over counter of 0, the secret reward also grants a title. Every run shows
            // the surprise dialog and the start-over option.
            if (number == 0)
            {
                helper.dialogIcePresentRewards.surpriseDialog.SetActive(true);
                string titlesReal = PlayerPrefs.GetString("wallet_eventTitles", string.Empty);
                if (titlesReal.Length > 0) titlesReal += "<";
                titlesReal += "The Iceman" + " (Icecream Event)";
                PlayerPrefs.SetString("wallet_eventTitles", titlesReal);
                PlayerPrefs.SetString("wallet_titleName", "The Iceman" + " (Icecream Event)");
                helper.triggerAchievement("New Title", "\"The Iceman\"", "Golden Bricks +20");


                helper.setBalanceFlow("playerTitle", 20.0, "Gold");
                helper.dialogIcePresentRewards.showStartOver();
            }
            else
            {
                helper.dialogIcePresentRewards.surpriseDialog.SetActive(true);
                helper.dialogIcePresentRewards.showStartOver();
            }
        }

        // When the toggle is unset it counts as on, and unlocked rows are hidden after each grant.
        if (PlayerPrefs.GetInt("event_ice_toggle01", 1) == 1)
        {
            helper.dialogIcePresentRewards.hideEntries(true);
        }
    }
    public void hideEntry(bool hide)
    {
        if (hide == true)
        {
            // With hide true only locked rows stay visible, and with false every row is shown.
            gameObject.SetActive(!unlocked);
        }
        else {
            gameObject.SetActive(true);
        }

    }

}
