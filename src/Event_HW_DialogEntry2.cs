/*
 * Shows one entry of the second Halloween reward list, which unlocks when a counter passed to
 * checkForReward reaches its threshold. It follows the same cache-then-unlock pattern as
 * Event_HW_DialogEntry but stores flags under a separate key. Most rewards encode their amount in
 * the Category after a fixed prefix. After each unlock the second rewards dialog is refreshed
 * through its OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Event_HW_DialogEntry2 : MonoBehaviour {

	public Helper2 helper;
	public Text text_unlock;
	public Text text_title;
	public Text text_description;
	public Image image_bgLeft;
	public Image image_bgRight;

	private bool unlocked;
	/// <summary>
	/// Set after the first PlayerPrefs read so later checks use the cached flag; resetUnlockState
	/// clears it.
	/// </summary>
	private bool gotUnlockState;

	public GameDataEditor.GDErevHalloween2RewardsData rewardData;

	void Start(){
		if(helper == null){
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		} 
	}

	public void resetUnlockState(){
		gotUnlockState = false;
	}

	public void setContent(GameDataEditor.GDErevHalloween2RewardsData data){
		if(helper == null){
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		} 
		rewardData = data;
		text_unlock.text = rewardData.Unlock.ToString();
		text_title.text = rewardData.Name;
		text_description.text = rewardData.Description;
		setBackground();
	}

	private void setBackground(){
		if(!gotUnlockState){
			unlocked = PlayerPrefs.GetInt ("event_hw_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		} 
		if(unlocked){
			image_bgLeft.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
			image_bgRight.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
		} else {
			image_bgLeft.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
			image_bgRight.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
		}
	}

	public void checkForReward(int current){
		if(!gotUnlockState){
			unlocked = PlayerPrefs.GetInt ("event_hw_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}
		// Unlocks at most once; the saved flag keeps it unlocked across sessions.
		if (unlocked == false && current >= rewardData.Unlock) {
			print ("Give reward for " + rewardData.Name);
			PlayerPrefs.SetInt ("event_hw_reward_" + rewardData.Category, 1);
			unlocked = true;
			setBackground ();
			helper.triggerAchievement ("Scoop Reward", "Raised scoop counter to " + rewardData.Unlock, "Unlocked the reward: '" + rewardData.Name + "'");
			giveReward ();
			// Calls the dialog's OnEnable directly to rebuild its view after the unlock.
			helper.dialogHalloweenRewards2.OnEnable ();
		}
	}

	private void giveReward(){
		// Prefixes are tested in this order and the first match wins; the amount is the text after
		// the prefix, so "gold4" pays 4 Gold, and only that exact amount is logged.
		if (rewardData.Category.StartsWith ("gold")) {
			int amount = int.Parse (rewardData.Category.Substring (4));
			helper.setBalanceFlow ("eventHalloween", amount, "Gold");
			if (amount == 4) {
				helper.analytics.logEvent_statistics ("event", "halloween", "unlocked_" + rewardData.Category);
			}
		} else if (rewardData.Category.StartsWith ("spins")) {
			int amount = int.Parse (rewardData.Category.Substring (5));
			helper.setBalanceFlow (amount, "Wheel");
		}else if (rewardData.Category.StartsWith ("adskips")) {
			int amount = int.Parse (rewardData.Category.Substring (7));
			helper.setBalanceFlow (amount, "AdSkips");
		}else if (rewardData.Category.StartsWith ("dice")) {
			int amount = int.Parse (rewardData.Category.Substring (4));
			helper.setBalanceFlow (amount, "Key");
		} else if (rewardData.Category.StartsWith ("hearts")) {
			int amount = int.Parse (rewardData.Category.Substring (6));
			helper.setBalanceFlow (amount, "Heart");
			helper.analytics.logEvent_statistics ("event", "halloween", "unlocked_" + rewardData.Category);
		} else if (rewardData.Category.StartsWith ("bonus")) {
			int bonus = int.Parse (rewardData.Category.Substring (5));
			PlayerPrefs.SetInt ("prestige_bonus_event", bonus);
			helper.prestige.updatePrestigeBonus ();
		} else if (rewardData.Category.StartsWith ("boost")) {
			// The whole Category, passed through UppercaseFirst, is used as the balance kind.
			helper.setBalanceFlow (1, rewardData.Category.UppercaseFirst ());
		} else if (rewardData.Category.StartsWith ("time")) {
			string timeBuffer = rewardData.Category.Substring (4);
			// The text after "time" picks the TimeSaver kind, e.g. "time2" gives "TimeSaver2".
			helper.setBalanceFlow (1, "TimeSaver" + timeBuffer);
		} else if (rewardData.Category.StartsWith ("shop")) {
			helper.dialogHalloweenRewards2.clickable_setHeader_trucks ();
		} else if (rewardData.Category.StartsWith ("truck")) {
			// Stores a fixed amount of 1500 under the refiller key before opening that header.
			PlayerPrefs.SetInt ("event_hw_refiller", 1500);
			helper.dialogHalloweenRewards2.clickable_setHeader ("refiller");
		} else if (rewardData.Category.StartsWith ("sSweets")) {
			helper.dialogHalloweenRewards2.clickable_setHeader (rewardData.Category.Substring (7));
			helper.dialogHalloweenRewards2.clickable_setNewSweets ();
		} else if (rewardData.Category == "exchange") {
			helper.dialogHalloweenRewards2.clickable_setHeader ("exchange");
		} else if (rewardData.Category.StartsWith ("pumpkins")) {
			int amount = int.Parse (rewardData.Category.Substring (8));
			helper.eventData.startParty (amount);
		} else if (rewardData.Category.StartsWith ("multi")) {
			// Saves the multiplier that Event_HW_DialogEntry.setContent reads, then rebuilds the
			// first reward list so its descriptions show the new amounts.
			PlayerPrefs.SetInt ("event_hw_multiplier", int.Parse (rewardData.Category.Substring (5)));
			helper.dialogHalloweenRewards.initializeRewards ();
		}
	}

	public void hideEntry(bool hide){
		if (hide) {
			gameObject.SetActive (!unlocked);
		} else {
			gameObject.SetActive (true);
		}
	}



}
