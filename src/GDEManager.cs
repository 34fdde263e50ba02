/*
 * Loads the game's data records from GDEDataManager when the component starts and sorts them into
 * public lists and dictionaries for other components to read. Many loaders keep only records that
 * PlayerPrefs flags show as not yet bought, finished or owned. Start allocates the wallet-section
 * arrays before it runs the loaders in a fixed order. Several loaders group records by a key, so
 * they rely on equal keys being adjacent in the data. Most loaders append without clearing and use
 * Dictionary.Add, so running them twice duplicates entries or throws. The reward-string methods
 * write display text back onto the loaded records.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class GDEManager : MonoBehaviour
{
	/// <summary>
	/// Several loaders call through this reference (counterManager, dialogDiary), so it has to be
	/// assigned before Start runs.
	/// </summary>
	public Helper2 helper;
	public Wallet wallet;
	/// <summary>
	/// These three arrays and sectionNotesArray are allocated with 20 slots in Start and filled by
	/// getWalletSections, one slot per wallet record in data order.
	/// </summary>
	public string[] sectionNames;
	public string[] sectionHeaders;
	public string[] sectionNotes;
	/// <summary>
	/// Each slot holds that section's Notes text split at underscores.
	/// </summary>
	public string[][] sectionNotesArray;

	/// <summary>
	/// The per-section wallet lists are filled by getWalletEntriesRev and reach other code only
	/// through wallet_sections.
	/// </summary>
	private List<GDErevWalletCollectorData> wallet_gadgets = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_houses = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_cars = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_vehicles = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_bling = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_furnishings = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_aircrafts = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_sites = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_collectibles = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_spacecrafts = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_space = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_sports = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_watercrafts = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_fashion = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_sculpture = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_monument = new List<GDErevWalletCollectorData>();
	private List<GDErevWalletCollectorData> wallet_family = new List<GDErevWalletCollectorData>();


	/// <summary>
	/// Keyed by the seventeen section names added at the end of getWalletEntriesRev; the "family"
	/// key holds entries whose data section is "family dummy".
	/// </summary>
	public Dictionary<string, List<GDErevWalletCollectorData>> wallet_sections = new Dictionary<string, List<GDErevWalletCollectorData>>();
	/// <summary>
	/// Maps each lower-cased wallet section name to its Number from the data.
	/// </summary>
	public Dictionary<string, int> sectionNumber = new Dictionary<string, int>();
	/// <summary>
	/// Filled only by getUpgradeLevels, which Start does not call.
	/// </summary>
	public Dictionary<string, List<GDEupgradeLevelsData>> upgradeLevels = new Dictionary<string, List<GDEupgradeLevelsData>>();
	public List<GDEtowerData> allTowerData = new List<GDEtowerData>();
	public Dictionary<int, List<GDEtowerRewardData>> allTowerRewards = new Dictionary<int, List<GDEtowerRewardData>>();
	public List<GDEbasementData> allBasementData = new List<GDEbasementData>();
	public Dictionary<int, List<GDEbasementRewardData>> allBasementRewards = new Dictionary<int, List<GDEbasementRewardData>>();
	public List<GDErevBuildingUpgradesData> allBuildingUpgrades = new List<GDErevBuildingUpgradesData>();
	public Dictionary<int, List<GDErevCityUpgradesData>> allCityUpgrades = new Dictionary<int, List<GDErevCityUpgradesData>>();
	/// <summary>
	/// Each inner list is one consecutive run of city upgrades sharing an Id, with already bought
	/// buildings left out.
	/// </summary>
	public List<List<GDErevCityUpgradesData>> allCityUpgrades2 = new List<List<GDErevCityUpgradesData>>();
	/// <summary>
	/// Keyed by the float Id of each level-1 city upgrade whose stored level is nonzero.
	/// </summary>
	public Dictionary<float, GDErevCityUpgradesData> allCityUpgrades_selection = new Dictionary<float, GDErevCityUpgradesData>();
	public List<GDErevResearchData> allResearches = new List<GDErevResearchData>();
	public List<GDErevWishesUpgradesData> allWishesUpgrades = new List<GDErevWishesUpgradesData>();
	public List<GDErevLoveUpgradesData> allLoveUpgrades = new List<GDErevLoveUpgradesData>();
	public List<GDErevPrestigeUpgradesData> allPrestigeUpgrades = new List<GDErevPrestigeUpgradesData>();
	public Dictionary<string, GDErevBlueprintsData> allBlueprintsDict = new Dictionary<string, GDErevBlueprintsData>();
	public List<GDErevBlueprintsData> allBlueprints = new List<GDErevBlueprintsData>();
	public List<GDErevBlueprints2Data> allBlueprints2 = new List<GDErevBlueprints2Data>();
	/// <summary>
	/// getBlueprints2 splits allBlueprints2 into these three lists by stored status and Type.
	/// </summary>
	public List<GDErevBlueprints2Data> allBlueprints2_owned = new List<GDErevBlueprints2Data>();
	public List<GDErevBlueprints2Data> allBlueprints2_dollar = new List<GDErevBlueprints2Data>();
	public List<GDErevBlueprints2Data> allBlueprints2_gold = new List<GDErevBlueprints2Data>();

	public Dictionary<string, List<GDErevBlueUpgradesData>> allBlueprintUpgrades = new Dictionary<string, List<GDErevBlueUpgradesData>>();
	public List<GDErevBirdsData> allBirds = new List<GDErevBirdsData>();
	public List<GDErevBirdsData> allBirdsExtra = new List<GDErevBirdsData>();
	public List<GDEluxuryRewardData> luxuryRewards = new List<GDEluxuryRewardData>();
	/// <summary>
	/// Keyed by task kind; getTasks fills only the early dictionary.
	/// </summary>
	public Dictionary<string, GDErevTasksData> allTasks_early = new Dictionary<string, GDErevTasksData>();
	public Dictionary<string, GDErevTasksData> allTasks_late = new Dictionary<string, GDErevTasksData>();
	// promo upgrades
	public Dictionary<int, List<GDErevPromoUpgradesData>> allPromoUpgrades = new Dictionary<int, List<GDErevPromoUpgradesData>>();
	// vip/svip blueprints
	public List<GDErevVIPsData> allVIPs = new List<GDErevVIPsData>();
	/// <summary>
	/// Records whose Category is exactly "VIP" go to allVIPs; every other category lands here.
	/// </summary>
	public List<GDErevVIPsData> allSVIPs = new List<GDErevVIPsData>();
	// citymap
	public Dictionary<string, GDErevCitymapProgressData> citymapProgress = new Dictionary<string, GDErevCitymapProgressData>();

	// helper for framing the content of story with love upgrades
	public int counterHelperLove = 0;


	/// <summary>
	/// Loader order matters: getWalletSections writes into the arrays allocated just below, so the
	/// allocation has to come first.
	/// </summary>
	public void Start ()
	{
		print ("============== GDEManager Start =============\n");
	
		// please order this array in the same order as the wallet-sections have been defined in GDE editor
		this.sectionNames = new string[20];
		// A wallet table with more than 20 records would overrun these arrays in
		// getWalletSections.
		this.sectionHeaders = new string[20];
		this.sectionNotes = new string[20];
		this.sectionNotesArray = new string[20][];

		// Section metadata is read before the wallet entries, though getWalletEntriesRev only
		// matches fixed section strings.
		this.getWalletSections ();
		this.getWalletEntriesRev ();

		this.getTowerData ();
		this.getTowerRewards ();
		this.getBasementData ();
		this.getBasementRewards ();

		this.getBuildingUpgrades ();
		this.getCityUpgrades ();
		this.getResearches ();
		this.getWishesUpgrades ();
		this.getLoveUpgrades ();
		this.getPrestigeUpgrades ();
		this.getBlueprints ();
		this.getBlueprints2 ();
		this.getBlueprintUpgrades ();
		this.getPromoUpgrades ();
		this.getBirds ();
		this.getLuxuryReward ();
		this.getTasks ();
		this.getVIPs ();
	}

	/// <summary>
	/// Rebuilds the list of love upgrades that can be offered. An entry qualifies when it is not
	/// bought and its preconditions pass, and counterHelperLove counts the bought ones seen along
	/// the way.
	/// </summary>
	public void getLoveUpgrades ()
	{
		this.allLoveUpgrades = new List<GDErevLoveUpgradesData> ();
		var z = GDEDataManager.GetAllItems<GDErevLoveUpgradesData> ();

		// Whatever bounds are stored, they are replaced a few lines down, so the scan starts at
		// the first entry and every entry goes through the bought check.
		int lb = PlayerPrefs.GetInt ("rev_love_lowBound", 1);
		int hb = PlayerPrefs.GetInt ("rev_love_highBound", 1);
		int counter = 0;

		lb = 1;
		hb = z.Count;

		// Reset here because it counts bought entries only within this scan.
		this.counterHelperLove = 0;

		for (int i = lb - 1; i < z.Count; i++) {
			var entry = z [i];

			if (i < hb) {
				counter++;
			
				// The bought key uses the lower-cased Name, for example "rev_love_kiss_bought" for
				// an entry named "Kiss".
				if (PlayerPrefs.GetInt ("rev_love_" + entry.Name.ToLower () + "_bought", 0) == 0) {
					if (this.checkPreConditionsForLove (entry)) {
						this.allLoveUpgrades.Add (entry);
					}
				} else {
					this.counterHelperLove++;
				}
			} else {
				// upgrade which have to be checked only by this condition
				if (this.checkPreConditionsForLove (entry)) {
					this.allLoveUpgrades.Add (entry);
				}
			}

			// break in case we have collected 10 upgrades
			// it makes no sense to collect more upgrades here
			if (this.allLoveUpgrades.Count > 10) {
				// The size check comes after the add, so the list can hold up to 11 entries before
				// the loop stops.
				break;
			}
		}
	}

	/// <summary>
	/// Appends the Story of every love upgrade to the diary, bought or not, then prints the diary
	/// text stored in PlayerPrefs ("empty" when none is stored).
	/// </summary>
	public void printAllStories ()
	{
		print ("Start printAllStories\n--------------------------------------------");
		var z = GDEDataManager.GetAllItems<GDErevLoveUpgradesData> ();
		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
			this.helper.dialogDiary.addEntry (entry.Story);
		}

		print (PlayerPrefs.GetString ("diaryContent", "empty"));
	}

	/// <summary>
	/// Condition text holds one check per line, written as prefix_name. A "has" check needs the
	/// stored "rev_&lt;name&gt;_bought" flag to be above 0, a "not" check needs it at 0, and lines
	/// with any other prefix are ignored. The first failing check ends the scan with false, and an
	/// empty condition passes.
	/// </summary>
	private bool checkPreConditionsForLove (GDErevLoveUpgradesData upgrade)
	{
		string precondition = upgrade.Condition;

		if (precondition.Length == 0) {
			return true;
		}

		bool result = true;
		string[] checks = precondition.Split ('\n');
		for (int j = 0; j < checks.Length; j++) {
			// The prefix is the text before the first underscore and the rest is lower-cased. For
			// example, "has_love_Ring" gives prefix "has" and looks up "rev_love_ring_bought".
			string prefix = checks [j].Split ('_') [0];
			string condition = checks [j].Substring (prefix.Length + 1).ToLower ();

			// check if the upgrade in question has been bought -> result >0 => bought / result == 0 => not bought
			int rs_has = PlayerPrefs.GetInt ("rev_" + condition + "_bought", 0);

			if (prefix == "has") {
				// if upgrade has NOT been bought then the condition was not met
				if (rs_has > 0) {
					result = true;
				} else {
					result = false;
					break;
				}
			} 
			if (prefix == "not") {
				if (rs_has > 0) {
					result = false;
					break;
				}
			}
		}			
		return result;
	}

	/// <summary>
	/// Substitutes story placeholders with names and pronouns stored in PlayerPrefs. Text without
	/// any '#' is returned unchanged.
	/// </summary>
	private string replacePlaceholderNew (string input)
	{
		if (!input.Contains ("#")) {
			return input;
		}

		string result = input;

		// #wife = Gerda (or a different name)
		string local_wife_name = PlayerPrefs.GetString ("rev_love_wife", "Gerda");

		// #childXname
		string local_child1_name = PlayerPrefs.GetString ("rev_love_child1name", string.Empty);;
		// The sex is lower-cased so that only the value "girl" switches the pronouns. Any other
		// value, including an empty one, keeps he/his and an opposite of "girl".
		string local_child1_sex = PlayerPrefs.GetString ("rev_love_child1sex", string.Empty).ToLower ();
		string local_child1_hisher = "his";
		string local_child1_heshe = "he";
		string local_child1_opposite = "girl";

		// adapt cimpunds for girl
		if (local_child1_sex == "girl") {
			local_child1_hisher = "her";
			local_child1_heshe = "she";
			local_child1_opposite = "boy";
		}


		string local_child2_name = PlayerPrefs.GetString("rev_love_child2name", string.Empty);;
		string local_child2_sex = PlayerPrefs.GetString ("rev_love_child2sex", string.Empty).ToLower ();
		string local_child2_sport = PlayerPrefs.GetString ("rev_love_child2sport", string.Empty).ToLower ();
		string local_child2_hisher = "his";
		string local_child2_heshe = "he";

		if (local_child2_sex == "girl") {
			local_child2_hisher = "her";
			local_child2_heshe = "she";
		}


		// Every replacement runs on the original input. No placeholder is a prefix of another, so
		// the order of the Replace calls does not change the result.
		result = input.Replace ("#wife", local_wife_name)
			.Replace ("#child1name", local_child1_name)
			.Replace ("#hisher1", local_child1_hisher)
			.Replace ("#child1sex", local_child1_sex)
			.Replace ("#child1opposite", local_child1_opposite)
			.Replace ("#heshe1", local_child1_heshe)
			.Replace ("#child2name", local_child2_name)
			.Replace ("#hisher2", local_child2_hisher)
			.Replace ("#heshe2", local_child2_heshe)
			.Replace ("#child2sex", local_child2_sex)
			.Replace ("#child2sport", local_child2_sport);
		return result;
	}

	/// <summary>
	/// Adds wishes upgrades to allWishesUpgrades without clearing it first. Indexes below the
	/// stored high bound are added only if their "rev_wishes_&lt;Id&gt;_bought" flag is 0, and the
	/// rest are added unchecked. For example, with low bound 1 and high bound 3, indexes 0 to 2 are
	/// checked and every later one is added.
	/// </summary>
	public void getWishesUpgrades ()
	{
		var z = GDEDataManager.GetAllItems<GDErevWishesUpgradesData> ();

		int lb = PlayerPrefs.GetInt ("rev_wishes_lowBound", 1);
		int hb = PlayerPrefs.GetInt ("rev_wishes_highBound", 1);
		int counter = 0;

		for (int i = lb - 1; i < z.Count; i++) {
			var entry = z [i];

			if (i < hb) {
				counter++;

				if (PlayerPrefs.GetInt ("rev_wishes_" + entry.Id + "_bought", 0) == 0) {
					this.allWishesUpgrades.Add (entry);
				}
			} else {
				this.allWishesUpgrades.Add (entry);
			}
		}

		// The wishes counter is refreshed after the list changes, as the research, city and
		// building loaders also do.
		this.helper.counterManager.setWishes (false, 1);
	}

	/// <summary>
	/// Keeps the research entries whose stored finished value is 0 or 1. Any other stored value
	/// drops the entry.
	/// </summary>
	public void getResearches ()
	{
		this.allResearches = new List<GDErevResearchData> ();

		var z = GDEDataManager.GetAllItems<GDErevResearchData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];

			int rs = PlayerPrefs.GetInt ("rev_research_" + entry.Name + "_finished", 0);

			if (rs == 0 || rs == 1) {
				this.allResearches.Add (entry);
			}
		}

		this.helper.counterManager.setResearches (false, 1);
	}

	/// <summary>
	/// Builds two views of the city upgrades: the selection dictionary and a list of runs of
	/// consecutive entries that share an Id. Example with Ids 1,1,2,2,2 and nothing bought:
	/// [[1,1],[2,2,2]].
	/// </summary>
	public void getCityUpgrades ()
	{
		var z = GDEDataManager.GetAllItems<GDErevCityUpgradesData> ();
		int rs = 0;
		float lastIdNumber = 1;
		List<GDErevCityUpgradesData> collector1 = new List<GDErevCityUpgradesData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];

			// A stored level of -1 marks a bought building, and 0 appears to mean never touched.
			rs = PlayerPrefs.GetInt ("rev_city_" + entry.Id + "_level", 0);

			// complete list of upgrades for selection
			if (rs != 0 && entry.Level == 1) {
				// Any nonzero level counts, including -1, so bought buildings still appear in the
				// selection. Two level-1 entries with the same Id would throw on Add.
				this.allCityUpgrades_selection.Add (entry.Id, entry);
			}

			// rs == -1 => building has already been bought
			if (rs == -1) {
				continue;
			}

			// lastIdNumber starts at 1, so leading entries with Id 1 go into the first collector
			// with no empty group flushed. An Id that shows up again after another Id starts a
			// separate group.
			if (lastIdNumber == entry.Id) {
				// more upgrades to collect
				collector1.Add (entry);
			} else {
				// time to save the collected finding
				if (collector1.Count > 0) {
					this.allCityUpgrades2.Add (collector1);
				}
				collector1 = new List<GDErevCityUpgradesData> ();
				collector1.Add (entry);
				lastIdNumber = entry.Id;
			}

		}

		// Flushes the final run, which the loop only stores when the Id changes.
		if (collector1.Count > 0) {
			this.allCityUpgrades2.Add (collector1);
		}

		print ("#counter# allCityUpgrades_selection.Count = " + this.allCityUpgrades_selection.Count);

		this.helper.counterManager.setCity (false, 1);
	}

	// new: only these buildings should show up which have not been bought yet
	public void getBuildingUpgrades ()
	{
		// Keeps the buildings whose "rev_building_<Id>_bought" flag is still 0.
		var z = GDEDataManager.GetAllItems<GDErevBuildingUpgradesData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];

			int rs = PlayerPrefs.GetInt ("rev_building_" + entry.Id + "_bought", 0);

			if (rs == 0) {
				this.allBuildingUpgrades.Add (entry);
			}
		}

		this.helper.counterManager.setBuildings (false, 1);
	}

	public void getTowerData ()
	{
		this.allTowerData = GDEDataManager.GetAllItems<GDEtowerData> ();
	}

	/// <summary>
	/// Groups reward records by Level into a dictionary keyed by that level. Levels 1,1,2,3,3 give
	/// {1:[2 entries], 2:[1], 3:[2]}. The grouping starts at level 1, so if the first record has
	/// another level, key 1 gets an empty list. Each level must appear as one consecutive run,
	/// because a level seen again later would be added to the dictionary a second time and throw.
	/// </summary>
	public void getTowerRewards ()
	{
		var z = GDEDataManager.GetAllItems<GDEtowerRewardData> ();

		int indexCounter = 1;
		List<GDEtowerRewardData> insides = new List<GDEtowerRewardData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
		
			if (indexCounter == entry.Level) {
				insides.Add (entry);
			} else {
				this.allTowerRewards.Add (indexCounter, insides);
				insides = new List<GDEtowerRewardData> ();
				insides.Add (entry);
				indexCounter = entry.Level;
			}
		}

		// Stores the last group. With no records at all, this leaves key 1 mapped to an empty
		// list.
		this.allTowerRewards.Add (indexCounter, insides);

	}

	public void getBasementData ()
	{
		this.allBasementData = GDEDataManager.GetAllItems<GDEbasementData> ();
	}

	/// <summary>
	/// Works like getTowerRewards, with basement reward records: consecutive Levels are grouped
	/// starting from level 1.
	/// </summary>
	public void getBasementRewards ()
	{
		var z = GDEDataManager.GetAllItems<GDEbasementRewardData> ();

		int indexCounter = 1;
		List<GDEbasementRewardData> insides = new List<GDEbasementRewardData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
		
			if (indexCounter == entry.Level) {
				insides.Add (entry);
			} else {
				this.allBasementRewards.Add (indexCounter, insides);
				insides = new List<GDEbasementRewardData> ();
				insides.Add (entry);
				indexCounter = entry.Level;
			}
		}

		this.allBasementRewards.Add (indexCounter, insides);

	}

	/// <summary>
	/// Groups upgrade-level records by consecutive Name. The grouping starts with the marker
	/// "Central Heating", so if the first record has another name, that marker gets an empty list.
	/// </summary>
	public void getUpgradeLevels ()
	{
		print ("============== GDEManager getUpgradeLevels() =============");
		var z = GDEDataManager.GetAllItems<GDEupgradeLevelsData> ();
		List<GDEupgradeLevelsData> collector = new List<GDEupgradeLevelsData> ();
		string marker = "Central Heating";
		for (int i = 0; i < z.Count; i++) {
			GDEupgradeLevelsData entry = z [i];
			if (entry.Name == marker) {
				collector.Add (entry);
			} else {
				this.upgradeLevels.Add (marker, collector);
				marker = entry.Name;
				collector = new List<GDEupgradeLevelsData> ();
				collector.Add (entry);
			}
		}
		// save last upgrade-group too
		this.upgradeLevels.Add (marker, collector);
		foreach (KeyValuePair<string, List<GDEupgradeLevelsData>> lines in this.upgradeLevels) {
			print (lines.Key + " with entries: " + lines.Value.Count + " " + lines.Value [0].Name);
		}
	}

	/// <summary>
	/// Keeps the prestige upgrades whose "rev_prestige_&lt;Name&gt;_bought" flag is 0.
	/// </summary>
	public void getPrestigeUpgrades ()
	{
		var z = GDEDataManager.GetAllItems<GDErevPrestigeUpgradesData> ();
		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
			int rs = PlayerPrefs.GetInt ("rev_prestige_" + entry.Name + "_bought", 0);

			if (rs == 0) {
				this.allPrestigeUpgrades.Add (entry);
			}
		}
	}

	/// <summary>
	/// Fills the blueprint list and the same records keyed by Ident. A duplicate Ident throws on
	/// Add.
	/// </summary>
	public void getBlueprints ()
	{
		var z = GDEDataManager.GetAllItems<GDErevBlueprintsData> ();
		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
			this.allBlueprints.Add (entry);
			this.allBlueprintsDict.Add (entry.Ident, entry);
		}
	}

	// new blueprint system with 3 sorters each one with own array
	public void getBlueprints2 ()
	{
		// The list is replaced by the data manager's list, while the three sorted lists below are
		// appended to.
		this.allBlueprints2 = GDEDataManager.GetAllItems<GDErevBlueprints2Data> ();
		for (int i = 0; i < this.allBlueprints2.Count; i++) {
			var entry = this.allBlueprints2 [i];
			int rs = PlayerPrefs.GetInt ("rev_blueprint_" + entry.Ident + "_status", 0);

			// blueprints to sort
			if (rs == 1) {
				entry.Type = 0; // 1= dollar / 2= gold
				this.allBlueprints2_owned.Add (entry);
			} else if (rs == 0) {					
				if (entry.Type == 0) {
					this.allBlueprints2_owned.Add (entry);
				}
				if (entry.Type == 1) {
					this.allBlueprints2_dollar.Add (entry);
				}
				if (entry.Type == 2) {
					this.allBlueprints2_gold.Add (entry);
				}
			}
		}
	}


	/// <summary>
	/// Groups unbought blueprint upgrades by consecutive Category. currentCategory starts empty, so
	/// the first category change stores an empty list under the "" key. Categories A,A,B give
	/// {"":[], "A":[2], "B":[1]}.
	/// </summary>
	public void getBlueprintUpgrades ()
	{
		var z = GDEDataManager.GetAllItems<GDErevBlueUpgradesData> ();
		string currentCategory = string.Empty;
		List<GDErevBlueUpgradesData> sets = new List<GDErevBlueUpgradesData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
			// Category and Id are joined with no separator, for example
			// "rev_blueprint_roof3_bought".
			int rs = PlayerPrefs.GetInt ("rev_blueprint_" + entry.Category + entry.Id + "_bought", 0);

			// Bought entries are skipped before the category comparison, so a fully bought
			// category gets no key at all.
			if (rs != 0) {
				// ignore upgrades which have been bought
				continue;
			}

			if (currentCategory == entry.Category) {
				sets.Add (entry);
			} else {
				this.allBlueprintUpgrades.Add (currentCategory, sets);
				sets = new List<GDErevBlueUpgradesData> ();
				sets.Add (entry);
				currentCategory = entry.Category;
			}
		}

		this.allBlueprintUpgrades.Add (currentCategory, sets);

	
	}

	/// <summary>
	/// Groups promo upgrades by consecutive Name under the keys 0, 1, 2 and so on, in order of
	/// appearance. Names X,X,Y give {0:[X,X], 1:[Y]}. Reading z[0] requires at least one record.
	/// </summary>
	public void getPromoUpgrades ()
	{
		var z = GDEDataManager.GetAllItems<GDErevPromoUpgradesData> ();
		string current = z [0].Name;

		List<GDErevPromoUpgradesData> sets = new List<GDErevPromoUpgradesData> ();
		int count = 0;

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];

			if (current == entry.Name) {
				sets.Add (entry);
			} else {
				this.allPromoUpgrades.Add (count, sets);
				sets = new List<GDErevPromoUpgradesData> ();
				sets.Add (entry);
				current = entry.Name;
				count++;
			}


		}

		this.allPromoUpgrades.Add (count, sets);

	}

	/// <summary>
	/// Sorts birds into two lists by their Extra flag.
	/// </summary>
	public void getBirds ()
	{
		var z = GDEDataManager.GetAllItems<GDErevBirdsData> ();
		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];

			if (!entry.Extra) {
				this.allBirds.Add (entry);
			} else {
				this.allBirdsExtra.Add (entry);
			}
		}
	}

	public void getVIPs ()
	{
		var z = GDEDataManager.GetAllItems<GDErevVIPsData> ();
		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];

			if (entry.Category == "VIP") {
				this.allVIPs.Add (entry);
			} else {
				this.allSVIPs.Add (entry);
			}
		}
	}

	public void getLuxuryReward ()
	{
		this.luxuryRewards = GDEDataManager.GetAllItems<GDEluxuryRewardData> ();
	}

	/// <summary>
	/// Only records whose progress is "early" are stored, keyed by kind, so two early tasks of the
	/// same kind would throw on Add.
	/// </summary>
	public void getTasks ()
	{
		var z = GDEDataManager.GetAllItems<GDErevTasksData> ();
		for (int i = 0; i < z.Count; i++) {
			if (z [i].progress == "early") {
				this.allTasks_early.Add (z [i].kind, z [i]); // fill dictionary of tasks with early / late
			}
		}
	}

	/// <summary>
	/// Keys citymap progress records by Type. Start does not call this.
	/// </summary>
	public void getCitymapProgress ()
	{
		var z = GDEDataManager.GetAllItems<GDErevCitymapProgressData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
			this.citymapProgress.Add (entry.Type, entry);
		}

		print ("Result: citymapProgress.Count = " + this.citymapProgress.Count);
	}

	// wallet data for rev
	private void getWalletEntriesRev ()
	{
		// Wallet entries are built from the wishes upgrades, and a second pass below adds love
		// upgrades. Each copy gets its loop index as its id, so ids restart at "0" in the second
		// pass. Entries whose section matches none of these exact strings are left out of every
		// list.
		var z = GDEDataManager.GetAllItems<GDErevWishesUpgradesData> ();
		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
		
			GDErevWalletCollectorData x = new GDErevWalletCollectorData (i.ToString ());
			x.Name = entry.Name;
			x.Description = entry.Description;
			x.WalletSection = entry.WalletSection;
			x.Graphic = entry.Graphic;

			// sort this entry in the correct list of dictionary
			if (entry.WalletSection == "gadget") {
				this.wallet_gadgets.Add (x);
			}
			if (entry.WalletSection == "house") {
				this.wallet_houses.Add (x);
			}
			if (entry.WalletSection == "car") {
				this.wallet_cars.Add (x);
			}
			if (entry.WalletSection == "fun vehicle") {
				this.wallet_vehicles.Add (x);
			}
			if (entry.WalletSection == "bling") {
				this.wallet_bling.Add (x);
			}
			if (entry.WalletSection == "furnishing") {
				this.wallet_furnishings.Add (x);
			}
			if (entry.WalletSection == "aircraft") {
				this.wallet_aircrafts.Add (x);
			}
			if (entry.WalletSection == "site") {
				this.wallet_sites.Add (x);
			}
			if (entry.WalletSection == "collectible") {
				this.wallet_collectibles.Add (x);
			}
			if (entry.WalletSection == "spacecraft") {
				this.wallet_spacecrafts.Add (x);
			}
			if (entry.WalletSection == "space success") {
				this.wallet_space.Add (x);
			}
			if (entry.WalletSection == "sport") {
				this.wallet_sports.Add (x);
			}
			if (entry.WalletSection == "watercraft") {
				this.wallet_watercrafts.Add (x);
			}
			if (entry.WalletSection == "fashion") {
				this.wallet_fashion.Add (x);
			}
			if (entry.WalletSection == "monument") {
				this.wallet_monument.Add (x);
			}
		}

		var z2 = GDEDataManager.GetAllItems<GDErevLoveUpgradesData> ();
		for (int i = 0; i < z2.Count; i++) {
			var entry = z2 [i];
		
			GDErevWalletCollectorData x = new GDErevWalletCollectorData (i.ToString ());
			x.Name = entry.Name;
			x.Description = entry.Description;
			x.WalletSection = entry.WalletSection;
			x.Graphic = entry.Graphic;

			// sort this entry in the correct list of dictionary
			if (entry.WalletSection == "sculpture") {
				this.wallet_sculpture.Add (x);
			}
			// The data section "family dummy" is filed under the "family" key below.
			if (entry.WalletSection == "family dummy") {
				this.wallet_family.Add (x);
			}
		}

		// These keys are added with Add, so this method can run only once per instance.
		wallet_sections.Add ("gadget", this.wallet_gadgets);
		wallet_sections.Add ("house", this.wallet_houses);
		wallet_sections.Add ("car", this.wallet_cars);
		wallet_sections.Add ("fun vehicle", this.wallet_vehicles);
		wallet_sections.Add ("bling", this.wallet_bling);
		wallet_sections.Add ("furnishing", this.wallet_furnishings);
		wallet_sections.Add ("aircraft", this.wallet_aircrafts);
		wallet_sections.Add ("site", this.wallet_sites);
		wallet_sections.Add ("collectible", this.wallet_collectibles);
		wallet_sections.Add ("spacecraft", this.wallet_spacecrafts);
		wallet_sections.Add ("space success", this.wallet_space);
		wallet_sections.Add ("sport", this.wallet_sports);
		wallet_sections.Add ("watercraft", this.wallet_watercrafts);
		wallet_sections.Add ("fashion", this.wallet_fashion);
		wallet_sections.Add ("monument", this.wallet_monument);
		wallet_sections.Add ("sculpture", this.wallet_sculpture);
		wallet_sections.Add ("family", this.wallet_family);
	}

	/// <summary>
	/// Builds the display reward text for level records first, then for upgrade records.
	/// </summary>
	public void setRewardStrings ()
	{
		this.setLevelRewardString ();
		this.setUpgradeRewardString ();
	}

	/// <summary>
	/// Copies each wallet record's name, header and notes into the array slots set up by Start. It
	/// also maps the lower-cased name to its Number, where a repeated name would throw.
	/// </summary>
	private void getWalletSections ()
	{
		var z = GDEDataManager.GetAllItems<GDEwalletData> ();

		for (int i = 0; i < z.Count; i++) {
			var entry = z [i];
			this.sectionNames [i] = entry.Name;
			this.sectionNumber.Add (entry.Name.ToLower (), entry.Number);
			this.sectionHeaders [i] = entry.Header;
			this.sectionNotes [i] = entry.Notes;
			this.sectionNotesArray [i] = entry.Notes.Split ('_');
		}
	}

	/// <summary>
	/// For each level record, joins one "code +value" line per non-empty field in a fixed order,
	/// drops the trailing newline and stores the text in Reward. For example, ren "5" and hap "2"
	/// give "ren +5\nhap +2", and a record with every field empty gets an empty Reward.
	/// </summary>
	private void setLevelRewardString ()
	{
		var z = GDEDataManager.GetAllItems<GDElevelsData> ();
		for (int i = 0; i < z.Count; i++) {
			GDElevelsData entry = z [i];
			string local = string.Empty;

			if (entry.ren.Length > 0) {
				local += "ren +" + entry.ren + "\n";
			}
			if (entry.spa.Length > 0) {
				local += "spa +" + entry.spa + "\n";
			}
			if (entry.rpl.Length > 0) {
				local += "rpl +" + entry.rpl + "\n";
			}
			if (entry.gro.Length > 0) {
				local += "gro +" + entry.gro + "\n";
			}
			if (entry.gre.Length > 0) {
				local += "gre +" + entry.gre + "\n";
			}
			if (entry.gsp.Length > 0) {
				local += "gsp +" + entry.gsp + "\n";
			}
			if (entry.ggr.Length > 0) {
				local += "ggr +" + entry.ggr + "\n";
			}
			if (entry.hap.Length > 0) {
				local += "hap +" + entry.hap + "\n";
			}
			if (entry.awe.Length > 0) {
				local += "awe +" + entry.awe + "\n";
			}
			if (entry.lov.Length > 0) {
				local += "lov +" + entry.lov + "\n";
			}
			if (entry.ahe.Length > 0) {
				local += "ahe +" + entry.ahe + "\n";
			}
			if (entry.eci.Length > 0) {
				local += "eci +" + entry.eci + "\n";
			}

			if (local.EndsWith ("\n")) {
				local = local.Substring (0, local.Length - 1);
			}

			entry.Reward = local;
		}
	}

	/// <summary>
	/// Does the same for upgrade records, with a slightly different field list and order (cif and
	/// grp are added, and ahe comes last), writing the text into Bonus.
	/// </summary>
	private void setUpgradeRewardString ()
	{
		print ("================================== Start setUpgradeRewardString() ============================================");
		var z = GDEDataManager.GetAllItems<GDEallUpgradesData> ();
		for (int i = 0; i < z.Count; i++) {
			GDEallUpgradesData entry = z [i];

			// write this method only for lists without bonus string
			if (entry.Bonus.Length > 0) {
				// Records that already have Bonus text are left as they are, so a second call
				// rebuilds only the records whose Bonus is still empty.
				continue;
			}

			string local = string.Empty;


			if (entry.ren.Length > 0) {
				local += "ren +" + entry.ren + "\n";
			}
			if (entry.spa.Length > 0) {
				local += "spa +" + entry.spa + "\n";
			}
			if (entry.rpl.Length > 0) {
				local += "rpl +" + entry.rpl + "\n";
			}
			if (entry.gro.Length > 0) {
				local += "gro +" + entry.gro + "\n";
			}
			if (entry.gre.Length > 0) {
				local += "gre +" + entry.gre + "\n";
			}
			if (entry.gsp.Length > 0) {
				local += "gsp +" + entry.gsp + "\n";
			}
			if (entry.ggr.Length > 0) {
				local += "ggr +" + entry.ggr + "\n";
			}
			if (entry.hap.Length > 0) {
				local += "hap +" + entry.hap + "\n";
			}
			if (entry.awe.Length > 0) {
				local += "awe +" + entry.awe + "\n";
			}
			if (entry.lov.Length > 0) {
				local += "lov +" + entry.lov + "\n";
			}
			if (entry.eci.Length > 0) {
				local += "eci +" + entry.eci + "\n";
			}
			if (entry.cif.Length > 0) {
				local += "cif +" + entry.cif + "\n";
			}
			if (entry.grp.Length > 0) {
				local += "grp +" + entry.grp + "\n";
			}
			if (entry.ahe.Length > 0) {
				local += "ahe +" + entry.ahe + "\n";
			}

			// remove last "\n" from string
			if (local.EndsWith ("\n")) {
				// Removes the final newline so the last reward line carries no trailing break.
				local = local.Substring (0, local.Length - 1);
			}

			entry.Bonus = local;
		}
	}

}
