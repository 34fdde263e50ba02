/*
 * Saves the player data a prestige must keep, then writes it back after the wipe, and drives the
 * prestige and promotion upgrade lists. resetKeepMisc and its helpers copy PlayerPrefs values into
 * the keepMisc_int, keepMisc_string and keepMisc_float dictionaries, so they must run before the
 * reset clears storage. resetRefillWishes, resetRefillLove and resetRefillMisc then write those
 * values back. The rest fills pooled menu entries from queued upgrade data, refreshes their buy
 * buttons one per frame, and runs the confirm and upgrade dialogs for prestige and promo entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public partial class Prestige : MonoBehaviour
{

    /// <summary>
    /// Collects what a prestige keeps besides the wishes and love upgrades: the currencies and
    /// investors, boosts and inventory, promotions and tasks (saved just before), and the player's
    /// settings, statistics, achievements, purchases, game modes, secretary, wallet, birds and
    /// blueprints. The run itself (money, floors, basements, upgrades, researches, charger) is only
    /// added by resetKeepExtra and resetKeepCitizens for a full player state. Only stored keys are
    /// collected, so nothing missing is written back with a made-up value.
    /// </summary>
    void resetKeepMisc()
    {
        // These four helpers read with fallback values, so unlike the keep* lists below they store
        // their keys even when nothing was saved, and the later refill writes those fallbacks
        // back.
        resetKeepLoveSpecialSave();
        resetKeepWalletNotes();
        resetKeepBirds();
        resetKeepBlueprints();

        //Currencies and investors
        keepInts("gold", "heart", "adskips", "wheelSpinsLeft", "wheelMultiplier", "promo_material", "gold_keepProgress", "curBricks",
            "prestige_bonus", "prestige_bonus_event", "randomEvent_luckyCount");
        // The raw love save string is kept here as well, besides the parsed values that
        // resetKeepLoveSpecialSave stores.
        keepStrings("key", "prestige_current_investors", "prestige_love_special_save", "achievement_array", "diaryContent");

        //Boosts and inventory
        keepInts("boost_cash_time", "boost_expansion_time", "boost_vip_time", "boost_ad_counter", "boost_ad_rewardCounter",
            "vip_chance_svip", "vip_chance_svip_extra", "vip_attracted_svip", "vip_factor_svip", "timeSaver_timeSum");
        keepStrings("vip_active_invitation", "vip_active_vip");
        keepFloats("boost_cash_multiplier", "vip_modifier", "speedUp_regeneration_speed");
        // Eight multiplier and duration combinations, so eight boost counter keys, for example
        // "boost_10x12h_count".
        foreach (string kind in new string[] { "2x1h", "2x12h", "10x1h", "10x12h", "25x1h", "25x12h", "100x1h", "100x12h" })
        {
            keepInts("boost_" + kind + "_count");
        }
        // Six durations, so six time saver counter keys.
        foreach (string kind in new string[] { "2h", "12h", "1d", "2d", "7d", "14d" })
        {
            keepInts("timeSaver_" + kind + "_count");
        }
        keepInts("speedUp_current_number", "speedUp_max_number");

        //Promotions
        keepInts("promo_unlocked_count");
        // The promo data may not be loaded yet; without this check the loop would throw and the
        // task and settings keys below would not be collected.
        if (allPromoUpgrades != null)
        {
            foreach (List<GDErevPromoUpgradesData> group in allPromoUpgrades.Values)
            {
                foreach (GDErevPromoUpgradesData data in group)
                {
                    // Each promo upgrade keeps its level, campaign counter and unlocked flag under
                    // keys built from its Name, plus its save string on the next line.
                    keepInts("promo_" + data.Name + "_level", "promo_" + data.Name + "_counter", "promo_" + data.Name + "_unlocked");
                    keepStrings("promo_" + data.Name + "_save");
                }
            }
        }

        //Tasks
        keepInts("task_tutorialDone", "task_declineCounter", "task_currentTask_progress", "task_currentTask_tutorial_progress",
            "task_currentTask_timeLeft_running", "task_currentTask_timeLeft_waiting", "task_currentTask_timeLeft_ready",
            "task_complete_floor", "task_complete_tower", "task_complete_city", "task_complete_wishes", "task_complete_researches");
        keepStrings("task_status", "task_currentTaskString", "task_currentTask", "task_nextTask", "task_currentTask_tutorial_name");

        //Settings, hints, achievements, statistics
        keepInts("settings_music", "settings_sound", "settings_lefthand", "settings_prestige", "settings_baseLoss", "settings_adSkips",
            "settings_stacking", "settings_notifications", "settings_updates", "settings_extremeMode");
        keepInts("hint_gotAd", "hint_gotAdBonus", "hint_gotAllHints", "hint_gotBlueprint01", "hint_gotBlueprint02", "hint_gotGamemode",
            "hint_gotHighSociety", "hint_gotHome01", "hint_gotHome03", "hint_gotInvestors01", "hint_gotResearchBirds",
            "hint_gotShuffleButton", "hint_gotTower01", "hint_gotTower02", "hint_gotTurboCharger", "hint_gotWallet");
        keepInts("ach_blue_studied", "ach_blue_unlocked", "ach_build_row50", "ach_build_row100", "ach_build_row150", "ach_build_row200",
            "ach_citizens", "ach_high_society", "ach_money", "ach_task_success", "ach_task_success100", "ach_task_success_row");
        keepInts("statistics_birdsClicked", "statistics_blueprints_total_owned", "statistics_buildingBlueprint", "statistics_buildingLevels",
            "statistics_buildingManually", "statistics_buildingManually_hold", "statistics_buildingManually_lucky",
            "statistics_buildingManually_tactics", "statistics_buildingManually_time", "statistics_buildingPerfect",
            "statistics_chargerCharges", "statistics_chargerStarted", "statistics_heartsSpent", "statistics_highSocietyBuildings",
            "statistics_logins", "statistics_playthroughs", "statistics_prestigeRestarts", "statistics_quickbuyUsed",
            "statistics_shuffles", "statistics_speedUps", "statistics_spins", "statistics_takSuccessful", "statistics_taskStarted",
            "statistics_walletOpend", "playtime_all", "playtime_startTime");
        keepStrings("statistics_idleTime", "statistics_prestigeInvestors", "statistics_researchIdeas", "statistics_researchTime");

        //Purchases, presents, daily and release rewards, rating
        keepInts("purchase_keepProgress", "purchase_specialOffer01", "purchase_specialOffer02", "purchase_specialOffer03",
            "purchase_specialOffer04", "purchase_specialOffer05", "purchase_specialOffer06", "purchase_specialOffer07",
            "purchase_boostSpecialOffer01", "purchase_monthlyOffer_september20", "purchase_monthlyOffer_october20",
            "present_choice20", "present_golden20", "present_newyear20", "present_thankyou1", "present_valentine20");
        keepInts("dailyReward_boost_days", "dailyReward_boost_size_base", "dailyReward_boost_size_current", "dailyReward_day_collected",
            "dailyReward_time", "releaseReward_collected", "releaseReward_time", "rating_eventCounter", "notification_event_love2");
        keepStrings("dailyReward_nextReward", "dailyReward_status", "releaseReward_status", "rating_status");

        //Game modes
        keepStrings("mode_currentGamemode");
        keepInts("BEST_SCORE");
        // Five modes times six keys each, so up to thirty keys, including a best score per mode
        // next to the shared BEST_SCORE.
        foreach (string mode in new string[] { "regular", "hold", "time", "tactics", "lucky" })
        {
            keepInts("mode_" + mode + "_unlocked", "mode_" + mode + "_tokens", "mode_" + mode + "_bonus",
                "mode_" + mode + "_perfect_count", "mode_" + mode + "_perfect_level", "BEST_SCORE_" + mode);
        }

        //Secretary, wallet, shuffle unlocks
        keepStrings("friendshipJanine", "janine_question_past", "outfit_currentOutfit", "wallet_titleName", "wallet_eventTitles");
        keepInts("janine_friendship", "janine_act_bowling", "janine_act_movie", "janine_question_count", "janine_question_ready",
            "outfit_hasChoosen", "wallet_titleNumber", "firstVisitWallet");
        // Three timer slots, numbered from 1, each with a status string and a time.
        for (int i = 1; i <= 3; i++)
        {
            keepStrings("janine_timer_status_" + i);
            keepInts("janine_timer_time_" + i);
        }
        // Fifteen outfit flags, one key per outfit name.
        foreach (string outfit in new string[] { "bee", "chic", "christmas", "diligent", "easter", "friendly", "halloween", "icy",
            "lovely", "musically", "skilled", "smart", "speedy", "sporty", "valentine" })
        {
            keepInts("outfit_janine_" + outfit);
        }
        // PlayerPrefs keys may contain spaces, so these names are used as they are.
        keepInts("shuffle_Decimal Movement", "shuffle_Decimal Movement II", "shuffle_Luck Chance", "shuffle_Luck Chance II",
            "shuffle_Shuffle Event Rewards", "shuffle_Shuffle Offline Income", "shuffle_Unlimited Shuffles");
    }

    /// <summary>
    /// Copies each listed key that exists into keepMisc_int. Keys that are absent are skipped, so
    /// the refill leaves them unset instead of writing 0. A repeated key overwrites the earlier
    /// copy.
    /// </summary>
    void keepInts(params string[] keys)
    {
        foreach (string key in keys)
        {
            if (PlayerPrefs.HasKey(key))
            {
                keepMisc_int[key] = PlayerPrefs.GetInt(key);
            }
        }
    }

    /// <summary>
    /// Same as keepInts, but for string values into keepMisc_string.
    /// </summary>
    void keepStrings(params string[] keys)
    {
        foreach (string key in keys)
        {
            if (PlayerPrefs.HasKey(key))
            {
                keepMisc_string[key] = PlayerPrefs.GetString(key);
            }
        }
    }

    /// <summary>
    /// Same as keepInts, but for float values into keepMisc_float.
    /// </summary>
    void keepFloats(params string[] keys)
    {
        foreach (string key in keys)
        {
            if (PlayerPrefs.HasKey(key))
            {
                keepMisc_float[key] = PlayerPrefs.GetFloat(key);
            }
        }
    }

    /// <summary>
    /// Parses the love save string into separate kept values. Pieces are split on '~'. In each
    /// piece, the text before the first underscore picks the target key and the text between the
    /// first and second underscore is the value.
    /// </summary>
    void resetKeepLoveSpecialSave()
    {
        // A missing save gives "", which splits into one empty piece that the loop skips, so
        // nothing is kept.
        var pSplit = PlayerPrefs.GetString("prestige_love_special_save", "").Split('~');
        print("prestige_love_special_save = " + PlayerPrefs.GetString("prestige_love_special_save", ""));
        print("split.Length = " + pSplit.Length);
        for (int l = 0; l < pSplit.Length; l++)
        {
            var key = pSplit[l];
            // Skips the empty pieces that a leading, trailing or doubled '~' produces.
            if (key.Length == 0)
            {
                continue;
            }
            var keyType = key.Split('_')[0];
            // Only the second segment is used, so for a piece "pet1_a_b" the kept value is "a".
            var keyValue = key.Split('_')[1];

            if (keyType == "love")
            {
                // For love pieces the whole piece becomes part of the key, so "love_abc" marks
                // "rev_love_abc_bought" as 1.
                keepMisc_int["rev_" + key + "_bought"] = 1;
            }
            else if (keyType == "wife")
            {
                // Wife and child name and sex values are stored upper-cased through helper. Pet,
                // sport, music and dance values are stored as they are. Unknown types are ignored.
                keepMisc_string["rev_love_wife"] = helper.toUpperCase(keyValue);
            }
            else if (keyType == "child1sex")
            {
                keepMisc_string["rev_love_child1sex"] = helper.toUpperCase(keyValue);
            }
            else if (keyType == "child1name")
            {
                keepMisc_string["rev_love_child1name"] = helper.toUpperCase(keyValue);
            }
            else if (keyType == "child2sex")
            {
                keepMisc_string["rev_love_child2sex"] = helper.toUpperCase(keyValue);
            }
            else if (keyType == "child2name")
            {
                keepMisc_string["rev_love_child2name"] = helper.toUpperCase(keyValue);
            }
            else if (keyType == "pet1")
            {
                keepMisc_string["rev_love_pet1"] = keyValue;
            }
            else if (keyType == "child2sport")
            {
                keepMisc_string["rev_love_child2sport"] = keyValue;
            }
            else if (keyType == "child1music")
            {
                keepMisc_string["rev_love_child1music"] = keyValue;
            }
            else if (keyType == "danceKind")
            {
                keepMisc_string["rev_love_danceKind"] = keyValue;
            }
        }
    }

    /// <summary>
    /// Keeps the citizen count of each of 20 levels and the luxury settings. It always reads with
    /// fallbacks, so every key here is stored.
    /// </summary>
    void resetKeepCitizens()
    {
        for (int i = 1; i <= 20; i++)
        {
            // Levels 1 to 20 with a fallback of 0. resetRefillMisc skips zero floats, so a level
            // with no citizens is not written back.
            keepMisc_float["rev_level_" + i + "_citizens"] = PlayerPrefs.GetFloat("rev_level_" + i + "_citizens",0);
        }
        keepMisc_float["rev_maxLevel"] = PlayerPrefs.GetFloat("rev_maxLevel",0);

        // Stored as a string with a fallback of "0". Because it is never empty, it is always
        // written back.
        keepMisc_string["rev_luxury_citizens"] = PlayerPrefs.GetString("rev_luxury_citizens", "0");
        // The tower and basement bonuses fall back to 5 and the luxury level to 1, so a player who
        // never saved them gets these starting values written back.
        keepMisc_float["rev_luxury_towerBonus"] = PlayerPrefs.GetFloat("rev_luxury_towerBonus", 5);
        keepMisc_float["rev_luxury_basementBonus"] = PlayerPrefs.GetFloat("rev_luxury_basementBonus", 5);
        keepMisc_int["rev_luxury_level"] = PlayerPrefs.GetInt("rev_luxury_level", 1);
    }

    /// <summary>
    /// Keeps 17 sections times 28 notes, 476 int keys in all, named by section name plus "_note_"
    /// plus the index. sectionNames needs at least 17 entries.
    /// </summary>
    void resetKeepWalletNotes()
    {
        for (int c = 0; c < 17; c++)
        {
            for (int e = 0; e < 28; e++)
            {
                // A missing note reads as 0 and is stored, so it is written back as an explicit 0.
                keepMisc_int[helper.gdeManager.sectionNames[c] + "_note_" + e] = PlayerPrefs.GetInt(helper.gdeManager.sectionNames[c] + "_note_" + e);
            }
        }
    }

    /// <summary>
    /// Keeps the bird settings and which birds are owned. The fallbacks here (for example a scare
    /// time of 20, a counter of 1 and a modifier of 2) are the values written back when a key was
    /// never saved.
    /// </summary>
    void resetKeepBirds()
    {
        keepMisc_string["birds_activeBird"] = PlayerPrefs.GetString("birds_activeBird", "Pigeon");
        keepMisc_int["birds_scareTime"] = PlayerPrefs.GetInt("birds_scareTime", 20);
        keepMisc_int["birds_maxTime"] = PlayerPrefs.GetInt("birds_maxTime", 5);
        keepMisc_int["birds_counter"] = PlayerPrefs.GetInt("birds_counter", 1);
        keepMisc_int["birds_autoScare"] = PlayerPrefs.GetInt("birds_autoScare", 0);
        keepMisc_int["birds_scareButton"] = PlayerPrefs.GetInt("birds_scareButton", 0);
        keepMisc_int["birds_researchBoost"] = PlayerPrefs.GetInt("birds_researchBoost", 0);
        keepMisc_int["birds_offlineTime"] = PlayerPrefs.GetInt("birds_offlineTime", 1);
        keepMisc_int["birds_turboCharger"] = PlayerPrefs.GetInt("birds_turboCharger", 0);
        keepMisc_int["birds_promoMaterial"] = PlayerPrefs.GetInt("birds_promoMaterial", 0);
        keepMisc_float["birds_modifier"] = PlayerPrefs.GetFloat("birds_modifier", 2);

        // One ownership key per bird in both bird lists, each with a fallback of 0.
        for (int i = 0; i < helper.birds.allBirds.Count; i++)
        {
            string key2 = "birds_" + helper.birds.allBirds[i].Name;
            keepMisc_int[key2] = PlayerPrefs.GetInt(key2, 0);
        }

        for (int i = 0; i < helper.birds.allBirdsExtra.Count; i++)
        {
            string key2 = "birds_" + helper.birds.allBirdsExtra[i].Name;
            keepMisc_int[key2] = PlayerPrefs.GetInt(key2, 0);
        }
    }

    /// <summary>
    /// Keeps each blueprint's status and remaining uses, every bought blueprint upgrade, and the
    /// know-how values.
    /// </summary>
    void resetKeepBlueprints()
    {
        for (int index = 0; index < helper.blueprintManager.allBlueprints2.Count; ++index)
        {
            GDErevBlueprints2Data blueprint = helper.blueprintManager.allBlueprints2[index];
            keepMisc_int["rev_blueprint_" + blueprint.Ident + "_status"] = PlayerPrefs.GetInt("rev_blueprint_" + blueprint.Ident + "_status", 0);
            // A missing remaining-uses value defaults to the blueprint's full Life, parsed from
            // text; "Persistent" means unlimited (-1, as in BlueprintEntry2).
            keepMisc_int["rev_blueprint_" + blueprint.Ident + "_remainingUses"] = PlayerPrefs.GetInt("rev_blueprint_" + blueprint.Ident + "_remainingUses", blueprint.Life == "Persistent" ? -1 : int.Parse(blueprint.Life));
        }

        // Upgrade keys join Category and Id with no separator between them.
        var allBlueUpgrades = GDEDataManager.GetAllItems<GDErevBlueUpgradesData>();
        for (int index = 0; index < allBlueUpgrades.Count; ++index)
        {
            GDErevBlueUpgradesData blueUpgrade = allBlueUpgrades[index];
            var key = "rev_blueprint_" + blueUpgrade.Category + blueUpgrade.Id + "_bought";
            keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);
        }

        // Most know-how floats fall back to 0, and resetRefillMisc skips zero floats, so they are
        // only restored when they were non-zero. energyBoost falls back to 25 and is always
        // written back.
        keepMisc_float["knowhow_maxFloors"] = PlayerPrefs.GetFloat("knowhow_maxFloors", 0);
        keepMisc_float["knowhow_minFloors"] = PlayerPrefs.GetFloat("knowhow_minFloors", 0);
        keepMisc_float["knowhow_baseSize"] = PlayerPrefs.GetFloat("knowhow_baseSize", 0);
        keepMisc_float["knowhow_luckChance"] = PlayerPrefs.GetFloat("knowhow_luckChance", 0);
        keepMisc_float["knowhow_luckMultiplier"] = PlayerPrefs.GetFloat("knowhow_luckMultiplier", 0);
        keepMisc_float["knowhow_waitingTime"] = PlayerPrefs.GetFloat("knowhow_waitingTime", 0);
        keepMisc_float["knowhow_knowHowGain"] = PlayerPrefs.GetFloat("knowhow_knowHowGain", 0);
        keepMisc_float["knowhow_energyBoost"] = PlayerPrefs.GetFloat("knowhow_energyBoost", 25);
        keepMisc_int["knowhow_energy"] = PlayerPrefs.GetInt("knowhow_energy", 0);
        keepMisc_int["knowhow_energyChooser"] = PlayerPrefs.GetInt("knowhow_energyChooser", 0);
        keepMisc_string["knowhow"] = PlayerPrefs.GetString("knowhow", "0");
    }

    /// <summary>
    /// Marks every wish in keepWishes as bought again, once under its Id and once under its
    /// lower-cased Name, so lookups by either key find it.
    /// </summary>
    void resetRefillWishes()
    {
        for (int i = 0; i < keepWishes.Count; i++)
        {
            GDErevWishesUpgradesData data = keepWishes[i];
            PlayerPrefs.SetInt("rev_wishes_" + data.Id + "_bought", 1);
            PlayerPrefs.SetInt("rev_wishes_" + data.Name.ToLower() + "_bought", 1);
        }
        print("#prestige2# Restored " + keepWishes.Count + " wishes");
    }

    /// <summary>
    /// Marks every love upgrade in keepLove as bought again, under its lower-cased Name.
    /// </summary>
    void resetRefillLove()
    {
        for (int i = 0; i < keepLove.Count; i++)
        {
            GDErevLoveUpgradesData data = keepLove[i];
            PlayerPrefs.SetInt("rev_love_" + data.Name.ToLower() + "_bought", 1);
        }
        print("#prestige2# Restored " + keepLove.Count + " love");
    }


    /// <summary>
    /// Writes back all the collected values. Ints are always written. Empty strings, zero floats
    /// and zero doubles are skipped, so those keys keep whatever value the reset left.
    /// </summary>
    void resetRefillMisc()
    {
		//This is used to keep any remembered value  
						
        foreach (KeyValuePair<string, int> entry in keepMisc_int)
        {
            PlayerPrefs.SetInt(entry.Key, entry.Value);
        }

        foreach (KeyValuePair<string, string> entry in keepMisc_string)
        {
            if (entry.Value.Length > 0)
            {
                PlayerPrefs.SetString(entry.Key, entry.Value);
            }
        }

        foreach (KeyValuePair<string, float> entry in keepMisc_float)
        {
            if (entry.Value != 0)
            {
                PlayerPrefs.SetFloat(entry.Key, entry.Value);
            }
        }

        foreach (KeyValuePair<string, double> entry in keepMisc_double)
        {
            if (entry.Value != 0)
            {
                // Doubles are stored as strings via ToString, so whatever reads them back has to
                // parse the text.
                PlayerPrefs.SetString(entry.Key, entry.Value .ToString ());
            }
        }

		// This flag is set after the kept values are written, so it ends up as 1 even if a kept
		// int with the same key held something else.
		PlayerPrefs.SetInt("city_first_visit", 1);

    }


    //Prestige
    public void getAllPrestigeUpgrades()
    {
        // Collects the menu children whose names start with "Prestige" as the pool of upgrade
        // entries, in their sibling order. Calling it again adds them a second time.
        for (int i = 0; i < menuContentPrestige.childCount; i++)
        {
            Transform child = menuContentPrestige.GetChild(i);
            if (child.name.StartsWith("Prestige"))
            {
                this.allPrestigeUpgradesEntries.Add(child);
            }
        }
    }

    /// <summary>
    /// Fills the entries in order from the front of allPrestigeUpgrades, removing each upgrade once
    /// it is used, and hides the entries left over. With 3 queued upgrades and 5 entries, the first
    /// 3 are filled and the last 2 are hidden.
    /// </summary>
    public void initializePrestigeUpgrades()
    {
        for (int i = 0; i < allPrestigeUpgradesEntries.Count; i++)
        {
            Transform child = allPrestigeUpgradesEntries[i];
            if (allPrestigeUpgrades.Count <= 0)
            {
                child.gameObject.SetActive(false);
            }
            else
            {
                child.GetComponent<PrestigeEntry>().setContent(allPrestigeUpgrades[0]);
                allPrestigeUpgrades.Remove(allPrestigeUpgrades[0]);
            }
        }
    }

    /// <summary>
    /// Reuses one entry after a purchase. It moves the entry to the end of the list and fills it
    /// with the next queued upgrade, or hides it when the queue is empty.
    /// </summary>
    public void addSinglePrestigeUpgrade(Transform entry, GDErevPrestigeUpgradesData upgrade)
    {
        entry.SetAsLastSibling();
        if (allPrestigeUpgrades.Count > 0)
        {
            //Update entry
            entry.GetComponent<PrestigeEntry>().setContent(allPrestigeUpgrades[0]);
            allPrestigeUpgrades.Remove(allPrestigeUpgrades[0]);
        }
        else
        {
            //Disable entry if empty
            entry.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Coroutine that refreshes one entry's buy button per frame, spreading the work over several
    /// frames instead of one.
    /// </summary>
    public IEnumerator updateUpgradePrestigeButtons()
    {
        for (int i = 0; i < allPrestigeUpgradesEntries.Count; i++)
        {
            Transform child = allPrestigeUpgradesEntries[i];
            child.GetComponent<PrestigeEntry>().updateBuyButton();
            yield return null;
        }
    }







    /// <summary>
    /// Remembers which prestige entry asked for confirmation and clears any promo entry, so only
    /// one purchase runs on confirm.
    /// </summary>
    public void showMoreThan10Dialog(PrestigeEntry current)
    {
        moreThan10Dialog.SetActive(true);
        currentPrestigeUpgrade = current;
        currentPromoUpgrade = null;
    }

    /// <summary>
    /// The promo counterpart: it stores the promo entry and clears the prestige entry.
    /// </summary>
    public void showMoreThan10Dialog(PromoEntry current)
    {
        moreThan10Dialog.SetActive(true);
        currentPromoUpgrade = current;
        currentPrestigeUpgrade = null;
    }

    /// <summary>
    /// Because each show method clears the other reference, at most one of the two branches runs.
    /// </summary>
    public void confirmMoreThan10Dialog()
    {
        moreThan10Dialog.SetActive(false);
        if (currentPrestigeUpgrade != null)
        {
            confirmMoreThan10Dialog_prestige();
        }
        if (currentPromoUpgrade != null)
        {
            confirmMoreThan10Dialog_promo();
        }
    }

    /// <summary>
    /// Buys the next level of the stored prestige entry and then drops the reference, so a second
    /// confirm does not buy again.
    /// </summary>
    public void confirmMoreThan10Dialog_prestige()
    {
        moreThan10Dialog.SetActive(false);
        currentPrestigeUpgrade.buyNext();
        currentPrestigeUpgrade = null;
    }

    /// <summary>
    /// Buys the next level of the stored promo entry through its locked-purchase path and then
    /// drops the reference.
    /// </summary>
    public void confirmMoreThan10Dialog_promo()
    {
        moreThan10Dialog.SetActive(false);
        currentPromoUpgrade.buyNext_locked();
        currentPromoUpgrade = null;
    }


    public void setPromoHeader()
    {
        int promoCount = PlayerPrefs.GetInt("promo_material", 0);
        // Reads the promo material balance straight from PlayerPrefs, with 0 when nothing is
        // saved.
        text_promoAvailable.text = helper.formMoney(promoCount) + " Promo Material available";
    }


    /// <summary>
    /// Collects the menu children whose names start with "Promo" as the promotion entries, in their
    /// sibling order.
    /// </summary>
    public void getAllPromotions() {
        for (int i = 0; i < menuContentPromo.childCount; i++) {
            Transform child = menuContentPromo.GetChild(i);
            if (child.name.StartsWith("Promo")) {
                this.allPromotionEntries.Add(child);
            }
        }
    }



    public void initializePromotions() {
        int unlocked = PlayerPrefs.GetInt("promo_unlocked_count", 0);
        for (int i = 0; i < allPromotionEntries.Count; i++) {
            // Shows one more entry than the unlocked count: with a count of 0 only the first entry
            // is filled, and with a count of 2 entries 0 to 2 are filled. Each visible entry gets
            // the promo group stored under its own index.
            if (i < (unlocked + 1)) {
                Transform child = allPromotionEntries[i];
                child.GetComponent<PromoEntry>().setContent(allPromoUpgrades[i]);
            } else {
                allPromotionEntries[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows and fills the entry at the index equal to the current unlocked count. It reads the
    /// count but does not change it, and it does nothing once the count reaches 4.
    /// </summary>
    public void addPromotion() {
        int unlocked = PlayerPrefs.GetInt("promo_unlocked_count", 0);
        if (unlocked < 4) {
            Transform child = allPromotionEntries[unlocked];
            child.gameObject.SetActive(true);
            child.GetComponent<PromoEntry>().setContent(allPromoUpgrades[unlocked]);
        }
    }

    public IEnumerator updatePromotionButtons() {
        for (int i = 0; i < allPromotionEntries.Count; i++) {
            Transform child = allPromotionEntries[i];
            child.GetComponent<PromoEntry>().updateBuyButton();
            yield return null;
        }
    }
    /// <summary>
    /// Like updatePromotionButtons, one entry per frame, but it calls the entries' locked-state
    /// button update.
    /// </summary>
    public IEnumerator updatePromotionButtons_unlock()
    {
        for (int i = 0; i < allPromotionEntries.Count; i++)
        {
            Transform child = allPromotionEntries[i];
            child.GetComponent<PromoEntry>().updateBuyButton_locked();
            yield return null;
        }
    }


    /// <summary>
    /// Only active entries save their state, so hidden promotions are left untouched.
    /// </summary>
    public void savePromoBeforeQuit() {
        for (int i = 0; i < allPromotionEntries.Count; i++) {
            Transform child = allPromotionEntries[i];
            if (child.gameObject.activeSelf) {
                child.GetComponent<PromoEntry>().savePromoBeforeQuit();;
            }
        }
    }

    /// <summary>
    /// Asks each active entry to catch up its state for the time spent offline.
    /// </summary>
    public void setPromoAfterOffline() {
        for (int i = 0; i < allPromotionEntries.Count; i++) {
            Transform child = allPromotionEntries[i];
            if (child.gameObject.activeSelf) {
                child.GetComponent<PromoEntry>().setPromoAfterOffline(true);
            }
        }
    }




    /// <summary>
    /// Fills the promo upgrade dialog for an entry. The header shows the current level, which falls
    /// back to 1. The body shows the next level's production and campaign values and either the
    /// lock progress or the buy options.
    /// </summary>
    public void showUpgradeDialog(PromoEntry entry)
    {
        currentPromoEntry = entry;
        GDErevPromoUpgradesData data = entry.upgradeData;
        GDErevPromoUpgradesData data_next = entry.upgradeDataNext;
        upgrade_dialog.SetActive(true);
        text_dialog_title.text = data.Name;

        int currentLevel = PlayerPrefs.GetInt("promo_" + data.Name + "_level", 1);
        int promoCounter = PlayerPrefs.GetInt("promo_" + data.Name + "_counter", 0);
        // Level 5 is treated as the top level: only the max panel is shown and no next-level data
        // is read.
        if (currentLevel == 5) {
            //Maximum
            text_dialog_level.text = "Level 5 (Max)";
            upgrade_content.SetActive(false);
            upgrade_locked.SetActive(false);
            upgrade_ready.SetActive(false);
            upgrade_max.SetActive(true);
        }
        else {
            //Content but Locked or Ready
            text_dialog_level.text = "Level " + currentLevel;
            upgrade_content.SetActive(true);
            upgrade_locked.SetActive(false);
            upgrade_ready.SetActive(false);
            upgrade_max.SetActive(false);

            //Fill Content
            int neededCampaigns = data.count;
            text_content_production.text = data_next.produceAmount + " in " + data_next.produceTime + "m";
            text_content_campaign.text = "+" + data_next.promoAmount + "% for " + data_next.promoTime + "h";

            //Check if locked or ready
            if (promoCounter < neededCampaigns) {
                //Locked
                upgrade_locked.SetActive(true);
                text_content_title.text = "Level " + (currentLevel + 1) + " Locked";
                text_content_count.text = "Campaigns completed: " + promoCounter + "/" + neededCampaigns;
                text_content_footer.text = "Sir, you need to complete " + (neededCampaigns - promoCounter) + " more promo\ncampaigns to unlock this upgrade.";
            }
            else {
                //Ready
                upgrade_ready.SetActive(true);
                text_content_title.text = "Level " + (currentLevel + 1) + " Ready to Unlock";
                text_content_count.text = "Campaigns completed: " + promoCounter + "/" + neededCampaigns;
                text_content_footer.text = "Sir, your campaign upgrade is ready.\nYou decide how to unlock it.";


                
                //Buy Buttons
                string price = helper.formMoney(data.levelCost);
                // The formatted price is split at spaces. The first part goes on the button, and
                // the second part, if any, goes to the unit label, which is hidden when there is
                // none.
                string[] split = price.Split(' ');
                string priceNumber = split[0];
                if (split.Length > 1) {
                    string priceUnit = split[1];
                    text_buyButton_promo_unit.gameObject.SetActive(true);
                    text_buyButton_promo_unit.text = split[1];
                }
                else {
                    text_buyButton_promo_unit.gameObject.SetActive(false);
                }
                
                text_buyButton_promo.text = priceNumber;
                // Unaffordable prices tint the button grey, affordable ones tint it with the other
                // color. The button stays clickable either way, and buyPromoUpgrade checks the
                // balance again.
                if(!helper.checkBalance(data.levelCost, "Promotion")){
                    buyButton_promo.GetComponent<Image>().color = new Color32(152, 152, 152, 255);
                }
                else{
                    buyButton_promo.GetComponent<Image>().color = new Color32(146, 113, 126, 255);
                }

                text_buyButton_gold.text = data.levelGold.ToString();
                if(!helper.checkBalance(data.levelGold, "Gold")){
                    buyButton_gold.GetComponent<Image>().color = new Color32(152, 152, 152, 255);
                }
                else{
                    buyButton_gold.GetComponent<Image>().color = new Color32(146, 113, 126, 255);
                }

            }
        }
    }

    /// <summary>
    /// Buys the current dialog's promo upgrade with "promo" material or with "gold". Any other kind
    /// does nothing.
    /// </summary>
    public void buyPromoUpgrade(string kind) {
        GDErevPromoUpgradesData data = currentPromoEntry.upgradeData;

        bool canBuy = false;
        if (kind == "promo") {
            if (helper.checkBalance(data.levelCost, "Promotion")) {
                print("Kann gekauft werden.");
				helper.playCashSound();
				// The cost is taken before the level is added. A failed balance check leaves both
				// the balance and the dialog unchanged.
				helper.setBalance(-data.levelCost, "Promotion");
                canBuy = true;
            }
            else {
                print("Kann NICHT gekauft werden.");
            }
        }
        if (kind == "gold") {
            if (helper.checkBalance(data.levelGold, "Gold")) {
                print("Kann gekauft werden.");
				helper.playCashSound();
				helper.setBalance(-data.levelGold, "Gold");
                canBuy = true;
            }
            else {
                print("Kann NICHT gekauft werden.");
            }
        }

        // The dialog closes and the entry levels up only after a successful payment.
        if (canBuy) {
            upgrade_dialog.SetActive(false);
            currentPromoEntry.addLevel();
        }
    }

}
