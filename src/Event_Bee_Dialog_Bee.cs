/*
 * Switches the bee event on and off and shows its intro dialog. The status is persisted in
 * "event_bee20_active": 0 means never started, 1 means active and 2 means inactive. startEvent
 * handles the first start by resetting counters, the special offer and the unlock flags of both
 * reward lists, and by restarting both reward dialogs; it then applies the stored status through
 * toggleChanged. toggleChanged keeps the Toggle, helper.beeActive, the podium button, the stored
 * status, the dialog texts and the outfit in step, then recomputes the prestige bonus. Start opens
 * the dialog once, after the tutorial, and OnEnable tells the menu manager each time the object is
 * enabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Event_Bee_Dialog_Bee : MonoBehaviour {

	public Helper2 helper;
	public GameObject dialog;

	public GameObject button_event;

	public GameObject graphic_melnitz_dialog;
	public GameObject graphic_melnitz_achievement;
	public Text text_dialog_title, text_dialog_description;

	public Toggle toggle;

	public GameObject eventAvatar;

	/// <summary>
	/// This is true only while startEvent runs. During that time toggleChanged keeps an outfit the
	/// player has already chosen instead of replacing it.
	/// </summary>
	public bool startAutomatic;

	public void Start(){
		// helper is used here without a lookup, so it must already be assigned when Start runs.
		if (helper.beeTime) {
			
			if (PlayerPrefs.GetInt ("event_bee_dialogSeen", 0) == 0) {
				if (PlayerPrefs.GetInt ("task_tutorialDone", 0) >= 1) {
					// Invoke finds the method by its name string, so renaming openDialog silently
					// stops the delayed opening. It only runs if the dialog has never been seen
					// and the tutorial is done.
					Invoke ("openDialog", 2f);
				}
			}

		}
	}

	public void startEvent(){
		startAutomatic = true;
		int eventStatus = PlayerPrefs.GetInt ("event_bee20_active", 0);

		// The reset block runs only on the first start. Later calls skip it and just reapply the
		// stored active or inactive state.
		if (eventStatus == 0) {
			PlayerPrefs.SetInt ("event_bee20_active", 1);
			eventStatus = 1;

			// A counter of 0 lets the secret present reward grant its title.
			PlayerPrefs.SetInt ("event_startOverCounter", 0);

			PlayerPrefs.SetInt ("event_presentsOpened", 0);
			PlayerPrefs.SetInt ("event_presentsOpened_lifetime", 0);

			// With this cleared, the toggleChanged call below always sets the bee outfit on a
			// first start.
			PlayerPrefs.SetInt ("outfit_hasChoosen", 0);

			// reset special offer
			PlayerPrefs.DeleteKey ("purchase_specialOffer06");
			PlayerPrefs.DeleteKey ("event_offer_special06_mod");

			// reset resets
			PlayerPrefs.DeleteKey ("event_reward_bee10");
			PlayerPrefs.DeleteKey ("event_reward_bee25");
			PlayerPrefs.DeleteKey ("event_reward_honey33");
			PlayerPrefs.DeleteKey ("event_reward_bee35");
			PlayerPrefs.DeleteKey ("event_reward_bee50");
			PlayerPrefs.DeleteKey ("event_reward_honey55");
			PlayerPrefs.DeleteKey ("event_reward_bee70");
			PlayerPrefs.DeleteKey ("event_reward_honey99");
			PlayerPrefs.DeleteKey ("event_reward_bee100");
			PlayerPrefs.DeleteKey ("event_reward_spawnerBoost");

			// Present reward flags are deleted first, then the honey list's "event_bee_reward_"
			// flags below.
			helper.eventData.resetRewardData_complete ();

			PlayerPrefs.DeleteKey ("event_bee_reward_gold10");
			PlayerPrefs.DeleteKey ("event_bee_reward_spins3");
			PlayerPrefs.DeleteKey ("event_bee_reward_sWorker");
			PlayerPrefs.DeleteKey ("event_bee_reward_bonus2");
			PlayerPrefs.DeleteKey ("event_bee_reward_hive1");
			PlayerPrefs.DeleteKey ("event_bee_reward_dice5");
			PlayerPrefs.DeleteKey ("event_bee_reward_jar50");

			PlayerPrefs.DeleteKey ("event_bee_reward_gold15");
			PlayerPrefs.DeleteKey ("event_bee_reward_sDrone");
			PlayerPrefs.DeleteKey ("event_bee_reward_drbees50");
			PlayerPrefs.DeleteKey ("event_bee_reward_spins4");
			PlayerPrefs.DeleteKey ("event_bee_reward_time2h");
			PlayerPrefs.DeleteKey ("event_bee_reward_bonus4");
			PlayerPrefs.DeleteKey ("event_bee_reward_hive2");
			PlayerPrefs.DeleteKey ("event_bee_reward_adskips3");

			PlayerPrefs.DeleteKey ("event_bee_reward_sQueen");
			PlayerPrefs.DeleteKey ("event_bee_reward_jar100");
			PlayerPrefs.DeleteKey ("event_bee_reward_present150");

			PlayerPrefs.DeleteKey ("event_bee_reward_gold20");
			PlayerPrefs.DeleteKey ("event_bee_reward_drbees150");
			PlayerPrefs.DeleteKey ("event_bee_reward_boost2x1h");
			PlayerPrefs.DeleteKey ("event_bee_reward_dice7");
			PlayerPrefs.DeleteKey ("event_bee_reward_bonus6");
			PlayerPrefs.DeleteKey ("event_bee_reward_uWorker");
			PlayerPrefs.DeleteKey ("event_bee_reward_hive3");

			// The outfit flag is kept if the outfit is already owned, so that row stays unlocked
			// and is not granted again.
			if (PlayerPrefs.GetInt ("outfit_janine_bee", 0) == 0) {
				PlayerPrefs.DeleteKey ("event_bee_reward_outfit");
			}

			PlayerPrefs.DeleteKey ("event_bee_reward_jar200");
			PlayerPrefs.DeleteKey ("event_bee_reward_hearts2");
			PlayerPrefs.DeleteKey ("event_bee_reward_present250");

			PlayerPrefs.DeleteKey ("event_bee_reward_spins5");
			PlayerPrefs.DeleteKey ("event_bee_reward_hive4");
			PlayerPrefs.DeleteKey ("event_bee_reward_drbees300");
			PlayerPrefs.DeleteKey ("event_bee_reward_uDrone");
			PlayerPrefs.DeleteKey ("event_bee_reward_gold25");
			PlayerPrefs.DeleteKey ("event_bee_reward_adskips6");

			PlayerPrefs.DeleteKey ("event_bee_reward_uQueen");
			PlayerPrefs.DeleteKey ("event_bee_reward_jar300");
			PlayerPrefs.DeleteKey ("event_bee_reward_hive5");

			PlayerPrefs.DeleteKey ("event_bee_reward_spins6");
			PlayerPrefs.DeleteKey ("event_bee_reward_drbees500");
			PlayerPrefs.DeleteKey ("event_bee_reward_bonus8");
			PlayerPrefs.DeleteKey ("event_bee_reward_time12h");
			PlayerPrefs.DeleteKey ("event_bee_reward_exchange");

			PlayerPrefs.DeleteKey ("event_bee_reward_dice9");
			PlayerPrefs.DeleteKey ("event_bee_reward_present350");
			PlayerPrefs.DeleteKey ("event_bee_reward_jar450");
			PlayerPrefs.DeleteKey ("event_bee_reward_drboost1");
			PlayerPrefs.DeleteKey ("event_bee_reward_hive6");

			PlayerPrefs.DeleteKey ("event_bee_reward_gold30");
			PlayerPrefs.DeleteKey ("event_bee_reward_boost10x1h");
			PlayerPrefs.DeleteKey ("event_bee_reward_drbees750");
			PlayerPrefs.DeleteKey ("event_bee_reward_jar600");
			PlayerPrefs.DeleteKey ("event_bee_reward_exchange2");
			PlayerPrefs.DeleteKey ("event_bee_reward_hive7");

			PlayerPrefs.DeleteKey ("event_bee_reward_present500");
			PlayerPrefs.DeleteKey ("event_bee_reward_drbees1250");
			PlayerPrefs.DeleteKey ("event_bee_reward_jar800");
			PlayerPrefs.DeleteKey ("event_bee_reward_bonus10");
			PlayerPrefs.DeleteKey ("event_bee_reward_drboost2");
			PlayerPrefs.DeleteKey ("event_bee_reward_gold50");
			PlayerPrefs.DeleteKey ("event_bee_reward_hearts5");
			PlayerPrefs.DeleteKey ("event_bee_reward_boost25x1h");

			// These restarts come after the deletes, so anything they read from PlayerPrefs sees
			// the cleared flags.
			helper.dialogBeePresentRewards.startFromHelper ();
			helper.dialogBeeHoneyRewards.startFromHelper ();

			helper.dialogBeePresentRewards.startOverObject.SetActive (false);

			helper.flagManager.setFlag ("bee_shop");
		}

		// Only 1 and 2 trigger toggleChanged; any other stored value leaves the toggle and outfit
		// untouched.
		if (eventStatus == 1) {
			toggleChanged (true);
		}

		if (eventStatus == 2) {
			toggleChanged (false);
		}
		// Cleared after toggleChanged, not in it: setting the toggle calls it again, and both calls keep a chosen outfit.
		startAutomatic = false;

		// The event button is shown whatever the status is.
		button_event.SetActive(true);
	}

	public void toggleChanged(bool newValue){

		// update toggle
		print("#test# ----------- toggle changed to "+newValue);
		toggle.isOn = newValue;

		// update gamestatus
		helper.beeActive = newValue;

		// show/hide podiumbutton
		helper.eventData.podiumEventClickable.SetActive(newValue);

		// hide tower when active
		if(helper.uiMenuManager.menuKind=="tower"){
			helper.uiMenuManager.triggerButton("tower");
		}

		if (helper.beeActive) {
			// Manual toggling persists the choice as 1 or 2, and startEvent reads that value back
			// on later calls.
			PlayerPrefs.SetInt ("event_bee20_active", 1);
			text_dialog_title.text = "Bee event is active";
			text_dialog_description.text = "You can deactivate it, if you don't want to\nopen presents.";

			// A manual toggle always changes the outfit. An automatic start changes it only if the
			// player has not chosen one.
			if (!startAutomatic || PlayerPrefs.GetInt ("outfit_hasChoosen", 0) == 0) {
				helper.dialogOutfit.setOutfit ("bee", "outside");
			}
		}

		if (!helper.beeActive) {
			PlayerPrefs.SetInt ("event_bee20_active", 2);
			text_dialog_title.text = "Bee event is inactive";
			text_dialog_description.text = "You can activate it, if you like to open\nmore presents.";

			if (!startAutomatic || PlayerPrefs.GetInt ("outfit_hasChoosen", 0) == 0) {
				helper.dialogOutfit.setOutfit ("regular", "outside");
			}
		}

		// Deactivating and then reactivating each graphic makes any components on them run their
		// disable and enable logic again.
		graphic_melnitz_dialog.SetActive (false);
		graphic_melnitz_dialog.SetActive (true);

		graphic_melnitz_achievement.SetActive (false);
		graphic_melnitz_achievement.SetActive (true);

		// Recomputed on every change, because the prestige bonus can depend on whether the event
		// is active.
		helper.prestige.setTotalPrestigeBonus ();
	}

	public void openDialog(){
		// Marking the dialog as seen stops Start from scheduling it again on later launches.
		PlayerPrefs.SetInt ("event_bee_dialogSeen", 1);
		dialog.SetActive (true);
		// Four yoyo loops of 0.25 s pulse the avatar twice over one second and end at its starting
		// scale.
		eventAvatar.transform.DOScale (new Vector3 (1.05f, 1.1f), 0.25f).SetLoops (4, LoopType.Yoyo);
	}

	public void OnEnable(){

		// This runs on every enable, not just the first, and it also clears the menu-button flag
		// each time.
		helper.uiMenuManager.openCloseEventDialog (true);

		helper.flagManager.removeFlag ("bee_menuButton");

	}
		
}
