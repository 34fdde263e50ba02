/*
 * Shows one Christmas reward row and grants the reward once the present count reaches its
 * threshold. setContent fills the texts from the reward data and colors the row. checkForReward
 * compares the current count, saves the unlock under a category key, announces it and calls
 * giveReward, which applies that category's effect. The unlock state is read from PlayerPrefs once
 * and cached until resetUnlockState clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Event_XMas_Presents_DialogEntry : MonoBehaviour {

	public Helper2 helper;

	public Text text_unlock;
	public Text text_title;
	public Text text_description;

	public Image image_bgLeft;
	public Image image_bgRight;

	public GDErevChristmasRewardsData rewardData;

	public bool unlocked = false;
	private bool gotUnlockState = false;



	void Start(){
		helper = GameObject.Find("GameManager").GetComponent<Helper2>();
	}

	public void resetUnlockState(){
		gotUnlockState = false;
	}

	public void setContent(GDErevChristmasRewardsData data){

		// Covers calls that arrive before Start has looked up the helper.
		if(helper == null)
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();

		rewardData = data;

		text_unlock.text = rewardData.Unlock.ToString();
		text_title.text = rewardData.Name;
		text_description.text = rewardData.Description;


		// The stored multiplier is in tenths: 15 gives 1.5, so the first spawner text reads 3
		// cookies (2 × 1.5). A stored value of 1 or less keeps the data's description.
		int spawnmul = PlayerPrefs.GetInt("event_christmas_multiplier", 1);
		if(spawnmul > 1){
			float realSpawnMul = (float)spawnmul / 10;

			if(rewardData.Category == "oSpawner1")
				text_description.text = "Adds the chance to spawn " + (int)(2 * realSpawnMul) + " cookies whenever you open a present.";
			if(rewardData.Category == "oSpawner2")
				text_description.text = "Whenever the cookie spawner triggers it will spawn " + (int)(4 * realSpawnMul) + " cookies instead of " + (int)(2 * realSpawnMul) + ".";
			if(rewardData.Category == "oSpawner3")
				text_description.text = "Whenever the cookie spawner triggers it will spawn " + (int)(8 * realSpawnMul) + " cookies instead of " + (int)(4 * realSpawnMul) + ".";			
		}

		setBackground();
	}

	private void setBackground(){
		// Same cached read as in checkForReward: a stored 1 means unlocked, and anything else
		// means locked.
		if(!gotUnlockState){
			int isUnlocked = PlayerPrefs.GetInt("event_reward_"+rewardData.Category, 0);
			if(isUnlocked == 1)
				unlocked = true;
			else
				unlocked = false;

			gotUnlockState = true;
		}

		if(unlocked){
			// Unlocked rows get the deeper gold tint, and locked rows the paler one.
			image_bgLeft.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
			image_bgRight.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
		}else{
			image_bgLeft.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
			image_bgRight.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
		}
	}



	public void checkForReward(int current){

		if(!gotUnlockState){
			int isUnlocked = PlayerPrefs.GetInt("event_reward_"+rewardData.Category, 0);
			if(isUnlocked == 1)
				unlocked = true;
			else
				unlocked = false;

			gotUnlockState = true;
		}

		// Unlocked rewards are skipped, so the grant runs at most once per category while the
		// stored flag stays set.
		if(!unlocked){
			if(current >= rewardData.Unlock){
				print("Give reward for " + rewardData.Name);

				// Marked unlocked both in PlayerPrefs and in the cache, then the background is
				// refreshed to the unlocked tint.
				PlayerPrefs.SetInt("event_reward_"+rewardData.Category, 1);
				unlocked = true;
				setBackground();

				helper.triggerAchievement("Christmas Reward", "Opened " + rewardData.Unlock + " presents", "Unlocked the reward: '" + rewardData.Name + "'");

				giveReward();
			}
		}
	}

	private void giveReward(){
		
		// Fixed categories set a matching flag on the helper's event data. Prefixed categories
		// carry their amount in the suffix.
		if(rewardData.Category == "scarecrow")
			helper.eventData.reward_scarecrow = true;
		else if(rewardData.Category == "present1")
			helper.eventData.reward_present1 = true;
		else if(rewardData.Category == "present2")
			helper.eventData.reward_present2 = true;
		else if(rewardData.Category == "present3")
			helper.eventData.reward_present3 = true;
		else if(rewardData.Category == "present4")
			helper.eventData.reward_present4 = true;
		else if(rewardData.Category == "pDouble")
			helper.eventData.reward_presentDouble = true;
		else if(rewardData.Category == "oSpawner1")
			helper.eventData.reward_objectSpawner = true;
		else if(rewardData.Category == "oSpawner2")
			helper.eventData.reward_objectSpawner2 = true;
		else if(rewardData.Category == "oSpawner3")
			helper.eventData.reward_objectSpawner3 = true;
		else if(rewardData.Category == "dSpawner")
			helper.eventData.reward_dollarSpawner = true;
		else if(rewardData.Category == "sSpawner")
			helper.eventData.reward_starcoinSpawner = true;
		else if(rewardData.Category.StartsWith("title")){
			string titles = PlayerPrefs.GetString("wallet_eventTitles", string.Empty);

			// Titles are kept as one '<'-separated string. The separator is added only when the
			// list is non-empty, and the new title also becomes the active one.
			if(titles.Length > 0)
				titles += "<";
			
			titles += rewardData.Name + " (Christmas Event)";

			PlayerPrefs.SetString("wallet_eventTitles", titles);
			PlayerPrefs.SetString("wallet_titleName", rewardData.Name + " (Christmas Event)");

			helper.triggerAchievement("New Title", "\"" + rewardData.Name + "\"", "Golden Bricks +20");
			helper.setBalanceFlow("playerTitle", 20d, "Gold");
		}else if(rewardData.Category ==  "offer")
			PlayerPrefs.SetInt("event_offer_special03_mod", 1);
		else if(rewardData.Category.StartsWith("cookie")){
			// The amount follows the six-letter prefix, so 'cookie50' grants 50 cookies. A
			// non-numeric suffix makes int.Parse throw.
			int no = int.Parse(rewardData.Category.Substring(6));
			helper.setBalanceFlow(no, "Cookie");
		}else if(rewardData.Category.StartsWith("waffle")){
			int no = int.Parse(rewardData.Category.Substring(6));
			helper.setBalanceFlow(no, "Waffle");
		}else if(rewardData.Category.StartsWith("jar")){
			// This prefix is three letters, so 'jar5' passes 5.
			int no = int.Parse(rewardData.Category.Substring(3));
			helper.dialogChristmasCookieRewards.clickable_jarCookies(no, string.Empty);
		}else if(rewardData.Category == "secret"){

			int startOver = PlayerPrefs.GetInt("event_startOverCounter", 0);

			// Only the first run grants the title and gold. Later runs just reopen the surprise
			// dialog and the start-over screen.
			if(startOver == 0){
				helper.dialogChristmasPresentRewards.surpriseDialog.SetActive(true);

				string titles = PlayerPrefs.GetString("wallet_eventTitles", string.Empty);

				if(titles.Length > 0)
					titles += "<";

				titles += "Santa L. Helper (Christmas Event)";

				PlayerPrefs.SetString("wallet_eventTitles", titles);
				PlayerPrefs.SetString("wallet_titleName", "Santa L. Helper (Christmas Event)");

				helper.triggerAchievement("New Title", "\"Santa L. Helper\"", "Golden Bricks +20");
				helper.setBalanceFlow("playerTitle", 20d, "Gold");

				helper.dialogChristmasPresentRewards.showStartOver();
			}else{
				helper.dialogChristmasPresentRewards.surpriseDialog.SetActive(true);
				helper.dialogChristmasPresentRewards.showStartOver();
			}

		}

		// Runs after every category, including ones that match no branch above.
		if(PlayerPrefs.GetInt("event_christmas_toggle01", 0) == 1)
			helper.dialogChristmasPresentRewards.hideEntries(true);
	}

	/// <summary>
	/// Hiding leaves only locked rows visible. Showing makes every row visible, whatever its state.
	/// </summary>
	public void hideEntry(bool hide){
		if(hide)
			gameObject.SetActive(!unlocked);
		else
			gameObject.SetActive(true);
	}


}
