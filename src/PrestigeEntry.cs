/*
 * Shows one prestige upgrade in the list and buys it. setContent sets the cost to the data Cost
 * times helper.gInvestorMod and fills the texts, cost label and icon. buyNextCheck asks for
 * confirmation through the prestige dialog when the cost is above a fifth of the current
 * investors, unless settings_prestige is set. buyNext charges the balance, sets the
 * rev_prestige_<Name>_bought flag that Prestige serialises, applies the reward to the global
 * multiplier prefs and hands the row to prestige.addSinglePrestigeUpgrade. Helper2 is looked up on
 * the "GameManager" object whenever it is still null.
 */
using UnityEngine;
using System;
using GameDataEditor;
using UnityEngine.UI;
using DG.Tweening;


public class PrestigeEntry : MonoBehaviour
{
    public Helper2 helper;

    public Text text_name;
    public Text text_description;
    public Text text_costValue;
    public Text text_costUnit;
    public Image image;

    public Button buyButton;

    public GDErevPrestigeUpgradesData upgradeData;
    /// <summary>
    /// Cost after gInvestorMod is applied, set in setContent; every balance check and charge uses
    /// this value.
    /// </summary>
    double cost;
    /// <summary>
    /// Gates the investors flag counter decrement in buyNext; setContent sets it to true.
    /// </summary>
    bool buyable = true;

    // Use this for initialization
    void Start()
    {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }

    public void setContent(GDErevPrestigeUpgradesData data)
    {
        if (helper == null)
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();

        this.upgradeData = data;
        // For example, Cost "500" with gInvestorMod 2 gives 1000. Cost is parsed with the current
        // culture.
        this.cost = double.Parse(upgradeData.Cost) * helper.gInvestorMod;
        buyable = true;

        text_name.text = upgradeData.Name;
        text_description.text = upgradeData.Description;

        //Aasee fix
        if (helper.gInvestorLossMod > 1)
            text_description.text = upgradeData.Description.Replace("1000", "3333"); ;

        setBuyButton();
        setGraphic();
    }

    public void setBuyButton()
    {
        if (helper == null)
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();

        // The formatted amount is split at spaces: a result such as "1.5 M" shows "1.5" as the
        // value and "M" as the unit, and a result without a space hides the unit label.
        string costString = helper.formMoney(cost);
        string[] costStringParts = costString.Split(' ');
        string costValuePart = costStringParts[0];
        if (costStringParts.Length > 1)
        {
            text_costUnit.gameObject.SetActive(true);
            text_costUnit.text = costStringParts[1];
        }
        else
        {
            text_costUnit.gameObject.SetActive(false);
        }
        text_costValue.text = costValuePart;

        updateBuyButton();
    }

