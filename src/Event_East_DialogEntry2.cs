/*
 * Shows one egg reward row and grants its reward once the counter passed to checkForReward reaches
 * the row's Unlock threshold. The unlock flag is stored in PlayerPrefs under
 * "event_easter_reward_" plus the reward's Category. It is read once, cached, and reused until
 * resetUnlockState clears the cache. setContent fills the texts and colours the background from
 * that flag. checkForReward saves the unlock, recolours the row, raises an achievement, and then
 * giveReward picks the payout from the Category text. hideEntry lets the owning list hide rows
 * that are already unlocked.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Event_East_DialogEntry2 : MonoBehaviour
{
    /// <summary>
    /// Looked up from the "GameManager" object when not assigned; setContent repeats the lookup so
    /// a call made before Start still finds it.
    /// </summary>
    public Helper2 helper;

    public Text text_unlock;
    public Text text_title;
    public Text text_description;
    public Image image_bgLeft;
    public Image image_bgRight;

    public GDErevEggRewardsData rewardData;

    /// <summary>
    /// Cached copy of the stored unlock flag, valid only while gotUnlockState is true.
    /// </summary>
    private bool unlocked;
    private bool gotUnlockState;


    private void Start()
    {
        if (helper == null)
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }

    public void resetUnlockState()
    {
        // Makes the next setBackground or checkForReward read PlayerPrefs again instead of using
        // the cached flag.
        gotUnlockState = false;
    }

    public void setContent(GDErevEggRewardsData data)
    {
        if (helper == null)
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();

        rewardData = data;

        text_unlock.text = rewardData.Unlock.ToString();
        text_title.text = rewardData.Name;
        text_description.text = rewardData.Description;

        setBackground();
    }

    private void setBackground()
    {
        // Get state
        if (!gotUnlockState)
        {
            unlocked = PlayerPrefs.GetInt("event_easter_reward_" + rewardData.Category, 0) == 1;
            gotUnlockState = true;
        }

        // Unlocked rows get the stronger yellow (249, 211, 110) and locked rows the pale one (255,
        // 237, 191); both halves always get the same colour.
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
        // Get state
        if (!gotUnlockState)
        {
            unlocked = PlayerPrefs.GetInt("event_easter_reward_" + rewardData.Category, 0) == 1;
            gotUnlockState = true;
        }

        // Grants at most once per reward, because the flag is cached and saved after the grant.
        // Example: with Unlock 50, a count of 49 does nothing, 50 grants, and 60 afterwards does
        // nothing.
        if (!unlocked && current >= rewardData.Unlock)
        {
            print("Give reward for " + rewardData.Name);

            // Saved under the same key setBackground reads, so the row still shows as unlocked
            // after a cache reset.
            PlayerPrefs.SetInt("event_easter_reward_" + rewardData.Category, 1);
            unlocked = true;
            setBackground();

            // Trigger Achievement
            helper.triggerAchievement("Egg Reward", "Raised egg points to " + rewardData.Unlock, "Unlocked the reward: '" + rewardData.Name + "'");

            // Give Reward
            giveReward();
        }
    }

    private void giveReward()
    {
        // Category is a kind followed by an amount: "gold10" gives 10 via Substring(4), and
        // "spins3" gives 3 wheel spins. int.Parse throws a FormatException when the suffix is not
        // a whole number.
        if (rewardData.Category.StartsWith("gold"))
        {
            int amount = int.Parse(rewardData.Category.Substring(4));
            // Source is "eventEaster"
            helper.setBalanceFlow("eventEaster", amount, "Gold");
        }
        else if (rewardData.Category.StartsWith("spins"))
        {
            int amount = int.Parse(rewardData.Category.Substring(5));
            helper.setBalanceFlow(amount, "Wheel");
        }
        else if (rewardData.Category.StartsWith("adskips"))
        {
            int amount = int.Parse(rewardData.Category.Substring(7));
            helper.setBalanceFlow(amount, "AdSkips");
        }
        else if (rewardData.Category.StartsWith("dice"))
        {
            int amount = int.Parse(rewardData.Category.Substring(4));
            helper.setBalanceFlow(amount, "Key");
        }
        else if (rewardData.Category.StartsWith("hearts"))
        {
            int amount = int.Parse(rewardData.Category.Substring(6));
            helper.setBalanceFlow(amount, "Heart");
        }
        else if (rewardData.Category.StartsWith("bonus"))
        {
            int amount = int.Parse(rewardData.Category.Substring(5));
            PlayerPrefs.SetInt("prestige_bonus_event", amount);
            helper.prestige.updatePrestigeBonus();
        }
        else if (rewardData.Category.StartsWith("boost"))
        {
            // New growth boosts
            helper.setBalanceFlow(1, rewardData.Category.UppercaseFirst());
        }
        else if (rewardData.Category.StartsWith("time"))
        {
            // For "time2h" the suffix "2h" is appended, granting one "TimeSaver2h".
            string type = rewardData.Category.Substring(4);
            helper.setBalanceFlow(1, "TimeSaver" + type);
        }
        else if (rewardData.Category == "outfit")
        {
            // 10.1.4
            PlayerPrefs.SetInt("outfit_janine_easter", 1);
            helper.dialogJanine.calculateFrienshipGrowth();
        }
        else if (rewardData.Category.StartsWith("expansion"))
        {
            // Show second header menu
            helper.dialogEastEggRewards.clickable_setHeader_eggs();
        }
        else if (rewardData.Category.StartsWith("gift"))
        {
            // Show second header menu
            helper.dialogEastEggRewards.clickable_setHeader_presents();
        }
        else if (rewardData.Category == "exchange")
        {
            // Show second header menu
            helper.dialogEastEggRewards.clickable_setHeader_exchanger();
        }
        else if (rewardData.Category.StartsWith("present"))
        {
            int amount = int.Parse(rewardData.Category.Substring(7));
            helper.eventData.startParty(amount);
        }
        else if (rewardData.Category.StartsWith("multi"))
        {
            // "multi20" stores 20 as the event multiplier before the order reward display is
            // refreshed.
            PlayerPrefs.SetInt("event_easter_multiplier", int.Parse(rewardData.Category.Substring(5)));

            // Update order reward
            helper.dialogEastEggRewards.order_updateReward();
        }
        else if (rewardData.Category.Contains("Daily"))
        {
            // Possiblity of special color from daily claim
            string color = rewardData.Category.Substring(0, 1);
            // A colour letter, then "Daily", then an amount: "yDaily50" yields colour "y" and
            // amount 50 from Substring(6), saved as "event_easter_daily_y". Only categories that
            // none of the earlier prefix tests matched reach this Contains test.
            int amount = int.Parse(rewardData.Category.Substring(6));
            PlayerPrefs.SetInt("event_easter_daily_" + color, amount);
        }
        else if (rewardData.Category.StartsWith("drboost"))
        {
            // New growth boosts
            int amount = int.Parse(rewardData.Category.Substring(7));
            helper.shop.boostFooter_addDays(amount);
        }
        else if (rewardData.Category.StartsWith("rooster"))
        {
            // rooster2 and rooster4 set the stored use limit to 7 and 10, and rooster3 and
            // rooster5 set the time reduction to 13 and 16. Any other rooster category writes
            // nothing and only refreshes the presents header.
            if (rewardData.Category == "rooster2")
            {
                PlayerPrefs.SetInt("event_easter_rooster_uses_max", 7);
            }
            if (rewardData.Category == "rooster3")
            {
                PlayerPrefs.SetInt("event_easter_rooster_reduceTime", 13);
            }
            if (rewardData.Category == "rooster4")
            {
                PlayerPrefs.SetInt("event_easter_rooster_uses_max", 10);
            }
            if (rewardData.Category == "rooster5")
            {
                PlayerPrefs.SetInt("event_easter_rooster_reduceTime", 16);
            }

            // Update Rooster Info
            helper.dialogEastEggRewards.clickable_setHeader_presents();
        }

        // Hide Completed Rewards
        if (PlayerPrefs.GetInt("event_easter_toggle02", 1) == 1)
            helper.dialogEastEggRewards.hideEntries(true);
    }

    public void hideEntry(bool hide)
    {
        // With hide set, only locked rows stay active; without it, every row is shown.
        if (hide)
        {
            // Keep only if not unlock
            gameObject.SetActive(!unlocked);
        }
        else
        {
            // Always show
            gameObject.SetActive(true);
        }
    }
}
