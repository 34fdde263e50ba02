/*
 * Computes and shows the outcome of a tower build. printResult sums citizens per floor, applies
 * random luck, energy and space multipliers, adds running totals to PlayerPrefs and stores the
 * results in the result_ fields. setContent then draws those fields into the rows. The fields are
 * the shared state between the two, so printResult or the five-argument setContent must run before
 * the one-argument overload shows floor figures. Floor rows are collected from menuContent's
 * children the first time content is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildResultMenu : MonoBehaviour
{
    public Helper2 helper;
    /// <summary>
    /// Rows whose names start with "Con", gathered by getAllEntries only while the list is empty;
    /// the last matching child ends up at index 0.
    /// </summary>
    public List<Transform> allFloorEntries;
    public Transform menuContent;
    public ScrollRect scrollRect;

    public Text text_result_floors;
    public Text text_result_citizens;
    public Text text_result_knowhow;
    public GameObject image_result_clover;
    public GameObject image_result_bolt;
    public GameObject image_result_bolt2;

    /// <summary>
    /// Floor count derived in printResult as (count - 1) / 10; rows whose index is at or above it
    /// are hidden.
    /// </summary>
    float result_floors;
    public double result_citizens;
    double result_luxuryCitizens;
    int result_knowhow;
    /// <summary>
    /// One {citizens, luck multiplier} pair per floor, with the high-society pair appended after
    /// the regular floors when there is one.
    /// </summary>
    List<double[]> result_details = new List<double[]>();

    void Start()
    {

    }

    /// <summary>
    /// Updates only the know-how figure and redraws with whatever floor results were stored
    /// earlier.
    /// </summary>
    public void setContent(int knowhow)
    {
        result_knowhow = knowhow;

        if (allFloorEntries.Count == 0)
        {
            getAllEntries();
        }

        setTexts();

        // Layout is rebuilt first so that normalizedPosition (0, 1), the top, applies to the new
        // content size.
        Canvas.ForceUpdateCanvases();
        scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    public void setContent(float floors, double citizens, double luxuryCitizens, int knowhow, List<double[]> result)
    {
        result_floors = floors;
        result_citizens = citizens;
        result_luxuryCitizens = luxuryCitizens;
        result_knowhow = knowhow;
        result_details = result;

        if (allFloorEntries.Count == 0)
        {
            getAllEntries();
        }

        setTexts();

        Canvas.ForceUpdateCanvases();
        scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    void getAllEntries()
    {
        print("BuildResult menuContent.childCount = " + menuContent.childCount);
        // Inserting each match at index 0 reverses child order: children Con_A, Con_B and Con_C
        // become the list C, B, A.
        for (int i = 0; i < menuContent.childCount; i++)
        {
            Transform child = menuContent.GetChild(i);
            if(child.name.StartsWith("Con"))
            {
                allFloorEntries.Insert(0,child);
            }
        }
    }

    void setTexts()
    {
        print("BuildResult setTexts");
        text_result_floors.text = result_floors + " Floors";
        text_result_citizens.text = helper.formMoney(result_citizens) + " Citizens";
        text_result_knowhow.text = result_knowhow + " Know-how";

        bool clovers = false;
        // A row shows only when its index is below result_floors, so 2.5 shows indices 0 to 2.
        // result_details needs an entry for each shown index.
        for (int i = allFloorEntries.Count - 1; i >= 0; i--)
        {
            if (i >= result_floors || result_floors == 0)
            {
                allFloorEntries[i].gameObject.SetActive(false);
            }
            else
            {
                allFloorEntries[i].gameObject.SetActive(true);
                Text[] texts = allFloorEntries[i].GetComponentsInChildren<Text>();
                texts[0].text = (i + 1).ToString();
                texts[1].text = helper.formMoney(result_details[i][0]) + " Citizens";

                // The eleventh row is relabelled "H" and shows the stored high-society citizens
                // instead of its result_details value.
                if (i == 10)
                {
                    texts[0].text = "H";
                    texts[1].text = helper.formMoney(result_luxuryCitizens) + " Citizens";
                }
                if(checkForClover(i, result_details[i][1]))
                {
                    clovers = true;
                }

            }
        }

        // The clover icon and luck sound appear if any visible row had a luck multiplier other
        // than 1.
        if(clovers)
        {
            image_result_clover.SetActive(true);
            helper.playSound("luck");
        }
        else
        {
            image_result_clover.SetActive(false);
        }

        if(helper.blueprintManager.energyUsed)
        {
            image_result_bolt.SetActive(true);
            image_result_bolt2.SetActive(true);
        }
        else
        {
            image_result_bolt.SetActive(false);
            image_result_bolt2.SetActive(false);
        }
    }

    /// <summary>
    /// Tints the row's first two images and toggles the third as a clover. Passing true also finds
    /// the inactive clover, which keeps its index stable. Any luck other than exactly 1 returns
    /// true.
    /// </summary>
    bool checkForClover(int position, double luck)
    {
        Image[] images = allFloorEntries[position].GetComponentsInChildren<Image>(true);
        if (luck == 1)
        {
            images[0].GetComponent<Image>().color = new Color32(255, 237, 191, 255);
            images[1].GetComponent<Image>().color = new Color32(255, 237, 191, 255);
            images[2].gameObject.SetActive(false);
            return false;
		}
		else
		{
			images[0].GetComponent<Image>().color = new Color32(255, 213, 105, 255);
			images[1].GetComponent<Image>().color = new Color32(255, 213, 105, 255);
			images[2].gameObject.SetActive(true);
            return true;
		}
    }

    /// <summary>
    /// floorList pairs a 1-based floor number with citizens; duplicate keys are summed so
    /// helpList[k] holds floor k+1. count is used only as (count - 1) / 10.
    /// </summary>
    public void printResult(List<KeyValuePair<int, int>> floorList, int count)
    {
        System.Random rnd = new System.Random();
        List<int> helpList = new List<int>();
        foreach(KeyValuePair<int,int> entry in floorList)
        {
            int pos = entry.Key - 1;
            // Existing slot gets the sum, e.g. entries (2,5) then (2,3) leave helpList[1] = 8.
            if(helpList.Count > pos)
            {
                int value = helpList[pos];
                helpList.RemoveAt(pos);
                helpList.Insert(pos, value+entry.Value);
            }
            else
            {
                // Insert needs pos to be at most helpList.Count, so new floor keys must arrive in
                // ascending order without gaps.
                helpList.Insert(pos, entry.Value);
            }
        }

        double floorResult = 0;
        double citizensResult = 0;
        List<double[]> citizenResults = new List<double[]>();
        // Global space multiplier, stored as a string and parsed with the current culture;
        // defaults to 1.
        double spaceModifier = Convert.ToDouble(PlayerPrefs.GetString("All tower space", "1"));
        double curSpaceModifier = 0;

        float energyMod = 1.0f;
        if (helper.blueprintManager.energyUsed)
        {
            // The boost is a percentage, so the default 25 adds 0.25. gameModeBonus is added
            // either way, but energyMod only applies when energy is used.
            energyMod += PlayerPrefs.GetFloat("knowhow_energyBoost", 25.0f) / 100;
        }
        energyMod += helper.canvasManager.gameModeBonus / 100;

        print("#build# helpList.Count = " + helpList.Count);
        for (int i = 0; i < helpList.Count; i++)
        {
            double value = helpList[i];
            int pos = i + 1;
            // Floors above 10 add their raw value to the high-society total before luck and
            // energy, and are still handled as ordinary floors below.
            if(pos > 10)
            {
                floorResult += value;
            }

            int luck = 1;
            // rnd.Next(0, 100) yields 0 to 99, so a luckChance of 5 gives a 15% chance of
            // multiplying by luckMultiplier truncated to int.
            if ((10 + helper.blueprintManager.luckChance) > rnd.Next(0, 100))
            {
                luck = (int)helper.blueprintManager.luckMultiplier;
                print("Got luckbonus");
            }
            value *= luck;
            if (helper.blueprintManager.energyUsed)
            {
                // The cast truncates: 7 citizens with energyMod 1.25 gives 8.75, stored as 8.
                value = (int)(value * energyMod);
            }

            string dataName = "rev_level_" + pos + "_citizens";
            float val = PlayerPrefs.GetFloat(dataName, 0);
            // Lifetime total per floor, recorded after luck and energy but before space
            // multipliers.
            PlayerPrefs.SetFloat(dataName, (float)(val + value));

            if (pos <= 10)
            {
                curSpaceModifier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_" + pos + "_space_multiplier", "1"));
            }
            else
            {
                curSpaceModifier = Convert.ToDouble(PlayerPrefs.GetString("rev_luxury_space_multiplier", "1"));
            }
            // Space multipliers scale only the reported result, e.g. 8 citizens with floor
            // multiplier 2 and global 1.5 gives 24.
            value = value * curSpaceModifier * spaceModifier;

            citizensResult += value;
            citizenResults.Add(new double[] { value, luck });

            dataName = "rev_maxLevel";
            float maxLevel = PlayerPrefs.GetFloat(dataName, 0);
            // Same on every pass: count 31 gives ceil(30 / 10) = 3. rev_maxLevel only grows.
            int curLevel = (int)Math.Ceiling((count - 1) / 10.0);
            if(curLevel > maxLevel)
            {
                PlayerPrefs.SetFloat(dataName, curLevel);
            }
        }

        // Runs only when floors above 10 contributed; it rolls its own luck and appends the
        // high-society row.
        if (floorResult > 0)
        {
            int luck = 1;
            if ((10 + helper.blueprintManager.luckChance) > rnd.Next(0, 100))
            {
                luck = (int)helper.blueprintManager.luckMultiplier;
                print("Got luckbonus");
            }
            floorResult *= luck;
            citizenResults.Add(new double[] { floorResult, luck });

            //Give Luxury Bonus
            if (Convert.ToDouble(PlayerPrefs.GetString("rev_luxury_citizens", "0")) == 0)
            {
                // The first high-society build stores the total and initialises the luxury entry;
                // later builds add to it.
                PlayerPrefs.SetString("rev_luxury_citizens", floorResult.ToString());
                helper.tower.initializeLuxuryEntry();
            }
            else
            {
                helper.luxuryEntry.addCitizens(floorResult);
            }

            if (helper.blueprintManager.energyUsed)
            {
                // Energy and luxury space are applied after the amount was credited, so they
                // change only the reported figure.
                floorResult = (int)(floorResult * energyMod);
            }

            floorResult = floorResult * helper.luxuryEntry.space;

            int highSocietyBuildings = PlayerPrefs.GetInt("statistics_highSocietyBuildings", 0) + 1;
            PlayerPrefs.SetInt("statistics_highSocietyBuildings", highSocietyBuildings);
            helper.dialogOutfit.checkForReward("highSociety", highSocietyBuildings);
        }

        // Float division keeps the fraction: count 25 gives 2.4, which setTexts turns into three
        // visible rows, while result_parts_total truncates to 2.
        result_floors = (count - 1) / 10.0f;
        result_citizens = citizensResult;
        result_luxuryCitizens = floorResult;
        result_details = citizenResults;

        helper.canvasManager.result_parts_total = (int)((count - 1) / 10.0f);

        print("#g# printResult2 with " + helper.canvasManager.result_parts_perfect + " / " + helper.canvasManager.result_parts_total);
    }
}