    //dialog bestätigen
    public void buyNextCheck()
    {
        if (helper.checkBalance(cost, "Prestige"))
        {
            double investorenCurrent = (System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0")));
            // Threshold example: 5000 current investors give 1000, so a cost of 1500 opens the
            // dialog unless settings_prestige is non-zero.
            double prestigePercentage = investorenCurrent / 5;

            if (cost > prestigePercentage && PlayerPrefs.GetInt("settings_prestige", 0) == 0)
            {
                // The dialog gets this entry and calls buyNext once the player confirms.
                helper.prestige.showMoreThan10Dialog(this);	//dialog öffnen und wenn bestätigt buyNext ausführen
            }
            else
            {
                buyNext();
            }
        }
        else
        {
            print("Kann NICHT gekauft werden.");
        }
    }

    //button
    public void buyNext()
    {
        print("Button für " + upgradeData.Name + " wurde gedrückt.");
        // The balance is checked again because buyNext can also be reached from the dialog or
        // quickBuy.
        if (helper.checkBalance(cost, "Prestige"))
        {
            print("Kann gekauft werden.");
            helper.playCashSound();
            helper.setBalance(-cost, "Prestige");
            if (buyable)
                helper.flagManager.setFlagCounter("investors", -1);

            // This key matches the one Prestige.resetKeepExtra reads, so the purchase is kept in
            // the serialised player state.
            PlayerPrefs.SetInt("rev_prestige_" + upgradeData.Name + "_bought", 1);
            giveReward();
            helper.analytics.logEvent_progress("prestige", upgradeData.Name);
            helper.prestige.addSinglePrestigeUpgrade(this.transform, upgradeData);
        }
        else
        {
            print("Kann NICHT gekauft werden.");
        }
    }

    /// <summary>
    /// Value is parsed with the current culture and Loss with the invariant culture, scaled by
    /// gInvestorLossMod. "Allboost" and "Base" multiply the stored strings in place: "All tower
    /// rent" of "2" with Value 1.5 becomes "3". "Bonus" adds the truncated Value to
    /// prestige_bonus_temp, and a category that matches none of them changes nothing.
    /// </summary>
    void giveReward()
    {
        print("Give prestige reward for " + upgradeData.Name);
        string rewardCategory = upgradeData.Category;
        float rewardValue = float.Parse(upgradeData.Value);
        float rewardLoss = float.Parse(upgradeData.Loss, System.Globalization.CultureInfo.InvariantCulture) * helper.gInvestorLossMod;

        if (rewardCategory == "Allboost")
        {
            PlayerPrefs.SetString("All tower rent", (Convert.ToDouble(PlayerPrefs.GetString("All tower rent", "1")) * rewardValue).ToString());
            PlayerPrefs.SetString("All basement expansion", (Convert.ToDouble(PlayerPrefs.GetString("All basement expansion", "1")) * rewardValue).ToString());

            helper.prestige.updatePrestigeBonus(); //update to real values
        }

        if (rewardCategory == "Bonus")
        {
            //Bonuspunkte
            PlayerPrefs.SetInt("prestige_bonus_temp", PlayerPrefs.GetInt("prestige_bonus_temp", 0) + (int)rewardValue);

            helper.prestige.updatePrestigeBonus();
        }

        if (rewardCategory == "Base")
        {
            PlayerPrefs.SetString("All tower rent", (Convert.ToDouble(PlayerPrefs.GetString("All tower rent", "1")) * rewardValue).ToString());
            PlayerPrefs.SetString("All basement expansion", (Convert.ToDouble(PlayerPrefs.GetString("All basement expansion", "1")) * rewardValue).ToString());
            PlayerPrefs.SetString("All basement loss growth", (Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth", "1")) * rewardLoss).ToString());

            helper.prestige.updatePrestigeBonus();
            // A basement loss refresh is requested only when settings_baseLoss is 0.
            if (PlayerPrefs.GetInt("settings_baseLoss", 0) == 0)
                helper.updateBasementLoss = true;
        }
    }

    /// <summary>
    /// Tints the button by affordability, and sets the "more" and "investors" flags only when the
    /// cost can be paid.
    /// </summary>
    public void updateBuyButton()
    {
        if (helper.checkBalance(cost, "Prestige"))
        {
            buyButton.GetComponent<Image>().color = new Color32(146, 113, 126, 255);
            helper.flagManager.setFlag("more");
            helper.flagManager.setFlag("investors");
        }
        else
        {
            buyButton.GetComponent<Image>().color = new Color32(152, 152, 152, 255);

        }
    }

    void setGraphic()
    {
        string name = "dummy01";
        string path = "PrestigeIcons";
        // The sprite comes from the PrestigeIcons path, named by the upgrade's Graphic field.
        name = upgradeData.Graphic;
        Sprite sprite = helper.loadSprite(path, name);
        image.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Calls buyNext directly, so the confirmation dialog in buyNextCheck is skipped.
    /// </summary>
    public void quickBuy()
    {
        print("Try quickBuy for " + upgradeData.Name);
        this.buyNext();
    }
}
