/*
 * Shows one build mode's entry in a menu, chosen by the kind string, and handles its unlock and
 * reward progress stored in PlayerPrefs. OnEnable finds the Helper2 on the GameManager object and
 * resolves the currently selected mode. It then calls getStatus to load that kind's saved values
 * into the fields, and setContent to draw either the locked or the unlocked view. checkForReward
 * unlocks the mode once a build count reaches counter_max, and checkForPerfectReward adds perfect
 * parts and grants gold at the thresholds from getPerfectNext. clickedToggle hands selection to
 * the dialog, and addBonus adds to the saved bonus of unlocked modes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamemodeEntry : MonoBehaviour {

    public Helper2 helper;
    public string kind;
    /// <summary>
    /// Kept as text: the value "0" marks a mode that cannot be unlocked, and any other value is
    /// parsed with int.Parse in checkForReward, so it must hold digits.
    /// </summary>
    public string counter_max;
    public string desc_locked;
    public string desc_unlocked;

    public Toggle toggle;
    public Text text_description;
    public Text text_unlocked;
    public Text text_bonus;
    public GameObject image_lock;
    public GameObject image_bg1;
    public GameObject image_bg2;

    /// <summary>
    /// 1 means unlocked and 0 means locked; the regular kind is set to 1 without reading a saved
    /// flag.
    /// </summary>
    int status;
    int counter_cur;
    int stats_tokens;
    int stats_used;
    int stats_highscore;
    int stats_perfect_cur;
    int stats_perfect_next;
    int stats_perfect_level;
    int stats_bonus;
    string currentGamemode = "";
    string kindFullName = "";

    void Start(){

    }

    void OnEnable(){
        helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        if(helper.canvasManager.gameMode == ""){
            // An empty mode on the canvas manager falls back to the saved choice, and to "regular"
            // if nothing was saved.
            currentGamemode = PlayerPrefs.GetString("mode_currentGamemode", "regular");
        } else {
            currentGamemode = helper.canvasManager.gameMode;
        }
        getStatus();
        setContent();
    }

    /// <summary>
    /// A kind matching none of the branches leaves every field at its default, so status stays 0
    /// and the entry shows as locked.
    /// </summary>
    void getStatus(){
        if(kind == "regular"){
            status = 1;
            counter_cur = 0;
            stats_tokens = PlayerPrefs.GetInt("mode_regular_tokens", 0);
            stats_used = PlayerPrefs.GetInt("statistics_buildingManually", 0);
            stats_highscore = PlayerPrefs.GetInt("BEST_SCORE", 0);
            stats_perfect_cur = PlayerPrefs.GetInt("mode_regular_perfect_count", 0);
            stats_perfect_level = PlayerPrefs.GetInt("mode_regular_perfect_level", 0);
            stats_perfect_next = getPerfectNext(stats_perfect_level);
            stats_bonus = PlayerPrefs.GetInt("mode_regular_bonus", 0);
            kindFullName = "Tap it";
        }
        if(kind == "hold"){
            status = PlayerPrefs.GetInt("mode_hold_unlocked", 0);
            // The unlock progress for hold and time is the count of regular manual builds.
            counter_cur = PlayerPrefs.GetInt("statistics_buildingManually", 0);
            stats_tokens = PlayerPrefs.GetInt("mode_hold_tokens", 0);
            stats_used = PlayerPrefs.GetInt("statistics_buildingManually_hold", 0);
            stats_highscore = PlayerPrefs.GetInt("BEST_SCORE_hold", 0);
            stats_perfect_cur = PlayerPrefs.GetInt("mode_hold_perfect_count", 0);
            stats_perfect_level = PlayerPrefs.GetInt("mode_hold_perfect_level", 0);
            stats_perfect_next = getPerfectNext(stats_perfect_level);
            stats_bonus = PlayerPrefs.GetInt("mode_hold_bonus", 0);
            kindFullName = "Hold it";
        }
        if(kind == "time"){
            status = PlayerPrefs.GetInt("mode_time_unlocked", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_buildingManually", 0);
            stats_tokens = PlayerPrefs.GetInt("mode_time_tokens", 0);
            stats_used = PlayerPrefs.GetInt("statistics_buildingManually_time", 0);
            stats_highscore = PlayerPrefs.GetInt("BEST_SCORE_time", 0);
            stats_perfect_cur = PlayerPrefs.GetInt("mode_time_perfect_count", 0);
            stats_perfect_level = PlayerPrefs.GetInt("mode_time_perfect_level", 0);
            stats_perfect_next = getPerfectNext(stats_perfect_level);
            stats_bonus = PlayerPrefs.GetInt("mode_time_bonus", 0);
            kindFullName = "Time it";
        }
        if(kind == "tactics"){
            status = PlayerPrefs.GetInt("mode_tactics_unlocked", 0);
            // Tactics counts builds from the regular, hold and time modes together, and lucky
            // below adds tactics builds as well.
            counter_cur = PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0);
            stats_tokens = PlayerPrefs.GetInt("mode_tactics_tokens", 0);
            stats_used = PlayerPrefs.GetInt("statistics_buildingManually_tactics", 0);
            stats_highscore = PlayerPrefs.GetInt("BEST_SCORE_tactics", 0);
            stats_perfect_cur = PlayerPrefs.GetInt("mode_tactics_perfect_count", 0);
            stats_perfect_level = PlayerPrefs.GetInt("mode_tactics_perfect_level", 0);
            stats_perfect_next = getPerfectNext(stats_perfect_level);
            stats_bonus = PlayerPrefs.GetInt("mode_tactics_bonus", 0);
            kindFullName = "Tactics";
        }
        if(kind == "lucky"){
            status = PlayerPrefs.GetInt("mode_lucky_unlocked", 0);
            counter_cur = PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingManually_hold", 0) + PlayerPrefs.GetInt("statistics_buildingManually_time", 0) + PlayerPrefs.GetInt("statistics_buildingManually_tactics", 0);
            stats_tokens = PlayerPrefs.GetInt("mode_lucky_tokens", 0);
            stats_used = PlayerPrefs.GetInt("statistics_buildingManually_lucky", 0);
            stats_highscore = PlayerPrefs.GetInt("BEST_SCORE_lucky", 0);
            stats_perfect_cur = PlayerPrefs.GetInt("mode_lucky_perfect_count", 0);
            stats_perfect_level = PlayerPrefs.GetInt("mode_lucky_perfect_level", 0);
            stats_perfect_next = getPerfectNext(stats_perfect_level);
            stats_bonus = PlayerPrefs.GetInt("mode_lucky_bonus", 0);
            kindFullName = "Lucky 13";
        }
    }

    void setContent(){
        if(status == 0){
            // Each "#" in the locked text becomes the required count.
            text_description.text = desc_locked.Replace("#", counter_max);
            text_unlocked.text = "Locked: " + counter_cur + " / " + counter_max;
            // A requirement of "0" replaces the progress line, because such a mode never unlocks
            // through checkForReward.
            if(counter_max == "0"){
                text_unlocked.text = "Cannot be unlocked yet";
            }
            // Hiding the toggle keeps a locked mode from being selected.
            toggle.gameObject.SetActive(false);
        } else {
            text_description.text = getStatistics();
            text_unlocked.text = "Unlocked";
            toggle.gameObject.SetActive(true);
            image_lock.SetActive(false);
            image_bg1.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
            image_bg2.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
            if(stats_bonus > 0){
                text_bonus.text = "+" + stats_bonus + "% Bonus";
            } else {
                text_bonus.text = "";
            }
            // Only the entry whose kind equals the current mode shows as selected.
            if(currentGamemode == kind){
                toggle.isOn = true;
            } else {
                toggle.isOn = false;
            }
        }
    }

    string getStatistics(){
        string tmp = "";
        tmp += "Times used: " + stats_used + "\n";
        tmp += "Highscore: " + stats_highscore + "\n";
        tmp += "Perfect parts : " + stats_perfect_cur + "/" + stats_perfect_next;
        return tmp;
    }

    /// <summary>
    /// The thresholds grow with level: level 0 gives 150, level 1 gives 200+150*(1+0)=350, level 2
    /// gives 400+150*(1+1)=700, and level 3 gives 600+150*(1+4)=1350. Mathf.Pow returns a float,
    /// which is cast back to int.
    /// </summary>
    int getPerfectNext(int level){
        if(level == 0){
            return 150;
        } else {
            return 200*level + 150*(1+(int)Mathf.Pow((level - 1), 2));
        }
    }

    public void clickedToggle(){
        print("clickedToggle with status = " + status);
        // Locked entries ignore clicks. All toggles are cleared before this one is switched on, so
        // only this entry stays selected.
        if(status == 1){
            helper.dialogGamemode.removeAllToggles();
            toggle.isOn = true;
            helper.dialogGamemode.setGamemode(kind);
        }
    }

    public void checkForReward(int amount){
        print("gamemode checkForReward " +kind + " with " + amount);
        // A call made before the object was enabled has no helper yet. Running OnEnable also loads
        // status and kindFullName, which the unlock check below needs.
        if(helper == null){
            OnEnable();
        }
        // Short-circuiting checks the "0" case before int.Parse runs. For example, with
        // counter_max "50", an amount of 50 or more unlocks a locked mode.
        if(status == 0 && counter_max != "0" && amount >= int.Parse(counter_max)){
            PlayerPrefs.SetInt("mode_" + kind + "_unlocked", 1);
            helper.triggerAchievement("New opportunities", "Build mode unlocked", "You can now use the " + kindFullName + " build mode.");
            status = 1;
            helper.flagManager.setFlag("playChange");
            helper.flagManager.setFlag("playButton");
            // The hint is shown only once; the value -1 records that it was shown.
            if(kind == "hold" && PlayerPrefs.GetInt("hint_gotGamemode", 0) == 0){
                PlayerPrefs.SetInt("hint_gotGamemode", -1);
                helper.tutorialManager.showHint("gamemode");
            }
            helper.analytics.logEvent_progress("gamemode", kind);
        }
    }

    public void checkForPerfectReward(int size){
        if(helper == null){
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        // The count is read from PlayerPrefs rather than from the field, so it stays correct even
        // when the entry was never enabled.
        stats_perfect_cur = PlayerPrefs.GetInt("mode_" + kind + "_perfect_count", 0);
        stats_perfect_cur += size;
        PlayerPrefs.SetInt("mode_" + kind + "_perfect_count", stats_perfect_cur);

        stats_perfect_level = PlayerPrefs.GetInt("mode_" + kind + "_perfect_level", 0);
        stats_perfect_next = getPerfectNext(stats_perfect_level);
        // The count is cumulative and never reset, and at most one level is added per call. For
        // example, a count of 340 at level 1 plus a size of 20 gives 360, which meets 350, so the
        // level becomes 2 and the next target becomes 700.
        if(stats_perfect_cur >= stats_perfect_next){
            PlayerPrefs.SetInt("mode_" + kind + "_perfect_level", stats_perfect_level + 1);
            helper.triggerAchievement(kindFullName + " Reward", stats_perfect_next + " perfect stacks", "Golden Bricks +5");
            helper.setBalanceFlow("buildModePerfect_" + kind, 5d, "Gold");
        }
    }


    public void addBonus(int size){
        // Bonus accumulates only for unlocked modes and is saved under the kind's own key.
        if(status == 1){
            string prefName = "mode_" + kind + "_bonus";
            PlayerPrefs.SetInt(prefName, PlayerPrefs.GetInt(prefName, 0) + size);
        }
    }
}
