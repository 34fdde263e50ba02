/*
 * Drives one basement row in a Unity idle-game tower. It reads static GDE basement data and
 * per-building PlayerPrefs values, derives star-coin income and dollar loss per production cycle,
 * prices multi-level upgrades as a geometric series, and writes the results into Text fields and a
 * buy button. unlock_setContent and unlock_buy handle a locked row, and setContent initializes an
 * unlocked one. buyNext, updateContent, giveUpgradeReward and sliderChanged then recompute shared
 * fields such as sliderReal, maxTime and the boost product. A production slider scales output and
 * checkLoss lowers it against a money-per-second threshold, while a toggle stops or resumes
 * coroutines hosted by the coroutine manager. State is saved under keys suffixed with
 * buildingLevel on purchase, pause and quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using GameDataEditor;

/// <summary>
/// One component per basement level. Its public Text, Button and GameObject fields are wired in the
/// scene, and every persisted value uses a PlayerPrefs key built from "rev_basement_" plus
/// buildingLevel.
/// </summary>
public class BasementEntry : MonoBehaviour
	{
	/// <summary>
	/// Resolved lazily from the "GameManager" object by several public entry points when it is
	/// still unassigned.
	/// </summary>
	public Helper2 helper;

    /// <summary>
    /// One-based: the GDE record for this row is allBasementData[buildingLevel - 1], and the number
    /// also distinguishes this row's PlayerPrefs keys from other basements'.
    /// </summary>
    public int buildingLevel;

    public Text text_levelSign;
    public Text text_upgradeLevel;
    public Text text_income;
    public Text text_loss;
    public Text text_buyLabel;
    public Text text_costValue;
    public Text text_costUnit;
    public Text text_time;
	public Text text_nextReward;
	public Text text_production;

	public RectTransform progressBar;
    /// <summary>
    /// Fraction of the progress bar per second of cycle, 1 / maxTime, or 1 once the cycle is one
    /// second or shorter; progressBarCurrentLength is reset to it whenever it changes.
    /// </summary>
    public double progressBarSectionLength;
    public double progressBarCurrentLength;

	/// <summary>
	/// Paused by stopProduction and played by resumeProduction; restartTween is raised whenever
	/// curTime has to be clamped down to a shorter maxTime.
	/// </summary>
	public Tween tween;
    public bool restartTween = false;
    public Button buyButton;
    public GameObject levelSign;

    public Toggle toggle;
    public Slider slider;
    /// <summary>
    /// True while a slider value of 0 has stopped production, so turning the toggle on does not
    /// resume until the slider moves off 0.
    /// </summary>
    bool sliderStoppedProduction;
	/// <summary>
	/// When false, the next sliderChanged call skips its trailing updateContent once and sets this
	/// back to true; it is cleared just before code assigns slider.value itself.
	/// </summary>
	bool sliderUpdate = true;

    public GameObject unlock;
    public Button unlock_buyButton;
    public Text text_unlock_expansion;
    public Text text_unlock_cost;
    public Text text_unlock_costValue;
    public Text text_unlock_costUnit;

	public Image portraitBackground;

	/// <summary>
	/// Per-cycle amounts, or per-second amounts once maxTime is at most one second; maxTime is the
	/// cycle length in seconds and curTime the remaining time of the current cycle.
	/// </summary>
	public double income;
	public double loss;
	public double maxTime;
	public double curTime;

	/// <summary>
	/// Derived by updateIncomePerSecond and zeroed by stopProduction; the helper flags set
	/// alongside them tell the helper to re-aggregate.
	/// </summary>
	public double incomePerSecond;
	public double lossPerSecond;

	/// <summary>
	/// Product of all "Speed" rewards, persisted as a string; maxTime is basementData.Speed divided
	/// by this and the global basement speed factor.
	/// </summary>
	public double speedMultiplier;

	public double expansion;
	public double expansionMultiplier;

    /// <summary>
    /// Divisor on loss, multiplied by each "Loss" reward and persisted with SetFloat.
    /// </summary>
    public float lossMultiplier;

	/// <summary>
	/// Created once in setContent by the coroutine manager; the same enumerator instances are later
	/// stopped and restarted by the toggle and slider.
	/// </summary>
	private IEnumerator coroutine;
	private IEnumerator coroutine2;

	private double costUnlock;
    /// <summary>
    /// Overwritten from basementData.CostBase in setContent; costFactor is the per-level price
    /// ratio and also the base of the loss growth exponent.
    /// </summary>
    double costBase = 100;
    double origCostBase;
    float costFactor = 1.15f;
	private double cost;
	public float upgradeLevel;
	/// <summary>
	/// Number of levels one purchase buys; -1 (max affordable) and -2 (up to the next reward) are
	/// sentinels that getTotalCost replaces with a concrete count.
	/// </summary>
	int multiplier = 1;
	private double expansionBase;
	private double lossBase;
	private double lossOrigBase;
	/// <summary>
	/// Price of the next single level, cached by getTotalCost and used as the starting total by the
	/// max-level scans.
	/// </summary>
	private double x1Cost;
    public GDEbasementData basementData;
    GDEbasementRewardData nextReward;
    /// <summary>
    /// Scanned in order for the first entry whose Count exceeds the level, so entries are expected
    /// in ascending Count.
    /// </summary>
    List<GDEbasementRewardData> basementRewards = new List<GDEbasementRewardData>();
    string nextRewardKind;
    float nextRewardValue;
    /// <summary>
    /// Boost factors multiplied into income; synergy and luxuryBoost are 1 plus a percentage / 100,
    /// e.g. a 25 % synergy sum gives 1.25.
    /// </summary>
    float synergy = 1f;
    double prestige = 1d;
	float expansionBoost = 1f;
	float luxuryBoost = 1f;
	public float chargerBoost = 1f;
	public string incomePrefix = string.Empty;

	/// <summary>
	/// Set once maxTime drops to one second or less; from then on income and loss are shown per
	/// second with the " / s" suffix and the shimmer effect runs.
	/// </summary>
	public bool speedMaximumReached;
	public bool timeSync;
	/// <summary>
	/// Each per-second value is multiplied by (1 + clickedPortrait).
	/// </summary>
	public int clickedPortrait = 0;
    public bool clickedPortraitStarted = false;
    public int averageClicks = 0;

    /// <summary>
    /// Shared by animateLevelSign and animateCharacter, so a running tween of one suppresses a new
    /// start of the other.
    /// </summary>
    Tweener tweenSign;
    /// <summary>
    /// Holds multiplier as it was on entry to getTotalCost, so the -1 sentinel can still be
    /// recognized after multiplier is resolved.
    /// </summary>
    int origMultiplier = 0;
    System.Random rnd = new System.Random();
	/// <summary>
	/// Result of helper.ExpScale for the slider value and maximum; income grows linearly with it
	/// and loss exponentially via costFactor^(sliderReal - 1).
	/// </summary>
	double sliderReal;
	public GameObject toggleB;

    /// <summary>
    /// Level-10 achievement milestones; setContent pre-sets them for levels already passed so
    /// buyNext reports each threshold only once.
    /// </summary>
    public bool reached50;
    public bool reached200;
    public bool reached700;
    public GameObject shimmerObject04;
    public GameObject shimmerObject05;

    private Coroutine cr_shimmer;
    private Coroutine cr_shimmer2;

	private Transform avatar;

    void Start()
        {
        }

    /// <summary>
    /// Shows the preview a locked basement would produce once bought. Income here leaves out
    /// sliderReal, while lossBase uses whatever sliderReal currently holds. It ends by pricing the
    /// unlock button.
    /// </summary>
    public void unlock_setContent()
        {
        if (helper== null)
            {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
            }
        // Looked up only while buildingLevel is within the data list; otherwise basementData keeps
        // its current value.
        if (basementData == null && buildingLevel <= helper.gdeManager.allBasementData.Count)
            {
            basementData = helper.gdeManager.allBasementData[buildingLevel - 1];
                       
            }

        unlock.SetActive(true);
        expansionBase = basementData.Expansion;
		expansionMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_basement_" + buildingLevel + "_expansion_multiplier", "1"));
		double double2 = Convert.ToDouble(PlayerPrefs.GetString("All basement expansion", "1"));
		expansion = expansionBase * expansionMultiplier *double2;
		lossOrigBase = double.Parse(basementData.Loss) * helper.gBaseLossMod;
		costFactor = basementData.CostFactor;

		lossBase = lossOrigBase * Math.Pow(costFactor, sliderReal - 1);
        lossMultiplier = PlayerPrefs.GetFloat("rev_basement_" + buildingLevel + "_loss_multiplier", 1f);
		float float3 = PlayerPrefs.GetFloat("All basement loss reduction", 1f);
		double double3 = Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth", "1"));

		if (helper.synergyManager.synergySum_of_basement_from_floors.ContainsKey(buildingLevel))
			synergy = (1 + helper.synergyManager.synergySum_of_basement_from_floors[buildingLevel] / 100f);

		prestige = helper.totalPrestigeBonus;
		expansionBoost = helper.coroutineManager.expansionBoost;
		luxuryBoost = (1 + helper.luxuryEntry.basementBonus / 100f);

		speedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_basement_" + buildingLevel + "_speed_multiplier", "1"));

        double double4 = Convert.ToDouble(PlayerPrefs.GetString("All basement speed", "1"));
        maxTime = basementData.Speed / (speedMultiplier * double4);

        // With a cycle longer than a second the values are per cycle; otherwise both are scaled by
        // 1 / maxTime into per-second values, e.g. maxTime 0.5 doubles them.
        if (maxTime > 1)
        {
            income = expansion * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost;
            loss = lossBase * double3 / (lossMultiplier * float3);
        }
        else
        {
            income = expansion * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost * (1 / maxTime);
            loss = lossBase * double3 / (lossMultiplier * float3) * (1 / maxTime);
        }
        // Clamps to a ceiling just below double.MaxValue, so an overflowing Math.Pow result of
        // Infinity is stored and formatted as that finite ceiling.
        if (loss > 9.99999E+305)
            loss = 9.99999E+305;
        // A row that earns nothing is charged nothing.
        if (income == 0)
            loss = 0;
        text_levelSign.text = "Base " + buildingLevel;
        text_unlock_expansion.text = "Star Coins = ★" + helper.formMoney(income);
        text_unlock_cost.text = "Loss = $" + helper.formMoney(loss);
        // Unlock price comes from the GDE record as a string and is parsed with double.Parse.
        costUnlock = double.Parse(basementData.Unlock);
        unlock_setBuyButton();
        }

    /// <summary>
    /// Splits the formatted unlock price on spaces. The first part goes into the value text. A
    /// second part, if present, is upper-cased into the unit text, and the value is top-aligned
    /// above it. Without a unit, the value is centered. The button is grey when the expansion
    /// balance is too low and orange otherwise.
    /// </summary>
    public void unlock_setBuyButton()
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        string fullCost = helper.formMoney(costUnlock);
        string[] split = fullCost.Split(' ');
        string costOnly = split[0];
        if (split.Length > 1)
        {
            text_unlock_costUnit.gameObject.SetActive(true);
            text_unlock_costUnit.text = split[1].ToUpper();
            text_unlock_costValue.alignment = TextAnchor.UpperCenter;
        }
        else
        {
            text_unlock_costUnit.gameObject.SetActive(false);
            text_unlock_costValue.alignment = TextAnchor.MiddleCenter;
        }
        text_unlock_costValue.text = "★" + costOnly;
        if (!helper.checkBalance(costUnlock, "Expansion"))
        {
            unlock_buyButton.GetComponent<Image>().color = new Color32(160, 160, 160, 255);
        }
        else
        {
            unlock_buyButton.GetComponent<Image>().color = new Color32(249, 159, 61, 255);
        }
    }

    /// <summary>
    /// Buys the unlock only when the expansion balance covers it. It sets level 1, bumps the global
    /// basement counter, hides the unlock panel, then builds the row via setContent before the
    /// tower adds the next entry and income per second is published.
    /// </summary>
    public void unlock_buy()
        {
        if (helper.checkBalance(costUnlock, "Expansion"))
            {
            helper.setBalance(-costUnlock, "Expansion");

			upgradeLevel = 1f;
            PlayerPrefs.SetFloat("rev_basement_" + buildingLevel + "_level", upgradeLevel);

            // The counter is stored as a float; the equality test fires the charger start only on
            // the purchase that brings it exactly to 10.
            PlayerPrefs.SetFloat("rev_maxBasement", PlayerPrefs.GetFloat("rev_maxBasement", 0) + 1);
            if (PlayerPrefs.GetFloat("rev_maxBasement", 0) == 10)
                helper.charger.Start();

            unlock.active = false;
            setContent();
            helper.tower.addBasementEntry();
            updateIncomePerSecond();
            if (!helper.tower.quickBuy_active)
                helper.playCashSound();
            // Tutorial task progress applies only to the first basement while "task_base01" is the
            // current task and not all hints are done.
            if (!helper.gotAllHints && buildingLevel == 1 && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_base01")
                helper.taskManager.progressTask(1);
            if (buildingLevel == 10)
                helper.googleManager.achievement_reachedFloor10("base");
            }
        else
            {
            }
        }


    /// <summary>
    /// Full initialization of an unlocked row. It loads data, level, rewards and boosts, restores
    /// the slider and toggle, derives loss, income and cycle timing, creates the production
    /// coroutines once, and finally prices the buy button and shows the next reward. Later steps
    /// read fields set by earlier ones, e.g. lossBase needs sliderReal.
    /// </summary>
    public void setContent()
        {
        if (helper == null)
            {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
            }
        // The avatar is a sibling named "Avatar (1)" under toggleB's parent and is the target of
        // animateCharacter.
        avatar = toggleB.transform.parent.Find("Avatar (1)");
        if (basementData == null && buildingLevel <= helper.gdeManager.allBasementData.Count)
        {
            basementData = helper.gdeManager.allBasementData[buildingLevel - 1];
            
        }

		costBase = double.Parse(basementData.CostBase);
        origCostBase = costBase;
        costFactor = basementData.CostFactor;
        expansionBase = basementData.Expansion;
        // A missing key defaults to level 1.
        upgradeLevel = PlayerPrefs.GetFloat("rev_basement_" + buildingLevel + "_level", 1);
        if (buildingLevel == 10)
        {
            if (!reached50 && upgradeLevel >= 50)
                reached50 = true;
            if (!reached200 && upgradeLevel >= 200)
                reached200 = true;
            if (!reached700 && upgradeLevel >= 700)
                reached700 = true;
        }

        if (helper.gdeManager.allBasementRewards.ContainsKey(buildingLevel))
            basementRewards = helper.gdeManager.allBasementRewards[buildingLevel];
        if (helper.synergyManager.synergySum_of_basement_from_floors.ContainsKey(buildingLevel))
            synergy = (1 + helper.synergyManager.synergySum_of_basement_from_floors[buildingLevel] / 100f);
        prestige = helper.totalPrestigeBonus;
		expansionBoost = helper.coroutineManager.expansionBoost;
		luxuryBoost = (1 + helper.luxuryEntry.basementBonus / 100f);

        text_levelSign.text = "Base " + buildingLevel;
        text_upgradeLevel.text = "Lvl " + upgradeLevel;
        slider.maxValue = upgradeLevel;
        slider.minValue = 0;
		// Cleared before the saved value is assigned, so a resulting sliderChanged call skips its
		// trailing updateContent; the saved value defaults to upgradeLevel, i.e. full production.
		sliderUpdate = false;
		slider.value = PlayerPrefs.GetFloat("rev_basement_" + buildingLevel + "_save_sliderValue", upgradeLevel);
		sliderReal = helper.ExpScale(slider.value, slider.maxValue);

        text_production.text = (getSliderPercent(slider.value));
        if (PlayerPrefs.GetInt("rev_basement_" + buildingLevel + "_save_toggleValue", 1) == 1)
            toggle.isOn = true;
        else
            toggle.isOn = false;

        lossOrigBase = double.Parse(basementData.Loss) * helper.gBaseLossMod;
        // Loss base grows geometrically with sliderReal, e.g. costFactor 1.15 and sliderReal 3
        // give lossOrigBase × 1.3225.
        lossBase = lossOrigBase * Math.Pow(costFactor, sliderReal - 1);
        expansionMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_basement_" + buildingLevel + "_expansion_multiplier", "1"));
        double double2 = Convert.ToDouble(PlayerPrefs.GetString("All basement expansion", "1"));
        expansion = expansionBase * expansionMultiplier * double2;

        income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost;
        text_income.text = "★" + helper.formMoney(income);

        lossMultiplier = PlayerPrefs.GetFloat("rev_basement_" + buildingLevel + "_loss_multiplier", 1f);
        float float3 = PlayerPrefs.GetFloat("All basement loss reduction", 1f);
        double double3 = Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth", "1"));
        loss = lossBase * double3 / (lossMultiplier * float3);

        if (loss > 9.99999E+305)
            loss = 9.99999E+305;
        if (income == 0)
            loss = 0;
        text_loss.text = "-$" + helper.formMoney(loss);

        speedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_basement_" + buildingLevel + "_speed_multiplier", "1"));

		double double4 = Convert.ToDouble(PlayerPrefs.GetString("All basement speed", "1"));
        maxTime = basementData.Speed / (speedMultiplier * double4);
        // Restores the remaining cycle time saved on pause or quit, otherwise a full cycle; the
        // timer text shows whole seconds, truncated.
        curTime = Convert.ToDouble(PlayerPrefs.GetString("rev_basement_" + buildingLevel + "_save_curTime", maxTime.ToString()));
        text_time.text = new TimeSpan(0, 0, (int)curTime).ToString();

		// Cycles of one second or less keep the bar full and the timer at zero, and re-derive
		// income and loss per second with the " / s" suffix.
		if (maxTime > 1)
			{
			progressBarSectionLength = 1d / maxTime;
			}
		else
			{
			speedMaximumReached = true;

            playShimmerAnimation();

            timeSync = true;
			incomePrefix = " / s";
			progressBarSectionLength = 1;
			progressBar.localScale = new Vector3(1, 1, 1);
			text_time.text = "00:00:00";
			income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost * (1 / maxTime);
			text_income.text = "★" + helper.formMoney(income).Replace(' ', '\n') + incomePrefix;
			loss = (double)(lossBase * double3 / (lossMultiplier * float3) * (1 / maxTime));
			if (loss > 9.99999E+305)
				loss = 9.99999E+305;
			if (income == 0)
				loss = 0;
			text_loss.text = "-$" + helper.formMoney(loss);
			}

		progressBarCurrentLength = progressBarSectionLength;

        // Enumerators are created only on the first call; they are started only when the toggle is
        // on and the row actually earns something.
        if (coroutine == null)
            {           
            coroutine = helper.coroutineManager.basementEntry_reduceTime(this);
            coroutine2 = helper.coroutineManager.basementEntry_calculateAverageClick(this);

            if (toggle.isOn && income > 0)
                helper.coroutineManager.startCoroutine_basementEntry_reduceTime(coroutine, coroutine2);
            }
        // Priced with the current multiplier field, which may still hold a sentinel until
        // updateBuyButton sets it.
        cost = getTotalCost();
        if (toggle.isOn)
            updateIncomePerSecond();
        setBuyButton();
        setNextReward(upgradeLevel);
        }

    /// <summary>
    /// Re-derives expansion, income, loss and cycle time after multipliers or the slider change. It
    /// reuses expansionBase, lossOrigBase, costFactor and the cached boost factors from setContent,
    /// and clamps curTime when maxTime has shrunk.
    /// </summary>
    public void updateContent()
        { 
		expansionMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_basement_" + buildingLevel + "_expansion_multiplier", "1"));
		double double2 = Convert.ToDouble(PlayerPrefs.GetString("All basement expansion", "1"));
		expansion = expansionBase * expansionMultiplier * double2;
		prestige = helper.totalPrestigeBonus;
		income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost;
		text_income.text = "★" + helper.formMoney(income);
		lossMultiplier = PlayerPrefs.GetFloat("rev_basement_" + buildingLevel + "_loss_multiplier", 1f);
		float float3 = PlayerPrefs.GetFloat("All basement loss reduction", 1f);
		double double3 = Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth", "1"));
		lossBase = lossOrigBase * Math.Pow(costFactor, sliderReal - 1);

		loss = lossBase * double3 / (lossMultiplier * float3);
        if (loss > 9.99999E+305)
            loss = 9.99999E+305;
        if (income == 0)
			loss = 0;
		text_loss.text = "-$" + helper.formMoney(loss);

		speedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_basement_" + buildingLevel + "_speed_multiplier", "1"));

		double double4 = Convert.ToDouble(PlayerPrefs.GetString("All basement speed", "1"));
		maxTime = basementData.Speed / (speedMultiplier * double4);
		// A running cycle longer than the new maxTime is cut to it and the tween restart is
		// requested.
		if (curTime >= maxTime)
			{
			curTime = maxTime;
			restartTween = true;
			}

		if (maxTime <= 1)
			{
			speedMaximumReached = true;

            playShimmerAnimation();

            timeSync = true;

			incomePrefix = " / s";
			text_time.text = "00:00:00";
			income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost * (1 / maxTime);
			text_income.text = "★" + helper.formMoney(income).Replace(' ', '\n') + incomePrefix;
			loss = (double)(lossBase * double3 / (lossMultiplier * float3) * (1 / maxTime));
			if (loss > 9.99999E+305)
				loss = 9.99999E+305;
			if (income == 0)
				loss = 0;
            text_loss.text = "-$" + helper.formMoney(loss);
			}
		if (toggle.isOn)
			updateIncomePerSecond();
        }

    /// <summary>
    /// Refreshes synergy, prestige and boosts from outside systems and recomputes income only; loss
    /// is left unchanged. At exactly maxTime 1 the per-cycle and per-second formulas agree, since 1
    /// / maxTime is 1.
    /// </summary>
    public void updateBasementIncome()
    {
        if (helper.synergyManager.synergySum_of_basement_from_floors.ContainsKey(buildingLevel))
            synergy = (1 + helper.synergyManager.synergySum_of_basement_from_floors[buildingLevel] / 100f);
        prestige = helper.totalPrestigeBonus;
        expansionBoost = helper.coroutineManager.expansionBoost;
        luxuryBoost = (1 + helper.luxuryEntry.basementBonus / 100f);
        if (maxTime >= 1)
        {
            income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost;
            text_income.text = "★" + helper.formMoney(income);
        }
        else
        {
            income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost * (1 / maxTime);
            incomePrefix = " / s";
            text_income.text = "★" + helper.formMoney(income).Replace(' ', '\n') + incomePrefix;
        }
        if (toggle.isOn)
            updateIncomePerSecond();
    }

    /// <summary>
    /// Picks the first reward whose Count is strictly above level, e.g. rewards at 10 and 25 with
    /// level 10 gives the one at 25. With none left it shows "Maximum reached." and sets the
    /// "task_complete_base" flag.
    /// </summary>
    void setNextReward(float level)
        {
        nextReward = null;
        for (int i = 0; i < basementRewards.Count; i++)
            {
            GDEbasementRewardData item = basementRewards[i];
            if (level < item.Count)
                {
                nextReward = item;
                break;
                }
            }
        if (nextReward == null)
            {
            text_nextReward.text = "Maximum reached.";
            PlayerPrefs.SetInt("task_complete_base", 1);
            return;
            }
        if (nextReward.Kind == "Loss")
            {
			text_nextReward.text = "Next: Loss Red. x" + nextReward.Value + "\nfor level " + nextReward.Count;
            }
        else if (nextReward.Kind == "Expansion")
            {
			text_nextReward.text = "Next: Production x" + nextReward.Value + "\nfor level " + nextReward.Count;
            }
        else
            {
            text_nextReward.text = "Next: " + nextReward.Kind  + " x" + nextReward.Value+ "\nfor level " + nextReward.Count;
            }
        }

    /// <summary>
    /// Sums the next multiplier levels as a geometric series: the next level costs costBase ×
    /// costFactor^(upgradeLevel - 1), and n levels cost that × (costFactor^n - 1) / (costFactor -
    /// 1). E.g. base 100, factor 1.15, level 1, n 3: 100 × 0.520875 / 0.15 = 347.25 = 100 + 115 +
    /// 132.25. The resolved count stays in multiplier.
    /// </summary>
    double getTotalCost()
        {
		origMultiplier = multiplier;

		double totalCost = 0;

		// A research discount stored under "rev_reserach_cheaper_basements" scales the base price,
		// default 1.
		costBase = origCostBase * PlayerPrefs.GetFloat("rev_reserach_cheaper_basements", 1);

        double xCost = costBase * Math.Pow(costFactor, upgradeLevel - 1);
		x1Cost = xCost;

		// Sentinels resolve here: -1 to the affordable count, -2 to levels up to the next reward.
		// A -2 with no reward left gives 0, the series yields 0, and the floor below makes it
		// 0.01.
		if (multiplier == -1)
			multiplier = getMaxMultiplier2();

		if (multiplier == -2)
			multiplier = getOptMultiplier();

		if (multiplier == 1)
			{
			totalCost = xCost * multiplier;
			}
		else
            {
            totalCost = xCost * (Math.Pow(costFactor, multiplier) - 1) / (costFactor - 1);
			}
		// The max-affordable estimate can overshoot, so the count is lowered one level at a time
		// until the expansion balance covers it, never below 1.
		if (origMultiplier == -1 && !helper.checkBalance(totalCost, "Expansion"))
            {
			while (!helper.checkBalance(totalCost, "Expansion"))
                {				
                multiplier--;
                totalCost = xCost * (Math.Pow(costFactor, multiplier) - 1) / (costFactor - 1);
                if (multiplier < 1)
                    {
                    multiplier = 1;
                    totalCost = xCost * (Math.Pow(costFactor, multiplier) - 1) / (costFactor - 1);
                    break;
                    }
                }
            }
		// Quick-buy in max mode buys half the affordable count, rounded down, with at least 1,
		// e.g. 7 becomes 3.
		if (helper.tower.quickBuy_active && origMultiplier == -1)
            {
            multiplier = multiplier / 2;
            if (multiplier < 1)
				multiplier = 1;
            totalCost = xCost * (Math.Pow(costFactor, multiplier) - 1) / (costFactor - 1);
            }
        if (totalCost<0.01)
            totalCost = 0.01;

      
        return totalCost;
        }

    /// <summary>
    /// Linear scan adding each further level's price to the next-level price x1Cost. It returns how
    /// many levels are affordable when the total first exceeds the balance, or 0 if 10000 further
    /// levels all fit.
    /// </summary>
    int getMaxMultiplier()
        {
        int m = 0;
        double cost = x1Cost;
        for (int i = 0; i < 10000; i++)
            {
            cost = cost + costBase * Math.Pow(costFactor, upgradeLevel + i);

            if (!helper.checkBalance(cost, "Expansion"))
                {
                m = i + 1;
                break;
                }
            }
        return m;
        }

	/// <summary>
	/// Coarse-to-fine scan. Each step of 100 adds only the single price at offset i to the running
	/// total. At the first unaffordable step it restarts from the previous total and adds
	/// consecutive prices from i - 100 to find the exact point. Returns at least 1, and 1 when no
	/// step is unaffordable.
	/// </summary>
	int getMaxMultiplier2()
    {
		int m = 1;
		double cost = x1Cost;
		double lastCost = x1Cost;
        for (int i = 100; i < 10001; i = i + 100)
        {
            cost = cost + costBase * Math.Pow(costFactor, upgradeLevel + i);

            if (!helper.checkBalance(cost, "Expansion"))
            {
                cost = lastCost;
                for (int j = i - 100; j < i; j++)
                {
                    cost = cost + costBase * Math.Pow(costFactor, upgradeLevel + j);
                    if (!helper.checkBalance(cost, "Expansion"))
                    {
                        m = j + 1;
                        break;
                    }
                }
                break;
            }
            lastCost = cost;
        }
		return Math.Max(1, m);
    }

	/// <summary>
	/// Levels still needed for the next reward, e.g. Count 25 at level 18 gives 7; 0 once no reward
	/// remains.
	/// </summary>
	int getOptMultiplier()
        {
        int x;
        if (nextReward != null)
            x = (int)(nextReward.Count - upgradeLevel);
        else
            x = 0;
        return x;
        }

    /// <summary>
    /// Converts per-cycle amounts to per-second amounts when the cycle is longer than a second,
    /// e.g. income 300, maxTime 6 and clickedPortrait 1 give 100. Shorter cycles already hold
    /// per-second values. The helper flags then request re-aggregation.
    /// </summary>
    public void updateIncomePerSecond()
		{
		if (maxTime > 1)
			{
			incomePerSecond = (income / maxTime) * (1 + clickedPortrait);
			lossPerSecond = (loss / maxTime) * (1 + clickedPortrait);
			}
		else
			{
			incomePerSecond = income * (1 + clickedPortrait);
			lossPerSecond = loss * (1 + clickedPortrait);
			}
		if (lossPerSecond > 9.99999E+305)
			lossPerSecond = 9.99999E+305;
		helper.updateBalancePerSecond = true;
		helper.updateExpansionPerSecond = true;
		}

    /// <summary>
    /// Same split-and-color logic as unlock_setBuyButton, applied to the upgrade price in cost.
    /// </summary>
    public void setBuyButton()
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        string fullCost = helper.formMoney(cost);
        string[] split = fullCost.Split(' ');
        string costOnly = split[0];
        if (split.Length > 1)
        {
            text_costUnit.gameObject.SetActive(true);
            text_costUnit.text = split[1].ToUpper();
            text_costValue.alignment = TextAnchor.UpperCenter;
        }
        else
        {
            text_costUnit.gameObject.SetActive(false);
            text_costValue.alignment = TextAnchor.MiddleCenter;
        }
        text_costValue.text = "★" + costOnly;
        if (!helper.checkBalance(cost, "Expansion"))
        {
            buyButton.GetComponent<Image>().color = new Color32(160, 160, 160, 255);
        }
        else
        {
            buyButton.GetComponent<Image>().color = new Color32(249, 159, 61, 255);
        }
    }


    /// <summary>
    /// Level 0 means the row is still locked and shows the unlock price. Otherwise it takes the
    /// tower's count setting, which may be a sentinel, and the label shows the count getTotalCost
    /// resolved.
    /// </summary>
    public void updateBuyButton()
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        if (upgradeLevel == 0)
            unlock_setBuyButton();
        else
        {
            multiplier = helper.tower.countButtonValue;
            cost = getTotalCost();
            text_buyLabel.text = "Level\nx" + multiplier;
            setBuyButton();
        }
    }

    /// <summary>
    /// Same as the unlocked path of updateBuyButton, without the lazy helper lookup.
    /// </summary>
    public void changeBuyButtonWithMultiplier()
    {
        multiplier = helper.tower.countButtonValue;
        cost = getTotalCost();
        text_buyLabel.text = "Level\nx" + multiplier;
        setBuyButton();
    }

    /// <summary>
    /// Buys multiplier levels when affordable. Quick-buy reprices first because the balance may
    /// have changed since the button was drawn. Task progress uses the count before the level
    /// rises, and rewards crossed are granted before the balance is charged and the level saved.
    /// Income, loss, next price and slider range follow, then synergy and the automatic loss check.
    /// </summary>
    public void buyNext()
        {
			if (helper.tower.quickBuy_active)
            {
                cost = getTotalCost();
			}
            if (helper.checkBalance(cost, "Expansion")) {
				animateCharacter();

				if (!helper.gotAllHints && buildingLevel == 1 && upgradeLevel <= 5 && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_base02")
                    helper.taskManager.progressTask(multiplier);

                if (helper.taskManagerReal.currentTask.kind == "base_level" && helper.taskManagerReal.currentTask.floor == buildingLevel)
                    helper.taskManagerReal.progressTask(multiplier);

                // checkForReward relies on this new level minus multiplier to find the range of
                // levels just crossed.
                upgradeLevel = upgradeLevel + multiplier;
                checkForReward();
                helper.setBalance(-cost, "Expansion");
                PlayerPrefs.SetFloat("rev_basement_" + buildingLevel + "_level", upgradeLevel);
                text_upgradeLevel.text = "Lvl " + upgradeLevel;

                if (maxTime >= 1)
                {
                    income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost;
                    text_income.text = "★" + helper.formMoney(income);
                }
                else
                {
                    income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost * (1 / maxTime);
                    incomePrefix = " / s";
                    text_income.text = "★" + helper.formMoney(income).Replace(' ', '\n') + incomePrefix;
                }
                lossBase = lossOrigBase * Math.Pow(costFactor, sliderReal - 1);
                float float3 = PlayerPrefs.GetFloat("All basement loss reduction", 1f);
                double double3 = Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth", "1"));
                if (maxTime > 1)
                {
                    loss = lossBase * double3 / (lossMultiplier * float3);
                }
				else
					loss = lossBase * double3 / (lossMultiplier * float3) * (1 / maxTime);
             

                    if (loss > 9.99999E+305)
                    loss = 9.99999E+305;
                if (income == 0)
                    loss = 0;
                text_loss.text = "-$" + helper.formMoney(loss);

                cost = getTotalCost();
                setBuyButton();

                // A slider at full production follows the new maximum and stays at 100 %.
                // Otherwise only the maximum grows, so the same slider value shows a smaller
                // percentage.
                if (slider.value == slider.maxValue)
                {
					
                    slider.maxValue = upgradeLevel;
					sliderUpdate = false;
					slider.value = upgradeLevel;
					sliderReal = helper.ExpScale(slider.value, slider.maxValue);
					text_production.text = (getSliderPercent(upgradeLevel));
				}
                else{
                    slider.maxValue = upgradeLevel;
					text_production.text = (getSliderPercent(slider.value));
					}

                updateContent();

                helper.synergyManager.recalculateAllSynergyValues_floorFromBasement(buildingLevel);
				// Runs the automatic slider reduction unless the "settings_baseLoss" preference is
				// set to a non-zero value.
				if (PlayerPrefs.GetInt("settings_baseLoss", 0) == 0)
					checkLoss(0);

                // The level-up particle comes from a shared pool and is parented to the level
                // text; it is skipped while the helper runs a simulation.
                if (!helper.simulationRunning)
                {
                    GameObject pObject = xpPooler.current.getPooledObject();
					pObject.transform.SetParent(text_upgradeLevel.transform);
					pObject.transform.localPosition = Vector3.zero;
					pObject.transform.localScale = Vector3.one;
                    pObject.GetComponent<xpContainerScript>().activate();
                    if (!helper.tower.quickBuy_active)
                        helper.playCashSound();
                }

                if (buildingLevel == 10)
                    helper.googleManager.base10_upgraded = true;

                if (buildingLevel == 10)
                {
                    if (!reached50 && upgradeLevel >= 50)
                    {
                        helper.googleManager.achievement_reachedLevel("base", 50);
                        reached50 = true;
                    }

                    if (!reached200 && upgradeLevel >= 200)
                    {
                        helper.googleManager.achievement_reachedLevel("base", 200);
                        reached200 = true;
                    }

                    if (!reached700 && upgradeLevel >= 700)
                    {
                        helper.googleManager.achievement_reachedLevel("base", 700);
                        reached700 = true;
                    }
                }
            }
				else
					{
					
					}
        }


    /// <summary>
    /// Debug wrapper that prints the slider value before and after the threshold-based reduction.
    /// </summary>
    public void checkLoss() {
        print("checkLoss1 for " + buildingLevel + ": slider = " + slider.value);
        checkLoss(0);
        print("--checkLoss2 for " + buildingLevel + ": slider = " + slider.value);
    }
    /// <summary>
    /// Resets the slider to full, then lowers it in steps while loss per second exceeds steps[0].
    /// It stops at 1 or after upgradeLevel iterations. Thresholds come from the tower's money per
    /// second, or from the argument when positive. E.g. reference 1000/s with slider max 60 gives
    /// thresholds 4000, 2000 and 833.33 with steps of 6, 3 and 1. The final value is saved.
    /// </summary>
    public void checkLoss(double updateBasementLossBalance)
        {
        slider.value = slider.maxValue;

		double tempTotalMoneyPerSecond= helper.tower.pureBalancePerSecond;
		if (updateBasementLossBalance > 0)
			tempTotalMoneyPerSecond= updateBasementLossBalance;
            
        float float3 = PlayerPrefs.GetFloat("All basement loss reduction", 1f);
        double double3 = Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth", "1"));

        double[] steps = new double[3];
        int[] vals = new int[3];
        // Higher reference rates use wider tiers: above 1E+21, 1000×, /100 and /1000; above 1E+12,
        // 10×, /5 and /10; otherwise 4×, 2× and /1.2.
        if (tempTotalMoneyPerSecond > 1E+21)
        {
            steps[2] = tempTotalMoneyPerSecond * 1000;
            steps[1] = tempTotalMoneyPerSecond / 100;
            steps[0] = tempTotalMoneyPerSecond / 1000;
        }
		else if (tempTotalMoneyPerSecond > 1E+12)
		{
			steps[2] = tempTotalMoneyPerSecond * 10;
			steps[1] = tempTotalMoneyPerSecond / 5;
			steps[0] = tempTotalMoneyPerSecond / 10;
		}
		else
		{
			steps[2] = tempTotalMoneyPerSecond * 4;
			steps[1] = tempTotalMoneyPerSecond * 2;
			steps[0] = tempTotalMoneyPerSecond / 1.2f;
		}

        // Step sizes scale with slider length: a tenth and a twentieth of the maximum with floors
        // of 5 and 3, and 2 or 1 for the smallest tier.
        vals[2] = Math.Max((int)(slider.maxValue / 10), 5);
        vals[1] = Math.Max((int)(slider.maxValue / 20), 3);
        if (slider.maxValue>100)
            vals[0] = 2;
        else
            vals[0] = 1;

        for (int i = 0; lossPerSecond > steps[0] && i < upgradeLevel; i++)
        {
            if (lossPerSecond > steps[2])
                slider.value = Mathf.Max(1f, slider.value - vals[2]);
            else if (lossPerSecond > steps[1])
                slider.value = Mathf.Max(1f, slider.value - vals[1]);
            else if (lossPerSecond > steps[0])
                slider.value = Mathf.Max(1f, slider.value - vals[0]);
            if (slider.value <= 1)
                break;  
            // Each step recomputes sliderReal and loss; because loss grows as
            // costFactor^(sliderReal - 1), each reduction cuts it geometrically.
            sliderReal = helper.ExpScale(slider.value, slider.maxValue); 
			lossBase = lossOrigBase * Math.Pow(costFactor, sliderReal - 1);

            if (maxTime > 1)
                {
				loss = lossBase * double3 / (lossMultiplier * float3);
                 
                lossPerSecond = (loss / maxTime) * (1 + clickedPortrait);
                }
            else
                {
				loss = lossBase * double3 / (lossMultiplier * float3) * (1 / maxTime);
                lossPerSecond = loss * (1 + clickedPortrait);
                }
            if (lossPerSecond > 9.99999E+305)
                lossPerSecond = 9.99999E+305;
            if (loss > 9.99999E+305)
                loss = 9.99999E+305;
            if (income == 0)
                loss = 0;
        }
        PlayerPrefs.SetFloat("rev_basement_" + buildingLevel + "_save_sliderValue", slider.value);
        }

    /// <summary>
    /// Walks every integer level from the pre-purchase level up to the new level. At each level
    /// equal to the current reward's Count it grants that reward and advances to the next one. E.g.
    /// buying 5 levels from 8 with rewards at 10 and 12 grants both in order.
    /// </summary>
    void checkForReward()
        {
		if (nextReward != null)
            {
            for (int i = (int)upgradeLevel - (multiplier); i <= upgradeLevel; i++)
                {
                if (nextReward != null && i == (nextReward.Count))
                    {
                    giveUpgradeReward(nextReward.Kind, nextReward.Value);
                    setNextReward(i);
                    }
                }

            }
        else
            print("nextReward is null");
        }

    /// <summary>
    /// Applies one reward by multiplying the parsed value into a persisted multiplier. "Expansion"
    /// raises income, "Loss" divides loss, and "Speed" shortens the cycle. The level sign is
    /// shaken, applause is played, and per-second values are refreshed when producing.
    /// </summary>
    public void giveUpgradeReward(string kind, string value)
        {
        if (kind == "Expansion")
			{
			expansionMultiplier = expansionMultiplier * float.Parse(value);
			PlayerPrefs.SetString("rev_basement_" + buildingLevel + "_expansion_multiplier", expansionMultiplier.ToString());
			double double2 = Convert.ToDouble(PlayerPrefs.GetString("All basement expansion", "1"));
			expansion = expansionBase * expansionMultiplier * double2;

			if (maxTime >= 1)
				{
				income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost;
				text_income.text = "★" + helper.formMoney(income);
				}
			else
				{
				income = expansion * sliderReal * synergy * prestige * expansionBoost * luxuryBoost * chargerBoost * (1 / maxTime);
				incomePrefix = " / s";
				text_income.text = "★" + helper.formMoney(income).Replace(' ', '\n') + incomePrefix;
				}
			}
        if (kind == "Loss")
            {
            lossMultiplier = lossMultiplier * float.Parse(value);
            PlayerPrefs.SetFloat("rev_basement_" + buildingLevel + "_loss_multiplier", lossMultiplier);
            float float3 = PlayerPrefs.GetFloat("All basement loss reduction", 1f);
            double double3 = Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth", "1"));
			lossBase = lossOrigBase * Math.Pow(costFactor, sliderReal - 1);

			if (maxTime > 1)
                {
				loss = lossBase * double3 / (lossMultiplier * float3);
                }
            else
                {
				loss = lossBase * double3 / (lossMultiplier * float3) * (1 / maxTime);
            	}

            if (loss > 9.99999E+305)
                loss = 9.99999E+305;
			if (income == 0)
				loss = 0;
            text_loss.text = "-$" + helper.formMoney(loss);
            }
        if (kind == "Speed")
			{
			speedMultiplier = speedMultiplier * float.Parse(value);
			PlayerPrefs.SetString("rev_basement_" + buildingLevel + "_speed_multiplier", speedMultiplier.ToString());
			double double4 = Convert.ToDouble(PlayerPrefs.GetString("All basement speed", "1"));
			// E.g. Speed 10 with the multiplier going from 1 to 2 gives a 5 s cycle and a bar
			// section of 0.2 per second.
			maxTime = basementData.Speed / (speedMultiplier * double4);

			if (curTime >= maxTime)
				{
				curTime = maxTime;
				restartTween = true;
				}
			
			text_time.text = new TimeSpan(0, 0, (int)curTime).ToString();
			if (maxTime >= 1)
				{
				progressBarSectionLength = 1d / maxTime;
				}
			else
				{
				// The switch to per-second mode, with shimmer and time sync, happens only once.
				if (!speedMaximumReached)
					{
					speedMaximumReached = true;
                    playShimmerAnimation();
                    timeSync = true;
					}
				
				progressBarSectionLength = 1;
				progressBar.localScale = new Vector3(1, 1, 1);
				text_time.text = "00:00:00";

				}
			progressBarCurrentLength = progressBarSectionLength;
			}
        animateLevelSign();
        helper.playApplauseSound();
		if (toggle.isOn)
			updateIncomePerSecond();
        }
		/// <summary>
		/// Starts a short scale shake only when no shared tween exists or the last one has
		/// finished, and resets the scale to 1 when it completes.
		/// </summary>
		void animateLevelSign()
			{

            if (tweenSign == null)
                    {
                    tweenSign = levelSign.transform.
                            DOShakeScale(0.2f, 0.3f, 1, 1f).
                            OnComplete(
                                delegate ()
                                {
                                    levelSign.transform.localScale = new Vector3(1, 1, 1);
                                });
                }
            else if (!tweenSign.IsPlaying())
                {
                tweenSign = levelSign.transform.
                        DOShakeScale(0.2f, 0.3f, 1, 1f).
                        OnComplete(
                            delegate ()
                            {
                                levelSign.transform.localScale = new Vector3(1, 1, 1);
                            });
                }
			}
		/// <summary>
		/// The first call only stretches the avatar vertically to 1.2. Later calls also stretch it
		/// horizontally by a random factor from 1.0 to 1.199. Both tweens reset the scale to 1 on
		/// completion.
		/// </summary>
		void animateCharacter()
			{

            if (tweenSign == null)
                    {
                tweenSign = avatar.transform.DOScaleY(1.2f, 0.1f).OnComplete(() => { avatar.localScale = new Vector3(1, 1, 1); } );
                }
            else if (!tweenSign.IsPlaying())
                {
                tweenSign = avatar.transform.DOScaleY(1.2f, 0.1f).OnComplete(() => { avatar.localScale = new Vector3(1, 1, 1); });
                avatar.transform.DOScaleX(1+(rnd.Next(0, 200)/1000f), 0.1f).OnComplete(() => { avatar.localScale = new Vector3(1, 1, 1); });
                }
			}

    #region BasementShimmerVisualEffect

        /// <summary>
        /// Runs only after the speed maximum is reached and while the "tower" menu is shown. Any
        /// running shimmer coroutines are stopped before restarting, so two sweeps never run twice.
        /// </summary>
        private void playShimmerAnimation()
        {
            if(speedMaximumReached && helper.uiMenuManager.menuKind == "tower")
            {
                if (cr_shimmer != null)
                    StopCoroutine(cr_shimmer);
                
                cr_shimmer = StartCoroutine(cr_playShimmerAnimation());

                if (cr_shimmer2 != null)
                    StopCoroutine(cr_shimmer2);

                cr_shimmer2 = StartCoroutine(cr_playShimmerAnimation2());
            }
        }

        /// <summary>
        /// Unity stops a component's coroutines when its GameObject is deactivated, so the shimmer
        /// is restarted on re-enable.
        /// </summary>
        private void OnEnable()
        {
            playShimmerAnimation();
        }

        /// <summary>
        /// Places the first shimmer at x -1100, kills its old tweens, then loops forever. Each pass
        /// moves it linearly to x 400 over 5 seconds, snaps it back, and waits on the helper's
        /// shared yield instruction.
        /// </summary>
        IEnumerator cr_playShimmerAnimation()
        {
        shimmerObject04.SetActive(true);
        shimmerObject04.transform.localPosition = new Vector3(-1100, 4.8f, 0);
        shimmerObject04.transform.DOKill();

        float speed = 5;

            while (true)
            {
                shimmerObject04.transform.DOLocalMoveX(400, speed).SetEase(Ease.Linear).OnComplete(
                ()=>{
                    shimmerObject04.transform.localPosition = new Vector3(-1100, 4.8f, 0);
                }); 

                yield return helper.opt_delay_5;
            }
        }

        /// <summary>
        /// Same sweep for the second shimmer object, started 2.5 seconds later so the two sweeps
        /// are offset.
        /// </summary>
        IEnumerator cr_playShimmerAnimation2()
        {
            yield return new WaitForSeconds(2.5f);

            shimmerObject05.SetActive(true);
            shimmerObject05.transform.localPosition = new Vector3(-1100, 4.8f, 0);
            shimmerObject05.transform.DOKill();

            float speed = 5;

            while (true)
            {
                shimmerObject05.transform.DOLocalMoveX(400, speed).SetEase(Ease.Linear).OnComplete(() =>
                {
                    shimmerObject05.transform.localPosition = new Vector3(-1100, 4.8f, 0);
                });

                yield return helper.opt_delay_5;
            }
        }

        #endregion

        /// <summary>
        /// Ignored while the toggle is locked; after each change the toggle is locked for one
        /// second via Invoke. Turning on resumes production only if the slider is not at 0; turning
        /// off stops it. The choice is persisted either way.
        /// </summary>
        public void toggleChanged(bool newValue)
        {
			if (!toggle.interactable) return;

            if (newValue)
                {
                print("toggleChanged to true");
                if (!sliderStoppedProduction)
                    resumeProduction();
                PlayerPrefs.SetInt("rev_basement_" + buildingLevel + "_save_toggleValue", 1);
                }
            else
                {
                print("toggleChanged to false");

                stopProduction();
                PlayerPrefs.SetInt("rev_basement_" + buildingLevel + "_save_toggleValue", 0);
                }


		toggle.interactable = false;
		Invoke("unlockToggleButton", 1);
        }
	void unlockToggleButton()
		{
		toggle.interactable = true;
		}
    /// <summary>
    /// Stops both production coroutines, pauses the tween and publishes zero per-second income and
    /// loss.
    /// </summary>
    void stopProduction()
        {
        helper.coroutineManager.stopCoroutine(coroutine);
        helper.coroutineManager.stopCoroutine(coroutine2);

            tween.Pause();
        incomePerSecond = 0;
        lossPerSecond = 0;
        helper.updateBalancePerSecond = true;
        helper.updateExpansionPerSecond = true;
        }

    /// <summary>
    /// Restarts the same two enumerators, adds one second to curTime, resumes the tween and
    /// republishes per-second values.
    /// </summary>
    void resumeProduction()
        {
        helper.coroutineManager.startCoroutine_basementEntry_reduceTime(coroutine, coroutine2);
        curTime = curTime + 1;
        tween.Play();
        updateIncomePerSecond();
        }

    /// <summary>
    /// Moving the slider to 0 stops production and marks that the slider caused it. Moving off 0
    /// resumes only if the toggle is on. At 0, updateContent runs exactly once whatever
    /// sliderUpdate holds; elsewhere it is skipped once when sliderUpdate was cleared by code.
    /// </summary>
    public void sliderChanged(float newValue)
        {
		sliderReal = helper.ExpScale(newValue, slider.maxValue);
		text_production.text = (getSliderPercent(newValue));
		if (newValue == 0)
            {
            stopProduction();
            sliderStoppedProduction = true;
			if (!sliderUpdate)
				updateContent();
			}
        else
			{
            if (sliderStoppedProduction)
                {
                if (toggle.isOn)
                    resumeProduction();
				sliderStoppedProduction = false;

				}
		}
		
		if (sliderUpdate)
			updateContent();
		else
			sliderUpdate = true;
		
        }

    /// <summary>
    /// Saving on pause covers platforms where the app can end without a quit callback.
    /// </summary>
    void OnApplicationPause(bool paused)
        {
        if (paused)
            OnApplicationQuit();
        }
    /// <summary>
    /// Persists the remaining cycle time as a string, the slider value and the toggle state for
    /// setContent to restore.
    /// </summary>
    void OnApplicationQuit()
        {
        PlayerPrefs.SetString("rev_basement_" + buildingLevel + "_save_curTime", curTime.ToString());
        PlayerPrefs.SetFloat("rev_basement_" + buildingLevel + "_save_sliderValue", slider.value);
        if (toggle.isOn)
            PlayerPrefs.SetInt("rev_basement_" + buildingLevel + "_save_toggleValue", 1);
        else
            PlayerPrefs.SetInt("rev_basement_" + buildingLevel + "_save_toggleValue", 0);
        }

    /// <summary>
    /// A producing row becomes the speed-up target; the avatar bounces in every case.
    /// </summary>
    public void clickPortrait()
    {
        if (toggle.isOn)
        {
            setToggle();
        }
        animateCharacter();
    }

    /// <summary>
    /// Clears the other speed-up selections, shows this row's marker and registers it as the
    /// basement target.
    /// </summary>
    public void setToggle()
        {
        helper.speedUpManager.deselectToggles();
        toggleB.SetActive(true);
        helper.tower.toggledEntryB = this;
        helper.speedUpManager.speedUpSection = "basement";
        }

    /// <summary>
    /// Subtracts the offline duration Helper2.timeDiff from the remaining cycle time, wraps it with
    /// helper.mod and maxTime, and saves it.
    /// </summary>
    public void setTimeAfterOffline()
        {
        curTime = helper.mod(curTime - Helper2.timeDiff, maxTime);

        PlayerPrefs.SetString("rev_basement_" + buildingLevel + "_save_curTime", curTime.ToString());
        if (maxTime >= 1)
            {
            text_time.text = new TimeSpan(0, 0, (int)curTime).ToString();
            }
        else
            {
            text_time.text = "00:00:00";
            }
        }


    /// <summary>
    /// Estimates the level reachable with value, coarse in steps of 100 and then level by level,
    /// starting from the cached x1Cost. Each term is costBase × costFactor^average squared, i.e.
    /// costFactor^(upgradeLevel + i). Returns upgradeLevel plus at least one, e.g. level 40 with 12
    /// found gives 52.
    /// </summary>
    public int getMaxLevelsForValue(double value)
		{
		int m = 1;
        double cost = x1Cost;
        double lastCost = x1Cost;
        for (int i = 100; i < 10001; i = i + 100)
            {
		float average = (upgradeLevel + i)/2;
            cost = cost + costBase * Math.Pow(costFactor, average) * Math.Pow(costFactor, average);

            if (cost > value)
                {
                cost = lastCost;
                for (int j = i - 100; j < i; j++)
                    {
			average = (upgradeLevel + j)/2;
					cost = cost + costBase * Math.Pow(costFactor, average) * Math.Pow(costFactor, average);
					if (cost > value)
                        {
                        m = j + 1;
                        break;
                        }
                    }
                break;
                }
            lastCost = cost;
            }
        return (int)upgradeLevel + Math.Max(1, m);
		}

    /// <summary>
    /// A boost of 1 means no charger and restores the normal colors; any other value tints the
    /// portrait and bar gold. Income is refreshed with the new factor.
    /// </summary>
    public void setChargerForBase(int boost)
    {
        chargerBoost = boost;
        updateBasementIncome();
        if (boost == 1)
        {
            portraitBackground.color = new Color32(255, 255, 255, 255);
            progressBar.gameObject.GetComponent<Image>().color = new Color32(252, 199, 140, 255);
        }
        else
        {
            portraitBackground.color = new Color32(255, 230, 130, 255);
            progressBar.gameObject.GetComponent<Image>().color = new Color32(252, 221, 84, 255);
        }
    }

    /// <summary>
    /// Preview highlight while choosing a charger target: gold tint plus a scale pulse to 1.15 and
    /// back, reset to 1 afterwards.
    /// </summary>
    public void prepareChargerForBase(bool selected)
    {
        if(selected)
        {
            portraitBackground.color = new Color32(255, 230, 130, 255);
            Tweener t = portraitBackground.transform.DOScale(1.15f, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                portraitBackground.transform.localScale = new Vector3(1f, 1f, 1f);
            });
        }
        else
        {
            portraitBackground.color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Slider value as a percentage of its maximum with one decimal, e.g. 30 of 120 gives "25.0%".
    /// </summary>
    string getSliderPercent(float value)
		{
		return ((value/slider.maxValue) * (float)100).ToString("0.0") + "%" ;
		}
	}
