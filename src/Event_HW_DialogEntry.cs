/*
 * Shows one Halloween reward in a list and unlocks it once the counter passed to checkForReward
 * reaches its threshold. setContent fills the texts from a reward record and colors the entry, and
 * the unlock flag is read from PlayerPrefs once and then cached. On unlock the flag is saved, an
 * achievement is shown, giveReward applies the effect for the reward's Category, and the rewards
 * dialog moves to the next reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Event_HW_DialogEntry : MonoBehaviour {

	public Helper2 helper;
	public Text text_unlock;
	public Text text_title;
	public Text text_description;
	public Image image_bgLeft;
	public Image image_bgRight;

	public bool unlocked;
	/// <summary>
	/// Caches whether the unlock flag was already read; resetUnlockState clears it so the next
	/// check reads PlayerPrefs again.
	/// </summary>
	private bool gotUnlockState;

	public GameDataEditor.GDErevHalloweenRewardsData rewardData;

	void Start(){
		helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
	}

	public void resetUnlockState(){
		gotUnlockState = false;
	}

	public void setContent(GameDataEditor.GDErevHalloweenRewardsData data){
		if(helper == null){
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		} 
		rewardData = data;
		text_unlock.text = rewardData.Unlock.ToString();
		text_title.text = rewardData.Name;
		text_description.text = rewardData.Description;
		// The multiplier is stored by the second reward list's "multi" rewards; with a multiplier
		// of 3, oSpawner1 reads 12 candies and oSpawner4 reads 3 chocolates.
		int multiFactor = PlayerPrefs.GetInt("event_hw_multiplier", 1);
		if(multiFactor > 1){
			if (rewardData.Category == "oSpawner1") {
				text_description.text = "Adds the chance to spawn " + (multiFactor*4) + " candies whenever you squish a pumpkin.";
			} 
			if (rewardData.Category == "oSpawner2") {
				text_description.text = "Adds the chance to spawn " + (multiFactor*3) + " gummy bears whenever you squish a pumpkin.";
			} 
			if (rewardData.Category == "oSpawner3") {
				text_description.text = "Adds the chance to spawn " + (multiFactor*2) + " jelly beans whenever you squish a pumpkin.";
			}
			if (rewardData.Category == "oSpawner4") {
				text_description.text = "Adds the chance to spawn " + (multiFactor*1) + " chocolates whenever you squish a pumpkin.";
			}
		}

		setBackground();

	}

	private void setBackground(){
		if(!gotUnlockState){
			// Unlock flags are stored per Category, so two entries with the same Category share
			// one flag.
			unlocked = PlayerPrefs.GetInt ("event_halloween_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		} 
		// Unlocked and locked entries use two different fixed colors on both background halves.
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
			unlocked = PlayerPrefs.GetInt ("event_halloween_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}
		// Fires only once per entry: after this the flag stays set, so later counts with a higher
		// value do nothing.
		if (unlocked == false && current >= rewardData.Unlock) {
			print ("Give reward for " + rewardData.Name);
			PlayerPrefs.SetInt ("event_halloween_reward_" + rewardData.Category, 1);
			unlocked = true;
			setBackground ();
			helper.triggerAchievement ("Pumpkin Reward", "Squashed " + rewardData.Unlock + " pumpkins", "Unlocked the reward: '" + rewardData.Name + "'");
			giveReward ();
			helper.dialogHalloweenRewards.getNextReward ();
		}
	}

	private void giveReward(){
		if (rewardData.Category == "bird1") {
			helper.dialogHalloweenRewards.reward_bird1 = true;
		} else if (rewardData.Category == "bird2") {
			helper.dialogHalloweenRewards.reward_bird2 = true;
		} else if (rewardData.Category == "pumpkin1") {
			helper.dialogHalloweenRewards.reward_pumpkin1 = true;
		} else if (rewardData.Category == "pumpkin2") {
			helper.dialogHalloweenRewards.reward_pumpkin2 = true;
		} else if (rewardData.Category == "pumpkin3") {
			helper.dialogHalloweenRewards.reward_pumpkin3 = true;
		} else if (rewardData.Category == "pumpkinDouble") {
			helper.dialogHalloweenRewards.reward_pumpkinDouble = true;
		} else if (rewardData.Category.StartsWith ("title")) {
			string buffer = PlayerPrefs.GetString ("wallet_eventTitles", string.Empty);
			if (buffer.Length > 0) {
				buffer += "<";
			}
			buffer += rewardData.Name + " (Halloween Event)";
			PlayerPrefs.SetString ("wallet_eventTitles", buffer);
			PlayerPrefs.SetString ("wallet_titleName", rewardData.Name + " (Halloween Event)");
			helper.triggerAchievement ("New Title", "\"" + rewardData.Name + "\"", "Golden Bricks +20");
			helper.setBalanceFlow ("playerTitle", 20, "Gold");
		} else if (rewardData.Category == "outfit") {
			PlayerPrefs.SetInt ("outfit_janine_halloween", 1);
			helper.dialogJanine.calculateFrienshipGrowth ();
		} else if (rewardData.Category == "offer") {
			PlayerPrefs.SetInt ("event_offer_special02_mod", 1);
		} else if (rewardData.Category == "secret") {
			int startOvers = PlayerPrefs.GetInt ("event_halloween_startOverCounter", 0);
			// With no start-overs yet, the secret also grants an extra title and 20 Gold; either
			// way the surprise dialog and start-over prompt appear.
			if(startOvers == 0){
				helper.dialogHalloweenRewards.surpriseDialog.SetActive (true);
				string buffer = PlayerPrefs.GetString ("wallet_eventTitles", string.Empty);
				if (buffer.Length > 0) {
					buffer += "<";
				}
				buffer += "Hannibal Specter (Halloween Event)";
				PlayerPrefs.SetString ("wallet_eventTitles", buffer);
				PlayerPrefs.SetString ("wallet_titleName", "Hannibal Specter (Halloween Event)");
				helper.triggerAchievement ("New Title", "\"Hannibal Specter\"", "Golden Bricks +20");
				helper.setBalanceFlow ("playerTitle", 20, "Gold");
				helper.dialogHalloweenRewards.showStartOver();
			} else {
				helper.dialogHalloweenRewards.surpriseDialog.SetActive (true);
				helper.dialogHalloweenRewards.showStartOver();
			}
			helper.analytics.logEvent_statistics ("event", "halloween", "unlocked_" + rewardData.Category);
		} else if (rewardData.Category == "sSpawner") {
			helper.dialogHalloweenRewards.reward_sSpawner = true;
		} else if (rewardData.Category == "dSpawner") {
			helper.dialogHalloweenRewards.reward_dSpawner = true;
		} else if (rewardData.Category == "oSpawner1") {
			helper.dialogHalloweenRewards.reward_oSpawner1 = true;
		} else if (rewardData.Category == "oSpawner2") {
			helper.dialogHalloweenRewards.reward_oSpawner2 = true;
		} else if (rewardData.Category == "oSpawner3") {
			helper.dialogHalloweenRewards.reward_oSpawner3 = true;
		} else if (rewardData.Category == "oSpawner4") {
			helper.dialogHalloweenRewards.reward_oSpawner4 = true;
		} else if (rewardData.Category == "exploder") {
			helper.dialogHalloweenRewards.reward_exploder = true;
		} else if (rewardData.Category.StartsWith("sweets")) {
			// Category is "sweets", one character naming the kind, then a number; a Category of
			// "sweetsA25" would pay 25 of "SweetsA", and int.Parse throws if the rest is not a
			// number.
			string name = rewardData.Category.Substring (6, 1);
			int amount = int.Parse(rewardData.Category.Substring (7));
			helper.setBalanceFlow (amount, "Sweets" + name);
		}
	}

	public void hideEntry(bool hide){
		// Hiding leaves only the entries that are still locked visible.
		if (hide) {
			gameObject.SetActive (!unlocked);
		} else {
			gameObject.SetActive (true);
		}
	}

}
