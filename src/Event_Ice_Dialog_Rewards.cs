/*
 * Runs the ice cream event's reward list dialog. startFromHelper loads every reward record,
 * collects the row objects under menuContent and pairs them with the records by index.
 * checkForReward passes the present counter to each visible row, then getNextReward finds the
 * first locked row so the home label can show "opened/next". startOver clears the saved event
 * progress, sets the counter back to zero and rebuilds the rows. A toggle, stored in PlayerPrefs,
 * switches between showing all rows and showing only the locked ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameDataEditor;

public class Event_Ice_Dialog_Rewards : MonoBehaviour
{	
	public Helper2 helper;
	
	private List<GDErevIceRewardsData> allRewards;
	public List<Transform> allUIEntries;
	public Transform menuContent;
	public GameObject surpriseDialog;
	public Text text_counter, text_counterHome;
	public GameObject startOverObject;
	public Text text_startOver;
	/// <summary>
	/// Unlock value of the first locked visible row, or "MAX" when every visible row is unlocked.
	/// </summary>
	public string nextUnlock = "0";
	public ScrollRect scrollRect;
	public Toggle toggleGraphic;
	
	
	
    
	public void startFromHelper(){
		print("#ice# startFromHelper");
		// allRewards must be loaded before initializeRewards, and the rows must be filled before
		// getNextReward reads them.
		allRewards = GDEDataManager.GetAllItems<GDErevIceRewardsData>();
		getAllUIEntries();
		initializeRewards();
		
		helper.eventData.activateRewards();
		helper.eventData.activateParty();
		
		var killed = PlayerPrefs.GetInt("event_presentsOpened",0);
		getNextReward();
		// For example, 12 presents opened with the next locked row at 20 shows "12/20".
		text_counterHome.text = killed+"/"+nextUnlock;
	}
	
	public void OnEnable(){
		//back to first tab
		setHeader();
		//set toggle to fresh state
		bool toggle1On = (PlayerPrefs.GetInt("event_ice_toggle01",1)==1);
		toggleGraphic.isOn = toggle1On;
		toggleChanged(toggle1On);
	}
	
	private void setHeader(){
		int killed = PlayerPrefs.GetInt("event_presentsOpened",0);
		text_counter.text = killed.ToString();
	}
	
	/// <summary>
	/// Only children named "Event…" count, kept in sibling order, and that order sets which record
	/// goes on which row.
	/// </summary>
	public void getAllUIEntries(){
		allUIEntries = new List<Transform>();
		for (int i=0;i<menuContent.childCount;i++){
			Transform child = menuContent.GetChild(i);
			if (child.name.StartsWith("Event")){
				allUIEntries.Add(child);
			}
		}
	}
	
	public void initializeRewards(){
		for (int i=0;i<allUIEntries.Count;i++){
			Transform child = allUIEntries[i];
			// Rows beyond the record count are hidden. For example, 20 rows and 15 records
			// deactivate rows 15 to 19. Records beyond the row count get no row.
			if (i > allRewards.Count-1)
			{
				child.gameObject.SetActive(false);
			}else
			{
				child.gameObject.SetActive(true);
				child.GetComponent<Event_Ice_DialogEntry>().resetUnlockState();
				child.GetComponent<Event_Ice_DialogEntry>().setContent(allRewards[i]);
			}
		}
	}
	
	public void checkForReward(int killed){
		for (int i=0;i<allUIEntries.Count;i++){
			Transform child = allUIEntries[i];
			if (child.gameObject.activeSelf){
				child.GetComponent<Event_Ice_DialogEntry>().checkForReward(killed);
			}
		}
		
		// Runs after every row has been checked, so unlocks from this call already move the next
		// target.
		getNextReward();
		text_counterHome.text = killed+"/"+nextUnlock;
	}
	
	public void startOver(){
		//reset surprise
		PlayerPrefs.SetInt("event_reward_iceA14",0);
		PlayerPrefs.SetInt("event_reward_iceB10",0);
		PlayerPrefs.SetInt("event_reward_iceA30",0);
		PlayerPrefs.SetInt("event_reward_iceC10",0);
		PlayerPrefs.SetInt("event_reward_iceB14",0);
		PlayerPrefs.SetInt("event_reward_iceA44",0);
		PlayerPrefs.SetInt("event_reward_iceC14",0);
		PlayerPrefs.SetInt("event_reward_iceB30",0);
		PlayerPrefs.SetInt("event_reward_iceA70",0);
		PlayerPrefs.SetInt("event_reward_iceC30",0);
		PlayerPrefs.SetInt("event_reward_iceB44",0);
		PlayerPrefs.SetInt("event_reward_iceA100",0);
		
		//sets new eventTypes with reset daily status
		helper.eventData.resetRewardData();
		
		PlayerPrefs.SetInt("event_presentsOpened",0);
		
		setHeader();
		startOverObject.SetActive(false);
		
		int counter = PlayerPrefs.GetInt("event_startOverCounter",0);
		// Caps the counter at 5: 4 becomes 5, and 5 stays at 5. showStartOver reads it to show the
		// limit text.
		if (counter < 5)
		{	//increase counter only up to 5
			counter += 1;
		}
		PlayerPrefs.SetInt("event_startOverCounter",counter);
		
		initializeRewards();
		
		// Turning the object off and on makes Unity run its components' OnDisable and OnEnable,
		// which refreshes them.
		helper.eventData.podiumEventClickable.SetActive(false);
		helper.eventData.podiumEventClickable.SetActive(true);
		
		getNextReward();
		// Written as 0 because event_presentsOpened was just reset.
		text_counterHome.text = "0/"+nextUnlock;
	}
	
	public void showStartOver(){
		print ("showStartOver");
		startOverObject.SetActive(true);
		scrollToBottom();
		var counter = PlayerPrefs.GetInt("event_startOverCounter",0);
		// Below 5 the text is left as it is.
		if (counter >= 5)
		{
			text_startOver.text = "Start over to use your chance to earn the <b>Surprise</b> again.\nLimit reached. Your presents will yield the same points.";
		}
	}
	

	private void scrollToBottom() {
		//always scroll to bottom of scroll container
		Canvas.ForceUpdateCanvases ();
		scrollRect.normalizedPosition = new Vector2 (0f,-0.1f);
	}
	
	public void hideEntries(bool hide){
		for (int i=0;i<allUIEntries.Count;i++){
			Transform child = allUIEntries[i];
			child.GetComponent<Event_Ice_DialogEntry>().hideEntry(hide);
		}
	}
	
	public void toggleChanged(bool newValue){
		hideEntries(newValue);
		
		// Stores the new value so that OnEnable restores it next time; true hides unlocked rows.
		if(!newValue){
			PlayerPrefs.SetInt("event_ice_toggle01", 0);
		}else{
			PlayerPrefs.SetInt("event_ice_toggle01", 1);
		}
	}
	
	
	public void getNextReward(){
		nextUnlock = "MAX";
		for (int i=0;i<allUIEntries.Count;i++){
			Transform child = allUIEntries[i];
			// Hidden rows are skipped, and the first locked row in list order decides the value.
			if (child.gameObject.activeSelf){
				var e = child.GetComponent<Event_Ice_DialogEntry>();
				print (child.name+": "+e.unlocked);
				if (!e.unlocked)
				{
					nextUnlock = e.rewardData.Unlock.ToString();
					return;
				}
			}
		}
	}
 
}
