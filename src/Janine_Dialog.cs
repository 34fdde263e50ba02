using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// The friendship dialog of the secretary. Friendship is stored in janine_friendship and grows
/// daily by friendshipGrowth, the sum of the friendship gains of the unlocked outfits. Reaching a
/// revJanineRewards row's Unlock tells its story and makes its question available to the quiz
/// (go_aDialog). The gift timers (Janine_Timers) are its children.
/// </summary>
public class Janine_Dialog : MonoBehaviour
{
    public Helper2 helper;

    public Text text_friendship;
    public Text text_growth;
    public Text text_bowling;
    public Text text_movie;

    public List<Janine_Timers> allTimers;
    public GameObject go_aDialog;

    public int present_currentlyOpen = 0;

    List<GDErevJanineRewardsData> allRewards;
    bool timersStarted = false;

    void Start ()
    {
        startTimers();
    }

    void OnEnable ()
    {
        setHeader();
        clickable_setHeader("bowling");
        clickable_setHeader("movie");
        startTimers();
        helper.flagManager.removeFlag("janine_menuButton2");
    }

    // The gift timers run once the secretary is a friend (LoveEntry renames her then).
    void startTimers ()
    {
        if (timersStarted || PlayerPrefs.GetString("friendshipJanine", "Miss Melnitz") == "Miss Melnitz") {
            return;
        }
        timersStarted = true;
        for (int i = 0; i < allTimers.Count; i++) {
            allTimers[i].setContent();
        }
    }

    void setHeader ()
    {
        text_friendship.text = PlayerPrefs.GetInt("janine_friendship", 0).ToString();
        text_growth.text = "+" + helper.friendshipGrowth + " Daily Friendship";
    }

    /// <summary>
    /// Sums the daily friendship gain of every outfit owned; "regular" is always owned.
    /// </summary>
    public void calculateFrienshipGrowth ()
    {
        int growth = 0;
        OutfitEntry[] outfits = helper.dialogOutfit.GetComponentsInChildren<OutfitEntry>(true);
        for (int i = 0; i < outfits.Length; i++) {
            if (outfits[i].kind == "regular" || PlayerPrefs.GetInt("outfit_janine_" + outfits[i].kind, 0) == 1) {
                growth += outfits[i].friendship_gain;
            }
        }
        helper.friendshipGrowth = growth;
        text_growth.text = "+" + growth + " Daily Friendship";
    }

    /// <summary>
    /// Adds friendship and unlocks every story row it now reaches, each once.
    /// </summary>
    public void checkForReward (int amount)
    {
        int friendship = PlayerPrefs.GetInt("janine_friendship", 0) + amount;
        PlayerPrefs.SetInt("janine_friendship", friendship);
        text_friendship.text = friendship.ToString();

        if (allRewards == null) {
            allRewards = GDEDataManager.GetAllItems<GDErevJanineRewardsData>();
        }

        for (int i = 0; i < allRewards.Count; i++) {
            GDErevJanineRewardsData reward = allRewards[i];
            if (friendship >= reward.Unlock && PlayerPrefs.GetInt("janine_reward_" + reward.Id, 0) == 0) {
                PlayerPrefs.SetInt("janine_reward_" + reward.Id, 1);
                // Questions are drawn only up to the highest story told.
                if (reward.QuestionId > PlayerPrefs.GetInt("janine_question_count", 0)) {
                    PlayerPrefs.SetInt("janine_question_count", reward.QuestionId);
                }
                helper.triggerAchievement("Friendship", reward.Name, reward.Description);
                helper.flagManager.setFlag("janine_shop");
            }
        }

        helper.dialogOutfit.checkForReward("friendly", friendship);
    }

    /// <summary>
    /// Shows how often an activity was done, from janine_act_&lt;kind&gt;.
    /// </summary>
    public void clickable_setHeader (string kind)
    {
        int count = PlayerPrefs.GetInt("janine_act_" + kind, 0);
        if (kind == "bowling") {
            text_bowling.text = count + "x";
        }
        if (kind == "movie") {
            text_movie.text = count + "x";
        }
    }

    /// <summary>
    /// present_currentlyOpen is the present_number of the gift opened last; 0 collects nothing.
    /// </summary>
    public void clickable_collectPresent (int multiplier)
    {
        for (int i = 0; i < allTimers.Count; i++) {
            if (allTimers[i].present_number == present_currentlyOpen) {
                allTimers[i].collectPresent(multiplier);
            }
        }
    }

    public void setPresentsAfterOffline ()
    {
        for (int i = 0; i < allTimers.Count; i++) {
            allTimers[i].setPresentAfterOffline();
        }
    }
}
