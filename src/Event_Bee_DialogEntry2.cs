/*
 * Shows one honey-counter reward row and grants its reward once, following the same flow as the
 * present-count entry but with its own data type and flag prefix. setContent fills the texts and
 * tints the row; checkForReward compares the counter with the record's Unlock value, stores
 * "event_bee_reward_" plus the category, raises an achievement and calls giveReward. giveReward
 * reads the category, usually as a prefix followed by a number, and turns it into balance changes,
 * stored settings or calls on other dialogs. Some of these rewards are also logged to analytics.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameDataEditor;

public class Event_Bee_DialogEntry2 : MonoBehaviour {

	public Helper2 helper;

	public Text text_unlock;
	public Text text_title;
	public Text text_description;

	public Image image_bgLeft;
	public Image image_bgRight;

	public GameDataEditor.GDErevHoneyRewardsData rewardData;

	public bool unlocked;
	bool gotUnlockState;

	void Start () {
		// Unlike the present entry, an inspector-assigned helper is kept and only a missing one is
		// looked up.
		if (helper == null) {
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}
	}

	public void resetUnlockState(){
		gotUnlockState = false;
	}

	public void setContent(GameDataEditor.GDErevHoneyRewardsData data){

		if (helper == null) {
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}

		rewardData = data;

		text_unlock.text = rewardData.Unlock.ToString ();
		text_title.text = rewardData.Name;
		text_description.text = rewardData.Description;

		setBackground();
	}

	void setBackground(){

		if (!gotUnlockState) {
			// This prefix differs from the present entry's "event_reward_", so the two reward
			// lists never share unlock flags.
			unlocked = PlayerPrefs.GetInt ("event_bee_reward_" + rewardData.Category, 0) == 1 ? true : false;
			gotUnlockState = true;
		}

		if (unlocked) {
			image_bgLeft.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
			image_bgRight.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
		} else {
			image_bgLeft.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
			image_bgRight.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
		}
	}

	public void checkForReward(int current){

		// Same lazy read as in setBackground; whichever method runs first loads the flag for this
		// cycle.
		if (!gotUnlockState) {
			unlocked = PlayerPrefs.GetInt ("event_bee_reward_" + rewardData.Category, 0) == 1 ? true : false;
			gotUnlockState = true;
		}

		if (!unlocked && current >= rewardData.Unlock) {
			print ("Give reward for " + rewardData.Name);

			// The flag is stored before giveReward so that hideEntries at its end treats this row
			// as unlocked.
			PlayerPrefs.SetInt ("event_bee_reward_" + rewardData.Category, 1);
			unlocked = true;
			setBackground ();

			helper.triggerAchievement ("Honey Reward", "Raised honey counter to " + rewardData.Unlock, "Unlocked the reward: '" + rewardData.Name+"'");

			giveReward ();
		}
	}

	void giveReward(){

		if (rewardData.Category.StartsWith ("gold")) {
			// "gold10" gives 10 Gold, with "eventBee" passed as the source; only the 10 tier is
			// logged to analytics.
			int value = int.Parse ( rewardData.Category.Substring (4) );
			helper.setBalanceFlow ("eventBee", (float)value, "Gold");

			if (value == 10) {
				helper.analytics.logEvent_statistics ("event", "bee", "unlocked_" + rewardData.Category);
			}
		} else if (rewardData.Category.StartsWith ("spins")) {
			int value = int.Parse ( rewardData.Category.Substring (5) );
			helper.setBalanceFlow ((float)value, "Wheel");
		} else if (rewardData.Category.StartsWith ("adskips")) {
			// Substring(7) skips "adskips", so "adskips3" grants 3. A suffix that is not numeric
			// makes int.Parse throw here and in the other numeric branches.
			int value = int.Parse ( rewardData.Category.Substring (7) );
			helper.setBalanceFlow ((float)value, "AdSkips");
		} else if (rewardData.Category.StartsWith ("dice")) {
			int value = int.Parse ( rewardData.Category.Substring (4) );
			helper.setBalanceFlow ((float)value, "Key");
		} else if (rewardData.Category.StartsWith ("hearts")) {
			int value = int.Parse ( rewardData.Category.Substring (6) );
			helper.setBalanceFlow ((float)value, "Heart");

			helper.analytics.logEvent_statistics ("event", "bee", "unlocked_" + rewardData.Category);

		} else if (rewardData.Category.StartsWith ("bonus")) {
			// The bonus is stored, not added, so "bonus4" replaces an earlier 2 before the
			// prestige bonus is recomputed.
			int value = int.Parse ( rewardData.Category.Substring (5) );
			PlayerPrefs.SetInt ("prestige_bonus_event",value);
			helper.prestige.updatePrestigeBonus ();
		} else if (rewardData.Category.StartsWith ("boost")) {
			// The whole category goes through UppercaseFirst to form the balance name, with an
			// amount of 1; only boost25x1h is logged.
			helper.setBalanceFlow (1, rewardData.Category.UppercaseFirst ());

			if (rewardData.Category == "boost25x1h") {
				helper.analytics.logEvent_statistics ("event", "bee", "unlocked_" + rewardData.Category);
			}

		} else if (rewardData.Category.StartsWith ("time")) {
			// The suffix is kept as text, so "time2h" grants one "TimeSaver2h".
			string value = rewardData.Category.Substring (4);
			helper.setBalanceFlow (1, "TimeSaver"+value);
		} else if (rewardData.Category == "outfit") {
			PlayerPrefs.SetInt ("outfit_janine_bee", 1);
			helper.dialogJanine.calculateFrienshipGrowth ();
		}  else if (rewardData.Category.StartsWith ("jar")) {

			int value = int.Parse ( rewardData.Category.Substring (3) );
			// The percent is 10 raised by the suffix as a percentage, truncated: jar50 gives 15,
			// jar100 gives 20, jar450 gives 55. Later jars overwrite the stored value.
			int percent = (int)(10*( 1f+value/100f ) );
			PlayerPrefs.SetInt ("event_bee_jar_percent", percent);
		}  else if (rewardData.Category.StartsWith ("hive")) {
			// Every hive tier makes the same call, and the number in the category is not used.
			helper.dialogBeeHoneyRewards.clickable_setHeader_hives ();
		}  else if (rewardData.Category == "sWorker") {
			helper.dialogBeeHoneyRewards.clickable_setHeader ("worker");
		} else if (rewardData.Category == "sDrone") {
			helper.dialogBeeHoneyRewards.clickable_setHeader ("drone");
		} else if (rewardData.Category == "sQueen") {
			helper.dialogBeeHoneyRewards.clickable_setHeader ("queen");
		} else if (rewardData.Category == "uWorker") {
			// The three u categories also call clickable_setUberBees in addition to setting their
			// header.
			helper.dialogBeeHoneyRewards.clickable_setHeader ("uworker");
			helper.dialogBeeHoneyRewards.clickable_setUberBees ();
		} else if (rewardData.Category == "uDrone") {
			helper.dialogBeeHoneyRewards.clickable_setHeader ("udrone");
			helper.dialogBeeHoneyRewards.clickable_setUberBees ();
		} else if (rewardData.Category == "uQueen") {
			helper.dialogBeeHoneyRewards.clickable_setHeader ("uqueen");
			helper.dialogBeeHoneyRewards.clickable_setUberBees ();
		} else if (rewardData.Category == "exchange") {
			helper.dialogBeeHoneyRewards.clickable_setHeader ("exchange");
		} else if (rewardData.Category == "exchange2") {
			// exchange2 sets the same "exchange" header as exchange.
			helper.dialogBeeHoneyRewards.clickable_setHeader ("exchange");
		} else if (rewardData.Category.StartsWith ("present")) {

			// "present150" starts a party with 150.
			int value = int.Parse ( rewardData.Category.Substring (7) );
			helper.eventData.startParty (value);

		} else if (rewardData.Category.StartsWith ("drbees")) {
			int value = int.Parse ( rewardData.Category.Substring (6) );
			// The daily bee value is overwritten, not added, so drbees300 replaces drbees150.
			PlayerPrefs.SetInt ("event_bee_daily_bees", value);
		} else if (rewardData.Category.StartsWith ("drboost")) {
			int value = int.Parse ( rewardData.Category.Substring (7) );
			helper.shop.boostFooter_addDays (value);
		}

		// A missing key counts as 1, so unlocked rows are hidden by default after a grant.
		if (PlayerPrefs.GetInt ("event_bee_toggle02", 1) == 1) {
			helper.dialogBeeHoneyRewards.hideEntries (true);
		}
	}

	/// <summary>
	/// With hide true, only unlocked rows are hidden; with false, all rows are shown.
	/// </summary>
	public void hideEntry(bool hide){

		if (hide) {
			gameObject.SetActive ( unlocked ? false : true );
		} else {
			gameObject.SetActive (true);
		}
	}
}
