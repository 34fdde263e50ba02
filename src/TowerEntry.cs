/*
 * Runs one floor of a tower economy: it shows the floor's unlock offer or its level, income, cycle
 * time and buy button, and it applies upgrades and their rewards. State is loaded from PlayerPrefs
 * keys built from buildingLevel, combined with static tower data from helper.gdeManager and global
 * boosts from Helper2, and cached in fields. Every income recalculation uses the same product of
 * citizens, rent, level and boosts. setContent must run before buyNext or updateContent, because
 * they rely on the towerData, multipliers, rentBase and cost it caches. Once income is positive, a
 * coroutine pair on the coroutine manager advances curTime, and curTime is saved on pause or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TowerEntry : MonoBehaviour{
	public Helper2 helper;
	public int buildingLevel;
	public Text text_levelSign;
	public Text text_upgradeLevel;
	public Text text_income;
	public Text text_buyLabel;
	public Text text_costValue;
	public Text text_costUnit;
	public Text text_time;
	public Text text_nextReward;
	public Text text_citizens;
	public Text text_rentPercent;
	public Text text_spacePercent;
	public RectTransform progressBar;

	/// <summary>
	/// Number of levels one purchase buys. -1 asks getTotalCost for as many as the balance covers
	/// and -2 for the count up to the next reward; getTotalCost replaces either code with a
	/// concrete count.
	/// </summary>
	private int multiplier = 1;
	/// <summary>
	/// Holds the multiplier code requested before getTotalCost resolves it, so the affordability
	/// and quick-buy adjustments can still tell that -1 was asked for.
	/// </summary>
	private int origMultiplier;
	/// <summary>
	/// Fraction of the progress bar that one second fills, 1 / maxTime, or 1.0 when a cycle is one
	/// second or shorter.
	/// </summary>
	public double progressBarSectionLength;
	public double progressBarCurrentLength;
	public Tweener tween;
	public bool restartTween;

	public Button buyButton;
	public GameObject levelSign;
	public Image portraitBackground;

	public double citizens;
	public double income;
	public double maxTime;
	public double curTime;
	public double incomePerSecond;

	public double rent = 1;
	public double rentMultiplier;
	public double space = 1;
	public double spaceMultiplier;

	public double speedMultiplier;

	private IEnumerator coroutine;
	private IEnumerator coroutine2;

	private List<GameDataEditor.GDEtowerRewardData> towerRewards = new List<GameDataEditor.GDEtowerRewardData>();

	private double costUnlock;
	private double costBase = 100;
	private double origCostBase;
	private double cost;
	private float costFactor = 1.15f;
	public float upgradeLevel;
	private float rentBase;
	private float synergy = 1f;
	private double prestige = 1;
	private float cashBoost = 1f;
	private float luxuryBoost = 1f;

	/// <summary>
	/// Cost of the single next level, cached by getTotalCost as the starting sum for the
	/// level-count searches.
	/// </summary>
	private double x1Cost;

	private GameDataEditor.GDEtowerData towerData;

	private GameDataEditor.GDEtowerRewardData nextReward;
	private string nextRewardKind;
	private float nextRewardValue;


	//unlock
	public GameObject unlock;
	public Button unlock_buyButton;
	public Text text_unlock_rent;
	public Text text_unlock_citizens;
	public Text text_unlock_costValue;
	public Text text_unlock_costUnit;

	//charge
	public int clickedPortrait;
	public bool clickedPortraitStarted;
	public int averageClicks;

	//toggle
	public GameObject toggle;

	public TowerEntry nextFloor;
	public GameObject button_MoveUp;

	public bool speedMaximumReached;
	public bool timeSync;

	//avatar
	private Transform avatar;
	private Tweener tweenSign;

	private System.Random rnd = new System.Random();

	/// <summary>
	/// Set once upgradeLevel reaches towerData.MaxLevel; the buy button then shows "Maximum
	/// reached" and purchases are refused.
	/// </summary>
	private bool reachedDatatypLimit;

	/// <summary>
	/// The three reached flags make each floor-10 milestone report to googleManager at most once;
	/// setContent sets them silently from the saved level so reloading does not report again.
	/// </summary>
	public bool reached100;
	public bool reached1000;
	public bool reached3333;

	/// <summary>
	/// Set to " / s" once a cycle lasts one second or less, because income is then shown as a
	/// per-second amount.
	/// </summary>
	public string incomePrefix = string.Empty;

	// shimmer
	public GameObject shimmerObject01;
	public GameObject shimmerObject02;
	public GameObject shimmerObject03;
	public GameObject shimmerObject04;
	public GameObject shimmerObject05;
	private Coroutine cr_shimmer;
	private Coroutine cr_shimmer2;

	public float chargerBoost = 1f;

	/// <summary>
	/// Fills the locked-floor panel with a preview of rent, waiting citizens and the unlock price.
	/// The preview income leaves upgradeLevel out, so it equals a level-1 floor's income.
	/// </summary>
	public void unlock_setContent(){
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		if(towerData == null && buildingLevel <= helper.gdeManager.allTowerData.Count){
			towerData = helper.gdeManager.allTowerData[buildingLevel - 1];
		}

		unlock.SetActive(true);

		text_levelSign.text = "Floor " + buildingLevel;


		//set citizens
		rentBase = towerData.Rent;
		rentMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + buildingLevel + "_rent_multiplier", "1"));
		double tempRentMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower rent", "1"));
		rent = rentBase * rentMultiplier * tempRentMultiplier;

		spaceMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + buildingLevel + "_space_multiplier", "1"));
		double tempSpaceMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1"));
		space = spaceMultiplier * tempSpaceMultiplier;
		// Saved citizens are a raw count scaled by space, so raising space raises citizens without
		// changing the saved value.
		citizens = PlayerPrefs.GetFloat("rev_level_" + buildingLevel + "_citizens", 0f) * space;


		// set Synergy
		if(helper.synergyManager.synergySum_of_floor_from_basements.ContainsKey(buildingLevel)){
			// The synergy sum is a percentage: a sum of 25 gives a factor of 1.25. Floors without
			// an entry keep the previous factor, initially 1.
			synergy = 1f + helper.synergyManager.synergySum_of_floor_from_basements[buildingLevel] / 100f;
		}

		//prestige
		prestige = helper.totalPrestigeBonus;
		cashBoost = helper.coroutineManager.cashBoost;

		//luxury
		luxuryBoost = 1f + helper.luxuryEntry.towerBonus / 100f;		

		//set time
		speedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + buildingLevel + "_speed_multiplier", "1"));
		double tempSpeedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower speed", "1"));


		// A cycle of one second or less pays per second, so income is scaled by 1 / maxTime; for
		// example maxTime 0.5 doubles it.
		maxTime = towerData.Speed / (speedMultiplier * tempSpeedMultiplier);
		if(maxTime > 1){
			income = citizens * rent * synergy * prestige * cashBoost * luxuryBoost * chargerBoost;
		}else{
			income = citizens * rent * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
		}

		//set labels
		text_unlock_rent.text = "Rent = $" + helper.formMoney(income);
		text_unlock_citizens.text = helper.formMoney(Math.Floor(citizens)) + " citizens waiting";

		//set button
		costUnlock = Double.Parse(towerData.Unlock);
		unlock_setBuyButton();

	}

	/// <summary>
	/// formMoney output is split at the first space into number and unit. With a unit, the unit
	/// label is shown and the number moves to the top of the button; without one the number is
	/// centred. The colour is grey when the balance cannot cover the price and orange when it can.
	/// </summary>
	public void unlock_setBuyButton(){
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		string formCost = helper.formMoney(costUnlock);
		string[] formCostSplit;
		string formCostValue;
		formCostSplit = formCost.Split(' ');
		formCostValue = formCostSplit[0];

		if(formCostSplit.Length > 1){
			text_unlock_costUnit.gameObject.SetActive(true);
			text_unlock_costUnit.text = formCostSplit[1].ToUpper();
			text_unlock_costValue.alignment = TextAnchor.UpperCenter;
		}else{
			text_unlock_costUnit.gameObject.SetActive(false);
			text_unlock_costValue.alignment = TextAnchor.MiddleCenter;
		}
		text_unlock_costValue.text = "$" + formCostValue;

		if(!helper.checkBalance(costUnlock, "Dollar")){
			unlock_buyButton.GetComponent<Image>().color = new Color32(160,160,160,255);
		}else{
			unlock_buyButton.GetComponent<Image>().color = new Color32(249,159,61,255);
		}
	}

	/// <summary>
	/// A floor can be bought only if it is at most one above rev_maxTower, so floors unlock in
	/// order. A purchase sets level 1, raises rev_maxTower, switches to the normal view through
	/// setContent and asks the tower to add the following entry.
	/// </summary>
	public void unlock_buy(){
		if(buildingLevel > PlayerPrefs.GetFloat("rev_maxTower", 1) + 1){
			print("Noch nicht kaufbar.");
			return;
		}
		if(helper.checkBalance(costUnlock, "Dollar")){
			helper.setBalance(-costUnlock, "Dollar");
			upgradeLevel = 1;
			PlayerPrefs.SetFloat("rev_level_" + buildingLevel + "_level", upgradeLevel);

			PlayerPrefs.SetFloat("rev_maxTower", PlayerPrefs.GetFloat("rev_maxTower", 1) + 1);

			unlock.active = false;
			// setContent must come before updateIncomePerSecond so that income and maxTime hold
			// the unlocked floor's values.
			setContent();
			helper.tower.addTowerEntry();

			updateIncomePerSecond();
			if(!helper.tower.quickBuy_active){
				helper.playCashSound();
			}

			//tutorial
			if(!helper.gotAllHints){
				//for tutorial floor 2
				if(buildingLevel == 2 && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_tower03"){
					helper.taskManager.progressTask(1);
				}
			}

			if(buildingLevel == 10){
				helper.googleManager.achievement_reachedFloor10("floor");
			}

		}else{
		}
	}

	/// <summary>
	/// Loads all state for an unlocked floor, fills its labels, starts the timing coroutines if
	/// income is positive, and finally resolves cost, the next reward and the buy button in that
	/// order. Every later update method depends on the fields cached here.
	/// </summary>
	public void setContent(){
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		avatar = toggle.transform.parent.Find("Avatar");
		if(towerData == null && buildingLevel <= helper.gdeManager.allTowerData.Count){
			towerData = helper.gdeManager.allTowerData[buildingLevel - 1];
		}
		//Cost
		costBase = Double.Parse(towerData.CostBase);
		origCostBase = costBase;

		costFactor = towerData.CostFactor;
		rentBase = towerData.Rent;

		if(helper.synergyManager.synergySum_of_floor_from_basements.ContainsKey(buildingLevel)){
			synergy = 1f + helper.synergyManager.synergySum_of_floor_from_basements[buildingLevel] / 100f;
		}

		//prestige
		prestige = helper.totalPrestigeBonus;
		cashBoost = helper.coroutineManager.cashBoost;

		luxuryBoost = 1f + helper.luxuryEntry.towerBonus / 100f;

		if(buildingLevel < helper.gdeManager.allTowerData.Count){
			towerData = helper.gdeManager.allTowerData[buildingLevel - 1];
		}

		if(helper.gdeManager.allTowerRewards.ContainsKey(buildingLevel)){
			towerRewards = helper.gdeManager.allTowerRewards[buildingLevel];
		}


		text_levelSign.text =  "Floor " + buildingLevel;


		// A missing saved level defaults to 1, so an entry set up here counts as unlocked.
		upgradeLevel = PlayerPrefs.GetFloat("rev_level_" + buildingLevel + "_level", 1);
		text_upgradeLevel.text = "Lvl " + upgradeLevel;

		if(buildingLevel == 10){
			if(!reached100 && upgradeLevel >= 100){
				reached100 = true;
			}
			if(!reached1000 && upgradeLevel >= 1000){
				reached1000 = true;
			}
			if(!reached3333 && upgradeLevel >= 3333){
				reached3333 = true;
			}
		}


		//set citizens
		rentMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + buildingLevel + "_rent_multiplier", "1"));
		double tempRentMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower rent", "1"));
		rent = rentBase * rentMultiplier * tempRentMultiplier;
		// The rent label shows rent times ten, e.g. rent 0.25 shows "Rent x2.5".
		text_rentPercent.text = "Rent x" + helper.formMoneyShort(rent * 10);


		spaceMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + buildingLevel + "_space_multiplier", "1"));
		double tempSpaceMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1"));
		space = spaceMultiplier * tempSpaceMultiplier;
		text_spacePercent.text = "Space x" + helper.formMoneyShort(Math.Round(space, 2));
		

		
		citizens = PlayerPrefs.GetFloat("rev_level_" + buildingLevel + "_citizens", 0f) * space;
		text_citizens.text = helper.formMoney(citizens) + string.Empty;
		helper.updateCitizenCount = true;


		//set time
		speedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + buildingLevel + "_speed_multiplier", "1"));
		double tempSpeedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower speed", "1"));

		// Income is capped at 9.99999e305 everywhere it is computed, which keeps it below double's
		// maximum.
		income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost;
		if(income > 9.99999e305){
			income = 9.99999e305;
		}
		text_income.text = "$" + helper.formMoney(income);

		maxTime = towerData.Speed / (speedMultiplier * tempSpeedMultiplier);
		// curTime resumes from the saved string; without a save it starts at a full cycle,
		// maxTime.
		curTime = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + buildingLevel + "_save_curTime", maxTime.ToString()));
		text_time.text = new TimeSpan(0, 0, (int)curTime).ToString();

		

		// Short cycles switch the floor to per-second display: full bar, zero timer, shimmer, and
		// income multiplied by 1 / maxTime.
		if(maxTime > 1){
			progressBarSectionLength = 1.0 / maxTime;
		}else{
			speedMaximumReached = true;
			playShimmerAnimation();
			timeSync = true;
			incomePrefix = " / s";
			progressBarSectionLength = 1.0;
			progressBar.localScale = new Vector3(1, 1, 1);
			text_time.text = "00:00:00";
			income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
			if(income > 9.99999e305){
				income = 9.99999e305;
			}
			text_income.text = "$" + helper.formMoney(income) + incomePrefix;
		}
		progressBarCurrentLength = progressBarSectionLength;

		if(income > 0){
			if(helper == null){
				helper = GameObject.Find("GameManager").GetComponent<Helper2>();
			}
			// The coroutine field guards against starting a second timer pair when setContent runs
			// again, for example after moveUpCitizens.
			if(coroutine == null){
				coroutine = helper.coroutineManager.towerEntry_reduceTime(this);
				coroutine2 = helper.coroutineManager.towerEntry_calculateAverageClick(this);
				helper.coroutineManager.startCoroutine_towerEntry_reduceTime(coroutine, coroutine2);
			}
		}

		// cost is set before updateIncomePerSecond and setBuyButton; updateBuyButton later
		// replaces it using the tower's current count button value.
		cost = getTotalCost();

		updateIncomePerSecond();

		//check level for level based reward
		if(upgradeLevel >= towerData.MaxLevel){
			reachedDatatypLimit = true;
		}
		setBuyButton();

		setNextReward(upgradeLevel);

		updateBuyButton();

	}

	/// <summary>
	/// Refreshes the floor after global multipliers or prestige change. It reuses the
	/// floor-specific multipliers cached by setContent and re-reads only the "All tower" values.
	/// </summary>
	public void updateContent(){
		//set citizens
		double tempRentMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower rent", "1"));
		rent = rentBase * rentMultiplier * tempRentMultiplier;
		text_rentPercent.text = "Rent x" + helper.formMoneyShort(rent * 10);


		double tempSpaceMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1"));
		space = spaceMultiplier * tempSpaceMultiplier;
		text_spacePercent.text = "Space x" + helper.formMoneyShort(Math.Round(space, 2));


		citizens = PlayerPrefs.GetFloat("rev_level_" + buildingLevel + "_citizens", 0f) * space;
		text_citizens.text = helper.formMoney(citizens) + string.Empty;
		helper.updateCitizenCount = true;

		//prestige
		prestige = helper.totalPrestigeBonus;
		income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost;
		if(income > 9.99999e305){
			income = 9.99999e305;
		}
		text_income.text = "$" + helper.formMoney(income);

		double tempSpeedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower speed", "1"));
		maxTime = towerData.Speed / (speedMultiplier * tempSpeedMultiplier);
		// A shorter new cycle can leave curTime beyond it, so curTime is clamped and restartTween
		// tells the timer to restart its bar animation.
		if(curTime >= maxTime){
			curTime = maxTime;
			restartTween = true;
		}

		if(maxTime > 1){
			text_time.text = new TimeSpan(0, 0, (int)curTime).ToString();
		}else{
			speedMaximumReached = true;
			playShimmerAnimation();
			timeSync = true;
			incomePrefix = " / s";
			text_time.text = "00:00:00";
			income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
			if(income > 9.99999e305){
				income = 9.99999e305;
			}
			text_income.text = "$" + helper.formMoney(income) + incomePrefix;
		}

		updateIncomePerSecond();

		progressBar.localScale = new Vector3((float)progressBarCurrentLength, 1, 1);

	}

	/// <summary>
	/// Recomputes income after synergy, prestige, cash boost, luxury or charger boost change,
	/// without touching citizens, rent or time.
	/// </summary>
	public void updateTowerIncome(){
		// set Synergy
		if(helper.synergyManager.synergySum_of_floor_from_basements.ContainsKey(buildingLevel)){
			synergy = 1f + helper.synergyManager.synergySum_of_floor_from_basements[buildingLevel] / 100f;
		}

		//prestige
		prestige = helper.totalPrestigeBonus;
		cashBoost = helper.coroutineManager.cashBoost;

		//luxury
		luxuryBoost = 1f + helper.luxuryEntry.towerBonus / 100f;

		if(maxTime > 1){
			income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost;
		}else{
			income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
			incomePrefix = " / s";
		}
		if(income > 9.99999e305){
			income = 9.99999e305;
		}
		text_income.text = "$" + helper.formMoney(income) + incomePrefix;

		updateIncomePerSecond();
	}

	/// <summary>
	/// Picks the first reward whose Count is above level, assuming towerRewards is ordered by
	/// Count. For rewards at 25, 50 and 100 and level 30, the next is 50.
	/// </summary>
	private void setNextReward(float level){
		nextReward = null;
		for(int i = 0; i < towerRewards.Count; i++){
			GameDataEditor.GDEtowerRewardData reward = towerRewards[i];

			if(level < reward.Count){
				nextReward = reward;
				break;
			}
		}

		if(reachedDatatypLimit){
			text_nextReward.text = "Maximum reached";
			PlayerPrefs.SetInt("task_complete_floor", 1);
		}else{
			// Only one kind is shown; if a reward fills several columns, Speed overrides Space,
			// which overrides Rent.
			if(nextReward.Rent.Length > 0){
				nextRewardKind = "Rent";
				nextRewardValue = float.Parse(nextReward.Rent);
			}
			if(nextReward.Space.Length > 0){
				nextRewardKind = "Space";
				nextRewardValue = float.Parse(nextReward.Space);
			}
			if(nextReward.Speed.Length > 0){
				nextRewardKind = "Speed";
				nextRewardValue = float.Parse(nextReward.Speed);
			}
			text_nextReward.text = "Next: " + nextRewardKind + " x" + nextRewardValue + "\nfor level " + nextReward.Count;
		}
	}

	/// <summary>
	/// Price of buying multiplier levels from the current level. One level costs costBase *
	/// costFactor^(upgradeLevel - 1), taken as two half powers. Several levels form a geometric
	/// series: with costBase 100, factor 1.15 and level 3, one level is 132.25 and ten cost 132.25
	/// * (1.15^10 - 1) / 0.15 ≈ 2685.
	/// </summary>
	private double getTotalCost(){
		origMultiplier = multiplier;


		// The research discount is stored as a float factor that defaults to 1.
		costBase = origCostBase * PlayerPrefs.GetFloat("rev_reserach_cheaper_floors", 1);

		double val = costBase;

		float tempUpgradeLevel = (upgradeLevel - 1) / 2;
		double provCost = costBase * Math.Pow(costFactor, tempUpgradeLevel) * Math.Pow(costFactor, tempUpgradeLevel);

		x1Cost = provCost;

		if(multiplier == -1){
			multiplier = getMaxMultiplier2();
		}else if(multiplier == -2){
			multiplier = getOptMultiplier();
		}

		// The purchase is clamped so it cannot pass MaxLevel, but at least one level is always
		// priced.
		if(upgradeLevel + multiplier > towerData.MaxLevel){
			multiplier = Math.Max(1, (int)(towerData.MaxLevel - upgradeLevel));
		}

		if(multiplier == 1){
			val = provCost * multiplier;
		}else{
			val = provCost * (Math.Pow(costFactor, multiplier) - 1 ) / (costFactor - 1);
		}

		// For the max-buy code, one level is removed at a time until the balance covers the
		// series, with a floor of one level.
		if(origMultiplier == -1){
			if(!helper.checkBalance(val, "Dollar")){
				while(!helper.checkBalance(val, "Dollar")){
					multiplier--;
					val = provCost * (Math.Pow(costFactor, multiplier) - 1 ) / (costFactor - 1);
					if(multiplier < 1){
						multiplier = 1;
						val = provCost * (Math.Pow(costFactor, multiplier) - 1 ) / (costFactor - 1);
						break;
					}
				}
			}
		}

		// Quick buy with the max code halves the count, keeping at least one, and reprices it.
		if(helper.tower.quickBuy_active && origMultiplier == -1){
			multiplier = multiplier / 2;
			if(multiplier < 1){
				multiplier = 1;
			}
			val = provCost * (Math.Pow(costFactor, multiplier) - 1 ) / (costFactor - 1);
		}



		// Cost never drops below 0.01.
		if(val < 0.01){
			val = 0.01;
		}


		return val;
	}

	private int getMaxMultiplier(){
		int maxReached = 0;
		double provCost = x1Cost;
		for (int i = 0; i < 10000; ++i) {
			provCost += (costBase * Math.Pow(costFactor, (upgradeLevel + i)) );
			if(!helper.checkBalance(provCost, "Dollar")){
				maxReached = i + 1;
				break;
			}
		}
		return maxReached;
	}

	/// <summary>
	/// Estimates how many levels the balance can afford. The coarse pass adds one level cost per
	/// step of 100; on the first unaffordable step it restores the previous sum and adds level
	/// costs one at a time over that last step, returning the first j + 1 that cannot be covered.
	/// If every coarse step stays affordable, k stays 1.
	/// </summary>
	private int getMaxMultiplier2(){
		int k = 1;

		double provCost = x1Cost;
		double provCost2 = x1Cost;

		for (int i = 100; i < 10001; i+=100) {
			float tempUpgradeLevel = (upgradeLevel + i) / 2;
			provCost += costBase * Math.Pow(costFactor, tempUpgradeLevel) * Math.Pow(costFactor, tempUpgradeLevel);
			if(!helper.checkBalance(provCost, "Dollar")){
				provCost = provCost2;
				for (int j = i - 100; j < i; ++j) {
					float tempUpgradeLevel2 = (upgradeLevel + j) / 2;
					provCost += costBase * Math.Pow(costFactor, tempUpgradeLevel2) * Math.Pow(costFactor, tempUpgradeLevel2);
					if(!helper.checkBalance(provCost, "Dollar")){
						k = j + 1;
						break;
					}
				}
				break;
			}
			provCost2 = provCost;
		}
		return Math.Max(1, k);
	}

	/// <summary>
	/// Number of levels up to the next reward's Count, e.g. level 30 and reward at 50 gives 20;
	/// with no next reward it is 0.
	/// </summary>
	private int getOptMultiplier(){
		int opt = 0;
		if(nextReward != null){
			opt = (int)(nextReward.Count - upgradeLevel);
		}else{
			opt = 0;
		}
		return opt;
	} 

	/// <summary>
	/// Income is paid once per cycle, so it is divided by maxTime; portrait clicks add a factor of
	/// 1 + clickedPortrait. For example, income 600, maxTime 60 and two clicks give 10 * 3 = 30 per
	/// second. Short cycles already hold a per-second income.
	/// </summary>
	public void updateIncomePerSecond(){

		if(maxTime > 1){
			incomePerSecond = (income / maxTime) * (1 + clickedPortrait);
		}else{
			incomePerSecond = income * (1 + clickedPortrait);
			incomePrefix = " / s";
		}
		if(incomePerSecond > 9.99999e305){
			incomePerSecond = 9.99999e305;
		}
		// Raises a flag so the helper recomputes the total balance per second.
		helper.updateBalancePerSecond = true;
	}

	public void setBuyButton(){
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		if(reachedDatatypLimit){
			text_costUnit.gameObject.SetActive(false);
			text_costValue.alignment = TextAnchor.MiddleCenter;
			text_costValue.text = "Maximum reached";
			text_costValue.fontSize = 20;
			buyButton.GetComponent<Image>().color = new Color32(160,160,160,255);
		}else{
			string formCost = helper.formMoney(cost);
			string[] formCostSplit;
			string formCostValue;
			formCostSplit = formCost.Split(' ');
			formCostValue = formCostSplit[0];

			if(formCostSplit.Length > 1){
				text_costUnit.gameObject.SetActive(true);
				text_costUnit.text = formCostSplit[1].ToUpper();
				text_costValue.alignment = TextAnchor.UpperCenter;
			}else{
				text_costUnit.gameObject.SetActive(false);
				text_costValue.alignment = TextAnchor.MiddleCenter;
			}
			text_costValue.text = "$" + formCostValue;

			if(!helper.checkBalance(cost, "Dollar")){
				buyButton.GetComponent<Image>().color = new Color32(160,160,160,255);
			}else{
				buyButton.GetComponent<Image>().color = new Color32(249,159,61,255);
			}
		}

	}

	/// <summary>
	/// Level 0 means the floor is still locked, so the unlock button is refreshed instead. The
	/// label is written again after getTotalCost because it can replace a -1 or -2 code with the
	/// resolved count.
	/// </summary>
	public void updateBuyButton(){
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		if(upgradeLevel == 0){
			unlock_setBuyButton();
		}else{
			multiplier = helper.tower.countButtonValue;
			text_buyLabel.text = "Level\nx" + multiplier;

			cost = getTotalCost();
			text_buyLabel.text = "Level\nx" + multiplier;
			setBuyButton();
		}
	}

	/// <summary>
	/// Recolours the active button against the balance without recalculating cost, for frequent
	/// refreshes.
	/// </summary>
	public void updateBuyButton_light(){
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		if(upgradeLevel == 0){
			if(!helper.checkBalance(costUnlock, "Dollar")){
				unlock_buyButton.GetComponent<Image>().color = new Color32(160,160,160,255);
			}else{
				unlock_buyButton.GetComponent<Image>().color = new Color32(249,159,61,255);
			}
		}else{
			if(!helper.checkBalance(cost, "Dollar") || reachedDatatypLimit){
				buyButton.GetComponent<Image>().color = new Color32(160,160,160,255);
			}else{
				buyButton.GetComponent<Image>().color = new Color32(249,159,61,255);
			}
		}
	}

	public void changeBuyButtonWithMultiplier(){
		multiplier = helper.tower.countButtonValue;
		cost = getTotalCost();
		text_buyLabel.text = "Level\nx" + multiplier;
		setBuyButton();
	}

	/// <summary>
	/// Buys multiplier levels at the cached cost. Quick buy reprices first because the balance may
	/// have changed since the button was last refreshed.
	/// </summary>
	public void buyNext(){
		if(helper.tower.quickBuy_active){
			cost = getTotalCost();
		}
		if(helper.checkBalance(cost, "Dollar") && !reachedDatatypLimit){
			animateCharacter();

			//for tutorial
			if(!helper.gotAllHints){
				if(buildingLevel == 1 && upgradeLevel <= 5){
					if(helper.taskManager.ready && helper.taskManager.currentTask.name == "task_tower01"){
						helper.taskManager.progressTask(multiplier);
					}
					helper.flagManager.removeFlag("tower_floor01");
				}else if(buildingLevel == 2 && upgradeLevel <= 15){
					//for tutorial floor 2
					if(helper.taskManager.ready && helper.taskManager.currentTask.name == "task_tower03"){
						helper.taskManager.progressTask(multiplier);
					}
				}

				// While the first tower hint is still unseen, the hint dialog is shown and the
				// purchase is abandoned, after tutorial task progress was already counted.
				if(PlayerPrefs.GetInt("hint_gotTower01", 0) == 0){
					helper.tutorialManager.hintReminder.showDialog("tower01");
					return;
				}
			}

			if(helper.taskManagerReal.currentTask.kind == "floor_level"){
				if(helper.taskManagerReal.currentTask.floor == buildingLevel){
					helper.taskManagerReal.progressTask(multiplier);
				}
			}

			// The level is raised and saved before income, rewards and the next price are
			// recalculated, since they all read upgradeLevel.
			upgradeLevel += multiplier;
			helper.setBalance(-cost, "Dollar");
			helper.updateDollarButtons =  true;
			PlayerPrefs.SetFloat("rev_level_" + buildingLevel + "_level", upgradeLevel);
			text_upgradeLevel.text = "Lvl " + upgradeLevel;

			if(maxTime > 1){
				income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost;
			}else{
				income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
				incomePrefix = " / s";
			}
			if(income > 9.99999e305){
				income = 9.99999e305;
			}
			text_income.text = "$" + helper.formMoney(income) + incomePrefix;

			//check level for level based reward
			if(upgradeLevel >= towerData.MaxLevel){
				reachedDatatypLimit = true;
			}
			// checkForReward scans from the old level, which it derives from the multiplier used
			// here, so multiplier must not be reset before this call.
			checkForReward();
			// getTotalCost replaced the multiplier with a resolved count, so the button's setting
			// is read again before pricing the next purchase.
			multiplier = helper.tower.countButtonValue;
			cost = getTotalCost();
			updateIncomePerSecond();
			setBuyButton();

			//recalculate synergy
			helper.synergyManager.recalculateAllSynergyValues_basementFromFloor(buildingLevel);


			//animate dollar
			if(!helper.simulationRunning){
				// The dollar effect comes from a shared pool and is parented to the level label so
				// it appears on this floor; it is skipped while a simulation runs.
				GameObject dollar = cashPooler.current.getPooledObject();
				dollar.transform.SetParent(text_upgradeLevel.transform);
				dollar.transform.localPosition = Vector3.zero;
				dollar.transform.localScale = Vector3.one;
				dollar.GetComponent<DollarContainerScript>().activate();

				if(!helper.tower.quickBuy_active){
					helper.playCashSound();
				}
			}

			if(buildingLevel == 10){
				helper.googleManager.floor10_upgraded = true;
			}

			if(buildingLevel == 10){
				if(!reached100 && upgradeLevel >= 100){
					helper.googleManager.achievement_reachedLevel("floor", 100);
					reached100 = true;
				}
				if(!reached1000 && upgradeLevel >= 1000){
					helper.googleManager.achievement_reachedLevel("floor", 1000);
					reached1000 = true;
				}
				if(!reached3333 && upgradeLevel >= 3333){
					helper.googleManager.achievement_reachedLevel("floor", 3333);
					reached3333 = true;
				}
			}

		}else{
		}
	}

	/// <summary>
	/// Walks every level from the old level to the new one so that rewards skipped by a multi-level
	/// purchase are still paid. For example, going from 20 to 30 with a reward at 25 pays it at i =
	/// 25, and setNextReward(25) then moves on to the next.
	/// </summary>
	private void checkForReward(){
		if(nextReward != null){
			for(int i = (int)upgradeLevel - multiplier; i <= upgradeLevel; i++){
				if(i == nextReward.Count){
					giveUpgradeReward(nextRewardKind, nextRewardValue);
					setNextReward(i);
				}
			}
		}else{
			print("nextReward is null");
		}
	}

	/// <summary>
	/// Multiplies the floor's own multiplier of the given kind by value, saves it as a string and
	/// recalculates what depends on it. Rent and space change income, and space also changes
	/// citizens. Speed shortens the cycle, clamps curTime and can switch the floor to per-second
	/// mode.
	/// </summary>
	public void giveUpgradeReward(string kind, float value){
		if(kind == "Rent"){
			rentMultiplier = rentMultiplier * value;
			PlayerPrefs.SetString("rev_level_" + buildingLevel + "_rent_multiplier", rentMultiplier.ToString());

			double tempRentMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower rent", "1"));
			rent = rentBase * rentMultiplier * tempRentMultiplier;

			text_rentPercent.text = "Rent x" + helper.formMoneyShort(rent * 10);

			if(maxTime > 1){
				income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost;
			}else{
				income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
				incomePrefix = " / s";
			}
			if(income > 9.99999e305){
				income = 9.99999e305;
			}
			text_income.text = "$" + helper.formMoney(income) + incomePrefix;
		}
		if(kind == "Space"){
			spaceMultiplier = spaceMultiplier * value;
			PlayerPrefs.SetString("rev_level_" + buildingLevel + "_space_multiplier", spaceMultiplier.ToString());

			double tempSpaceMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1"));
			space = spaceMultiplier * tempSpaceMultiplier;

			text_spacePercent.text = "Space x" + helper.formMoneyShort(Math.Round(space, 2));


			citizens = PlayerPrefs.GetFloat("rev_level_" + buildingLevel + "_citizens", 0f) * space;
			text_citizens.text = helper.formMoney(citizens) + string.Empty;
			helper.updateCitizenCount = true;

			if(maxTime > 1){
				income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost;
			}else{
				income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
				incomePrefix = " / s";
			}
			if(income > 9.99999e305){
				income = 9.99999e305;
			}
			text_income.text = "$" + helper.formMoney(income) + incomePrefix;

			//update section 4 "Research"
			helper.updateResearchCitizens = true;
		}
		if(kind == "Speed"){
			speedMultiplier = speedMultiplier * value;
			PlayerPrefs.SetString("rev_level_" + buildingLevel + "_speed_multiplier", speedMultiplier.ToString());

			double tempSpeedMultiplier = Convert.ToDouble(PlayerPrefs.GetString("All tower speed", "1"));
			maxTime = towerData.Speed / (speedMultiplier * tempSpeedMultiplier);
			if(curTime >= maxTime){
				curTime = maxTime;
				restartTween = true;
			}
			text_time.text = new TimeSpan(0, 0, (int)curTime).ToString();
			// At exactly one second this branch still uses the timed bar with section length 1.0,
			// while the income check above uses maxTime > 1.
			if(maxTime >= 1){
				progressBarSectionLength = 1.0 / maxTime;
			}else{
				speedMaximumReached = true;
				playShimmerAnimation();
				timeSync = true;
				incomePrefix = " / s";
				text_time.text = "00:00:00";

				income = citizens * rent * upgradeLevel * synergy * prestige * cashBoost * luxuryBoost * chargerBoost * (1.0 / maxTime);
				if(income > 9.99999e305){
					income = 9.99999e305;
				}
				text_income.text = "$" + helper.formMoney(income) + incomePrefix;

				progressBarSectionLength = 1.0;
				progressBar.localScale = new Vector3(1, 1, 1);
				text_time.text = "00:00:00";
			}
			progressBarCurrentLength = progressBarSectionLength;
		}

		//animate
		animateLevelSign();
		updateIncomePerSecond();

	}

	/// <summary>
	/// Starts a short shake of the level sign only when no tween held in tweenSign is playing. That
	/// field is shared with animateCharacter, so a running avatar squash also skips the shake. The
	/// completion callback restores scale 1.
	/// </summary>
	private void animateLevelSign(){
		if(tweenSign == null){
			tweenSign = levelSign.transform.DOShakeScale(0.2f, 0.3f, 1, 1).OnComplete( () =>
        		{
            		levelSign.transform.localScale = new Vector3(1,1,1);
        		});
		}else if(!tweenSign.IsPlaying()){
			tweenSign = levelSign.transform.DOShakeScale(0.2f, 0.3f, 1, 1).OnComplete( () =>
        		{
            		levelSign.transform.localScale = new Vector3(1,1,1);
        		});
		}
	}

	/// <summary>
	/// Squashes the avatar vertically and, when a previous tween has finished, also stretches it
	/// horizontally by a random 0 to 0.199. Both reset to scale 1 on completion.
	/// </summary>
	private void animateCharacter(){
		//avatar
		if(tweenSign == null){
			tweenSign = avatar.transform.DOScaleY(1.2f, 0.1f).OnComplete( () =>
        		{
            		avatar.localScale = new Vector3(1,1,1);
        		});
		}else if(!tweenSign.IsPlaying()){
			tweenSign = avatar.transform.DOScaleY(1.2f, 0.1f).OnComplete( () =>
        		{
            		avatar.localScale = new Vector3(1,1,1);
        		});
			avatar.transform.DOScaleX(1 + rnd.Next(0, 200)/1000f, 0.1f).OnComplete( () =>
        		{
            		avatar.localScale = new Vector3(1,1,1);
        		});
		}
	}

	/// <summary>
	/// Shimmer runs only on floors in per-second mode and only while the tower menu is open. Any
	/// running loops are stopped before new ones start, so repeated calls do not stack.
	/// </summary>
	public void playShimmerAnimation(){
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		if(speedMaximumReached && helper.uiMenuManager.menuKind == "tower"){
			if(cr_shimmer != null){
				StopCoroutine(cr_shimmer);
			}
			cr_shimmer = StartCoroutine(cr_playShimmerAnimation());
			if(cr_shimmer2 != null){
				StopCoroutine(cr_shimmer2);
			}
			cr_shimmer2 = StartCoroutine(cr_playShimmerAnimation2());
		}
	}

	/// <summary>
	/// Endless loop: each pass sweeps the shimmer from x -1100 to 400 over five seconds, resets it
	/// on completion, and waits on helper.opt_delay_5 before the next sweep.
	/// </summary>
	private IEnumerator cr_playShimmerAnimation(){
		shimmerObject04.SetActive(true);
		shimmerObject04.transform.localPosition = new Vector3(-1100, 4.8f, 0);
		shimmerObject04.transform.DOKill();
		float speed = 5.0f;
		while(true){
			shimmerObject04.transform.DOLocalMoveX(400, speed).SetEase(Ease.Linear).OnComplete( () =>
				{
					shimmerObject04.transform.localPosition = new Vector3(-1100, 4.8f, 0);
				});
			yield return helper.opt_delay_5;
		}
	}

	private IEnumerator cr_playShimmerAnimation2(){
		// The second shimmer starts 2.5 seconds later so the two sweeps are staggered by half a
		// pass.
		yield return new WaitForSeconds(2.5f);
		shimmerObject05.SetActive(true);
		shimmerObject05.transform.localPosition = new Vector3(-1100, 4.8f, 0);
		shimmerObject05.transform.DOKill();
		float speed = 5.0f;
		while(true){
			shimmerObject05.transform.DOLocalMoveX(400, speed).SetEase(Ease.Linear).OnComplete( () =>
				{
					shimmerObject05.transform.localPosition = new Vector3(-1100, 4.8f, 0);
				});
			yield return helper.opt_delay_5;
		}
	}

	/// <summary>
	/// Pausing saves the cycle progress in the same way as quitting.
	/// </summary>
	private void OnApplicationPause(){
		OnApplicationQuit();
	}

	private void OnApplicationQuit(){
		PlayerPrefs.SetString("rev_level_" + buildingLevel + "_save_curTime", curTime.ToString());
	}


	public void clickPortrait(){
		setToggle();
		animateCharacter();
	}

	/// <summary>
	/// Clears every speed-up toggle, then marks this floor as the tower's selected entry for the
	/// speed-up manager.
	/// </summary>
	public void setToggle(){
		helper.speedUpManager.deselectToggles();
		toggle.SetActive(true);

		//set toggle in tower
		helper.tower.toggledEntry = this;
		helper.speedUpManager.speedUpSection = "tower";
	}

	/// <summary>
	/// Moves 30% of this floor's effective citizens up one floor. Saved counts are raw values that
	/// get multiplied by space, so the moved amount is divided by each floor's own space. For
	/// example, 1000 citizens at space 2 move 300, removing 150 raw here; at next space 3, 100 raw
	/// are added, which again shows as 300. One move-up point is spent, and the menu opens when
	/// none remain.
	/// </summary>
	public void moveUpCitizens(){
		int percentage = 30;
		double percentCitizens = citizens * percentage / 100.0;
		double actualCitizens = percentCitizens / space;
		print("#test# percentCitizens = " + percentCitizens);
		print("#test# space = " + space);
		print("#test# actualCitizens = " + actualCitizens);
		double actualNextCitizens = percentCitizens / nextFloor.space;
		print("#test# nextFloor.space = " + nextFloor.space);
		print("#test# actualNextCitizens = " + actualNextCitizens);
		print("Move " + percentCitizens + " from " + buildingLevel + " to  " + (buildingLevel + 1));
		PlayerPrefs.SetFloat("rev_level_" + buildingLevel + "_citizens", PlayerPrefs.GetFloat("rev_level_" + buildingLevel + "_citizens", 0f) - (float)actualCitizens);
		PlayerPrefs.SetFloat("rev_level_" + (buildingLevel + 1) + "_citizens", PlayerPrefs.GetFloat("rev_level_" + (buildingLevel + 1) + "_citizens", 0f) + (float)actualNextCitizens);
		// Both floors reload from PlayerPrefs so their citizens and income reflect the new counts.
		setContent();
		nextFloor.setContent();
		PlayerPrefs.SetInt("rev_moveUp_points", PlayerPrefs.GetInt("rev_moveUp_points", 0) - 1);
		helper.setMoveUpPointsButtonText();
		if(PlayerPrefs.GetInt("rev_moveUp_points", 0) <= 0){
			helper.moveUpMenu.openMenu();
		}

	}


	/// <summary>
	/// Subtracts the offline time Helper2.timeDiff from curTime, passes it with maxTime through
	/// helper.mod, and saves the result so the next load resumes from it.
	/// </summary>
	public void setTimeAfterOffline(){
		curTime = helper.mod((curTime - Helper2.timeDiff), maxTime);
		PlayerPrefs.SetString("rev_level_" + buildingLevel + "_save_curTime", curTime.ToString());
		
		if(maxTime >= 1){
			text_time.text = new TimeSpan(0, 0, (int)curTime).ToString();
		}else{
			text_time.text = "00:00:00";
		}
		
	}


	/// <summary>
	/// Same search as getMaxMultiplier2, but against the given amount instead of the balance. It
	/// returns an absolute level, upgradeLevel plus at least one.
	/// </summary>
	public int getMaxLevelsForValue(double value){
		int k = 1;

		double provCost = x1Cost;
		double provCost2 = x1Cost;

		for (int i = 100; i < 10001; i+=100) {
			float tempUpgradeLevel = (upgradeLevel + i) / 2;
			provCost += costBase * Math.Pow(costFactor, tempUpgradeLevel) * Math.Pow(costFactor, tempUpgradeLevel);
			if(provCost > value){
				provCost = provCost2;
				for (int j = i - 100; j < i; ++j) {
					float tempUpgradeLevel2 = (upgradeLevel + j) / 2;
					provCost += costBase * Math.Pow(costFactor, tempUpgradeLevel2) * Math.Pow(costFactor, tempUpgradeLevel2);
					if(provCost > value){
						k = j + 1;
						break;
					}
				}
				break;
			}
			provCost2 = provCost;
		}
		return (int)upgradeLevel + Math.Max(1, k);
	}

	/// <summary>
	/// Returns the Count of the reward just before the first one above maxLevel. For rewards at 25,
	/// 50 and 100: maxLevel 60 gives 50, and maxLevel 10 gives 0. When no reward is above maxLevel,
	/// the loop never breaks and the result is 0.
	/// </summary>
	public int getPossibleReward(float maxLevel){
		int max = 0;
		for(int i = 0; i < towerRewards.Count; i++){
			GameDataEditor.GDEtowerRewardData reward = towerRewards[i];

			if(reward.Count > maxLevel){
				if(i > 0){
					max = towerRewards[i-1].Count;
				}
				break;
			}
		}
		return max;
	}

	/// <summary>
	/// A boost of 1 restores the normal colours; any other value recolours the portrait and bar
	/// yellow. Income is recalculated first so the new boost applies at once.
	/// </summary>
	public void setChargerForFloor(int boost){
		print("Set charger for base " + buildingLevel);
		chargerBoost = boost;
		updateTowerIncome();

		if(boost == 1){
			portraitBackground.color = new Color32(255, 255, 255, 255);
			progressBar.gameObject.GetComponent<Image>().color = new Color32(170, 220, 125, 255);
		}else{
			portraitBackground.color = new Color32(255, 230, 130, 255);
			progressBar.gameObject.GetComponent<Image>().color = new Color32(252, 221, 84, 255);
		}
	}

	/// <summary>
	/// Previews a charger choice with the highlight colour and a yoyo pulse to 1.15 that resets to
	/// scale 1; deselecting restores white.
	/// </summary>
	public void prepareChargerForFloor(bool selected){
		if(selected){
			portraitBackground.color = new Color32(255, 230, 130, 255);
			portraitBackground.transform.DOScale(1.15f, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete( () =>
        		{
            		portraitBackground.transform.localScale = new Vector3(1,1,1);
        		});
		}else{
			portraitBackground.color = new Color32(255, 255, 255, 255);
		}
	}
}
