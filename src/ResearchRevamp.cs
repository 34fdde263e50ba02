/*
 * Drives the research menu: research definitions come from the GDE manager, and the rows under
 * menuContent whose names start with "Research" are filled from the front of a queue. Rows left
 * without data are hidden. Start must set the boost, header, row list and row contents in that
 * order. Later calls fan out over the active rows to save progress, refresh outputs, buttons and
 * offline progress, or move researchers. A separate copy of the full list backs the full quick
 * buy, which spends "Expansion" balance to unlock and finish researches, applies their typed
 * rewards through PlayerPrefs, and then rebuilds the queue and rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Linq; 
using GameDataEditor;
using DG.Tweening;

public class ResearchRevamp : MonoBehaviour
{

    public Helper2 helper;

    public GDEManager gdeManager;

    public Transform menuContent;
    
    /// <summary>
    /// Research rows found by getAllResearchUI, in sibling order; every fan-out loop walks this
    /// list and acts only on the active rows.
    /// </summary>
    public List<Transform> allResearchEntriesUI;

    /// <summary>
    /// Queue of researches not yet shown; initializeResearches and addSingleResearch take index 0
    /// and remove it. After Start this is the same list object as gdeManager.allResearches, so
    /// those removals shrink that list too.
    /// </summary>
    public List<GDErevResearchData> allResearches;

    /// <summary>
    /// Full list kept apart from the queue for quickBuyResearch_full, which walks it in order and
    /// prunes finished entries.
    /// </summary>
    public List<GDErevResearchData> allResearches_copy;

    public Text text_researcher;
    public Text text_output;

    /// <summary>
    /// Both are set by setHeaderContent: free researchers, and the per-researcher idea rate
    /// including expansionBoost.
    /// </summary>
    public float researcherAvailable = 0;
    public float ideaOutput = 0;

    public ResearchEntryRevamp toggledEntry;

    public bool bird_researchBoost;

    /// <summary>
    /// Multiplier on the idea rate; it stays 1 unless the bird research boost is active.
    /// </summary>
    public float expansionBoost = 1f;

    /// <summary>
    /// Debounce flag for splitResearcher, held true for 1.5 seconds by cr_reactivateSplitButton.
    /// </summary>
    bool splitUsed = false;

    public GameObject button_split;
    public GameObject button_return;
    /// <summary>
    /// Running sums fed to split_setButton and return_setButton; the buttons show at a count of
    /// exactly 1 and hide at 0.
    /// </summary>
    int counter_split;
    int counter_return;


   
    void Start()
    {
        // allResearches shares the manager's list object, while allResearches_copy is a separate
        // list used by the full quick buy.
        allResearches = gdeManager.allResearches;

        allResearches_copy = ListExtensions.DeepCopy(gdeManager.allResearches);

        // The boost must be set before the header computes the idea rate, and rows must be
        // collected before initializeResearches fills them.
        activateBirdResearchBoost();
        setHeaderContent();
        getAllResearchUI();
        initializeResearches();
    }


    public void setHeaderContent()
    {
        // Total researchers are educated_citizens (default 1) plus educated_citizens_plus, and
        // free ones are the total minus those used. With 7 total and 3 used the header reads "4 /
        // 7 researchers available".
        float cit_count = PlayerPrefs.GetFloat("educated_citizens", 1) + PlayerPrefs.GetFloat("educated_citizens_plus",0);
        float cit_used = PlayerPrefs.GetFloat("educated_citizens_used", 0);

        float cit_available = cit_count - cit_used; 
        text_researcher.text = cit_available + " / " + cit_count + " researchers available";

        // The base rate defaults to 2 ideas per second; with a multiplier of 1.5 it shows 3.
        float idea_rate = PlayerPrefs.GetFloat("educated_citizens_idea_rate", 2) * expansionBoost;

        text_output.text = idea_rate + " / s  idea ouput per researcher";

        // Cached for splitResearcher and quickBuyResearch_full, which read these fields instead of
        // PlayerPrefs.
        researcherAvailable = cit_available;
        ideaOutput = idea_rate;
    }

    public void activateBirdResearchBoost()
    {
       // Only a stored value of exactly 1 enables the boost; the header is recomputed so its text
       // includes the new multiplier.
       int birds_researchBoost = PlayerPrefs.GetInt("birds_researchBoost", 0);

       if ( birds_researchBoost == 1)
        {
            expansionBoost = helper.coroutineManager.birdBoost;
            bird_researchBoost = true;
            setHeaderContent();
        }
    }

    public void getAllResearchUI()
    {
        // The list is rebuilt from scratch on each call, so it can be rerun after rows change;
        // only direct children of menuContent are examined.
        allResearchEntriesUI = new List<Transform>();
        
        for (int i = 0; i< menuContent.childCount ; i++)
        {

            Transform child = menuContent.GetChild(i);
            
            if (child.name.StartsWith("Research"))
            {
                allResearchEntriesUI.Add(child);
            }
        }
        
    }


    public void initializeResearches()
    {
        // The count is taken before the loop because each filled row removes one item, and row i
        // is filled while i is below the original count. Example: 5 rows and 3 researches fill
        // rows 0 to 2, hide rows 3 and 4, and leave the queue empty.
        int len = allResearches.Count;

        for (int i = 0; i< allResearchEntriesUI.Count ; i++)
        {
            Transform child = allResearchEntriesUI[i];

            if(i >= len) // Falls GDE weniger als UI entries liefert => deactivate
            {
                child.gameObject.SetActive(false);
            }
            else
            {
                child.GetComponent<ResearchEntryRevamp>().setContent(allResearches[0]);
                allResearches.Remove(allResearches[0]);
            }
        }
    }

    public void addSingleResearch(Transform entry)
    {
        // The reused row moves to the bottom of the menu, then is refilled from the front of the
        // queue, or hidden when the queue is empty.
        entry.SetAsLastSibling();

        if(allResearches.Count > 0)
        {
            entry.GetComponent<ResearchEntryRevamp>().setContent(allResearches[0]);
            allResearches.Remove(allResearches[0]);

        }
        else {
           entry.gameObject.SetActive(false);
        }
    }

    public void saveResearchesBeforeQuit()
    {

        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                // Progress is stored per research name as a string under
                // rev_research_<name>_ideas_left; hidden rows are skipped.
                PlayerPrefs.SetString("rev_research_" + entry.researchName + "_ideas_left", entry.ideasLeft.ToString());

            }

        }
    }

    /// <summary>
    /// Each active row recomputes its own output, for example after quickBuyResearch_full raises
    /// the idea rate.
    /// </summary>
    public void updateAllIdeaOutputs()
    {
        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                entry.updateIdeaOutput();

            }

        }
    }

    public void updateAllCitizenResearches()
    {
        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                entry.updateCitizenDescription();

            }

        }
    }



    /// <summary>
    /// Each active row computes its own offline progress.
    /// </summary>
    public void calculateOfflineResearches()
    {
        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                entry.calculateOfflineResearch();

            }

        }
    }



    /// <summary>
    /// Yields once per row, active or not, so a menu of N rows takes N frames to refresh.
    /// </summary>
    public IEnumerator updateResearchButtons()
    {
        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                entry.updateBuyButton();
            }
            yield return null;
        }
    }


    /// <summary>
    /// Same one-frame-per-row pacing as updateResearchButtons.
    /// </summary>
    public IEnumerator updateResearchAddRemoveButtons()
    {
        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                entry.updateResearchAddRemoveButtons();

            }

            yield return null;
        }
    }

    /// <summary>
    /// Quick-buys row by row, one frame each. Afterwards it flags the expansion buttons for
    /// refresh, resets quickBuyCounter and calls clickQuickBuy on the menu manager.
    /// </summary>
    public IEnumerator quickBuyResearch()
    {
        
        

            for (int i = 0; i < allResearchEntriesUI.Count; i++)
            {
                Transform childTransform = allResearchEntriesUI[i];

                GameObject child = childTransform.gameObject;

                if (child.activeSelf == true)
                {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                entry.quickBuy();
                }

                yield return null;
            }
            

            helper.updateExpansionButtons = true;
            helper.uiMenuManager.quickBuyCounter = 0;

            helper.uiMenuManager.clickQuickBuy();
       

    }


    public IEnumerator quickBuyResearch_full()
    {

        print("#quick# Start quickBuyResearch_full with " + allResearches_copy.Count);

        // Collects the entries finished in this pass so they can be removed from
        // allResearches_copy afterwards.
        List<GDErevResearchData> helperList = new List<GDErevResearchData>();

        int counter = 0;
        double ideaCounter = 0;
        bool cityAdded = false;
        // Reward accumulators applied once after the loop: cleverness adds to the idea rate,
        // costFloor and costBase multiply cost factors, and levels adds foundation levels.
        float cleverness = 0;
        float costFloor = 1;
        float costBase = 1;
        bool synergyAdded = false;
        int levels = 0;
        // Row progress is saved first, since the rows are rebuilt at the end of this pass.
        saveResearchesBeforeQuit();

        // Local pool of free researchers: an unlock takes one while any are left, and a hurry
        // returns those recorded for the entry. The net change is written to
        // educated_citizens_used after the loop.
        int researcherCount = (int)helper.researchRevamp.researcherAvailable;

        bool needToUpdate = false;
        Dictionary<int, float> cits = new Dictionary<int, float>();

        for (int i = 0; i < allResearches_copy.Count; i++)
        {
            GDErevResearchData entry = allResearches_copy[i];

            // Status per research: 0 not unlocked, 1 unlocked, 2 finished. One entry can go from 0
            // to 2 in a single pass when both costs are affordable.
            int status = PlayerPrefs.GetInt("rev_research_" + entry.Name + "_finished", 0);

            // unlock if enough money
            if (status == 0)
            {
                // Enough money
                double unlockCost = double.Parse(entry.CostUnlock) * helper.gResearchMod;

                if (helper.checkBalance(unlockCost, "Expansion"))
                {
                    helper.setBalance(-unlockCost, "Expansion");
                    status = 1;
                    needToUpdate = true;
                    PlayerPrefs.SetInt("rev_research_" + entry.Name + "_finished", status);

                    if (researcherCount > 0)
                    {
                        PlayerPrefs.SetFloat("rev_research_" + entry.Name + "_researcher_count", 1);
                        researcherCount--;
                    }

                }
                else
                {
                    // The first unaffordable unlock ends the whole pass, so later entries stay
                    // untouched even if they are cheaper; an unaffordable hurry only skips that
                    // entry.
                    break;
                }
            }

            // hurry if enough money
            if (status == 1)
            {
                // Enough money
                
                double hurryCost = double.Parse(entry.CostHurry) * helper.gResearchMod;

                if (helper.checkBalance(hurryCost, "Expansion"))
                {
                    helper.setBalance(-hurryCost, "Expansion");
                    status = 2;
                    needToUpdate = true;
                    PlayerPrefs.SetInt("rev_research_" + entry.Name + "_finished", status);

                    // Stops any tween registered under the research name.
                    DOTween.Kill(entry.Name);

                    // Collect Reseachers
                    int researchersCount = (int)PlayerPrefs.GetFloat("rev_research_" + entry.Name + "_researcher_count", 0);
                    researcherCount += researchersCount;
                    PlayerPrefs.SetFloat("rev_research_" + entry.Name + "_researcher_count", 0);


                    // city unlocks
                    if (entry.Type == "building")
                    {
                        PlayerPrefs.SetInt("rev_city_" + entry.Name + "_researched", 1);
                        helper.menuRevamp.addSingleBasementUpgradeAfterResearch();

                    }
                    else if (entry.Type.StartsWith("clever"))
                    {
                        float plus = float.Parse(entry.Type.Split('_')[1]);
                        cleverness += plus;

                    }
                    else if (entry.Type.StartsWith("floor"))
                    {
                        // A percent discount becomes a factor: floor_10 then floor_20 give 0.9 ×
                        // 0.8 = 0.72, so floors become 28% cheaper overall.
                        float plus = (100 - float.Parse(entry.Type.Split('_')[1])) / 100;
                        costFloor = costFloor * plus;

                    }
                    else if (entry.Type.StartsWith("base"))
                    {
                        float plus = (100 - float.Parse(entry.Type.Split('_')[1])) / 100;
                        costBase = costBase * plus;

                    }
                    else if (entry.Type.StartsWith("up"))
                    {
                        string[] helpArray = entry.Type.Split('_');
                        string source = helpArray[1];
                        string target = helpArray[2];
                        float plus = float.Parse(helpArray[3]);

                        PlayerPrefs.SetFloat("rev_synergy_of_floor_" + target + "_from_basement_" + source, plus);

                        synergyAdded = true;
                    }
                    else if (entry.Type.StartsWith("down"))
                    {
                        string[] helpArray = entry.Type.Split('_');
                        string source = helpArray[1];
                        string target = helpArray[2];
                        float plus = float.Parse(helpArray[3]);

                        PlayerPrefs.SetFloat("rev_synergy_of_basement_" + target + "_from_floor_" + source, plus);

                        synergyAdded = true;

                    }
                    else if (entry.Type.StartsWith("level"))
                    {
                        int plus = int.Parse(entry.Type.Split('_')[1]);
                        levels += plus;

                    }
                    else if (entry.Type.StartsWith("cits"))
                    {
                        string[] helpArray = entry.Type.Split('_');
                        int level = int.Parse(helpArray[1]);
                        float level_citizens = float.Parse(helpArray[2]);

                        // Citizens are summed per level, so several cits entries for one level are
                        // written once: cits_3_5 and cits_3_2 give level 3 a total of 7.
                        if (cits.ContainsKey(level))
                        {
                            cits[level] += level_citizens;
                        }
                        else
                        {
                            cits.Add(level, level_citizens);
                        }
                    }
                    else if (entry.Type.StartsWith("turbo"))
                    {
                        string[] helpArray = entry.Type.Split('_');
                        int cell_id = int.Parse(helpArray[1]);

                        helper.charger.giveReward(cell_id);
                    }


                    helperList.Add(entry);

                    counter += 1;
                 
                    // Ideas per finished research, scaled by gResearchTimeMod and summed for the
                    // statistics below.
                    ideaCounter += Convert.ToDouble(entry.Ideas) * helper.gResearchTimeMod;

                }
                else
                {
                }

            }
        }

        // Rewards and counters apply only when at least one research was finished; unlocks alone
        // skip this block.
        if (counter > 0)
        {
            if (cleverness > 0)
            {
                PlayerPrefs.SetFloat("educated_citizens_idea_rate", PlayerPrefs.GetFloat("educated_citizens_idea_rate", 2) + cleverness);
                helper.researchRevamp.setHeaderContent();
                helper.researchRevamp.updateAllIdeaOutputs();
            }
            if (costFloor < 1)
            {
                // Discounts compound with earlier ones: a stored 0.9 times this pass's 0.72 gives
                // 0.648.
                PlayerPrefs.SetFloat("rev_reserach_cheaper_floors", PlayerPrefs.GetFloat("rev_reserach_cheaper_floors", 1) * costFloor);
                helper.updateDollarButtons = true;
            }
            if (costBase < 1)
            {
                PlayerPrefs.SetFloat("rev_reserach_cheaper_basements", PlayerPrefs.GetFloat("rev_reserach_cheaper_basements", 1) * costBase);
                helper.updateExpansionButtons = true;
            }
            if (synergyAdded)
            {
                // Rerun after the new synergy keys are written, with tower and basement entries
                // flagged for refresh.
                helper.synergyManager.Start();
                helper.updateTowerEntries = true;
                helper.updateBasementEntries = true;
            }
            if (levels > 0)
            {
                PlayerPrefs.SetInt("rev_research_foundation", PlayerPrefs.GetInt("rev_research_foundation", 0) + levels);
            }
            if (cits.Count > 0)
            {
                foreach (KeyValuePair<int, float> entry in cits){
                    PlayerPrefs.SetFloat("rev_level_" + entry.Key + "_citizens", PlayerPrefs.GetFloat("rev_level_" + entry.Key + "_citizens", 0) + entry.Value);
                }

                helper.updateTowerEntries = true;
            }
            helper.counterManager.setResearches(true, counter);

            // The tutorial task advances by one step however many researches finished, while a
            // real task of kind "researches" advances by the count.
            if (!helper.gotAllHints && helper.taskManager.ready && helper.taskManager.currentTask.name == "task_research01")
            {
                helper.taskManager.progressTask(1);
            }

            // Shows the birds hint once cur_research reaches 10 while hint_gotResearchBirds is
            // still 0.
            if(helper.counterManager.cur_research >= 10 && PlayerPrefs.GetInt("hint_gotResearchBirds", 0) == 0)
            {
                helper.tutorialManager.showHint("researchBirds");
                helper.flagManager.setFlag("store");
                helper.flagManager.setFlag("bird");
            }

            if (helper.taskManagerReal.currentTask.kind == "researches")
            {
                helper.taskManagerReal.progressTask(counter);
            }

            // Statistics are stored as strings. Time is ideas divided by the current
            // per-researcher output: 600 ideas at 3 per second add 200 seconds.
            double globalIdeas = Convert.ToDouble(PlayerPrefs.GetString("statistics_researchIdeas", "0")) + ideaCounter;
            PlayerPrefs.SetString("statistics_researchIdeas", globalIdeas.ToString());

            double globalTime = Convert.ToDouble(PlayerPrefs.GetString("statistics_researchTime", "0")) + (ideaCounter / helper.researchRevamp.ideaOutput);
            PlayerPrefs.SetString("statistics_researchTime", globalTime.ToString());


        }

        // The rebuild below runs one frame after the purchases.
        yield return null; 
        
        // needToUpdate is also set by unlocks alone, so the menu is rebuilt in that case too.
        if (needToUpdate)
        {
            helper.playCashSound();

            // Adds the researchers taken from the pool. With 3 free, two unlocks taking one each
            // and one hurry returning one leave 2, so used grows by 1.
            PlayerPrefs.SetFloat("educated_citizens_used", PlayerPrefs.GetFloat("educated_citizens_used") + (helper.researchRevamp.researcherAvailable - researcherCount));

            for (int i = 0; i < helperList.Count; i++)
            {
                GDErevResearchData entry = helperList[i];
                allResearches_copy.Remove(entry);
            }

            // Entries finished earlier through normal play are dropped as well.
            allResearches_copy.RemoveAll(e => PlayerPrefs.GetInt("rev_research_" + e.Name + "_finished", 0) == 2);

            // allResearches becomes the pruned list and is consumed by initializeResearches, while
            // a fresh copy stays whole for the next full quick buy.
            allResearches = allResearches_copy;

            allResearches_copy = ListExtensions.DeepCopy(allResearches);

            // Passing the negated counters sets both to 0, which hides the split and return
            // buttons.
            return_setButton(-counter_return);
            split_setButton(-counter_split);
            setHeaderContent();
            getAllResearchUI();
            initializeResearches();
        }

        // Reset whether or not anything was bought.
        helper.uiMenuManager.quickBuyCounter = 0;

    }

    public void updateAllResearchButtons()
    {
        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                // Rows without research data are skipped.
                if (entry.researchData != null)
                {
                   entry.setResearcher();

                }

            }

        }
    }

    /// <summary>
    /// Counts how many active rows could be unlocked in order from value, deducting each cost
    /// taken. With 100 and costs 30, 80, 50 it takes 30 and 50 and returns 2. A cost equal to the
    /// remaining value is not counted.
    /// </summary>
    public int countBuyableResearches(double value)
    {
        int counter = 0;

        for (int i = 0; i < allResearchEntriesUI.Count ; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {
                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                if (entry.costUnlock < value)
                {
                    counter++;

                    value = value - entry.costUnlock;
                }
            }
        }

        return counter;

    }

    public void setExtraButtons()
    {
    }

    public void split_setButton(int kind)
    {
        // This counter is not clamped, so below 0 or above 1 the button keeps its last state.
        counter_split = counter_split + kind;
        if (counter_split == 0)
        {
            button_split.SetActive(false);

        }
        if (counter_split == 1)
        {
            button_split.SetActive(true);

        }
    }
    public void return_setButton(int kind)
    {
        counter_return = counter_return + kind;
        // Clamped at zero, so repeated decrements cannot push the count negative.
        if (counter_return < 0)
        {
            counter_return = 0;
        }
        if (counter_return == 0)
        {
            button_return.SetActive(false);

        }
        if (counter_return == 1)
        {
            button_return.SetActive(true);

        }
    }


    public void splitResearcher()
    {
        // Ignored while the 1.5-second debounce from cr_reactivateSplitButton is running.
        if (splitUsed == true)
        {
            return;
        }

        StartCoroutine(cr_reactivateSplitButton());

        List<Transform> activeUnfinishedResearches = new List<Transform>();

        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                // Only rows with status 1 share the researchers.
                if (entry.status == 1)
                {
                    activeUnfinishedResearches.Add(childTransform);
                }
            }
        }


        if (activeUnfinishedResearches.Count > 0)
        {

            int researcherCount = (int)researcherAvailable;

            // Integer division splits researchers evenly, and the remainder goes one each to the
            // first rows: 7 researchers over 3 rows give 3, 2, 2. With no free researchers each
            // row is given 0.
            int mod = (int)Math.Floor((double)(researcherCount / activeUnfinishedResearches.Count));

            

            int rest = researcherCount - (mod * activeUnfinishedResearches.Count);

            for (int i = 0; i < activeUnfinishedResearches.Count; i++)
            {
                Transform childTransform = activeUnfinishedResearches[i];

                GameObject child = childTransform.gameObject;

                if (child.activeSelf == true)
                {

                    ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                    if (rest > 0)
                    {
                        entry.addResearcherToProject(mod+1);
                        rest -= 1;
                    }
                    else
                    {
                        entry.addResearcherToProject(mod);
                    }

                }
            }

            

        }

    }

    /// <summary>
    /// Every active row hands back its researchers through its own returnResearcher.
    /// </summary>
    public void returnResearcher()
    {
        for (int i = 0; i < allResearchEntriesUI.Count; i++)
        {
            Transform childTransform = allResearchEntriesUI[i];

            GameObject child = childTransform.gameObject;

            if (child.activeSelf == true)
            {

                ResearchEntryRevamp entry = child.GetComponent<ResearchEntryRevamp>();

                entry.returnResearcher();
                
            }
        }

    }


    public IEnumerator cr_reactivateSplitButton()
    {
        splitUsed = true;

        print("#spit# start cr_reactivateSplitButton");
        yield return new WaitForSeconds(1.5f);

        splitUsed = false;

        print("#spit2# stop cr_reactivateSplitButton");
    }

    private void OnEnable()
    {
      
        // Unity stops coroutines when the object is deactivated, so this clears a debounce that
        // cr_reactivateSplitButton could no longer release.
        splitUsed = false;

    }
}
