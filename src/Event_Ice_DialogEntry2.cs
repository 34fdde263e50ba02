/*
 * Shows one reward of the ice cream event as a row in the reward list and hands that reward out
 * once the scoop counter reaches its threshold. setContent fills the texts from a reward record
 * and tints the row by its unlock state. checkForReward compares a counter against the record's
 * Unlock value, stores the unlock in PlayerPrefs under a key built from the Category, and then
 * runs giveReward. giveReward reads the reward type and amount from the Category string. The
 * unlock state is read from PlayerPrefs once and cached, until resetUnlockState clears the cache.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameDataEditor;

public class Event_Ice_DialogEntry2 : MonoBehaviour
{	
	/// <summary>
	/// Found on the "GameManager" object when not assigned; checkForReward and giveReward need it
	/// set, which Start or setContent takes care of.
	/// </summary>
	public Helper2 helper;
	public Text text_unlock, text_title, text_description;
	public Image image_bgLeft, image_bgRight;
	public GDErevIce2RewardsData rewardData;
	public bool unlocked;
	/// <summary>
	/// Whether unlocked already reflects PlayerPrefs; it saves reading the key again on each call.
	/// </summary>
	private bool gotUnlockState;
	
	
    
	void Start(){
		if (helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
	}
	
	public void resetUnlockState(){
		gotUnlockState = false;
	}
	
	public void setContent(GDErevIce2RewardsData data){
		if (helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		rewardData = data;
		
		text_unlock.text = rewardData.Unlock.ToString();
		text_title.text = rewardData.Name;
		text_description.text = rewardData.Description;
		// Child index 1 is the second child, so image_bgLeft needs at least two children, and that
		// child needs a Text.
		image_bgLeft.transform.GetChild(1).GetComponent<Text>().fontSize = 20;
		
		setBackground();
	}
	
	/// <summary>
	/// The PlayerPrefs key is per Category, so two records that share a Category also share one
	/// unlock state.
	/// </summary>
	private void setBackground(){
		if (!gotUnlockState){
		//no state stored so far, check in player prefs
			unlocked = (PlayerPrefs.GetInt("event_icecream_reward_"+rewardData.Category,0)==1);
			gotUnlockState = true;
		}
		
		// Both halves get the same tint: one colour for unlocked rows and a lighter one for locked
		// rows.
		if (unlocked)
		{
		//unlocked
			image_bgLeft.GetComponent<Image>().color = new Color32(249,211,110,255);
			image_bgRight.GetComponent<Image>().color = new Color32(249,211,110,255);
		}else
		{
			image_bgLeft.GetComponent<Image>().color = new Color32(255,237,191,255);
			image_bgRight.GetComponent<Image>().color = new Color32(255,237,191,255);
		}
	}
	
	public void checkForReward(int current){
		if (!gotUnlockState){
		//no state stored so far, check in player prefs
			unlocked = (PlayerPrefs.GetInt("event_icecream_reward_"+rewardData.Category,0)==1);
			gotUnlockState = true;
		}
		
		// The !unlocked check grants each reward at most once, even when the counter goes on
		// rising. The key is written and unlocked is set before setBackground, so the row is
		// tinted as unlocked straight away.
		if (!unlocked && current >= rewardData.Unlock){
		//criteria met, unlock
			print ("Give reward for "+rewardData.Name);
			PlayerPrefs.SetInt("event_icecream_reward_"+rewardData.Category,1);
			unlocked = true;
			setBackground();
			
			helper.triggerAchievement("Scoop Reward","Raised scoop counter to "+rewardData.Unlock,"Unlocked the reward: '"+rewardData.Name+"'");
			
			giveReward();
		}
	}
	
	private void giveReward(){
		// The first matching prefix wins, and the rest of the string is the amount. For example,
		// "gold5" gives Substring(4) = "5", so 5 is credited as Gold and the statistics event is
		// logged. A suffix that is not a number makes int.Parse throw. A Category that matches no
		// prefix grants nothing but still reaches the toggle check at the end.
		if (rewardData.Category.StartsWith("gold")){
		//stars reward
			int rewardValue = int.Parse(rewardData.Category.Substring(4));
			helper.setBalanceFlow("eventIcecream",rewardValue,"Gold");
			if (rewardValue == 5)
			{
				helper.analytics.logEvent_statistics("event","icecream","unlocked_"+rewardData.Category);
			}
		}else if (rewardData.Category.StartsWith("spins")){
		//spins reward
			int rewardValue = int.Parse(rewardData.Category.Substring(5));
			helper.setBalanceFlow(rewardValue,"Wheel");
		}else if (rewardData.Category.StartsWith("adskips")){
		//adskips reward
			int rewardValue = int.Parse(rewardData.Category.Substring(7));
			helper.setBalanceFlow(rewardValue,"AdSkips");
		}else if (rewardData.Category.StartsWith("dice")){
		//dice reward
			int rewardValue = int.Parse(rewardData.Category.Substring(4));
			helper.setBalanceFlow(rewardValue,"Key");
		}else if (rewardData.Category.StartsWith("hearts")){
		//hearts reward
			int rewardValue = int.Parse(rewardData.Category.Substring(6));
			helper.setBalanceFlow(rewardValue,"Heart");
			
			helper.analytics.logEvent_statistics("event","icecream","unlocked_"+rewardData.Category);
		}else if (rewardData.Category.StartsWith("bonus")){
		//peanut eventBonus reward, update current bonus
			int rewardValue = int.Parse(rewardData.Category.Substring(5));
			PlayerPrefs.SetInt("prestige_bonus_event",rewardValue);
			helper.prestige.updatePrestigeBonus();
		}else if (rewardData.Category.StartsWith("boost")){
		//boost reward
			helper.setBalanceFlow(1,rewardData.Category.UppercaseFirst());
		}else if (rewardData.Category.StartsWith("time")){
		//timesaver reward
			string rewardValue = rewardData.Category.Substring(4);
			helper.setBalanceFlow(1,"TimeSaver"+rewardValue);
		}else if (rewardData.Category == "outfit"){
		//janine outfit reward
			PlayerPrefs.SetInt("outfit_janine_icy",1);
			//update janine's points
			helper.dialogJanine.calculateFrienshipGrowth();
		}else if (rewardData.Category.StartsWith("truck")){
		//truck unlock reward
			//tick all to unlock trucks
			helper.dialogIceScoopRewards.clickable_setHeader_trucks();
		}else if (rewardData.Category.StartsWith("sIce")){
		//specific ice reward
			//pass original type
			helper.dialogIceScoopRewards.clickable_setHeader(rewardData.Category.Substring(4));
			helper.dialogIceScoopRewards.clickable_setNewIces();
		}else if (rewardData.Category == "exchange"){
		//unlock exchange
			helper.dialogIceScoopRewards.clickable_setHeader("exchange");
		}else if (rewardData.Category.StartsWith("present")){
		//unlock present tier
			var tier = int.Parse(rewardData.Category.Substring(7));
			helper.eventData.startParty(tier);
		}else if (rewardData.Category.StartsWith("toppings")){
		//toppings reward
			var value = int.Parse(rewardData.Category.Substring(8));
			helper.setBalanceFlow(value,"Topping");
		}else if (rewardData.Category.StartsWith("drice")){
		//change PlayerPrefs for daily rewards
			string[] values = rewardData.Category.Substring(5).Split('_');
			foreach (var item in values)
			{
				string temp = item.Substring(0,1);
				int value = int.Parse(item.Substring(1));
				PlayerPrefs.SetInt("event_icecream_daily_"+temp,value);
			}
			helper.shopManager.setFurtherDailyRewards();
		}else if (rewardData.Category.StartsWith("drboost")){
		//add further dailyrewards to boost tracker
			var value = int.Parse(rewardData.Category.Substring(7));
			helper.shop.boostFooter_addDays(value);
		}else if (rewardData.Category.StartsWith("scoops")){
		//unlock golden ice presents
			var iceBoost = int.Parse(rewardData.Category.Substring(6));
			PlayerPrefs.SetInt("event_icecream_iceBoost",iceBoost);
			//reinitialize ice rewards
			helper.dialogIcePresentRewards.initializeRewards();
		}
		
		//update ui, if hide display is enact
		if (PlayerPrefs.GetInt("event_ice_toggle02",1)==1){
			helper.dialogIceScoopRewards.hideEntries(true);
		}
	}
	
	/// <summary>
	/// Only deactivates rows whose unlocked is true; a row whose state has not been read yet counts
	/// as locked.
	/// </summary>
	public void hideEntry(bool hide){
		if (hide)
		{	//only show locked
			gameObject.SetActive(!unlocked);
		}else
		{	//show all entries
			gameObject.SetActive(true);
		}	
	}
 
}
