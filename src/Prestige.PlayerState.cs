/*
 * Snapshots a chosen set of PlayerPrefs values into the keepMisc dictionaries and turns them into
 * one text string, and can restore PlayerPrefs from such a string. getPlayerstateString first has
 * the managers flush their live state into PlayerPrefs. It then runs the resetKeep methods to fill
 * keepMisc_int, keepMisc_string, keepMisc_float and keepMisc_double, and joins them as
 * playtime§ints§strings§floats§doubles, each section a ';'-separated list of key>value pairs.
 * setPlayerstate wipes PlayerPrefs, writes each section back with the matching setter and reloads
 * scene 0. loadPlaytime reads only the leading playtime section.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;
using System;


public partial class Prestige : MonoBehaviour
{
    /// <summary>
    /// Reads every preserved key with the same default the game uses elsewhere, so a key that was
    /// never saved is still copied into the dictionaries and written explicitly on restore. The
    /// dictionary indexer overwrites, so a key already added by an earlier resetKeep call takes
    /// this method's value.
    /// </summary>
    void resetKeepExtra()
    {
        keepMisc_string["balance"] = PlayerPrefs.GetString("balance", "0");
        keepMisc_string["lifetime_balance"] = PlayerPrefs.GetString("lifetime_balance", "0");
        keepMisc_string["expansion"] = PlayerPrefs.GetString("expansion", "0");
        keepMisc_float["boost_cash_multiplier"] = PlayerPrefs.GetFloat("boost_cash_multiplier", 2f);
        keepMisc_int["boost_expansion_time"] = PlayerPrefs.GetInt("boost_expansion_time", 0);

        //Upgrades
        //
        //***TOWER UPGRADES***
        //
        List<GDErevBuildingUpgradesData> towerUpgrades = GDEDataManager.GetAllItems<GDErevBuildingUpgradesData>();
        // One bought flag per tower upgrade, keyed by the item Id.
        for (int i = 0; i < towerUpgrades.Count; i++)
        {
            GDErevBuildingUpgradesData data = towerUpgrades[i];
            string key = "rev_building_" + data.Id + "_bought";
            keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);
        }
        //
        //***CITY UPGRADES***
        //
        List<GDErevCityUpgradesData> cityUpgrades = GDEDataManager.GetAllItems<GDErevCityUpgradesData>();
        // Steps by 5, so only items 0, 5, 10… are read; with 12 items that is indices 0, 5 and 10.
        // A level of 0 is left out of the dictionary, so after a restore that key is absent and
        // reads fall back to the default 0.
        for (int i = 0; i < cityUpgrades.Count; i += 5)
        {
            GDErevCityUpgradesData data = cityUpgrades[i];
            string key = "rev_city_" + data.Id + "_level";
            int level = PlayerPrefs.GetInt(key, 0);
            if (level != 0)
                keepMisc_int[key] = level;
        }

        //Prestige upgrades
        List<GDErevPrestigeUpgradesData> allPrestigeData = GDEDataManager.GetAllItems<GDErevPrestigeUpgradesData>();
        // Prestige upgrade flags are keyed by Name, matching the key PrestigeEntry.buyNext sets on
        // purchase.
        for (int i = 0; i < allPrestigeData.Count; i++)
        {
            GDErevPrestigeUpgradesData data = allPrestigeData[i];
            string key = "rev_prestige_" + data.Name + "_bought";
            keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);
        }

        //Researches
        List<GDErevResearchData> allResearchData = GDEDataManager.GetAllItems<GDErevResearchData>();
        for (int i = 0; i < allResearchData.Count; i++)
        {
            GDErevResearchData data = allResearchData[i];
            string key = "rev_research_" + data.Name + "_finished";
            keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);

            // Ideas left is stored only when it differs from "0", the same value a missing key
            // returns.
            key = "rev_research_" + data.Name + "_ideas_left";
            string value = PlayerPrefs.GetString(key, "0");
            if (value != "0")
                keepMisc_string[key] = value;

            key = "rev_research_" + data.Name + "_researcher_count";
            keepMisc_float[key] = PlayerPrefs.GetFloat(key, 0);

            //Aliased building researches
            if (data.Type == "building")
            {
                // Research items of type "building" also carry a rev_city_<Name>_researched flag,
                // so those are kept as well.
                key = "rev_city_" + data.Name + "_researched";
                keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);
            }
        }
        keepMisc_float["educated_citizens"] = PlayerPrefs.GetFloat("educated_citizens", 0f);
        keepMisc_float["educated_citizens_used"] = PlayerPrefs.GetFloat("educated_citizens_used", 0f);
        keepMisc_float["educated_citizens_idea_rate"] = PlayerPrefs.GetFloat("educated_citizens_idea_rate", 1.5f);
        keepMisc_float["rev_reserach_cheaper_floors"] = PlayerPrefs.GetFloat("rev_reserach_cheaper_floors", 1f);
        keepMisc_float["rev_reserach_cheaper_basements"] = PlayerPrefs.GetFloat("rev_reserach_cheaper_basements", 1f);
        keepMisc_int["rev_research_foundation"] = PlayerPrefs.GetInt("rev_research_foundation", 0);

        //Synergies
        for (int i1 = 1; i1 <= 10; i1++)
        {
            for (int i2 = 1; i2 <= 10; i2++)
            {
                string key = "rev_synergy_of_floor_" + i1 + "_from_basement_" + i2;
                keepMisc_float[key] = PlayerPrefs.GetFloat(key, 0);
                key = "rev_synergy_of_basement_" + i1 + "_from_floor_" + i2;
                keepMisc_float[key] = PlayerPrefs.GetFloat(key, 0);
            }
        }

        //CHARGES
        keepMisc_int["charges_level"] = PlayerPrefs.GetInt("charges_level", 0);
        keepMisc_int["charges_unlockedBase"] = PlayerPrefs.GetInt("charges_unlockedBase", 0);
        keepMisc_int["charges_unlockedFloor"] = PlayerPrefs.GetInt("charges_unlockedFloor", 0);
        keepMisc_int["charges_available"] = PlayerPrefs.GetInt("charges_available", 0);
        // Non-zero defaults such as 10 here are written out explicitly, so a restored save keeps
        // them even though DeleteAll runs first.
        keepMisc_int["charges_max"] = PlayerPrefs.GetInt("charges_max", 10);
        keepMisc_int["charges_timeReducer"] = PlayerPrefs.GetInt("charges_timeReducer", 0);
        // An empty charges_save value is dropped during serialisation, because empty strings are
        // skipped there.
        keepMisc_string["charges_save"] = PlayerPrefs.GetString("charges_save", string.Empty);

        //MEGABUILDINGS
        keepMisc_float["rev_maxBasement"] = PlayerPrefs.GetFloat("rev_maxBasement", 0);
        keepMisc_float["rev_maxTower"] = PlayerPrefs.GetFloat("rev_maxTower", 1);

        //LUXURY
        keepMisc_string["rev_luxury_space_multiplier"] = PlayerPrefs.GetString("rev_luxury_space_multiplier", "1");
        keepMisc_int["rev_luxury_level"] = PlayerPrefs.GetInt("rev_luxury_level", 0);
        // The four luxury bonus keys are only carried over once the luxury level is above 0;
        // otherwise they are absent after a restore and fall back to their defaults.
        if (PlayerPrefs.GetInt("rev_luxury_level", 0) > 0)
        {
            keepMisc_float["rev_luxury_towerBonus"] = PlayerPrefs.GetFloat("rev_luxury_towerBonus", 5);
            keepMisc_float["rev_luxury_basementBonus"] = PlayerPrefs.GetFloat("rev_luxury_basementBonus", 5);
            keepMisc_float["rev_luxury_towerBonus_plus"] = PlayerPrefs.GetFloat("rev_luxury_towerBonus_plus", 0);
            keepMisc_float["rev_luxury_basementBonus_plus"] = PlayerPrefs.GetFloat("rev_luxury_basementBonus_plus", 0);
        }

        // Per-level multipliers for levels 1 to 10 are stored as strings and read back with
        // SetString; only the level number is a float.
        for (int i = 1; i <= 10; i++)
        {
            string key1 = "rev_level_" + i + "_rent_multiplier";
            keepMisc_string[key1] = PlayerPrefs.GetString(key1, "1");
            string key2 = "rev_level_" + i + "_space_multiplier";
            keepMisc_string[key2] = PlayerPrefs.GetString(key2, "1");
            string key3 = "rev_level_" + i + "_speed_multiplier";
            keepMisc_string[key3] = PlayerPrefs.GetString(key3, "1");
            string key4 = "rev_level_" + i + "_level";
            keepMisc_float[key4] = PlayerPrefs.GetFloat(key4, 0);
        }
        // Basement slots 1 to 10 mix string multipliers with float and int settings, so each goes
        // into the dictionary for its own type.
        for (int i = 1; i <= 10; i++)
        {
            string key1 = "rev_basement_" + i + "_expansion_multiplier";
            keepMisc_string[key1] = PlayerPrefs.GetString(key1, "1");
            string key2 = "rev_basement_" + i + "_speed_multiplier";
            keepMisc_string[key2] = PlayerPrefs.GetString(key2, "1");
            string key3 = "rev_basement_" + i + "_loss_multiplier";
            keepMisc_float[key3] = PlayerPrefs.GetFloat(key3, 1);
            string key4 = "rev_basement_" + i + "_level";
            keepMisc_float[key4] = PlayerPrefs.GetFloat(key4, 0);
            string key5 = "rev_basement_" + i + "_save_sliderValue";
            keepMisc_float[key5] = PlayerPrefs.GetFloat(key5, 1);
            string key6 = "rev_basement_" + i + "_save_toggleValue";
            keepMisc_int[key6] = PlayerPrefs.GetInt(key6, 1);

        }

        //Prestige upgrade
        keepMisc_string["All tower rent"] = PlayerPrefs.GetString("All tower rent", "1");
        keepMisc_string["All tower space"] = PlayerPrefs.GetString("All tower space", "1");
        keepMisc_string["All tower speed"] = PlayerPrefs.GetString("All tower speed", "1");
        keepMisc_string["All basement expansion"] = PlayerPrefs.GetString("All basement expansion", "1");
        keepMisc_string["All basement loss growth"] = PlayerPrefs.GetString("All basement loss growth", "1");
        keepMisc_string["All basement speed"] = PlayerPrefs.GetString("All basement speed", "1");
        keepMisc_float["All basement loss reduction"] = PlayerPrefs.GetFloat("All basement loss reduction", 1);

        //Misc
        keepMisc_int["upgrade_tower"] = PlayerPrefs.GetInt("upgrade_tower", 1);
        keepMisc_int["upgrade_city"] = PlayerPrefs.GetInt("upgrade_city", 1);
        keepMisc_int["upgrade_wishes"] = PlayerPrefs.GetInt("upgrade_wishes", 1);
        keepMisc_int["floor_level"] = PlayerPrefs.GetInt("floor_level", 1);
        keepMisc_int["base_level"] = PlayerPrefs.GetInt("base_level", 1);
        keepMisc_int["researches"] = PlayerPrefs.GetInt("researches", 1);
        keepMisc_int["prestige_bonus_temp"] = PlayerPrefs.GetInt("prestige_bonus_temp", 0);

        //neue prestigesachen
        keepMisc_string["prestige_next_investors"] = PlayerPrefs.GetString("prestige_next_investors", "0");
        keepMisc_string["prestige_next_investors_plus"] = PlayerPrefs.GetString("prestige_next_investors_plus", "0");

        //Task Sachen
        keepMisc_string["task_status"] = PlayerPrefs.GetString("task_status", "0");
        keepMisc_string["task_currentTaskString"] = PlayerPrefs.GetString("task_currentTaskString", "0");
        keepMisc_int["task_declineCounter"] = PlayerPrefs.GetInt("task_declineCounter", 3);
        keepMisc_int["task_currentTask_timeLeft_running"] = PlayerPrefs.GetInt("task_currentTask_timeLeft_running", 0);
        keepMisc_int["task_currentTask_timeLeft_waiting"] = PlayerPrefs.GetInt("task_currentTask_timeLeft_waiting", 0);
        keepMisc_int["task_currentTask_progress"] = PlayerPrefs.GetInt("task_currentTask_progress", 0);
        keepMisc_int["task_currentTask_timeLeft_ready"] = PlayerPrefs.GetInt("task_currentTask_timeLeft_ready", 0);
        keepMisc_int["task_currentTask_tutorial_progress"] = PlayerPrefs.GetInt("task_currentTask_tutorial_progress", 0);
        keepMisc_string["task_currentTask_tutorial_name"] = PlayerPrefs.GetString("task_currentTask_tutorial_name", string.Empty);
        keepMisc_string["task_currentTask"] = PlayerPrefs.GetString("task_currentTask", string.Empty);
        keepMisc_string["task_nextTask"] = PlayerPrefs.GetString("task_nextTask", string.Empty);

        //Tutorial_Tasks
        keepMisc_int["task_tutorial_task_tower01"] = PlayerPrefs.GetInt("task_tutorial_task_tower01", 0);
        keepMisc_int["task_tutorial_task_tower02"] = PlayerPrefs.GetInt("task_tutorial_task_tower02", 0);
        keepMisc_int["task_tutorial_task_home01"] = PlayerPrefs.GetInt("task_tutorial_task_home01", 0);
        keepMisc_int["task_tutorial_task_blue01"] = PlayerPrefs.GetInt("task_tutorial_task_blue01", 0);
        keepMisc_int["task_tutorial_task_tower03"] = PlayerPrefs.GetInt("task_tutorial_task_tower03", 0);
        keepMisc_int["task_tutorial_task_upgrade01"] = PlayerPrefs.GetInt("task_tutorial_task_upgrade01", 0);
        keepMisc_int["task_tutorial_task_base01"] = PlayerPrefs.GetInt("task_tutorial_task_base01", 0);
        keepMisc_int["task_tutorial_task_base02"] = PlayerPrefs.GetInt("task_tutorial_task_base02", 0);
        keepMisc_int["task_tutorial_task_upgrade02"] = PlayerPrefs.GetInt("task_tutorial_task_upgrade02", 0);
        keepMisc_int["task_tutorial_task_research01"] = PlayerPrefs.GetInt("task_tutorial_task_research01", 0);
        keepMisc_int["task_tutorial_task_upgrade03"] = PlayerPrefs.GetInt("task_tutorial_task_upgrade03", 0);
        keepMisc_int["task_tutorial_task_upgrade04"] = PlayerPrefs.GetInt("task_tutorial_task_upgrade04", 0);

        //Challenges
        keepMisc_int["buildings_left"] = PlayerPrefs.GetInt("buildings_left", 5);

        //Blueprints2
        for(int i = 0;i< helper.blueprintManager.allBlueprints2.Count;i++)
        {
            GDErevBlueprints2Data data = helper.blueprintManager.allBlueprints2[i];
            // The key is built twice from the same parts; both must stay equal for the read to
            // match the stored entry.
            keepMisc_int["rev_blueprint_" + data.Ident + "_remainingTime"] = PlayerPrefs.GetInt("rev_blueprint_" + data.Ident + "_remainingTime", data.Time);
        }
    }

    /// <summary>
    /// Keeps two bought flags per wish, one keyed by Id and one by the lower-cased Name, so both
    /// forms survive a restore. keepWishes is only replaced with an empty list here.
    /// </summary>
    void resetKeepWishes_Misc()
    {
        //Wishes
        List<GDErevWishesUpgradesData> allWishesData = GDEDataManager.GetAllItems<GDErevWishesUpgradesData>();
        keepWishes = new List<GDErevWishesUpgradesData>();
        for (int i = 0; i < allWishesData.Count; i++)
        {
            GDErevWishesUpgradesData data = allWishesData[i];
            string key = "rev_wishes_" + data.Id + "_bought";
            keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);

            key = "rev_wishes_" + data.Name.ToLower() + "_bought";
            keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);

        }
    }

    /// <summary>
    /// Love upgrade flags use the lower-cased Name, so "Heart" and "heart" share the key
    /// rev_love_heart_bought.
    /// </summary>
    void resetKeepLove_Misc()
    {
        //Love
        List<GDErevLoveUpgradesData> allData = GDEDataManager.GetAllItems<GDErevLoveUpgradesData>();
        keepLove = new List<GDErevLoveUpgradesData>();
        for (int i = 0; i < allData.Count; i++)
        {
            GDErevLoveUpgradesData data = allData[i];
            string key = "rev_love_" + data.Name.ToLower() + "_bought";
            keepMisc_int[key] = PlayerPrefs.GetInt(key, 0);
        }
    }

    /// <summary>
    /// Builds the full save text. For example, with playtime_all 3600 and two ints charges_level 2
    /// and charges_max 10, it begins "3600§charges_level&gt;2;charges_max&gt;10§". Keys and values
    /// must not contain '§', ';' or '&gt;', because setPlayerstate splits on those.
    /// </summary>
    public string getPlayerstateString()
    {
        // These save calls run first so PlayerPrefs holds the current in-memory state before the
        // resetKeep methods read it.
        savePromoBeforeQuit();
        helper.taskManager.saveTaskDataBeforeQuit();
        helper.taskManagerReal.saveTaskDataBeforeQuit();
        helper.blueprintManager.saveBlueprintsBeforeQuit();
        helper.researchRevamp.saveResearchesBeforeQuit();
		if (helper.easterTime) {
			helper.dialogEastEggRewards.saveOrder ();
		}

        // Stores the seconds since app start, truncated to int, as the new playtime start. The
        // section written next is the stored playtime_all total, not the current session.
        float now = Time.realtimeSinceStartup;
        PlayerPrefs.SetInt("playtime_startTime", (int)now);
        string playerstate = string.Empty;
        playerstate += PlayerPrefs.GetInt("playtime_all", 0);
        playerstate += "§";

        // Order matters for keys that several methods write: resetKeepExtra runs last, so its
        // value wins.
        resetKeepMisc();
        resetKeepWishes_Misc();
        resetKeepLove_Misc();
        resetKeepCitizens();
        resetKeepExtra();

        foreach (KeyValuePair<string, int> entry in keepMisc_int)
        {
            playerstate += entry.Key + ">" + entry.Value + ";";
        }
        // The trailing ';' is removed so that Split(';') in setPlayerstate gives no empty last
        // entry, which would have no value part to parse.
        if (playerstate.EndsWith(";"))
            playerstate = playerstate.Remove(playerstate.Length - 1);
        playerstate += "§";

        foreach (KeyValuePair<string, string> entry in keepMisc_string)
        {
            // Empty strings are skipped, so those keys are absent after a restore and take their
            // getter defaults.
            if(entry.Value.Length > 0)
                playerstate += entry.Key + ">" + entry.Value + ";";
        }
        if (playerstate.EndsWith(";"))
            playerstate = playerstate.Remove(playerstate.Length - 1);
        playerstate += "§";

        foreach (KeyValuePair<string, float> entry in keepMisc_float)
        {
			// Zero floats are kept too, as the default of keys like "educated_citizens_idea_rate"
			// (1.5) is not zero.
            playerstate += entry.Key + ">" + entry.Value + ";";
        }
        if (playerstate.EndsWith(";"))
            playerstate = playerstate.Remove(playerstate.Length - 1);
        playerstate += "§";

        foreach (KeyValuePair<string, double> entry in keepMisc_double)
        {
			// Zero doubles are left out, unlike ints and floats.
			if(entry.Value != 0)
            	playerstate += entry.Key + ">" + entry.Value.ToString() + ";";
        }
        if (playerstate.EndsWith(";"))
            playerstate = playerstate.Remove(playerstate.Length - 1);

        // Fresh containers are assigned after serialising, so the next call starts from empty
        // dictionaries and drops keys that are no longer present.
        keepWishes = new List<GDErevWishesUpgradesData>();
        keepLove = new List<GDErevLoveUpgradesData>();
        keepMisc_int = new Dictionary<string, int>();
        keepMisc_string = new Dictionary<string, string>();
        keepMisc_float = new Dictionary<string, float>();
        keepMisc_double = new Dictionary<string, double>();

        return playerstate;
    }

    /// <summary>
    /// An empty string is ignored. Otherwise at least four '§' sections are required, because
    /// content[1] to content[3] are read without checks; the fifth double section is optional.
    /// </summary>
    public void setPlayerstate(string playerstate)
    {
        if (playerstate.Length == 0)
            return;

        // Clears every stored key first, so anything not in the string falls back to its getter
        // default afterwards.
        PlayerPrefs.DeleteAll();
        string[] content = playerstate.Split('§');
        string time = content[0];
        string intTags = content[1];
        string stringTags = content[2];
        string floatTags = content[3];
        string doubleTags = string.Empty;
        if (content.Length == 5)
            doubleTags = content[4];

        if (intTags.Length > 0)
        {
            string[] ints = intTags.Split(';');
            for (int i = 0; i < ints.Length; i++)
            {
                // Each entry must hold exactly one '>' between key and value, and the value must
                // parse as an int.
                string[] entry = ints[i].Split('>');
                string key = entry[0];
                int value = int.Parse(entry[1]);
                PlayerPrefs.SetInt(key, value);
            }
        }

        if (stringTags.Length > 0)
        {
            string[] strings = stringTags.Split(';');
            for (int i = 0; i < strings.Length; i++)
            {
                string[] entry = strings[i].Split('>');
                string key = entry[0];
                string value = entry[1];
                PlayerPrefs.SetString(key, value);
            }
        }

        if (floatTags.Length > 0)
        {
            string[] floats = floatTags.Split(';');
            for (int i = 0; i < floats.Length; i++)
            {
                string[] entry = floats[i].Split('>');
                string key = entry[0];
                // float.Parse uses the current culture, matching the culture-dependent formatting
                // used when the string was built on the same device.
                float value = float.Parse(entry[1]);
                PlayerPrefs.SetFloat(key, value);
            }
        }

        if (doubleTags.Length > 0)
        {
            string[] doubles = doubleTags.Split(';');
            for (int i = 0; i < doubles.Length; i++)
            {
                string[] entry = doubles[i].Split('>');
                string key = entry[0];
                double value = double.Parse(entry[1]);
                // PlayerPrefs has no double type, so doubles are stored back as strings.
                PlayerPrefs.SetString(key, value.ToString());
            }
        }
        Helper2.timeDiff = 0;

        // Reloads the scene at build index 0, so the scene starts again with the restored
        // PlayerPrefs.
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Returns the playtime_all value stored in the first section, or 0 for an empty string. The
    /// first section must be an integer or int.Parse throws.
    /// </summary>
    public int loadPlaytime(string playerstate)
    {
        if (playerstate.Length == 0)
            return 0;

        string[] content = playerstate.Split('§');
        string time = content[0];

        return int.Parse(time);
    }
}
