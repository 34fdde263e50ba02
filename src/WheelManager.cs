/*
 * Runs a daily wheel of fortune. When the component is enabled on a new weekday, it builds that
 * day's reward slots, colouring each from a seven-colour cycle, publishes them to
 * GameSlyce.Config.Instance.rewarItem and restarts the wheel setup coroutine. startSpin pays for a
 * spin with stored free spins or with Gold, scaled by the current multiplier. spinCounter blocks
 * further spins and multiplier changes until giveReward runs. giveReward turns the winning slot
 * into a balance change scaled by the multiplier, records the last-win text and refreshes the
 * labels through setText. Free spins and the multiplier are kept in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WheelManager : MonoBehaviour {

    /// <summary>
    /// Shared access point for balances, analytics, tower data, tasks, the shop dialog and the spin
    /// scroller; the spin and reward paths depend on it being assigned.
    /// </summary>
    public Helper2 helper;

    /// <summary>
    /// Used only by getReward_dollar, to pick a random share of the balance when there is no income
    /// per second.
    /// </summary>
    private System.Random rnd = new System.Random();
    private static GameSlyce.Config instance;
    /// <summary>
    /// Seven slot background colours handed out in order by getNextColor; the wrap limit of 7 there
    /// must stay equal to this array's length.
    /// </summary>
    private Color[] colors = new Color[] { new Color(58 / 255f, 181 / 255f, 74 / 255f), 
                                            new Color(28 / 255f, 116 / 255f, 188 / 255f) ,
                                            new Color(204 / 255f, 119 / 255f, 202 / 255f) ,
                                            new Color(0 / 255f, 167 / 255f, 157 / 255f) ,
                                            new Color(191 / 255f, 30 / 255f, 46 / 255f) , 
                                            new Color(146 / 255f, 39 / 255f, 143 / 255f) ,
                                            new Color(247 / 255f, 148 / 255f, 29 / 255f) };
    /// <summary>
    /// Rebuilt by setContent; list order becomes slot order when insertItems copies it into the
    /// config.
    /// </summary>
    public List<GameSlyce.RewardItem> rewardItems = new List<GameSlyce.RewardItem>();
    /// <summary>
    /// Never reset by setContent, so a rebuild continues the colour cycle where the last one
    /// stopped: Monday's 18 slots leave it at 18 mod 7 = 4, so the next day's first slot gets
    /// colors[4].
    /// </summary>
    private int colorCounter = 0;
    public Text text_motto;
    public Text text_spinsLeft;
    public Text text_lastWin;
    public Text text_button;
    public Text text_multiplier;

    public GameObject button_startSpin;
    public GameObject button_startSpin_gold;

    /// <summary>
    /// Empty until the first reward; setText hides the last-win label while it is empty.
    /// </summary>
    private string lastWin = string.Empty;
    private int spinsLeft = 0;
    /// <summary>
    /// Spins started minus rewards given; any value above zero makes startSpin and changeMultiplier
    /// return early.
    /// </summary>
    private int spinCounter = 0;
    /// <summary>
    /// Holds (int)DayOfWeek, so Sunday is 0 and Saturday is 6, which matches the branches in
    /// setText and setContent.
    /// </summary>
    private int dayOfWeek = 1;
    /// <summary>
    /// 99 never equals a weekday value, so the first OnEnable always builds the wheel content.
    /// </summary>
    public int last_dayOfWeek = 99;
    /// <summary>
    /// Cycles through 1, 2, 5 and 10; it scales both the cost of a spin and every reward.
    /// </summary>
    private int multiplier = 1;

    /// <summary>
    /// Loads the persisted spin count (3 on first run) and multiplier. giveReward calls it again
    /// after a Respin reward to reload those values and refresh the labels.
    /// </summary>
    public void Start () {

        dayOfWeek = (int)DateTime.Now.DayOfWeek;

        spinsLeft = PlayerPrefs.GetInt("wheelSpinsLeft", 3);

        multiplier = PlayerPrefs.GetInt("wheelMultiplier", 1);

        setText();

    }

    /// <summary>
    /// Unity calls OnEnable before Start on first activation. The first content build and setText
    /// therefore run with the field defaults (0 spins, multiplier 1) until Start reloads them.
    /// </summary>
    private void OnEnable() {
        print("Wheel was enabled");
        dayOfWeek = (int)DateTime.Now.DayOfWeek;

        // Slots are rebuilt only when the weekday differs from the last build, so reopening the
        // wheel on the same day keeps its slots and colours.
        if (last_dayOfWeek != dayOfWeek) {
            setContent();
            setText();
            last_dayOfWeek = dayOfWeek;
            // Started only after setContent has put the new items into Config.Instance.rewarItem.
            StartCoroutine(GameSlyce.SpinScroller.Instance.ReSetupSpinWheel());
        }
    }

    /// <summary>
    /// Refreshes every label from the current fields. The button label shows 10 × multiplier, the
    /// same Gold amount startSpin charges.
    /// </summary>
    void setText() {
        text_multiplier.text = "x" + multiplier;
        text_button.text = "" + 10 * multiplier;
        text_spinsLeft.text = "You have " + spinsLeft + " spins left.";
        if (lastWin.Length > 0) {
            text_lastWin.text = "Last win: " + lastWin;
        } else {
            text_lastWin.text = "";
        }

        // Shows the free-spin button only when the stored spins cover a whole multiplied spin. For
        // example, 3 spins at x5 shows the Gold button.
        if (spinsLeft >= multiplier) {
            button_startSpin.SetActive(true);
            button_startSpin_gold.SetActive(false);
        } else {
            button_startSpin.SetActive(false);
            button_startSpin_gold.SetActive(true);
        }

        // Each weekday value 0–6 has its own motto; any other value leaves the text unchanged.
        if (dayOfWeek == 1) {
            text_motto.text = "Monday's motto: A good start into the week.";
        } else if (dayOfWeek == 2) {
            text_motto.text = "Tuesday's motto: Money, Money, Money. ";
        } else if (dayOfWeek == 3) {
            text_motto.text = "Wednesday's motto: Everything is possible.";
        } else if (dayOfWeek == 4) {
            text_motto.text = "Thursday's motto: Make this city big.";
        } else if (dayOfWeek == 5) {
            text_motto.text = "Friday's motto: End of the week party.";
        } else if (dayOfWeek == 6) {
            text_motto.text = "Saturday's motto: Investors welcome!";
        } else if (dayOfWeek == 0) {
            text_motto.text = "Sunday's motto: More is always better!";
        }
    }

    /// <summary>
    /// Starts one spin. It uses multiplier free spins if enough are stored; otherwise it charges 10
    /// × multiplier Gold, or opens the shop dialog if the Gold is not there.
    /// </summary>
    public void startSpin() {

        // A spin is still waiting for giveReward, so a second tap is ignored.
        if (spinCounter > 0) {
            return;
        }

        // A multiplied spin uses that many free spins at once. For example, 3 spins at x2 leaves
        // 1.
        if (spinsLeft >= multiplier) {
            spinsLeft -= multiplier;
            // Saved before the spin starts, so the deduction is already stored when the result
            // arrives.
            PlayerPrefs.SetInt("wheelSpinsLeft", spinsLeft);
            setText();

            helper.analytics.logEvent_statistics("used", "wheel", "");
            // The lifetime spin statistic grows by the multiplier, so one x5 spin counts as five.
            PlayerPrefs.SetInt("statistics_spins", (PlayerPrefs.GetInt("statistics_spins", 0)) + multiplier);

            helper.spinScroller.StartSpin();
            // Raised here and lowered in giveReward, which locks the wheel until the reward for
            // this spin is handed out.
            spinCounter++;
            // Task progress counts only when the current task kind starts with "spins", and it
            // advances by the multiplier.
            if (helper.taskManagerReal.currentTask.kind.StartsWith("spins")) {
                helper.taskManagerReal.progressTask(multiplier);
            }
            // Passes the updated lifetime spin total so the outfit dialog can check its threshold.
            helper.dialogOutfit.checkForReward("musically", PlayerPrefs.GetInt("statistics_spins", 0));

        } else {

            if (spinCounter > 0) {
                return;
            }

            // Gold cost is 10 per multiplier step; at x10 the spin costs 100 Gold.
            if (helper.checkBalance(10 * multiplier, "Gold")) {
                helper.setBalance("wheel_skip", -10 * multiplier, "Gold");
                helper.analytics.logEvent_gold("wheel", "");

                helper.analytics.logEvent_statistics("used", "wheel", "");
                PlayerPrefs.SetInt("statistics_spins", (PlayerPrefs.GetInt("statistics_spins", 0)) + multiplier);

                helper.spinScroller.StartSpin();
                spinCounter++;
                if (helper.taskManagerReal.currentTask.kind.StartsWith("spins")) {
                    helper.taskManagerReal.progressTask(multiplier);
                }

            } else {
                // No spin happens here and spinCounter stays unchanged, so the player can try
                // again.
                helper.shopManager.showGoldNeededDialog();
            }
        }

    }

    void setButton() {

    }
    
    /// <summary>
    /// Fills rewardItems with the current weekday's slots, then publishes them through insertItems.
    /// A reward listed more than once takes up more slots. Dollar, Expansion and Investor slots
    /// carry 0 because their amount is worked out in giveReward from the size word in the
    /// description.
    /// </summary>
    public void setContent() {

        // A fresh list, so no slots from the previous day remain.
        rewardItems = new List<GameSlyce.RewardItem>();

        // Each weekday branch lists its slots in wheel order; exactly one branch matches any
        // DayOfWeek value.
        if (dayOfWeek == 1) { //Monday: Expansion, Dollar, Freespins

            addNewItem(10, GameSlyce.RewardType.Gold);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");

            addNewItem(2, GameSlyce.RewardType.AdSkips);
            addNewItem(1, GameSlyce.RewardType.Respin);

            addNewItem(1, GameSlyce.RewardType.Heart);
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            

            addNewItem(0, GameSlyce.RewardType.Expansion, "Medium");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Large");

            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");            
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");

            addNewItem(20, GameSlyce.RewardType.Gold);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Large");

            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Colossal");

            addNewItem(2, GameSlyce.RewardType.Dice);
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");


        }

        // Mostly Dollar slots of mixed sizes, with a few Gold and Respin slots.
        if (dayOfWeek == 2) { //Tuesday: Dollar

            addNewItem(0, GameSlyce.RewardType.Dollar, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(10, GameSlyce.RewardType.Gold ,"");
            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");


            addNewItem(0, GameSlyce.RewardType.Dollar, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Large");
            addNewItem(3, GameSlyce.RewardType.Respin);

            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(20, GameSlyce.RewardType.Gold, "");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");
            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Large");


        }

        if (dayOfWeek == 3) { //Wednesday: Dollar, Expansion

            addNewItem(1, GameSlyce.RewardType.Respin);
            addNewItem(1, GameSlyce.RewardType.Heart, "");
            addNewItem(0, GameSlyce.RewardType.Investor, "Large");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");

            addNewItem(3, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Expansion, "Medium");            
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");
            addNewItem(3, GameSlyce.RewardType.AdSkips);

            addNewItem(3, GameSlyce.RewardType.Dice);            
            addNewItem(0, GameSlyce.RewardType.Expansion, "Massive");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(1, GameSlyce.RewardType.Heart, "");
            addNewItem(1, GameSlyce.RewardType.Researcher);
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");

            addNewItem(2, GameSlyce.RewardType.Dice);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Large");            
            addNewItem(0, GameSlyce.RewardType.Expansion, "Medium");
            

            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(1, GameSlyce.RewardType.Researcher);
            addNewItem(1, GameSlyce.RewardType.AdSkips);
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");


        }


        // The description must be "Floor N", because giveReward takes the text after the first
        // space as the floor number and passes it to int.Parse.
        if (dayOfWeek == 4) { //Thursday: Citizens

            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 1");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 2");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 3");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 4");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 5");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 6");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 7");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 8");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 9");
            addNewItem(500, GameSlyce.RewardType.Citizens, "Floor 10");

            addNewItem(5, GameSlyce.RewardType.Respin);
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 1");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 2");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 3");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 4");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 5");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 6");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 7");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 8");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 9");
            addNewItem(1000, GameSlyce.RewardType.CitizensPlus, "Floor 10");

            addNewItem(5, GameSlyce.RewardType.Respin);
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 1");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 2");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 3");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 4");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 5");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 6");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 7");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 8");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 9");
            addNewItem(2000, GameSlyce.RewardType.CitizensPlusPlus, "Floor 10");

            addNewItem(5, GameSlyce.RewardType.Respin);


        }

        // Repeats the same Small/large/Small groups, so small rewards take up about twice as many
        // slots as big ones.
        if (dayOfWeek == 5) { //Friday: Expansion, Dollar, Gold


            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");

            addNewItem(10, GameSlyce.RewardType.Gold);
            addNewItem(30, GameSlyce.RewardType.Gold);
            addNewItem(10, GameSlyce.RewardType.Gold);

            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");

            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(5, GameSlyce.RewardType.Respin);
            addNewItem(2, GameSlyce.RewardType.Respin);

            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");            
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");

            addNewItem(2, GameSlyce.RewardType.Dice);
            addNewItem(4, GameSlyce.RewardType.Dice);
            addNewItem(2, GameSlyce.RewardType.Dice);

            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");

            addNewItem(2, GameSlyce.RewardType.AdSkips);
            addNewItem(4, GameSlyce.RewardType.AdSkips);
            addNewItem(2, GameSlyce.RewardType.AdSkips);

            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Small");


        }


        // Most slots are Investor rewards; their size words set the share computed by
        // getReward_investor.
        if (dayOfWeek == 6) { //Saturday: Investor

            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            addNewItem(1, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Investor, "Large");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            addNewItem(10, GameSlyce.RewardType.Gold, "");

            addNewItem(0, GameSlyce.RewardType.Investor, "Large");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");
            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Investor, "Large");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            addNewItem(10, GameSlyce.RewardType.Gold, "");

            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            addNewItem(0, GameSlyce.RewardType.Investor, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");
            addNewItem(0, GameSlyce.RewardType.Investor, "Large");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");

            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(20, GameSlyce.RewardType.Gold, "");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            addNewItem(0, GameSlyce.RewardType.Investor, "Colossal");
            addNewItem(1, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Investor, "Small");

            addNewItem(0, GameSlyce.RewardType.Investor, "Large");
            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            
           

        }

        // Mixes every reward type, including Researcher and the larger Gold amounts.
        if (dayOfWeek == 0) { //Sunday: All

            addNewItem(3, GameSlyce.RewardType.Dice);
            addNewItem(1, GameSlyce.RewardType.Heart);
            addNewItem(0, GameSlyce.RewardType.Expansion, "Medium");
            addNewItem(1, GameSlyce.RewardType.Respin);
            addNewItem(3, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");

            addNewItem(0, GameSlyce.RewardType.Investor, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Massive");
            addNewItem(4, GameSlyce.RewardType.AdSkips);
            addNewItem(20, GameSlyce.RewardType.Gold, "");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Large");
            addNewItem(2, GameSlyce.RewardType.Researcher);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");

            addNewItem(0, GameSlyce.RewardType.Investor, "Large");
            addNewItem(10, GameSlyce.RewardType.Gold, "");
            addNewItem(0, GameSlyce.RewardType.Investor, "Medium");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Medium");            
            addNewItem(0, GameSlyce.RewardType.Expansion, "Large");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");

            addNewItem(2, GameSlyce.RewardType.Heart);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Colossal");
            addNewItem(30, GameSlyce.RewardType.Gold,"");
            addNewItem(5, GameSlyce.RewardType.Dice);
            addNewItem(0, GameSlyce.RewardType.Expansion, "Large");
            addNewItem(0, GameSlyce.RewardType.Investor, "Colossal");

            addNewItem(0, GameSlyce.RewardType.Dollar, "Large");
            addNewItem(2, GameSlyce.RewardType.Respin);
            addNewItem(3, GameSlyce.RewardType.AdSkips);
            addNewItem(0, GameSlyce.RewardType.Expansion, "Massive");
            addNewItem(0, GameSlyce.RewardType.Dollar, "Massive");
            addNewItem(10, GameSlyce.RewardType.Gold, "");

            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(1, GameSlyce.RewardType.Researcher);
            addNewItem(3, GameSlyce.RewardType.Dice);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Colossal");
            addNewItem(0, GameSlyce.RewardType.Expansion, "Colossal");
            addNewItem(2, GameSlyce.RewardType.Respin);

            addNewItem(3, GameSlyce.RewardType.AdSkips);
            addNewItem(0, GameSlyce.RewardType.Dollar, "Medium");
            addNewItem(20, GameSlyce.RewardType.Gold, "");
            addNewItem(3, GameSlyce.RewardType.Respin);
            addNewItem(0, GameSlyce.RewardType.Investor, "Massive");
            addNewItem(0, GameSlyce.RewardType.Investor, "Large");

            addNewItem(0, GameSlyce.RewardType.Expansion, "Colossal");
            


        }


        // Must run after the list is complete, because it copies a snapshot into the config.
        insertItems();
    }

    /// <summary>
    /// Creates one slot. value becomes amountOrID, and each call takes the next colour in the
    /// cycle.
    /// </summary>
    void addNewItem(int value, GameSlyce.RewardType type, string description = "") {
        GameSlyce.RewardItem tempItem = new GameSlyce.RewardItem();
        tempItem.amountOrID = value;
        tempItem.description = description;
        tempItem.rewardType = type;
        tempItem.itemBgColor = getNextColor();
        rewardItems.Add(tempItem);

    }

    /// <summary>
    /// Replaces the config array with a new one sized to the list, so its length always equals the
    /// slot count just built.
    /// </summary>
    void insertItems() {
        GameSlyce.Config.Instance.rewarItem = new GameSlyce.RewardItem[rewardItems.Count];

        for (int i = 0; i < rewardItems.Count; i++) {
            GameSlyce.Config.Instance.rewarItem[i] = rewardItems[i];
        }
    }

    /// <summary>
    /// Returns the colour at colorCounter and then advances it, wrapping from 6 back to 0.
    /// </summary>
    Color getNextColor() {

        Color tempColor = colors[colorCounter];

        colorCounter++;
        if (colorCounter >= 7) {
            colorCounter = 0;
        }

        return tempColor;

    }

    /// <summary>
    /// Pays out the winning slot. Each amount is multiplied by multiplier before reaching helper's
    /// balance call, while lastWin mostly shows the base amount with an "Nx " prefix. For example,
    /// Gold 20 at x5 adds 100 Gold and shows "5x 20 Gold".
    /// </summary>
    public void giveReward(GameSlyce.RewardItem rewardItem) {
        print("Give out reward for " + rewardItem.rewardType);
        // Releases the lock set by startSpin before anything else in this method runs.
        spinCounter--;

        int amountOrID = rewardItem.amountOrID;

        if (rewardItem.rewardType == GameSlyce.RewardType.Gold) {

            // Gold is the only type sent through the three-argument overload, with "wheel" as its
            // first argument.
            helper.setBalanceFlow("wheel", amountOrID * multiplier, "Gold");
            lastWin = amountOrID + " Gold";
        }

        if (rewardItem.rewardType == GameSlyce.RewardType.Heart) {

            helper.setBalanceFlow(amountOrID * multiplier, "Heart");
            if (amountOrID == 1) {
                lastWin = amountOrID + " Heart";
            } else {
                lastWin = amountOrID + " Hearts";
            }


        }

        // Free spins go to the "Wheel" balance. Start then reloads the spin count and multiplier
        // from PlayerPrefs and refreshes the labels.
        if (rewardItem.rewardType == GameSlyce.RewardType.Respin) {

            helper.setBalanceFlow(amountOrID * multiplier, "Wheel");
            Start();
            if (amountOrID == 1) {
                lastWin = amountOrID + " free spin for the Wheel of Fortune";
            } else {
                lastWin = amountOrID + " free spins for the Wheel of Fortune";
            }


        }

        if (rewardItem.rewardType == GameSlyce.RewardType.Dollar) {

            // The amount comes from the slot's size word, not from amountOrID, which is 0 for
            // these slots.
            double newBalance = getReward_dollar(rewardItem.description);

            helper.setBalanceFlow(newBalance * multiplier, "Dollar");
            lastWin = "$" + helper.formMoney(newBalance);
        }

        if (rewardItem.rewardType == GameSlyce.RewardType.Expansion) {

            double newBalance = getReward_expansion(rewardItem.description);
            print("Expansion reward = "+newBalance);

            helper.setBalanceFlow(newBalance * multiplier, "Expansion");            
            lastWin = "★" + helper.formMoney(newBalance) + " star coins";
        }

        if (
            rewardItem.rewardType == GameSlyce.RewardType.Citizens ||
            rewardItem.rewardType == GameSlyce.RewardType.CitizensPlus ||
            rewardItem.rewardType == GameSlyce.RewardType.CitizensPlusPlus
           ) {

            // "Floor 10" splits into "Floor" and "10"; the second part names the PlayerPrefs keys
            // and is parsed as the floor index.
            string floorKind = rewardItem.description.Split(' ')[1];

            // Adds amount × multiplier to that floor's stored citizen count, which is kept as a
            // float.
            PlayerPrefs.SetFloat("rev_level_" + floorKind + "_citizens", PlayerPrefs.GetFloat("rev_level_" + floorKind + "_citizens", 0) + (amountOrID * multiplier));
            helper.tower.updateSingleTowerEntry(int.Parse(floorKind));

            // Both space factors are stored as strings. Their product only changes the displayed
            // text: 500 citizens with factors 2 and 1.5 gives formMoney(1500).
            double space_multiplier_floor = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + floorKind + "_space_multiplier", "1"));
            double space_multiplier_all = Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1"));
            double space_multiplier = space_multiplier_floor * space_multiplier_all;

            lastWin = helper.formMoney(amountOrID * space_multiplier) + " citizens for floor " + floorKind;
            // The balance change uses amount × multiplier without the space factors.
            helper.setBalanceFlow(amountOrID * multiplier, "Citizen");


        }

        if (rewardItem.rewardType == GameSlyce.RewardType.Researcher) {

            helper.setBalanceFlow(amountOrID * multiplier, "Researcher");

            if (amountOrID == 1) {
                lastWin = amountOrID + " Researcher";
            } else {
                lastWin = amountOrID + " Researchers";
            }

        }
        if (rewardItem.rewardType == GameSlyce.RewardType.Investor) {

            double newBalance = getReward_investor(rewardItem.description);
            // The Investor reward goes to the "PrestigeNext" balance.
            helper.setBalanceFlow(newBalance * multiplier, "PrestigeNext");

            lastWin = helper.formMoney(newBalance) + " investors";


        }


        if (rewardItem.rewardType == GameSlyce.RewardType.Dice) {
            helper.setBalanceFlow(amountOrID * multiplier, "Key");
            lastWin = amountOrID + " Dice";
        }

        if (rewardItem.rewardType == GameSlyce.RewardType.AdSkips) {
            helper.setBalanceFlow(amountOrID * multiplier, "AdSkips");
            lastWin = amountOrID + " Ad Skips";
        }




        // At x1 the text has no prefix; otherwise "2x ", "5x " or "10x " is added in front.
        if (multiplier != 1) {
            lastWin = multiplier + "x " + lastWin;
        }

        // Refreshes labels and buttons, because the spin count or the multiplier may have changed
        // during the payout.
        setText();

    }

    /// <summary>
    /// Returns the base Dollar reward before the class multiplier, which giveReward applies; the
    /// local multiplier here is only the size factor. Example: 10 per second gives 36000, and Large
    /// (0.7 × 0.75) gives about 18900.
    /// </summary>
    double getReward_dollar(string kind) { //Dollar
        double reward = 0;
        float multiplier = 1;

        double bps = helper.tower.currentBalancePerSecond;
        double base_value = 0;

        //bps > 0
        if (bps > 0) {
            // With income, the base is one hour of it.
            base_value = 3600 * bps;
        } else {
            double currentBalance = helper.dataManager.balance;
            // Next excludes its upper bound, so the share is 0.5 to 0.8099 of the current balance.
            float randPercentage = rnd.Next(5000, 8100) / 10000f;
            base_value = randPercentage * currentBalance;
        }

        // A base of at least 10000 keeps the reward above zero for new players with no income and
        // no balance.
        if (base_value < 10000) {
            base_value = 10000;
        }

        // An unknown size word keeps the factor at 1, which becomes 0.75 after the scaling below.
        if (kind == "Small") {
            multiplier = 0.2f;
        } else if (kind == "Medium") {
            multiplier = 0.4f;
        } else if (kind == "Large") {
            multiplier = 0.7f;
        } else if (kind == "Massive") {
            multiplier = 1f;
        } else if (kind == "Colossal") {
            multiplier = 1.2f;
        }

        // Scales every size by 0.75: Small 0.15, Medium 0.3, Large 0.525, Massive 0.75, Colossal
        // 0.9.
        multiplier *= 0.75f;
        reward = base_value * multiplier;

        return reward;
    }

    /// <summary>
    /// Works like getReward_dollar but uses half an hour of expansion income, a minimum of 10, and
    /// rounds down. With no income, Small gives 10 × 0.15 = 1.5, which floors to 1.
    /// </summary>
    double getReward_expansion(string kind) { //Expansion
        double reward = 0;
        float multiplier = 1;

        double base_value = 0;

        double eps = helper.tower.currentExpansionPerSecond;

        if (eps > 0) {
            base_value = 1800 * eps;
        }

        // Also covers zero or negative income, which leaves base_value at 0 above.
        if (base_value < 10) {
            base_value = 10;
        }

        

        if (kind == "Small") {
            multiplier = 0.2f;
        } else if (kind == "Medium") {
            multiplier = 0.4f;
        } else if (kind == "Large") {
            multiplier = 0.7f;
        } else if (kind == "Massive") {
            multiplier = 1f;
        } else if (kind == "Colossal") {
            multiplier = 1.2f;
        }

        multiplier *= 0.75f;
        reward = Math.Floor(base_value * multiplier);

        return reward;
    }

    /// <summary>
    /// Takes a fifteenth of all current and upcoming investors, with a minimum of 10, as the base.
    /// Example: 300 investors in total gives a base of 20, and Medium (0.3) rounds to 6.
    /// </summary>
    double getReward_investor(string kind) { //Investor
        double reward = 0;
        float multiplier = 1;

        // The investor counts are stored as strings and default to "0" when the keys are missing.
        double current = Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
        double next = Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors", "0")) + Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors_plus", "0")); ;
        double base_value = current + next;

        // Math.Round with no mode rounds a value exactly halfway to the even neighbour.
        base_value = Math.Round(base_value / 15);

        if (base_value < 10) {
            base_value = 10;
        }

        if (kind == "Small") {
            multiplier = 0.2f;
        } else if (kind == "Medium") {
            multiplier = 0.4f;
        } else if (kind == "Large") {
            multiplier = 0.7f;
        } else if (kind == "Massive") {
            multiplier = 1f;
        } else if (kind == "Colossal") {
            multiplier = 1.2f;
        }

        
        multiplier *= 0.75f;
        reward = Math.Round(base_value * multiplier);

        return reward;
    }

    /// <summary>
    /// Steps the multiplier 1 → 2 → 5 → 10 → 1. It is ignored while a spin is pending, and a stored
    /// value outside that cycle stays as it is.
    /// </summary>
    public void changeMultiplier() {

        if (spinCounter > 0) {
            return;
        }

        print("multiplier with " + multiplier);
        if (multiplier == 1) {
            multiplier = 2;
        } else if (multiplier == 2) {
            multiplier = 5;
        } else if (multiplier == 5) {
            multiplier = 10;
        } else if (multiplier == 10) {
            multiplier = 1;
        }

        setText();

        // Saved so Start restores the same multiplier on the next launch.
        PlayerPrefs.SetInt("wheelMultiplier", multiplier);

        helper.playClickSound();
    }



}
