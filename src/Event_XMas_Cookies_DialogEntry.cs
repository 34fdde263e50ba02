/*
 * Shows one reward row of the Christmas cookie event and grants its reward once Santa's happiness
 * reaches the row's Unlock value. setContent fills the texts from a GDErevCookieRewardsData record
 * and tints the row. The unlocked state is read from PlayerPrefs once and cached until
 * resetUnlockState clears the cache. checkForReward saves the flag, recolors the row and raises an
 * achievement, then giveReward splits Category into a prefix and an amount and hands them to
 * Helper2.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// One row in Santa's happiness reward list; the unlock flag key is "event_christmas_reward_" plus
/// the category.
/// </summary>
public class Event_XMas_Cookies_DialogEntry : MonoBehaviour {

	public Helper2 helper;

	public Text text_unlock;
	public Text text_title;
	public Text text_description;

	public Image image_bgLeft;
	public Image image_bgRight;

	public GDErevCookieRewardsData rewardData;

	public bool unlocked = false;
	/// <summary>
	/// Records that unlocked already mirrors PlayerPrefs, so setBackground and checkForReward read
	/// the saved flag only once until resetUnlockState clears this.
	/// </summary>
	private bool gotUnlockState = false;



	void Start(){
		helper = GameObject.Find("GameManager").GetComponent<Helper2>();
	}

	/// <summary>
	/// Makes the next setContent or checkForReward read the saved flag again; use it whenever that
	/// flag may have changed outside this row.
	/// </summary>
	public void resetUnlockState(){
		gotUnlockState = false;
	}

	public void setContent(GDErevCookieRewardsData data){

		// Covers a setContent call that comes before Start has assigned helper.
		if(helper == null)
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();

		rewardData = data;

		text_unlock.text = rewardData.Unlock.ToString();
		text_title.text = rewardData.Name;
		text_description.text = rewardData.Description;

		// Must come after rewardData is set, because the flag key is built from
		// rewardData.Category.
		setBackground();
	}

	private void setBackground(){
		if(!gotUnlockState){
			// A missing key reads as 0, so a row that was never saved counts as locked.
			unlocked = PlayerPrefs.GetInt("event_christmas_reward_"+rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}

		// One tint marks unlocked rows and a lighter one marks locked rows, applied to both halves
		// alike.
		if(unlocked){
			image_bgLeft.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
			image_bgRight.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
		}else{
			image_bgLeft.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
			image_bgRight.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
		}
	}



	/// <summary>
	/// current is Santa's happiness. Grants the reward once it reaches the row's Unlock value; the
	/// saved flag keeps it from being granted again.
	/// </summary>
	public void checkForReward(int current){

		if(!gotUnlockState){
			unlocked = PlayerPrefs.GetInt("event_christmas_reward_"+rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}

		// Example: with Unlock 100, a call with current 120 grants once; every later call finds
		// unlocked true and does nothing, even for larger values.
		if(!unlocked && current >= rewardData.Unlock){
			print("Give reward for " + rewardData.Name);

			// Saved before the grant, so a repeated call, or a row rebuilt later, sees the reward
			// as already taken.
			PlayerPrefs.SetInt("event_christmas_reward_"+rewardData.Category, 1);
			unlocked = true;
			// gotUnlockState is already true here, so setBackground uses the new value without
			// reading PlayerPrefs.
			setBackground();

			helper.triggerAchievement("Santa Reward", "Raised Santa's happiness to " + rewardData.Unlock, "Unlocked the reward: '" + rewardData.Name + "'");

			giveReward();
		}
	}

	/// <summary>
	/// Picks the reward by the first prefix of Category that matches. The numeric branches need the
	/// rest of the string to be a whole number, because int.Parse throws otherwise. A Category that
	/// matches no branch grants nothing but still reaches the hide check at the end.
	/// </summary>
	private void giveReward(){

		// The amount is read after the prefix, e.g. "gold15" gives 15.
		if(rewardData.Category.StartsWith("gold")){
			int value = int.Parse(rewardData.Category.Substring(4));
			helper.setBalanceFlow("eventChristmas", value, "Gold");
		}else if(rewardData.Category.StartsWith("spins")){
			int value = int.Parse(rewardData.Category.Substring(5));
			helper.setBalanceFlow(value, "Wheel");
		}else if(rewardData.Category.StartsWith("adskips")){
			int value = int.Parse(rewardData.Category.Substring(7));
			helper.setBalanceFlow(value, "AdSkips");
		}else if(rewardData.Category.StartsWith("dice")){
			int value = int.Parse(rewardData.Category.Substring(4));
			helper.setBalanceFlow(value, "Key");
		}else if(rewardData.Category.StartsWith("hearts")){
			int value = int.Parse(rewardData.Category.Substring(6));
			helper.setBalanceFlow(value, "Heart");
		}else if(rewardData.Category.StartsWith("bonus")){
			int value = int.Parse(rewardData.Category.Substring(5));
			// Overwrites the stored event prestige bonus instead of adding to it, then has
			// prestige recompute from it.
			PlayerPrefs.SetInt("prestige_bonus_event", value);
			helper.prestige.updatePrestigeBonus();
		}else if(rewardData.Category.StartsWith("boost")){
			// "boost2x1h" becomes the balance kind "Boost2x1h".
			helper.setBalanceFlow(1, rewardData.Category.UppercaseFirst());
		}else if(rewardData.Category.StartsWith("time")){
			// Kept as text because the suffix becomes part of the balance kind, e.g. "time2" gives
			// "TimeSaver2".
			string value = rewardData.Category.Substring(4);
			helper.setBalanceFlow(1, "TimeSaver" + value);
		}else if(rewardData.Category == "outfit"){
			PlayerPrefs.SetInt("outfit_janine_christmas", 1);
			helper.dialogJanine.calculateFrienshipGrowth();
		}else if(rewardData.Category.StartsWith("cookie")){
			int value = int.Parse(rewardData.Category.Substring(6));
			helper.setBalanceFlow(value, "Cookie");
		}else if(rewardData.Category.StartsWith("waffle")){
			int value = int.Parse(rewardData.Category.Substring(6));
			helper.setBalanceFlow(value, "Waffle");
		}else if(rewardData.Category.StartsWith("jar")){
			int value = int.Parse(rewardData.Category.Substring(3));
			// Example: jar50 gives 10 * 1.5 = 15 percent of every gain for the jar of joy.
			PlayerPrefs.SetInt("event_christmas_jar_percent", (int)(10 * (1f + value / 100f)));
			helper.dialogChristmasCookieRewards.clickable_setHeader_jar();
		}else if(rewardData.Category.StartsWith("multi")){
			// Stored in tenths, e.g. "multi15" makes the cookie spawner drop 1.5 times as much.
			PlayerPrefs.SetInt("event_christmas_multiplier", int.Parse(rewardData.Category.Substring(5)));
			helper.dialogChristmasPresentRewards.initializeRewards();
		}else if(rewardData.Category.StartsWith("present")){
			int value = int.Parse(rewardData.Category.Substring(7));
			helper.eventData.startParty(value);
		}else if(rewardData.Category.StartsWith("drboost")){
			int value = int.Parse(rewardData.Category.Substring(7));
			helper.shop.boostFooter_addDays(value);
		}else if(rewardData.Category.StartsWith("baker") || rewardData.Category.StartsWith("sMilk")
			|| rewardData.Category.StartsWith("sGinger") || rewardData.Category == "exchange"){
			// Milk, gingerbread, the exchange and the bakers read their flags when the headers
			// are set.
			helper.dialogChristmasCookieRewards.clickable_setHeader();
		}

		// When this saved option is 1, the list is told to hide entries again right after the
		// grant.
		if(PlayerPrefs.GetInt("event_christmas_toggle02", 0) == 1)
			helper.dialogChristmasCookieRewards.hideEntries(true);
	}

	public void hideEntry(bool hide){
		// When hiding, only a row that is still locked stays visible; with hide false the row is
		// shown whether or not it is unlocked.
		if(hide)
			gameObject.SetActive(!unlocked);
		else
			gameObject.SetActive(true);
	}


}
