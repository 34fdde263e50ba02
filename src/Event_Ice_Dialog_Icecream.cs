using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// Event dialog. event_icecream20_active is 0 when never started, 1 when active and 2 when switched
/// off by the player.
/// </summary>
public class Event_Ice_Dialog_Icecream : MonoBehaviour {

	public Helper2 helper;
	public GameObject dialog;

	public GameObject button_event;

	public GameObject graphic_melnitz_dialog;
	public GameObject graphic_melnitz_achievement;
	public Text text_dialog_title, text_dialog_description;

	public Toggle toggle;

	public GameObject eventAvatar;

	public bool startAutomatic;

	public void Start(){
		// The dialog opens by itself only once, and only after the tutorial is done.
		if (helper.icecreamTime && PlayerPrefs.GetInt ("event_icecream_dialogSeen", 0) == 0 && PlayerPrefs.GetInt ("task_tutorialDone", 0) >= 1) {
			Invoke ("openDialog", 2f);
		}
	}

	/// <summary>
	/// The first start (status 0) clears every saved event value; later calls only apply the stored
	/// on or off state.
	/// </summary>
	public void startEvent(){
		startAutomatic = true;
		int eventStatus = PlayerPrefs.GetInt ("event_icecream20_active", 0);

		if (eventStatus == 0) {
			PlayerPrefs.SetInt ("event_icecream20_active", 1);
			eventStatus = 1;

			PlayerPrefs.SetInt ("event_startOverCounter", 0);

			PlayerPrefs.SetInt ("event_presentsOpened", 0);
			PlayerPrefs.SetInt ("event_presentsOpened_lifetime", 0);

			PlayerPrefs.SetInt ("outfit_hasChoosen", 0);

			// reset special offer
			PlayerPrefs.DeleteKey ("purchase_specialOffer07");
			PlayerPrefs.DeleteKey ("event_offer_special07_mod");

			// Both reward lists are reset from their data, so every row is locked again.
			foreach (GDErevIceRewardsData data in GDEDataManager.GetAllItems<GDErevIceRewardsData> ()) {
				PlayerPrefs.DeleteKey ("event_reward_" + data.Category);
			}

			helper.eventData.resetRewardData_complete ();

			foreach (GDErevIce2RewardsData data in GDEDataManager.GetAllItems<GDErevIce2RewardsData> ()) {
				// The outfit row stays unlocked when the player already owns the outfit.
				if (data.Category == "outfit" && PlayerPrefs.GetInt ("outfit_janine_icy", 0) == 1) {
					continue;
				}
				PlayerPrefs.DeleteKey ("event_icecream_reward_" + data.Category);
			}

			PlayerPrefs.DeleteKey ("event_icecream_dialogSeen");
			PlayerPrefs.DeleteKey ("event_icecream_scoops");
			PlayerPrefs.DeleteKey ("event_icecream_toppings");
			PlayerPrefs.DeleteKey ("event_icecream_iceBoost");
			foreach (string kind in new string[] { "A", "B", "C", "D", "E", "F", "G", "H" }) {
				PlayerPrefs.DeleteKey ("event_icecream_ice" + kind);
				PlayerPrefs.DeleteKey ("event_icecream_ice" + kind + "_counter");
				PlayerPrefs.DeleteKey ("event_icecream_daily_" + kind);
			}
			for (int i = 1; i <= 3; i++) {
				PlayerPrefs.DeleteKey ("event_icecream_shop_status_" + i);
				PlayerPrefs.DeleteKey ("event_icecream_shop_time_" + i);
			}
			PlayerPrefs.Save ();

			// The lists are rebuilt after the keys are deleted, so they read the cleared state.
			helper.dialogIcePresentRewards.startFromHelper ();
			helper.dialogIceScoopRewards.startFromHelper ();

			helper.dialogIcePresentRewards.startOverObject.SetActive (false);

			helper.flagManager.setFlag ("ice_shop");
		}

		if (eventStatus == 1) {
			toggleChanged (true);
		}

		if (eventStatus == 2) {
			toggleChanged (false);
		}
		// Cleared after toggleChanged, not in it: setting the toggle calls it again, and both calls keep a chosen outfit.
		startAutomatic = false;

		button_event.SetActive(true);
	}

	/// <summary>
	/// Saves the state as 1 or 2 so the next startEvent applies it instead of resetting the event.
	/// </summary>
	public void toggleChanged(bool newValue){

		toggle.isOn = newValue;

		helper.icecreamActive = newValue;

		// show/hide podiumbutton
		helper.eventData.podiumEventClickable.SetActive(newValue);

		// hide tower when active
		if(helper.uiMenuManager.menuKind=="tower"){
			helper.uiMenuManager.triggerButton("tower");
		}

		if (helper.icecreamActive) {
			PlayerPrefs.SetInt ("event_icecream20_active", 1);
			text_dialog_title.text = "Ice cream event is active";
			text_dialog_description.text = "You can deactivate it, if you don't want to\nopen presents.";

			// The outfit is set by the toggle itself, or on automatic start while no outfit has
			// been chosen.
			if (!startAutomatic || PlayerPrefs.GetInt ("outfit_hasChoosen", 0) == 0) {
				helper.dialogOutfit.setOutfit ("icy", "outside");
			}
		}

		if (!helper.icecreamActive) {
			PlayerPrefs.SetInt ("event_icecream20_active", 2);
			text_dialog_title.text = "Ice cream event is inactive";
			text_dialog_description.text = "You can activate it, if you like to open\nmore presents.";

			if (!startAutomatic || PlayerPrefs.GetInt ("outfit_hasChoosen", 0) == 0) {
				helper.dialogOutfit.setOutfit ("regular", "outside");
			}
		}

		// Turning them off and on again restarts their enable logic.
		graphic_melnitz_dialog.SetActive (false);
		graphic_melnitz_dialog.SetActive (true);

		graphic_melnitz_achievement.SetActive (false);
		graphic_melnitz_achievement.SetActive (true);

		helper.prestige.setTotalPrestigeBonus ();
	}

	public void openDialog(){
		PlayerPrefs.SetInt ("event_icecream_dialogSeen", 1);
		dialog.SetActive (true);
		eventAvatar.transform.DOScale (new Vector3 (1.05f, 1.1f), 0.25f).SetLoops (4, LoopType.Yoyo);
	}

	public void OnEnable(){

		helper.uiMenuManager.openCloseEventDialog (true);

		helper.flagManager.removeFlag ("ice_menuButton");

	}

}
