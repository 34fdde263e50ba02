/*
 * Shows one purchasable tower upgrade. setContent prices it with the global upgrade modifier and
 * draws name, description, price and icon. buyNext charges dollars, records the purchase and
 * applies the reward to a floor, to the high-society entry or to a stored multiplier. It then
 * advances tutorial and task progress. buyable holds the affordability last reported to the
 * "buildings" flag counter, which keeps the counter balanced across updates and purchases.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class BuildingEntry : MonoBehaviour
{
    public Helper2 helper;

    public Text text_name;
    public Text text_description;
    public Text text_costValue;
    public Text text_costUnit;
    public Image image;
    public Button buyButton;

    /// <summary>
    /// Reset to false by setContent and changed only by updateBuyButton.
    /// </summary>
    bool buyable = false;
    public GameDataEditor.GDErevBuildingUpgradesData upgradeData;
    public double cost;

    public double sim_efficiencyValue;
    public double sim_wait;

    void Start()
    {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }

    public void setContent(GameDataEditor.GDErevBuildingUpgradesData data)
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        buyable = false;
        upgradeData = data;
        // The cost string is parsed with the current culture, then scaled by the global upgrade
        // modifier.
        cost = Double.Parse(upgradeData.Cost) * helper.gUpgradeMod;

        text_name.text = upgradeData.Name;
        text_description.text = getDescription();
        setBuyButton();
        setGraphic();
    }

    public void setBuyButton()
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        // The first part is the number; an optional second part is the unit, cut to 20 characters
        // plus a period.
        string[] result = helper.formMoney(cost).Split(new char[] { ' ' });
        string realValue = result[0];
        if (result.Length > 1)
        {
            string realUnit = result[1];
            if (realUnit.Length > 20)
            {
                realUnit = realUnit.Substring(0, 20) + ".";
            }
            text_costUnit.gameObject.SetActive(true);
            text_costUnit.text = realUnit;
        }
        else
        {
            text_costUnit.gameObject.SetActive(false);
        }
        text_costValue.text = "$" + realValue;

        if (!helper.checkBalance(cost, "Dollar"))
        {
            buyButton.image.sprite = helper.loadSprite("misc", "button03_04_gray");
        }
        else
        {
            buyButton.image.sprite = helper.loadSprite("misc", "button06_02");
        }
    }

    public void buyNext()
    {
        if (helper.checkBalance(cost, "Dollar"))
        {
            helper.playCashSound();
            helper.setBalance(-cost, "Dollar");
            helper.setBalance(1, "Expansion");

            // Only an entry counted as affordable added to the flag counter, so only then is it
            // taken back.
            if (buyable)
            {
                helper.flagManager.setFlagCounter("buildings", -1);
            }

            PlayerPrefs.SetInt("rev_building_" + upgradeData.Id + "_bought", 1);

            giveReward();
            helper.menuRevamp.addSingleBuildingUpgrade(transform, upgradeData);

            helper.counterManager.setBuildings(true, 1);

            // Tutorial progress counts only while hints remain and three or fewer buildings exist.
            if (!helper.gotAllHints)
            {
                if (helper.counterManager.cur_buildings <= 3)
                {
                    if (helper.taskManager.ready)
                    {
                        if (helper.taskManager.currentTask.name == "task_upgrade01")
                        {
                            helper.taskManager.progressTask(1);
                        }
                    }
                }
            }

            if(helper.taskManagerReal.currentTask.kind == "upgrade_tower")
            {
                helper.taskManagerReal.progressTask(1);
            }

        }
        else
        {

        }
    }

    /// <summary>
    /// Level 11 goes to the high-society entry, and levels up to rev_maxTower to an existing floor.
    /// Higher levels store a multiplier and unlock the floor once rev_maxLevel reaches it.
    /// </summary>
    void giveReward()
    {
        float maxValueTower = PlayerPrefs.GetFloat("rev_maxTower", 1);
        if (upgradeData.Level == 11)
        {
            helper.luxuryEntry.GetComponent<LuxuryEntry>().giveUpgradeReward(upgradeData.Kind, float.Parse(upgradeData.Value, CultureInfo.InvariantCulture));
        }
        else if (upgradeData.Level <= maxValueTower)
        {
            // Level is 1-based, so level 3 maps to allTowerEntries[2].
            Transform entry = helper.tower.allTowerEntries[upgradeData.Level-1];
            entry.GetComponent<TowerEntry>().giveUpgradeReward(upgradeData.Kind, float.Parse(upgradeData.Value, CultureInfo.InvariantCulture));
        }
        else
        {
            giveRewardLater();
            float maxValue = PlayerPrefs.GetFloat("rev_maxLevel", 0);
            if (upgradeData.Level <= maxValue)
            {
                Transform entry = helper.tower.allTowerEntries[upgradeData.Level - 1];
                entry.GetComponent<TowerEntry>().unlock_setContent();
            }
        }
    }

    /// <summary>
    /// Compounds the stored multiplier, e.g. rev_level_5_space_multiplier: stored 1.5 times value 2
    /// gives 3, which printResult reads for that floor.
    /// </summary>
    void giveRewardLater()
    {
        string key = "rev_level_" + upgradeData.Level + "_" + upgradeData.Kind.ToLower() + "_multiplier";
        float value = float.Parse(PlayerPrefs.GetString(key, "1"));
        PlayerPrefs.SetString(key, (value* float.Parse(upgradeData.Value, CultureInfo.InvariantCulture)).ToString());
    }

    string getDescription()
    {
        if (upgradeData.Level == 11)
        {
            return "High Society space x" + upgradeData.Value;
        }
        else
        {
            return "Floor " + upgradeData.Level + " " + upgradeData.Kind.ToLower() + " x" + upgradeData.Value;
        }
    }

    /// <summary>
    /// Acts only when affordability changes, so the flag counter moves once per transition however
    /// often this runs.
    /// </summary>
    public void updateBuyButton()
    {
        bool buyableNow = helper.checkBalance(cost, "Dollar");
        if (buyableNow != buyable)
        {
            buyable = buyableNow;

            if (!buyableNow)
            {
                buyButton.image.sprite = helper.loadSprite("misc", "button03_04_gray");
                helper.flagManager.setFlagCounter("buildings", -1);
            }
            else
            {
                buyButton.image.sprite = helper.loadSprite("misc", "button06_02");
                helper.flagManager.setFlagCounter("buildings", 1);
            }
        }
    }

    /// <summary>
    /// The initial values are overwritten; icons come from TowerIcons, named by the data's Graphic.
    /// </summary>
    void setGraphic()
    {
        string graphic = "dummy01";
        string path = "UpgradeIcons/";
        graphic = upgradeData.Graphic;
        path = "TowerIcons";
        Sprite sprite = helper.loadSprite(path, graphic);
        image.GetComponent<Image>().sprite = sprite;
    }

    public void quickBuy()
    {
        buyNext();
    }
}
