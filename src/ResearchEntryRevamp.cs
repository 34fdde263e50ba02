/*
 * Drives one row of the research screen: setContent loads a research record, scales its costs and
 * idea total by global modifiers from Helper2, and restores status, assigned researchers and
 * remaining ideas from PlayerPrefs. Status moves from locked (0) through ongoing (1) to finished
 * (2) through buyNext_unlock, buyNext_both or giveReward, and each of these writes it back under
 * the same PlayerPrefs key. Researchers are added or removed through addResearcherToProject, which
 * keeps this entry's count, the shared used-citizen total and a pair of coroutines run by the
 * coroutine manager in step. setProgressData recomputes output, remaining time, hurry price and
 * the progress tween, while Update repeats plus or minus presses while a button is held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class ResearchEntryRevamp : MonoBehaviour{
    #region GUI elements
    public Helper2 helper;
    public Text text_category;
    public Text text_name;
    public Text text_description;
    public Text text_ideas;
    public Text text_time;
    public Text text_researcher;
    public Text text_output;
    public Text text_unlock_buy;
    public Text text_unlock_buy_suffix;
    public Text text_hurry_buy;
    public Text text_hurry_buy_suffix;
    public GameObject button_unlock;
    public GameObject button_hurry;
    public GameObject button_locked_researcher;
    public GameObject button_unlocked_researcher;
    /// <summary>
    /// Whether the current buy button was affordable at its last refresh; updateBuyButton moves the
    /// research flag counter only when this value flips, and the buy paths lower that counter when
    /// it is true.
    /// </summary>
    private bool buyable;
    public GameObject button_plus;
    public GameObject button_minus;
    public RectTransform progressBar;

    /// <summary>
    /// Progress-bar tween, tagged with researchName so other methods can kill it by id.
    /// </summary>
    private Tween tween;

    public Image image;
    #endregion

    #region values
    public GDErevResearchData researchData;
    public string researchName;
    private string description;
    private string category;
    private string type;
    /// <summary>
    /// Total ideas needed, the record's value times gResearchTimeMod; it is the base for the
    /// progress fraction and the hurry price.
    /// </summary>
    private double ideas;
    private string graphic;
    public double costUnlock;
    private double costHurry;//needs to be extra variable for future updates
    private double costHurryOrig;//to store calculations to base off of

    public float activeResearchers;
    public float activeOutput;
    /// <summary>
    /// Ideas still to produce, saved in PlayerPrefs as a string because PlayerPrefs has no double
    /// setter.
    /// </summary>
    public double ideasLeft;

    /// <summary>
    /// Handles of the reduce-time and average-click coroutines, started and stopped together; a
    /// null coroutine means none are running for this entry.
    /// </summary>
    private IEnumerator coroutine;
    private IEnumerator coroutine2;

    /// <summary>
    /// Bonus factor in setProgressData, where output is multiplied by 1 plus this value; setContent
    /// resets it to 0.
    /// </summary>
    public int clickedPortrait;
    public int averageClicks;
    public GameObject toggle;
    private Tweener researcherTween;
    public int status; //0=locked, 1=ongoing, 2=finished
    private bool usedHurry;

    /// <summary>
    /// Click-hold state read by Update: which button is held, when it was pressed, the current step
    /// size and how many repeats have run.
    /// </summary>
    private string clickhold_kind="plus";
    private float clickhold_time;
    private bool clickhold_buttonPressed;
    private int clickhold_amount;
    private int clickhold_counter;

    /// <summary>
    /// True while this entry holds one +1 on the shared return button count, so it adds and removes
    /// at most one.
    /// </summary>
    private bool returnButtonSet;
    #endregion

    // Use this for initialization
    void Start () {
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
    }

    public void setContent(GDErevResearchData data){

        // setContent can be called before Start has run, so it repeats the GameManager lookup when
        // helper is still null.
        if(helper == null){
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }

        // Reset first; the setBuyButton call below sets it from the current balance.
        buyable = false;

        researchData = data;

        //category
        category = researchData.Category;
        text_category.text = category;

        //name
        researchName = researchData.Name;
        text_name.text = researchName;

        //graphic
        graphic = researchData.Graphic;
        // Needs category to be set already, since the sprite folder is picked from it.
        setGraphic();
        //price unlock

        costUnlock = double.Parse(researchData.CostUnlock)*helper.gResearchMod;

        //price hurry
        costHurry = double.Parse(researchData.CostHurry)*helper.gResearchMod;
        // Keep the base hurry price; setProgressData derives the current costHurry from it as
        // progress advances.
        costHurryOrig = costHurry;

        //status
        status = PlayerPrefs.GetInt("rev_research_"+researchName+"_finished",0);

        //type
        type = researchData.Type;

        // Loads the stored researcher count; this must run before the status branch, which checks
        // activeResearchers for the return button.
        setResearcher();

        //button needs to be set before setBuyButton is called
        if(status == 0){
            // Locked: show the unlock price and hide the researcher plus and minus buttons.
            setBuyButton_unlock();
            showLockedStatus();
        }
        if(status == 1){
            // Ongoing: show the hurry price and researcher controls and count this entry on the
            // split button; the return button counts it only when researchers are assigned.
            setBuyButton_hurry();
            showResearcherButtons();
            helper.researchRevamp.split_setButton(1);
            if(activeResearchers>0){
                helper.researchRevamp.return_setButton(1);
                returnButtonSet = true;
            }

        }

        //description
        description = researchData.Description;
        // Runs after description is loaded and type is set, because it rewrites numbers inside
        // description.
        updateCitizenDescription();
        text_description.text = description;


        //ideas
        ideas = Convert.ToDouble(researchData.Ideas)*helper.gResearchTimeMod;
        // A saved value wins; without one the full idea total is used, so a new research starts
        // with an empty bar.
        ideasLeft = Convert.ToDouble(PlayerPrefs.GetString("rev_research_"+researchData.Name+"_ideas_left",ideas.ToString()));
        // Bar width is the finished fraction, e.g. ideas 1000 with 250 left gives 0.75.
        progressBar.localScale = new Vector3((float)((ideas-ideasLeft)/ideas),1f,1f);

        // Also sets the hurry price and restarts the progress tween from the current scale.
        setProgressData();


        // The same entry can be filled again, so the previous coroutine pair is stopped before a
        // new one may be started.
        if(coroutine != null){
            helper.coroutineManager.stopCoroutine_researchEntry_reduceTime(coroutine, coroutine2);
            coroutine = null;
            coroutine2 = null;
        }

        averageClicks = 0;
        clickedPortrait = 0;
        // Coroutines run only while researchers are assigned.
        if(activeResearchers>0 && coroutine == null){
            coroutine = helper.coroutineManager.researchEntry_reduceTime(this);
            coroutine2 = helper.coroutineManager.researchEntry_calculateAverageClick(this);
            helper.coroutineManager.startCoroutine_researchEntry_reduceTime(coroutine, coroutine2);
        }
        usedHurry = false;
    }

    /// <summary>
    /// Recomputes output, remaining time, hurry price and the progress tween from ideasLeft; ideas,
    /// status and activeResearchers must already be set.
    /// </summary>
    public void setProgressData(){
        text_ideas.text = ideasLeft.ToString("N0");
        activeOutput = activeResearchers*helper.researchRevamp.ideaOutput*(1+clickedPortrait);
        text_output.text = activeOutput+" / s";

        // Seconds left are ideasLeft over the current output, or over one researcher's output when
        // none are assigned, e.g. 3600 ideas at 2 per second gives 1800 seconds, shown as
        // 00:30:00.
        double divisor = 0;
        if(activeOutput > 0){
            divisor = ideasLeft/activeOutput;
        }else{
            divisor = ideasLeft/helper.researchRevamp.ideaOutput;
        }



        // Hurry price falls with progress: it halves across the first half of the ideas, then
        // falls a further hundredfold across the second half. With ideas 1000 and a base of 400,
        // 1000 left costs 400, 750 left about 283, 500 left 200 and 0 left 2; both branches give
        // 200 at the midpoint.
        if(status == 1){

            if(ideasLeft > ideas/2){
                float b = Mathf.Pow((float)0.5,(float)(-1/(ideas/2)));
                costHurry = costHurryOrig * Mathf.Pow(b,(float)(-(ideas-ideasLeft)));
            }else{
                float b = Mathf.Pow((float)0.01,(float)(-1/(ideas/2)));
                costHurry = (costHurryOrig/2) * Mathf.Pow(b,(float)(-((ideas/2)-ideasLeft)));
            }

            setBuyButton_hurry();
        }

        // The estimate is cut to whole seconds and clamped at zero before formatting.
        text_time.text = new TimeSpan(0,0, Math.Max((int) divisor,0)).ToString();

        // Kill any running tween on the bar so it does not compete with the new one below.
        IEnumerable<Tween> tweens = DOTween.TweensByTarget (this.progressBar,false);
        if(tweens != null){
            foreach(Tween t in tweens){
               DOTween.Kill(t.id, false);
            }
        }
        //reset tween
        if(activeResearchers>0){
            // Animate from the current scale to full over the estimated seconds; with no
            // researchers the bar stays still.
            tween = progressBar.DOScaleX (1, (float)divisor).SetEase (Ease.Linear);
            // The id lets addResearcherToProject kill this tween when the last researcher leaves.
            tween.SetId(researchName);
        }
    }

    /// <summary>
    /// The text before the first space from formMoney is the amount; a second part becomes an
    /// upper-cased suffix, and the amount moves to the top to make room for it. The button turns
    /// grey when checkBalance fails for costUnlock and orange otherwise, and buyable records which.
    /// </summary>
    public void setBuyButton_unlock(){
        button_unlock.SetActive(true);
        button_hurry.SetActive(false);
        string money = helper.formMoney(costUnlock);

        string[] parts = money.Split(' ');
        string amount = parts[0];
        if(parts.Length>1){
            text_unlock_buy_suffix.gameObject.SetActive(true);
            text_unlock_buy_suffix.text = parts[1].ToUpper();

            text_unlock_buy.alignment = TextAnchor.UpperCenter;
        }else{
            text_unlock_buy_suffix.gameObject.SetActive(false);
            text_unlock_buy.alignment = TextAnchor.MiddleCenter;
        }

        text_unlock_buy.text = "★"+amount;
        if(!helper.checkBalance(costUnlock,"Expansion")){
            button_unlock.GetComponent<Image>().color = new Color32(160,160,160,255);
            buyable = false;
        }else{
            button_unlock.GetComponent<Image>().color = new Color32(210,149,73,255);
            buyable = true;
        }
    }

    /// <summary>
    /// Same layout and colouring as setBuyButton_unlock, applied to the hurry button and costHurry.
    /// </summary>
    public void setBuyButton_hurry(){
        button_unlock.SetActive(false);
        button_hurry.SetActive(true);

        string money = helper.formMoney(costHurry);

        string[] parts = money.Split(' ');
        string amount = parts[0];
        if(parts.Length>1){
            text_hurry_buy_suffix.gameObject.SetActive(true);
            text_hurry_buy_suffix.text = parts[1].ToUpper();

            text_hurry_buy.alignment = TextAnchor.UpperCenter;
        }else{
            text_hurry_buy_suffix.gameObject.SetActive(false);
            text_hurry_buy.alignment = TextAnchor.MiddleCenter;
        }

        text_hurry_buy.text = "★"+amount;

        if(!helper.checkBalance(costHurry,"Expansion")){
            button_hurry.GetComponent<Image>().color = new Color32(160,160,160,255);
            buyable = false;
        }else{
            button_hurry.GetComponent<Image>().color = new Color32(210,149,73,255);
            buyable = true;
        }
    }
    /// <summary>
    /// Pays the unlock price, stores status 1 and starts the research with one researcher; nothing
    /// happens if the balance check fails.
    /// </summary>
    public void buyNext_unlock(){
        if(helper.checkBalance(costUnlock,"Expansion")){
            helper.playCashSound();
            helper.setBalance(-costUnlock,"Expansion");
            // When buyable is true the research flag counter is lowered by one, matching the +1
            // that updateBuyButton adds when an entry becomes affordable.
            if(buyable){
                helper.flagManager.setFlagCounter("research",-1);
            }

            PlayerPrefs.SetInt("rev_research_"+researchName+"_finished",1);
            status = 1;
            helper.researchRevamp.split_setButton(1);

            setBuyButton_hurry();
            showResearcherButtons();
            // Adding one researcher does nothing if none is free; setResearcher then reloads the
            // saved count.
            addResearcherToProject(1);
            setResearcher();
        }
    }
    /// <summary>
    /// Pays the current hurry price and finishes at once; setting usedHurry keeps giveReward from
    /// firing the achievement.
    /// </summary>
    public void buyNext_hurry(){
        if(helper.checkBalance(costHurry,"Expansion")){
            helper.playCashSound();
            helper.setBalance(-costHurry,"Expansion");
            usedHurry = true;
            giveReward();
        }
    }

    private void showLockedStatus(){
        button_locked_researcher.SetActive(true);
        button_unlocked_researcher.SetActive(false);
    }
    private void showResearcherButtons(){
        button_locked_researcher.SetActive(false);
        button_unlocked_researcher.SetActive(true);
    }

    /// <summary>
    /// Buildings use the city icon set; any other category uses research icons.
    /// </summary>
    void setGraphic(){
        string folder = string.Empty;
        if(category == "Building"){
            folder = "CityIcons";
        }else{
            folder = "ResearchIcons";
        }
        image.sprite = helper.loadSprite(folder,graphic);
    }

    /// <summary>
    /// Reads the saved researcher count and shows output without the clickedPortrait bonus that
    /// setProgressData applies.
    /// </summary>
    public void setResearcher(){
        //researcher
        activeResearchers = PlayerPrefs.GetFloat("rev_research_"+researchData.Name+"_researcher_count",0);
        text_researcher.text = activeResearchers+"";



        activeOutput = activeResearchers*helper.researchRevamp.ideaOutput;
        text_output.text = activeOutput+" / s";
        colorResearcherButtons(activeResearchers,helper.researchRevamp.researcherAvailable);
    }

    /// <summary>
    /// Adds value researchers, and a negative value removes them. The change applies only if enough
    /// are free and the count stays non-negative; removals always pass the first test, since
    /// subtracting a negative value raises it. An applied change updates the shared used total,
    /// this entry's saved count and its output, and starts or stops the coroutines.
    /// </summary>
    public void addResearcherToProject(int value){

        //if there is a researcher available
        if(helper.researchRevamp.researcherAvailable-value >= 0 && activeResearchers+value>=0){
        //save to playerprefs
        PlayerPrefs.SetFloat("educated_citizens_used",PlayerPrefs.GetFloat("educated_citizens_used")+value);
        //update header text (calls setSubheader too)
        helper.researchRevamp.setHeaderContent();


		//update text on this entry
		activeResearchers += value;
		text_researcher.text = activeResearchers+"";

        //save count to playerprefs
        PlayerPrefs.SetFloat("rev_research_"+researchData.Name+"_researcher_count",activeResearchers);

        updateIdeaOutput();

        // The first researcher starts the coroutine pair; later additions find it already running.
        if(coroutine == null){
            coroutine = helper.coroutineManager.researchEntry_reduceTime(this);
            coroutine2 = helper.coroutineManager.researchEntry_calculateAverageClick(this);
            helper.coroutineManager.startCoroutine_researchEntry_reduceTime(coroutine, coroutine2);
        }
        // When the count reaches zero the coroutines are stopped and the progress tween is killed
        // by its researchName id, which freezes the bar.
        if(activeResearchers <= 0 && coroutine != null){
            helper.coroutineManager.stopCoroutine_researchEntry_reduceTime(coroutine, coroutine2);
            coroutine = null;
            coroutine2 = null;
            DOTween.Kill(researchName, false);
        }
        }else if(activeResearchers+value>=0){
            // Asking for more than the free researchers flashes the header count red twice; a
            // flash still playing is not restarted.
            if(researcherTween == null){
                researcherTween = helper.researchRevamp.text_researcher.DOColor(new Color(1, 0, 0, 1f), .2f).SetLoops(2,LoopType.Yoyo);
            }else{
                if(!researcherTween.IsPlaying()){
                    researcherTween = helper.researchRevamp.text_researcher.DOColor(new Color(1, 0, 0, 1f), .2f).SetLoops(2,LoopType.Yoyo);
                }
            }
        }

        // Hold one +1 on the return button while researchers are assigned, and take it back at
        // zero.
        if(activeResearchers>0 && !returnButtonSet){
            helper.researchRevamp.return_setButton(1);
            returnButtonSet = true;
        }
        if(activeResearchers==0 && returnButtonSet){
            helper.researchRevamp.return_setButton(-1);
            returnButtonSet = false;
        }

        // Called whether or not the change was applied.
        helper.researchRevamp.updateAllResearchButtons();
    }

    public void updateResearchAddRemoveButtons(){
        colorResearcherButtons(activeResearchers,helper.researchRevamp.researcherAvailable);
    }

    /// <summary>
    /// Minus turns grey when nothing is assigned and plus turns grey when none are free; the
    /// parameters shadow the fields of the same name.
    /// </summary>
    private void colorResearcherButtons(float activeResearchers, float researcherAvailable){
        if(activeResearchers<=0){
            button_minus.GetComponent<Image>().color = new Color32(160,160,160,255);
        }else{
            button_minus.GetComponent<Image>().color = new Color32(161,139,152,255);
        }

        if(researcherAvailable<=0){
            button_plus.GetComponent<Image>().color = new Color32(160,160,160,255);
        }else{
            button_plus.GetComponent<Image>().color = new Color32(161,139,152,255);
        }
    }

    /// <summary>
    /// Applies the effect encoded in type, then marks the research finished and returns its
    /// researchers. The early return on a stored status of 2 keeps the reward from being applied
    /// twice.
    /// </summary>
    public void giveReward(){
        if(PlayerPrefs.GetInt("rev_research_"+researchName+"_finished",0)==2){
            return;
        }
        // type is an underscore-separated code checked in this order, and the first match wins;
        // the numbers after the prefix feed the effect.
        if(type == "building"){
            PlayerPrefs.SetInt("rev_city_"+researchName+"_researched", 1);
            helper.menuRevamp.addSingleBasementUpgradeAfterResearch();
        }else if(type.StartsWith("clever")){
            // e.g. clever_1 raises the idea rate from its default of 2 to 3.
            float amount = float.Parse(type.Split('_')[1]);
            PlayerPrefs.SetFloat("educated_citizens_idea_rate",PlayerPrefs.GetFloat("educated_citizens_idea_rate",2)+amount);
            helper.researchRevamp.setHeaderContent();
            helper.researchRevamp.updateAllIdeaOutputs();
        }else if(type.StartsWith("floor")){
            // A percentage discount folded into a running multiplier: floor_10 gives 0.9, and a
            // second floor_10 takes a stored 1 to 0.81.
            float amount = (100-float.Parse(type.Split('_')[1]))/100;
            PlayerPrefs.SetFloat("rev_reserach_cheaper_floors",PlayerPrefs.GetFloat("rev_reserach_cheaper_floors",1)*amount);

            helper.updateDollarButtons = true;

        }else if(type.StartsWith("base")){
            float amount = (100-float.Parse(type.Split('_')[1]))/100;
            PlayerPrefs.SetFloat("rev_reserach_cheaper_basements",PlayerPrefs.GetFloat("rev_reserach_cheaper_basements",1)*amount);

            helper.updateExpansionButtons = true;
        }else if(type.StartsWith("up")){
            // Format up_from_to_multiplier: stores the multiplier under the floor-from-basement
            // key, then refills the target floor and recalculates from the source basement.
            string[] parts = type.Split('_');

            string from_level = parts[1];
            string to_level = parts[2];
            float multiplier = float.Parse(parts[3]);
            PlayerPrefs.SetFloat("rev_synergy_of_floor_"+to_level+"_from_basement_"+from_level,multiplier);
            helper.synergyManager.fillSynergy_floorFromBasement_single(int.Parse(to_level));
            helper.synergyManager.recalculateAllSynergyValues_floorFromBasement(int.Parse(from_level));
            helper.updateTowerEntries = true;
        }else if(type.StartsWith("down")){
            // Mirror of the up case, for basements drawing from floors.
            string[] parts = type.Split('_');

            string from_level = parts[1];
            string to_level = parts[2];
            float multiplier = float.Parse(parts[3]);

            PlayerPrefs.SetFloat("rev_synergy_of_basement_"+to_level+"_from_floor_"+from_level,multiplier);
            helper.synergyManager.fillSynergy_basementFromFloor_single(int.Parse(to_level));
            helper.synergyManager.recalculateAllSynergyValues_basementFromFloor(int.Parse(from_level));
            helper.updateBasementEntries = true;
        }else if(type.StartsWith("level")){
            int amount = int.Parse(type.Split('_')[1]);
            PlayerPrefs.SetInt("rev_research_foundation",PlayerPrefs.GetInt("rev_research_foundation",0)+amount);
        }else if(type.StartsWith("cits")){
            // Format cits_floor_amount: adds amount citizens to that floor and refreshes its tower
            // row.
            string[] parts = type.Split('_');

            string floor = parts[1];
            float amount = float.Parse(parts[2]);

            PlayerPrefs.SetFloat("rev_level_"+floor+"_citizens",PlayerPrefs.GetFloat("rev_level_"+floor+"_citizens",0)+amount);
            helper.tower.updateSingleTowerEntry(int.Parse(floor));
        }else if(type.StartsWith("turbo")){
            string[] parts = type.Split('_');

            string floor = parts[1];
            int level = int.Parse(floor);
            helper.charger.giveReward(level);


        }

        //deactivate toggle
        if(toggle.activeSelf){
            toggle.SetActive(false);
            helper.researchRevamp.toggledEntry = null;
            helper.speedUpManager.speedUpSection = string.Empty;
        }

        //Achievement
        if(!usedHurry){
            helper.triggerAchievement("Research Finished",researchName,description);
        }

        //set research to finished: 2
        PlayerPrefs.SetInt("rev_research_"+researchName+"_finished",2);
        status = 2;
        //update buttons at topbar
        helper.researchRevamp.split_setButton(-1);

        //return all researchers
        addResearcherToProject(-(int)activeResearchers);

        //update lists
        helper.researchRevamp.allResearches_copy.Remove(researchData);
        helper.researchRevamp.addSingleResearch(this.transform);

        //increase research stat
        helper.counterManager.setResearches(true,1);

        // The first-research tutorial task advances only while hints are pending and at most one
        // research is counted.
        if(!helper.gotAllHints
           && helper.counterManager.cur_research <= 1
           && helper.taskManager.ready
           && helper.taskManager.currentTask.name == "task_research01"){
            helper.taskManager.progressTask(1);
        }

        // At exactly ten finished researches, and only if the hint was never shown, the
        // researchBirds hint appears and two flags are set.
        if(helper.counterManager.cur_research == 10 && PlayerPrefs.GetInt("hint_gotResearchBirds",0) == 0){
            helper.tutorialManager.showHint("researchBirds");

            helper.flagManager.setFlag("store");
            helper.flagManager.setFlag("bird");
        }

        if(helper.taskManagerReal.currentTask.kind == "researches"){
            helper.taskManagerReal.progressTask(1);
        }

        // Takes back this entry's count on the research flag counter if it was still counted as
        // affordable.
        if(buyable){
            helper.flagManager.setFlagCounter("research",-1);
        }

        //add to statistics
        double data_ideas = Convert.ToDouble(PlayerPrefs.GetString("statistics_researchIdeas","0")) + ideas;
        // Running totals are kept as strings: ideas add the idea total, and time adds ideas
        // divided by one researcher's output.
        PlayerPrefs.SetString("statistics_researchIdeas",data_ideas.ToString());

        double data_time = Convert.ToDouble(PlayerPrefs.GetString("statistics_researchTime","0")) + (ideas/helper.researchRevamp.ideaOutput);
        PlayerPrefs.SetString("statistics_researchTime",data_time.ToString());

        buttonUp();//in case this buttob has active click hold
    }
    /// <summary>
    /// Like the output part of setProgressData, but without the clickedPortrait bonus, the hurry
    /// price or the tween.
    /// </summary>
    public void updateIdeaOutput(){
        activeOutput = activeResearchers*helper.researchRevamp.ideaOutput;
        text_output.text = activeOutput+" / s";

        double divisor = 0;
        if(activeOutput > 0){
            divisor = ideasLeft/activeOutput;
        }else{
            divisor = ideasLeft/helper.researchRevamp.ideaOutput;
        }

        text_time.text = new TimeSpan(0,0, Math.Max((int) divisor,0)).ToString();
    }
    /// <summary>
    /// For cits research, replaces each occurrence of the raw amount in description with the
    /// scaled, formatted value: cits_3_50 with a floor multiplier of 2 and a total of 1.5 shows
    /// formMoney(150).
    /// </summary>
    public void updateCitizenDescription(){
        if(type.StartsWith("cits")){
            string[] parts = type.Split('_');

            string floor = parts[1];
            float amount = float.Parse(parts[2]);

            double multiplier = Convert.ToDouble(PlayerPrefs.GetString("rev_level_"+floor+"_space_multiplier","1"));
            double multiplierTotal = Convert.ToDouble(PlayerPrefs.GetString("All tower space","1"));

            double output = amount * multiplier * multiplierTotal;

            description = description.Replace(amount.ToString(),helper.formMoney(output));
            text_description.text = description;
        }
    }

    /// <summary>
    /// Subtracts timeDiff times the current output, e.g. 100 at 3 per second removes 300 ideas; the
    /// display is not refreshed here.
    /// </summary>
    public void calculateOfflineResearch(){
        ideasLeft -= Helper2.timeDiff*activeOutput;
    }

    public void clickPortrait(){
        setToggle();
    }

    /// <summary>
    /// Deselects other toggles first, so this entry becomes the single toggled research.
    /// </summary>
    public void setToggle(){
        helper.speedUpManager.deselectToggles();

        toggle.SetActive(true);
        helper.researchRevamp.toggledEntry = this;

        helper.speedUpManager.speedUpSection = "research";

    }
    /// <summary>
    /// Refreshes affordability for the current status; the research flag counter moves by one only
    /// when affordability changes, up on becoming affordable and down on losing it.
    /// </summary>
    public void updateBuyButton(){
        if(helper == null){
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        if(status == 0){
            bool checkUnlock = helper.checkBalance(costUnlock,"Expansion");
            if(checkUnlock != buyable){
                buyable = checkUnlock;
                if(!checkUnlock){
                    button_unlock.GetComponent<Image>().color = new Color32(160,160,160,255);
                    helper.flagManager.setFlagCounter("research",-1);
                }else{
                    button_unlock.GetComponent<Image>().color = new Color32(210,149,73,255);
                    helper.flagManager.setFlagCounter("research",1);
                }
            }
        }
        if(status == 1){
            bool checkHurry = helper.checkBalance(costHurry,"Expansion");
            if(checkHurry != buyable){
                buyable = checkHurry;

                if(!checkHurry){
                    button_hurry.GetComponent<Image>().color = new Color32(160,160,160,255);
                    helper.flagManager.setFlagCounter("research",-1);
                }else{
                    button_hurry.GetComponent<Image>().color = new Color32(210,149,73,255);
                    helper.flagManager.setFlagCounter("research",1);
                }
            }
        }
    }

    /// <summary>
    /// While locked, first tries to unlock and finish in one payment; otherwise it unlocks, or
    /// hurries when ongoing. If the fallback unlock succeeds, status becomes 1 and a hurry is also
    /// attempted in the same call.
    /// </summary>
    public void quickBuy(){//button in toggle menu
        bool success = false;
        if(status == 0){
            success = buyNext_both();
        }

        if(success==false){
            if(status == 0){
                buyNext_unlock();
            }
            if(status == 1){
                buyNext_hurry();
            }
        }



    }

    /// <summary>
    /// Pays the unlock and current hurry prices together, e.g. 500 and 200 need a balance check on
    /// 700, then goes straight to giveReward.
    /// </summary>
    bool buyNext_both(){
        double combinedPrice = costUnlock + costHurry;
        if(helper.checkBalance(combinedPrice,"Expansion")){
            helper.playCashSound();
            helper.setBalance(-combinedPrice,"Expansion");
            PlayerPrefs.SetInt("rev_research_"+researchName+"_finished",1);
            status = 1;
            helper.researchRevamp.split_setButton(1);

            //counts as hurried, so no achievement is triggered
            usedHurry = true;
            giveReward();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts a click hold; Update begins repeating a quarter second after this time.
    /// </summary>
    public void buttonDown(string kind){
        clickhold_buttonPressed = true;
        clickhold_time = Time.time;
        clickhold_kind = kind;
    }
    /// <summary>
    /// Resetting the counter makes the next hold start again at steps of 1.
    /// </summary>
    public void buttonUp(){
        clickhold_buttonPressed = false;
        clickhold_counter = 0;
    }

    /// <summary>
    /// Repeats every frame while held past 0.25 s, in steps that grow with the repeat count: 1 for
    /// the first 21 frames, then 2, 4 and 8 for 30 frames each, then 16.
    /// </summary>
    void Update(){
        if(clickhold_buttonPressed && Time.time-clickhold_time > .25f){
            if(clickhold_counter < 21){
                clickhold_amount = 1;
            }else if(clickhold_counter < 51){
                clickhold_amount = 2;
            }else if( clickhold_counter < 81){
                clickhold_amount = 4;
            }else if( clickhold_counter < 111){
                clickhold_amount = 8;
            }else{
                clickhold_amount = 16;
            }

            if(clickhold_kind == "plus"){
                // Plus is clamped to the free researchers and minus to those assigned, so a large
                // step never overshoots; e.g. a step of 8 with 5 free adds 5.
                if(helper.researchRevamp.researcherAvailable-clickhold_amount < 0){
                    clickhold_amount = (int)helper.researchRevamp.researcherAvailable;
                }
                addResearcherToProject(clickhold_amount);
            }
            if(clickhold_kind == "minus"){
                if(activeResearchers-clickhold_amount < 0){
                    clickhold_amount = (int)activeResearchers;
                }
                addResearcherToProject(-clickhold_amount);
            }
            clickhold_counter++;
        }
    }

    /// <summary>
    /// Goes through the same availability checks as a single plus or minus press.
    /// </summary>
    public void setSplitResearcher(int number){
        addResearcherToProject(number);
    }

    /// <summary>
    /// Releases every researcher on this entry; does nothing when none are assigned.
    /// </summary>
    public void returnResearcher(){
        if(activeResearchers>0){
            addResearcherToProject(-(int)activeResearchers);
        }
    }
}
