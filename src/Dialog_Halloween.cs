/*
 * Runs the Halloween event switch: starting the event, turning its visuals on or off and opening
 * its info dialog. Start opens the dialog when the event period is on, the tutorial is done and
 * the dialog has not been seen. startHalloween wipes saved event progress the first time it runs,
 * then applies the stored on/off state through toggleChanged, which updates the shared
 * halloweenActive flag, the podium, the outfit and the stored state. That state key holds 0 before
 * the event has started, 1 when active and 2 when switched off by the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Halloween : MonoBehaviour
{
  public Helper2 helper;
  public GameObject dialog;
  public GameObject button_pumpkin;
  public GameObject podiumPumpkins;
  public GameObject podiumPumkinsBreakable;
  public GameObject graphic_melnitz_dialog;
  public GameObject graphic_melnitz_achievement;
  public Text text_dialog_title;
  public Text text_dialog_description;
  public Toggle toggle;
  public Text text_pumpkinCounter;
  public GameObject pumpkinSpawner;
  public GameObject pumkinGraffiti;

  /// <summary>
  /// True only while startHalloween applies the stored state; toggleChanged then keeps an outfit
  /// the player has already chosen.
  /// </summary>
  public bool startAutomatic;

  public void Start()
  {
    if(helper.halloweenTime)
    {
      if(PlayerPrefs.GetInt("event_halloween_dialogSeen", 0) == 0 && PlayerPrefs.GetInt("task_tutorialDone",0) >= 1)
      {
        // Invoked by name after two seconds, so the string must match the method; the seen flag
        // that openDialog sets keeps this from repeating.
        Invoke("openDialog", 2f);
      }
    }
  }

  public void startHalloween()
  {
    startAutomatic = true;

    int active = PlayerPrefs.GetInt("event_halloween20_active", 0);
    // State 0 means the event has never started: mark it active and clear every saved counter,
    // reward claim, shop entry and toggle key of the event.
    if(active == 0)	
	{
	  PlayerPrefs.SetInt("event_halloween20_active", 1);
	  active = 1;

      PlayerPrefs.SetInt("event_halloween_pumpkinsKilled", 0);
      PlayerPrefs.SetInt("outfit_hasChoosen", 0);
      PlayerPrefs.SetInt("event_halloween_pumpkinParty", 0);
      PlayerPrefs.SetInt("event_halloween_startOverCounter", 0);
      PlayerPrefs.SetInt("event_offer_special02_mod", 0);
      PlayerPrefs.SetInt("purchase_specialOffer02", 0);

      PlayerPrefs.DeleteKey("event_halloween_reward_bird1");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsA10");
      PlayerPrefs.DeleteKey("event_halloween_reward_pumpkin1");
      PlayerPrefs.DeleteKey("event_halloween_reward_oSpawner1");
      PlayerPrefs.DeleteKey("event_halloween_reward_sSpawner");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsB10");
      PlayerPrefs.DeleteKey("event_halloween_reward_pumpkin2");
      PlayerPrefs.DeleteKey("event_halloween_reward_offer");
      PlayerPrefs.DeleteKey("event_halloween_reward_title1");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsA25");
      PlayerPrefs.DeleteKey("event_halloween_reward_oSpawner2");
      PlayerPrefs.DeleteKey("event_halloween_reward_dSpawner");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsC5");
      PlayerPrefs.DeleteKey("event_halloween_reward_pumpkin3");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsB25");
      PlayerPrefs.DeleteKey("event_halloween_reward_bird2");
      PlayerPrefs.DeleteKey("event_halloween_reward_title2");
      PlayerPrefs.DeleteKey("event_halloween_reward_oSpawner3");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsA50");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsD5");
      PlayerPrefs.DeleteKey("event_halloween_reward_pumpkinDouble");
      PlayerPrefs.DeleteKey("event_halloween_reward_oSpawner4");
      PlayerPrefs.DeleteKey("event_halloween_reward_exploder");
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsC15");
      // The outfit reward key is kept when the outfit key is already nonzero; otherwise it is
      // deleted like the other reward keys.
      if(PlayerPrefs.GetInt("outfit_janine_halloween", 0) == 0)	
	  {
	    PlayerPrefs.DeleteKey("event_halloween_reward_outfit");
	  }
      PlayerPrefs.DeleteKey("event_halloween_reward_sweetsA75");
      PlayerPrefs.DeleteKey("event_halloween_reward_secret");

        // These resets come after the PlayerPrefs deletions, so any of those keys they read are
        // already cleared.
        helper.eventData.resetRewardData_complete();

      PlayerPrefs.DeleteKey("event_hw_reward_spins2");
      PlayerPrefs.DeleteKey("event_hw_reward_gold4");
      PlayerPrefs.DeleteKey("event_hw_reward_shop1");
      PlayerPrefs.DeleteKey("event_hw_reward_sSweetssE");
      PlayerPrefs.DeleteKey("event_hw_reward_bonus1");
      PlayerPrefs.DeleteKey("event_hw_reward_dice3");
      PlayerPrefs.DeleteKey("event_hw_reward_pumpkins150");
      PlayerPrefs.DeleteKey("event_hw_reward_sSweetssF");
      PlayerPrefs.DeleteKey("event_hw_reward_gold8");
      PlayerPrefs.DeleteKey("event_hw_reward_hearts1");
      PlayerPrefs.DeleteKey("event_hw_reward_shop2");
      PlayerPrefs.DeleteKey("event_hw_reward_truck1");
      PlayerPrefs.DeleteKey("event_hw_reward_bonus2");
      PlayerPrefs.DeleteKey("event_hw_reward_adskips2");
      PlayerPrefs.DeleteKey("event_hw_reward_sSweetssG");
      PlayerPrefs.DeleteKey("event_hw_reward_spins3");
      PlayerPrefs.DeleteKey("event_hw_reward_multi2");
      PlayerPrefs.DeleteKey("event_hw_reward_gold12");
      PlayerPrefs.DeleteKey("event_hw_reward_time2h");
      PlayerPrefs.DeleteKey("event_hw_reward_dice4");
      PlayerPrefs.DeleteKey("event_hw_reward_bonus3");
      PlayerPrefs.DeleteKey("event_hw_reward_shop3");
      PlayerPrefs.DeleteKey("event_hw_reward_sSweetssH");
      PlayerPrefs.DeleteKey("event_hw_reward_pumpkins250");
      PlayerPrefs.DeleteKey("event_hw_reward_adskips3");
      PlayerPrefs.DeleteKey("event_hw_reward_gold16");
      PlayerPrefs.DeleteKey("event_hw_reward_hearts2");
      PlayerPrefs.DeleteKey("event_hw_reward_spins4");
      PlayerPrefs.DeleteKey("event_hw_reward_bonus4");
      PlayerPrefs.DeleteKey("event_hw_reward_dice5");
      PlayerPrefs.DeleteKey("event_hw_reward_boost2x1h");
      PlayerPrefs.DeleteKey("event_hw_reward_gold20");
      PlayerPrefs.DeleteKey("event_hw_reward_multi4");
      PlayerPrefs.DeleteKey("event_hw_reward_adskips4");
      PlayerPrefs.DeleteKey("event_hw_reward_spins5");
      PlayerPrefs.DeleteKey("event_hw_reward_truck2");
      PlayerPrefs.DeleteKey("event_hw_reward_dice7");
      PlayerPrefs.DeleteKey("event_hw_reward_bonus5");
      PlayerPrefs.DeleteKey("event_hw_reward_exchange");
      PlayerPrefs.DeleteKey("event_hw_reward_pumpkins350");
      PlayerPrefs.DeleteKey("event_hw_reward_gold24");
      PlayerPrefs.DeleteKey("event_hw_reward_boost2x12h");
      PlayerPrefs.DeleteKey("event_hw_reward_multi8");
      PlayerPrefs.DeleteKey("event_hw_reward_hearts5");
      PlayerPrefs.DeleteKey("event_hw_sweetsA");
      PlayerPrefs.DeleteKey("event_hw_sweetsB");
      PlayerPrefs.DeleteKey("event_hw_sweetsC");
      PlayerPrefs.DeleteKey("event_hw_sweetsD");
      PlayerPrefs.DeleteKey("event_hw_sweetssE");
      PlayerPrefs.DeleteKey("event_hw_sweetssF");
      PlayerPrefs.DeleteKey("event_hw_sweetssG");
      PlayerPrefs.DeleteKey("event_hw_sweetssH");
      PlayerPrefs.DeleteKey("event_hw_refiller");
      PlayerPrefs.DeleteKey("event_hw_refiller_count");
      PlayerPrefs.DeleteKey("event_hw_multiplier");
      PlayerPrefs.DeleteKey("event_hw_kids");
      PlayerPrefs.DeleteKey("event_hw_kids_counter");
      PlayerPrefs.DeleteKey("event_hw_kids_goalText");
      PlayerPrefs.DeleteKey("event_hw_shop_time_1");
      PlayerPrefs.DeleteKey("event_hw_shop_time_2");
      PlayerPrefs.DeleteKey("event_hw_shop_time_3");
      PlayerPrefs.DeleteKey("event_hw_shop_status_1");
      PlayerPrefs.DeleteKey("event_hw_shop_status_2");
      PlayerPrefs.DeleteKey("event_hw_shop_status_3");
      
      PlayerPrefs.DeleteKey("event_halloween_toggle01");
      PlayerPrefs.DeleteKey("event_halloween_toggle02");
      PlayerPrefs.DeleteKey("event_halloween_toggle03");

        helper.dialogHalloweenRewards.startFromHelper();
        helper.dialogHalloweenRewards2.startFromHelper();
      helper.dialogHalloweenRewards.startOverObject.SetActive(false);
      helper.flagManager.setFlag("halloween_shop");
	}
	
	// Applies the stored state: 1 turns the event on, 2 leaves it off; with startAutomatic set,
	// the outfit changes only if the player has not picked one.
	if(active == 1) {toggleChanged(true);}
	if(active == 2) {toggleChanged(false);}
	// The flag applies only to the calls that follow startHalloween (setting the toggle calls
	// toggleChanged again); later manual switches always change the outfit.
	startAutomatic = false;

    // The pumpkin button and spawner are shown whether the event is on or off.
    button_pumpkin.SetActive(true);
    pumpkinSpawner.SetActive(true);
  }

    public void toggleChanged(bool newValue)
    {
      // Keeps the toggle's visual in step when this is called from code rather than from the
      // toggle itself.
      toggle.isOn = newValue;
      helper.halloweenActive = newValue;
      podiumPumpkins.SetActive(helper.halloweenActive);

      // If the tower menu is showing, its button is triggered again so that menu is handled with
      // the new halloweenActive value.
      if(helper.uiMenuManager.menuKind == "tower")
      {
        helper.uiMenuManager.triggerButton("tower");
      }

      if(helper.halloweenActive)
      {
        // The state is rewritten on each change, so the player's choice is what the next
        // startHalloween reads back.
        PlayerPrefs.SetInt("event_halloween20_active", 1);
        text_dialog_title.text = "Halloween is active";
        text_dialog_description.text = "You can deactivate it, if you don't like pumpkins and costumes.";
        // A manual switch always sets the matching outfit; one made from startHalloween does so
        // only while outfit_hasChoosen is 0.
        if(!startAutomatic || PlayerPrefs.GetInt("outfit_hasChoosen", 0) == 0)		
	    {
	      helper.dialogOutfit.setOutfit("halloween", "outside");
	    }
      }
      if(!helper.halloweenActive)
      {
        PlayerPrefs.SetInt("event_halloween20_active", 2);
        text_dialog_title.text = "Halloween is inactive";
        text_dialog_description.text = "You can activate it, if you like pumkins and your citizens in costumes.";
        if(!startAutomatic || PlayerPrefs.GetInt("outfit_hasChoosen", 0) == 0)		
	    {
	      helper.dialogOutfit.setOutfit("regular", "outside");
		}

      }
      // Turning each graphic off and on reruns its disable and enable handling, so both refresh
      // for the new state.
      graphic_melnitz_dialog.SetActive(false);
      graphic_melnitz_dialog.SetActive(true);
      graphic_melnitz_achievement.SetActive(false);
      graphic_melnitz_achievement.SetActive(true);
      
      print("halloween toggleChanged: "+helper.halloweenActive);
    }

    public void openDialog()
    {
      // Marking the dialog seen stops Start from opening it again.
      PlayerPrefs.SetInt("event_halloween_dialogSeen", 1);
      dialog.SetActive(true);
      int pumpkinsKilled = PlayerPrefs.GetInt("event_halloween_pumpkinsKilled", 0);
      text_pumpkinCounter.text = "Pumpkin Counter: "+pumpkinsKilled;
    }

    public void OnEnable()
    {
      // Each enable reports the event dialog as open to the menu manager and clears the menu
      // button flag.
      helper.uiMenuManager.openCloseEventDialog(true);
      helper.flagManager.removeFlag("hw_menuButton");
    }
}
