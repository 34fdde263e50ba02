/*
 * Drives the blueprint screens: owned blueprints, blueprints for sale, and the know-how upgrade
 * list. Start reads the persisted upgrade values, takes the blueprint and upgrade lists from the
 * data manager, collects the UI rows by name prefix, and fills them. Calls that change a list
 * (buying, donating, upgrading) edit the shared lists and then call initializeBlueprints or
 * initializeBlueprintUpgrades again to redraw. currentEntry carries the entry chosen in a dialog
 * through to the action that confirms it. Per-blueprint timers and use counts are written to
 * PlayerPrefs by ident, but only for rows that are active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class BlueprintManager : MonoBehaviour 
{
	public Helper2 helper;
	public List<Transform> allBlueprintEntries;
	public Transform menuContentBlueprint;
	public List<Transform> allBlueprintEntries_buyMore;
	public Transform menuContentBlueprints_buyMore;
	public BuildResultMenu buildResultMenu;
	public List<Transform> allBlueprintUpgradesEntries;
	public Transform menuContentBlueprintUpgrades;
	public Dictionary<string, List<GameDataEditor.GDErevBlueUpgradesData>> allBlueprintUpgrades;

	public Text text_minFloors;
	public Text text_maxFloors;
	public Text text_luckChance;
	public Text text_luckMultiplier;
	public Text text_knowHowGain;
	public Text text_waitingTime;
	public Text text_baseSize;
	public Text text_energyBoost;
	public Text text_energy;
	public Text text_knowhowBalance;

	public float minFloors;
	public float maxFloors;
	public float luckChance;
	public float luckMultiplier;
	public float knowHowGain;
	public float waitingTime;
	public float baseSize;
	public float energyBoost;
	public int energy;
	public double knowhowBalance;

	public GameObject dialog_knowhowReinvest;
	public Text text_knowhowDescription;
	public BlueprintEntry2 currentEntry;

	public Toggle energyToggle;
	public Text text_energyTitle;
	public Text text_energyDescription;
	public GameObject energyToggelImage_active;
	public GameObject energyToggelImage_inactive;
	public int energyStatus;

	public bool energyUsed;

	public GameObject blueprintLimitReached;

	public GameObject safetyDialog;
	public Text text_safetyDialog;

	public List<GameDataEditor.GDErevBlueprints2Data> allBlueprints2 = new List<GameDataEditor.GDErevBlueprints2Data>();
	public List<GameDataEditor.GDErevBlueprints2Data> allBlueprints2_owned = new List<GameDataEditor.GDErevBlueprints2Data>();
	public List<GameDataEditor.GDErevBlueprints2Data> allBlueprints2_dollar = new List<GameDataEditor.GDErevBlueprints2Data>();
	public List<GameDataEditor.GDErevBlueprints2Data> allBlueprints2_gold = new List<GameDataEditor.GDErevBlueprints2Data>();

	// Use this for initialization
	void Start () 
	{
		// The header and energy toggle depend only on PlayerPrefs, so they are set before the
		// lists are read.
		setUpgradesHeader();
		setEnergyChooser();
		// These lists are the data manager's own list objects, not copies, so adding or removing
		// items here also changes them there.
		allBlueprints2 = helper.gdeManager.allBlueprints2;
		allBlueprints2_owned = helper.gdeManager.allBlueprints2_owned;
		allBlueprints2_dollar = helper.gdeManager.allBlueprints2_dollar;
		allBlueprints2_gold = helper.gdeManager.allBlueprints2_gold;

		getAllBlueprintsUI();
		initializeBlueprints();

		allBlueprintUpgrades = helper.gdeManager.allBlueprintUpgrades;
		getAllBlueprintUpgrades();
		initializeBlueprintUpgrades();
	}

	/// <summary>
	/// Rows are found by name prefix, so any other children of the containers are ignored. Rows are
	/// appended each call, so calling this twice would list every row twice.
	/// </summary>
	public void getAllBlueprintsUI()
	{
		for (int i = 0; i < menuContentBlueprint.childCount; i++) 
		{
			Transform child = menuContentBlueprint.GetChild(i);
			if(child.name.StartsWith("Blueprint"))
			{
				allBlueprintEntries.Add(child);
			}
		}

		for (int i = 0; i < menuContentBlueprints_buyMore.childCount; i++) 
		{
			Transform child = menuContentBlueprints_buyMore.GetChild(i);
			if(child.name.StartsWith("Blueprint"))
			{
				allBlueprintEntries_buyMore.Add(child);
			}
		}
	}

	/// <summary>
	/// Fills the owned rows in order and hides the rest. For the shop, it fills up to three slots
	/// with dollar blueprints, then continues with gold ones.
	/// </summary>
	public void initializeBlueprints()
	{
		int counter = 0;
		for (int i = 0; i < allBlueprintEntries.Count; i++) 
		{
			Transform entry = allBlueprintEntries[i];
			// Row i shows owned blueprint i. If three are owned, rows 0 to 2 are filled and every
			// row from 3 on is hidden.
			if(i > allBlueprints2_owned.Count - 1)
			{
				entry.gameObject.SetActive(false);
			}
			else
			{
				entry.gameObject.SetActive(true);
				entry.GetComponent<BlueprintEntry2>().setContent(allBlueprints2_owned[i]);
				counter++;
			}
		}

		// The limit notice appears once 24 or more rows hold blueprints. This relies on there
		// being at least 24 owned rows.
		if(counter >= 24)
		{
			blueprintLimitReached.SetActive(true);
		}
		else
		{
			blueprintLimitReached.SetActive(false);
		}


		int counter2 = 0;
		for (int i = 0; i < allBlueprintEntries_buyMore.Count; i++) 
		{
			Transform entry = allBlueprintEntries_buyMore[i];

			// counter2 counts the dollar slots used, so gold items start right after them. With 2
			// dollar items, slots 0 and 1 are dollar, slot 2 is gold[0], and slot 3 is gold[1].
			// With 5 dollar items, slots 0 to 2 are dollar and slot 3 is gold[0].
			if(i < allBlueprints2_dollar.Count && counter2 < 3)
			{
				entry.gameObject.SetActive(true);
				entry.GetComponent<BlueprintEntry2>().setContent(allBlueprints2_dollar[i]);
				counter2++;
			}
			else if(i - counter2 < allBlueprints2_gold.Count)
			{
				entry.gameObject.SetActive(true);
				entry.GetComponent<BlueprintEntry2>().setContent(allBlueprints2_gold[i-counter2]);
			}
			else
			{
				entry.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Moves a bought blueprint into the owned list. Type 1 comes off the dollar list and type 2
	/// off the gold list. It is then marked type 0, so a later addBlueprint removes it from neither
	/// list.
	/// </summary>
	public void addBlueprint(GameDataEditor.GDErevBlueprints2Data blueprint)
	{
		allBlueprints2_owned.Add(blueprint);
		if(blueprint.Type == 1)
		{
			allBlueprints2_dollar.Remove(blueprint);
		}
		if(blueprint.Type == 2)
		{
			allBlueprints2_gold.Remove(blueprint);
		}

		blueprint.Type = 0;
		// Saving before the redraw stores each active row's timer under its ident. This happens
		// before setContent gives the rows their new contents.
		saveBlueprintsBeforeQuit();
		initializeBlueprints();
	}

	/// <summary>
	/// Only rows that are shown do offline progress. Hidden rows hold no owned blueprint.
	/// </summary>
	public void calculateOfflineBlueprints()
	{
		for (int i = 0; i < allBlueprintEntries.Count; i++) 
		{
			Transform child = allBlueprintEntries[i];

			if(child.gameObject.activeSelf)
			{
				BlueprintEntry2 entry = child.GetComponent<BlueprintEntry2>();
				entry.calculateOfflineProgress();
			}
		}
	}

	/// <summary>
	/// Refreshes one button per frame to spread the work out. The coroutine yields even for hidden
	/// rows, so it runs one frame per row. Any kind other than "unlocked" or "locked" does nothing.
	/// </summary>
	public IEnumerator updateBlueprintButtons(string kind)
	{
		if(kind == "unlocked")
		{
			for (int i = 0; i < allBlueprintEntries.Count; i++) 
			{
				Transform entry = allBlueprintEntries[i];

				if(entry.gameObject.activeSelf)
				{
					BlueprintEntry2 child = entry.GetComponent<BlueprintEntry2>();
					child.updateBuyButton();
				}
				yield return null;
			}
		}
		if(kind == "locked")
		{
			for (int i = 0; i < allBlueprintEntries_buyMore.Count; i++) 
			{
				Transform entry = allBlueprintEntries_buyMore[i];

				if(entry.gameObject.activeSelf)
				{
					BlueprintEntry2 child = entry.GetComponent<BlueprintEntry2>();
					child.updateBuyButton();
				}
				yield return null;
			}
		}


	}

	/// <summary>
	/// Only active rows are written. A row hidden before this call, such as a donated one, keeps
	/// whatever was stored for it earlier.
	/// </summary>
	public void saveBlueprintsBeforeQuit()
	{
		for (int i = 0; i < allBlueprintEntries.Count; i++) 
		{
			Transform child = allBlueprintEntries[i];

			if(child.gameObject.activeSelf)
			{
				BlueprintEntry2 entry = child.GetComponent<BlueprintEntry2>();
				PlayerPrefs.SetInt("rev_blueprint_"+entry.blueprintData.Ident+"_remainingTime", entry.remainingTime);
				PlayerPrefs.SetInt("rev_blueprint_"+entry.blueprintData.Ident+"_remainingUses", entry.remainingUses);
			}
		}
	}

	public void showConstructionResult(int knowHow)
	{
		buildResultMenu.gameObject.SetActive(true);
		buildResultMenu.setContent(knowHow);
	}

	public void showConstructionResult(float floors, double citizens, double luxuryCitizens, int knowHow, List<double[]> result)
	{
		buildResultMenu.gameObject.SetActive(true);
		buildResultMenu.setContent(floors, citizens, luxuryCitizens, knowHow, result);
	}

	/// <summary>
	/// Only blueprints already counting down are reset. A timer still at its full Time is left
	/// alone.
	/// </summary>
	public void resetTime()
	{
		print("resetTime for all blueprints");
		for (int i = 0; i < allBlueprintEntries.Count; i++) 
		{
			Transform child = allBlueprintEntries[i];

			if(child.gameObject.activeSelf)
			{
				BlueprintEntry2 entry = child.GetComponent<BlueprintEntry2>();
				if(entry.remainingTime < entry.blueprintData_clone.Time)
				{
					entry.resetTime();
				}
			}
		}
	}

	public void getAllBlueprintUpgrades()
	{
		for (int i = 0; i < menuContentBlueprintUpgrades.childCount; i++) 
		{
			Transform child = menuContentBlueprintUpgrades.GetChild(i);
			if(child.name.StartsWith("BlueU"))
			{
				allBlueprintUpgradesEntries.Add(child);
			}
		}
	}

	/// <summary>
	/// Row i is for category types[i], so the rows must be in that same order, and there can be no
	/// more than nine. Each list holds the category's remaining levels, and item 0 is shown as the
	/// next one to buy.
	/// </summary>
	public void initializeBlueprintUpgrades()
	{
		bool blueMaxed = false;
		List<string> types = new List<string>(){"Max Floors","Min Floors","Base Size","Luck Chance","Luck Multiplier","Time","Knowhow","Energy Boost","Energy"};
		for (int i = 0; i < allBlueprintUpgradesEntries.Count; i++) 
		{
			Transform entry = allBlueprintUpgradesEntries[i];
			if(allBlueprintUpgrades.ContainsKey(types[i]))
			{
				List<GameDataEditor.GDErevBlueUpgradesData> upgradeList = allBlueprintUpgrades[types[i]];

				if(upgradeList.Count > 0)
				{
					entry.GetComponent<BlueprintUpgradeEntry>().setContent(upgradeList[0]);
					// This flag really means that at least one upgrade is still left.
					blueMaxed = true;
				}
				else
				{
					// Hidden rows are never shown again here. A category that runs out of levels
					// stays hidden.
					entry.gameObject.SetActive(false);
				}
			}
			else
			{
				entry.gameObject.SetActive(false);
			}
		}

		// If every category is empty or missing, all upgrades have been bought and the achievement
		// is reported.
		if(!blueMaxed)
		{
			helper.googleManager.achievement_blue_maxed();
		}
	}

	/// <summary>
	/// Loads the cumulative upgrade bonuses from PlayerPrefs and shows them. Missing keys count as
	/// 0, except energyBoost, which starts at 25.
	/// </summary>
	public void setUpgradesHeader()
	{
		minFloors = PlayerPrefs.GetFloat("knowhow_minFloors", 0);
		maxFloors = PlayerPrefs.GetFloat("knowhow_maxFloors", 0);
		luckChance = PlayerPrefs.GetFloat("knowhow_luckChance", 0);
		// The luck multiplier has a base of 3, so the label shows 3 plus the bought bonus.
		luckMultiplier = 3+PlayerPrefs.GetFloat("knowhow_luckMultiplier", 0);
		waitingTime = PlayerPrefs.GetFloat("knowhow_waitingTime", 0);
		knowHowGain = PlayerPrefs.GetFloat("knowhow_knowHowGain", 0);
		baseSize = PlayerPrefs.GetFloat("knowhow_baseSize", 0);
		energyBoost = PlayerPrefs.GetFloat("knowhow_energyBoost", 25);
		energy = PlayerPrefs.GetInt("knowhow_energy", 0);
		// The know-how balance is stored as a string, so a double keeps its precision.
		knowhowBalance = Convert.ToDouble(PlayerPrefs.GetString("knowhow","0"));

		text_minFloors.text = "Min Floors: +"+minFloors;
		text_maxFloors.text = "Max Floors: +"+maxFloors;
		text_luckChance.text = "Luck Chance: +"+luckChance+"%";
		text_luckMultiplier.text = "Luck Multiplier: 3+"+(luckMultiplier-3);
		text_knowHowGain.text = "Know-how: +"+knowHowGain+"%";
		text_waitingTime.text = "Waiting Time: -"+waitingTime+"%";
		text_baseSize.text = "Base Size: +"+baseSize+"%";
		text_energyBoost.text = "Energy Boost: "+energyBoost+"%";
		text_energy.text = "Energy Limit: +"+energy;
		text_knowhowBalance.text = helper.formMoney(knowhowBalance)+" know-how available";
	}

	public IEnumerator updateBlueprintUpgradesButtons()
	{
		for (int i = 0; i < allBlueprintUpgradesEntries.Count; i++) 
		{
			Transform child = allBlueprintUpgradesEntries[i];

			if(child.gameObject.activeSelf)
			{
				child.GetComponent<BlueprintUpgradeEntry>().updateBuyButton();
			}
			yield return null;
		}
	}

	/// <summary>
	/// The reward is the clone's know-how times the blueprint's remaining Life. For example,
	/// Knowhow 40 and Life "3" give 120. Life must parse as an integer, or Int32.Parse throws.
	/// </summary>
	public void showReinvestDialog(BlueprintEntry2 entry)
	{
		currentEntry = entry;
		int coins = entry.blueprintData_clone.Knowhow * Int32.Parse(entry.blueprintData.Life);
		dialog_knowhowReinvest.SetActive(true);
		text_knowhowDescription.text = "Do you want to exchange your blueprint for <b>"+coins+" know-how</b>?";
	}

	/// <summary>
	/// The steps must run in this order. currentEntry must still be set while the reward is
	/// computed and the status written, so it is cleared last.
	/// </summary>
	public void donateBlueprint()
	{
		allBlueprints2_owned.Remove(currentEntry.blueprintData);
		currentEntry.gameObject.SetActive(false);
		dialog_knowhowReinvest.SetActive(false);
		int coins = currentEntry.blueprintData_clone.Knowhow * Int32.Parse(currentEntry.blueprintData.Life);

		// Status 2 marks the blueprint as given away in saved data.
		PlayerPrefs.SetInt("rev_blueprint_"+currentEntry.blueprintData.Ident+"_status", 2);
		helper.setBalance(coins, "Knowhow");
		helper.playSound("knowhow");
		helper.googleManager.achievement_blue_studied();

		// The donated row is already inactive, so this save skips it.
		saveBlueprintsBeforeQuit();
		initializeBlueprints();
		currentEntry = null;
	}

	/// <summary>
	/// The first call with enough gold only opens the shop's confirmation dialog. Calling again
	/// while that dialog is open carries out the purchase.
	/// </summary>
	public void refillEnergy()
	{
		if(helper.checkBalance(30, "Gold"))
		{
			if(!helper.shopManager.safetyDialog.activeSelf)
			{
				helper.shopManager.showSafetyDialog(this, "Energy Refiller", 30);
				return;
			}
			print("Kann gekauft werden.");
			helper.playCashSound();
			helper.setBalance("shop_refillEnergy",-30, "Gold");
			// This refill is the gap between the energy cap and what is left. For example, a base
			// of 10 plus a bonus of 2, with 5 left, gives 7.
			int temp = helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0) - PlayerPrefs.GetInt("buildings_left", 0);
			helper.setBalanceFlow(temp, "Energy");
			helper.blueprintManager.resetTime();
		}
		else
		{
			print("Kann NICHT gekauft werden.");
			helper.shopManager.showGoldNeededDialog();
		}
	}

	/// <summary>
	/// Only status 0 and 1 change the UI. Any other stored value leaves the toggle and texts as
	/// they were.
	/// </summary>
	public void setEnergyChooser()
	{
		energyStatus = PlayerPrefs.GetInt("knowhow_energyChooser", 0);
		float temp = PlayerPrefs.GetFloat("knowhow_energyBoost", 25);
		if(energyStatus == 0)
		{
			energyToggle.isOn = false;
			text_energyTitle.text = "Energy boost is inactive";
			text_energyDescription.text = "Manual building and blueprints are currently at 100%.\nToggle this to use energy to boost the result by "+temp+"%";
			energyToggelImage_active.SetActive(false);
			energyToggelImage_inactive.SetActive(true);
		}
		if(energyStatus == 1)
		{
			energyToggle.isOn = true;
			text_energyTitle.text = "Energy boost is active";
			text_energyDescription.text = "You will spend energy every time you build a tower or\nuse a blueprint. This will increase the result by "+temp+"%.";
			energyToggelImage_active.SetActive(true);
			energyToggelImage_inactive.SetActive(false);
		}
	}

	public void toggleChanged(bool newValue)
	{
		if(newValue)
		{
			energyStatus = 1;
			PlayerPrefs.SetInt("knowhow_energyChooser", 1);
		}
		else
		{
			energyStatus = 0;
			PlayerPrefs.SetInt("knowhow_energyChooser", 0);
		}
		setEnergyChooser();
	}

	/// <summary>
	/// Flips the toggle's current state, for an arrow button that sits next to the toggle.
	/// </summary>
	public void toggleChanged_arrow() {
		toggleChanged(!energyToggle.isOn);
	}

	/// <summary>
	/// Stores the chosen entry so the confirm action can find it. The price shown comes from the
	/// clone's Cost.
	/// </summary>
	public void showSafetyDialog(BlueprintEntry2 entry)
	{
		currentEntry = entry;
		text_safetyDialog.text = "Do you want to buy this blueprint for "+currentEntry.blueprintData_clone.Cost+" Golden Bricks?";
		safetyDialog.SetActive(true);
	}
}
