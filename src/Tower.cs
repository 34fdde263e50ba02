/*
 * Unity component that manages a menu of tower floor entries and basement entries. It finds the
 * child transforms by name prefix and shows, hides or fills each one from progress values stored
 * in PlayerPrefs ("rev_maxTower", "rev_maxLevel", "rev_maxBasement"). It then sums the per-second
 * income and loss of the owned entries for the header. Each side keeps two lists: one holds every
 * entry transform, the other holds only the components of owned entries, and the sums read only
 * the second list. Coroutines spread the per-entry work over frames, one entry per frame, and a
 * flag stops two quick-buy passes from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Security.Permissions;

public class Tower : MonoBehaviour
{
    public Helper2 helper;
    /// <summary>
    /// Filled by getAllTowerEntries in reverse sibling order, so index i is floor i+1
    /// (updateSingleTowerEntry reads floor-1). The init and update loops index positions 0 to 9, so
    /// at least ten Tower children must exist.
    /// </summary>
    public List<Transform> allTowerEntries;
    /// <summary>
    /// Components of owned floors only. initializeTowerEntries rebuilds the list, and
    /// updateTowerEntries and addTowerEntry append to it. Income, citizens, chargers and offline
    /// time all iterate this list.
    /// </summary>
    public List<TowerEntry> allTowerEntriesData;
    public Transform menuContent;
    public int highestLevel;
    public GameObject count1;
    public GameObject count10;
    public GameObject count25;
    public GameObject count100;
    public GameObject countMax;
    public GameObject basement;
    public List<Transform> allBasementEntries;
    public List<BasementEntry> allBasementEntriesData;
    /// <summary>
    /// Set by setCount: a positive count, -1 for "Max" or -2 for "Opt". updateTowerBuyButtons_light
    /// handles -1 differently from the other values.
    /// </summary>
    public int countButtonValue = 1;
    public GameObject infoUpgrades;
    public ScrollRect scrollRect;
    public RectTransform contentPanel;
    public RectTransform snapToItem;
    private float scrollPos;
    /// <summary>
    /// Written inside the floor loop of updateBalancePerSecond, so it keeps its previous value when
    /// there are no owned floors.
    /// </summary>
    public double sim_balancePerSecond;
    public Text text_mainCitizens;
    public TowerEntry toggledEntry;
    public BasementEntry toggledEntryB;
    public double currentBalancePerSecond;
    public double currentExpansionPerSecond;
    /// <summary>
    /// Floor income before basement losses; updateBasementLoss hands this value down the basement
    /// chain.
    /// </summary>
    public double pureBalancePerSecond;
    public double pureLossPerSecond;
    public GameObject luxuryEntry;
    public GameObject vipBoard;

    /// <summary>
    /// True while cr_quickBuy runs, so quickBuy ignores a second request until the current pass
    /// finishes.
    /// </summary>
    public bool quickBuy_active;
    public Text text_quickBuyKind;
    public RectTransform quickBuy_firstBase;

    /// <summary>
    /// The order is required: helper must be found before the luxury and basement setup use it.
    /// Each list must be collected before its init method indexes it. The balance is summed last
    /// because it reads the data lists that the init methods fill.
    /// </summary>
    void Start()
    {
        print("============== Tower Start =============");

        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        initializeLuxuryEntry();
        getAllTowerEntries();
        initializeTowerEntries();
        getAllBasementEntries();
        initializeBasementEntries();
        updateBalancePerSecond();
    }

    private void OnEnable()
    {
        // The VIP board appears only after the tutorial flag has been stored as 1.
        if(PlayerPrefs.GetInt("task_tutorialDone", 0) == 1)
        {
            vipBoard.SetActive(true);
        }
        else
        {
            vipBoard.SetActive(false);
        }
        // Deactivating the GameObject stops its coroutines, so a cr_quickBuy cut off midway would
        // leave the flag true. It is cleared here.
        quickBuy_active = false;
        
        text_quickBuyKind.text = string.Empty;
    }

    public void getAllTowerEntries()
    {
        // Walks the children from last to first and appends without clearing, so a second call
        // would add every floor twice.
        for(int i = menuContent.childCount - 1; i >= 0; i--)
        {
            Transform child = menuContent.GetChild(i);
            if (child.name.StartsWith("Tower"))
            {
                allTowerEntries.Add(child);
            }
        }
    }

    public void initializeTowerEntries()
    {
        // Read as floats with defaults 0 and 1, so a fresh save has one owned floor and no
        // unlockable one.
        float maxLevel = PlayerPrefs.GetFloat("rev_maxLevel", 0);
        float maxTower = PlayerPrefs.GetFloat("rev_maxTower", 1);

        allTowerEntriesData = new List<TowerEntry>();
        
        // Three bands. For maxTower 3 and maxLevel 5: indices 0–2 are owned (recorded and filled),
        // 3–4 are shown as unlockable, and 5–9 are hidden.
        for (int i = 0; i < 10; i++)
        {
            Transform child = allTowerEntries[i];
            if (i < maxTower)
            {   
                child.gameObject.SetActive(true);
                allTowerEntriesData.Add(child.GetComponent<TowerEntry>());
                child.GetComponent<TowerEntry>().setContent();
            }
            else if (i >= maxTower && i < maxLevel)
            {
                child.gameObject.SetActive(true);
                child.GetComponent<TowerEntry>().unlock_setContent();
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unlike initialization, this never hides entries above maxLevel. An owned floor that was
    /// inactive is activated and filled in full, while floors already visible only get
    /// updateContent.
    /// </summary>
    public void updateTowerEntries()
    {
        float maxLevel = PlayerPrefs.GetFloat("rev_maxLevel", 0);
        float maxTower = PlayerPrefs.GetFloat("rev_maxTower", 1);
        
        for (int i = 0; i < 10; i++)
        {
            Transform child = allTowerEntries[i];
            if (i < maxTower)
            {
                if(child.gameObject.active == false)
                {
                    child.gameObject.SetActive(true);
                    // The Contains check keeps a floor from being recorded twice when it was
                    // already added while inactive.
                    if (!allTowerEntriesData.Contains(child.GetComponent<TowerEntry>()))
                    {
                        allTowerEntriesData.Add(child.GetComponent<TowerEntry>());
                    }
                    child.GetComponent<TowerEntry>().setContent();
                }
                else
                {
                    child.GetComponent<TowerEntry>().updateContent();
                }
            }
            else if (i >= maxTower && i < maxLevel)
            {
                child.gameObject.SetActive(true);
                child.GetComponent<TowerEntry>().unlock_setContent();
            }
        }
        // The luxury entry is refreshed only while it is visible.
        if (luxuryEntry.activeSelf == true)
        {
            luxuryEntry.GetComponent<LuxuryEntry>().setContent();
        }
    }

    /// <summary>
    /// floor is 1-based, so floor 1 reads index 0. The early return covers calls made before the
    /// entries are collected. Floors above maxLevel are left untouched.
    /// </summary>
    public void updateSingleTowerEntry(int floor)
    {
        float maxLevel = PlayerPrefs.GetFloat("rev_maxLevel", 0);
        float maxTower = PlayerPrefs.GetFloat("rev_maxTower", 1);

        if (allTowerEntries.Count == 0)
        {
            return;
        }

        Transform towerEntry = allTowerEntries[floor - 1];
        
        if (floor <= maxTower)
        {
            towerEntry.GetComponent<TowerEntry>().updateContent();
        }
        else if (floor > maxTower && floor <= maxLevel)
        {
            towerEntry.GetComponent<TowerEntry>().unlock_setContent();
        }
    }

    /// <summary>
    /// Updates one owned floor per frame, so n floors take n frames.
    /// </summary>
    public IEnumerator updateTowerIncome()
    {
        for (int i = 0; i < allTowerEntriesData.Count; i++)
        {
            TowerEntry entry = allTowerEntriesData[i];
            entry.updateTowerIncome();
            yield return null;
        }
    }

    /// <summary>
    /// Yields after every entry, inactive ones too, so the pass always lasts allTowerEntries.Count
    /// frames.
    /// </summary>
    public IEnumerator updateTowerBuyButtons()
    {
        for (int i = 0; i < allTowerEntries.Count; i++)
        {
            Transform child = allTowerEntries[i];
            if (child.gameObject.active)
            {   
                child.GetComponent<TowerEntry>().updateBuyButton();
            }
            yield return null;
        }
    }

    public IEnumerator updateTowerBuyButtons_light()
    {
        for (int i = 0; i < allTowerEntries.Count; i++)
        {
            Transform child = allTowerEntries[i];
            if (child.gameObject.active)
            {
                // With the "Max" count (-1) each button gets the full updateBuyButton; every other
                // count uses the light variant.
                if(countButtonValue == -1)
                {
                    child.GetComponent<TowerEntry>().updateBuyButton();
                }
                else
                {
                    child.GetComponent<TowerEntry>().updateBuyButton_light();
                }
            }
            yield return null;
        }
    }

    public void changeBuyButtonsWithMultiplier()
    {
        for(int i = 0; i < allTowerEntries.Count; i++)
        {
            Transform child = allTowerEntries[i];
            if (child.gameObject.active)
            {
                child.GetComponent<TowerEntry>().changeBuyButtonWithMultiplier();
            }
        }
    }

    /// <summary>
    /// Maps "Max" to -1 and "Opt" to -2, and parses any other text. Int32.Parse throws on
    /// non-numeric text, which leaves both the value and the helper flags unchanged. The flags tell
    /// helper to refresh the dollar and expansion buttons.
    /// </summary>
    public void setCount(string countString)
    {
        if(countString == "Max")
        {
            countButtonValue = -1;
        }
        else if(countString == "Opt")
        {
            countButtonValue = -2;
        }
        else
        {
            countButtonValue = Int32.Parse(countString);
        }
        helper.updateDollarButtons = true;
        helper.updateExpansionButtons = true;
    }

    public void updateInfoOnUpgradesButton(bool value)
    {
        infoUpgrades.active = value;
    }
    
    /// <summary>
    /// Net income = owned floor incomes minus owned basement losses. For example, floors of 100 and
    /// 50 with a basement loss of 30 give pure 150, loss 30 and current 120, which is the value
    /// shown in the header.
    /// </summary>
    public void updateBalancePerSecond()
    {
        
        double bps = 0;
        // Floor incomes
        for (int i = 0; i < allTowerEntriesData.Count; i++)
        {
            TowerEntry floor = allTowerEntriesData[i];
            bps += floor.incomePerSecond;
            // Caps the running sum below double.MaxValue. An addition that overflows to infinity
            // also passes this comparison and is set back to the cap. Losses are not capped.
            if (bps > 9.99999e+305)
            {
                bps = 9.99999e+305;
            }
            sim_balancePerSecond = bps;
        }

        double lps = 0;
        // Basement losses
        for (int i = 0; i < allBasementEntriesData.Count; i++)
        {
            BasementEntry basement = allBasementEntriesData[i];
            lps += basement.lossPerSecond;
        }

        pureBalancePerSecond = bps;
        pureLossPerSecond = lps;

        currentBalancePerSecond = bps - lps;

        helper.canvasManager.setHeaderValue("balancePerSecond", bps - lps);
    }

    /// <summary>
    /// Below ten floors and below maxLevel, the entry at index maxTower is shown as unlockable and
    /// the entry at maxTower-1 is recorded as owned. For example, maxTower 4 shows index 4 and
    /// records index 3, which is floor 4. At exactly ten, the tenth entry is filled as owned and
    /// recorded.
    /// </summary>
    public void addTowerEntry()
    {
        float maxLevel = PlayerPrefs.GetFloat("rev_maxLevel", 0);
        float maxTower = PlayerPrefs.GetFloat("rev_maxTower", 1);

        if(maxTower < 10 && maxTower < maxLevel)
        {
            Transform newT = allTowerEntries[(int)maxTower];
            newT.gameObject.SetActive(true);
            newT.GetComponent<TowerEntry>().unlock_setContent();
            allTowerEntriesData.Add(allTowerEntries[(int)maxTower - 1].GetComponent<TowerEntry>());
        }
        else if(maxTower == 10)
        {
            Transform lastT = allTowerEntries[(int)maxTower - 1];
            lastT.gameObject.SetActive(true);
            lastT.GetComponent<TowerEntry>().setContent();
            allTowerEntriesData.Add(allTowerEntries[(int)maxTower - 1].GetComponent<TowerEntry>());
        }
    }

    /// <summary>
    /// Sums citizens over owned floors only and stores the total as a string. The sum is then
    /// passed to the achievement check and formatted for the population label.
    /// </summary>
    public void countCitizens()
    {
        double citizens = 0;
        for(int i = 0; i < allTowerEntriesData.Count; i++)
        {
            TowerEntry floor = allTowerEntriesData[i];
            citizens += floor.citizens;
        }

        // Save the citizens into the prefs
        PlayerPrefs.SetString("rev_sum_citizens", citizens.ToString());

        // The achievement call runs only while the stored citizen achievement level is below 8.
        if(helper.googleManager.ach_citizens < 8)
        {
            helper.googleManager.achievement_citizens(citizens);
        }

        string save = helper.formMoney(citizens);
        if (citizens < 1000000)
        {
            // Below one million, the dots in the formatted number are swapped for commas.
            save = save.Replace(".", ",");
        }
        text_mainCitizens.text = "POP. " + save;
    }

    public void setFloorTimeAfterOffline()
    {
        // Lets each owned floor adjust its own timing after the game was offline.
        for (int i = 0; i < allTowerEntriesData.Count; i++)
        {
            TowerEntry floor = allTowerEntriesData[i];
            floor.setTimeAfterOffline();
        }
    }

    public void getAllBasementEntries()
    {
        // Unlike the tower list, basement children are collected in forward sibling order.
        for (int i = 0; i < basement.transform.childCount; i++)
        {
            Transform child = basement.transform.GetChild(i);
            if (child.name.StartsWith("Base"))
            {
                allBasementEntries.Add(child);
            }
        }
    }

    public void initializeBasementEntries()
    {   
        // Bands for maxBasement 2: indices 0–1 are owned, index 2 alone is unlockable, and the
        // rest are hidden. Only one next basement is ever offered, unlike the tower's maxLevel
        // range.
        float maxBasement = PlayerPrefs.GetFloat("rev_maxBasement", 0);

        for (int i = 0; i < allBasementEntries.Count; i++)
        {
            Transform child = allBasementEntries[i];
            if (i < maxBasement)
            {   
                child.gameObject.SetActive(true);
                allBasementEntriesData.Add(child.GetComponent<BasementEntry>());
                child.GetComponent<BasementEntry>().setContent();
            }
            else if (i == maxBasement)
            {
                child.gameObject.SetActive(true);
                child.GetComponent<BasementEntry>().unlock_setContent();
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        // Asks helper to recompute the expansion rate now that the owned basement list is filled.
        helper.updateExpansionPerSecond = true;
    }

    /// <summary>
    /// Refreshes content only. Visibility is left to initializeBasementEntries and
    /// addBasementEntry.
    /// </summary>
    public void updateBasementEntries()
    {
        float maxBasement = PlayerPrefs.GetFloat("rev_maxBasement", 0);
        for (int i = 0; i < allBasementEntries.Count; i++)
        {
            Transform child = allBasementEntries[i];
            if (i < maxBasement)
            {
                child.GetComponent<BasementEntry>().updateContent();
            }
            else if (i == maxBasement)
            {
                child.GetComponent<BasementEntry>().unlock_setContent();
            }
        }
    }

    public void addBasementEntry()
    {
        float maxBasement = PlayerPrefs.GetFloat("rev_maxBasement", 0);
        // While unlocked basements remain, the entry at index maxBasement is shown as unlockable
        // and the one at maxBasement-1 is recorded. For example, maxBasement 3 shows index 3 and
        // records index 2. Once every basement is owned, the last one is filled and recorded
        // instead.
        if(maxBasement < allBasementEntries.Count)
        {   
            Transform newT = allBasementEntries[(int)maxBasement];
            newT.gameObject.SetActive(true);
            newT.GetComponent<BasementEntry>().unlock_setContent();
            allBasementEntriesData.Add(allBasementEntries[(int)maxBasement - 1].GetComponent<BasementEntry>());
        }
        else
        {
            Transform lastT = allBasementEntries[(int)maxBasement - 1];
            lastT.gameObject.SetActive(true);
            lastT.GetComponent<BasementEntry>().setContent();
            allBasementEntriesData.Add(allBasementEntries[(int)maxBasement - 1].GetComponent<BasementEntry>());
        }
    }

    /// <summary>
    /// Updates one owned basement per frame.
    /// </summary>
    public IEnumerator updateBasementIncome()
    {
        for (int i = 0; i < allBasementEntriesData.Count; i++)
        {
            BasementEntry entry = allBasementEntriesData[i];
            entry.updateBasementIncome();
            yield return null;
        }
    }
    /// <summary>
    /// Yields after every basement, active or not.
    /// </summary>
    public IEnumerator updateBasementBuyButtons()
    {
        for (int i = 0; i < allBasementEntries.Count; i++)
        {
            Transform child = allBasementEntries[i];
            if (child.gameObject.active)
            {   
                child.GetComponent<BasementEntry>().updateBuyButton();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Each owned basement gets the balance left after the losses of those before it. For example,
    /// with a pure balance of 1000 and a loss of 200 at index 0, index 1 checks against 800.
    /// </summary>
    public void updateBasementLoss()
    {
        float maxBasement = PlayerPrefs.GetFloat("rev_maxBasement", 0);
        double save = pureBalancePerSecond;
        for (int i = 0; i < allBasementEntries.Count; i++)
        {
            Transform child = allBasementEntries[i];
            if (i < maxBasement)
            {
                child.GetComponent<BasementEntry>().checkLoss(save);
                save -= child.GetComponent<BasementEntry>().lossPerSecond;
            }
        }
    }

    public void showHideBasement()
    {
        basement.active = !basement.active;
    }

    /// <summary>
    /// Sums owned basement incomes into the expansion rate shown in the header.
    /// </summary>
    public void updateExpansionPerSecond()
    {
        double bps = 0;
        for (int i = 0; i < allBasementEntriesData.Count; i++)
        {
            BasementEntry basement = allBasementEntriesData[i];
            bps += basement.incomePerSecond;
        }

        currentExpansionPerSecond = bps;
        helper.canvasManager.setHeaderValue("expansionPerSecond", bps);
    }

    public void setBasementTimeAfterOffline()
    {
        for (int i = 0; i < allBasementEntriesData.Count; i++)
        {
            BasementEntry basement = allBasementEntriesData[i];
            basement.setTimeAfterOffline();
        }
    }

    /// <summary>
    /// The first min(bases, 10) charger slots go to basements from data index 9 downward, so bases
    /// 3 covers 9, 8 and 7. Slots 11 and up go to owned floors from index 0 upward, so bases 12
    /// adds tower indices 0 and 1. This needs ten owned basements.
    /// </summary>
    public void setChargerForBases(int bases, int boost)
    {
        print("Start charger for " + bases + " bases with turbo " + boost);

        for (int i = 1; i <= Math.Min(bases, 10); i++)
        {
            int basement = 10 - i;
            BasementEntry basementEntry = allBasementEntriesData[basement];
            basementEntry.setChargerForBase(boost);
        }

        if (bases > 10)
        {
            for(int i = 11; i <= bases; i++)
            {
                int tower = i - 11;
                TowerEntry tEntry = allTowerEntriesData[tower];
                tEntry.setChargerForFloor(boost);
            }
        }
    }

    /// <summary>
    /// Uses the same numbering as setChargerForBases: numbers 1–10 map to basement index 10-n (1→9,
    /// 10→0), and 11 and up map to tower index n-11.
    /// </summary>
    public void prepareChargerForBases(int basement, bool selected)
    {
        if (basement <= 10)
        {
            int basementPos = 10 - basement;
            BasementEntry basementEntry = allBasementEntriesData[basementPos];
            basementEntry.prepareChargerForBase(selected);
        }
        else
        {   
            int towerPos = basement - 11;
            TowerEntry tEntry = allTowerEntriesData[towerPos];
            tEntry.prepareChargerForFloor(selected);
        }
    }

    public void snapToBase()
    {
        print("snapToBase");

        // Forces a layout pass so the positions read below reflect the current layout.
        Canvas.ForceUpdateCanvases();
        // Moves the content panel so snapToItem lines up with the scroll rect origin, shifted
        // vertically by one and a half item heights.
        contentPanel.anchoredPosition =
            (Vector2)scrollRect.transform.InverseTransformPoint(contentPanel.position)
            - ((Vector2)scrollRect.transform.InverseTransformPoint(snapToItem.position)
            + new Vector2(0f, -snapToItem.sizeDelta.y * 1.5f));    
    }

    public void initializeLuxuryEntry()
    {
        double luxury = Convert.ToDouble(PlayerPrefs.GetString("rev_luxury_citizens", "0"));

        if (luxury > 0)
        {
            luxuryEntry.SetActive(true);
            luxuryEntry.GetComponent<LuxuryEntry>().setContent();
            // The High Society hint is shown while its flag is still 0.
            if (PlayerPrefs.GetInt("hint_gotHighSociety", 0) == 0)
            {
                helper.tutorialManager.showHint("highSociety");
            }
        }
        else
        {
            luxuryEntry.SetActive(false);
        }
    }

    /// <summary>
    /// Only active floors get their tween restart flag.
    /// </summary>
    public void restartAllTimeTweens()
    {
        for(int i = 0; i < allTowerEntries.Count; i++)
        {
            Transform child = allTowerEntries[i];
            if (child.gameObject.active)
            {
                child.GetComponent<TowerEntry>().restartTween = true;
            }
        }
    }

    public void startAllShimmer()
    {
        for (int i = 0; i < allTowerEntries.Count; i++)
        {
            Transform child = allTowerEntries[i];
            if (child.gameObject.active)
            {
                child.GetComponent<TowerEntry>().playShimmerAnimation();
            }
        }
    }

    /// <summary>
    /// Starts a pass only if none is running.
    /// </summary>
    public void quickBuy()
    {
        if (quickBuy_active == false)
        {
            StartCoroutine(cr_quickBuy());
        }
    }

    /// <summary>
    /// Walks the floors first and then the basements, one entry per frame. An entry at level 0 is
    /// unlocked first. The second check is separate rather than an else, so if the unlock raises
    /// the level, the same pass also buys its next upgrade. The flag is cleared only after both
    /// loops finish.
    /// </summary>
    public IEnumerator cr_quickBuy()
    {
        quickBuy_active = true;
        helper.playCashSound();

        for (int i = 0; i < allTowerEntries.Count; i++)
        {
            Transform child = allTowerEntries[i];
            if (child.gameObject.active)
            {
                TowerEntry tEntry = child.GetComponent<TowerEntry>();
                if (tEntry.upgradeLevel == 0)
                {
                    tEntry.unlock_buy();
                }
                if (tEntry.upgradeLevel > 0)
                {
                    child.GetComponent<TowerEntry>().buyNext();
                }
            }
            yield return null;
        }

        for (int i = 0; i < allBasementEntries.Count; i++)
        {
            Transform child = allBasementEntries[i];
            if (child.gameObject.active)
            {
                BasementEntry bEntry = child.GetComponent<BasementEntry>();
                if (bEntry.upgradeLevel == 0)
                {
                    bEntry.unlock_buy();
                }
                if (bEntry.upgradeLevel > 0)
                {
                    child.GetComponent<BasementEntry>().buyNext();
                }
            }
            yield return null;
        }
        quickBuy_active = false;
    }

    /// <summary>
    /// Polls endlessly at helper.opt_delay_05. It shows "B" while the top corner of the first base
    /// is above y 300 and "T" while it is below. The text is written only when the state changes,
    /// and exactly 300 changes nothing.
    /// </summary>
    private IEnumerator cr_quickBuy_position()
    {
        string pos = string.Empty;
        Vector3[] v = new Vector3[4];

        while (true)
        {
            yield return helper.opt_delay_05;
            v = new Vector3[4];
            quickBuy_firstBase.GetComponent<RectTransform>().GetWorldCorners(v);
            // Takes the highest of the four world-space corners so the rect's top edge decides the
            // state.
            float maxY = Mathf.Max(new float[] { v[0].y, v[1].y, v[2].y, v[3].y });

            if (maxY > 300 && pos != "B")
            {
                pos = "B";
                text_quickBuyKind.text = pos;
            }

            if (maxY < 300 && pos != "T")
            {
                pos = "T";
                text_quickBuyKind.text = pos;
            }
        }
    }

    /// <summary>
    /// Counts the visible corners of the gameobjects RectTransform component from the perspective of the supplied camera.
    /// </summary>
    /// <param name="camera">The camera to view the gameobject</param>
    /// <returns>The number of corners of the content panel that are visible to the camera</returns>
    private int CountCornersVisibleFrom(RectTransform rectTransform, Camera camera)
    {
        // Screen.width and Screen.height would be your x2 and y2 (bottom right of your window). REMEMBER, the origin for the screen coords are in the BOTTOM left, NOT top left
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height); // Screen space bounds (assumes camera renders across the entire screen)
        Vector3[] objectCorners = new Vector3[4];
        rectTransform.GetWorldCorners(objectCorners);
        print(camera);
        print(camera.name); // for DEBUGging
        /*
        [0] = bottom left corner
        [1] = top left corner
        [2] = top right corner
        [3] = bottom right corner 
        */
        int visibleCorners = 0;
        Vector3 tempScreenSpaceCorner; // Cached
        // Rect.Contains uses only the x and y of the converted point, so the result is 0 to 4, and
        // 4 means the whole rect lies on screen.
        for (var i = 0; i < objectCorners.Length; i++) // For each corner in rectTransform
        {
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]); // Transform world space position of corner to screen space
            if (screenBounds.Contains(tempScreenSpaceCorner)) // If the corner is inside the screen
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }
}
