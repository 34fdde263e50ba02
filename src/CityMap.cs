/*
 * Runs the city map: a paged picker of unlocked buildings taken from
 * gdeManager.allCityUpgrades_selection, plus the map sites they can be placed on. The picked tile
 * and site are held in current_cityMap_select and current_cityMap_site. Once both are set,
 * check_insertBuilding puts the building on the site and clicks both to deselect them.
 * startFromHelper must run before sprite lookups; because it uses Dictionary.Add, a second call
 * would throw on duplicate keys. Sites come from menuContent children, and the registered subset
 * in activeBuildings is calculated, saved and reloaded through the methods below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CityMap : MonoBehaviour
{
	public Helper2 helper;

	//describes all sites on the city map which are buildable (not occupied by stock market, casino..)

	public GameObject go_selection;
	public GameObject go_selecetion_openButton;
	public GameObject go_selection_arrowLeft;
	public GameObject go_selection_arrowRight;
	
	/// <summary>
	/// Zero-based picker page.
	/// </summary>
	private int page;

	public CityMap_select current_cityMap_select;
	public CityMap_site current_cityMap_site;

	public GameObject go_button_delete;
	public GameObject go_button_info;
	
	public List<Transform> go_selection_buildings = new List<Transform>();

	/// <summary>
	/// Sites that currently take part in buildings_calculate; registering the same site twice is
	/// ignored.
	/// </summary>
	public List<CityMap_site> activeBuildings = new List<CityMap_site>();

	public List<CityMap_site> allSites;
	
	public Transform menuContent;
	
	/// <summary>
	/// Maps reward names to icons; filled by startFromHelper.
	/// </summary>
	public Dictionary<string, Sprite> spriteDict = new Dictionary<string, Sprite>();

	public Sprite sprite_dollar;
	public Sprite sprite_star;
	public Sprite sprite_knowhow;
	public Sprite sprite_investor;
	public Sprite sprite_spin;
	public Sprite sprite_dice;
	public Sprite sprite_gold;

	public void startFromHelper()
	{
		getAllSites();
		spriteDict.Add("Dollar", sprite_dollar);
		spriteDict.Add("Star", sprite_star);
		spriteDict.Add("Knowhow", sprite_knowhow);
		spriteDict.Add("Investor", sprite_investor);	
		spriteDict.Add("Spin", sprite_spin);
		spriteDict.Add("Dice", sprite_dice);
		spriteDict.Add("Gold", sprite_gold);
	}
	
	// Use this for initialization
	void Start ()
	{
		selection_close();
	}

	private void OnEnable()
	{
		selection_setContent();
	}

	public void menu_open()
	{
		gameObject.SetActive(true);
	}
	
	public void selection_open()
	{
		go_selection.SetActive(true);
		go_selecetion_openButton.SetActive(false);
		selection_setContent();
		
	}

	public void selection_close()
	{
		go_selection.SetActive(false);
		go_selecetion_openButton.SetActive(true);
	}

	public void selection_setContent()
	{

		Dictionary<float,GameDataEditor.GDErevCityUpgradesData> all_cityUpgrades = helper.gdeManager.allCityUpgrades_selection;

		// Dictionary keys run from 1 upward as floats, with eight per page. For example, page 1
		// starts at key 9.
		int comparer = 1 + (8 * page);
		int counter = comparer;
		
		// One more than the entry count, so the 1-based counter compares directly. With 10
		// entries, page 1 shows keys 9 and 10 and hides the other slots. Keys are expected to be
		// contiguous, since a missing key throws.
		int count = all_cityUpgrades.Count + 1;
		
		for (int i = 0; i < go_selection_buildings.Count; i++)
		{
			Transform tr = go_selection_buildings[i];
			if (counter < count)
			{
				tr.GetComponent<CityMap_select>().setContent(all_cityUpgrades[(float) (comparer + i)]);
				counter += 1;
				tr.gameObject.SetActive(true);
			}
			else
			{
				tr.gameObject.SetActive(false);
			}
		}

		if (page == 0)
		{
			go_selection_arrowLeft.SetActive(false);
			// The right arrow appears only if entries remain past the last slot of the current
			// page.
			if (count > go_selection_buildings.Count + 1)
			{
				go_selection_arrowRight.SetActive(true);
			}
			else
			{
				go_selection_arrowRight.SetActive(false);
			}
		}

		if (page > 0)
		{
			go_selection_arrowLeft.SetActive(true);
			if (count > ((go_selection_buildings.Count * (page + 1)) + 1))
			{
				go_selection_arrowRight.SetActive(true);
			}
			else
			{
				go_selection_arrowRight.SetActive(false);
			}
		}
	}

//call this from turn page button
	public void selection_turnPage(string direction)
	{
		if (direction == "left")
		{
			page--;
		}

		if (direction == "right")
		{
			page++;
		}

		// Clicking the current tile toggles it off, so no selection carries over to the new page.
		// The page value itself is not bounded here; the arrows are hidden at either end.
		if (current_cityMap_select != null)
		{
			current_cityMap_select.click();
		}

		selection_setContent();
	}

	public void check_insertBuilding()
	{
		if (helper.cityMap.current_cityMap_site != null && helper.cityMap.current_cityMap_select != null)
		{
			helper.cityMap.current_cityMap_site.setContent(helper.cityMap.current_cityMap_select.data,true);
			helper.cityMap.current_cityMap_site.click();
			helper.cityMap.current_cityMap_select.click();
		}

		check_infoButtons();
	}

	public void check_infoButtons()
	{
		// Info shows for a filled site or any picked tile; delete shows only for a filled site.
		if ((helper.cityMap.current_cityMap_site != null && helper.cityMap.current_cityMap_site.data != null) ||(helper.cityMap.current_cityMap_select != null))
		{
			go_button_info.SetActive(true);
		}
		else
		{
			go_button_info.SetActive(false);
		}

		if (helper.cityMap.current_cityMap_site != null && helper.cityMap.current_cityMap_site.data != null )
		{
			go_button_delete.SetActive(true);
		}
		else
		{
			go_button_delete.SetActive(false);
		}
	}



	public void infoButtons_delete()
	{
		print("infoButtons_delete");
		helper.cityMap.current_cityMap_site.delete();
	}

	public void infoButtons_info()
	{
		print("infoButtons_info");
	}

	public void building_register(CityMap_site site)
	{
		if (!activeBuildings.Contains(site))
			activeBuildings.Add(site);
	}
	
	public void building_unregister(CityMap_site site)
	{
		if (activeBuildings.Contains(site))
		{
			activeBuildings.Remove(site);
			print("Unregister " + site.name + ". activeBuildings.Count = " + activeBuildings.Count);
		}
	}

	public void buildings_calculate()
	{
		foreach (CityMap_site site in activeBuildings)
		{
			site.site_calculate();
		}
	}

	public void getAllSites()
	{
		allSites = new List<CityMap_site>();
		for (int i = 0; i < menuContent.childCount; i++)
		{
			Transform child = menuContent.GetChild(i);
			// Only children whose names contain a "." count as sites.
			if (child.name.Contains("."))
			{
				allSites.Add(child.GetComponent<CityMap_site>());
			}
		}
	}

	public void deleteAllSites()
	{
		for (int i = 0; i < allSites.Count; i++)
		{
			
			CityMap_site site = allSites[i];
			site.delete();
		}
	}

	public void saveBeforeQuit()
	{
		for (int i = 0; i < allSites.Count; i++)
		{
			CityMap_site site = allSites[i];
			
			site.site_save();
		}
	}

	public void setSitesAfterOffline()
	{
		print("setSitesAfterOffline with timeDiff = " + Helper2.timeDiff);
		for (int i = 0; i < allSites.Count; i++)
		{
			// Sites that have not finished loading get OnEnable called directly; loaded sites
			// reload their progress data.
			if (!allSites[i].loadingDone)
			{
				allSites[i].OnEnable();
			}
			else
			{
				allSites[i].progress_loadData();
			}
		}
	}
	

}
