/*
 * Tracks progress counters for researches, tower buildings, city upgrades and wishes, shows each
 * as "current / total" text, and sets a PlayerPrefs completion flag when a counter reaches its
 * total. Each set method is called with inc false to derive both numbers from the game data tables
 * and the remaining lists on the helper's gdeManager, or with inc true to add newly finished
 * items. Wish progress also drives the title ladder: each setWishes call checks whether cur_wishes
 * has crossed the next title border, and if so stores the new title and pays 20 gold.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CounterManager : MonoBehaviour 
{
	public Helper2 helper;
	public Text text_buildings;
	public Text text_city;
	public Text text_wishes;
	public Text text_love;
	public Text text_research;

	/// <summary>
	/// Each all_ field holds a category's total and the matching cur_ field the number done,
	/// derived as the total minus what is still left to buy.
	/// </summary>
	public int all_buildings;
	public int cur_buildings;
	public int all_city;
	public int cur_city;
	public int all_wishes;
	public int cur_wishes;
	public int all_love;
	public int cur_love;
	public int all_research;
	public int cur_research;

	// titles with right borders starting from 0
	public Dictionary<int, string> playerTitles = new Dictionary<int, string> 
	{
		{0, "Verdant Newcomer"}, 
		{1, "Humble Greenhorn"}, 
		{2, "Dedicated Freshman"}, 
		{3, "Rising Businessman"}, 
		{4, "Enthusiastic Backer"}, 
		{5, "Fruitful Entrepreneur"}, 
		{6, "Senior Tradesman"}, 
		{7, "Man of Means"}, 
		{8, "City Mogul"}, 
		{9, "Imposing Capitalist"}, 
		{10, "Building Speculator"}, 
		{11, "Mr. Moneybags"}, 
		{12, "Affluent Tycoon"}, 
		{13, "Triumphant Mayor"}, 
		{14, "Mr. Deep Pockets"}, 
		{15, "Fat Cat"}, 
		{16, "Croesus"}, 
		{17, "Sky Tower Tycoon Master"}
	};

	/// <summary>
	/// Minimum cur_wishes needed for the title with the same key; key 0 is the starting title and
	/// needs nothing.
	/// </summary>
	public Dictionary<int, int> playerTitlesBorders = new Dictionary<int, int> 
	{
		{0, 000}, 
		{1, 005},
		{2, 018}, 
		{3, 035}, 
		{4, 055}, 
		{5, 075}, 
		{6, 095}, 
		{7, 125}, 
		{8, 155}, 
		{9, 185}, 
		{10, 215}, 
		{11, 245}, 
		{12, 275}, 
		{13, 305}, 
		{14, 345}, 
		{15, 385}, 
		{16, 425}, 
		{17, 460}
	};

	void Start () 
	{
		
	}
	
	public void setResearches(bool inc, int count)
	{
		if(inc == false)
		{
			all_research = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevResearchData>().Count;
			cur_research = all_research-helper.gdeManager.allResearches.Count;
		}
		if(inc == true)
		{
			cur_research = cur_research + count;
		}
		
		text_research.text = cur_research + " / " + all_research;
		
		if(cur_research == all_research)
		{
			PlayerPrefs.SetInt("task_complete_researches", 1);
		}
	}
	
	public void setBuildings(bool inc, int count)
	{
		if(inc == false)
		{
			all_buildings = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevBuildingUpgradesData>().Count;
			cur_buildings = all_buildings-helper.gdeManager.allBuildingUpgrades.Count;
		}
		if(inc == true)
		{
			cur_buildings = cur_buildings + count;
		}
		
		text_buildings.text = cur_buildings + " / " + all_buildings;
		
		if(cur_buildings == all_buildings)
		{
			PlayerPrefs.SetInt("task_complete_tower", 1);
		}
	}

	public void setCity(bool inc, int count)
	{
		if(inc == false)
		{
			// Five data entries count as one city step, so 50 entries give all_city 10.
			all_city = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevCityUpgradesData>().Count/5;
			cur_city = all_city-helper.gdeManager.allCityUpgrades2.Count;
		}
		if(inc == true)
		{
			cur_city = cur_city + count;
		}
		
		text_city.text = cur_city + " / " + all_city;
		
		if(cur_city == all_city)
		{
			PlayerPrefs.SetInt("task_complete_city", 1);
		}
	}
	
	public void setWishes(bool inc, int count)
	{
		if(inc == false)
		{
			all_wishes = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevWishesUpgradesData>().Count;
			cur_wishes = all_wishes-helper.gdeManager.allWishesUpgrades.Count;
		}
		if(inc == true)
		{
			cur_wishes = cur_wishes + count;
		}
		
		text_wishes.text = cur_wishes + " / " + all_wishes;
		
		if(cur_wishes == all_wishes)
		{
			PlayerPrefs.SetInt("task_complete_wishes", 1);
		}

		checkNewTitle();
	}

	private void checkNewTitle()
	{
		// The stored index is the title already held, so only the next border is compared. The
		// recursive call below can climb several titles in one pass: from 0 with 20 wishes it
		// passes borders 5 and 18, stops at 35, and pays twice.
		int titleNumber = PlayerPrefs.GetInt("wallet_titleNumber", 0);

		// Index 17 is the last title, so nothing happens once it is reached.
		if(titleNumber < playerTitles.Count - 1)
		{
			int currentBorder = playerTitlesBorders[titleNumber + 1];

			if(cur_wishes >= currentBorder)
			{
				int new_titleNumber = titleNumber + 1;
				string new_titleName = playerTitles[new_titleNumber];
				PlayerPrefs.SetInt("wallet_titleNumber", new_titleNumber);
				PlayerPrefs.SetString("wallet_titleName", new_titleName);

				helper.triggerAchievement("New Title", "\"" + new_titleName + "\"", "Golden Bricks +20");
				helper.setBalanceFlow("playerTitle", 20, "Gold");

				checkNewTitle();
			}
		}
	}
	
	public void setLove(bool inc)
	{
		// The counter grows by one per call, up to 3. When it is still zero, it is first seeded
		// from the saved tutorial heart count, so a stored 1 becomes 2.
		if(cur_love < 3)
		{
			if(cur_love == 0)
			{
				cur_love = PlayerPrefs.GetInt("task_tutorialHeartCount", 0);
			}
			cur_love++;
		}
	}
}
