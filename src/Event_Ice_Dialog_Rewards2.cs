/*
 * Runs an ice-cream event reward dialog. It keeps a saved scoop total, binds reward milestone
 * entries from game data to UI rows, and manages eight ice kinds, A to H, whose delivery turns
 * stored ice into scoops. All progress sits in PlayerPrefs keys built from the kind letter, so
 * each click reads those keys, updates them, writes them back and then redraws the matching tile.
 * Delivering A, B or C adds one ice to D, and E, F or G adds one to H; D and H can also be spent
 * in an exchanger. An optional toppings dialog takes over a delivery, lets the player raise its
 * reward, and then calls clickable_Currency again to finish it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Event_Ice_Dialog_Rewards2 : MonoBehaviour
{

    public Helper2 helper;

    /// <summary>
    /// Loaded in startFromHelper; the reward at index i is bound to the UI entry at the same index.
    /// </summary>
    private List<GameDataEditor.GDErevIce2RewardsData> allRewards;
    /// <summary>
    /// Filled by getAllUIEntries with the children of menuContent whose names start with "Event",
    /// in sibling order.
    /// </summary>
    public List<Transform> allUIEntries;
    public Transform menuContent;
    public Text text_counter;

    public Image image_iceA;
    public Text text_iceA_footer;
    private bool iceA_ready = false;

    public Image image_iceB;
    public Text text_iceB_footer;
    private bool iceB_ready = false;

    public Image image_iceC;
    public Text text_iceC_footer;
    private bool iceC_ready = false;

    public Image image_iceD;
    public Text text_iceD_header;
    public Text text_iceD_footer;
    /// <summary>
    /// Read by the exchanger. Unlike the A–C and E–G flags, the D and H flags are cleared again
    /// when their stock falls below target, so they follow the current stock.
    /// </summary>
    private bool iceD_ready = false;

    public GameObject object_iceE;
    /// <summary>
    /// Set to 1 in clickable_setHeader("E") once the E reward flag is found, and not reset to 0 in
    /// this class; clickable_setNewIces sums it with the F, G and H flags.
    /// </summary>
    public int iceE_active = 0;
    public Image image_iceE;
    public Text text_iceE_footer;
    private bool iceE_ready = false;

    public GameObject object_iceF;
    public int iceF_active = 0;
    public Image image_iceF;
    public Text text_iceF_footer;
    private bool iceF_ready = false;

    public GameObject object_iceG;
    public int iceG_active = 0;
    public Image image_iceG;
    public Text text_iceG_footer;
    private bool iceG_ready = false;

    public GameObject object_iceH;
    public int iceH_active = 0;
    public Image image_iceH;
    public Text text_iceH_header;
    public Text text_iceH_footer;
    private bool iceH_ready = false;

    public GameObject go_allExchanger;
    public Image image_exchange;
    public Image image_exchange2;

    public GameObject object_ice2;
    /// <summary>
    /// Filler objects for the second row of ices; clickable_setNewIces shows one fewer of them for
    /// each extra active ice.
    /// </summary>
    public GameObject uberDummy1;
    public GameObject uberDummy2;
    public GameObject uberDummy3;

    public GameObject go_allTrucks;
    public GameObject go_truck1;
    public GameObject go_truck2;
    public GameObject go_truck3;

    /// <summary>
    /// Selects which truck clickable_collectPresent forwards to; only 1, 2 and 3 have an effect.
    /// </summary>
    public int present_currentlyOpen = 0;

    public GameObject go_toppingsDialog;
    public Text text_topping_adskips;
    public Text text_topping_available;
    public Text text_topping_scoops;
    public Text text_topping_next;
    public Text text_topping_cost;
    public GameObject go_topping_costButton;
    public Image image_ice_0;
    public GameObject image_ice_1;
    public GameObject image_ice_2;
    public GameObject image_ice_3;
    public GameObject image_ice_4;
    /// <summary>
    /// toppingCounter counts the toppings added in the open dialog, from 0 to 4.
    /// </summary>
    private int toppingCounter = 0;
    private int toppingReward = 0;
    private int toppingRewardOrig = 0;
    /// <summary>
    /// Toppings reserved in the open dialog; they are only subtracted from the saved count when
    /// topping_deliver runs.
    /// </summary>
    private int toppingUsed = 0;
    private string toppingKind = string.Empty;
    public Toggle toggle2Graphic;




    /// <summary>
    /// getAllUIEntries has to run before initializeRewards, because binding walks the list it
    /// builds.
    /// </summary>
    public void startFromHelper()
    {
        allRewards = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevIce2RewardsData>();
        getAllUIEntries();
        initializeRewards();
        clickable_setHeader_trucks();
    }

    public void OnEnable()
    {
        setHeader();
        clickable_setHeader();
        // The toggle is saved as 0 or 1. Calling toggle2Changed directly applies the hide state
        // even when isOn already had this value, because setting an unchanged isOn raises no
        // change event.
        var reloadToggle = PlayerPrefs.GetInt("event_ice_toggle02", 0);
        bool toggleState = reloadToggle == 1 ? true : false;
        toggle2Graphic.isOn = toggleState;
        toggle2Changed(toggleState);

        helper.flagManager.removeFlag("ice_menuButton2");
    }

    private void setHeader()
    {
        int iceCreamSum = PlayerPrefs.GetInt("event_icecream_scoops", 0);
        text_counter.text = iceCreamSum.ToString();
    }

    public void getAllUIEntries()
    {
        allUIEntries = new List<Transform>();
        for (int i = 0; i < menuContent.childCount; i++)
        {
            Transform menuEntry = menuContent.GetChild(i);
            // Other children of menuContent stay out of the list, so they are never shown, hidden
            // or bound here.
            if (menuEntry.name.StartsWith("Event"))
            {
                allUIEntries.Add(menuEntry);
            }
        }
    }

    public void initializeRewards()
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform menuEntry = allUIEntries[i];
            // This is the same as i < allRewards.Count. With 12 entries and 10 rewards, entries 10
            // and 11 are disabled; with no rewards, every entry is disabled.
            if (i <= allRewards.Count - 1)
            {
                menuEntry.gameObject.SetActive(true);
                menuEntry.GetComponent<Event_Ice_DialogEntry2>().resetUnlockState();
                menuEntry.GetComponent<Event_Ice_DialogEntry2>().setContent(allRewards[i]);
            }
            else
            {
                menuEntry.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Adds newKilled to the saved scoop total, writes it back, and lets each active entry compare
    /// the new cumulative total with its milestone. Passing 0 only re-checks the entries without
    /// changing the total.
    /// </summary>
    public void checkForReward(int newKilled)
    {
        int killedSum = PlayerPrefs.GetInt("event_icecream_scoops", 0);
        killedSum += newKilled;

        PlayerPrefs.SetInt("event_icecream_scoops", killedSum);
        text_counter.text = killedSum.ToString();
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform menuEntry = allUIEntries[i];
            // Entries disabled by initializeRewards are skipped.
            if (menuEntry.gameObject.activeSelf)
            {
                menuEntry.GetComponent<Event_Ice_DialogEntry2>().checkForReward(killedSum);
            }
        }
    }

    /// <summary>
    /// E to H must be refreshed before clickable_setNewIces, because those calls set the
    /// iceX_active flags that it sums. The exchanger is refreshed again after D and H have updated
    /// their ready flags.
    /// </summary>
    public void clickable_setHeader()
    {
        clickable_setHeader("A");
        clickable_setHeader("B");
        clickable_setHeader("C");
        clickable_setHeader("D");
        clickable_setHeader("E");
        clickable_setHeader("F");
        clickable_setHeader("G");
        clickable_setHeader("H");
        clickable_setHeader("exchange");
        clickable_setNewIces();
        clickable_setHeader_trucks();
    }

    public void clickable_setNewIces()
    {
        // Each flag is 0 or 1 here, so the sum runs from 0 to 4, and the number of dummies shown
        // is 4 minus the sum. For example, two active ices leave two dummies shown. A sum above 4
        // leaves the dummies as they were.
        int sumNewIcsActive = iceE_active + iceF_active + iceG_active + iceH_active;
        if (sumNewIcsActive == 0)
        {
            object_ice2.SetActive(false);
        }
        else
        {
            object_ice2.SetActive(true);
            if (sumNewIcsActive == 1)
            {
                uberDummy1.SetActive(true);
                uberDummy2.SetActive(true);
                uberDummy3.SetActive(true);
            }
            if (sumNewIcsActive == 2)
            {
                uberDummy1.SetActive(true);
                uberDummy2.SetActive(true);
                uberDummy3.SetActive(false);
            }
            if (sumNewIcsActive == 3)
            {
                uberDummy1.SetActive(true);
                uberDummy2.SetActive(false);
                uberDummy3.SetActive(false);
            }
            if (sumNewIcsActive == 4)
            {
                uberDummy1.SetActive(false);
                uberDummy2.SetActive(false);
                uberDummy3.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reads the kind's stored ice and its delivery counter, works out the target, and colours the
    /// tile gold when ready or cream when not. For example, A with 12 ice and counter 1 has target
    /// 10, so the footer reads "Deliver Ice 12/10".
    /// </summary>
    private void clickable_setBackground(string kind, Image image, Text text_footer)
    {
        int iceCreamIce = PlayerPrefs.GetInt("event_icecream_ice" + kind, 0);

        int counter = PlayerPrefs.GetInt("event_icecream_ice" + kind + "_counter", 0);
        int target = clickable_getTarget(kind, counter);

        if (iceCreamIce >= target)
        {
            image.color = new Color32(249, 211, 110, 255);
            text_footer.text = "Deliver Ice" + "\n" + iceCreamIce + "/" + target;
            if (kind == "A")
            {
                iceA_ready = true;
            }
            if (kind == "B")
            {
                iceB_ready = true;
            }
            if (kind == "C")
            {
                iceC_ready = true;
            }
            if (kind == "D")
            {
                iceD_ready = true;
            }
            if (kind == "E")
            {
                iceE_ready = true;
            }
            if (kind == "F")
            {
                iceF_ready = true;
            }
            if (kind == "G")
            {
                iceG_ready = true;
            }
            if (kind == "H")
            {
                iceH_ready = true;
            }
        }
        else
        {
            image.color = new Color32(255, 237, 191, 255);
            text_footer.text = "Not ready" + "\n" + iceCreamIce + "/" + target;
            // Only the D and H flags are cleared here; the other flags stay true once they have
            // been set.
            if (kind == "D")
            {
                iceD_ready = false;
            }
            if (kind == "H")
            {
                iceH_ready = false;
            }
        }
        // The D and H headers show the reward multiplier for the current counter.
        if (kind == "D" || kind == "H")
        {
            int mult = clickable_getMultiplier(kind, counter);
            if (kind == "D")
            {
                text_iceD_header.text = "x" + mult;
            }
            if (kind == "H")
            {
                text_iceH_header.text = "x" + mult;
            }
        }
    }
    // 20 + 20*c
    // 40 + 40*c
    private int clickable_getMultiplier(string kind, int c)
    {
        int mult = 0;
        if (kind == "D")
        {
            mult = (20 + 20 * c);
        }
        if (kind == "H")
        {
            mult = (40 + 40 * c);
        }
        return mult;
    }

    // kind A, B, C, E, F, G: 10 + 10*(c*(c+1)/4)
    // kind D + H: 5
    private int clickable_getTarget(string kind, int c)
    {
        int target = 0;
        if (kind != "D" && kind != "H")
        {
            target = (10 + 10 * (c * (c + 1) / 4));
        }
        else
        {
            target = 5;
        }
        return target;
    }

    /// <summary>
    /// Handles one tile. An unknown kind does nothing. E to H appear only once their
    /// "event_icecream_reward_sIce" flag is 1; otherwise their object is hidden and no background
    /// is set.
    /// </summary>
    public void clickable_setHeader(string kind)
    {
        if (kind == "A")
        {
            clickable_setBackground(kind, image_iceA, text_iceA_footer);
        }
        if (kind == "B")
        {
            clickable_setBackground(kind, image_iceB, text_iceB_footer);
        }
        if (kind == "C")
        {
            clickable_setBackground(kind, image_iceC, text_iceC_footer);
        }
        if (kind == "D")
        {
            clickable_setBackground(kind, image_iceD, text_iceD_footer);
            // The exchanger colours read iceD_ready, which the line above has just updated.
            clickable_setHeader("exchange");
        }
        if (kind == "E")
        {

            if (PlayerPrefs.GetInt("event_icecream_reward_sIce" + kind, 0) == 1)
            {
                object_iceE.SetActive(true);
                iceE_active = 1;
                clickable_setBackground(kind, image_iceE, text_iceE_footer);
            }
            else
            {
                object_iceE.SetActive(false);
            }
        }
        if (kind == "F")
        {
            if (PlayerPrefs.GetInt("event_icecream_reward_sIce" + kind, 0) == 1)
            {
                object_iceF.SetActive(true);
                iceF_active = 1;
                clickable_setBackground(kind, image_iceF, text_iceF_footer);
            }
            else
            {
                object_iceF.SetActive(false);
            }
        }
        if (kind == "G")
        {
            if (PlayerPrefs.GetInt("event_icecream_reward_sIce" + kind, 0) == 1)
            {
                object_iceG.SetActive(true);
                iceG_active = 1;
                clickable_setBackground(kind, image_iceG, text_iceG_footer);
            }
            else
            {
                object_iceG.SetActive(false);
            }
        }
        if (kind == "H")
        {
            if (PlayerPrefs.GetInt("event_icecream_reward_sIce" + kind, 0) == 1)
            {
                object_iceH.SetActive(true);
                iceH_active = 1;
                clickable_setBackground(kind, image_iceH, text_iceH_footer);
                clickable_setHeader("exchange");
            }
            else
            {
                object_iceH.SetActive(false);
            }
        }
        if (kind == "exchange")
        {
            // The exchanger stays hidden until its reward flag is non-zero. It then uses the same
            // gold and cream colours as the tiles, one for D and one for H.
            if (PlayerPrefs.GetInt("event_icecream_reward_exchange", 0) == 0)
            {
                go_allExchanger.SetActive(false);
            }
            else
            {
                go_allExchanger.SetActive(true);
                if (iceD_ready)
                {
                    image_exchange.color = new Color32(249, 211, 110, 255);
                }
                else
                {
                    image_exchange.color = new Color32(255, 237, 191, 255);
                }
                if (iceH_ready)
                {
                    image_exchange2.color = new Color32(249, 211, 110, 255);
                }
                else
                {
                    image_exchange2.color = new Color32(255, 237, 191, 255);
                }
            }
        }
    }

    /// <summary>
    /// Delivers one batch of the kind when its stock meets the target; otherwise nothing happens.
    /// The scoop reward is a per-kind rate times the target. For example, B with counter 2 has
    /// target 20 and pays 2 × 20 = 40; D with counter 1 has target 5 and multiplier 40, so it pays
    /// 200.
    /// </summary>
    public void clickable_Currency(string kind)
    {
        int iceCreamIce = PlayerPrefs.GetInt("event_icecream_ice" + kind, 0);
        int counter = PlayerPrefs.GetInt("event_icecream_ice" + kind + "_counter", 0);
        int target = clickable_getTarget(kind, counter);
        if (iceCreamIce >= target)
        {
            int currency = 1;
            if (kind == "A")
            {
                currency = 1;
            }
            if (kind == "B")
            {
                currency = 2;
            }
            if (kind == "C")
            {
                currency = 3;
            }
            if (kind == "D")
            {
                currency = clickable_getMultiplier(kind, counter);
            }
            if (kind == "E")
            {
                currency = 4;
            }
            if (kind == "F")
            {
                currency = 5;
            }
            if (kind == "G")
            {
                currency = 6;
            }
            if (kind == "H")
            {
                currency = clickable_getMultiplier(kind, counter);
            }

            currency *= target;

            // When toppings are unlocked, the first call saves the base reward in toppingReward,
            // opens the dialog and returns without spending anything. topping_deliver calls this
            // method again while the dialog is still active, so the else branch pays the boosted
            // toppingReward.
            if (PlayerPrefs.GetInt("event_icecream_reward_toppings10", 0) == 1)
            {
                if (!go_toppingsDialog.activeSelf)
                {
                    toppingReward = currency;
                    toppings_openDialog(kind);
                    return;
                }
                else
                {
                    currency = toppingReward;
                }
            }

            // Scoops are credited through checkForReward, which also updates the milestone
            // entries, before the ice is taken.
            helper.canvasManager.setMovingNumber(currency);
            helper.playClickSound();
            checkForReward(currency);

            // Only the target is taken, and any surplus carries over. For example, 25 ice with
            // target 20 leaves 5. Raising the counter raises the next target, and for D and H it
            // raises the multiplier.
            iceCreamIce -= target;
            PlayerPrefs.SetInt("event_icecream_ice" + kind, iceCreamIce);
            PlayerPrefs.SetInt("event_icecream_ice" + kind + "_counter", counter+1);
            clickable_setHeader(kind);

            // Each delivery of A, B or C feeds D, and each delivery of E, F or G feeds H; the tile
            // is then redrawn so its ready state is current.
            if (kind == "A" || kind == "B" || kind == "C")
            {
                int iceD = PlayerPrefs.GetInt("event_icecream_iceD", 0);
                PlayerPrefs.SetInt("event_icecream_iceD", iceD+1);
                clickable_setHeader("D");
            }
            if (kind == "E" || kind == "F" || kind == "G")
            {
                int iceH = PlayerPrefs.GetInt("event_icecream_iceH", 0);
                PlayerPrefs.SetInt("event_icecream_iceH", iceH + 1);
                clickable_setHeader("H");
            }
        }
    }

    /// <summary>
    /// Acts only if the ready flag from the last refresh is true. It spends 5 of the stock and
    /// raises the counter, as a D or H delivery does, so the next multiplier rises too. Any other
    /// kind does nothing.
    /// </summary>
    public void clickable_exchangerUsed(string kind)
    {
        if (kind == "D")
        {
            if (iceD_ready)
            {
                helper.playSound("luck");
                helper.setBalanceFlow(2, "Wheel");
                PlayerPrefs.SetInt("event_icecream_iceD", PlayerPrefs.GetInt("event_icecream_iceD", 0)-5);
                PlayerPrefs.SetInt("event_icecream_iceD_counter", PlayerPrefs.GetInt("event_icecream_iceD_counter", 0) + 1);
                clickable_setHeader("D");
                clickable_setHeader("exchange");
                helper.analytics.logEvent_statistics("event", "icecream", "usedExchanger" + kind);
            }
        }
        if (kind == "H")
        {
            if (iceH_ready)
            {
                helper.playSound("luck");
                helper.setBalanceFlow(2, "Wheel");
                PlayerPrefs.SetInt("event_icecream_iceH", PlayerPrefs.GetInt("event_icecream_iceH", 0) - 5);
                PlayerPrefs.SetInt("event_icecream_iceH_counter", PlayerPrefs.GetInt("event_icecream_iceH_counter", 0) + 1);
                clickable_setHeader("H");
                clickable_setHeader("exchange");
                helper.analytics.logEvent_statistics("event", "icecream", "usedExchanger" + kind);
            }
        }
    }

    //----- Special Menu

    public void clickable_setHeader_trucks()
    {
        bool allCountersOff = false;
        if (PlayerPrefs.GetInt("event_icecream_reward_truck1", 0) == 0)
        {
            go_truck1.SetActive(false);
        }
        else
        {
            go_truck1.SetActive(true);
            allCountersOff = true;
            go_truck1.GetComponent<Event_Ice_Special_Truck>().setContent();
        }
        if (PlayerPrefs.GetInt("event_icecream_reward_truck2", 0) == 0)
        {
            go_truck2.SetActive(false);
        }
        else
        {
            go_truck2.SetActive(true);
            allCountersOff = true;
            go_truck2.GetComponent<Event_Ice_Special_Truck>().setContent();
        }
        if (PlayerPrefs.GetInt("event_icecream_reward_truck3", 0) == 0)
        {
            go_truck3.SetActive(false);
        }
        else
        {
            go_truck3.SetActive(true);
            allCountersOff = true;
            go_truck3.GetComponent<Event_Ice_Special_Truck>().setContent();
        }
        if (allCountersOff)
        {
            go_allTrucks.SetActive(true);
        }
        else
        {
            go_allTrucks.SetActive(false);
        }
        
    }

    /// <summary>
    /// Passes the multiplier to the truck chosen by present_currentlyOpen.
    /// </summary>
    public void clickable_collectPresent(int multiplier)
    {
        if (present_currentlyOpen == 1)
        {
            go_truck1.GetComponent<Event_Ice_Special_Truck>().collectPresent(multiplier);
        }
        if (present_currentlyOpen == 2)
        {
            go_truck2.GetComponent<Event_Ice_Special_Truck>().collectPresent(multiplier);
        }
        if (present_currentlyOpen == 3)
        {
            go_truck3.GetComponent<Event_Ice_Special_Truck>().collectPresent(multiplier);
        }
    }

    /// <summary>
    /// Unlike clickable_setHeader_trucks, which shows any truck whose flag is non-zero, this only
    /// handles trucks whose flag is exactly 1.
    /// </summary>
    public void setPresentsAfterOffline()
    {
        if (PlayerPrefs.GetInt("event_icecream_reward_truck1", 0) == 1)
        {
            go_truck1.GetComponent<Event_Ice_Special_Truck>().setPresentAfterOffline();
        }
        if (PlayerPrefs.GetInt("event_icecream_reward_truck2", 0) == 1)
        {
            go_truck2.GetComponent<Event_Ice_Special_Truck>().setPresentAfterOffline();
        }
        if (PlayerPrefs.GetInt("event_icecream_reward_truck3", 0) == 1)
        {
            go_truck3.GetComponent<Event_Ice_Special_Truck>().setPresentAfterOffline();
        }
    }

    // Helping with Toppings
    private void toppings_openDialog(string kind)
    {
        go_toppingsDialog.SetActive(true);
        go_topping_costButton.SetActive(false);
        text_topping_next.gameObject.SetActive(true);
        toppingCounter = 0;
        toppingRewardOrig = toppingReward;
        toppingUsed = 0;
        toppingKind = kind;
        toppings_setTexts();
        image_ice_1.SetActive(false);
        image_ice_2.SetActive(false);
        image_ice_3.SetActive(false);
        image_ice_4.SetActive(false);
        if (kind == "A")
        {
            image_ice_0.color = new Color32(255, 234, 114, 255);
        }
        if (kind == "B")
        {
            image_ice_0.color = new Color32(128, 94, 51, 255);
        }
        if (kind == "C")
        {
            image_ice_0.color = new Color32(227, 108, 108, 255);
        }
        if (kind == "D")
        {
            image_ice_0.color = new Color32(255, 184, 30, 255);
        }
        if (kind == "E")
        {
            image_ice_0.color = new Color32(128, 201, 93, 255);
        }
        if (kind == "F")
        {
            image_ice_0.color = new Color32(130, 180, 221, 255);
        }
        if (kind == "G")
        {
            image_ice_0.color = new Color32(214, 255, 255, 255);
        }
        if (kind == "H")
        {
            image_ice_0.color = new Color32(210, 36, 155, 255);
        }

    }
    /// <summary>
    /// The stages stack. Counter 1 gives ×1.2, 2 gives ×1.44, 3 gives ×1.728, and 4 adds ×1.5 for
    /// ×2.592. For example, a base of 40 at counter 2 gives (int)57.6 = 57 scoops. The label and
    /// cost describe the next topping: 1, or 5 for the fourth.
    /// </summary>
    private void toppings_setTexts()
    {
        int toppingsSum = PlayerPrefs.GetInt("event_icecream_toppings", 0);
        // Shows the saved toppings minus those already reserved in this dialog.
        text_topping_available.text = "Toppings available: " + (toppingsSum - toppingUsed);

        text_topping_adskips.text = "Ad Skips: " + PlayerPrefs.GetInt("adskips", 0);

        string nextTopping = string.Empty;
        int cost = 1;
        float multiplier = 1;
        if (toppingCounter == 0)
        {
            nextTopping = "Chocolate +20%";
        }
        if (toppingCounter >= 1)
        {
            nextTopping = "Waffle +20%";
            multiplier *= 1.2f;
            image_ice_1.SetActive(true);
        }
        if (toppingCounter >= 2)
        {
            nextTopping = "Single Cream +20%";
            multiplier *= 1.2f;
            image_ice_2.SetActive(true);
        }
        if (toppingCounter >= 3)
        {
            nextTopping = "Cherry +50%";
            multiplier *= 1.2f;
            image_ice_3.SetActive(true);
            cost = 5;
        }
        if (toppingCounter >= 4)
        {
            multiplier *= 1.5f;
            image_ice_4.SetActive(true);
        }
        text_topping_next.text = nextTopping;
        text_topping_cost.text = cost.ToString();
        toppingReward = (int)(toppingRewardOrig * multiplier);
        text_topping_scoops.text = toppingReward + " Scoops";
    }
    /// <summary>
    /// Allows at most four toppings, costing 1, 1, 1 and 5 (8 in all), and adds one only if enough
    /// unreserved toppings remain. At the fourth, the next-topping label is swapped for the cost
    /// button.
    /// </summary>
    public void topping_addTopping()
    {
        int toppingsSum = PlayerPrefs.GetInt("event_icecream_toppings", 0);
        int costNeeded = 1;
        if (toppingCounter == 3)
        {
            costNeeded = 5;
        }
        if (toppingCounter < 4 && (toppingsSum - toppingUsed) >= costNeeded)
        {
            toppingUsed += costNeeded;
            toppingCounter += 1;
            if (toppingCounter == 4)
            {
                go_topping_costButton.SetActive(true);
                text_topping_next.gameObject.SetActive(false);
            }
            toppings_setTexts();
        }
    }
    /// <summary>
    /// Subtracts the reserved toppings first. It then calls clickable_Currency again while the
    /// dialog is still active, so the boosted reward is paid, and closes the dialog only after
    /// that.
    /// </summary>
    public void topping_deliver()
    {
        PlayerPrefs.SetInt("event_icecream_toppings", PlayerPrefs.GetInt("event_icecream_toppings", 0) - toppingUsed);
        clickable_Currency(toppingKind);
        go_toppingsDialog.SetActive(false);
    }
    /// <summary>
    /// "gold" trades 50 Gold for 25 toppings when the balance allows it; otherwise the gold-needed
    /// dialog opens. "ad" adds 5 toppings. Both refresh the available count by reading the saved
    /// key again and subtracting the reserved toppings.
    /// </summary>
    public void toppings_getMoreToppings(string kind)
    {
        if (kind == "gold")
        {
            if (helper.checkBalance(50, "Gold"))
            {
                helper.setBalance("eventIcecream", -50, "Gold");
                helper.setBalance(25, "Topping");
                helper.playCashSound();
                int toppingsSum = PlayerPrefs.GetInt("event_icecream_toppings", 0);
                text_topping_available.text = "Toppings available: " + (toppingsSum - toppingUsed);
            }
            else
            {
                helper.shopManager.showGoldNeededDialog();
            }
        }
        if (kind == "ad")
        {
            helper.setBalance(5, "Topping");
            int toppingsSum = PlayerPrefs.GetInt("event_icecream_toppings", 0);
            text_topping_available.text = "Toppings available: " + (toppingsSum - toppingUsed);
            text_topping_adskips.text = "Ad Skips: " + PlayerPrefs.GetInt("adskips", 0);
        }
    }


    /// <summary>
    /// checkForReward(0) re-checks every active entry against the saved total without changing it.
    /// </summary>
    public void reloadDialog()
    {
        print("reloadDialog");
        clickable_setHeader();
        setHeader();
        checkForReward(0);
    }

    /// <summary>
    /// Reaches every collected entry, including those that initializeRewards has disabled.
    /// </summary>
    public void hideEntries(bool hide)
    {
        for (int i = 0; i < allUIEntries.Count; i++)
        {
            Transform kiss = allUIEntries[i];
            kiss.GetComponent<Event_Ice_DialogEntry2>().hideEntry(hide);
        }
    }
    /// <summary>
    /// Saves the state under the same key that OnEnable reads back.
    /// </summary>
    public void toggle2Changed(bool newValue)
    {
        hideEntries(newValue);

        if (!newValue)
        {
            PlayerPrefs.SetInt("event_ice_toggle02", 0);
        }
        else
        {
            PlayerPrefs.SetInt("event_ice_toggle02", 1);
        }
    }
}
