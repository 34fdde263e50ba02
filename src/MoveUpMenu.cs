/*
 * Drives a panel for buying and spending MoveUp points, with all its state kept in PlayerPrefs
 * under the rev_moveUp keys. openMenu toggles the panel, and on opening setContent fills the
 * texts, computes the current price and grays out buttons the player can't use. Points are bought
 * with Expansion balance, at a price that multiplies by 100 per purchase, or three at a time for 1
 * Gold. Spending starts in clickedMoveUpButton, which shows a MoveUp button on every tower entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MoveUpMenu : MonoBehaviour
{
    public GameObject moveUpMenu;
    public Helper2 helper;
    public Image menuButton;
    public Text menuButtonText;
    /// <summary>
    /// Stays true after clickedMoveUpButton hides the panel, so the next openMenu call takes the
    /// closing branch and hides the tower buttons again.
    /// </summary>
    private bool menuOpen;
    public Text percentText, pointsText, priceText, priceSuffixText;
    public Button xpButton, goldButton, moveUpButton;
    /// <summary>
    /// Cached by setContent and reused by buyWithXP and updateXPBuyButton; it stays 0 until the
    /// menu has been opened once.
    /// </summary>
    private double price;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void openMenu()
    {
        if (!menuOpen)
        {
            moveUpMenu.SetActive(true);
            menuOpen = true;
            setContent();
        }
        else
        {
            moveUpMenu.SetActive(false);
            menuOpen = false;
            menuButton.color = new Color32(255, 255, 255, 255);
            // Closing also withdraws the per-tower MoveUp buttons after the menu button tint has
            // been reset.
            for (int i = 0; i < helper.tower.allTowerEntriesData.Count; i++)
            {
                TowerEntry tower = helper.tower.allTowerEntriesData[i];
                tower.button_MoveUp.SetActive(false);
            }
        }
    }

    public void clickedMoveUpButton()
    {
        // Nothing happens with zero or negative stored points.
        if (PlayerPrefs.GetInt("rev_moveUp_points", 0) <= 0) { return; }
        moveUpMenu.SetActive(false);
        menuButton.color = new Color32(184, 219, 124, 255);

        print("clickedMoveUpButton with " + helper.tower.allTowerEntriesData.Count);
        for (int i = 0; i < helper.tower.allTowerEntriesData.Count; i++)
        {
            TowerEntry tower = helper.tower.allTowerEntriesData[i];
            tower.button_MoveUp.SetActive(true);
        }
    }


    private void setContent()
    {
        float percent = PlayerPrefs.GetFloat("rev_moveUp_percent", 10f);
        percentText.text = "One MoveUp-Point will move " + percent + "% of\n your citizens from one floor to the floor above.";

        int points = PlayerPrefs.GetInt("rev_moveUp_points", 0);
        pointsText.text = points + " MoveUp points available";


        int alreadyBought = PlayerPrefs.GetInt("rev_moveUp_bought", 0);
        // The price is 10,000 times 100 raised to the number of XP purchases: 0 gives 10,000, 1
        // gives 1,000,000 and 2 gives 100,000,000. Mathf.Pow works in float before the result
        // widens to double.
        price = (10 * 1000) * Mathf.Pow(100f, alreadyBought);

        string price_string = helper.formMoney(price);
        string[] price_split = price_string.Split(' ');

        // When formMoney's text contains a space, the second space-separated part is shown as a
        // separate suffix; otherwise the suffix label is hidden.
        if (price_split.Length > 1)
        {
            priceSuffixText.gameObject.SetActive(true);
            priceSuffixText.text = price_split[1];
        } else
        {
            priceSuffixText.gameObject.SetActive(false);
        }

        priceText.text = "✪" + price_split[0];

        if (!helper.checkBalance(price, "Expansion"))
        {
            xpButton.image.sprite   = helper.loadSprite("misc", "button03_04_gray");
        } else
        {
            xpButton.image.sprite   = helper.loadSprite("misc", "button05_01");
        }

        if (!helper.checkBalance(1, "Gold"))
        {
            goldButton.image.sprite = helper.loadSprite("misc", "button03_04_gray");
        } else
        {
            goldButton.image.sprite = helper.loadSprite("misc", "button05_01");
        }

        if (points <= 0) {
            moveUpButton.image.sprite = helper.loadSprite("misc", "button03_04_gray");
        } else
        {
            moveUpButton.image.sprite = helper.loadSprite("misc", "button05_01");
        }


        // Mirrors the stored point count on the menu button itself.
        menuButtonText.text = "" + PlayerPrefs.GetInt("rev_moveUp_points", 0);
    }

    public void buyWithXP()
    {
        if (helper.checkBalance(price, "Expansion"))
        {
            print("Kann gekauft werden.");
            helper.playCashSound();
            helper.setBalance(-price,"Expansion");
            // Only XP purchases raise the bought count, so Gold purchases leave the price
            // unchanged.
            PlayerPrefs.SetInt("rev_moveUp_bought", PlayerPrefs.GetInt("rev_moveUp_bought", 0) + 1);
            PlayerPrefs.SetInt("rev_moveUp_points", PlayerPrefs.GetInt("rev_moveUp_points", 0) + 1);
            setContent();
        } else
        {
            print("Kann NICHT gekauft werden.");
        }
    }
    public void buyWithGold()
    {
        if (helper.checkBalance(1, "Gold"))
        {
            print("Kann gekauft werden.");
            helper.playCashSound();
            helper.setBalance(-1, "Gold");
            // One Gold gives three points, versus one point per XP purchase.
            PlayerPrefs.SetInt("rev_moveUp_points", PlayerPrefs.GetInt("rev_moveUp_points", 0) + 3);
            setContent();
        }
        else
        {
            print("Kann NICHT gekauft werden.");
        }
    }

    /// <summary>
    /// Re-checks against the cached price, so callers can refresh the button without rebuilding the
    /// whole panel.
    /// </summary>
    public void updateXPBuyButton()
    {
        if (!helper.checkBalance(price, "Expansion"))
        {
            xpButton.image.sprite = helper.loadSprite("misc", "button03_04_gray");
        }
        else
        {
            xpButton.image.sprite = helper.loadSprite("misc", "button05_01");
        }
    }

    public void updateGoldBuyButton()
    {
        if (!helper.checkBalance(1, "Gold"))
        {
            goldButton.image.sprite = helper.loadSprite("misc", "button03_04_gray");
        }
        else
        {
            goldButton.image.sprite = helper.loadSprite("misc", "button05_01");
        }
    }
}
