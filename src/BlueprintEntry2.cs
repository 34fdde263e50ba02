/*
 * Shows one blueprint in a Unity list row and handles buying, reloading and building with it.
 * setContent deep-clones the given data, raises the clone's stats with the blueprint manager's
 * bonuses, and reads the saved use count and cooldown from PlayerPrefs before filling the texts
 * and choosing the visible button. Type 0 entries can be built and then wait out a cooldown. Types
 * 1 and 2 are bought with dollars or gold. The cooldown lives in remainingTime: it equals the
 * clone's Time when the entry is ready, and reduceTime, resetTime and calculateOfflineProgress
 * move it back toward that value. buildBuilding spreads the new building's citizens over stored
 * tower levels and reports the result to the blueprint manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System;

public class BlueprintEntry2 : MonoBehaviour {
    public Helper2 helper;

    public Text text_name;
    public Text text_category;
    public Text text_life;
    public Text text_height;
    public Text text_base;
    public Text text_luck;
    public Text text_knowHow;
    public Text text_time;
    public Text text_button;
    public Text text_button_dollarValue;
    public Text text_button_dollarUnit;
    public Text text_button_goldValue;

    public GameObject button_buildNow;
    public GameObject button_dollar;
    public GameObject button_gold;
    public GameObject button_reload;
    public GameObject button_close;
    public GameObject button_donate;

    /// <summary>
    /// True while this entry adds one to the flag manager's "blueprints" counter. updateBuyButton
    /// changes the counter only when this value flips, so a ready entry is counted once.
    /// </summary>
    private bool buyable;

    /// <summary>
    /// Unmodified data. Purchases hand this object, not the boosted clone, to the blueprint
    /// manager.
    /// </summary>
    public GDErevBlueprints2Data blueprintData;
    /// <summary>
    /// Working copy with the bonuses applied. All display, timing and cost logic reads this copy.
    /// </summary>
    public GDErevBlueprints2Data blueprintData_clone;
    /// <summary>
    /// Handle of the countdown coroutine. It is non-null only while a countdown is running, and
    /// checkTime uses it to avoid starting a second one.
    /// </summary>
    IEnumerator coroutine;

    /// <summary>
    /// Equal to blueprintData_clone.Time when the entry is ready. Any lower value means a countdown
    /// is in progress.
    /// </summary>
    public int remainingTime;
    /// <summary>
    /// -1 means unlimited uses (Life is "Persistent"). Otherwise it counts the builds left before a
    /// reload is needed.
    /// </summary>
    public int remainingUses;

    int firstTime;

    void Start () {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }

    public void setContent (GDErevBlueprints2Data data) {
        blueprintData = data;
        blueprintData_clone = blueprintData.DeepClone();

        buyable = false;
        // An entry that is filled again may still have a countdown running for its previous data.
        // resetTime stops that countdown before the fields are replaced.
        if (coroutine != null) {
            resetTime();
        }
        modifyData();

        // The saved cooldown is clamped to the boosted Time. For example, a saved 600 with a new
        // Time of 480 becomes 480, which counts as ready.
        remainingTime = PlayerPrefs.GetInt("rev_blueprint_" + blueprintData_clone.Ident + "_remainingTime", blueprintData_clone.Time);
        if (remainingTime > blueprintData_clone.Time) remainingTime = blueprintData_clone.Time;

        if (blueprintData_clone.Life == "Persistent") {
            remainingUses = -1;
        } else {
            // Any Life value other than "Persistent" must parse as an integer, or Int32.Parse
            // throws. When nothing is saved, the full Life count is used.
            remainingUses = PlayerPrefs.GetInt("rev_blueprint_" + blueprintData_clone.Ident + "_remainingUses", Int32.Parse(blueprintData_clone.Life));
        }

        text_name.text = blueprintData_clone.Name;
        text_category.text = blueprintData_clone.Category;

        // For unlimited blueprints the life text is left as it was. Type 0 shows uses left out of
        // the total, and the other types show only the total.
        if (remainingUses != -1) {
            if (blueprintData_clone.Type == 0) {
                text_life.text = remainingUses + "/" + blueprintData_clone.Life + " left";
            } else {
                text_life.text = blueprintData_clone.Life + " uses";
            }
        }

        text_height.text = "Floors: " + blueprintData_clone.HeightMin.ToString("0.0") + " - " + (blueprintData_clone.HeightMax).ToString("0.0");
        text_base.text = "Base: " + blueprintData_clone.Base + "%";
        text_luck.text = "Luck: " + blueprintData_clone.Luck + "%";
        text_knowHow.text = "Know-how: +" + blueprintData_clone.Knowhow;

        changeButton();

        // Only type 0 has a cooldown, so only it runs checkTime. The purchasable types fill in
        // their price instead.
        if (blueprintData_clone.Type == 0) {
            checkTime();
            updateBuyButton();
        }
        if (blueprintData_clone.Type == 1) {
            setBuyButton_dollar();
        }
        if (blueprintData_clone.Type == 2) {
            setBuyButton_gold();
        }
    }

    /// <summary>
    /// Rebuilds the clone's stats from the original data plus the manager's bonuses, so calling it
    /// again does not stack the bonuses. Time is cut by a percentage and Knowhow is raised by one.
    /// For example, Time 600 with waitingTime 20 gives (int)(600 × 0.8) = 480, and Knowhow 50 with
    /// knowHowGain 10 gives 55.
    /// </summary>
    public void modifyData() {
        if (helper == null) {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }

        blueprintData_clone.HeightMax = blueprintData.HeightMax + helper.blueprintManager.maxFloors;
        blueprintData_clone.HeightMin = blueprintData.HeightMin + helper.blueprintManager.minFloors;
        blueprintData_clone.Base = blueprintData.Base + helper.blueprintManager.baseSize;
        blueprintData_clone.Luck = blueprintData.Luck + helper.blueprintManager.luckChance;
        blueprintData_clone.Time = (int) (blueprintData.Time * (1f - helper.blueprintManager.waitingTime / 100f));
        blueprintData_clone.Knowhow = (int) (blueprintData.Knowhow * (1f + helper.blueprintManager.knowHowGain / 100f));
        // The flat floor bonuses can push the minimum above the maximum. Clamping keeps the range
        // valid for the random height roll in buildBuilding.
        if(blueprintData_clone.HeightMin > blueprintData_clone.HeightMax) {
            blueprintData_clone.HeightMin = blueprintData_clone.HeightMax;
        }
    }

    /// <summary>
    /// formMoney's result is split at the first space into a number and an optional unit word. A
    /// unit longer than 12 characters is cut to its first 12 characters followed by ".". Without a
    /// space the unit label is hidden.
    /// </summary>
    public void setBuyButton_dollar () {
        if (helper == null) {
            helper = GameObject.Find ("GameManager").GetComponent<Helper2>();
        }

        string temp_moneyString = helper.formMoney(double.Parse(blueprintData_clone.Cost));
        string[] split = temp_moneyString.Split(' ');

        string valuePart = split[0];

        if (split.Length > 1) {
            string unitPart = split[1];
            if (unitPart.Length > 12) {
                unitPart = unitPart.Substring(0, 12) + ".";
            }
            text_button_dollarUnit.gameObject.SetActive(true);
            text_button_dollarUnit.text = unitPart;
        } else {
            text_button_dollarUnit.gameObject.SetActive(false);
        }

        text_button_dollarValue.text = "$" + valuePart;

        // TimeSpan formats the seconds as hh:mm:ss, so 480 shows as 00:08:00. Negative times are
        // shown as zero.
        text_time.text = "Waiting Time: " + new TimeSpan(0, 0, Math.Max(blueprintData_clone.Time, 0)).ToString();
        updateBuyButton();
    }

    /// <summary>
    /// The balance is checked, the cost is deducted, the purchase is marked with status 1 and the
    /// original data is registered with the blueprint manager. The change is then saved to
    /// PlayerPrefs.
    /// </summary>
    public void buyDollar () {
        print ("Button für " + blueprintData_clone.Ident + " wurde gedrückt.");

        if (helper.checkBalance(double.Parse(blueprintData_clone.Cost), "Dollar")) {
            print ("Kann gekauft werden.");

            helper.playCashSound();
            helper.setBalance(-double.Parse(blueprintData_clone.Cost), "Dollar");
            PlayerPrefs.SetInt("rev_blueprint_" + blueprintData_clone.Ident + "_status", 1);

            firstTime = 0;
            helper.blueprintManager.addBlueprint(this.blueprintData);
            PlayerPrefs.Save();

            // The owned-blueprints statistic starts from 4 when no value is saved yet, so the
            // first purchase records 5.
            int m_statistics_blueprints_owned = PlayerPrefs.GetInt("statistics_blueprints_total_owned", 4) + 1;
            PlayerPrefs.SetInt("statistics_blueprints_total_owned", m_statistics_blueprints_owned);
            helper.googleManager.achievement_blue_unlocked();
        } else {
            print ("Kann NICHT gekauft werden.");
        }
    }

    public void setBuyButton_gold () {
        if (helper == null) {
            helper = GameObject.Find ("GameManager").GetComponent<Helper2>();
        }

        text_button_goldValue.text = blueprintData_clone.Cost;
        text_time.text = "Waiting Time: " + new TimeSpan(0, 0, Math.Max(blueprintData_clone.Time, 0)).ToString();
        updateBuyButton();
    }

    /// <summary>
    /// Gold purchases take two steps. This step only opens a confirmation dialog for this entry, or
    /// the gold-needed dialog if the balance is too low.
    /// </summary>
    public void buyGold () {
        if (helper.checkBalance(double.Parse(blueprintData_clone.Cost), "Gold")) {
            helper.blueprintManager.showSafetyDialog (this);
        } else {
            helper.shopManager.showGoldNeededDialog();
        }
    }

    /// <summary>
    /// Runs after the confirmation dialog. The balance is checked again because it can change while
    /// the dialog is open. Apart from using gold, tagging the charge and logging an analytics
    /// event, the steps match buyDollar.
    /// </summary>
    public void buyGold_afterDialog () {
        print ("Button für " + blueprintData_clone.Ident + " wurde gedrückt.");

        if (helper.checkBalance(double.Parse(blueprintData_clone.Cost), "Gold")) {
            print("Kann gekauft werden.");

            helper.playCashSound();
            helper.setBalance("blueprint_bought", -double.Parse(blueprintData_clone.Cost), "Gold");
            PlayerPrefs.SetInt("rev_blueprint_" + blueprintData_clone.Ident + "_status", 1);

            firstTime = 0;
            helper.blueprintManager.addBlueprint(this.blueprintData);
            PlayerPrefs.Save();

            int m_statistics_blueprints_owned = PlayerPrefs.GetInt("statistics_blueprints_total_owned", 4) + 1;
            PlayerPrefs.SetInt("statistics_blueprints_total_owned", m_statistics_blueprints_owned);
            helper.googleManager.achievement_blue_unlocked();
            helper.analytics.logEvent_gold("blueprint", blueprintData_clone.Ident);
        } else {
            print ("Kann NICHT gekauft werden.");
        }
    }

    /// <summary>
    /// Restores a used-up blueprint to its full Life count for a fixed 10 gold. The reload button
    /// only appears when remainingUses is 0, which never happens for unlimited blueprints, so Life
    /// parses as a number here.
    /// </summary>
    public void buyReload() {
        print ("Button für " + blueprintData_clone.Ident + " wurde gedrückt.");

        if (helper.checkBalance(10d, "Gold")) {
            print ("Kann gekauft werden.");

            helper.playCashSound();
            helper.setBalance("blueprint_reload", -10d, "Gold");
            remainingUses = Int32.Parse(blueprintData_clone.Life);
            PlayerPrefs.SetInt("rev_blueprint_" + blueprintData_clone.Ident + "_remainingUses", remainingUses);
            text_life.text = remainingUses + "/" + blueprintData_clone.Life + " left";

            button_reload.gameObject.SetActive(false);
            button_buildNow.gameObject.SetActive(true);
            updateBuyButton();
            PlayerPrefs.Save();
        } else {
            print ("Kann NICHT gekauft werden.");
        }
    }

    public void donateBlueprint() {
        helper.blueprintManager.showReinvestDialog(this);
    }

    /// <summary>
    /// Hides all action buttons and then shows exactly one. Running out of uses takes priority over
    /// the type and shows reload. Donate appears only for type 0.
    /// </summary>
    private void changeButton() {
        button_reload.gameObject.SetActive(false);
        button_buildNow.gameObject.SetActive(false);
        button_dollar.gameObject.SetActive (false);
        button_gold.gameObject.SetActive (false);
        if(remainingUses == 0) {
            button_reload.gameObject.SetActive(true);
        } else if (blueprintData_clone.Type == 0) {
            button_buildNow.gameObject.SetActive(true);
        } else if (blueprintData_clone.Type == 1) {
            button_dollar.gameObject.SetActive(true);
        } else if (blueprintData_clone.Type == 2) {
            button_gold.gameObject.SetActive(true);
        }
        button_donate.gameObject.SetActive(false);
        if (blueprintData_clone.Type == 0) {
            button_donate.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Ready means remainingTime is back at the full Time. Otherwise the countdown text is shown,
    /// and a countdown coroutine is started through the coroutine manager only if none is running.
    /// </summary>
    private void checkTime () {
        if (helper == null) {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }

        if (blueprintData_clone.Time == remainingTime) {
            text_time.text = "Ready to use";
        } else {
            text_time.text = "Ready in " + new TimeSpan(0, 0, Math.Max(remainingTime, 0)).ToString();

            if (coroutine == null) {
                coroutine = helper.coroutineManager.blueprintEntry2_reduceTime(this);
                helper.coroutineManager.startCoroutine_blueprintEntry2_reduceTime(coroutine);
            }
        }
    }

    /// <summary>
    /// Counts down one step. When zero is reached, the entry returns to full time and is ready
    /// again.
    /// </summary>
    public void reduceTime() {
        remainingTime -= 1;
        if (remainingTime <= 0) {
            resetTime();
        } else {
            checkTime();
        }
    }

    /// <summary>
    /// Stops and clears the countdown before checkTime runs. Because remainingTime now equals Time,
    /// checkTime does not start a new countdown, and updateBuyButton sees a null coroutine and
    /// reports ready.
    /// </summary>
    public void resetTime() {
        remainingTime = blueprintData_clone.Time;
        helper.coroutineManager.stopCoroutine_blueprintEntry2_reduceTime(coroutine);
        coroutine = null;
        checkTime();
        updateBuyButton();
    }

    public void updateBuyButton() {
        // Used as the target when Type matches none of the three cases.
        GameObject target = button_buildNow;

        bool colorMode = true;

        if (blueprintData_clone.Type == 0) { //Blueprint
            // A running coroutine also counts as not ready, even when the times happen to match.
            if (blueprintData_clone.Time != remainingTime || coroutine != null) { //Not ready

                colorMode = false;
                text_button.text = "Not ready";

                if (buyable) {
                    helper.flagManager.setFlagCounter("blueprints", -1);
                    buyable = false;
                }
            } else {
                text_button.text = "Build now";
                if (!buyable) {
                    helper.flagManager.setFlagCounter("blueprints", 1);
                    buyable = true;
                }
            }
            target = button_buildNow;

        }

        if (blueprintData_clone.Type == 1) { //Dollar
            if (!helper.checkBalance(double.Parse(blueprintData_clone.Cost), "Dollar")) {
                colorMode = false;
            }
            target = button_dollar;
        }

        if (blueprintData_clone.Type == 2) { //Gold
            if (!helper.checkBalance(double.Parse(blueprintData_clone.Cost), "Gold")) {
                colorMode = false;
            }

            target = button_gold;
        }
        // Unaffordable or not-ready buttons are tinted grey. Available ones get the accent color.
        if (!colorMode) {
            target.GetComponent<Image>().color = new Color32(152, 152, 152, 255);
        } else {
            target.GetComponent<Image>().color = new Color32(146, 113, 126, 255);
        }
    }

    public void buildNow () {
        print ("Start buildNow");
        print ("remainingUses = " + remainingUses);

        // Using energy requires the same readiness and use-count checks as the build below, plus
        // at least one building left. When buildings_left is not saved yet, it defaults to gEnergy
        // plus the know-how energy bonus. energyUsed then boosts both the citizen space and the
        // know-how of this build.
        if (helper.blueprintManager.energyStatus == 1 && blueprintData_clone.Time == remainingTime && (remainingUses > 0 || remainingUses == -1) && PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) > 0) {
            PlayerPrefs.SetInt("buildings_left", PlayerPrefs.GetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)) - 1);
            helper.canvasManager.SetHeaderValue("buildings_left");
            helper.blueprintManager.energyUsed = true;
            PlayerPrefs.GetFloat("knowhow_energyBoost", 25);
        }

        if(!helper.gotAllHints && helper.taskManager.currentTask.name == "task_blue01") {
            helper.taskManager.progressTask(1);
        }

        // buildBuilding lowers remainingTime by one. As a result, the updateBuyButton and
        // checkTime calls that follow see the entry as not ready and start the cooldown.
        if (blueprintData_clone.Time == remainingTime) {
            if (remainingUses > 0 || remainingUses == -1) {
                buildBuilding();
                updateBuyButton();
                checkTime();
                if (remainingUses != -1) {
                    remainingUses -= 1;
                    print("remainingUses2 = " + remainingUses);
                    if (remainingUses == 0) {
                        changeButton();
                    }
                    text_life.text = remainingUses + "/" + blueprintData_clone.Life + " left";
                }
                int m_knowhow = blueprintData_clone.Knowhow;
                // The boost is a saved percentage that defaults to 25, giving a factor of 1.25.
                // For example, Knowhow 55 with energy used gives (int)68.75 = 68.
                float m_energyBoost_knowhow = 1 + (PlayerPrefs.GetFloat("knowhow_energyBoost", 25) / 100);
                if (helper.blueprintManager.energyUsed) {
                    m_knowhow = (int) (m_knowhow * m_energyBoost_knowhow);
                }
                helper.setBalance(m_knowhow, "Knowhow");
                // Unlimited blueprints save -1 here, so a later setContent reads them back as
                // unlimited.
                PlayerPrefs.SetInt("rev_blueprint_" + blueprintData_clone.Ident + "_remainingUses", remainingUses);
                PlayerPrefs.Save();

                // Cleared after each build so the energy boost applies to only one construction.
                helper.blueprintManager.energyUsed = false;
            }
        }
    }

    private void buildBuilding () {

        print("Start buildBuilding");

        helper.playSound("hammer");
        helper.flagManager.removeFlag ("home");
        helper.flagManager.removeFlag ("playButton");

        remainingTime -= 1;

        // A Base of 100% gives a ground floor of 30 space.
        float basement = (30f * blueprintData_clone.Base / 100f);

        System.Random rand = new System.Random();

        // The height is rolled in tenths of a displayed floor. With HeightMin 2.0 and HeightMax
        // 5.0, Next(200, 500) might return 347, which gives 34.7 and then rounds to 35 (3.5 floors
        // when divided by 10). Next excludes its upper bound, and equal bounds return that bound.
        float height = (rand.Next((int) (blueprintData_clone.HeightMin * 100), (int) (blueprintData_clone.HeightMax * 100)) / 10f);

        height = (int) Math.Round(height, 0);

        // Space shrinks linearly up the building, ending 25 below the ground floor at the top. For
        // a height of 35 the step is about 0.71.
        float reduceRate = 25 / height;

        print("basement = " + basement + "; height = " + height + "; reduction = " + reduceRate);

        List<double[]> changeList = new List<double[]>();

        double totalCitizens = 0;
        double baseCitizens = 0;
        double hCitizens = 0;

        int levelNum = 1;
        int tempCounter = 0;
        double temp_MaxSpace = Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1"));
        double temp_BasicSpace = 0;
        float m_energyBoost_knowhow = 1 + (PlayerPrefs.GetFloat("knowhow_energyBoost", 25) / 100);

        // Runs height + 1 steps. Every tenth step, and the final step, closes a group of floors
        // that becomes one tower level.
        for (int i = 0; i <= height; i++) {
            int space = (int) (basement - reduceRate * (i));
            if (helper.blueprintManager.energyUsed) {
                space = (int) (space * m_energyBoost_knowhow);
            }
            baseCitizens += space;
            tempCounter++;

            // Each of the first ten levels has its own luck roll. Its luck-multiplied citizens are
            // added to that level's saved total, and the amount counted for the result is scaled
            // by the level's space multiplier and the overall tower space. For example, 280 space
            // with luck ×2 stores 560, and with multipliers 1.5 and 2 it adds 1680 to the total.
            if ((tempCounter == 10) || (i == height)) {
                int multiplier = 1;
                if (levelNum <= 10) {
                    // Next(0, 100) returns 0 to 99, so a Luck of 30 succeeds 30% of the time, and
                    // a Luck of 100 or more always succeeds.
                    if (blueprintData_clone.Luck > rand.Next(0, 100)) {
                        multiplier = (int) helper.blueprintManager.luckMultiplier;
                        print ("Got luckbonus");
                    }
                    baseCitizens = baseCitizens * multiplier;
                    PlayerPrefs.SetFloat("rev_level_" + levelNum + "_citizens", PlayerPrefs.GetFloat("rev_level_" +levelNum + "_citizens") + (float) (baseCitizens));
                    temp_BasicSpace = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + levelNum + "_space_multiplier", "1"));

                    baseCitizens = baseCitizens * temp_BasicSpace * temp_MaxSpace;

                    totalCitizens += baseCitizens;

                    changeList.Add(new double [] {baseCitizens, multiplier});

                    baseCitizens = 0;
                    tempCounter = 0;
                    levelNum++;
                } else {
                    // Once ten levels are stored, further space is collected in hCitizens as the
                    // luxury tier instead of going to a numbered level.
                    hCitizens += baseCitizens;
                }
            }
        }
        // The luxury tier gets one luck roll of its own. A saved luxury total of 0 means the
        // luxury entry must first be created. Otherwise the citizens are added to the existing
        // entry, and the total counts them scaled by its space.
        if (hCitizens > 0) {
            int multiplier = 1;
            if (blueprintData_clone.Luck > rand.Next(0, 100)) {
                multiplier = (int) helper.blueprintManager.luckMultiplier;
                print ("Got luckbonus");
            }
            hCitizens = hCitizens * multiplier;

            changeList.Add(new double [] {hCitizens, multiplier});

            if (Convert.ToDouble(PlayerPrefs.GetString("rev_luxury_citizens", "0")) == 0) {
                PlayerPrefs.SetString("rev_luxury_citizens", (hCitizens.ToString()));

                helper.tower.initializeLuxuryEntry();
            } else {
                helper.luxuryEntry.addCitizens(hCitizens);
            }

            hCitizens = hCitizens * helper.luxuryEntry.space;
            totalCitizens += hCitizens;

            print ("Level H citizens = " + hCitizens + "; totalCitizens = " + totalCitizens);

            int statistics_highSocietyBuildings = (int) PlayerPrefs.GetInt("statistics_highSocietyBuildings", 0) + 1;
            PlayerPrefs.SetInt("statistics_highSocietyBuildings", statistics_highSocietyBuildings);
            helper.dialogOutfit.checkForReward("highSociety", statistics_highSocietyBuildings);
        }

        // rev_maxLevel keeps the tallest building so far in displayed floors (tenths divided by
        // 10).
        if (PlayerPrefs.GetFloat("rev_maxLevel") < (height / 10)) {
            PlayerPrefs.SetFloat("rev_maxLevel", (height / 10));
        }

        helper.updateTowerEntries = true;

        // Uses the same boosted know-how formula as buildNow, so the result dialog matches the
        // amount credited.
        int m_knowHow = blueprintData_clone.Knowhow;
        if (helper.blueprintManager.energyUsed) {
            m_knowHow = (int) (m_knowHow * m_energyBoost_knowhow);
        }
        helper.blueprintManager.showConstructionResult((height / 10), totalCitizens, hCitizens, m_knowHow, changeList);

        if(helper.taskManagerReal.currentTask.kind == "build_blue") {
            helper.taskManagerReal.progressTask(1);
        }

        PlayerPrefs.SetInt("statistics_buildingBlueprint", PlayerPrefs.GetInt("statistics_buildingBlueprint",0)+1);
    }

    /// <summary>
    /// Applies the time passed while the game was closed, but only to a running countdown. If the
    /// elapsed time covers the rest of the cooldown, the entry is reset to ready.
    /// </summary>
    public void calculateOfflineProgress() {
        if(this.remainingTime < this.blueprintData_clone.Time) {
            this.remainingTime = this.remainingTime - Helper2.timeDiff;

            if (this.remainingTime <= 0) {
                resetTime();
            }
        }
    }
}
