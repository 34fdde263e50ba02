/*
 * Shows one upgrade chain of the city menu as a row and handles buying it. setContent reads the
 * saved level from PlayerPrefs, takes the list entry at that level as upgradeData, scales its cost
 * by helper.gUpgradeMod and fills the texts, icon and buttons. buyNext, buyMuch and quickBuy
 * charge the "Expansion" balance, raise and save the level, and call giveReward, which applies the
 * effect and then calls updateContent to show the next level. Once every level is bought, the
 * claim button replaces the buy button. claimMoveUpPoint then raises the cash boost and drops the
 * chain from helper.menuRevamp.allCityUpgrades2_copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CityEntry : MonoBehaviour
{
	public Helper2 helper;
	public GameObject menuObject;
	public Text text_name;
	public Text text_description;
	public Text text_costValue;
	public Text text_costUnit;
	public Text text_level;
	public Image image;
	/// <summary>
	/// Set while the icon pulse runs, so repeated purchases don't start overlapping scale tweens.
	/// </summary>
	private bool tweenActive = false;
	public Button buyButton;
	public Button claimButton;
	/// <summary>
	/// Last affordability state reported to the "city" flag counter; updateBuyButton changes the
	/// counter only when this flips.
	/// </summary>
	private bool buyable;
	/// <summary>
	/// One entry per level, indexed by level; the Id of entry 0 names the PlayerPrefs level key for
	/// the whole chain.
	/// </summary>
	private List<GameDataEditor.GDErevCityUpgradesData> upgradeDataList;
	private GameDataEditor.GDErevCityUpgradesData upgradeData;
	public double cost;
	/// <summary>
	/// Count of levels bought, which is also the index of the next entry to buy.
	/// </summary>
	private int level;

	private void Start()
	{
		helper = GameObject.Find("GameManager").GetComponent<Helper2>();
	}
	public void setContent(List<GameDataEditor.GDErevCityUpgradesData> data)
	{
		if (helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		
		buyable = false;
		upgradeDataList = data;
		// Missing key means nothing bought yet, so level 0 selects the first entry.
		level = PlayerPrefs.GetInt("rev_city_" + upgradeDataList[0].Id + "_level", 0);
		// A level below the entry count means a purchase is still open; otherwise the chain is
		// complete and only the claim remains.
		if (level < upgradeDataList.Count)
		{
			upgradeData = upgradeDataList[level];

			// For example, a Cost of "200" with gUpgradeMod 1.5 gives a cost of 300.
			cost = double.Parse(upgradeData.Cost) * helper.gUpgradeMod;

			text_name.text = upgradeData.Name;
			// Multiplier kinds are shown with "x"; Researcher and Luxury add to a total and are
			// shown with "+".
			if (upgradeData.Kind == "All basement expansion")
			{
				text_description.text = "All basement production x" + upgradeData.Value;
			}
			else if (upgradeData.Kind == "Researcher")
	        {
	            text_description.text = upgradeData.Kind + " +" + upgradeData.Value;
	        }
	        else if (upgradeData.Kind == "Luxury")
	        {
	            text_description.text = "All high society bonuses +" + upgradeData.Value + "%";            
	        }
			else
			{
				text_description.text = upgradeData.Kind + " x" + upgradeData.Value;
			}
			text_level.text = level + "/5";
			setBuyButton();
			setGraphic();
			buyButton.gameObject.SetActive(true);
			claimButton.gameObject.SetActive(false);
		}
		else
		{
			// In the completed state upgradeData falls back to the first entry, so it is never
			// left unset.
			upgradeData = upgradeDataList[0];
			showMaximumReached();
			text_name.text = upgradeDataList[0].Name;
			Sprite sprite = helper.loadSprite("CityIcons", upgradeDataList[0].Graphic);
			image.GetComponent<Image>().sprite = sprite;
		}
	}
	public void updateContent()
	{
		// Same text logic as setContent, but name, icon and button visibility stay as they are;
		// runs after each reward.
		if (level < upgradeDataList.Count)
		{
			upgradeData = upgradeDataList[level];

			cost = double.Parse(upgradeData.Cost) * helper.gUpgradeMod;

			if (upgradeData.Kind == "All basement expansion")
			{
				text_description.text = "All basement production x" + upgradeData.Value;
			}
			else if (upgradeData.Kind == "Researcher")
			{
				text_description.text = upgradeData.Kind + " +" + upgradeData.Value;
			}
			else if (upgradeData.Kind == "Luxury")
			{
				text_description.text = "All high society bonuses +" + upgradeData.Value + "%";
			}
			else
			{
				text_description.text = upgradeData.Kind + " x" + upgradeData.Value;
			}
			text_level.text = level + "/5";
			setBuyButton();
		}
		else
		{
			showMaximumReached();
		}
	}

	private void showMaximumReached()
	{
		text_description.text = "Fully expanded!";
		text_level.text = "5/5";
		buyButton.gameObject.SetActive(false);
		claimButton.gameObject.SetActive(true);
	}

	public void setBuyButton()
	{
		if (helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		
		// formMoney output is split at spaces: the first part becomes the star-prefixed value and
		// the second part becomes the unit label. A unit over 20 characters is cut to 20 plus ".".
		// Anything after the second part is not shown.
		string formatedNumber = helper.formMoney((cost));
		string[] splittedNumber = formatedNumber.Split(' ');
		
		string valueString = splittedNumber[0];
		if (splittedNumber.Length > 1)
		{
			string unitString = splittedNumber[1];
			if (unitString.Length > 20)
			{
				unitString = unitString.Substring(0, 20) + ".";
			}
			text_costUnit.gameObject.SetActive(true);
			text_costUnit.text = unitString;
		}
		else
		{
			text_costUnit.gameObject.SetActive(false);
		}

		text_costValue.text = "★" + valueString;

		// Only swaps the sprite; buyable and the flag counter are left to updateBuyButton.
		if (!helper.checkBalance(cost,"Expansion"))
		{
			buyButton.image.sprite = helper.loadSprite("misc","button03_04_gray");
		}
		else
		{
			buyButton.image.sprite = helper.loadSprite("misc","button06_02");
		}
	}

	public void buyNext()
	{
		if (helper.checkBalance(cost,"Expansion"))
		{
			
			helper.playCashSound();
			helper.setBalance(-cost,"Expansion");

			// Withdraws this row's contribution to the "city" flag counter, which was added while
			// it showed as affordable.
			if (buyable)
			{
				helper.flagManager.setFlagCounter("city", -1);
			}
			level = level + 1;
			// The level is saved before giveReward. giveReward still reads the just-bought entry
			// and then moves upgradeData to the next one through updateContent.
			PlayerPrefs.SetInt("rev_city_" + upgradeDataList[0].Id + "_level", level);
			giveReward(1);

			// In quick-buy mode the method recurses, buying level after level until the balance
			// check fails or the chain is full, and then claims.
			if (helper.uiMenuManager.quickBuy_buttonPressed)
			{
				if (level < upgradeDataList.Count)
				{
					buyNext();
				}
				else
				{
					claimMoveUpPoint();
				}
			}
			else
			{
				if (!tweenActive)
				{
					tweenActive = true;
					// Scales the icon to 1.5 and back in two 0.2 s yoyo loops, then clears the
					// guard.
					image.transform.DOScale(1.5f, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
					{
						tweenActive = false;
					});
				}
			}
	
			// On the first purchase the chain enters allCityUpgrades_selection. By now giveReward
			// has moved upgradeData to the next level's entry if one exists, and Dictionary.Add
			// throws if that Id is already a key.
			if (level == 1)
			{
				helper.gdeManager.allCityUpgrades_selection.Add(upgradeData.Id,upgradeData);
				print("Added " + upgradeData.Name + " / " + upgradeData.Level);
				print("#counter# allCityUpgrades_selection.Count = " + helper.gdeManager.allCityUpgrades_selection.Count);
			}

			
		}
	}

	private void giveReward(int multiplier)
	{
		// The multiplier is the number of levels bought at once. Additive kinds scale linearly and
		// multiplicative kinds are raised to that power. For example, Value "1.5" bought 3 times
		// adds 4.5 for Researcher but multiplies by 3.375 for "All tower rent".
		string key = upgradeData.Kind;
		float value = float.Parse(upgradeData.Value, System.Globalization.CultureInfo.InvariantCulture);

		if (multiplier > 1)
		{
			if (key == "Researcher" || key =="Luxury")
			{
				value = value * multiplier;
			}
			else
			{
				value = Mathf.Pow(value, multiplier);
			}
		}

		// These five keys keep their running product as a double stored as a string, starting at
		// "1".
		if (key == "All basement expansion" || key == "All basement speed" || key == "All tower rent" || key == "All tower space" || key == "All tower speed")
		{
			PlayerPrefs.SetString(key,(Convert.ToDouble(PlayerPrefs.GetString(key,"1")) * value).ToString());

		}
		else
		{
			// All other kinds keep a float running product, starting at 1, including Researcher
			// and Luxury, which also get the additive handling below.
			PlayerPrefs.SetFloat(key, PlayerPrefs.GetFloat(key, 1) * value);
		}

		// Flags on helper ask the tower and basement views to refresh elsewhere.
		if (key.Contains("tower"))
		{
			helper.updateTowerEntries = true;
		}
		if (key.Contains("basement"))
		{
			helper.updateBasementEntries = true;
		}
		if (key == "All basement speed" || key == "All basement loss reduction")
        {
            // The basement-loss refresh is only requested while settings_baseLoss is 0.
            if (PlayerPrefs.GetInt("settings_baseLoss", 0) == 0)
            {
                helper.updateBasementLoss = true;
            }
        }
		if (key == "All tower space")
        {
            helper.updateResearchCitizens = true;
        }
		if (key == "Researcher")
        {    
            // Researcher also adds its value to educated_citizens (default 1) and refreshes the
            // research header and buttons.
            PlayerPrefs.SetFloat("educated_citizens", PlayerPrefs.GetFloat("educated_citizens", 1) + value);
            helper.researchRevamp.setHeaderContent();
            StartCoroutine(helper.researchRevamp.updateResearchAddRemoveButtons());
        }
		if (key == "Luxury")
        {
            // Luxury adds the same percentage to both the tower and basement bonus totals.
            PlayerPrefs.SetFloat("rev_luxury_towerBonus_plus", PlayerPrefs.GetFloat("rev_luxury_towerBonus_plus", 0) + value);
            PlayerPrefs.SetFloat("rev_luxury_basementBonus_plus", PlayerPrefs.GetFloat("rev_luxury_basementBonus_plus", 0) + value);
            if (helper.tower.luxuryEntry.activeSelf)
            {
                helper.luxuryEntry.setContent();
            }
            helper.updateAllIncome = true;
        }


		// The tutorial task advances by the number of levels bought, but only in the first city
		// while its upgrade hint task is current.
		if (!helper.gotAllHints && helper.counterManager.cur_city <= 1 && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_upgrade02")
		{
			helper.taskManager.progressTask(multiplier);
		}

		if (helper.taskManagerReal.currentTask.kind == "upgrade_city")
		{
			helper.taskManagerReal.progressTask(multiplier);
		}

		// Advances the row to the next level's data, or to the completed state.
		updateContent();
	}

	string getDescription()
	{
		return upgradeData.Kind + " x" + upgradeData.Value + "\n" + level + " / 10";
	}

	/// <summary>
	/// Adjusts the "city" flag counter only when affordability changes, so each row adds at most
	/// one while it is affordable.
	/// </summary>
	public void updateBuyButton()
	{
		if (helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		
		bool check = helper.checkBalance(cost,"Expansion");
		
		if (check != buyable)
		{
			buyable = check;
			{
				if (!check)
				{
					//set button gray
					buyButton.image.sprite = helper.loadSprite("misc","button03_04_gray");
					helper.flagManager.setFlagCounter("city", -1);
				}
				else
				{
					// set button green
					buyButton.image.sprite = helper.loadSprite("misc","button06_02");
					helper.flagManager.setFlagCounter("city", 1);
				}
			}
		}
	}
	/// <summary>
	/// The icon always comes from the CityIcons folder under the entry's Graphic name; the initial
	/// dummy values are overwritten.
	/// </summary>
	private void setGraphic()
	{
		string dummy = "dummy01";
		string folderDummy = "UpgradeIcons/";

		dummy = upgradeData.Graphic;
		folderDummy = "CityIcons";
		
		Sprite sprite = helper.loadSprite(folderDummy, dummy);
		image.GetComponent<Image>().sprite = sprite;
	}

	public void claimMoveUpPoint()
	{
		// Saves -1 as the level for this chain; the level field itself stays unchanged.
		PlayerPrefs.SetInt("rev_city_" + upgradeDataList[0].Id + "_level",-1);
		// Adds 0.1 to the cash boost (default 2) and rounds to two decimals, so float drift such
		// as 2.3000002 is stored as 2.3.
		float currentValue = PlayerPrefs.GetFloat("boost_cash_multiplier", 2) + 0.1f;
		currentValue = Mathf.Round(currentValue * 100f) / 100f;
		PlayerPrefs.SetFloat("boost_cash_multiplier", currentValue);
		
		helper.coroutineManager.recalculateCashMultiplier();
			
		for (int i = 0; i < helper.menuRevamp.allCityUpgrades2_copy.Count; i++)
		{
			// Removes only the first copied chain whose first entry has the same Name.
			if (helper.menuRevamp.allCityUpgrades2_copy[i][0].Name == upgradeDataList[0].Name)
			{
				helper.menuRevamp.allCityUpgrades2_copy.RemoveAt(i);
				break;
			}
		}

		buyButton.gameObject.SetActive(true);
		claimButton.gameObject.SetActive(false);

		helper.menuRevamp.addSingleBasementUpgrade(this.transform);
		
		helper.playCashSound();
		
		helper.counterManager.setCity(true,1);
		
		// The ad-bonus hint shows only once the city counter reaches 1 and that hint has not been
		// seen.
		if (helper.counterManager.cur_city == 1)
		{
			if (PlayerPrefs.GetInt("hint_gotAdBonus",0) == 0)
			{
				helper.tutorialManager.showHint("adBonus");
			}
		}
	}
	
	/// <summary>
	/// Entry point for quick buy: buys as many levels as possible, or claims if the chain is
	/// already complete.
	/// </summary>
	public void quickBuy()
	{
		if (level < upgradeDataList.Count)
		{
			buyMuch();
		}
		else
		{
			claimMoveUpPoint();
		}
	}
	public void buyMuch()
	{
		double cost = 0;
		
		List<double> costList = new List<double>();
		
		// costList[i] is the total cost of buying i+1 levels from the current one. The loop
		// indexes entries up to 4, so it relies on the list holding five levels.
		for (int i = level; i < 5; i++)
		{
			double price = double.Parse(upgradeDataList[i].Cost) * helper.gUpgradeMod;
			cost += price;
			costList.Add(cost);
		}

		// Walks from the largest bundle down and buys only the first affordable one. For example,
		// at level 2 with prices 100, 200 and 300, costList is [100, 300, 600]. A balance of 350
		// buys i = 1, which is two levels, ending at level 4.
		for (int i = costList.Count - 1; i >= 0; i--)
		{
			double currentCost = costList[i];
			if (helper.checkBalance(currentCost,"Expansion"))
			{
				helper.setBalance(-currentCost,"Expansion");
				if (buyable)
				{
					helper.flagManager.setFlagCounter("city", -1);
				}
				int levelAdjusted = level + i + 1;
				bool firstLevel = level == 0;

				level = levelAdjusted;
				PlayerPrefs.SetInt("rev_city_" + upgradeDataList[0].Id + "_level", levelAdjusted);
				// The reward uses upgradeData, the entry for the level before this purchase,
				// applied i+1 times.
				giveReward(i + 1);
				if (firstLevel)
				{
					helper.gdeManager.allCityUpgrades_selection.Add(upgradeData.Id,upgradeData);
				}
				
				helper.playCashSound();
				break;

			}
		}
		
		// Reaching level 5 claims the chain right away.
		if (level == 5)
		{
			claimMoveUpPoint();
		}

		
	}
}
