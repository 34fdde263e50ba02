/*
 * Starts, resets and switches the Easter egg event and opens its intro dialog. The event state is
 * stored in "event_easter20_active": 0 means never started, 1 active and 2 inactive. On a first
 * start, startEvent clears every event key, rebuilds the present and egg reward lists, and then
 * applies the stored state through toggleChanged. toggleChanged updates the toggle,
 * helper.easterActive, the podium clickable, the dialog texts, the outfit and the prestige bonus.
 * startAutomatic tells toggleChanged that it is running inside startEvent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Event_East_Dialog_Easter : MonoBehaviour
{
    public Helper2 helper;
    public GameObject dialog;
    public GameObject button_event;
    public GameObject graphic_melnitz_dialog;
    public GameObject graphic_melnitz_achievement;
    public Text text_dialog_title;
    public Text text_dialog_description;
    public Toggle toggle;
    public GameObject eventAvatar;

    public bool startAutomatic = false;

    public void Start()
    {
        // Auto show dialog
        if (helper.easterTime && PlayerPrefs.GetInt("event_easter_dialogSeen", 0) == 0 && PlayerPrefs.GetInt("task_tutorialDone", 0) >= 1)
        {
            // Invoke finds openDialog by its name, so renaming that method breaks this two-second
            // delayed call.
            Invoke("openDialog", 2);
        }
    }

    public void startEvent()
    {
        // Marks this as the initializing call, so toggleChanged leaves a previously chosen outfit
        // alone. It is cleared again below.
        startAutomatic = true;

        // A key that was never written reads as 0, so a player who never started the event takes
        // the reset branch below.
        int activeStatus = PlayerPrefs.GetInt("event_easter20_active", 0);

        if (activeStatus == 0)
        {
            // Active by default
            PlayerPrefs.SetInt("event_easter20_active", 1);
            // Setting the local value too means a fresh start is applied as active further down.
            activeStatus = 1;

            // Start Over Counter & Opened Presents Counter
            PlayerPrefs.SetInt("event_startOverCounter", 0);

            // Reset Counter
            PlayerPrefs.SetInt("event_presentsOpened", 0);
            PlayerPrefs.SetInt("event_presentsOpened_lifetime", 0);

            // Outfit
            // 10.1.4
            PlayerPrefs.SetInt("outfit_hasChoosen", 0);

            // Reset Reward Saves
            PlayerPrefs.DeleteKey("purchase_specialOffer05");
            PlayerPrefs.DeleteKey("event_offer_special05_mod");

            // Reset Reward Saves
            PlayerPrefs.DeleteKey("event_reward_yEgg30");
            PlayerPrefs.DeleteKey("event_reward_yEgg50");
            PlayerPrefs.DeleteKey("event_reward_bEgg4");
            PlayerPrefs.DeleteKey("event_reward_yEgg70");
            PlayerPrefs.DeleteKey("event_reward_rEgg4");
            PlayerPrefs.DeleteKey("event_reward_yEgg90");
            PlayerPrefs.DeleteKey("event_reward_yEgg111");

            // New spawn filtering
            helper.eventData.resetRewardData_complete();

            // Reset Rewards for Start Over

            // Event Easter
            PlayerPrefs.DeleteKey("event_easter_reward_spins3");
            PlayerPrefs.DeleteKey("event_easter_reward_bonus1");
            PlayerPrefs.DeleteKey("event_easter_reward_gift1");
            PlayerPrefs.DeleteKey("event_easter_reward_gold10");
            PlayerPrefs.DeleteKey("event_easter_reward_expansion1");
            PlayerPrefs.DeleteKey("event_easter_reward_present150");
            PlayerPrefs.DeleteKey("event_easter_reward_adskips2");
            PlayerPrefs.DeleteKey("event_easter_reward_multi20");
            PlayerPrefs.DeleteKey("event_easter_reward_bonus3");
            PlayerPrefs.DeleteKey("event_easter_reward_gift2");
            PlayerPrefs.DeleteKey("event_easter_reward_spins4");
            PlayerPrefs.DeleteKey("event_easter_reward_dice5");
            PlayerPrefs.DeleteKey("event_easter_reward_yDaily50");
            PlayerPrefs.DeleteKey("event_easter_reward_expansion2");
            PlayerPrefs.DeleteKey("event_easter_reward_gold15");
            PlayerPrefs.DeleteKey("event_easter_reward_boost2x1h");
            PlayerPrefs.DeleteKey("event_easter_reward_hearts2");
            PlayerPrefs.DeleteKey("event_easter_reward_gift3");
            PlayerPrefs.DeleteKey("event_easter_reward_bonus5");
            PlayerPrefs.DeleteKey("event_easter_reward_multi50");
            PlayerPrefs.DeleteKey("event_easter_reward_rooster1");
            PlayerPrefs.DeleteKey("event_easter_reward_bDaily3");
            PlayerPrefs.DeleteKey("event_easter_reward_present250");
            PlayerPrefs.DeleteKey("event_easter_reward_adskips3");
            PlayerPrefs.DeleteKey("event_easter_reward_expansion3");
            PlayerPrefs.DeleteKey("event_easter_reward_gift4");
            // Once the outfit itself is owned, its reward key is kept, so that reward stays
            // unlocked and is not granted a second time.
            if (PlayerPrefs.GetInt("outfit_janine_easter", 0) == 0)
            {
                PlayerPrefs.DeleteKey("event_easter_reward_outfit");
            }
            PlayerPrefs.DeleteKey("event_easter_reward_spins5");
            PlayerPrefs.DeleteKey("event_easter_reward_bonus7");
            PlayerPrefs.DeleteKey("event_easter_reward_rooster2");
            PlayerPrefs.DeleteKey("event_easter_reward_yDaily100");
            PlayerPrefs.DeleteKey("event_easter_reward_dice7");
            PlayerPrefs.DeleteKey("event_easter_reward_gold20");
            PlayerPrefs.DeleteKey("event_easter_reward_gift5");
            PlayerPrefs.DeleteKey("event_easter_reward_drboost1");
            PlayerPrefs.DeleteKey("event_easter_reward_multi90");
            PlayerPrefs.DeleteKey("event_easter_reward_adskips4");
            PlayerPrefs.DeleteKey("event_easter_reward_time2h");
            PlayerPrefs.DeleteKey("event_easter_reward_rDaily3");
            PlayerPrefs.DeleteKey("event_easter_reward_spins6");
            PlayerPrefs.DeleteKey("event_easter_reward_expansion4");
            PlayerPrefs.DeleteKey("event_easter_reward_gift6");
            PlayerPrefs.DeleteKey("event_easter_reward_rooster3");
            PlayerPrefs.DeleteKey("event_easter_reward_bDaily10");
            PlayerPrefs.DeleteKey("event_easter_reward_multi140");
            PlayerPrefs.DeleteKey("event_easter_reward_present350");
            PlayerPrefs.DeleteKey("event_easter_reward_gold25");
            PlayerPrefs.DeleteKey("event_easter_reward_dice9");
            PlayerPrefs.DeleteKey("event_easter_reward_yDaily175");
            PlayerPrefs.DeleteKey("event_easter_reward_adskips5");
            PlayerPrefs.DeleteKey("event_easter_reward_bonus9");
            PlayerPrefs.DeleteKey("event_easter_reward_exchange");
            PlayerPrefs.DeleteKey("event_easter_reward_multi200");
            PlayerPrefs.DeleteKey("event_easter_reward_gold30");
            PlayerPrefs.DeleteKey("event_easter_reward_rDaily8");
            PlayerPrefs.DeleteKey("event_easter_reward_gift7");
            PlayerPrefs.DeleteKey("event_easter_reward_rooster4");
            PlayerPrefs.DeleteKey("event_easter_reward_spins7");
            PlayerPrefs.DeleteKey("event_easter_reward_present450");
            PlayerPrefs.DeleteKey("event_easter_reward_yDaily275");
            PlayerPrefs.DeleteKey("event_easter_reward_boost10x1h");
            PlayerPrefs.DeleteKey("event_easter_reward_drboost2");
            PlayerPrefs.DeleteKey("event_easter_reward_dice11");
            PlayerPrefs.DeleteKey("event_easter_reward_rooster5");
            PlayerPrefs.DeleteKey("event_easter_reward_bDaily20");
            PlayerPrefs.DeleteKey("event_easter_reward_gold35");
            PlayerPrefs.DeleteKey("event_easter_reward_hearts5");
            PlayerPrefs.DeleteKey("event_easter_dialogSeen");
            PlayerPrefs.DeleteKey("event_easter_eggPercentage");
            PlayerPrefs.DeleteKey("event_easter_egg_order");
            PlayerPrefs.DeleteKey("event_easter_egg_order_counter");
            PlayerPrefs.DeleteKey("event_easter_eggPoints");
            PlayerPrefs.DeleteKey("event_easter_present_status_1");
            PlayerPrefs.DeleteKey("event_easter_present_status_2");
            PlayerPrefs.DeleteKey("event_easter_present_status_3");
            PlayerPrefs.DeleteKey("event_easter_present_time_1");
            PlayerPrefs.DeleteKey("event_easter_present_time_2");
            PlayerPrefs.DeleteKey("event_easter_present_time_3");
            PlayerPrefs.DeleteKey("event_easter_egg_count_1");
            PlayerPrefs.DeleteKey("event_easter_egg_count_2");
            PlayerPrefs.DeleteKey("event_easter_egg_count_3");
            PlayerPrefs.DeleteKey("event_easter_egg_count_4");
            PlayerPrefs.DeleteKey("event_easter_egg_count_5");
            PlayerPrefs.DeleteKey("event_easter_egg_count_6");
            PlayerPrefs.DeleteKey("event_easter_egg_count_7");
            PlayerPrefs.DeleteKey("event_easter_egg_count_8");
            PlayerPrefs.DeleteKey("event_easter_egg_count_9");
            PlayerPrefs.DeleteKey("event_easter_reward_exchange_used_7");
            PlayerPrefs.DeleteKey("event_easter_reward_exchange_used_8");
            PlayerPrefs.DeleteKey("event_easter_reward_exchange_used_9");
            PlayerPrefs.DeleteKey("event_easter_multiplier");
            PlayerPrefs.DeleteKey("event_easter_daily_y");
            PlayerPrefs.DeleteKey("event_easter_daily_r");
            PlayerPrefs.DeleteKey("event_easter_daily_b");
            PlayerPrefs.DeleteKey("event_easter_rooster_time");
            PlayerPrefs.DeleteKey("event_easter_rooster_uses");
            PlayerPrefs.DeleteKey("event_easter_rooster_uses_max");
            PlayerPrefs.DeleteKey("event_easter_rooster_reduceTime");
            // Writes the reset to disk right away instead of waiting for the application to quit.
            PlayerPrefs.Save();

            // New present time landscape
            helper.dialogEastPresentRewards.startFromHelper();

            // New egg rewards landscape
            helper.dialogEastEggRewards.startFromHelper();

            // Hide start over
            helper.dialogEastPresentRewards.startOverObject.SetActive(false);

            helper.flagManager.setFlag("easter_shop");
        }

        // A stored 1 or 2 is replayed through toggleChanged on every call, so the toggle and
        // helper.easterActive match the saved choice; any other stored value leaves them as they
        // are.
        if (activeStatus == 1)
        {
            toggleChanged(true);
        }

        if (activeStatus == 2)
        {
            toggleChanged(false);
        }
        // Cleared after toggleChanged, not in it: setting the toggle calls it again, and both calls keep a chosen outfit.
        startAutomatic = false;

        // Button event at podium
        button_event.SetActive(true);
        // Follows the active state applied by toggleChanged, so the podium clickable is only
        // visible while the event is active.
        helper.eventData.podiumEventClickable.SetActive(helper.easterActive);
    }

    /// <summary>
    /// Applies an active or inactive choice, coming either from the toggle or from startEvent, and
    /// saves it as 1 or 2. If the toggle's change event is wired here, setting isOn runs this again
    /// with the same value and repeats the same steps.
    /// </summary>
    public void toggleChanged(bool newValue)
    {
        // Update Toggle
        toggle.isOn = newValue;

        // Ative or Inactive
        helper.easterActive = newValue;

        // Show / Hide Podium Event
        helper.eventData.podiumEventClickable.SetActive(newValue);

        // Tower On / Off ['Events in View']
        if (helper.uiMenuManager.menuKind == "tower")
            helper.uiMenuManager.triggerButton("tower");

        // Exactly one of the two blocks runs, since helper.easterActive was just set to newValue.
        // In both blocks, a call from startEvent changes the outfit only when the player has not
        // chosen one; any other call always switches it.
        if (helper.easterActive)
        {
            PlayerPrefs.SetInt("event_easter20_active", 1);

            text_dialog_title.text = "Egg event is active";
            text_dialog_description.text = "You can deactivate it, if you don't want to\nopen presents.";

            // Only do when not initializing
            if (!startAutomatic ||
                PlayerPrefs.GetInt("outfit_hasChoosen", 0) == 0)
            {
                // Set Outfit 10.1.4
                helper.dialogOutfit.setOutfit("easter", "outside");
            }
        }

        if (!helper.easterActive)
        {
            PlayerPrefs.SetInt("event_easter20_active", 2);

            text_dialog_title.text = "Egg event is inactive";
            text_dialog_description.text = "You can activate it, if you like to open\nmore presents.";

            // Only do when not initializing
            if (!startAutomatic ||
                PlayerPrefs.GetInt("outfit_hasChoosen", 0) == 0)
            {
                // Set Outfit
                helper.dialogOutfit.setOutfit("regular", "outside");
            }
        }

        // Trigger Melnitz
        graphic_melnitz_dialog.SetActive(false);
        // Turning each graphic off and on again makes its OnEnable handlers run anew, even when it
        // was already visible.
        graphic_melnitz_dialog.SetActive(true);
        graphic_melnitz_achievement.SetActive(false);
        graphic_melnitz_achievement.SetActive(true);

        // Recomputes the total prestige bonus after the active flag changed.
        helper.prestige.setTotalPrestigeBonus();
    }

    public void openDialog()
    {
        PlayerPrefs.SetInt("event_easter_dialogSeen", 1);
        dialog.SetActive(true);
        // Four yoyo loops of 0.25 s scale the avatar to x 1.05, y 1.1 and back twice, taking about
        // one second and ending at its start scale.
        eventAvatar.transform.DOScale(new Vector3(1.05f, 1.1f), 0.25f).SetLoops(4, LoopType.Yoyo);
    }

    /// <summary>
    /// Runs on every enable, so the menu manager is told each time that an event dialog is open,
    /// and the menu-button flag is cleared.
    /// </summary>
    public void OnEnable()
    {
        // Set Panel
        helper.uiMenuManager.openCloseEventDialog(true);

        // 10.1.5
        helper.flagManager.removeFlag("easter_menuButton");
    }
}
