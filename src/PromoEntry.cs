/*
 * A Unity UI component for one promotion upgrade entry. While locked, the entry is bought with the
 * "Prestige" balance. Once unlocked, it cycles through three states: producing "Promotion" balance
 * on a timer, running a paid campaign that accumulates investors, and waiting for those investors
 * to be claimed. setContent must run first, because it fills allData and upgradeData, and every
 * PlayerPrefs key after it is built from upgradeData.Name. reduceTime is the per-tick step started
 * through helper.coroutineManager. setPromoAfterOffline(bool) starts a separate coroutine for
 * offline catch-up, and the parameterless overload applies the saved state string and ends the
 * pending phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PromoEntry : MonoBehaviour
{
    /// <summary>
    /// Resolved from the "GameManager" object in Start, and again lazily in several public methods
    /// because they can run before Start.
    /// </summary>
    public Helper2 helper;

    /// <summary>
    /// Caches the last affordability result, so the "investors" flag counter and the button colour
    /// change only when that result flips. setContent and addLevel reset it to true.
    /// </summary>
    private bool buyable = true;

    public Text text_name, text_produce_amount, text_produce_next;
    public Text text_promo_amount, text_promo_text;
    public Text text_promo_current, text_promo_cost;

    public Button buyButton, claimButton;
    public Image back_produce, back_campaign;

    /// <summary>
    /// upgradeData is the row for the current level. upgradeDataNext is set only while the level is
    /// below 5.
    /// </summary>
    public GameDataEditor.GDErevPromoUpgradesData upgradeData, upgradeDataNext;
    
    /// <summary>
    /// cost is the Promotion price of a campaign, and it is also the Promotion amount granted on
    /// unlock. unlockCost is the Prestige price of unlocking.
    /// </summary>
    private int cost;
    private double unlockCost;
    public List<GameDataEditor.GDErevPromoUpgradesData> allData;

    /// <summary>
    /// coroutine stays null until startReduceTime first runs. cr_CalculateOffline is non-null while
    /// an offline restore is pending and is cleared at the end of setPromoAfterOffline().
    /// </summary>
    private IEnumerator coroutine, cr_CalculateOffline;
    /// <summary>
    /// Both timer pairs count seconds: they are built from minutes or hours times 60 and formatted
    /// with TimeSpan.FromSeconds.
    /// </summary>
    private int time_produce_max, time_produce_cur;
    private int time_campaign_max, time_campaign_cur;
    /// <summary>
    /// 0 means producing, 1 means campaign running and 2 means investors waiting to be claimed;
    /// savePromoBeforeQuit and setStatus use the same mapping.
    /// </summary>
    public int promo_status;
    private double investors_gained = 0;

    /// <summary>
    /// loadingDone is false while an offline restore is pending; during that time it blocks saving,
    /// buyNext and flag-counter increments. invokingDone blocks re-entry into
    /// setPromoAfterOffline(bool) while the restore body runs.
    /// </summary>
    private bool loadingDone = true, invokingDone = true;

    public GameObject object_unlocked, object_locked, object_waiting;
    public Button buyButton_locked;
    public Text text_costValue, text_costUnit;

    public GameObject upgrade_button;
    public Text text_upgrade_button;
    public GameObject flag;

    /// <summary>
    /// timeDiff is a local copy of Helper2.timeDiff in seconds, and while it is non-zero reduceTime
    /// does nothing. offlineCalculation_counter is used only in debug output.
    /// </summary>
    private int timeDiff = 0, offlineCalculation_counter = 0;
    /// <summary>
    /// When true, the debug print calls throughout the class are enabled.
    /// </summary>
    public bool p;

    void Start()
    {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }

    /// <summary>
    /// The level is read from a key built on the first row's name, defaulting to 1, and indexes
    /// allData from zero. For example, level 3 selects allData[2] and makes allData[3] the next
    /// row.
    /// </summary>
    public void setContent(List<GameDataEditor.GDErevPromoUpgradesData> data)
    {
        if(helper == null) helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        allData = data;
        int level = PlayerPrefs.GetInt("promo_"+ allData[0].Name + "_level", 1);
        upgradeData = allData[level-1];
        if(level < 5) upgradeDataNext = allData[level];

        p = false;
        cost = upgradeData.cost;
        // Double.Parse throws if the row's unlock text is not a number.
        unlockCost = Double.Parse(upgradeData.unlock);
        buyable = true;
        text_name.text = upgradeData.Name + " Lvl " + level;
        int unlockState = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_unlocked", 0);
        if(unlockState == 0) setContent_locked();
        else setContent_unlocked();
    }

    private void setContent_locked()
    {
        object_unlocked.SetActive(false);
        object_locked.SetActive(true);

        // A formatted amount of the form "number unit" is split so the unit goes into its own text
        // field; with no space, the unit field is hidden.
        string wholeValue = helper.formMoney(unlockCost);
        string[] values = wholeValue.Split(' ');
        string value = values[0];
        if(values.Length > 1)
        {
            text_costUnit.gameObject.SetActive(true);
            text_costUnit.text = values[1];
        }
        else
        {
            text_costUnit.gameObject.SetActive(false);
        }
        text_costValue.text = value;
        updateBuyButton_locked();
    }

    public void updateBuyButton_locked()
    {
        if(helper == null) helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        // The colour and the flag counter change only when affordability differs from the cached
        // value. A decrement also needs helper.startUpDone, and an increment needs loadingDone.
        bool enoughInvestors = helper.checkBalance(unlockCost, "Prestige");
        if(enoughInvestors != buyable)
        {
            buyable = enoughInvestors;
            if (!enoughInvestors)
            {
                buyButton_locked.GetComponent<Image>().color = new Color32(152, 152, 152, 255);
                if(helper.startUpDone) helper.flagManager.setFlagCounter("investors", -1);
            }
            else
            {
                buyButton_locked.GetComponent<Image>().color = new Color32(146, 113, 126, 255);
                if(loadingDone) helper.flagManager.setFlagCounter("investors", 1);
            }
        }
    }

    /// <summary>
    /// Before unlocking, compares the cost with one fifth of the stored investor count. For
    /// example, with 1000 investors the threshold is 200, so a cost of 250 opens the confirmation
    /// dialog, unless settings_prestige is non-zero.
    /// </summary>
    public void buyNextCheck()
    {
        if(helper.checkBalance(unlockCost, "Prestige")){
            double myInvestors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
            double myFivePercent = myInvestors / 5;
            if(unlockCost > myFivePercent && PlayerPrefs.GetInt("settings_prestige",0) == 0)
            {
                helper.prestige.showMoreThan10Dialog(this);
            }
            else
            {
                buyNext_locked();  
            }
        }else{
            print("Kann NICHT gekauft werden.");
        }
    }

    /// <summary>
    /// Checks the balance again because this method can be reached without buyNextCheck. If the
    /// cached buyable is true, the entry's flag contribution is removed, since the entry leaves the
    /// locked state.
    /// </summary>
    public void buyNext_locked()
    {
        print("Button für " + upgradeData.Name + " wurde gedrückt.");
        if(helper.checkBalance(unlockCost, "Prestige")){
            print("Kann gekauft werden.");
            helper.playCashSound();
            helper.setBalance(-1 * unlockCost, "Prestige");
            if(buyable) helper.flagManager.setFlagCounter("investors", -1);

            PlayerPrefs.SetInt("promo_" + upgradeData.Name + "_unlocked", 1);
            // A global count of unlocked promotion entries, shared across all entries.
            PlayerPrefs.SetInt("promo_unlocked_count", PlayerPrefs.GetInt("promo_unlocked_count", 0) + 1);
            helper.setBalance(cost, "Promotion");

            // Drops the last space-separated word of the name, so "Alpha Beta" becomes "Alpha". A
            // name with no space makes Substring throw, because LastIndexOf returns -1.
            string agency_name = upgradeData.Name.Substring(0, upgradeData.Name.LastIndexOf(" "));
            helper.triggerAchievement("New Agency", agency_name, "Got +" + helper.formMoney((float)cost) + " Promotion Material");
            setContent_unlocked();
            helper.prestige.addPromotion();
        }else{
            print("Kann NICHT gekauft werden.");
        }
    }

    /// <summary>
    /// A non-empty save string sends the entry through the offline restore path and marks loading
    /// as pending. Otherwise the entry starts fresh in the producing state.
    /// </summary>
    private void setContent_unlocked()
    {
        string save = PlayerPrefs.GetString("promo_"+ upgradeData.Name + "_save", string.Empty);
        if(p) print("Promo setContent_unlocked for " + upgradeData.Name + " with save: " + save);
        if(save.Length > 0)
        {
            setPromoAfterOffline(true);
            loadingDone = false;
        }
        else
        {
            setPromoStatus(0);
            startReduceTime();
            setCounter();
        }
    }

    /// <summary>
    /// The counter holds the campaigns claimed at this level. Once it reaches upgradeData.count
    /// below level 5, the flag is shown if either the Promotion or the Gold price of the next level
    /// is affordable. The flag is hidden only in showUpgradeDialog.
    /// </summary>
    private void setCounter()
    {
        upgrade_button.SetActive(true);
        int level = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_level", 1);
        int count = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_counter", 0);
        int count_max = upgradeData.count;
        if(level == 5) text_upgrade_button.text = "Max";
        else text_upgrade_button.text = count + "/" + count_max;
        
        if(count >= count_max && level < 5)
        {
            if(helper.checkBalance(upgradeData.levelCost, "Promotion") || helper.checkBalance(upgradeData.levelGold, "Gold"))
            {
                flag.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Status 0 leaves the background colours and the claim/buy button visibility unchanged;
    /// startReduceTime and claimImvestors set those. Any status other than 0, 1 or 2 is stored but
    /// changes no UI.
    /// </summary>
    private void setPromoStatus(int status)
    {
        promo_status = status;
        if(p)print("setPromoStatus " + status + " for " + upgradeData.Name);

        if(status == 0)
        {
            object_unlocked.SetActive(true);
            object_locked.SetActive(false);
            text_produce_amount.text = upgradeData.produceAmount + " in " + upgradeData.produceTime + "m";
            text_promo_amount.text = "+" + upgradeData.promoAmount + "% for " + upgradeData.promoTime + "h";
            setBuyButton();
        }

        if(status == 1)
        {
            back_campaign.color = new Color32(229, 203, 135, 255);
            back_produce.color = new Color32(214, 204, 179, 255);
            text_produce_next.text = "Paused for campaign";
            text_promo_text.text = "Active Promo\nCampaign";
            buyButton.gameObject.SetActive(false);
            text_promo_current.gameObject.SetActive(true);
            // This placeholder remains until the next campaign tick that falls on a multiple of 3
            // overwrites it.
            text_promo_current.text = "Calculating...";
        }
        
        if(status == 2)
        {
            back_campaign.color = new Color32(229, 203, 135, 255);
            back_produce.color = new Color32(214, 204, 179, 255);
            text_produce_next.text = "Paused for campaign";
            text_promo_text.text = helper.formMoney(investors_gained) + " investors ready";
            text_promo_amount.text = "+" + upgradeData.promoAmount + "% for " + upgradeData.promoTime + "h";
            claimButton.gameObject.SetActive(true);
            text_promo_current.gameObject.SetActive(false);
            // The flag count goes up only when not restoring, which matches the guard in
            // updateBuyButton.
            if(loadingDone) helper.flagManager.setFlagCounter("investors", 1);
        }
    }

    public void setBuyButton()
    {
        if(helper == null) helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        text_promo_cost.text = helper.formMoney((float)cost);
        updateBuyButton();
    }

    /// <summary>
    /// Uses the same transition logic as updateBuyButton_locked, except that the decrement here has
    /// no startup guard.
    /// </summary>
    public void updateBuyButton()
    {
        if(helper == null) helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        bool checkBalance = helper.checkBalance(cost, "Promotion");
        if(checkBalance != buyable)
        {
            buyable = checkBalance;
            if(!checkBalance)
            {
                buyButton.GetComponent<Image>().color = new Color32(152, 152, 152, 255);
                helper.flagManager.setFlagCounter("investors", -1);
            }
            else
            {
                buyButton.GetComponent<Image>().color = new Color32(146, 113, 126, 255);
                if(loadingDone) helper.flagManager.setFlagCounter("investors", 1);
            }
        }
    }

    /// <summary>
    /// Ignored while an offline restore is pending. The "investors" flag contribution is dropped
    /// because the buy button is hidden once the campaign starts.
    /// </summary>
    public void buyNext()
    {
        print("Button für " + upgradeData.Name + " wurde gedrückt.");
        if(!loadingDone) return;
        if(helper.checkBalance(cost, "Promotion")){
            print("Kann gekauft werden.");
            helper.playCashSound();
            helper.setBalance(-1 * cost, "Promotion");

            if(buyable) helper.flagManager.setFlagCounter("investors", -1);
            if (helper.taskManagerReal.currentTask.kind == "promo")
                helper.taskManagerReal.progressTask(1);
            startCampaign();
        }else{
            print("Kann NICHT gekauft werden.");
        }
    }

    /// <summary>
    /// Runs its body only once per component, because coroutine is never set back to null. Later
    /// calls neither restart the timer nor reset the colours. For example, a produceTime of 5 gives
    /// a 300-second cycle.
    /// </summary>
    private void startReduceTime()
    {
        if(coroutine == null)
        {
            coroutine = helper.coroutineManager.promotion(this);

            time_produce_max = upgradeData.produceTime * 60;
            time_produce_cur = time_produce_max;

            helper.coroutineManager.startCoroutine_promotion(coroutine);
            promo_status = 0;
            back_produce.color = new Color32(229, 203, 135, 255);
            back_campaign.color = new Color32(214, 204, 179, 255);
        }
    }

    public void reduceTime()
    {
        // While an offline restore is pending, live ticking is suspended so it does not count the
        // same time twice.
        if(timeDiff > 0) return;
        if(promo_status == 0) // produce
        {
            time_produce_cur -= 1;
            // Pays out when the timer drops below zero, not at zero. A 300-second cycle therefore
            // takes 301 ticks, from 300 down to -1.
            if(time_produce_cur < 0){
                time_produce_cur = time_produce_max;
                helper.setBalance(upgradeData.produceAmount, "Promotion");
            }

            TimeSpan t = TimeSpan.FromSeconds(time_produce_cur);
            text_produce_next.text = "Next in " + t.Minutes.ToString("00.##") + ":" + t.Seconds.ToString("00.##");
        }
        if(promo_status == 1) // campaign
        {
            TimeSpan t = TimeSpan.FromSeconds(time_campaign_cur);
            // Shows the remaining time as total hours:minutes:seconds, with days folded into the
            // hours.
            text_promo_amount.text = "+" + upgradeData.promoAmount + "% for " + ((t.Days*24)+(t.Hours)).ToString("00.##") + ":" + t.Minutes.ToString("00.##") + ":" + t.Seconds.ToString("00.##");
            
            // Investors accrue on every tick where the remaining time is a multiple of 3. For
            // example, with investors_new at 500 and promoAmount at 10, each such tick adds 50.
            if(time_campaign_cur % 3 == 0)
            {
                investors_gained += Math.Round(((helper.prestige.investors_new / 100d)) * upgradeData.promoAmount);
                text_promo_current.text = helper.formMoney(investors_gained) + " investors convinced";
            }

            // The produce timer is frozen while a campaign runs, because only the branch for the
            // current status executes.
            time_campaign_cur -= 1;

            if(time_campaign_cur < 0)
            {
                stopCampaign();
            }
        }
    }

    /// <summary>
    /// For example, a promoTime of 2 hours gives 7200 seconds. The entry saves immediately, so
    /// quitting at once still restores the campaign.
    /// </summary>
    public void startCampaign()
    {
        investors_gained = 0;
        time_campaign_max = upgradeData.promoTime * 60 * 60;
        time_campaign_cur = time_campaign_max;
        setPromoStatus(1);
        savePromoBeforeQuit();
    }

    private void stopCampaign()
    {
        setPromoStatus(2);
        savePromoBeforeQuit();
    }

    /// <summary>
    /// Adds the gained investors to the stored investor string, then returns the entry to producing
    /// by hand rather than through setPromoStatus(0). The produce text stays "Paused for campaign"
    /// until the next producing tick rewrites it. investors_gained is not cleared here;
    /// startCampaign clears it.
    /// </summary>
    public void claimImvestors()
    {
        helper.playSound("luck");
        double myInvestors = Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
        PlayerPrefs.SetString("prestige_current_investors", (myInvestors + investors_gained).ToString());
        helper.prestige.updatePrestigeBonus();
        helper.updatePrestigeButtons = true;

        promo_status = 0;
        back_produce.color = new Color32(229, 203, 135, 255);
        back_campaign.color = new Color32(214, 204, 179, 255);
        text_promo_text.text = "Start Promo\nCampaign";
        buyButton.gameObject.SetActive(true);
        claimButton.gameObject.SetActive(false);

        // Each claim counts toward the campaigns needed to unlock the next level.
        int count = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_counter", 0);
        PlayerPrefs.SetInt("promo_" + upgradeData.Name + "_counter", count + 1);

        savePromoBeforeQuit();
        setCounter();
    }

    public void showUpgradeDialog()
    {        
        helper.prestige.showUpgradeDialog(this);
        flag.SetActive(false);
    }

    /// <summary>
    /// Moves to the next level row. savePromoBeforeQuit runs after upgradeData has been replaced,
    /// so the state is saved under the new row's name. If a save exists, the offline path starts.
    /// setContent_unlocked then checks the save again, but a second call finds cr_CalculateOffline
    /// already set and starts no extra coroutine.
    /// </summary>
    public void addLevel()
    {
        int level = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_level", 1);
        level += 1;
        PlayerPrefs.SetInt("promo_" + upgradeData.Name + "_level", level);
        text_name.text = upgradeData.Name + " Lvl " + level;

        print("addLevel for " + upgradeData.Name + " -> " + level);

        upgradeData = allData[level-1];
        if(level < 5) upgradeDataNext = allData[level];

        cost = upgradeData.cost;
        buyable = true;
        savePromoBeforeQuit();
        string save = PlayerPrefs.GetString("promo_"+ upgradeData.Name + "_save", string.Empty);
        if(save.Length > 0)
        {
            setPromoAfterOffline(true);
            loadingDone = false;
        }
        setContent_unlocked();
    }

    /// <summary>
    /// Maps the first underscore-separated part of the save to a status. An empty save matches none
    /// of the three cases and changes nothing.
    /// </summary>
    public void setStatus()
    {
        string save = PlayerPrefs.GetString("promo_"+ upgradeData.Name + "_save", string.Empty);
        string[] values = save.Split('_');
        if(values[0] == "producing")
        {
            setPromoStatus(0);
        }
        if(values[0] == "campaign")
        {
            setPromoStatus(1);
        }
        if(values[0] == "claim")
        {
            setPromoStatus(2);
        }
    }

    /// <summary>
    /// Does nothing while loading or locked. The formats are "producing_&lt;seconds&gt;",
    /// "campaign_&lt;seconds&gt;_&lt;gained&gt;_&lt;investors&gt;" and "claim_&lt;gained&gt;", for
    /// example "campaign_7000_150_1200". Any other status writes an empty string, which clears the
    /// save.
    /// </summary>
    public void savePromoBeforeQuit()
    {
        int unlockState = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_unlocked", 0);
        if(!loadingDone || unlockState == 0) return;
        string save = string.Empty;

        if(promo_status == 0)
        {
            save = "producing" + "_" + time_produce_cur;
        }
        if(promo_status == 1)
        {
            save = "campaign" + "_" + time_campaign_cur + "_" + investors_gained + "_" + helper.prestige.investors;
        }
        if(promo_status == 2)
        {
            save = "claim" + "_" + investors_gained;
        }

        PlayerPrefs.SetString("promo_" + upgradeData.Name + "_save", save);
        if(p)print("#promo# savePromoBeforeQuit for " + upgradeData.Name + " with " + save);
    }

    public void setPromoAfterOffline(bool invoke)
    {        
        if(!invokingDone) return;
        if(p) print("promo setPromoAfterOffline1 für " + upgradeData.Name);
        int unlockState = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_unlocked", 0);
        if(unlockState == 1)
        {  
            offlineCalculation_counter++;

            // Takes the global offline duration only once, while no local value is held, and shows
            // the waiting panel in place of both content panels.
            if(Helper2.timeDiff > 0 && timeDiff == 0)
            {
                timeDiff = Helper2.timeDiff;
                if(p) print("setPromoAfterOffline1 set timeDiff = " + timeDiff);

                object_waiting.SetActive(true);
                object_locked.SetActive(false);
                object_unlocked.SetActive(false);
            }

            if(cr_CalculateOffline == null)
            {
                cr_CalculateOffline = helper.coroutineManager.promotionAfterOffline(this);
                helper.coroutineManager.startCoroutine_promotionAfterOffline(cr_CalculateOffline);
            }
        }
    }

    /// <summary>
    /// Finishes the restore. It first resets the entry to a fresh producing state and sets
    /// loadingDone to true, so the status calls below can update the flags, and then applies the
    /// saved state on top.
    /// </summary>
    public void setPromoAfterOffline()
    {
        invokingDone = false;
        setPromoStatus(0);
        startReduceTime();
        setCounter();
        loadingDone = true;
        invokingDone = true;

        string save = PlayerPrefs.GetString("promo_"+ upgradeData.Name + "_save", string.Empty);
        if(p)print("#promo# setPromoAfterOffline2 for " + upgradeData.Name + " with " + save);
        if(save.Length > 0)
        {
            string[] values = save.Split('_');

            // PRODUCE ------------
            if(values[0] == "producing")
            {
                int savedTime = int.Parse(values[1]);
                // Raising zero to 1 keeps the modulo by savedTime further down from dividing by
                // zero.
                if(savedTime == 0) savedTime = 1;
                
                int expansion = PlayerPrefs.GetInt("boost_expansion_time", 0);
                int birds_offline = PlayerPrefs.GetInt("birds_offlineTime", 1);
                float birds_modifier = PlayerPrefs.GetFloat("birds_modifier", 2f);
                int birds_promoMaterial = PlayerPrefs.GetInt("birds_promoMaterial", 0);
                // A trace with timeDiff 1000, maxTime 400 and modifier 2: normalTime is 600,
                // boostTime is 400, and the result is 600*2+400 = 1600. With the default expansion
                // of 0, maxTime is 0, so the whole duration is multiplied.
                int maxTime = expansion * birds_offline;

                // This adds 3 seconds of slack to the elapsed time.
                timeDiff += 3; // save function is not 100% precise

                if(birds_promoMaterial == 1){
                    if(timeDiff > maxTime){
                        int normalTime = timeDiff - maxTime;
                        int boostTime = timeDiff - normalTime;
                        timeDiff = (int) (normalTime * birds_modifier) + boostTime;
                    }else{
                        timeDiff = (int) (timeDiff * birds_modifier);
                    }
                }
                
                if(p)print("#promo# savedTime = " + savedTime);
                if(p)print("#promo# timeDiff = " + timeDiff);

                // A trace with a 300-second cycle, savedTime 120 and timeDiff 700: the timer
                // becomes 300-(700%120) = 200, and the payout is produceAmount times max(1,
                // 700/300) = 2, using integer division.
                if(savedTime - timeDiff >= 0){
                    time_produce_cur = savedTime - timeDiff;
                }else{
                    time_produce_cur = (upgradeData.produceTime*60) - (timeDiff % savedTime);

                    double income = upgradeData.produceAmount;
                    int timeChunks = Math.Max(1, (timeDiff / (upgradeData.produceTime*60)));
                    double offlineIncome = income * timeChunks;

                    helper.setBalance(offlineIncome, "Promotion");

                    if(p)print("#promo# time_produce_cur = " + time_produce_cur);
                    if(p)print("#promo# income = " + income);
                    if(p)print("#promo# timeChunks = " + timeChunks);
                    if(p)print("#promo# offlineIncome = " + offlineIncome);
                    if(p)print("#promo# offlineCalculation_counter = " + offlineCalculation_counter);
                }
                setPromoStatus(0);
            }

            // CAMPAIGN ------------
            if(values[0] == "campaign")
            {
                // Saved investors above the current count are clamped, so the difference is never
                // negative. For example, 1000 saved, 1500 now and promoAmount 10 give 50.
                int savedTime = int.Parse(values[1]);
                double savedInvestorsGained = double.Parse(values[2]);
                double savedInvestors = double.Parse(values[3]);
                if(savedInvestors > helper.prestige.investors) savedInvestors = helper.prestige.investors;
                double investorsDiff = (helper.prestige.investors - savedInvestors) / 100d * upgradeData.promoAmount;
                
                timeDiff += 3; // save function is not 100% precise
                time_campaign_cur = savedTime - timeDiff;
                investors_gained = savedInvestorsGained;
                // If the campaign ended while offline, the gain is scaled by savedTime/timeDiff;
                // 3600 over 7200 gives 0.5, so 50 becomes 25. Status 1 is still set, and the next
                // tick ends the campaign through stopCampaign because the time is at or below
                // zero.
                if(time_campaign_cur <= 0){
                    float percentage = (float) savedTime / timeDiff;
                    investors_gained += Math.Round(investorsDiff * percentage);
                }
                else
                {
                    investors_gained += investorsDiff;
                }
                investors_gained = Math.Round(investors_gained);

                if(p)print("#promo# savedTime = " + savedTime);
                if(p)print("#promo# timeDiff = " + timeDiff);
                if(p)print("#promo# savedInvestorsGained = " + savedInvestorsGained);
                if(p)print("#promo# savedInvestors = " + savedInvestors);
                if(p)print("#promo# helper.prestige.investors = " + helper.prestige.investors);
                if(p)print("#promo# investorsDiff = " + investorsDiff);
                if(p)print("#promo# time_campaign_cur = " + time_campaign_cur);
                if(p)print("#promo# investors_gained = " + investors_gained);

                setPromoStatus(1);
            }

            // CLAIM ------------
            if(values[0] == "claim")
            {
                // Only the gained count is needed to rebuild the claim state.
                double savedInvestorsGained = double.Parse(values[1]);
                investors_gained = savedInvestorsGained;

                setPromoStatus(2);
            }

            // Setting timeDiff to 0 resumes reduceTime, and clearing the coroutine reference lets
            // a later restore start again. The waiting panel is then swapped for the panel that
            // matches the unlock state.
            offlineCalculation_counter--;
            timeDiff = 0;
            cr_CalculateOffline = null;

            object_waiting.SetActive(false);
            int unlockState = PlayerPrefs.GetInt("promo_" + upgradeData.Name + "_unlocked", 0);
            if(unlockState == 0)
            {
                object_locked.SetActive(true);
            }
            else
            {
                object_unlocked.SetActive(true);
            }
        }
    }
}
