/*
 * Shows one present-count reward row and grants its reward once enough presents have been opened.
 * It mirrors the love-letter row. setContent fills the texts, may rewrite spawner descriptions
 * from saved multipliers and colours the row. checkForReward unlocks the row when the passed total
 * reaches Unlock, saves and caches the flag under "event_reward_" plus the Category, fires an
 * achievement and calls giveReward. Spawner, present and scarecrow rewards set flags on the
 * helper's event data. Other rewards write PlayerPrefs, credit balances or open dialogs.
 */
using UnityEngine;
using UnityEngine.UI;

using GameDataEditor;

public class Event_Love_Presents_DialogEntry : MonoBehaviour
{
	public Helper2 helper;

	public Text text_unlock;
	public Text text_title;
	public Text text_description;
	public Image image_bgLeft;
	public Image image_bgRight;

	public GDErevLoveRewardsData rewardData;
	/// <summary>
	/// Cached unlock flag; it is valid only while gotUnlockState is true.
	/// </summary>
	public bool unlocked;

	private bool gotUnlockState;

	private void Start()
	{
		helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
	}

	public void resetUnlockState()
	{
		gotUnlockState = false;
	}

	public void setContent(GDErevLoveRewardsData data)
	{
		if (helper == null)
		{
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}

		rewardData = data;

		text_unlock.text 	 = rewardData.Unlock.ToString();
		text_title.text 	 = rewardData.Name;
		text_description.text = rewardData.Description;

		// The multiplier is stored in tenths by the "multi" love-letter reward, and the default of
		// 1 leaves the stock text. Example: 15 gives 1.5, so oSpawner2 reads 6 instead of 3. A
		// value of 13 gives 2.6 for the two-letter case, and the cast rounds that down to 2.
		int multi = PlayerPrefs.GetInt ("event_love_multiplier", 1);
		
		if (multi > 1 )
		{
			float multiplier = (float) multi / 10;
			
			if(rewardData.Category == "oSpawner1")
			{
				text_description.text = "Adds the chance to spawn " + (int)(2 * multiplier) + " love letters whenever you open a present.";
			}
			
			if(rewardData.Category == "oSpawner2")
			{
				text_description.text = "Whenever the letter spawner triggers it will spawn " + (int)(4 * multiplier) + " love letters instead of " + (int)(2 * multiplier) + ".";
			}
			
			if(rewardData.Category == "oSpawner3")
			{
				text_description.text = "Whenever the letter spawner triggers it will spawn " + (int)(8 * multiplier) + " love letters instead of " + (int)(4 * multiplier) + ".";
			}
		}
		
		// Candles use the same scheme, stored by the "cmulti" reward; o2Spawner3 has no text
		// override.
		int multi2 = PlayerPrefs.GetInt ("event_love_multiplier2", 1);
		
		if (multi2 > 1 )
		{
			float multiplier = (float) multi2 / 10;
			
			if(rewardData.Category == "o2Spawner1")
			{
				text_description.text = "Adds the chance to spawn " + (int)(2 * multiplier) + " candles whenever you open a present.";
			}
			
			if(rewardData.Category == "o2Spawner2")
			{
				text_description.text = "Whenever the candle spawner triggers it will spawn " + (int)(4 * multiplier) + " candles instead of " + (int)(2 * multiplier) + ".";
			}
		}

		setBackground ();
	}

