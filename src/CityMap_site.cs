/*
 * Runs one building site on the city map. A site stays grayed out until enough neighbouring sites
 * link to it, can hold one building from the upgrade data, and then fills a customer counter
 * toward a reward. Link changes travel as +1/-1 calls: setNeighbors pushes them through each
 * active anchor to the neighbours' setConnectionCounter, whose checkConnections may call
 * setNeighbors again when that site's linked state flips, and a big special site is told through
 * setBig. The site layout is saved in PlayerPrefs under the site's name and progress under the
 * building's name; OnEnable loads both before loadingDone lets site_save write.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.SceneManagement;

public class CityMap_site : MonoBehaviour
{
	public Helper2 helper;

	public GameObject go_anchor_north;
	public GameObject go_anchor_east;
	public GameObject go_anchor_south;
	public GameObject go_anchor_west;
	public GameObject site_anchors;
	public GameObject site_emptySite;
	public GameObject site_grayedOut;
	public GameObject site_reward;
	public Text text_emptySite_links;
	public Text text_reward;
	public Image graphic;
	public Image rewardGraphic;
	public Image background;
	public Text text_customers;
	public Text text_factor;
	public Text text_factor_empty;
	public Text text_links;

	/// <summary>
	/// Toggled by click; setFrame draws the outline from it.
	/// </summary>
	private bool selected = false;
	bool bool_isEmpty = true;
	public bool bool_isInitialAvailable;
	private bool hasContent = false;
	public bool loadingDone = false;
	private bool available;
	private bool availableChanged = false;
	
	/// <summary>
	/// Number of distinct neighbour names in activatedBy that this site needs before it counts as
	/// linked.
	/// </summary>
	public int neededConnectionsCounter = 1;

	/// <summary>
	/// site_recalculateFactor rebuilds initialFactor as factor_orig + factor_big + factor_row;
	/// factor_orig is taken from initialFactor once, while it is still 0.
	/// </summary>
	private float factor_orig;
	private float factor_big;
	private float factor_row;
	public float initialFactor = 1f;

	public List<CityMap_site> neighbors_north = new List<CityMap_site>();
	public List<CityMap_site> neighbors_east = new List<CityMap_site>();
	public List<CityMap_site> neighbors_south = new List<CityMap_site>();
	public List<CityMap_site> neighbors_west = new List<CityMap_site>();

	/// <summary>
	/// Budget of neighbour propagations per burst. setNeighbors stops at 0, and safety_Neighbor
	/// restores the budget to 10 0.1 s after the first decrement, which caps +1/-1 chains that loop
	/// back through linked sites.
	/// </summary>
	private int int_hasChangedNeighbors = 10;

	private int old_availableConnectionsCounter;
	/// <summary>
	/// Names of the neighbour sites currently linking to this one; their count is compared with
	/// neededConnectionsCounter and persisted by site_save. deactivatedBy holds a name only while
	/// its -1 is being processed, so the propagation it causes does not return to that site.
	/// </summary>
	public List<string> activatedBy = new List<string>();
	public List<string> deactivatedBy = new List<string>();

	int missingConnections;
	public GDErevCityUpgradesData data;
	public CityMap_specialBig neighborBig;
	public string neighborBigDirection;

	bool bool_hasBuilding = false;
	bool bool_hasEnoughConnections = false;
	/// <summary>
	/// Linked state from the previous checkConnections; neighbours are only told when it changes.
	/// </summary>
	bool bool_hasEnoughConnections_before = false;

	//GDErevCitymapProgressData ---------------------------
	private GDErevCitymapProgressData progressData;
	/// <summary>
	/// progress_value counts customers toward progress_border, progress_reward is 1 while a reward
	/// waits, progress_step is the gain per site_calculate, and progress_offline is a one-time
	/// bonus used on the next calculation.
	/// </summary>
	int progress_value;
	int progress_level;
	int progress_reward;
	int progress_step;
	int progress_border;
	int progress_offline;
	
	//OnEnable()
	public void OnEnable()
	{
		if (helper == null) 
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}

		// A factor_orig of 0 means it was never captured, so the designer-set factor is kept
		// before any boosts are added.
		if (factor_orig == 0f)
		{
			factor_orig = initialFactor;
		}

		// Loading runs before checkConnections so the restored activatedBy list decides the
		// grayed-out state, and loadingDone is set last so no save happens during the load.
		site_load ();
		checkConnections();
		
		loadingDone = true;
	}

//===========================================================================================
	public void click()
	{
		selected = !selected;
		setFrame();
		setSelected ();
		helper.cityMap.selection_open ();
	}
	
	private void setFrame()
	{
		if (selected)
		{
			background.GetComponent<Outline>().effectColor = new Color32(186, 0, 0, 128);
			background.GetComponent<Outline>().effectDistance = new Vector2(4, 4);
		}
		else
		{
			background.GetComponent<Outline>().effectColor = new Color32(0, 0, 0, 128);
			background.GetComponent<Outline>().effectDistance = new Vector2(2, 2);
		}
	}

	private void setSelected()
	{
		// There are three cases. Clicking the current site again clears it. Clicking while another
		// site is current calls that site's click, which toggles it off and clears the reference,
		// and then this site becomes current. Otherwise this site simply becomes current.
		if (helper.cityMap.current_cityMap_site == this) 
		{
			helper.cityMap.current_cityMap_site = null;
		} 
		else if(helper.cityMap.current_cityMap_site != null && helper.cityMap.current_cityMap_site != this) 
		{
			helper.cityMap.current_cityMap_site.click ();
			helper.cityMap.current_cityMap_site = this;
		}
		else if(helper.cityMap.current_cityMap_site == null)
		{
			helper.cityMap.current_cityMap_site = this;
		}

		helper.cityMap.check_insertBuilding ();
	}

//===========================================================================================
	public void setContent(GDErevCityUpgradesData data, bool realClick)
	{
		// The previous building is released first. On a real click its links are withdrawn with -1
		// while the old data still names the anchors, so neighbours never count this site twice.
		// The budget is reset because the call can propagate twice.
		if (this.data != null)
		{
			this.data.Used = false;
		}
		int_hasChangedNeighbors = 10;
		if (realClick) 
		{
			setNeighbors (-1);
		}
	
		this.data = data;
		
		if (helper == null) 
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		
		Sprite sNow = helper.loadSprite ("CityIcons", data.Graphic);
		graphic.sprite = sNow;

		setColor ();
		// Example: a factor of 1.25 gives "+25%", 0.8 gives "-20%", and exactly 1 shows nothing.
		if (initialFactor > 1f)
		{
			text_factor.text = "+" + Math.Round((initialFactor * 100f)-100f)+ "%";
		}
		if (initialFactor == 1f)
		{
			text_factor.text = string.Empty;
		}
		if (initialFactor < 1f)
		{
			text_factor.text = "-" + Math.Round((1f-initialFactor) * 100f) + "%";
		}

		data.Used = true;

		bool_hasBuilding = true;
		helper.cityMap.building_register (this);
		site_emptySite.SetActive (false);

		progress_loadData ();
		text_customers.text = shortenValue(progress_value) + "/" + shortenValue(progress_border) + "\n" + data.Customer;

		setAnchors ();

		// Only a real click announces the new building to neighbours and saves; site_load passes
		// false.
		if (realClick) 
		{
			setNeighbors (1);
			site_save ();
		}
	}
	
	private void setColor()
	{
		rewardGraphic.gameObject.SetActive(true);

		// Types other than "1" to "4" leave the reward graphic fully transparent.
		Color32 imageColor = new Color32(0, 0, 0, 0);
		
		if (data.Type == "1")
		{
			imageColor = new Color32(255, 0, 0, 255);
		}
		if (data.Type == "2")
		{
			imageColor = new Color32(0, 22, 255, 255);
		}
		if (data.Type == "3")
		{
			imageColor = new Color32(188, 0, 255, 255);
		}
		if (data.Type == "4")
		{
			imageColor = new Color32(255, 155, 0, 255);
		}
		
		rewardGraphic.color = imageColor;
	}
	
//===========================================================================================
	private void setAnchors()
	{
		site_anchors.SetActive(true);

		setAnchor (data.A_n, go_anchor_north, neighbors_north);
		setAnchor (data.A_e, go_anchor_east, neighbors_east);
		setAnchor (data.A_s, go_anchor_south, neighbors_south);
		setAnchor (data.A_w, go_anchor_west, neighbors_west);
	}
	
	/// <summary>
	/// Only shows or hides the anchor; the neighbour list is not used here.
	/// </summary>
	private void setAnchor(bool directionActive, GameObject anchor, List<CityMap_site> neighbors)
	{
		anchor.SetActive (directionActive);
	}
	
	private void setNeighbors(int value)
	{
		// With no building, or before startup, there is nothing to propagate.
		if (data == null || helper.startUpDone == false) 
		{
			return;
		}

		if (int_hasChangedNeighbors <= 0)
		{
			return;
		}
		
		int_hasChangedNeighbors = int_hasChangedNeighbors - 1;
		
		// The first propagation after a reset schedules the safety reset back to 10.
		if (int_hasChangedNeighbors == 9)
		{
			Invoke ("safety_Neighbor", 0.1f);
		}
		
		setNeighbor (value, data.A_n, go_anchor_north, neighbors_north);
		setNeighbor (value, data.A_e, go_anchor_east, neighbors_east);
		setNeighbor (value, data.A_s, go_anchor_south, neighbors_south);
		setNeighbor (value, data.A_w, go_anchor_west, neighbors_west);
		if (neighborBig != null) 
		{
			setBig (value);
		}
	}
	
	/// <summary>
	/// Sends the change only through anchors the building has. Neighbours that linked to this site,
	/// or whose -1 is being handled, are skipped so a change does not bounce straight back to its
	/// sender.
	/// </summary>
	private void setNeighbor(int value, bool directionActive, GameObject anchor, List<CityMap_site> neighbors)
	{
		if (directionActive) 
		{
			foreach(CityMap_site neigborSite in neighbors)
			{
				if (!activatedBy.Contains (neigborSite.name) && !deactivatedBy.Contains(neigborSite.name)) 
				{
					neigborSite.setConnectionCounter(value, this);
				}
			}
		}
	}

	private void setBig(int value)
	{
		// The big site hears of the change only if the building has an anchor on the side where
		// the big site lies.
		if ((data.A_n && neighborBigDirection == "n") || (data.A_e && neighborBigDirection == "e") || (data.A_s && neighborBigDirection == "s") || (data.A_w && neighborBigDirection == "w")) 
		{
			neighborBig.setConnection(value);
		}
	}
	
	public void setConnectionCounter(int value, CityMap_site site)
	{
		// A +1 is recorded once per sender name. A -1 parks the sender in deactivatedBy while
		// checkConnections runs and drops it afterwards. Sites with bool_isInitialAvailable skip
		// the recheck on -1, so a lost link leaves their state as it was.
		if (value == 1 && !activatedBy.Contains(site.name))
		{
			activatedBy.Add (site.name);
		}
		if (value == -1 && activatedBy.Contains(site.name))
		{
			activatedBy.Remove (site.name);
			deactivatedBy.Add (site.name);
		}

		if (value == 1)
		{
			checkConnections();
		}
		if (value == -1 && !bool_isInitialAvailable)
		{
			checkConnections();
		}

		if (value == -1 && deactivatedBy.Contains(site.name))
		{
			deactivatedBy.Remove (site.name);
		}
	}
	
	private void checkConnections()
	{
		// Example: needing 2 with one linking site gives missing 1, so the site is grayed out and
		// shows "1/2". A negative value means more links than needed and counts as enough.
		missingConnections = this.neededConnectionsCounter - this.activatedBy.Count;
		if (missingConnections <= 0)
		{
			bool_hasEnoughConnections = true;
		}
		else
		{
			bool_hasEnoughConnections = false;
		}

		if (bool_hasEnoughConnections)
		{
			site_grayedOut.SetActive(false);
			text_links.gameObject.SetActive(false);
		}
		else
		{
			site_grayedOut.SetActive(true);
			text_links.gameObject.SetActive(true);
			text_links.text = activatedBy.Count + "/" + neededConnectionsCounter;
		}

		text_links.gameObject.SetActive(true);
		text_links.text = activatedBy.Count + "/" + neededConnectionsCounter;

		checkEmpty (missingConnections);

		// Only a flip is passed on. Gaining enough links lets this building feed its neighbours
		// (+1); losing them withdraws that (-1).
		if (bool_hasEnoughConnections != bool_hasEnoughConnections_before) 
		{
			if (bool_hasEnoughConnections)
			{
					setNeighbors (1);
			} else 
			{
					setNeighbors (-1);
			}
		}

		bool_hasEnoughConnections_before = bool_hasEnoughConnections;
	}

	private void checkEmpty(int missingConnections)
	{
		// The empty-site panel shows only without a building; a negative missing count leaves the
		// link text unchanged.
		site_emptySite.SetActive(!bool_hasBuilding);
		if (missingConnections == 0) 
		{
			text_emptySite_links.text = "Free Site";
		}
		if (missingConnections == 1) 
		{
			text_emptySite_links.text = "Needs " + missingConnections + " link";
		}
		if (missingConnections > 1) 
		{
			text_emptySite_links.text = "Needs " + missingConnections + " links";
		}

		if (initialFactor > 1f)
		{
			text_factor_empty.text = "+" + Math.Round((initialFactor * 100f)-100f)+ "%";
		}
		if (initialFactor == 1f)
		{
			text_factor_empty.text = string.Empty;
		}
		if (initialFactor < 1f)
		{
			text_factor_empty.text = "-" + Math.Round((1f-initialFactor) * 100f) + "%";
		}
	}

	//-------------------------------------------------------------------------------------------
	private void safety_Neighbor()
	{
		int_hasChangedNeighbors = 10;
		print ("---" + name + " Set int_hasChangedNeighbors back to 10");
	}

//===========================================================================================
	public void delete()
	{
		// Deselects first so the map no longer points at a site that is losing its building.
		if (selected)
		{
			click();
		}
		if (this.data == null) 
		{
			return;
		}

		if (this.data != null)
		{
			this.data.Used = false;
		}
		// setNeighbors reads data, so links must be withdrawn before data is cleared.
		int_hasChangedNeighbors = 10;
		setNeighbors (-1);
		// Saves the building's progress under its name before zeroing the fields, so the same
		// building resumes its progress when placed again.
		progress_clearData();

		data.Used = false;
		data = null;

		bool_hasBuilding = false;
		helper.cityMap.building_unregister (this);

		site_reward.SetActive (false);
		rewardGraphic.gameObject.SetActive(false);
		site_anchors.SetActive(false);

		helper.cityMap.selection_setContent ();
		// With data now null, this only refreshes the site's own display, because setNeighbors
		// returns early.
		checkConnections ();

		helper.cityMap.check_infoButtons ();
		deactivatedBy.Clear ();
		site_save ();

		print ("delete " + name + "; selected = " + selected);
	}

//===========================================================================================
	public void site_save()
	{
		if (this.helper == null) 
		{
			this.helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}

		// Saves are skipped until startup and this site's own load have finished, so a partly
		// restored state is not written back.
		if (helper.startUpDone == false || this.loadingDone == false)
		{
			return;
		}
		
		string activatedBy_string = string.Empty;
		
		foreach (string x in activatedBy)
		{
			if (activatedBy_string.Length > 0)
			{
				activatedBy_string = activatedBy_string + "-";
			}
			activatedBy_string = activatedBy_string + x;
		}

		string data_string = "0";
		if (data != null) 
		{
			data_string = this.data.Id.ToString ();
		}

		// The format is "id_factor_names", e.g. "12_1.1_siteA-siteB", where id 0 means no
		// building. Names are joined with '-' and fields with '_', so site names must contain
		// neither. site_load reads only the first and third fields.
		string save = data_string + "_" + initialFactor + "_" + activatedBy_string;
		
		PlayerPrefs.SetString ("cityMap_site_" + name + "_save", save);

		progress_saveData ();
	}

	private void site_load()
	{
		if (helper.startUpDone == false)
		{
			return;
		}

		// The default "0_0_0" reads as no building and no links.
		string saveAll = PlayerPrefs.GetString ("cityMap_site_" + name + "_save", "0_0_0");
		string[] saveSplit = saveAll.Split ('_');
		// The id is parsed as a float and used as the key into the selection table.
		if (float.Parse (saveSplit [0]) > 0f) 
		{
			data = helper.gdeManager.allCityUpgrades_selection [float.Parse (saveSplit [0])];
		}

		string[] saveSplit_activated = saveSplit [2].Split ('-');
		activatedBy = new List<string> ();
		foreach (string x in saveSplit_activated)
		{
			if (x != "0" && x != string.Empty)
			{
				activatedBy.Add (x);
			}
		}

		if (data != null) 
		{
			// false restores the visuals without propagating or saving again.
			setContent (data, false);
		}
	}

	public void site_calculate()
	{
		// A site without enough links makes no progress. A pending reward is shown again instead
		// of counting further.
		if (bool_hasEnoughConnections == false)
		{
			return;
		}
		if (progress_reward == 1) 
		{
			progress_getReward ();
			return;
		}

		// Example: value 90, step 12, border 100 gives 102, which is clamped to 100; the reward is
		// flagged and shown until it is collected.
		progress_value += progress_step;
		if (progress_offline > 0)
		{
			progress_value += progress_offline;
			progress_offline = 0;
		}

		if (progress_value >= progress_border)
		{
			progress_value = progress_border;
			progress_reward = 1;
			progress_getReward ();
		}
	
		text_customers.text = shortenValue(progress_value) + "/" + shortenValue(progress_border) + "\n" + data.Customer;
		progress_saveData ();
	}

	public void progress_loadData()
	{
		if (data == null)
		{
			return;
		}

		string[] saveSplit;
		// Progress is keyed by the building's Name, so it follows the building rather than the
		// site.
		string saveAll = PlayerPrefs.GetString ("cityMap_" + data.Name + "_progress", "0_0_0");
		saveSplit = saveAll.Split ('_');
		
		progress_level = int.Parse(saveSplit[0]);
		progress_reward = int.Parse(saveSplit[1]);
		progress_value = int.Parse(saveSplit[2]);

		progressData = helper.gdeManager.citymapProgress[data.Type];

		// The border grows by triangular numbers: level 0 gives Basis, 1 gives Basis + Factor, 2
		// gives Basis + 3·Factor, 3 gives Basis + 6·Factor.
		progress_border = progressData.Basis + (int)((progress_level * (progress_level + 1)) / 2f) * progressData.Factor;
		// The step is scaled by the factor and truncated; Step 10 at 1.25 gives 12.
		progress_step = (int)(progressData.Step * initialFactor);
		site_reward.SetActive (false);

		// The offline gain is computed one second later and added on the next site_calculate.
		Invoke ("progress_offlineCalculation", 1f);
	}

	private void progress_saveData()
	{
		if (data == null)
		{
			return;
		}

		PlayerPrefs.SetString ("cityMap_" + data.Name + "_progress", progress_level + "_" + progress_reward + "_" + progress_value);
	}

	private void progress_clearData()
	{
		progress_saveData ();

		progressData = null;
		progress_level = 0;
		progress_reward = 0;
		progress_value = 0;
		progress_border = 0;
		progress_step = 0;
	}

	void progress_getReward()
	{
		progress_showReward ();
	}

	void progress_showReward()
	{
		site_reward.SetActive(true);
		text_customers.text = "Collect 10";
	}

	public void progress_collectReward()
	{
		print ("Give progress_getReward for " + data.Name + ": " + data.Type + ";" + progress_level + ";" + progress_reward);

		// Clears the flag, moves up one level and saves, then raises the border with the same
		// formula as progress_loadData; progress_value is not reset here.
		progress_reward = 0;
		progress_level ++;
		progress_saveData ();
		site_reward.SetActive (false);
		text_customers.text = "Collecting";

		progress_border = progressData.Basis + (int)((progress_level * (progress_level + 1)) / 2f)  * progressData.Factor;
	}

	public void progress_offlineCalculation()
	{
		// Offline gain needs elapsed time, a building, enough links and no pending reward. It is
		// step × factor × timeDiff/3, truncated; step 12, factor 1.25, timeDiff 30 gives 150.
		if (Helper2.timeDiff > 0 && bool_hasBuilding && bool_hasEnoughConnections && progress_reward == 0)
		{
			progress_offline = (int)(progress_step * initialFactor * (Helper2.timeDiff / 3f));
		}
	}

	//===========================================================================================
	string shortenValue(int value)
	{
		// Divides by 1000 until the value is below 1000, counting steps for the suffixes k, m, b,
		// t. For example, 1500 gives "1.5k" and 999 gives "999"; a fifth step would get no suffix.
		string s_now = string.Empty;
		
		float f_now;
		int i_stepCounter = 0;
		
		string numberPostFix = string.Empty;
		
		f_now = (float)value;
		
		while (f_now >= 1000f)
		{
			f_now = f_now / 1000f;
			i_stepCounter ++;
		} 
		
		if (i_stepCounter == 1)
		{
			numberPostFix = "k";
		}
		if (i_stepCounter == 2)
		{
			numberPostFix = "m";
		}
		if (i_stepCounter == 3)
		{
			numberPostFix = "b";
		}
		if (i_stepCounter == 4)
		{
			numberPostFix = "t";
		}
		
		s_now = f_now.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
		// Drops a trailing ".0" so 2000 shows "2k". The invariant culture makes '.' the decimal
		// separator.
		if (s_now.Split('.')[1] == "0")
		{
			s_now = s_now.Split('.')[0];
		}
		s_now = s_now + numberPostFix;
		
		return s_now;
	}

	public void site_addFactor(string kind, float value)
	{
		// Only the kinds "big" and "row" are stored. Each kind replaces its earlier value instead
		// of adding to it, and then the total is rebuilt.
		if (kind == "big")
		{
			factor_big = value;
		}
		if (kind == "row")
		{
			factor_row = value;
		}
		site_recalculateFactor ();
	}

	private void site_recalculateFactor()
	{
		if (factor_orig == 0f)
		{
			factor_orig = initialFactor;
		}

		// Example: orig 1, big 0.1, row 0.05 gives 1.15, shown as "+15%". The step follows only
		// once progress data is loaded.
		initialFactor = factor_orig + factor_big + factor_row;
		if (progressData != null) 
		{
			progress_step = (int)(progressData.Step * initialFactor);
		}
		
		if (initialFactor > 1f)
		{
			text_factor.text = "+" + Math.Round((initialFactor * 100f)-100f)+ "%";
		}
		if (initialFactor == 1f)
		{
			text_factor.text = string.Empty;
		}
		if (initialFactor < 1f)
		{
			text_factor.text = "-" + Math.Round((1f-initialFactor) * 100f) + "%";
		}

		if (initialFactor > 1f)
		{
			text_factor_empty.text = "+" + Math.Round((initialFactor * 100f)-100f)+ "%";
		}
		if (initialFactor == 1f)
		{
			text_factor_empty.text = string.Empty;
		}
		if (initialFactor < 1f)
		{
			text_factor_empty.text = "-" + Math.Round((1f-initialFactor) * 100f) + "%";
		}
	}
}
