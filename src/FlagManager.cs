/*
 * Shows and hides notification markers on footer tabs, header buttons, submenu entries, store
 * items, play controls and seasonal event buttons by activating or deactivating GameObjects chosen
 * by a string key. setFlag activates a marker, and for many keys only when the menu it points to
 * is not already open, as read from helper.uiMenuManager. removeFlag deactivates by key with no
 * conditions. setFlagCounter keeps per-category pending counts clamped at zero: a count reaching
 * zero hides its marker and a positive delta shows it again. Buildings, city and yourself also
 * feed a shared upgrades count that drives the upgrades footer marker.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FlagManager : MonoBehaviour
{
    /// <summary>
    /// Supplies the menu state, gEnergy, gotAllHints and flagManager used below. The menu-dependent
    /// branches dereference it without a null check, so it has to be assigned before those keys are
    /// used.
    /// </summary>
    public Helper2 helper;

    // Navigation
    public GameObject flag_footer_home;
    public GameObject flag_footer_tower;
    public GameObject flag_footer_upgrades;
    public GameObject flag_footer_research;
    public GameObject flag_footer_more;

    // Header
    public GameObject flag_header_quick;
    public GameObject flag_header_ad;
    public GameObject flag_header_store;

    // Menu More
    public GameObject flag_more_wallet;
    public GameObject flag_more_blueprints;
    public GameObject flag_more_investors;
    public GameObject flag_more_shuffle;
    public GameObject flag_more_tasks;
    public GameObject flag_more_janine;

    // Menu Upgrades
    public GameObject flag_upgrades_buildings;
    public GameObject flag_upgrades_city;
    public GameObject flag_upgrades_yourself;

    // Menu Store
    public GameObject flag_store_wheel;
    public GameObject flag_store_birds;
    public GameObject flag_store_inventory;
    public GameObject flag_store_daily;

    // Menu Games
    public GameObject flag_playButton;
    public GameObject flag_playManually;
    public GameObject flag_playBlueprints;
    public GameObject flag_playChange;
    public GameObject flag_speedUpButton;

    // Menu Tower
    public GameObject flag_tower_floor01;

    // Menu Shuffle
    public GameObject flag_shuffleButton;

    // Menu Love
    public GameObject flag_loveHeader;

    /// <summary>
    /// Aggregate for the upgrades footer marker, kept apart from the three sub-counters, so after
    /// clamping it can differ from their sum. Example: buildings +2 makes buildings 2 and upgrades
    /// 2; then city -1 on a zero city leaves city at 0 but lowers upgrades to 1.
    /// </summary>
    public int flagCounter_upgrades = 0;
    public int flagCounter_buildings = 0;
    public int flagCounter_city = 0;
    public int flagCounter_yourself = 0;
    /// <summary>
    /// Private, so within the class only setFlagCounter changes these; each is clamped to zero or
    /// more there.
    /// </summary>
    int flagCounter_research = 0;
    int flagCounter_investors = 0;
    int flagCounter_blueprints = 0;
    int flagCounter_shuffle = 0;

    // For Promotion
    public GameObject flag_christmas_shop1;
    public GameObject flag_christmas_shop2;
    public GameObject flag_christmas_shop3;
    public GameObject flag_christmas_menuButton;
    public GameObject flag_christmas_santaButton;
    public GameObject flag_love_menuButton;
    public GameObject flag_love_loveButton;
    public GameObject flag_easter_menuButton;
    public GameObject flag_easter_menuButton2;
    public GameObject flag_bee_menuButton;
    public GameObject flag_bee_menuButton2;
    public GameObject flag_ice_menuButton;
    public GameObject flag_ice_menuButton2;
    public GameObject flag_hw_menuButton;
    public GameObject flag_hw_menuButton2;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Every key gets its own if rather than else-if, and no exact key starts with a promotion
    /// prefix, so at most one branch acts. An unknown key does nothing. A null key fails every
    /// equality test and then throws at the first StartsWith call.
    /// </summary>
    public void setFlag(string kind)
    {
        if (kind == "home")
        {
            // No marker is set on a tab the player is already viewing, because menuKind is
            // compared with the key itself.
            if (helper.uiMenuManager.menuKind != kind)
            {
                // The stored buildings_left value wins when present; otherwise the count falls
                // back to gEnergy plus the stored knowhow_energy. Example: nothing stored, gEnergy
                // 3 and knowhow_energy 2 give 5, so the marker shows; a stored 0 keeps it hidden.
                var buildings_left = PlayerPrefs.GetInt("buildings_left", (helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy", 0)));
                if (buildings_left > 0)
                {
                    flag_footer_home.SetActive(true);
                }
            }
        }
        if (kind == "tower")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_footer_tower.SetActive(true);
            }
        }
        if (kind == "upgrades")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_footer_upgrades.SetActive(true);
            }
        }
        // The upgrade sub-tabs are checked against menuKindUpgrades, the tab open inside the
        // upgrades menu, not against the main menuKind.
        if (kind == "buildings")
        {
            if (helper.uiMenuManager.menuKindUpgrades != kind)
            {
                flag_upgrades_buildings.SetActive(true);
            }
        }
        if (kind == "city")
        {
            if (helper.uiMenuManager.menuKindUpgrades != kind)
            {
                flag_upgrades_city.SetActive(true);
            }
        }
        if (kind == "yourself")
        {
            if (helper.uiMenuManager.menuKindUpgrades != kind)
            {
                flag_upgrades_yourself.SetActive(true);
            }
        }
        if (kind == "research")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_footer_research.SetActive(true);
            }
        }
        if (kind == "more")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                // The more marker needs three conditions at once: more is not the current
                // menuKind, menuSection is not moreMenu, and the menu_more panel is inactive.
                if (helper.uiMenuManager.menuSection != "moreMenu")
                {
                    if (helper.uiMenuManager.menu_more.activeSelf == false)
                    {
                        flag_footer_more.SetActive(true);
                    }
                }
            }
        }
        // These more-menu entries are compared with the main menuKind, the same field the footer
        // tabs use.
        if (kind == "wallet")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_more_wallet.SetActive(true);
            }
        }
        if (kind == "blueprints")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_more_blueprints.SetActive(true);
            }
        }
        if (kind == "investors")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_more_investors.SetActive(true);
            }
        }
        if (kind == "shuffle")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_more_shuffle.SetActive(true);
            }
        }
        if (kind == "tasks")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_more_tasks.SetActive(true);
            }
        }
        if (kind == "store")
        {
            if (helper.uiMenuManager.menuKind != kind)
            {
                flag_header_store.SetActive(true);
            }
        }
        // From here on, exact keys activate their marker whatever menu is open.
        if (kind == "wheel")
        {
            flag_store_wheel.SetActive(true);
        }
        if (kind == "bird")
        {
            flag_store_birds.SetActive(true);
        }
        if (kind == "daily")
        {
            flag_store_daily.SetActive(true);
        }
        if (kind == "playButton")
        {
            flag_playButton.SetActive(true);
        }
        if (kind == "playManually")
        {
            flag_playManually.SetActive(true);
        }
        if (kind == "playBlueprints")
        {
            flag_playBlueprints.SetActive(true);
        }
        if (kind == "playChange")
        {
            flag_playChange.SetActive(true);
        }
        if (kind == "speedUpButton")
        {
            flag_speedUpButton.SetActive(true);
        }
        if (kind == "ad")
        {
            flag_header_ad.SetActive(true);
        }
        if (kind == "inventory")
        {
            flag_store_inventory.SetActive(true);
        }
        if (kind == "tower_floor01")
        {
            flag_tower_floor01.SetActive(true);
        }
        if (kind == "quick")
        {
            flag_header_quick.SetActive(true);
        }
        if (kind == "shuffleButton")
        {
            flag_shuffleButton.SetActive(true);
        }
        if (kind == "loveHeader")
        {
            flag_loveHeader.SetActive(true);
        }

        // For Promotion
        if (kind.StartsWith("christmas_shop"))
        {
            // Promotion keys match by prefix, so any suffix such as a shop level lands here.
            // Markers appear only while no event menu is open, and each event lights its entry
            // buttons rather than the shop item marker.
            if (helper.uiMenuManager.eventMenuOpen == false)
            {
                flag_christmas_menuButton.SetActive(true);
                flag_christmas_santaButton.SetActive(true);
            }
        }
        if (kind.StartsWith("love_shop"))
        {
            if (helper.uiMenuManager.eventMenuOpen == false)
            {
                flag_love_menuButton.SetActive(true);
                flag_love_loveButton.SetActive(true);
            }
        }
        if (kind.StartsWith("easter_shop"))
        {
            if (helper.uiMenuManager.eventMenuOpen == false)
            {
                flag_easter_menuButton.SetActive(true);
                flag_easter_menuButton2.SetActive(true);
            }
        }
        if (kind.StartsWith("bee_shop"))
        {
            if (helper.uiMenuManager.eventMenuOpen == false)
            {
                flag_bee_menuButton.SetActive(true);
                flag_bee_menuButton2.SetActive(true);
            }
        }
        if (kind.StartsWith("ice_shop"))
        {
            if (helper.uiMenuManager.eventMenuOpen == false)
            {
                flag_ice_menuButton.SetActive(true);
                flag_ice_menuButton2.SetActive(true);
            }
        }
        if (kind.StartsWith("hw_shop"))
        {
            if (helper.uiMenuManager.eventMenuOpen == false)
            {
                flag_hw_menuButton.SetActive(true);
                flag_hw_menuButton2.SetActive(true);
            }
        }
        // This marker is cleared in removeFlag by the key janine_menuButton2, not by a janine_shop
        // key.
        if (kind.StartsWith("janine_shop"))
        {
            if (helper.uiMenuManager.eventMenuOpen == false)
            {
                flag_more_janine.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Deactivates with no menu checks, so it works whatever is open; repeating it on a hidden
    /// marker has no further effect. An unknown key does nothing, and a null key throws at the
    /// first StartsWith call.
    /// </summary>
    public void removeFlag(string kind)
    {
        if (kind == "home")
        {
            flag_footer_home.SetActive(false);
        }
        if (kind == "tower")
        {
            flag_footer_tower.SetActive(false);
        }
        if (kind == "upgrades")
        {
            flag_footer_upgrades.SetActive(false);
        }
        if (kind == "buildings")
        {
            flag_upgrades_buildings.SetActive(false);
        }
        if (kind == "city")
        {
            flag_upgrades_city.SetActive(false);
        }
        if (kind == "yourself")
        {
            flag_upgrades_yourself.SetActive(false);
        }
        if (kind == "research")
        {
            flag_footer_research.SetActive(false);
        }
        if (kind == "more")
        {
            flag_footer_more.SetActive(false);
        }
        if (kind == "wallet")
        {
            flag_more_wallet.SetActive(false);
        }
        if (kind == "blueprints")
        {
            flag_more_blueprints.SetActive(false);
        }
        if (kind == "investors")
        {
            flag_more_investors.SetActive(false);
        }
        if (kind == "shuffle")
        {
            flag_more_shuffle.SetActive(false);
        }
        if (kind == "tasks")
        {
            flag_more_tasks.SetActive(false);
        }
        if (kind == "store")
        {
            flag_header_store.SetActive(false);
        }
        if (kind == "wheel")
        {
            flag_store_wheel.SetActive(false);
        }
        if (kind == "bird")
        {
            flag_store_birds.SetActive(false);
        }
        if (kind == "daily")
        {
            flag_store_daily.SetActive(false);
        }
        if (kind == "playButton")
        {
            flag_playButton.SetActive(false);
        }
        if (kind == "playManually")
        {
            flag_playManually.SetActive(false);
        }
        if (kind == "playBlueprints")
        {
            flag_playBlueprints.SetActive(false);
        }
        if (kind == "playChange")
        {
            flag_playChange.SetActive(false);
        }
        if (kind == "speedUpButton")
        {
            flag_speedUpButton.SetActive(false);
        }
        if (kind == "ad")
        {
            flag_header_ad.SetActive(false);
        }
        if (kind == "inventory")
        {
            flag_store_inventory.SetActive(false);
        }
        if (kind == "tower_floor01")
        {
            flag_tower_floor01.SetActive(false);
        }
        if (kind == "quick")
        {
            flag_header_quick.SetActive(false);
        }
        if (kind == "shuffleButton")
        {
            flag_shuffleButton.SetActive(false);
        }
        if (kind == "loveHeader")
        {
            flag_loveHeader.SetActive(false);
        }

        // For Promotion
        if (kind.StartsWith("christmas_shop"))
        {
            // The prefix christmas_shop is 14 characters long, so the rest is the level suffix.
            // Example: christmas_shop2 gives "2" and hides shop2. A bare christmas_shop gives ""
            // and christmas_shop10 gives "10", and neither hides anything.
            var level = kind.Substring(14);
            if (level == "1")
            {
                flag_christmas_shop1.SetActive(false);
            }
            if (level == "2")
            {
                flag_christmas_shop2.SetActive(false);
            }
            if (level == "3")
            {
                flag_christmas_shop3.SetActive(false);
            }
        }
        // The menu and santa buttons that setFlag lights for christmas_shop keys are cleared one
        // at a time by these exact keys, not by the shop-level keys above.
        if (kind == "christmas_menuButton")
        {
            flag_christmas_menuButton.SetActive(false);
        }
        if (kind == "christmas_santaButton")
        {
            flag_christmas_santaButton.SetActive(false);
        }
        if (kind == "love_menuButton")
        {
            flag_love_menuButton.SetActive(false);
        }
        if (kind == "love_loveButton")
        {
            flag_love_loveButton.SetActive(false);
        }
        if (kind == "easter_menuButton")
        {
            flag_easter_menuButton.SetActive(false);
        }
        if (kind == "easter_menuButton2")
        {
            flag_easter_menuButton2.SetActive(false);
        }
        if (kind == "bee_menuButton")
        {
            flag_bee_menuButton.SetActive(false);
        }
        if (kind == "bee_menuButton2")
        {
            flag_bee_menuButton2.SetActive(false);
        }
        if (kind == "ice_menuButton")
        {
            flag_ice_menuButton.SetActive(false);
        }
        if (kind == "ice_menuButton2")
        {
            flag_ice_menuButton2.SetActive(false);
        }
        if (kind == "hw_menuButton")
        {
            flag_hw_menuButton.SetActive(false);
        }
        if (kind == "hw_menuButton2")
        {
            flag_hw_menuButton2.SetActive(false);
        }
        if (kind == "janine_menuButton2")
        {
            flag_more_janine.SetActive(false);
        }
    }

    /// <summary>
    /// value is a signed delta. Each category adds it, clamps at zero, hides its marker at zero,
    /// then shows it when the delta is positive. Clamping before the zero test lets an overshooting
    /// decrement still clear the marker. A positive delta leaves the count above zero, so hide and
    /// show never both fire. Example: count 1 with value -3 gives -2, clamped to 0, and the marker
    /// is removed.
    /// </summary>
    public void setFlagCounter(string kind, int value)
    {
        if (kind == "buildings")
        {
            // Example: count 0 with value +1 gives 1, so the removal is skipped and setFlag runs.
            // setFlag can still decline if the buildings tab is open.
            flagCounter_buildings = flagCounter_buildings + value;
            flagCounter_buildings = Math.Max(0, flagCounter_buildings);
            if (flagCounter_buildings == 0)
            {
                removeFlag(kind);
            }
            if (value > 0)
            {
                setFlag(kind);
            }
        }
        if (kind == "city")
        {
            flagCounter_city = flagCounter_city + value;
            flagCounter_city = Math.Max(0, flagCounter_city);
            if (flagCounter_city == 0)
            {
                removeFlag(kind);
            }
            if (value > 0)
            {
                setFlag(kind);
            }
        }
        if (kind == "yourself")
        {
            // This return leaves the whole method, so until all hints are obtained a yourself
            // delta changes neither its own counter nor the upgrades aggregate.
            if (helper.gotAllHints == false)
            {
                return;
            }
            flagCounter_yourself = flagCounter_yourself + value;
            flagCounter_yourself = Math.Max(0, flagCounter_yourself);
            if (flagCounter_yourself == 0)
            {
                removeFlag(kind);
            }
            if (value > 0)
            {
                setFlag(kind);
            }
        }
        // Runs after the per-category block in the same call, so one call updates both the
        // sub-counter and the aggregate. The upgrades marker shows on any positive delta, subject
        // to setFlag's menu check, and hides only when the aggregate reaches zero.
        if (kind == "buildings" || kind == "city" || kind == "yourself")
        {
            if (kind == "yourself")
            {
                if (helper.gotAllHints == false)
                {
                    return;
                }
            }
            flagCounter_upgrades = flagCounter_upgrades + value;
            flagCounter_upgrades = Math.Max(0, flagCounter_upgrades);
            if (flagCounter_upgrades == 0)
            {
                removeFlag("upgrades");
            }
            if (value > 0)
            {
                setFlag("upgrades");
            }
        }
        if (kind == "research")
        {
            flagCounter_research = flagCounter_research + value;
            flagCounter_research = Math.Max(0, flagCounter_research);
            if (flagCounter_research == 0)
            {
                removeFlag(kind);
            }
            if (value > 0)
            {
                setFlag(kind);
            }
        }
        if (kind == "investors")
        {
            flagCounter_investors = flagCounter_investors + value;
            flagCounter_investors = Math.Max(0, flagCounter_investors);
            if (flagCounter_investors == 0)
            {
                removeFlag(kind);
            }
            if (value > 0)
            {
                setFlag(kind);
                // A positive delta also lights the more footer marker. A return to zero hides only
                // the investors marker; the more marker stays until removed by its own key.
                helper.flagManager.setFlag("more");
            }
        }
        if (kind == "blueprints")
        {
            flagCounter_blueprints = flagCounter_blueprints + value;
            flagCounter_blueprints = Math.Max(0, flagCounter_blueprints);
            if (flagCounter_blueprints == 0)
            {
                removeFlag(kind);
            }
            // A positive blueprints delta never lights the blueprints marker. It lights the play
            // buttons instead, and only when the stored hint_gotAllHints is 1; this is read from
            // PlayerPrefs, not from helper.gotAllHints. A zero count still hides the blueprints
            // marker.
            if (PlayerPrefs.GetInt("hint_gotAllHints", 0) == 1 && value > 0)
            {
                setFlag("playBlueprints");
                setFlag("playButton");
            }
        }
        // Follows the investors pattern: a positive delta lights both the shuffle and more
        // markers, and zero hides only shuffle.
        if (kind == "shuffle")
        {
            flagCounter_shuffle = flagCounter_shuffle + value;
            flagCounter_shuffle = Math.Max(0, flagCounter_shuffle);
            if (flagCounter_shuffle == 0)
            {
                removeFlag(kind);
            }
            if (value > 0)
            {
                setFlag(kind);
                helper.flagManager.setFlag("more");
            }
        }
    }
}
