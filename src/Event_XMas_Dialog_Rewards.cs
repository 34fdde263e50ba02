/*
 * Runs the Christmas present-rewards list. It binds each reward record from the game data to a UI
 * row, counts opened presents and shows the next unlock threshold on the home counter.
 * startFromHelper must run first, because it loads allRewards and fills allUIEntries, which every
 * other method walks. Progress and the hide toggle are kept in PlayerPrefs. Each row is handed the
 * count through its own checkForReward and exposes unlocked, which getNextReward reads. startOver
 * clears the saved reward flags and the count, binds the rows again and recomputes the threshold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DG.Tweening;

public class Event_XMas_Dialog_Rewards : MonoBehaviour
{
	public Helper2 helper;
	
	/// <summary>
	/// Reward records in data order; record i is shown on allUIEntries[i].
	/// </summary>
	private List<GDErevChristmasRewardsData> allRewards;
	public List<Transform> allUIEntries;
	public Transform menuContent;
	public GameObject surpriseDialog;

	public Text text_counter;
	public Text text_counterHome;
	/// <summary>
	/// Holds either the next threshold as text or "MAX" once every active row is unlocked.
	/// </summary>
	public string nextUnlock = "0";
	public GameObject startOverObject;
	public Text text_startOver;

	public ScrollRect scrollRect;
	public Toggle toggleGraphic;

	public void startFromHelper()
	{
		allRewards = GDEDataManager.GetAllItems<GDErevChristmasRewardsData>();
		getAllUIEntries();
		initializeRewards();
		helper.eventData.activateRewards();
		helper.eventData.activateParty();

		int presentsOpened = PlayerPrefs.GetInt("event_presentsOpened", 0);

		getNextReward();
		text_counterHome.text = presentsOpened + "/" + nextUnlock;
	}
	
	public void OnEnable()
	{
		setHeader();

		bool toggle = (PlayerPrefs.GetInt("event_christmas_toggle01", 0) == 1);
		toggleGraphic.isOn = toggle;
		toggleChanged(toggle);
	}

	private void setHeader()
	{
		int presentsOpened = PlayerPrefs.GetInt("event_presentsOpened", 0);
		text_counter.text = "" + presentsOpened;
	}
	
	public void getAllUIEntries()
	{
		// Only children whose name starts with "Christ" are kept, in hierarchy order, so other
		// children of menuContent get no reward.
		allUIEntries = new List<Transform>();
		for(int i = 0; i < menuContent.childCount; i++)
		{
			Transform entry = menuContent.GetChild(i);
			if(entry.name.StartsWith("Christ"))
				allUIEntries.Add(entry);
		}
	}
		
	public void initializeRewards()
	{
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			// Rows and records are paired by index. With 9 records and 12 rows, rows 9 to 11 are
			// hidden; records past the last row are never shown.
			if(i > allRewards.Count-1)
			{
				entry.gameObject.SetActive(false);
			} else
			{
				entry.gameObject.SetActive(true);
				// The unlock state is reset before the record is applied, so running this again
				// from startOver starts every row over.
				entry.GetComponent<Event_XMas_Presents_DialogEntry>().resetUnlockState();
				entry.GetComponent<Event_XMas_Presents_DialogEntry>().setContent(allRewards[i]);
			}
		}
	}

	/// <summary>
	/// killed is the running total of opened presents, not an increment; hidden rows are skipped.
	/// </summary>
	public void checkForReward(int killed)
	{
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			if(entry.gameObject.activeSelf)
			{
				entry.GetComponent<Event_XMas_Presents_DialogEntry>().checkForReward(killed);
			}
		}
		getNextReward();
		text_counterHome.text = killed + "/" + nextUnlock;
	}

	public void startOver()
	{
		PlayerPrefs.SetInt("event_reward_cookie10", 0);
		PlayerPrefs.SetInt("event_reward_cookie20", 0);
		PlayerPrefs.SetInt("event_reward_waffle1", 0);
		PlayerPrefs.SetInt("event_reward_cookie30", 0);
		PlayerPrefs.SetInt("event_reward_cookie40", 0);
		PlayerPrefs.SetInt("event_reward_waffle2", 0);
		PlayerPrefs.SetInt("event_reward_cookie50", 0);
		PlayerPrefs.SetInt("event_reward_jar100", 0);
		PlayerPrefs.SetInt("event_reward_waffle3", 0);
		// The per-reward flags above and resetRewardData together clear reward progress before the
		// count is zeroed.
		helper.eventData.resetRewardData();

		PlayerPrefs.SetInt("event_presentsOpened", 0);
		setHeader();

		startOverObject.SetActive(false);

		// set the start over counter
		int startOverCounter = PlayerPrefs.GetInt("event_startOverCounter", 0);
		// The count stops at 6, the value showStartOver checks to swap in the limit-reached text.
		if(startOverCounter < 6) startOverCounter += 1;
		PlayerPrefs.SetInt("event_startOverCounter", startOverCounter);
			
		initializeRewards();

		// Turning the object off and on again makes its components go through their disable and
		// enable callbacks.
		helper.eventData.podiumEventClickable.SetActive(false);
		helper.eventData.podiumEventClickable.SetActive(true);

		// sets the toogle again
		bool toggle = (PlayerPrefs.GetInt("event_christmas_toggle01", 0) == 1);
		toggleGraphic.isOn = toggle;
		toggleChanged(toggle);

		getNextReward();
		// The count was just set to 0, so the home counter is written directly.
		text_counterHome.text = "0/" + nextUnlock;
	}

	public void showStartOver()
	{
		print("showStartOver");
		startOverObject.SetActive(true);
		scrollToBottom();

		if(PlayerPrefs.GetInt("event_startOverCounter", 0) >= 6)
			text_startOver.text = "Start over to use your chance to earn the <b>Surprise</b> again.\nLimit reached. Your presents will yield the same points.";
	}

	private void scrollToBottom()
	{
		// Layout is rebuilt first so the content size includes the start-over block that was just
		// activated; y 0 is the bottom of the normalized range.
		Canvas.ForceUpdateCanvases();
        scrollRect.normalizedPosition = new Vector2(0, -0.1f);
	}

	public void hideEntries(bool hide)
	{
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			entry.GetComponent<Event_XMas_Presents_DialogEntry>().hideEntry(hide);
		}
	}

	// TOGGLE01 /////////////////////////////////////////////////////////////
	public void toggleChanged(bool newValue)
	{
		// A true toggle value hides the rows; the choice is saved as 1 or 0 and restored by
		// OnEnable.
		hideEntries(newValue);
		
		if(!newValue)
			PlayerPrefs.SetInt("event_christmas_toggle01", 0);
		else
			PlayerPrefs.SetInt("event_christmas_toggle01", 1);
	}

	/// <summary>
	/// Scans active rows in list order and stops at the first locked one. With thresholds 10, 20
	/// and 30 and the first two unlocked, nextUnlock becomes "30".
	/// </summary>
	public void getNextReward()
	{
		nextUnlock = "MAX";
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			if(entry.gameObject.activeSelf)
			{
				Event_XMas_Presents_DialogEntry script = entry.GetComponent<Event_XMas_Presents_DialogEntry>();
				if(!script.unlocked)
				{
					nextUnlock = script.rewardData.Unlock.ToString();
					break;
				}
			}
		}
	}
	
}
