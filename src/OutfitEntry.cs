/*
 * Drives one row in an outfit list. On each enable it reads from PlayerPrefs whether its outfit
 * kind is unlocked and the player's progress toward it, then fills the row's texts, colors and
 * toggle. Most kinds unlock through checkForReward when a tracked counter reaches counter_max.
 * Three golden kinds carry no counter and are bought with gold through buy, which passes through a
 * confirmation dialog first. Selecting an unlocked row hands the choice to the outfit dialog on
 * helper.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutfitEntry : MonoBehaviour
{
    public Helper2 helper;
    public string kind;
    public string counter_max;
    public string desc_locked;
    public string desc_unlocked;
    public int friendship_gain;
    public int gold_price;
    public Toggle toggle;
    public Text text_description;
    public Text text_unlocked;
    public Text text_friendship;
    private int status;
    private int counter_cur;
    public GameObject image_lock;
    public GameObject image_bg1;
    public GameObject image_bg2;
    public GameObject image_bg3;
    private bool goldenOutfit = false;
    /// <summary>
    /// The outfit worn now; it is used only to set this row's toggle.
    /// </summary>
    private string currentOutfit = string.Empty;

    void Start()
    {

    }

    void OnEnable()
    {
        // Looked up by scene-object name on every enable, so an object named GameManager with a
        // Helper2 component must exist.
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();

        // The dialog's value wins when it is set, so an unsaved choice in the open dialog is
        // shown. Otherwise the saved pref is used, defaulting to regular.
        if (helper.dialogOutfit.currentOutfit == string.Empty)
        {                 
           currentOutfit = PlayerPrefs.GetString("outfit_currentOutfit", "regular");  
        }
        else
        {
            currentOutfit = helper.dialogOutfit.currentOutfit;
        }
        
        getStatus();
        setContent();
    }

    void getStatus()
    {
        // These are independent checks, one per kind; a kind matching none leaves status at its
        // default 0, shown as locked. The regular outfit is always unlocked and has no counter.
        if (kind == "regular")
        {
            status = 1;
            counter_cur = 0;
        }

        if (kind == "chic")
        {
            // status is 1 once this kind's unlock flag is saved and 0 before; counter_cur holds
            // the player's progress statistic for the kind.
            status = PlayerPrefs.GetInt("outfit_janine_chic", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_highSocietyBuildings", 0);
        }

        if (kind == "sporty")
        {
            status = PlayerPrefs.GetInt("outfit_janine_sporty", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_birdsClicked", 0);
        }

        if (kind == "smart")
        {
            status = PlayerPrefs.GetInt("outfit_janine_smart", 0);
            counter_cur = PlayerPrefs.GetInt("ach_blue_studied", 0);
        }

        if (kind == "skilled")
        {
            status = PlayerPrefs.GetInt("outfit_janine_skilled", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_buildingPerfect", 0);
        }

        if (kind == "friendly")
        {
            status = PlayerPrefs.GetInt("outfit_janine_friendly", 0);
            counter_cur = PlayerPrefs.GetInt("janine_friendship", 0);
        }

        if (kind == "musically")
        {
            status = PlayerPrefs.GetInt("outfit_janine_musically", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_spins", 0);
        }

        if (kind == "diligent")
        {
            status = PlayerPrefs.GetInt("outfit_janine_diligent", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_takSuccessful", 0);
        }

        if (kind == "lovely")
        {
            status = PlayerPrefs.GetInt("outfit_janine_lovely", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_heartsSpent", 0);
        }

        if (kind == "speedy")
        {
            status = PlayerPrefs.GetInt("outfit_janine_speedy", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_speedUps", 0);
        }

        if (kind == "halloween")
        {
            status = PlayerPrefs.GetInt("outfit_janine_halloween", 0);
            counter_cur = PlayerPrefs.GetInt("event_halloween_pumpkinsKilled", 0);
        }

        if (kind == "christmas")
        {
            status = PlayerPrefs.GetInt("outfit_janine_christmas", 0);
            counter_cur = PlayerPrefs.GetInt("event_christmas_santaHappiness", 0);
        }

        if (kind == "valentine")
        {
            status = PlayerPrefs.GetInt("outfit_janine_valentine", 0);
            counter_cur = PlayerPrefs.GetInt("event_love_coupleLove", 0);
        }

        if (kind == "easter")
        {
            status = PlayerPrefs.GetInt("outfit_janine_easter", 0);
            counter_cur = PlayerPrefs.GetInt("event_easter_eggPoints", 0);
        }

        if (kind == "bee")
        {
            status = PlayerPrefs.GetInt("outfit_janine_bee", 0);
            counter_cur = PlayerPrefs.GetInt("event_bee_honey", 0);
        }

        if (kind == "icy")
        {
            status = PlayerPrefs.GetInt("outfit_janine_icy", 0);
            counter_cur = PlayerPrefs.GetInt("event_icecream_scoops", 0);
        }

        // Golden kinds read only the unlock flag. counter_cur stays 0, and goldenOutfit turns on
        // their extra layout in setContent.
        if (kind == "snowboarder")
        {
            status = PlayerPrefs.GetInt("outfit_janine_" + kind, 0);
            goldenOutfit = true;
        }

        if (kind == "catwoman")
        {
            status = PlayerPrefs.GetInt("outfit_janine_" + kind, 0);
            goldenOutfit = true;
        }

        if (kind == "bride")
        {
            status = PlayerPrefs.GetInt("outfit_janine_" + kind, 0);
            goldenOutfit = true;
        }

    }

    void setContent()
    {
        text_friendship.text = "+" + friendship_gain + " Daily\nFriendship";

        if (status == 0)
        {
            // The '#' in the description becomes the target count. With counter_max "50" and
            // progress 12, the row reads "Locked: 12 / 50".
            text_description.text = desc_locked.Replace("#", counter_max);
            text_unlocked.text = "Locked: " + counter_cur + " / " + counter_max;

            toggle.gameObject.SetActive(false);                    
        }
        else
        {
            text_description.text = desc_unlocked.Replace("#", counter_max);
            text_unlocked.text = "Unlocked";

            toggle.gameObject.SetActive(true);
            image_lock.SetActive(false);

            // All three backgrounds get the same gold tint to mark an unlocked row.
            image_bg1.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
            image_bg2.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
            image_bg3.GetComponent<Image>().color = new Color32(249, 211, 110, 255);

            if (goldenOutfit)
            {
                // Golden rows depend on hierarchy: text_unlocked's parent is shown and child index
                // 4 of the description's parent is hidden. Reordering those children changes what
                // gets hidden.
                text_unlocked.transform.parent.gameObject.SetActive(true);

                text_description.transform.parent.GetChild(4).gameObject.SetActive(false);
            }

            if (currentOutfit == kind)
            {
                toggle.isOn = true;
            }
            else
            {
                toggle.isOn = false;
            }
        }

        // For the bride outfit, a saved purchase flag replaces the text of the description
        // parent's first child with a fixed line. This runs whether or not the outfit is unlocked.
        if (kind == "bride" && PlayerPrefs.GetInt("rev_love_janine and egon forever_bought", 0) == 1)
        {
            text_description.transform.parent.GetChild(0).GetComponent<Text>().text = "Egon loved to see me in this wonderful dress at our wedding.";
        }

    }

    public void clickedToggle()
    {
        // Locked rows ignore clicks. removeAllToggles runs before this toggle is set on, so this
        // row ends up as the only one selected.
        if (status == 1)
        {
            helper.dialogOutfit.removeAllToggles();
            toggle.isOn = true;

            helper.dialogOutfit.setOutfit(kind, "inside"); 
        }
    }

    public void checkForReward(int amount)
    {
        // An entry that was never enabled has no helper or loaded status yet; running OnEnable
        // fills both and also refreshes the row.
        if (helper == null)
            OnEnable();

        // Only a still-locked entry can unlock, once amount reaches the target: counter_max "50"
        // with amount 50 unlocks. counter_max must parse as an integer or int.Parse throws, but
        // the parse runs only when status is 0.
        if (status == 0 && amount >= int.Parse(counter_max))
        {
            PlayerPrefs.SetInt("outfit_janine_" + kind, 1);
            helper.dialogOutfit.setOutfit(kind, "outside");
            helper.triggerAchievement("Fashion Icon", "New outfit unlocked", "You can now dress the " + kind + " outfit.");
            status = 1;
            helper.analytics.logEvent_progress("outfit", kind);

            // Friendship growth is recomputed after the unlock flag is saved and status updated.
            helper.dialogJanine.calculateFrienshipGrowth();
        }
    }

    public void buy()
    {
        // Purchase takes two steps. With enough gold and the safety dialog hidden, the first call
        // opens that dialog with this entry and returns. A later call while the dialog is shown
        // spends the gold and unlocks. Too little gold shows the gold-needed dialog instead.
        if (helper.checkBalance(gold_price, "Gold"))
        {
            if (!helper.shopManager.safetyDialog.activeSelf)
            {
                helper.shopManager.showSafetyDialog(this, kind, gold_price);
                return;
            }

            helper.playCashSound();
            // The price is passed negated to deduct it, under a label built from the kind.
            helper.setBalance("janine_outfit_" + kind, (double)-gold_price, "Gold");
            PlayerPrefs.SetInt("outfit_janine_" + kind, 1);
            helper.dialogOutfit.setOutfit(kind, "inside");
            helper.triggerAchievement("Fashion Icon", "New outfit unlocked", "You can now dress the " + kind + " outfit.");
            status = 1;
            helper.analytics.logEvent_progress("outfit", kind);

            helper.dialogJanine.calculateFrienshipGrowth();
        }
        else
        {
            helper.shopManager.showGoldNeededDialog();
        }       
    }  
}
