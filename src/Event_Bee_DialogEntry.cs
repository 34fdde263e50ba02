/*
 * Shows one present-count reward row in the bee event dialog and grants that reward the first time
 * the player's count reaches its threshold. setContent fills the texts from a GDErevBeeRewardsData
 * record, rewrites spawner descriptions with the stored spawner boost, then tints the row through
 * setBackground. checkForReward reads the persisted unlock flag once per gotUnlockState cycle; on
 * the first crossing it stores the flag, retints the row, raises an achievement and hands off to
 * giveReward, which acts on the category string. resetUnlockState makes the next call reread
 * PlayerPrefs, which is needed after startEvent deletes the event_reward_ keys.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Event_Bee_DialogEntry : MonoBehaviour {

	public Helper2 helper;

	public Text text_unlock;
	public Text text_title;
	public Text text_description;

	public Image image_bgLeft;
	public Image image_bgRight;

	public GameDataEditor.GDErevBeeRewardsData rewardData;

	public bool unlocked;
	/// <summary>
	/// While true, setBackground and checkForReward use the in-memory unlocked value and skip
	/// PlayerPrefs; only resetUnlockState clears it.
	/// </summary>
	bool gotUnlockState;

	void Start () {
		helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
	}
		
	public void resetUnlockState(){
		gotUnlockState = false;
	}

	public void setContent(GameDataEditor.GDErevBeeRewardsData data){

		// If setContent is called before Start has run, helper is still null here, and the lookup
		// is repeated because checkForReward and giveReward depend on it.
		if (helper == null) {
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}

		rewardData = data;

		text_unlock.text = rewardData.Unlock.ToString ();
		text_title.text = rewardData.Name;
		text_description.text = rewardData.Description;

		// Every category beginning with oSpawner gets its description rewritten, but modifySpawner
		// only assigns numbers for oSpawner1, oSpawner2 and oSpawner3.
		if (rewardData.Category.StartsWith ("oSpawner")) {
			text_description.text = modifySpawner ();
		}

		setBackground();
	}

	/// <summary>
	/// Scales the numbers in the description by the stored boost percent. Example: boost 50 with
	/// oSpawner2 gives 4*150/100 = 6 and 2*150/100 = 3, so " 4 " becomes " 6 " and "2." becomes
	/// "3.". With boost 0 the text is unchanged.
	/// </summary>
	string modifySpawner(){

		int speedBoostPercent = PlayerPrefs.GetInt ("event_bee_spawnerBoost", 0);

		int spawnMultiplierToChange = 0;
		int waittimeToChange = 0;

		if (rewardData.Category == "oSpawner1") {
			spawnMultiplierToChange = 2;
		}

		if (rewardData.Category == "oSpawner2") {
			spawnMultiplierToChange = 4;
			waittimeToChange = 2;
		}

		if (rewardData.Category == "oSpawner3") {
			spawnMultiplierToChange = 6;
			waittimeToChange = 4;
		}

		// The int cast truncates: oSpawner2 with boost 25 gives a wait time of 2*1.25 = 2.5, which
		// becomes 2.
		int newMultiplier = (int)(spawnMultiplierToChange * (100f+speedBoostPercent) / 100f );
		int newWaittime = (int)(waittimeToChange * (100f+speedBoostPercent) / 100f );

		// The multiplier only matches when spaces surround it and the wait time only when a period
		// follows it. For oSpawner1 the second Replace swaps "0." for "0.", so it has no effect.
		return rewardData.Description.Replace ( " "+spawnMultiplierToChange+" ", " "+newMultiplier+" " ).Replace ( waittimeToChange+".", newWaittime+"." );
	}

	void setBackground(){

		if (!gotUnlockState) {
			// A stored 1 means the reward was already granted; a missing key reads as 0, which
			// means locked.
			unlocked = PlayerPrefs.GetInt ("event_reward_" + rewardData.Category, 0) == 1 ? true : false;
			gotUnlockState = true;
		}

		// Unlocked and locked rows get different tints, and both halves of the background always
		// share the same colour.
		if (unlocked) {
			image_bgLeft.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
			image_bgRight.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
		} else {
			image_bgLeft.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
			image_bgRight.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
		}
	}

	/// <summary>
	/// The achievement text treats current as the number of presents opened. A reward is granted at
	/// most once until its flag is deleted and resetUnlockState is called.
	/// </summary>
	public void checkForReward(int current){

		if (!gotUnlockState) {
			unlocked = PlayerPrefs.GetInt ("event_reward_" + rewardData.Category, 0) == 1 ? true : false;
			gotUnlockState = true;
		}

		if (!unlocked && current >= rewardData.Unlock) {
			print ("Give reward for " + rewardData.Name);

			// The flag and unlocked are set before giveReward so that the hideEntries call at its
			// end already sees this row as unlocked and can hide it.
			PlayerPrefs.SetInt ("event_reward_" + rewardData.Category, 1);
			unlocked = true;
			setBackground ();

			helper.triggerAchievement ("Bee Event Reward", "Opened " + rewardData.Unlock + " presents", "Unlocked the reward: '" + rewardData.Name+"'");

			giveReward ();
		}
	}

	/// <summary>
	/// Acts on the category. A category that matches none of the branches grants nothing, but the
	/// hide step at the end still runs.
	/// </summary>
	void giveReward(){

		if (rewardData.Category == "scarecrow") {
			helper.eventData.reward_scarecrow = true;
		} else if (rewardData.Category == "present1") {
			helper.eventData.reward_present1 = true;
		} else if (rewardData.Category == "present2") {
			helper.eventData.reward_present2 = true;
		} else if (rewardData.Category == "present3") {
			helper.eventData.reward_present3 = true;
		} else if (rewardData.Category == "present4") {
			helper.eventData.reward_present4 = true;
		} else if (rewardData.Category == "pDouble") {
			helper.eventData.reward_presentDouble = true;
		} else if (rewardData.Category == "oSpawner1") {
			helper.eventData.reward_objectSpawner = true;
		} else if (rewardData.Category == "oSpawner2") {
			helper.eventData.reward_objectSpawner2 = true;
		} else if (rewardData.Category == "oSpawner3") {
			helper.eventData.reward_objectSpawner3 = true;
		} else if (rewardData.Category == "dSpawner") {
			helper.eventData.reward_dollarSpawner = true;
		} else if (rewardData.Category == "sSpawner") {
			helper.eventData.reward_starcoinSpawner = true;
		} else if (rewardData.Category.StartsWith ("title")) {
			// Earned titles are stored as one string joined with "<", and the new title also
			// becomes the current title.
			string previousTitles = PlayerPrefs.GetString ("wallet_eventTitles", string.Empty);
			if (previousTitles.Length > 0) {
				previousTitles += "<";
			}
			previousTitles += rewardData.Name + " (Bee Event)";
			PlayerPrefs.SetString ("wallet_eventTitles", previousTitles);
			PlayerPrefs.SetString ("wallet_titleName", rewardData.Name + " (Bee Event)");

			helper.triggerAchievement ("New Title", "\"" + rewardData.Name + "\"","Golden Bricks +20");
			helper.setBalanceFlow ("playerTitle", 20f, "Gold");
		} else if (rewardData.Category == "offer") {
			PlayerPrefs.SetInt ("event_offer_special06_mod", 1);
		} else if (rewardData.Category.StartsWith ("bee")) {
			// The number after the prefix is the amount, so "bee25" adds 25 Bee. A suffix that is
			// not numeric makes int.Parse throw.
			int value = int.Parse ( rewardData.Category.Substring (3) );
			helper.setBalanceFlow ((float)value, "Bee");
		} else if (rewardData.Category.StartsWith ("honey")) {
			int value = int.Parse ( rewardData.Category.Substring (5) );
			helper.setBalanceFlow ((float)value, "Honey2");
		} else if (rewardData.Category == "spawnerBoost") {
			// Each grant adds 50 to the boost percent. modifySpawner reads this key whenever
			// setContent runs, so descriptions filled afterwards show the larger numbers.
			PlayerPrefs.SetInt ("event_bee_spawnerBoost", PlayerPrefs.GetInt ("event_bee_spawnerBoost", 0) + 50);
			helper.dialogBeePresentRewards.initializeRewards ();
		} else if (rewardData.Category == "secret") {

			int time = PlayerPrefs.GetInt ("event_startOverCounter", 0);
			// startEvent sets this counter to 0, so the title is granted only in that case;
			// otherwise just the surprise dialog and start-over are shown.
			if (time == 0) {

				helper.dialogBeePresentRewards.surpriseDialog.SetActive (true);

				string previousTitles = PlayerPrefs.GetString ("wallet_eventTitles", string.Empty);
				if (previousTitles.Length > 0) {
					previousTitles += "<";
				}
				previousTitles += "Best Bee In The Buzz (Bee Event)";
				PlayerPrefs.SetString ("wallet_eventTitles", previousTitles);
				PlayerPrefs.SetString ("wallet_titleName", "Best Bee In The Buzz (Bee Event)");

				helper.triggerAchievement ("New Title", "\"Best Bee In The Buzz\"","Golden Bricks +20");
				helper.setBalanceFlow ("playerTitle", 20f, "Gold");

				helper.dialogBeePresentRewards.showStartOver ();
			} else {

				helper.dialogBeePresentRewards.surpriseDialog.SetActive (true);
				helper.dialogBeePresentRewards.showStartOver ();

			}
		}

		// A missing toggle key counts as 1, so unlocked rows are hidden by default after each
		// grant.
		if (PlayerPrefs.GetInt ("event_bee_toggle01", 1) == 1) {
			helper.dialogBeePresentRewards.hideEntries (true);
		}
	}

	/// <summary>
	/// With hide true, only unlocked rows are hidden; with false, every row is shown again.
	/// </summary>
	public void hideEntry(bool hide){

		if (hide) {
			gameObject.SetActive ( unlocked ? false : true );
		} else {
			gameObject.SetActive (true);
		}
	}
}
