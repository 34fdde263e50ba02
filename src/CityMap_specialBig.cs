/*
 * Runs a large special site that neighbouring sites link into and that boosts its nearby sites
 * once it is linked. setConnection counts the links reported by sites. setContent turns the stored
 * level into boost, upgrade and cost values and shows either the grayed-out preview or the upgrade
 * panel. activateBoost then hands the percentage to every site in neighbors as their "big" factor.
 * Level and link count are saved in PlayerPrefs under siteBigNumber.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.SceneManagement;

public class CityMap_specialBig : MonoBehaviour
{
	public Helper2 helper;
	
	public GameObject site_grayedOut;
	public GameObject site_button;
	public Text text_emptySite_links;
	public Text text_emptySite_reward;
	public Text text_links;
	public Text text_reward;
	public Text text_nextReward;
	public Text text_nextCost;

	private int missingConnections;
	private int status_level;
	private int status_connections;
	private int status_allReward;
	private int status_nextReward;
	private int status_nextCost;

	private bool bool_hasEnoughConnections;
	private bool bool_hasEnoughConnections_before;
	
	/// <summary>
	/// setConnection ignores changes until site_load has read the saved count.
	/// </summary>
	private bool loadingDone = false;

	public int neededConnectionsCounter = 4;
	public List<CityMap_site> neighbors = new List<CityMap_site>();

	public int siteBigNumber;

//===========================================================================================
	public void OnEnable()
	{
		if (helper == null) 
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		
		site_load ();
		setContent ();
		Invoke ("activateBoost", 1.1f);
	}
	
	public void click()
	{
	}

	public void setContent()
	{
		// Level table of boost for all sites, next increment and upgrade cost. Level 3 is the last
		// one and hides the upgrade controls.
		if (status_level == 0) 
		{
			status_allReward = 10;
			status_nextReward = 20;
			status_nextCost = 100;
		}
		if (status_level == 1) 
		{
			status_allReward = 30;
			status_nextReward = 30;
			status_nextCost = 250;
		}
		if (status_level == 2) 
		{
			status_allReward = 60;
			status_nextReward = 40;
			status_nextCost = 500;
		}
		if (status_level == 3) 
		{
			status_allReward = 100;
			status_nextReward = 0;
			status_nextCost = 0;
		}

		missingConnections = neededConnectionsCounter - status_connections;
		print ("specialBig setContent " + missingConnections + "/" + neededConnectionsCounter + "/" + status_connections);
		// While links are missing, the boost is shown as a preview but zeroed, so activateBoost
		// hands 0 to the neighbours.
		if (missingConnections > 0) 
		{
			site_grayedOut.SetActive(true);
			if (missingConnections == 1) 
			{
				text_emptySite_links.text = "Needs " + missingConnections + " link";
			}
			if (missingConnections > 1) 
			{
				text_emptySite_links.text = "Needs " + missingConnections + " links";
			}
			text_emptySite_reward.text = "+" + status_allReward + "% for all\nnearby buildings";
			status_allReward = 0;
		}
		else
		{
			site_grayedOut.SetActive(false);
			text_reward.text = "+" + status_allReward + "% for all\nnearby buildings";
			text_nextReward.text = "Add +" + status_nextReward + "%";
			text_nextCost.text = status_nextCost.ToString();
		}
		
		if (status_level == 3) 
		{
			text_nextReward.gameObject.SetActive(false);
			site_button.gameObject.SetActive(false);
		}

		activateBoost ();
	}
	
	private void checkEmpty(int missingConnections)
	{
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
	}

//===========================================================================================
	public void site_save()
	{
		// The format is "level_connections", e.g. "2_4"; the default "0_0" on load means level 0
		// with no links.
		string save = status_level + "_" + status_connections;
		PlayerPrefs.SetString ("cityMap_siteBig" + siteBigNumber + "_save", save);
		print ("specialBig site_save for " + name + " with " + save);
	}

	private void site_load()
	{
		if (helper.startUpDone == false)
		{
			return;
		}
		
		string saveAll = PlayerPrefs.GetString ("cityMap_siteBig" + siteBigNumber + "_save", "0_0");
		print ("specialBig site_load for " + name + " with " + saveAll);
		string[] saveSplit = saveAll.Split ('_');
		status_level = int.Parse (saveSplit [0]);
		status_connections = int.Parse (saveSplit [1]);
		
		loadingDone = true;
	}

	public void startBoost()
	{
	}

	public void activateBoost()
	{
		// The percentage becomes a factor offset, so 30 adds 0.3 through each neighbour's "big"
		// factor.
		float boost = status_allReward / 100f;
		for (int i = 0; i < neighbors.Count; i++)
		{
			CityMap_site site_now = neighbors[i];
			site_now.site_addFactor("big", boost);
		}
	}

	public void buyBoost()
	{
		// checkBalance gates the purchase. setContent recomputes the values for the new level and
		// already reapplies the boost.
		if (helper.checkBalance(status_nextCost, "Gold"))
		{
			helper.playCashSound();
			helper.setBalance(-status_nextCost, "Gold");
			
			status_level += 1;
			setContent();
			site_save();
			activateBoost ();
		}
	}
	
	public void setConnection(int value)
	{
		if (this.loadingDone == false)
		{
			return;
		}

		print ("specialBig" + siteBigNumber + ": setConnection " + value);
		// The value is +1 or -1 from a neighbour site's setBig, and the new count is saved at
		// once.
		status_connections += value;
		setContent ();
		site_save ();
	}
}
