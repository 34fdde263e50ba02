/*
 * Runs an event dialog where clicks spend sweet counters stored in PlayerPrefs to fill a quota for
 * a randomly described kid, and completed kids unlock the reward entries listed in the menu. All
 * progress lives in PlayerPrefs keys rather than fields, so every method reads the stored value,
 * changes it and writes it back before redrawing. startFromHelper loads the reward data and binds
 * it to the child transforms of menuContent, while OnEnable and reloadDialog redraw the headers. A
 * click or a long press goes from buttonDown through cr_slowUpdate to clickable_Currency, which
 * spends the cost, may feed a special sweet tier, and passes the earned points to
 * flavour_checkKids. That method advances the kid count, calls checkForReward on the entries and,
 * once the first truck reward is set, fills the refiller counter that clickable_refillerUsed and
 * clickable_exchangerUsed spend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_HalloweenRewards2 : MonoBehaviour
{
    public Helper2 helper;
    /// <summary>
    /// Filled in startFromHelper; initializeRewards pairs it with allUIEntries index by index.
    /// </summary>
    List<GameDataEditor.GDErevHalloween2RewardsData> allRewards;
    /// <summary>
    /// Rebuilt by getAllUIEntries. Every entry must carry an Event_HW_DialogEntry2 component,
    /// because the loops below fetch it without a null check.
    /// </summary>
    public List<Transform> allUIEntries;
    public Transform menuContent;
    /// <summary>
    /// Shows the number of completed kids, which is stored under event_hw_kids.
    /// </summary>
    public Text text_counter;

    #region clicker
    /// <summary>
    /// Base sweets A to D only show counts. E to H are special tiers, and each has a root object, a
    /// flag that clickable_setHeader sets to 1 once the tier is unlocked, and a footer showing
    /// progress.
    /// </summary>
    public Image image_A;
    public Text text_A_header;
    public Image image_B;
    public Text text_B_header;
    public Image image_C;
    public Text text_C_header;
    public Image image_D;
    public Text text_D_header;
    public GameObject object_E;
    /// <summary>
    /// Nothing in this class sets it back to 0. clickable_setNewSweets sums it with the other three
    /// flags, and clickable_Currency checks it to route spent A sweets into the sE counter.
    /// </summary>
    public int E_active;
    public Image image_E;
    public Text text_E_footer;
    public GameObject object_F;
    public int F_active;
    public Image image_F;
    public Text text_F_footer;
    public GameObject object_G;
    public int G_active;
    public Image image_G;
    public Text text_G_footer;
    public GameObject object_H;
    public int H_active;
    public Image image_H;
    public Text text_H_footer;
    public GameObject go_allExchanger;
    public Image image_refiller;
    public Image image_exchange;
    public GameObject object_sweets2;
    /// <summary>
    /// The number shown is 4 minus the count of unlocked special tiers; see clickable_setNewSweets.
    /// </summary>
    public GameObject uberDummy1, uberDummy2, uberDummy3;
    #endregion
    #region present
    public GameObject go_allTrucks;
    public GameObject go_truck1;
    public GameObject go_truck2;
    public GameObject go_truck3;
    /// <summary>
    /// Not assigned in this class. Values 1 to 3 make clickable_collectPresent forward to go_truck1
    /// to go_truck3, and any other value does nothing.
    /// </summary>
    public int present_currentlyOpen;
    #endregion
    #region kids
    public Text text_kidsFlavour;
    string[] flavour_names = new string[] { "Fabian", "Cruz", "Graig", "Junior", "Errol", "Preston", "Bradford", "Carmelo", "Mose", "Ryan", "Vince", "Bryon", "Ronald", "Archie", "Nigel", "Tod", "Rubin", "Duncan", "Moshe", "Jerald", "Elwood", "Emerson", "Deshawn", "Freddy", "Benedict", "Lonnie", "Boris", "Sergio", "Forrest", "Matthew", "Scottie", "Dorsey", "Jamaal", "Eric", "Nelson", "Alonso", "Mario", "Trevor", "Zachary", "Cristopher", "Hal", "Cliff", "Kraig", "Elliot", "Russel", "Pat", "Jermaine", "Vincenzo", "Leandro", "Hershel", "Lacy", "Manuel", "Josef", "Bradford", "Ben", "Lance", "Leonel", "Duane", "Gale", "Hyman", "Brendon", "Sidney", "Harley", "Alphonse", "Jeffry", "Robby", "Carroll", "Tommy", "Reed", "Kenton", "Darrin", "Linwood", "Peter", "Harris", "Daron", "Loren", "Andrea", "Judi", "Liza", "Katelyn", "Catheryn", "Milda", "Dulcie", "Hellen", "Tonita", "Brittani", "Inge", "Muoi", "Shelli", "Britni", "Sheron", "Tamatha", "Randa", "Debera", "Sophia", "Ming", "Zita", "Star", "Tatiana", "Myrl", "Eda", "Adria", "Krystina", "Paulette", "Shin", "Estelle", "Belinda", "Danika", "Imelda", "Lizzette", "Bridgette", "Jannet", "Wanda", "Deonna", "Betsy", "Inocencia", "Lamonica", "America", "Shay", "Fidelia", "Joeann", "Merrie", "Minnie", "Chery", "Marcelene", "Livia", "Syble", "Juliet", "Yael", "Nicola", "Nicholle", "Kanesha", "Arlette", "Eleonor", "Samara", "Nakia", "Shanelle", "Tanya", "Tasha", "Carolina", "Marcelina", "Iesha", "Brianne", "Rebeca", "Leatha", "Darcie", "Julie", "Tatiana", "Anne", "Lillie", "Caroyln", "Aracely", "Kayce", "Josefina", "Dalene", "Brandee", "Bobette", "Ligia", "Leonia", "Kandice", "Corrine", "Kanisha", "Marcelene", "Loree", "Miyoko", "Florida", "Shellie", "Sheena", "Raguel", "Nancey", "Zofia", "Lonna", "Berenice", "Aide", "Tanna", "Keturah", "Ramonita", "Karena", "Gabriela", "Kortney", "Daniele", "Edna" };
    string[] flavour_adjectives = new string[] { "a cute", "a strange", "an imposing", "an inventive", "a classic", "a creepy", "a spooky", "an odd", "a creative", "an oversized", "a colorful", "an authentic", "a bizarre", "a lovely", "a patched-up" };
    string[] flavour_dresses = new string[] { "lion", "T-Rex", "cat", "dalmatian", "zombie", "mummy", "werewolf", "ninja warrior", "batman", "knight", "pumpkin", "mermaid", "leopard", "vampire", "Optimus Prime", "Captain Kirk", "ghost", "Garfield", "Ace Ventura", "scarecrow", "bigfoot", "skeleton", "Austin Powers", "Frankenstein", "Shrek", "Mrs. Doubtfire", "Sherlock Holmes", "E.T.", "Harry Potter", "wizard", "Darth Vader", "penguin", "Marvel Avengers", "Spider-Man", "Clown", "Beetlejuice", "Ghostbusters", "Grizzly", "superhero", "gorilla", "unicorn", "Wookiee", "Devil", "Buzz Lightyear", "Doc Brown", "Sky Tower", "Idle Mayor", "Sheldon Cooper", "Peggy Bundy", "Eric Cartman", "Barney Stinson", "Mr. Bean", "Frank Drebin", "Steve Urkel", "Ned Flanders", "Adrian Monk", "Scooby-Doo", "Lady Gaga", "Adam Sandler", "Charlie Sheen" };
    /// <summary>
    /// flavour_getText indexes this array only up to the tower height stored in rev_maxTower,
    /// capped at these ten entries.
    /// </summary>
    string[] flavour_levels = new string[] { "1st", "2nd", "3rd", "4th", "5th", "6th", "7th", "8th", "9th", "10th" };
    #endregion

    #region clickable

    //below first tier
    public Toggle toggle2Graphic;

    //below clicker
    public Toggle toggle3Graphic;
    /// <summary>
    /// When true, clickable_Currency spends the whole stock in one click instead of one cost's
    /// worth. The value is mirrored to event_halloween_toggle03.
    /// </summary>
    bool toggle3Active;

    /// <summary>
    /// Order matters here: allRewards and allUIEntries must exist before initializeRewards binds
    /// them, and the toggle restore below calls hideEntries, which walks allUIEntries.
    /// flavour_checkKids(0, 0) adds nothing to any counter; it only redraws the kid line and draws
    /// and saves a description if none is stored.
    /// </summary>
    public void startFromHelper()
    {
        allRewards = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevHalloween2RewardsData>();
        getAllUIEntries();
        initializeRewards();
        clickable_setHeader_trucks();
        flavour_checkKids(0, 0);

        // Passing each saved toggle back through toggle2Changed or toggle3Changed re-applies its
        // effect (entry hiding, collect-all mode) and rewrites the same stored value.
        int myInt = PlayerPrefs.GetInt("event_halloween_toggle02", 0);
        if (myInt == 0)
        {
            toggle2Changed(false);
        } else
        {
            toggle2Changed(true);
        }
        myInt = PlayerPrefs.GetInt("event_halloween_toggle03", 0);
        if (myInt == 0)
        {
            toggle3Changed(false);
        } else
        {
            toggle3Changed(true);
        }
    }

    /// <summary>
    /// Redraws every header from PlayerPrefs each time the dialog opens. It then syncs both Toggle
    /// graphics to the saved state and reapplies that state.
    /// </summary>
    public void OnEnable()
    {
        setHeader();
        clickable_setHeader();

        bool myBool = (PlayerPrefs.GetInt("event_halloween_toggle02", 0) == 1);
        toggle2Graphic.isOn = myBool;
        toggle2Changed(myBool);

        myBool = (PlayerPrefs.GetInt("event_halloween_toggle03", 0) == 1);
        toggle3Graphic.isOn = myBool;
        toggle3Changed(myBool);

        helper.flagManager.removeFlag("hw_menuButton2");
    }

    private void setHeader()
    {
        int myValue = PlayerPrefs.GetInt("event_hw_kids", 0);
        text_counter.text = myValue.ToString();
    }

    /// <summary>
    /// Keeps the child order, and that order decides which reward each entry shows. Children whose
    /// names do not start with "Hallo" are skipped.
    /// </summary>
    public void getAllUIEntries()
    {
        allUIEntries = new List<Transform>();
        for (int i = 0; i < menuContent.childCount; i++)
        {
            Transform myTransform = menuContent.GetChild(i);
            if (myTransform.name.StartsWith("Hallo"))
            {
                allUIEntries.Add(myTransform);
            }
        }
    }

    public void initializeRewards()
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            var myUIEntry = allUIEntries[i];
            // Entries past the end of allRewards are hidden; with 12 entries and 10 rewards,
            // indices 10 and 11 are hidden. Rewards beyond the entry count get no entry at all.
            if (i > allRewards.Count - 1)
            {
                myUIEntry.gameObject.SetActive(false);
            }
            else
            {
                myUIEntry.gameObject.SetActive(true);
                myUIEntry.GetComponent<Event_HW_DialogEntry2>().resetUnlockState();
                myUIEntry.GetComponent<Event_HW_DialogEntry2>().setContent(allRewards[i]);
            }
        }
    }

    /// <summary>
    /// Passes the completed-kid count to each active entry, so entries hidden for lack of a reward
    /// are skipped. flavour_checkKids calls this once per completed kid.
    /// </summary>
    public void checkForReward()
    {
        int myValue = PlayerPrefs.GetInt("event_hw_kids", 0);
        text_counter.text = myValue.ToString();
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            var myUIEntry = allUIEntries[i];
            if (myUIEntry.gameObject.activeSelf)
            {
                myUIEntry.GetComponent<Event_HW_DialogEntry2>().checkForReward(myValue);
            }
        }
    }

    /// <summary>
    /// Applies to every entry, including those that initializeRewards deactivated.
    /// </summary>
    public void hideEntries(bool hide)
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            var myUIEntry = allUIEntries[i];
            myUIEntry.GetComponent<Event_HW_DialogEntry2>().hideEntry(hide);
        }
    }

    /// <summary>
    /// Stores 1 or 0 under event_halloween_toggle02 so that startFromHelper and OnEnable can
    /// restore the setting.
    /// </summary>
    public void toggle2Changed(bool newValue)
    {
        hideEntries(newValue);
        if (newValue == false)
        {
            PlayerPrefs.SetInt("event_halloween_toggle02", 0);

        }
        else
        {
            PlayerPrefs.SetInt("event_halloween_toggle02", 1);
        }
    }

    public void toggle3Changed(bool newValue)
    {
        toggle3Active = newValue;
        if (newValue == false)
        {
            PlayerPrefs.SetInt("event_halloween_toggle03", 0);

        }
        else
        {
            PlayerPrefs.SetInt("event_halloween_toggle03", 1);
        }
    }

    #endregion

    #region clickable

    /// <summary>
    /// The four special tiers must be refreshed before clickable_setNewSweets, because those calls
    /// set the E_active to H_active flags that it sums.
    /// </summary>
    public void clickable_setHeader()
    {
        clickable_setHeader("A");
        clickable_setHeader("B");
        clickable_setHeader("C");
        clickable_setHeader("D");
        clickable_setHeader("sE");
        clickable_setHeader("sF");
        clickable_setHeader("sG");
        clickable_setHeader("sH");
        clickable_setHeader("refiller");
        clickable_setNewSweets();
        clickable_setHeader_trucks();
    }

    /// <summary>
    /// Shows 4 minus activeNew dummies: with one tier unlocked all three are shown, and with four
    /// none are. With activeNew 0 the whole object_sweets2 group is hidden and the dummies keep
    /// their previous state.
    /// </summary>
    public void clickable_setNewSweets()
    {
        int activeNew = E_active + F_active + G_active + H_active;
        print("clickable_setHeader newSweets " + activeNew);
        if (activeNew == 0)
        {
            object_sweets2.SetActive(false);
        }
        else
        {
            object_sweets2.SetActive(true);

            if (activeNew == 1)
            {
                uberDummy1.SetActive(true);
                uberDummy2.SetActive(true);
                uberDummy3.SetActive(true);
            }
            if (activeNew == 2)
            {
                uberDummy1.SetActive(true);
                uberDummy2.SetActive(true);
                uberDummy3.SetActive(false);
            }
            if (activeNew == 3)
            {
                uberDummy1.SetActive(true);
                uberDummy2.SetActive(false);
                uberDummy3.SetActive(false);
            }
            if (activeNew == 4)
            {
                uberDummy1.SetActive(false);
                uberDummy2.SetActive(false);
                uberDummy3.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Colours the tile gold when the stored count reaches the kind's cost and pale otherwise.
    /// Special kinds (prefix "s") get a two-line footer, such as "Not ready\n12/30" for sE. Base
    /// kinds get one line, such as "7 Bears", because their cost is 1.
    /// </summary>
    private void clickable_setBackground(string kind, Image image, Text text)
    {
        int myValue = PlayerPrefs.GetInt("event_hw_sweets" + kind, 0);
        int target = clickable_getTarget(kind);

        if (myValue >= target)
        {
            image.color = new Color32(249, 211, 110, 255);
            if (kind.StartsWith("s"))
            {
                text.text = "Give Sweets\n" + myValue + "/" + target;
            }
        }
        else
        {
            image.color = new Color32(255, 237, 191, 255);
            if (kind.StartsWith("s"))
            {
                text.text = "Not ready\n" + myValue + "/" + target;
            }
        }
        if (!kind.StartsWith("s"))
        {
            text.text = myValue + " " + clickable_getName(kind);
        }
    }

    /// <summary>
    /// Returns the cost of one conversion. Special tiers get cheaper from sE (30) to sH (15) while
    /// paying more per conversion in clickable_Currency. Every other kind, including A to D, costs
    /// 1.
    /// </summary>
    private int clickable_getTarget(string kind)
    {
        if (kind == "sE")
        {
            return 30;
        }
        else if (kind == "sF")
        {
            return 25;
        }
        else if (kind == "sG")
        {
            return 20;
        }
        else if (kind == "sH")
        {
            return 15;
        }
        else
        {
            return 1;
        }
    }

    private string clickable_getName(string kind)
    {
        if (kind == "A")
        {
            return "Candies";
        }
        else if (kind == "B")
        {
            return "Bears";
        }
        else if (kind == "C")
        {
            return "Beans";
        }
        else if (kind == "D")
        {
            return "Chocol.";
        }
        else if (kind == "sE")
        {
            return "Toffees";
        }
        else if (kind == "sF")
        {
            return "Sour Rings";
        }
        else if (kind == "sG")
        {
            return "Giant Beans";
        }
        else if (kind == "sH")
        {
            return "White Choc.";
        }

        else
        {
            return "failure";
        }
    }

    /// <summary>
    /// Uses independent ifs, so an unknown kind changes nothing. For a special tier the unlock key
    /// is "event_hw_reward_sSweets" plus the kind, for example "event_hw_reward_sSweetssE". While
    /// that key is unset, the tile is hidden and its footer is not refreshed.
    /// </summary>
    public void clickable_setHeader(string kind)
    {
        if (kind == "A")
        {
            clickable_setBackground(kind, image_A, text_A_header);
        }

        if (kind == "B")
        {
            clickable_setBackground(kind, image_B, text_B_header);
        }

        if (kind == "C")
        {
            clickable_setBackground(kind, image_C, text_C_header);
        }

        if (kind == "D")
        {
            clickable_setBackground(kind, image_D, text_D_header);
        }

        if (kind == "sE")
        {
            if (PlayerPrefs.GetInt("event_hw_reward_sSweets" + kind, 0) == 1)
            {
                object_E.SetActive(true);
                E_active = 1;
                clickable_setBackground(kind, image_E, text_E_footer);
            }
            else
            {
                object_E.SetActive(false);
            }
        }

        if (kind == "sF")
        {
            if (PlayerPrefs.GetInt("event_hw_reward_sSweets" + kind, 0) == 1)
            {
                object_F.SetActive(true);
                F_active = 1;
                clickable_setBackground(kind, image_F, text_F_footer);
            }
            else
            {
                object_F.SetActive(false);
            }
        }

        if (kind == "sG")
        {
            if (PlayerPrefs.GetInt("event_hw_reward_sSweets" + kind, 0) == 1)
            {
                object_G.SetActive(true);
                G_active = 1;
                clickable_setBackground(kind, image_G, text_G_footer);
            }
            else
            {
                object_G.SetActive(false);
            }
        }

        if (kind == "sH")
        {
            if (PlayerPrefs.GetInt("event_hw_reward_sSweets" + kind, 0) == 1)
            {
                object_H.SetActive(true);
                H_active = 1;
                clickable_setBackground(kind, image_H, text_H_footer);
            }
            else
            {
                object_H.SetActive(false);
            }
        }

        // The exchanger group appears only after the first truck reward. The cost grows by 350 per
        // use and drops by 20% with the second truck reward: after 2 uses it is 1500 + 700 = 2200,
        // or (int)(2200 * 0.8) = 1760. clickable_refillerUsed and clickable_exchangerUsed repeat
        // this formula, so all three must stay in step.
        if (kind == "refiller")
        {
            if (PlayerPrefs.GetInt("event_hw_reward_truck1", 0) == 0)
            {
                go_allExchanger.SetActive(false);
            }
            else
            {
                go_allExchanger.SetActive(true);

                int target = 1500;
                target += PlayerPrefs.GetInt("event_hw_refiller_count", 0) * 350;
                if (PlayerPrefs.GetInt("event_hw_reward_truck2", 0) == 1)
                {
                    target = (int)(target * 0.8f);
                }
                int myValue = PlayerPrefs.GetInt("event_hw_refiller", 0);
                if (myValue >= target)
                {
                    image_refiller.color = new Color32(249, 211, 110, 255);
                    image_exchange.color = new Color32(249, 211, 110, 255);
                }
                else
                {
                    image_refiller.color = new Color32(255, 237, 191, 255);
                    image_exchange.color = new Color32(255, 237, 191, 255);
                }
                // Expects the first child of image_refiller to carry the Text label.
                image_refiller.transform.GetChild(0).GetComponent<Text>().text = "Refill your Sweets Suppliers\n" + myValue + "/" + target;
                // The exchange button has its own unlock flag, separate from the refiller it sits
                // beside.
                if (PlayerPrefs.GetInt("event_hw_reward_exchange", 0) == 0)
                {
                    image_exchange.gameObject.SetActive(false);
                }
                else
                {
                    image_exchange.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Adds to a special tier's stock without checking that the tier is unlocked; the caller checks
    /// E_active to H_active first. It then redraws that tier's tile.
    /// </summary>
    public void countSpecial(string kind, int rewardMulti)
    {
        int myValue = PlayerPrefs.GetInt("event_hw_sweets" + kind, 0);
        myValue += rewardMulti;
        PlayerPrefs.SetInt("event_hw_sweets" + kind, myValue);
        clickable_setHeader(kind);
    }

    /// <summary>
    /// Does nothing while the stock is below the cost. In single mode it spends one cost and scores
    /// the kind's base value once. In collect-all mode, B with 7 in stock gives add = 2 * 7 = 14,
    /// rewardMulti 7 and a stock of 0. For sE with 75 in stock, the loop spends 30 twice, leaving
    /// 15, so rewardMulti is 2 and add = 5 * 2 = 10.
    /// </summary>
    public void clickable_Currency(string kind)
    {
        int myValue = PlayerPrefs.GetInt("event_hw_sweets" + kind, 0);
        int target = clickable_getTarget(kind);

        if (myValue >= target)
        {
            int add = 1;
            if (kind == "A")
            {
                add = 1;
            }
            if (kind == "B")
            {
                add = 2;
            }
            if (kind == "C")
            {
                add = 4;
            }
            if (kind == "D")
            {
                add = 8;
            }
            if (kind == "sE")
            {
                add = 5;
            }
            if (kind == "sF")
            {
                add = 10;
            }
            if (kind == "sG")
            {
                add = 20;
            }
            if (kind == "sH")
            {
                add = 40;
            }

            // Counts the conversions made. The matching special tier gains one sweet per
            // conversion, so a collect-all click on A with 7 in stock adds 7 to sE.
            int rewardMulti = 0;

            if (toggle3Active)
            {
                if(!kind.StartsWith("s"))
                {
                    add = add * myValue;
                    rewardMulti = myValue;
                    myValue = 0;
                }
                else
                {
                    while(myValue >= target)
                    {
                        rewardMulti++;
                        myValue -= target;
                    }
                    add = add * rewardMulti;
                }
                

                //all
            }
            else
            {
                //single
                rewardMulti = 1;
                myValue = myValue - clickable_getTarget(kind);
            }

            // The spent stock is saved and redrawn before countSpecial runs.
            helper.canvasManager.setMovingNumber(add);
            PlayerPrefs.SetInt("event_hw_sweets" + kind, myValue);
            clickable_setHeader(kind);
            // Base kinds A to D feed sE to sH in that order, each only once its tier is unlocked.
            // Spending a special kind feeds no further tier.
            if (kind == "A" && E_active == 1)
            {
                countSpecial("sE", rewardMulti);
            }
            if (kind == "B" && F_active == 1)
            {
                countSpecial("sF", rewardMulti);
            }
            if (kind == "C" && G_active == 1)
            {
                countSpecial("sG", rewardMulti);
            }
            if (kind == "D" && H_active == 1)
            {
                countSpecial("sH", rewardMulti);
            }

            // Only add counts toward the kid quota and the refiller; rewardMulti is passed along
            // with it.
            flavour_checkKids(add, rewardMulti);
        }
    }

    /// <summary>
    /// The kid quota grows by 15 per completed kid: target = 10 + kids * 15, so the first kid needs
    /// 10 and the third needs 40. Leftover points carry over: with 2 kids done, a stored 35 plus an
    /// add of 14 gives 49, which completes kid 3 and leaves 9 toward the next target of 55. A large
    /// add can complete several kids in the loop, and each one draws a new description and calls
    /// checkForReward.
    /// </summary>
    void flavour_checkKids(int add, int rewardMulti)
    {
        // The description is saved, so the same kid stays on screen across sessions until
        // completed. An empty stored text draws a new one.
        string myFlavourText = PlayerPrefs.GetString("event_hw_kids_goalText", string.Empty);
        if (myFlavourText == string.Empty)
        {
            myFlavourText = flavour_getText();
        }

        int rewardCount = PlayerPrefs.GetInt("event_hw_kids", 0);
        int target = 10 + (rewardCount * 15);
        int inventory = PlayerPrefs.GetInt("event_hw_kids_counter", 0);
        inventory += add;
        // Saved before the loop so that a partial add is still kept.
        PlayerPrefs.SetInt("event_hw_kids_counter", inventory);
        while (inventory >= target)
        {
            rewardCount++;
            inventory -= target;
            PlayerPrefs.SetInt("event_hw_kids", rewardCount);
            PlayerPrefs.SetInt("event_hw_kids_counter", inventory);
            myFlavourText = flavour_getText();
            target = 10 + (rewardCount * 15);

            checkForReward();
        }

        // Once the first truck reward is set, every earned point also fills the refiller counter.
        if (PlayerPrefs.GetInt("event_hw_reward_truck1", 0) == 1)
        {
            int refillAmount = PlayerPrefs.GetInt("event_hw_refiller", 0);
            refillAmount += add;

            PlayerPrefs.SetInt("event_hw_refiller", refillAmount);

            clickable_setHeader("refiller");
        }

        // The bold tags only render if rich text is enabled on text_kidsFlavour.
        text_kidsFlavour.text = myFlavourText + " Got sweets: <b>" + inventory + "/" + target + "</b>";
    }

    /// <summary>
    /// System.Random.Next excludes its upper bound, so ages run from 4 to 12 and the floor index
    /// stays below min(10, rev_maxTower). With the default rev_maxTower of 1 only "1st" can appear,
    /// and a stored 3.7 is cut to 3. The result is saved as the current kid description.
    /// </summary>
    string flavour_getText()
    {
        string myText = string.Empty;

        string kidName = flavour_names[rnd.Next(0, flavour_names.Length)];
        int kidAge = rnd.Next(4, 13);
        string kidAdjective = flavour_adjectives[rnd.Next(0, flavour_adjectives.Length)];
        string kidDress = flavour_dresses[rnd.Next(0, flavour_dresses.Length)];
        string kidLevel = flavour_levels[rnd.Next(0, (int)Mathf.Min(flavour_levels.Length, PlayerPrefs.GetFloat("rev_maxTower", 1f)))];

        myText = kidName + ", " + kidAge + " years, from " + kidLevel + " floor, in " + kidAdjective + " " + kidDress + " costume.";
        PlayerPrefs.SetString("event_hw_kids_goalText", myText);

        return myText;
    }
    /// <summary>
    /// A single instance shared by every draw in flavour_getText.
    /// </summary>
    System.Random rnd = new System.Random();

    /// <summary>
    /// Spends one refiller cost and increments event_hw_refiller_count, which raises every later
    /// cost by 350, then refills each unlocked shop. Below the cost it does nothing and plays no
    /// sound.
    /// </summary>
    public void clickable_refillerUsed()
    {
        int target = 1500;
        target += PlayerPrefs.GetInt("event_hw_refiller_count", 0) * 350;
        if (PlayerPrefs.GetInt("event_hw_reward_truck2", 0) == 1)
        {
            target = (int)(target * 0.8f);
        }
        int myValue = PlayerPrefs.GetInt("event_hw_refiller", 0);
        if (myValue >= target)
        {
            helper.playSound("luck");
            myValue -= target;
            PlayerPrefs.SetInt("event_hw_refiller", myValue);
            PlayerPrefs.SetInt("event_hw_refiller_count", PlayerPrefs.GetInt("event_hw_refiller_count", 0) + 1);
            clickable_setHeader("refiller");

            refillShops();
        }
    }

    /// <summary>
    /// Only shops whose reward flag is 1 are refilled; flags shop1 to shop3 map to go_truck1 to
    /// go_truck3.
    /// </summary>
    void refillShops()
    {
        if (PlayerPrefs.GetInt("event_hw_reward_shop1", 0) == 1)
        {
            go_truck1.GetComponent<Event_HW_Special_Shop>().refillInstantly();
        }
        if (PlayerPrefs.GetInt("event_hw_reward_shop2", 0) == 1)
        {
            go_truck2.GetComponent<Event_HW_Special_Shop>().refillInstantly();
        }
        if (PlayerPrefs.GetInt("event_hw_reward_shop3", 0) == 1)
        {
            go_truck3.GetComponent<Event_HW_Special_Shop>().refillInstantly();
        }
    }

    /// <summary>
    /// Shares the refiller counter and the use count with clickable_refillerUsed, so using either
    /// one raises the cost of both.
    /// </summary>
    public void clickable_exchangerUsed()
    {
        int target = 1500;
        target += PlayerPrefs.GetInt("event_hw_refiller_count", 0) * 350;
        if (PlayerPrefs.GetInt("event_hw_reward_truck2", 0) == 1)
        {
            target = (int)(target * 0.8f);
        }
        int myValue = PlayerPrefs.GetInt("event_hw_refiller", 0);
        if (myValue >= target)
        {
            helper.playSound("luck");
            myValue -= target;
            PlayerPrefs.SetInt("event_hw_refiller", myValue);
            PlayerPrefs.SetInt("event_hw_refiller_count", PlayerPrefs.GetInt("event_hw_refiller_count", 0) + 1);
            clickable_setHeader("refiller");

            helper.setBalanceFlow(2f, "Wheel");
        }
    }

    /// <summary>
    /// Shows each truck whose shop reward flag is set and refreshes its content, and hides the
    /// whole group when none is set.
    /// </summary>
    public void clickable_setHeader_trucks()
    {
        bool anyTruckActive = false;

        if (PlayerPrefs.GetInt("event_hw_reward_shop1", 0) == 0)
        {
            go_truck1.SetActive(false);
        }
        else
        {
            go_truck1.SetActive(true);
            anyTruckActive = true;
            go_truck1.GetComponent<Event_HW_Special_Shop>().setContent();
        }
        if (PlayerPrefs.GetInt("event_hw_reward_shop2", 0) == 0)
        {
            go_truck2.SetActive(false);
        }
        else
        {
            go_truck2.SetActive(true);
            anyTruckActive = true;
            go_truck2.GetComponent<Event_HW_Special_Shop>().setContent();
        }
        if (PlayerPrefs.GetInt("event_hw_reward_shop3", 0) == 0)
        {
            go_truck3.SetActive(false);
        }
        else
        {
            go_truck3.SetActive(true);
            anyTruckActive = true;
            go_truck3.GetComponent<Event_HW_Special_Shop>().setContent();
        }
        if (anyTruckActive)
        {
            go_allTrucks.SetActive(true);
        }
        else
        {
            go_allTrucks.SetActive(false);
        }
    }

    /// <summary>
    /// Only the truck chosen by present_currentlyOpen receives the multiplier.
    /// </summary>
    public void clickable_collectPresent(int multiplier)
    {
        if (present_currentlyOpen == 1)
        {
            go_truck1.GetComponent<Event_HW_Special_Shop>().collectPresent(multiplier);
        }
        if (present_currentlyOpen == 2)
        {
            go_truck2.GetComponent<Event_HW_Special_Shop>().collectPresent(multiplier);
        }
        if (present_currentlyOpen == 3)
        {
            go_truck3.GetComponent<Event_HW_Special_Shop>().collectPresent(multiplier);
        }
    }

    /// <summary>
    /// Forwards to each unlocked shop and skips trucks whose reward flag is unset.
    /// </summary>
    public void setPresentsAfterOffline()
    {
        if (PlayerPrefs.GetInt("event_hw_reward_shop1", 0) == 1)
        {
            go_truck1.GetComponent<Event_HW_Special_Shop>().setPresentAfterOffline();
        }
        if (PlayerPrefs.GetInt("event_hw_reward_shop2", 0) == 1)
        {
            go_truck2.GetComponent<Event_HW_Special_Shop>().setPresentAfterOffline();
        }
        if (PlayerPrefs.GetInt("event_hw_reward_shop3", 0) == 1)
        {
            go_truck3.GetComponent<Event_HW_Special_Shop>().setPresentAfterOffline();
        }
    }


    public void clickable_setHeader_refiller()
    {
    }

    #endregion

    /// <summary>
    /// Refreshes all headers and re-checks the rewards against the current kid count. Unlike
    /// OnEnable, it leaves the toggles alone.
    /// </summary>
    public void reloadDialog()
    {
        clickable_setHeader();
        setHeader();
        checkForReward();
    }

    //button long press
    float clickhold_time;
    /// <summary>
    /// This flag keeps cr_slowUpdate looping; buttonUp clears it and stops the routine.
    /// </summary>
    bool clickhold_buttonPressed;
    int clickhold_amount;
    int clickhold_counter;
    Coroutine clickhold_routine;

    /// <summary>
    /// The first conversion happens at once inside the coroutine, so even a short tap converts one
    /// cost's worth.
    /// </summary>
    public void buttonDown(string kind)
    {
        helper.playClickSound();
        clickhold_buttonPressed = true;
        clickhold_time = Time.time;

        clickhold_routine = StartCoroutine(cr_slowUpdate(kind));
    }

    public void buttonUp(string kind)
    {
        clickhold_buttonPressed = false;
        clickhold_counter = 0;
        // Releasing stops the running loop in cr_slowUpdate, including one still waiting out the
        // hold delay.
        if (clickhold_routine != null)
        {
            StopCoroutine(clickhold_routine);
            clickhold_routine = null;
        }
    }

    /// <summary>
    /// Makes one conversion, waits helper.opt_delay_01, then makes one conversion per frame for as
    /// long as the button stays held.
    /// </summary>
    IEnumerator cr_slowUpdate(string kind)
    {
        clickable_Currency(kind);
        yield return helper.opt_delay_01;
        
        while (clickhold_buttonPressed)
        {
            clickable_Currency(kind);
            yield return null;
        }
    }
}