	private void setBackground()
	{
		if (!gotUnlockState)
		{
			// This key prefix differs from the love-letter rows' "event_love_reward_", so the two
			// lists keep separate flags.
			unlocked = PlayerPrefs.GetInt ("event_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}

		if(unlocked)
		{
			image_bgLeft.GetComponent<Image>().color  = new Color32 ((byte)249, (byte)211, (byte)110, (byte)255);
			image_bgRight.GetComponent<Image>().color = new Color32 ((byte)249, (byte)211, (byte)110, (byte)255);
		}
		else
		{
			image_bgLeft.GetComponent<Image>().color  = new Color32 ((byte)255, (byte)237, (byte)191, (byte)255);
			image_bgRight.GetComponent<Image>().color = new Color32 ((byte)255, (byte)237, (byte)191, (byte)255);
		}
	}

	public void checkForReward(int current)
	{
		if (!gotUnlockState)
		{
			unlocked = PlayerPrefs.GetInt ("event_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}

		// The reward fires once, because the saved and cached flag blocks any repeat. Example:
		// with Unlock 50, any current value of 50 or more unlocks it.
		if (!unlocked && current >= rewardData.Unlock)
		{
			print ("Give reward for " + rewardData.Name);
			PlayerPrefs.SetInt("event_reward_" + rewardData.Category, 1);
			unlocked = true;
			setBackground ();
			helper.triggerAchievement ("Love Event Reward", "Opened " + rewardData.Unlock + " presents", "Unlocked the reward: '" + rewardData.Name + "'");
			giveReward ();
		}
	}

	private void giveReward()
	{
		if(rewardData.Category == "scarecrow")
		{
			helper.eventData.reward_scarecrow = true;
		}
		else if(rewardData.Category == "present1")
		{
			helper.eventData.reward_present1 = true;
		}
		else if(rewardData.Category == "present2")
		{
			helper.eventData.reward_present2 = true;
		}
		else if(rewardData.Category == "present3")
		{
			helper.eventData.reward_present3 = true;
		}
		else if(rewardData.Category == "present4")
		{
			helper.eventData.reward_present4 = true;
		}
		else if(rewardData.Category == "pDouble")
		{
			helper.eventData.reward_presentDouble = true;
		}
		else if(rewardData.Category == "oSpawner1")
		{
			helper.eventData.reward_objectSpawner = true;
		}
		else if(rewardData.Category == "oSpawner2")
		{
			helper.eventData.reward_objectSpawner2 = true;
		}
		else if(rewardData.Category == "oSpawner3")
		{
			helper.eventData.reward_objectSpawner3 = true;
		}
		else if(rewardData.Category == "o2Spawner1")
		{
			helper.eventData.reward_object2Spawner = true;
		}
		else if(rewardData.Category == "o2Spawner2")
		{
			helper.eventData.reward_object2Spawner2 = true;
		}
		else if(rewardData.Category == "o2Spawner3")
		{
			helper.eventData.reward_object2Spawner3 = true;
		}
		else if(rewardData.Category == "dSpawner")
		{
			helper.eventData.reward_dollarSpawner = true;
		}
		else if(rewardData.Category == "sSpawner")
		{
			helper.eventData.reward_starcoinSpawner = true;
		}
		else if(rewardData.Category.StartsWith ("title"))
		{
			string titles = PlayerPrefs.GetString ("wallet_eventTitles", string.Empty);
			
			// Titles are joined with "<", and the first one gets no leading separator. Example: ""
			// becomes "X (Love Event)", then "X (Love Event)<Y (Love Event)". The new name also
			// becomes the current title.
			if(titles.Length > 0)
			{
				titles += "<";
			}
			
			titles += rewardData.Name + " (Love Event)";
			PlayerPrefs.SetString ("wallet_eventTitles", titles);
			PlayerPrefs.SetString ("wallet_titleName", rewardData.Name + " (Love Event)");
			
			helper.triggerAchievement ("New Title", "\"" + rewardData.Name + "\"", "Golden Bricks +20");
			helper.setBalanceFlow ("playerTitle", 20, "Gold");
		}
		else if(rewardData.Category == "offer")
		{
			// The offer panel reads this flag on enable and switches to its boosted texts.
			PlayerPrefs.SetInt ("event_offer_special04_mod", 1);
		}
		else if(rewardData.Category.StartsWith ("letter"))
		{
			// The number follows the six-letter prefix: "letter25" credits 25 letters, and
			// "candle" uses the same offset.
			int amount = int.Parse (rewardData.Category.Substring(6));
			helper.setBalanceFlow (amount, "Letter");
		}
		else if(rewardData.Category.StartsWith ("candle"))
		{
			int amount = int.Parse (rewardData.Category.Substring(6));
			helper.setBalanceFlow (amount, "Candle");
		}
		else if(rewardData.Category == "secret")
		{
			// Uses the same start-over counter as the click challenge. On the first run it also
			// grants the Valentine title and 20 Gold. On later runs it only opens the challenge
			// and start-over dialogs.
			int startOver = PlayerPrefs.GetInt ("event_startOverCounter", 0);

			if (startOver == 0)
			{
				helper.dialogLovePresentRewards.surpriseDialog.SetActive (true);

				string titles = PlayerPrefs.GetString ("wallet_eventTitles", string.Empty);
				
				if(titles.Length > 0)
				{
					titles += "<";
				}
				
				titles += "Valentine (Love Event)";
				PlayerPrefs.SetString ("wallet_eventTitles", titles);
				PlayerPrefs.SetString ("wallet_titleName", "Valentine (Love Event)");
				
				helper.triggerAchievement ("New Title", "\"Valentine\"", "Golden Bricks +20");
				helper.setBalanceFlow ("playerTitle", 20, "Gold");
				helper.dialogLovePresentRewards.showStartOver ();
			}
			else
			{
				helper.dialogLovePresentRewards.surpriseDialog.SetActive (true);
				helper.dialogLovePresentRewards.showStartOver ();
			}
		}

		// With this toggle on, the list is filtered again so this newly unlocked row disappears.
		if(PlayerPrefs.GetInt("event_love_toggle01", 0) == 1)
		{
			helper.dialogLovePresentRewards.hideEntries(true);
		}
	}

	public void hideEntry(bool hide)
	{
		if(hide)
		{
			this.gameObject.SetActive(!unlocked);
		}
		else
		{
			this.gameObject.SetActive(true);
		}
	}
}
