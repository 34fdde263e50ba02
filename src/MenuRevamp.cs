/*
 * Runs four upgrade lists in a menu: buildings, city, wishes and love. Each list fills pooled
 * child entries under a content Transform with data from GDEManager, and purchases and bonuses are
 * saved in PlayerPrefs. Start runs the same steps for each list: take the data list, keep a
 * DeepCopy for the full quick buy, collect the children named Upgrade*, then fill them by taking
 * items from the front of the data list. The *_full coroutines buy straight from the copy lists,
 * make the rest the live list and refill the entries. The love part also reads story placeholder
 * values from PlayerPrefs and puts them into text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using GameDataEditor;

public class MenuRevamp : MonoBehaviour
{
	/// <summary>
	/// Purchases and rewards here check and change balances through this object, and it also gives
	/// access to the task, counter, tower and UI managers.
	/// </summary>
	public Helper2 helper;
	public GDEManager gdeManager;

	//buildings upgrades
	public List<Transform> allBuildingUpgradesEntries;
	public Transform menuContentBuildings;
	/// <summary>
	/// Upgrades not yet shown. initializeBuildingUpgrades and addSingleBuildingUpgrade take items
	/// from its front, so it shrinks as entries are filled.
	/// </summary>
	public List<GDErevBuildingUpgradesData> allBuildingUpgrades;
	/// <summary>
	/// The list quickBuyBuildings_full buys from, in order. After a full quick buy its remainder
	/// becomes allBuildingUpgrades, and a new DeepCopy is stored here.
	/// </summary>
	public List<GDErevBuildingUpgradesData> allBuildingUpgrades_copy;

	//city upgrades
	public List<Transform> allCityUpgradesEntries;
	public Transform menuContentCity;
	public Dictionary<int, List<GDErevCityUpgradesData>> allCityUpgrades;
	/// <summary>
	/// Each inner list holds the levels of one city upgrade. The full quick buy reads indices 0 to
	/// 4 as its five levels, and index 0 supplies the Name, Id and Research flag used for lookups.
	/// </summary>
	public List<List<GDErevCityUpgradesData>> allCityUpgrades2;
	/// <summary>
	/// Source for quickBuyCity_full. It is swapped in and copied again in the same way as the
	/// building lists.
	/// </summary>
	public List<List<GDErevCityUpgradesData>> allCityUpgrades2_copy;

	//wishes upgrades
	public List<Transform> allWishesUpgradesEntries;
	public Transform menuContentWishes;
	public List<GDErevWishesUpgradesData> allWishesUpgrades;
	public List<GDErevWishesUpgradesData> allWishesUpgrades_copy;
	public Text text_wishesHeader;

	//love upgrades
	public List<Transform> allLoveUpgradesEntries;
	public Transform menuContentLove;
	/// <summary>
	/// No copy is kept for love upgrades. reInitializeLoveUpgrades reloads this list from
	/// gdeManager instead.
	/// </summary>
	public List<GDErevLoveUpgradesData> allLoveUpgrades;
	public Text text_loveHeader;
	public Text text_loveMore;

	//love - love menu
	public GameObject loveMenu;
	public Text text_loveMenu_title;
	public Text text_loveMenu_story;

	//love - love extra
	public GameObject loveExtra;
	public Text text_loveExtra_title;
	public Text text_loveExtra_description;
	public Button button_loveExtra;

	//love - privatelife auto scroll
	public ScrollRect scrollRect_privateLife;

	//love placeholder
	string wife = string.Empty;
	/// <summary>
	/// Placeholder values are set by setPlaceholder and used by replacePlaceholder. They stay empty
	/// until setPlaceholder first runs.
	/// </summary>
	string child1name = string.Empty;
	string child1sex = string.Empty;
	string child1music = string.Empty;
	string hisher1 = string.Empty;
	string heshe1 = string.Empty;
	string himher1 = string.Empty;
	string child1opposite = string.Empty;
	string child2name = string.Empty;
	string child2sex = string.Empty;
	string child2sport = string.Empty;
	string hisher2 = string.Empty;
	string heshe2 = string.Empty;
	string himher2 = string.Empty;
	string pet1kind = string.Empty;
	string pet1name = string.Empty;
	string danceKind = string.Empty;


	/// <summary>
	/// In each block the DeepCopy is taken before initialize*Upgrades removes shown items from the
	/// live list, so the copy still lists every upgrade for the full quick buy.
	/// </summary>
	void Start()
	{


		print("=================Menu REVAMP Start================\n");

		//get buildings upgrades

		allBuildingUpgrades = gdeManager.allBuildingUpgrades;
		allBuildingUpgrades_copy = gdeManager.allBuildingUpgrades.DeepCopy();
		getAllBuildingUpgrades();
		initializeBuildingUpgrades();


		//get city upgrades

		allCityUpgrades = gdeManager.allCityUpgrades;
		allCityUpgrades2 = gdeManager.allCityUpgrades2;
		allCityUpgrades2_copy = gdeManager.allCityUpgrades2.DeepCopy();
		getAllCityUpgrades();
		initializeCityUpgrades();

		//wishes upgrades

		allWishesUpgrades = gdeManager.allWishesUpgrades;
		allWishesUpgrades_copy = gdeManager.allWishesUpgrades.DeepCopy();
		getAllWishesUpgrades();
		initializeWishesUpgrades();
		setWishesHeader();

		//love upgrades

		allLoveUpgrades = gdeManager.allLoveUpgrades;
		getAllLoveUpgrades();
		initializeLoveUpgrades();
		setLoveHeader();
		setLoveExtra();


	}




	// ========= BUILDING UPGRADES ============

	public void getAllBuildingUpgrades()
	{
		// A new list is made on each call, so collecting again after a full quick buy does not add
		// the same entries twice.
		allBuildingUpgradesEntries = new List<Transform>();

		for (int i = 0; i < menuContentBuildings.childCount; i++)
		{
			Transform child = menuContentBuildings.GetChild(i);
			// Only children whose names start with Upgrade are pooled entries. Other children
			// under the content are left alone.
			if (child.name.StartsWith("Upgrade"))
			{
				allBuildingUpgradesEntries.Add(child);
			}

		}
	}

	public void initializeBuildingUpgrades()
	{
		// offset is the number of upgrades left, and entry i is filled only while i < offset. With
		// 3 upgrades and 5 entries, entries 0 to 2 are filled and entries 3 and 4 are hidden.
		int offset = allBuildingUpgrades.Count;

		for (int i = 0; i < allBuildingUpgradesEntries.Count; i++)
		{
			Transform child = allBuildingUpgradesEntries[i];
			if (i > (offset - 1))
			{
				child.gameObject.SetActive(false);
			}
			else
			{
				// Index 0 is always used because each fill removes the item it just showed.
				child.GetComponent<BuildingEntry>().setContent(allBuildingUpgrades[0]);
				allBuildingUpgrades.Remove(allBuildingUpgrades[0]);
			}



		}
	}

	public void addSingleBuildingUpgrade(Transform entry, GDErevBuildingUpgradesData upgrade)
	{
		// Moves the reused entry to the bottom, then refills it with the next upgrade or hides it
		// when none remain.
		entry.SetAsLastSibling();

		if (allBuildingUpgrades.Count > 0)
		{

			entry.GetComponent<BuildingEntry>().setContent(allBuildingUpgrades[0]);
			allBuildingUpgrades.Remove(allBuildingUpgrades[0]);
		}
		else
		{
			entry.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// The yield runs on every pass, including inactive entries, so the button refresh is spread
	/// over one frame per entry.
	/// </summary>
	public IEnumerator updateUpgradeBuildingButtons()
	{
		for (int i = 0; i < allBuildingUpgradesEntries.Count; i++)
		{
			Transform child = allBuildingUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<BuildingEntry>().updateBuyButton();
			}
			yield return null;
		}
	}

	/// <summary>
	/// Asks each visible entry to buy itself, one per frame, then resets the UI quick buy counter
	/// and calls clickQuickBuy.
	/// </summary>
	public IEnumerator quickBuyBuildings()
	{
		for (int i = 0; i < allBuildingUpgradesEntries.Count; i++)
		{
			Transform child = allBuildingUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<BuildingEntry>().quickBuy();
			}
			yield return null;

		}
		helper.uiMenuManager.quickBuyCounter = 0;
		helper.uiMenuManager.clickQuickBuy();
	}

	public IEnumerator quickBuyBuildings_full()
	{
		print("#quick# Start quickBuyBuildings_full with " + allBuildingUpgrades_copy.Count);

		List<GDErevBuildingUpgradesData> helperList = new List<GDErevBuildingUpgradesData>();
		int counter = 0;

		// Walks the copy in list order, so upgrades are bought strictly in sequence.
		for (int i = 0; i < allBuildingUpgrades_copy.Count; i++)
		{
			GDErevBuildingUpgradesData up = allBuildingUpgrades_copy[i];
			double cost = double.Parse(up.Cost) * helper.gUpgradeMod;
			float value = float.Parse(up.Value);

			// Upgrades already flagged as bought are only collected for removal, and nothing is
			// charged for them.
			if (PlayerPrefs.GetInt("rev_building_" + up.Id + "_bought", 0) == 1)
			{
				helperList.Add(up);
			}
			else if (helper.checkBalance(cost, "Dollar"))
			{
				//BOUGHT
				helper.setBalance(-cost, "Dollar");
				// Each building purchase also grants one Expansion, the currency that city
				// upgrades cost.
				helper.setBalance(1, "Expansion");
				PlayerPrefs.SetInt("rev_building_" + up.Id + "_bought", 1);
				if (up.Kind == "Rent")
				{
					//tower rent
					double rent = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + up.Level + "_rent_multiplier", "1"));
					// The rent multiplier for each level is stored as text and multiplied on every
					// purchase. A stored "1.5" with Value "2" becomes "3".
					rent = rent * value;
					PlayerPrefs.SetString("rev_level_" + up.Level + "_rent_multiplier", "" + rent);
				}
				if (up.Kind == "Space")
				{
					//tower space
					if (up.Level == 11)
					{
						// Space upgrades on level 11 go to the luxury entry instead of a per-level
						// multiplier.
						helper.luxuryEntry.GetComponent<LuxuryEntry>().giveUpgradeReward("Space", value);
					}
					else
					{
						double space = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + up.Level + "_space_multiplier", "1"));
						space = space * value;
						PlayerPrefs.SetString("rev_level_" + up.Level + "_space_multiplier", "" + space);
					}
				}
				helperList.Add(up);
				counter++;
			}
			else
			{
				// The first upgrade that cannot be afforded ends the walk, so no later upgrade is
				// bought even if it is cheaper.
				break;
			}
		}

		// counter counts only new purchases. When it is zero, nothing is removed from the copy or
		// rebuilt.
		if (counter > 0)
		{
			helper.playCashSound();

			print("#quick# allBuildingUpgrades_copy before = " + allBuildingUpgrades_copy.Count);
			for (int i = 0; i < helperList.Count; i++)
			{
				allBuildingUpgrades_copy.Remove(helperList[i]);
			}
			print("#quick# allBuildingUpgrades_copy after = " + allBuildingUpgrades_copy.Count);

			// The remainder becomes the live list and a new copy is made before the entries are
			// collected and refilled. Refilling removes items from the live list, but the copy
			// keeps them for the next full quick buy.
			allBuildingUpgrades = allBuildingUpgrades_copy;
			allBuildingUpgrades_copy = allBuildingUpgrades.DeepCopy();

			// The hint task moves forward only while hints remain, the building count is at most 3
			// and the hint task is task_upgrade01.
			if (!helper.gotAllHints && helper.counterManager.cur_buildings <= 3 && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_upgrade01")
			{
				helper.taskManager.progressTask(counter);
			}
			if (helper.taskManagerReal.currentTask.kind == "upgrade_tower")
			{
				helper.taskManagerReal.progressTask(counter);
			}
			helper.counterManager.setBuildings(true, counter);
			getAllBuildingUpgrades();
			initializeBuildingUpgrades();

			helper.tower.initializeTowerEntries();
		}

		yield return null;
		// Reset after a one-frame yield, once all purchases and the rebuild are done.
		helper.uiMenuManager.quickBuyCounter = 0;

	}

	//_____________________________________________________

	// ======== CITY UPGRADES =====================

	public void getAllCityUpgrades()
	{

		// Adds to the existing allCityUpgradesEntries instead of making a new list, so that list
		// must already exist when Start runs.
		for (int i = 0; i < menuContentCity.childCount; i++)
		{
			Transform child = menuContentCity.GetChild(i);
			if (child.name.StartsWith("Upgrade"))
			{
				allCityUpgradesEntries.Add(child);
			}

		}

	}

	/// <summary>
	/// Debug output that logs the first group name of up to 11 groups from each list. Every
	/// non-null group must have an element 0.
	/// </summary>
	public void printCityUpgrades()
	{
		print("#test2# allCityUpgrades2 ---------------" + allCityUpgrades2.Count);
		for (int i = 0; i < allCityUpgrades2.Count; i++)
		{
			if (allCityUpgrades2[i] != null)
			{
				print("#test2# " + i + ". = " + allCityUpgrades2[i][0].Name);
			}
			if (i >= 10)
			{
				break;
			}
		}

		print("#test3# allCityUpgrades2_copy ---------------" + allCityUpgrades2_copy.Count);
		for (int i = 0; i < allCityUpgrades2_copy.Count; i++)
		{
			if (allCityUpgrades2_copy[i] != null)
			{
				print("#test3# " + i + ". = " + allCityUpgrades2_copy[i][0].Name);
			}
			if (i >= 10)
			{
				break;
			}
		}
	}

	public void initializeCityUpgrades()
	{
		// Example with groups [A (research, not researched), B, C] and 3 entries. Entry 0 is
		// hidden and offset becomes 1. Entry 1 shows B, leaving [A, C]. Entry 2 shows C, leaving
		// [A], and offset 1 >= 1 sets noMoreEntries.
		int offset = 0;
		bool noMoreEntries = false;

		for (int i = 0; i < allCityUpgradesEntries.Count; i++)
		{
			Transform child = allCityUpgradesEntries[i];
			// Once noMoreEntries is set, or no groups remain, every later entry is hidden.
			if (allCityUpgrades2.Count <= 0 || noMoreEntries)
			{
				child.gameObject.SetActive(false);
			}
			else
			{

				GDErevCityUpgradesData first = allCityUpgrades2[offset][0];
				// An unresearched research group uses up this entry slot as a hidden entry. offset
				// then moves past the group, and the group stays in the list.
				if (first.Research && PlayerPrefs.GetInt("rev_city_" + first.Name + "_researched", 0) == 0)
				{
					child.gameObject.SetActive(false);
					offset++;

					if (offset >= allCityUpgrades2.Count)
					{
                        noMoreEntries = true;
					}
				}
				else
				{

					child.GetComponent<CityEntry>().setContent(allCityUpgrades2[offset]);
					// Removing the shown group moves the next group into index offset, so offset
					// is not increased here.
					allCityUpgrades2.Remove(allCityUpgrades2[offset]);
					child.gameObject.SetActive(true);

					if (offset >= allCityUpgrades2.Count)
					{
						noMoreEntries = true;
					}
				}


			}
		}
	}

	public void addSingleBasementUpgrade(Transform entry)
   {
		// The entry is hidden first, so it stays hidden when every remaining group is still
		// waiting for research.
		entry.SetAsLastSibling();
		entry.gameObject.SetActive(false);


		for (int i = 0; i < allCityUpgrades2.Count; i++)
		{
			GDErevCityUpgradesData first = allCityUpgrades2[i][0];
			if (first.Research && PlayerPrefs.GetInt("rev_city_" + first.Name + "_researched", 0) == 0)
			{
				continue;
			}
			else
			{
				entry.GetComponent<CityEntry>().setContent(allCityUpgrades2[i]);
				// The group is removed once shown, so it cannot appear in two entries.
				allCityUpgrades2.Remove(allCityUpgrades2[i]);
				entry.gameObject.SetActive(true);

				break;
			}

		}
	}

	/// <summary>
	/// Fills the first hidden entry with the group at index 0, with no research check. At least one
	/// group must remain, because index 0 is read without checking the count.
	/// </summary>
	public void addSingleBasementUpgradeAfterResearch()
	{
		for (int i = 0; i < allCityUpgradesEntries.Count; i++)
		{
			Transform entry = allCityUpgradesEntries[i];
			if (!entry.gameObject.activeSelf)
			{
				entry.GetComponent<CityEntry>().setContent(allCityUpgrades2[0]);
				allCityUpgrades2.Remove(allCityUpgrades2[0]);
				entry.gameObject.SetActive(true);

				break;
			}



		}
	}

	/// <summary>
	/// Refreshes buy buttons one entry per frame, like the building version.
	/// </summary>
	public IEnumerator updateUpgradeCityButtons()
	{
		for (int i = 0; i < allCityUpgradesEntries.Count; i++)
		{
			Transform child = allCityUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<CityEntry>().updateBuyButton();
			}
			yield return null;
		}
	}

	/// <summary>
	/// Works like quickBuyBuildings, but on CityEntry components.
	/// </summary>
	public IEnumerator quickBuyCity()
	{
		for (int i = 0; i < allCityUpgradesEntries.Count; i++)
		{
			Transform child = allCityUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<CityEntry>().quickBuy();
			}
			yield return null;
		}
		helper.uiMenuManager.quickBuyCounter = 0;
		helper.uiMenuManager.clickQuickBuy();
	}

	public IEnumerator quickBuyCity_full()
	{

		List<List<GDErevCityUpgradesData>> helperList = new List<List<GDErevCityUpgradesData>>();
		int counter = 0;
		int counterAll = 0;
		float moveupCounter = 0;
		// Groups with these names are bought without a research check. Every other group needs its
		// rev_city_<Name>_researched flag set. This check goes by name, not by the Research flag
		// used in initializeCityUpgrades.
		string[] withoutResearch = { "City Park", "Playgrounds", "Basketball Courts", "Tourist Centre", "Highschool", "Golf Club" };


		// Effects bought in this run are collected here and written to PlayerPrefs once after the
		// loop. Multipliers start at 1 and additive values at 0.
		double tRent = 1;
		double tSpace = 1;
		double tSpeed = 1;
		double bExp = 1;
		double bSpeed = 1;

		float researcher = 0;
		float luxury = 0;

		float lRed = 1;

		for (int i = 0; i < allCityUpgrades2_copy.Count; i++)
		{
			List<GDErevCityUpgradesData> group = allCityUpgrades2_copy[i];
			if (Array.IndexOf(withoutResearch, group[0].Name) == -1 && PlayerPrefs.GetInt("rev_city_" + group[0].Name + "_researched", 0) == 0)
			{
				//do not buy something not researched if it needs research
				continue;
			}

            // The stored level is kept per group Id. Values 0 to 5 count the levels bought, and -1
            // marks a finished group.
            int curLevel = PlayerPrefs.GetInt("rev_city_" + group[0].Id + "_level", 0);

			// Finished groups are only collected so they can be removed from the copy.
			if (curLevel == -1)
			{
				helperList.Add(group);
				continue;
			}
			// A group at level 0 is added to allCityUpgrades_selection once. The ContainsKey check
			// keeps Add from throwing on a repeated Id.
			if (curLevel == 0 && !helper.gdeManager.allCityUpgrades_selection.ContainsKey(group[0].Id))
			{
				helper.gdeManager.allCityUpgrades_selection.Add(group[0].Id, group[0]);
			}

			// All five levels were bought before but the group was never marked finished. It is
			// marked -1 now and counted like a group finished in this run.
			if (curLevel == 5)
            {
				PlayerPrefs.SetInt("rev_city_" + group[0].Id + "_level", -1);
				moveupCounter += 0.1f;
				counter++;
				counterAll++;
				helperList.Add(group);
				continue;
			}

			int j;
			// Buys levels from curLevel upward while Expansion lasts. An unaffordable level stops
			// only this group, and the outer loop moves on to the next one.
			for (j = curLevel; j < 5; j++)
			{
				double cost = double.Parse(group[j].Cost) * helper.gUpgradeMod;

				if (helper.checkBalance(cost, "Expansion"))
				{
					//BOUGHT

					helper.setBalance(-cost, "Expansion");
					float value = float.Parse(group[j].Value);


					// Multiplier kinds multiply together: two All tower rent levels with Values
					// 1.1 and 1.2 give tRent 1.32.
					if (group[j].Kind == "All tower rent")
					{
						//allTowerRent
						tRent *= value;
					}
					else if (group[j].Kind == "All tower space")
					{
						//allTowerSpace
						tSpace *= value;
					}
					else if (group[j].Kind == "All tower speed")
					{
						//allTowerSpeed
						tSpeed *= value;
					}
					else if (group[j].Kind == "All basement expansion")
					{
						//allBaseExp
						bExp *= value;
					}
					else if (group[j].Kind == "All basement speed")
					{
						//allBaseSpeed
						bSpeed *= value;
					}
					else if (group[j].Kind == "Researcher")
					{
						// Researcher and Luxury values are added, not multiplied.
						researcher += value;
					}
					else if (group[j].Kind == "Luxury")
					{
						luxury += value;
					}
					else if (group[j].Kind == "All basement loss reduction")
					{
						//allBaseLossRed
						lRed *= value;
					}


					counterAll++;

				}
				else
				{
					break;
				}

			}

			// j > curLevel means at least one level was bought. Reaching 5 finishes the group: it
			// is stored as -1, counted and queued for removal. Otherwise the new level is stored,
			// and the next run resumes from it.
			if (j > curLevel)
			{
				if (j == 5)
				{
					moveupCounter += 0.1f;
					curLevel = -1;
					counter++;
					helperList.Add(group);
				}
				else
				{
					curLevel = j;
				}

				PlayerPrefs.SetInt("rev_city_" + group[0].Id + "_level", curLevel);
			}

		}

		// Only finished groups are removed from the copy and passed to setCity. Partly bought
		// groups stay.
		if (counter > 0)
		{
			for (int i = 0; i < helperList.Count; i++)
			{
				allCityUpgrades2_copy.Remove(helperList[i]);
			}

			helper.counterManager.setCity(true, counter);
		}

		// counterAll counts every level bought plus every group finished from level 5, and this
		// total drives the task progress below.
		if (counterAll > 0)
		{
			helper.playCashSound();

			// A multiplier is applied only when above 1, so a product of 1 or less writes nothing.
			// A stored "1.5" times tRent 1.32 gives 1.98.
			if (tRent > 1)
			{
				PlayerPrefs.SetString("All tower rent", "" + (Convert.ToDouble(PlayerPrefs.GetString("All tower rent", "1")) * tRent));
				helper.updateTowerEntries = true;
			}
			if (tSpace > 1)
			{
				PlayerPrefs.SetString("All tower space", "" + (Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1")) * tSpace));
				helper.updateTowerEntries = true;
			}
			if (tSpeed > 1)
			{
				PlayerPrefs.SetString("All tower speed", "" + (Convert.ToDouble(PlayerPrefs.GetString("All tower speed", "1")) * tSpeed));
				helper.updateTowerEntries = true;
			}
			if (bExp > 1)
			{
				PlayerPrefs.SetString("All basement expansion", "" + (Convert.ToDouble(PlayerPrefs.GetString("All basement expansion", "1")) * bExp));
				helper.updateBasementEntries = true;

				// A basement loss refresh is requested only while the settings_baseLoss pref is 0.
				if (PlayerPrefs.GetInt("settings_baseLoss", 0) == 0)
				{
					helper.updateBasementLoss = true;
				}

			}
			if (bSpeed > 1)
			{
				PlayerPrefs.SetString("All basement speed", "" + (Convert.ToDouble(PlayerPrefs.GetString("All basement speed", "1")) * bSpeed));
				helper.updateBasementEntries = true;

				if (PlayerPrefs.GetInt("settings_baseLoss", 0) == 0)
				{
					helper.updateBasementLoss = true;
				}
			}

			if (researcher > 0)
			{
				// educated_citizens defaults to 1, so a first Researcher gain of 2 stores 3.
				PlayerPrefs.SetFloat("educated_citizens", PlayerPrefs.GetFloat("educated_citizens", 1) + researcher);
				helper.researchRevamp.setHeaderContent();
				StartCoroutine(helper.researchRevamp.updateResearchAddRemoveButtons());
			}
			if (luxury > 0)
			{
				// Luxury raises the tower bonus and the basement bonus by the same amount.
				PlayerPrefs.SetFloat("rev_luxury_towerBonus_plus", PlayerPrefs.GetFloat("rev_luxury_towerBonus_plus", 0) + luxury);
				PlayerPrefs.SetFloat("rev_luxury_basementBonus_plus", PlayerPrefs.GetFloat("rev_luxury_basementBonus_plus", 0) + luxury);
				if (helper.tower.luxuryEntry.activeSelf)
				{
					helper.luxuryEntry.setContent();
				}
				helper.updateAllIncome = true;
			}

			if (lRed > 1)
            {
				// This multiplier is stored as a float pref, while the other multipliers above are
				// stored as text.
				PlayerPrefs.SetFloat("All basement loss reduction", PlayerPrefs.GetFloat("All basement loss reduction", 1) * lRed);
				helper.updateBasementEntries = true;

				if (PlayerPrefs.GetInt("settings_baseLoss", 0) == 0)
				{
					helper.updateBasementLoss = true;
				}
			}


			// Swaps in the copy as the live list, as for buildings. The existing pooled entries
			// are refilled without being collected again.
			allCityUpgrades2 = allCityUpgrades2_copy;
			allCityUpgrades2_copy = allCityUpgrades2.DeepCopy();
			initializeCityUpgrades();

			if (!helper.gotAllHints && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_upgrade02")
			{
				helper.taskManager.progressTask(counterAll);
			}
			if (helper.taskManagerReal.currentTask.kind == "upgrade_city")
			{
				helper.taskManagerReal.progressTask(counterAll);
			}
		}

		if (moveupCounter > 0)
		{
			//boost boosten
			float tt = PlayerPrefs.GetFloat("boost_cash_multiplier", 2) + moveupCounter;
			// Each finished group adds 0.1 to the cash boost multiplier, which defaults to 2, so
			// two groups give 2.2. Rounding to two decimals drops float drift from adding 0.1
			// repeatedly.
			tt = Mathf.Round(tt * 100.0f) / 100.0f;
			PlayerPrefs.SetFloat("boost_cash_multiplier", tt);

			// While a cash boost is running, the new multiplier is applied to it right away.
			if (helper.coroutineManager.cashMultiplierActive)
			{
				//hier sofort setzen
				helper.coroutineManager.cashBoost = tt;
				helper.updateAllIncome = true;
			}

		}






		yield return null;
		helper.uiMenuManager.quickBuyCounter = 0;
	}

	// ______________________________________________________


	// ======== WISHES UPGRADES =====================

	public void getAllWishesUpgrades()
	{
		// A new list is made on each call, as in getAllBuildingUpgrades.
		allWishesUpgradesEntries = new List<Transform>();
		for (int i = 0; i < menuContentWishes.childCount; i++)
		{
			Transform child = menuContentWishes.GetChild(i);
			if (child.name.StartsWith("Upgrade"))
			{
				allWishesUpgradesEntries.Add(child);
			}

		}
	}

	public void initializeWishesUpgrades()
	{
		// Uses the same fill-or-hide rule as initializeBuildingUpgrades: entry i is filled only
		// while i < the number of upgrades left.
		int offset = allWishesUpgrades.Count;

		for (int i = 0; i < allWishesUpgradesEntries.Count; i++)
		{
			Transform child = allWishesUpgradesEntries[i];
			if (i > (offset - 1))
			{
				child.gameObject.SetActive(false);
			}
			else
			{
				child.GetComponent<WishesEntry>().setContent(allWishesUpgrades[0]);
				allWishesUpgrades.Remove(allWishesUpgrades[0]);
			}
		}
	}

	public void addSingleWishesUpgrade(Transform entry, GDErevWishesUpgradesData upgrade)
	{
		// Refills the entry from the front of the list or hides it, as addSingleBuildingUpgrade
		// does.
		entry.SetAsLastSibling();

		if (allWishesUpgrades.Count > 0)
		{

			entry.GetComponent<WishesEntry>().setContent(allWishesUpgrades[0]);
			allWishesUpgrades.Remove(allWishesUpgrades[0]);
		}
		else
		{
			entry.gameObject.SetActive(false);
		}
	}

	public IEnumerator updateUpgradeWishesButtons()
	{
		for (int i = 0; i < allWishesUpgradesEntries.Count; i++)
		{
			Transform child = allWishesUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<WishesEntry>().updateBuyButton();
			}
			yield return null;
		}
	}

	public void setWishesHeader()
	{
		// Shows progress toward the next Heart reward, which is paid every 10 wishes.
		int counter = PlayerPrefs.GetInt("rev_wishes_reward_count", 0);
		text_wishesHeader.text = "You have " + counter + "/10.";
	}

	public IEnumerator quickBuyWishes()
	{
		for (int i = 0; i < allWishesUpgradesEntries.Count; i++)
		{
			Transform child = allWishesUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<WishesEntry>().quickBuy();
			}
			yield return null;
		}
		helper.uiMenuManager.quickBuyCounter = 0;
		helper.uiMenuManager.clickQuickBuy();
	}

	public IEnumerator quickBuyWishes_full()
    {
		// Buys wishes from the copy in order until one cannot be afforded, then handles rewards,
		// tasks and refilling, in the same way as quickBuyBuildings_full.
		print("#quick# Start quickBuyWishes_full with " + allWishesUpgrades_copy.Count);

		List<GDErevWishesUpgradesData> helperList = new List<GDErevWishesUpgradesData>();
		int counter = 0;
		int monumentCounter = 0;
		int highestId = 0;
		bool reloadLove = false;
		List<string> walletSections = new List<string>();

		for (int i = 0; i < allWishesUpgrades_copy.Count; i++)
		{
			GDErevWishesUpgradesData up = allWishesUpgrades_copy[i];
			double cost = double.Parse(up.Cost) * helper.gUpgradeMod;

			if (PlayerPrefs.GetInt("rev_wishes_" + up.Id + "_bought", 0) == 1)
			{
				helperList.Add(up);
			}
			else if (helper.checkBalance(cost, "Dollar"))
			{
				//BOUGHT
				helper.setBalance(-cost, "Dollar");

				PlayerPrefs.SetInt("rev_wishes_" + up.Id + "_bought", 1);
				// The bought flag is written under both the Id key and the lowercase Name key.
				PlayerPrefs.SetInt("rev_wishes_" + up.Name.ToLower() + "_bought", 1);
				helperList.Add(up);
				counter++;
				// Set on every purchase, so it ends as the Id of the last wish bought in list
				// order.
				highestId = up.Id;

				if (up.WalletSection == "monument")
				{
					monumentCounter++;
				}
				if (up.ReloadLove)
				{
					reloadLove = true;
				}
				if (up.Achievment)
				{
					helper.googleManager.achievement_belongings("wishes", up.Name);
				}
				// The "wish" section triggers the hint and the analytics event. Any other section,
				// monument included, is recorded once for the wallet reward check after the loop.
				if (up.WalletSection == "wish")
				{
					helper.hintReminder.hint_biggestWish.SetActive(true);
					helper.analytics.logEvent_progress("biggestWish",string.Empty);
				}
				else if (!walletSections.Contains(up.WalletSection))
				{
					walletSections.Add(up.WalletSection);
				}
				helper.analytics.logEvent_progress_wishes(up.Id);
			}
			else
			{
				break;
			}
		}

		if (counter > 0)
		{
			helper.playCashSound();

			print("#quick# allWishesUpgrades_copy before = " + allWishesUpgrades_copy.Count);
			for (int i = 0; i < helperList.Count; i++)
			{
				allWishesUpgrades_copy.Remove(helperList[i]);
			}
			print("#quick# allWishesUpgrades_copy after = " + allWishesUpgrades_copy.Count);

			allWishesUpgrades = allWishesUpgrades_copy;
			allWishesUpgrades_copy = allWishesUpgrades.DeepCopy();

			// Bounds are updated first, then heart rewards use the count of new wishes and
			// monument rewards use the count of monuments bought.
			quickBuyWishes_full_setNewBounds(highestId);
			quickBuyWishes_full_checkForHeartReward(counter);
			quickBuyWishes_full_checkMonumentReward(monumentCounter);

			if (walletSections.Count > 0)
            {
				for (int i = 0; i < walletSections.Count; i++)
				{
					helper.wallet.checkForReward(walletSections[i]);
				}
			}

			if (reloadLove)
			{
				// Reloads the love list if any wish bought in this run had ReloadLove set.
				helper.menuRevamp.reInitializeLoveUpgrades();
			}
			if (!helper.gotAllHints && helper.counterManager.cur_wishes <= 10 && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_upgrade03")
			{
				helper.taskManager.progressTask(counter);
			}
			if (helper.taskManagerReal.currentTask.kind == "upgrade_wishes")
			{
				helper.taskManagerReal.progressTask(counter);
			}
			helper.counterManager.setWishes(true, counter);
			helper.googleManager.belongings_bought = true;

			getAllWishesUpgrades();
			initializeWishesUpgrades();
		}

		yield return null;
		helper.uiMenuManager.quickBuyCounter = 0;
	}

	private void quickBuyWishes_full_setNewBounds(int id)
	{
		// lowBound moves only if every Id between the old bound and id is bought. Example: low 3,
		// id 6, with 4 and 5 bought and 7 bought but 8 not: lowBound becomes 7. If 5 is unbought,
		// nothing changes.
		int low = PlayerPrefs.GetInt("rev_wishes_lowBound", 1);
		if (id > low)
		{
			for (int i = id - 1; i >= low; i--)
			{
				if (PlayerPrefs.GetInt("rev_wishes_" + i + "_bought", 0) == 1 || i == low)
				{
					if (i == low)
					{
						// The first unbought Id after id, minus one, becomes the new lowBound. If
						// every later Id is bought, the bound stays the same.
						for (int j = id + 1; j < GDEDataManager.GetAllItems<GDErevWishesUpgradesData>().Count; j++)
						{
							if (PlayerPrefs.GetInt("rev_wishes_" + j + "_bought", 0) == 1)
							{
								continue;
							}
							else
							{
								PlayerPrefs.SetInt("rev_wishes_lowBound", j - 1);
								break;
							}

						}
						break;
					}

					continue;
				}
				else
				{
					break;
				}
			}
		}

		int high = PlayerPrefs.GetInt("rev_wishes_highBound", 1);
		// highBound only rises, to the latest bought Id.
		if (id > high)
		{
			PlayerPrefs.SetInt("rev_wishes_highBound", id);
		}
	}

	private void quickBuyWishes_full_checkForHeartReward(int counter)
	{
		// Every full 10 pays 3 Hearts, and the remainder is stored. A stored 8 plus 15 new wishes
		// gives 23, so two rewards are paid and 3 is stored.
		int wish_helper = PlayerPrefs.GetInt("rev_wishes_reward_count", 0) + counter;
		while (wish_helper >= 10)
		{
			helper.setBalanceFlow(3, "Heart");
			helper.triggerAchievement("Heart Bonus", "Fulfilled 10 wishes", "Hearts +3");
			wish_helper = wish_helper - 10;
		}
		PlayerPrefs.SetInt("rev_wishes_reward_count", wish_helper);
		helper.menuRevamp.setWishesHeader();
	}

	private void quickBuyWishes_full_checkMonumentReward(int monumentCounter)
	{
		for (int i = 0; i < monumentCounter; i++)
		{
			// Each monument gives 1000 know-how, raised by knowHowGain percent. The same inputs
			// are used on every pass, so each monument gives the same amount.
			float gain = 1000 * (1 + helper.blueprintManager.knowHowGain / 100);
			helper.setBalanceFlow(gain, "Knowhow");
			helper.triggerAchievement("Monument Bonus", "Got monument knowledge", "Know-how +" + gain);

		}
	}

	// ______________________________________________________


	// ======== LOVE UPGRADES =====================

	// -------loveMenu--------------

	public void getAllLoveUpgrades()
	{
		// Adds to the existing allLoveUpgradesEntries without making a new list.
		for (int i = 0; i < menuContentLove.childCount; i++)
		{
			Transform child = menuContentLove.GetChild(i);
			if (child.name.StartsWith("Upgrade"))
			{
				allLoveUpgradesEntries.Add(child);
			}

		}
	}

	public void initializeLoveUpgrades()
	{
		// Placeholder values are refreshed before any entry is filled.
		setPlaceholder();

		bool upsLeft = false;
		for (int i = 0; i < allLoveUpgradesEntries.Count; i++)
		{
			Transform child = allLoveUpgradesEntries[i];
			if (allLoveUpgrades.Count <= 0)
			{
				child.gameObject.SetActive(false);
			}
			else
			{
				child.GetComponent<LoveEntry>().setContent(allLoveUpgrades[0]);
				allLoveUpgrades.Remove(allLoveUpgrades[0]);
				// Each filled entry is also made active, unlike in the building and wishes
				// versions, so reloading can show entries that were hidden earlier.
				child.gameObject.SetActive(true);

				upsLeft = true;
			}
		}
		// The "more" text shows only when no upgrade was placed and the happy ending has not been
		// bought.
		if (upsLeft || PlayerPrefs.GetInt("rev_love_happy ending_bought", 0) == 1)
		{
			text_loveMore.gameObject.SetActive(false);
		}
		else
		{
			text_loveMore.gameObject.SetActive(true);
		}
	}

	public void reInitializeLoveUpgrades()
	{
		// Gets a fresh love list from gdeManager, then refills every entry from the top.
		gdeManager.getLoveUpgrades();
		allLoveUpgrades = gdeManager.allLoveUpgrades;
		initializeLoveUpgrades();
	}

	public IEnumerator updateUpgradeLoveButtons()
	{
		for (int i = 0; i < allLoveUpgradesEntries.Count; i++)
		{
			Transform child = allLoveUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<LoveEntry>().updateBuyButton();
			}
			yield return null;
		}
		// The love extra button is refreshed after all entries.
		updateBuyButton_loveExtra();
	}

	public void setLoveHeader()
	{
		int counter = PlayerPrefs.GetInt("rev_love_reward_count", 0);
		text_loveHeader.text = "You have " + counter + "/10.";
	}

	public void showLoveStory(string title, string story)
	{
		loveMenu.SetActive(true);
		text_loveMenu_title.text = title;
		// A # in story text marks a line break.
		text_loveMenu_story.text = story.Replace("#", "\n");
	}

	// -------loveExtra--------------

	public void setLoveExtra()
	{
		// Shown only after the happy ending. The default name in both texts is replaced with the
		// stored wife name.
		if (PlayerPrefs.GetInt("rev_love_happy ending_bought", 0) == 1)
		{
			loveExtra.SetActive(true);
			string wife = PlayerPrefs.GetString("rev_love_wife", "Gerda");
			text_loveExtra_title.text = text_loveExtra_title.text.Replace("Gerda", wife);
			text_loveExtra_description.text = text_loveExtra_description.text.Replace("Gerda", wife);
		}

	}

	public void buyLoveExtra()
	{
		if (helper.checkBalance(1, "Heart"))
		{
			helper.playCashSound();
			helper.setBalance(-1, "Heart");

			// Every heart spent here counts toward 10. The count rises by one at a time, so it
			// reaches exactly 10 and drops back to 0. Each time, prestige_bonus, which defaults to
			// 2, gains 1.
			int counter = PlayerPrefs.GetInt("rev_love_reward_count", 0) + 1;
			if (counter >= 10)
			{
				PlayerPrefs.SetInt("prestige_bonus", PlayerPrefs.GetInt("prestige_bonus", 2) + 1);
				helper.triggerAchievement("Investor Bonus", "Spent 10 hearts", "Investor bonus + 1%");
				counter -= 10;
				helper.prestige.updatePrestigeBonus();
			}
			PlayerPrefs.SetInt("rev_love_reward_count", counter);
			helper.menuRevamp.setLoveHeader();

			// A running total of hearts spent is passed to the outfit reward check.
			int count = PlayerPrefs.GetInt("statistics_heartsSpent", 0);
			count++;
			PlayerPrefs.SetInt("statistics_heartsSpent", count);
			helper.dialogOutfit.checkForReward("lovely", count);
		}
		else
		{
			print("Kann NICHT gekauft werden.");
		}
	}

	public void updateBuyButton_loveExtra()
	{
		// The button sprite and the "yourself" flag counter follow whether one Heart is
		// affordable.
		bool buyable = helper.checkBalance(1, "Heart");
		if (!buyable)
		{
			button_loveExtra.image.sprite = helper.loadSprite("misc", "button03_04_gray");
			helper.flagManager.setFlagCounter("yourself", -1);
		}
		else
		{
			button_loveExtra.image.sprite = helper.loadSprite("misc", "button06_02");
			helper.flagManager.setFlagCounter("yourself", 1);
		}
	}
	// ______________________________________________________


	// ======== COUNT BUYABLE UPGRADES =====================
	public int countBuyableUpgradeBuildings(double value)
	{
		// Greedy count over visible entries in order, taking each one that costs strictly less
		// than the remaining value. With value 100 and costs 30, 80 and 50, it takes 30 (70 left),
		// skips 80 and takes 50, returning 2.
		int counter = 0;
		for (int i = 0; i < allBuildingUpgradesEntries.Count; i++)
		{
			Transform child = allBuildingUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				BuildingEntry temp = child.GetComponent<BuildingEntry>();

				if (temp.cost < value)
				{
					counter++;
					value -= temp.cost;
				}
			}
		}
		return counter;
	}

	public int countBuyableUpgradeWishes(double value)
	{
		// Uses the same greedy count as countBuyableUpgradeBuildings, over wishes entries.
		int counter = 0;
		for (int i = 0; i < allWishesUpgradesEntries.Count; i++)
		{
			Transform child = allWishesUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				WishesEntry temp = child.GetComponent<WishesEntry>();

				if (temp.cost < value)
				{
					counter++;
					value -= temp.cost;
				}
			}
		}
		return counter;
	}

	public int countBuyableUpgradeCity(double value)
	{
		// Uses the same greedy count, over city entries.
		int counter = 0;
		for (int i = 0; i < allCityUpgradesEntries.Count; i++)
		{
			Transform child = allCityUpgradesEntries[i];
			if (child.gameObject.activeSelf)
			{
				CityEntry temp = child.GetComponent<CityEntry>();

				if (temp.cost < value)
				{
					counter++;
					value -= temp.cost;
				}
			}
		}
		return counter;
	}
	// ______________________________________________________


	public void jumpToPrivateLife()
	{
		// Opens the upgrades menu on the yourself tab and clears the love header flag, then
		// scrolls in a coroutine after a short delay.
		helper.uiMenuManager.triggerButton("upgrades");
		helper.uiMenuManager.triggerButton_upgrades("yourself");
		helper.flagManager.removeFlag("loveHeader");
        StartCoroutine(cr_jumpToPrivateLife());
	}

	public IEnumerator cr_jumpToPrivateLife()
	{
		// The short wait lets the menu switch take effect, and ForceUpdateCanvases brings the
		// layout up to date before the scroll position is set. A vertical value below 0 aims at
		// the bottom end of the content.
		yield return new WaitForSeconds(0.01f);

		Canvas.ForceUpdateCanvases();

		scrollRect_privateLife.normalizedPosition = new Vector2(0, -0.1f);

	}

	// ======== LOVE PLACEHOLDERS =====================

	public void setPlaceholder()
	{
		wife = PlayerPrefs.GetString("rev_love_wife", "Gerda");

		child1name = PlayerPrefs.GetString("rev_love_child1name", string.Empty);
		child1sex = PlayerPrefs.GetString("rev_love_child1sex", string.Empty).ToLower();
		child1music = PlayerPrefs.GetString("rev_love_child1music", string.Empty).ToLower();
		// Pronouns default to the male forms and switch only when the stored sex is "girl".
		// child1opposite always holds the other sex.
		hisher1 = "his";
		heshe1 = "he";
		himher1 = "him";
		child1opposite = "girl";
		if (child1sex == "girl")
		{
			hisher1 = "her";
			heshe1 = "she";
			himher1 = "her";
			child1opposite = "boy";
		}

		child2name = PlayerPrefs.GetString("rev_love_child2name", string.Empty);
		child2sex = PlayerPrefs.GetString("rev_love_child2sex", string.Empty).ToLower();
		child2sport = PlayerPrefs.GetString("rev_love_child2sport", string.Empty).ToLower();
		hisher2 = "his";
		heshe2 = "he";
		himher2 = "him";
		if (child2sex == "girl")
		{
			hisher2 = "her";
			heshe2 = "she";
			himher2 = "her";
		}

		pet1kind = PlayerPrefs.GetString("rev_love_pet1", string.Empty).ToLower();
		// pet1name is set only for these three kinds, so any other kind keeps the earlier value.
		if (pet1kind == "dog")
		{
			pet1name = "Bark Twain";
		}
		if (pet1kind == "cat")
		{
			pet1name = "Katy Purry";
		}
		if (pet1kind == "pig")
		{
			pet1name = "Kevin Bacon";
		}

		danceKind = PlayerPrefs.GetString("rev_love_danceKind", string.Empty).ToLower();



	}

	public string replacePlaceholder(string input)
	{
		// Text without # is returned unchanged, with no replacements.
		if (!input.Contains("#"))
		{
			return input;
		}

		string output = input;
		// Each Replace runs on the result of the one before, in the order listed.
		output = input.Replace("#wife", wife)
			.Replace("#child1name", child1name)
			.Replace("#hisher1", hisher1)
			.Replace("#himher1", himher1)
			.Replace("#child1sex", child1sex)
			.Replace("#child1opposite", child1opposite)
			.Replace("#child1music", child1music)
			.Replace("#heshe1", heshe1)

			.Replace("#child2name", child2name)
			.Replace("#hisher2", hisher2)
			.Replace("#himher2", himher2)
			.Replace("#heshe2", heshe2)
			.Replace("#child2sex", child2sex)
			.Replace("#child2sport", child2sport)

			.Replace("#pet1kind", pet1kind)
			.Replace("#pet1name", pet1name)

			.Replace("#danceKind", danceKind);

		return output;
	}
}
