using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// Rewards dialog for opened presents of the love event. Each row under menuContent whose name
/// starts with "Love" is matched by position to one reward record; rows beyond the record count
/// are hidden.
/// </summary>
public class Event_Love_Dialog_Rewards : MonoBehaviour
{
	public Helper2 helper;

	private List<GDErevLoveRewardsData> allRewards;
	public List<Transform> allUIEntries;
	public Transform menuContent;
	public GameObject surpriseDialog;

	public Text text_counterHome;
	public string nextUnlock = "0";
	public GameObject startOverObject;
	public Text text_startOver;

	public ScrollRect scrollRect;

	/// <summary>
	/// Called by the event dialog instead of Start, so rows and reward records are loaded here.
	/// </summary>
	public void startFromHelper()
	{
		allRewards = GDEDataManager.GetAllItems<GDErevLoveRewardsData>();
		getAllUIEntries();
		initializeRewards();
		helper.eventData.activateRewards();
		helper.eventData.activateParty();

		int presentsOpened = PlayerPrefs.GetInt("event_presentsOpened", 0);

		getNextReward();
		text_counterHome.text = presentsOpened + "/" + nextUnlock;
	}

	private void getAllUIEntries()
	{
		allUIEntries = new List<Transform>();
		for(int i = 0; i < menuContent.childCount; i++)
		{
			Transform entry = menuContent.GetChild(i);
			if(entry.name.StartsWith("Love"))
				allUIEntries.Add(entry);
		}
	}

	/// <summary>
	/// Also called when a multiplier reward changes the spawner texts of the rows.
	/// </summary>
	public void initializeRewards()
	{
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			if(i > allRewards.Count-1)
			{
				entry.gameObject.SetActive(false);
			} else
			{
				entry.gameObject.SetActive(true);
				entry.GetComponent<Event_Love_Presents_DialogEntry>().resetUnlockState();
				entry.GetComponent<Event_Love_Presents_DialogEntry>().setContent(allRewards[i]);
			}
		}
	}

	/// <summary>
	/// killed is the running total of opened presents; each active row compares it with its own
	/// unlock threshold.
	/// </summary>
	public void checkForReward(int killed)
	{
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			if(entry.gameObject.activeSelf)
				entry.GetComponent<Event_Love_Presents_DialogEntry>().checkForReward(killed);
		}
		getNextReward();
		text_counterHome.text = killed + "/" + nextUnlock;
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
		Canvas.ForceUpdateCanvases();
		scrollRect.normalizedPosition = new Vector2(0, -0.1f);
	}

	public void hideEntries(bool hide)
	{
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			entry.GetComponent<Event_Love_Presents_DialogEntry>().hideEntry(hide);
		}
	}

	/// <summary>
	/// First active row in list order that is not yet unlocked; rows are sorted by rising Unlock.
	/// </summary>
	private void getNextReward()
	{
		nextUnlock = "MAX";
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			if(entry.gameObject.activeSelf)
			{
				Event_Love_Presents_DialogEntry script = entry.GetComponent<Event_Love_Presents_DialogEntry>();
				if(!script.unlocked)
				{
					nextUnlock = script.rewardData.Unlock.ToString();
					break;
				}
			}
		}
	}
}
