/*
 * Drives one row in the know-how upgrade list. setContent computes the price (data cost times the
 * global blueprint modifier), the level label, the buy-button look and the icon. buyNext takes the
 * know-how and records the purchase. giveReward then adds the bonus to PlayerPrefs. The level is
 * removed from the manager's list, and initializeBlueprintUpgrades is called so the row shows the
 * next level. helper is looked up again where it might not be set yet, because setContent can run
 * before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlueprintUpgradeEntry : MonoBehaviour {

	public Helper2 helper;

	public Text text_name;
	public Text text_description;
	public Text text_costValue;
	public Text text_costUnit;
	public Text text_level;

	public Image image;
	public Button buyButton;

	public GameDataEditor.GDErevBlueUpgradesData upgradeData;

	double cost;
	bool buyable = true;
	/// <summary>
	/// cost holds the price after the modifier, set once per setContent call.
	/// </summary>
	private bool firstStart = true;
	
	// Use this for initialization
	void Start () 
	{
		helper = GameObject.Find("GameManager").GetComponent<Helper2>();
	}

	public void setContent(GameDataEditor.GDErevBlueUpgradesData data)
	{
		upgradeData = data;
		if(helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		cost = double.Parse(upgradeData.Cost) * helper.gBlueprintMod;

		buyable = true;
		text_name.text = upgradeData.Name;
		text_description.text = upgradeData.Description;
		if(upgradeData.Category == "Energy")
		{
			// Id starts at 1 for the first level, so Id-1 is the number of levels already bought.
			// Energy has 5 levels and other categories have 10.
			text_level.text = (upgradeData.Id-1)+"/5";
		}
		else
		{
			text_level.text = (upgradeData.Id-1)+"/10";
		}

		

		setBuyButton();
		setGraphic();
	}

	public void setBuyButton()
	{

		if(helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		// Any text after the first space in the formatted amount goes into a separate unit label.
		// If there is no space, the unit label is hidden.
		string tempText = helper.formMoney(cost);
		string[] tempArray = tempText.Split(' ');
		
		string tempNumber = tempArray[0];
		if(tempArray.Length > 1)
		{
			text_costUnit.gameObject.SetActive(true);
			text_costUnit.text = tempArray[1];
		}
		else
		{
			text_costUnit.gameObject.SetActive(false);
		}

		text_costValue.text = tempNumber;
		updateBuyButton();
	}

	/// <summary>
	/// buyable is never false here, so each purchase lowers the "blueprints" flag counter.
	/// </summary>
	public void buyNext()
	{
		print("Button für "+upgradeData.Name+" wurde gedrückt.");
		if(helper.checkBalance(cost, "Knowhow"))
		{
			print("Kann gekauft werden.");
			helper.playCashSound();
			helper.setBalance(-cost, "Knowhow");
			if(buyable)
			{
				helper.flagManager.setFlagCounter("blueprints",-1);
			}
			// The key joins category and level, so each level is saved on its own.
			PlayerPrefs.SetInt("rev_blueprint_"+upgradeData.Category+upgradeData.Id+"_bought", 1);
			giveReward();
			// Removing the bought level makes the next item in the list become item 0.
			// initializeBlueprintUpgrades then shows it.
			helper.blueprintManager.allBlueprintUpgrades[upgradeData.Category].Remove(upgradeData);
			helper.blueprintManager.initializeBlueprintUpgrades();
		}
		else
		{
			print("Kann NICHT gekauft werden.");
		}
	}

	void giveReward()
	{
		print("Give blueprint upgrade reward for "+upgradeData.Name);
		string category = upgradeData.Category;
		// The invariant culture makes a value such as "0.5" parse the same under any system
		// locale.
		float value = float.Parse(upgradeData.Value, System.Globalization.CultureInfo.InvariantCulture);
		if(category == "Max Floors")
		{
			PlayerPrefs.SetFloat("knowhow_maxFloors", PlayerPrefs.GetFloat("knowhow_maxFloors", 0) + value);
		}
		else if(category == "Min Floors")
		{
			PlayerPrefs.SetFloat("knowhow_minFloors", PlayerPrefs.GetFloat("knowhow_minFloors", 0) + value);
		}
		else if(category == "Base Size")
		{
			PlayerPrefs.SetFloat("knowhow_baseSize", PlayerPrefs.GetFloat("knowhow_baseSize", 0) + value);
		}
		else if(category == "Luck Chance")
		{
			PlayerPrefs.SetFloat("knowhow_luckChance", PlayerPrefs.GetFloat("knowhow_luckChance", 0) + value);
		}
		else if(category == "Luck Multiplier")
		{
			PlayerPrefs.SetFloat("knowhow_luckMultiplier", PlayerPrefs.GetFloat("knowhow_luckMultiplier", 0) + value);
		}
		else if(category == "Time")
		{
			PlayerPrefs.SetFloat("knowhow_waitingTime", PlayerPrefs.GetFloat("knowhow_waitingTime", 0) + value);
		}
		else if(category == "Knowhow")
		{
			PlayerPrefs.SetFloat("knowhow_knowHowGain", PlayerPrefs.GetFloat("knowhow_knowHowGain", 0) + value);
		}
		else if(category == "Energy Boost")
		{
			// Energy Boost replaces the stored percentage instead of adding to it, so the data
			// holds absolute values. The toggle text is refreshed to show the new number.
			PlayerPrefs.SetFloat("knowhow_energyBoost", value);
			helper.blueprintManager.setEnergyChooser();
		}
		else if(category == "Energy")
		{
			PlayerPrefs.SetInt("knowhow_energy", PlayerPrefs.GetInt("knowhow_energy", 0) + (int)value);
			// buildings_left is set to the new cap, which fully refills energy. The build-timer
			// coroutine is stopped and blueprint timers are reset to match.
			PlayerPrefs.SetInt("buildings_left", helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0));
			helper.canvasManager.SetHeaderValue("buildings_left");

			if(helper.canvasManager.build_time_coroutine_active)
			{
				if(helper.canvasManager.cr_build_time != null)
				{
					helper.canvasManager.StopCoroutine(helper.canvasManager.cr_build_time);
				}
				helper.canvasManager.build_time_coroutine_active = false;
			}
			helper.blueprintManager.resetTime();
		}
		// Saving first keeps the running timers. The header and owned rows are then rebuilt, so
		// the new bonuses show.
		helper.blueprintManager.saveBlueprintsBeforeQuit();
		helper.blueprintManager.setUpgradesHeader();
		helper.blueprintManager.initializeBlueprints();
	}

	public void updateBuyButton()
	{
		// The button turns grey when the balance cannot pay the cost. This is only a visual cue,
		// since buyNext checks the balance again.
		if(!helper.checkBalance(cost, "Knowhow")) 
		{
			buyButton.GetComponent<Image>().color = new Color32(152,152,152,255);		
		}
		else
		{
			buyButton.GetComponent<Image>().color = new Color32(146,113,126,255);		
		}
	}

	void setGraphic()
	{		
		string iconGraphic = "dummy01";
		string folderName = "BlueprintIcons";		
		// The icon named in the data replaces the default, which is never used.
		iconGraphic = upgradeData.Graphic;

		Sprite sprite = helper.loadSprite(folderName, iconGraphic);
		image.GetComponent<Image>().sprite = sprite;
	}


}
