/*
 * Shows one love-letter reward row and grants that reward once the love total reaches its
 * threshold. setContent fills the texts from the reward record and colours the row. checkForReward
 * compares a passed total with the record's Unlock value, saves an unlocked flag under a key built
 * from the Category, recolours the row, fires an achievement and calls giveReward. The flag is
 * read from PlayerPrefs once and cached until resetUnlockState clears the cache, so setBackground
 * and checkForReward share it. giveReward picks its action from the Category string, and many
 * branches parse a number from its suffix.
 */
using UnityEngine;
using UnityEngine.UI;

using GameDataEditor;

public class Event_Love_Letters_DialogEntry : MonoBehaviour
{
	public Helper2 helper;

	public Text text_unlock;
	public Text text_title;
	public Text text_description;
	public Image image_bgLeft;
	public Image image_bgRight;

	public GDErevLetterRewardsData rewardData;

	/// <summary>
	/// Cached unlock flag; it is valid only while gotUnlockState is true.
	/// </summary>
	private bool unlocked;
	private bool gotUnlockState;

	private void Start()
	{
		helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
	}

	public void resetUnlockState()
	{
		gotUnlockState = false;
	}

	public void setContent(GDErevLetterRewardsData data)
	{
		// Looked up again here in case setContent runs before Start has assigned helper.
		if (helper == null)
		{
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}

		rewardData = data;

		text_unlock.text 	 = rewardData.Unlock.ToString();
		text_title.text 	 = rewardData.Name;
		text_description.text = rewardData.Description;

		setBackground ();
	}

	private void setBackground()
	{
		if (!gotUnlockState)
		{
			// Reads the saved flag only on the first call after a reset; later calls reuse the
			// cached value.
			unlocked = PlayerPrefs.GetInt ("event_love_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}

		if (unlocked)
		{
			image_bgLeft.GetComponent<Image>().color  = new Color32 ((byte)249, (byte)211, (byte)110, (byte)255);
			image_bgRight.GetComponent<Image>().color = new Color32 ((byte)249, (byte)211, (byte)110, (byte)255);
		}
		else
		{
			// Locked story rewards get their own colour, which sets them apart from other locked
			// rows.
			if (rewardData.Category.StartsWith ("story"))
			{
				image_bgLeft.GetComponent<Image>().color  = new Color32 ((byte)249, (byte)204, (byte)174, (byte)255);
				image_bgRight.GetComponent<Image>().color = new Color32 ((byte)249, (byte)204, (byte)174, (byte)255);
			}
			else
			{
				image_bgLeft.GetComponent<Image>().color  = new Color32 ((byte)255, (byte)237, (byte)191, (byte)255);
				image_bgRight.GetComponent<Image>().color = new Color32 ((byte)255, (byte)237, (byte)191, (byte)255);
			}
		}
	}

	public void checkForReward(int current)
	{
		if (!gotUnlockState)
		{
			unlocked = PlayerPrefs.GetInt ("event_love_reward_" + rewardData.Category, 0) == 1;
			gotUnlockState = true;
		}

		// A reward fires at most once, because the flag is saved and cached before giveReward
		// runs. Example: with Unlock 100, a current value of 100 unlocks the reward and 99 does
		// not.
		if (!unlocked && current >= rewardData.Unlock)
		{
			print ("Give reward for " + rewardData.Name);
			PlayerPrefs.SetInt("event_love_reward_" + rewardData.Category, 1);
			unlocked = true;
			setBackground ();
			helper.triggerAchievement ("Love Reward", "Raised love to " + rewardData.Unlock, "Unlocked the reward: '" + rewardData.Name + "'");
			giveReward ();
		}
	}

	/// <summary>
	/// Branch order matters: the exact "sDinner" check comes before the "sDinner" prefix branch, so
	/// only longer dinner categories reach the latter.
	/// </summary>
	private void giveReward()
	{
		if(rewardData.Category.StartsWith ("gold"))
		{
			// The number follows the prefix. For example, "gold50" gives Substring(4) = "50",
			// which credits 50 Gold. A non-numeric suffix makes int.Parse throw before anything is
			// credited.
			int amount = int.Parse (rewardData.Category.Substring(4));
			helper.setBalanceFlow ("eventLove", amount, "Gold");
		}
		else if(rewardData.Category.StartsWith ("spins"))
		{
			int amount = int.Parse (rewardData.Category.Substring(5));
			helper.setBalanceFlow (amount, "Wheel");
		}
		else if(rewardData.Category.StartsWith ("adskips"))
		{
			int amount = int.Parse (rewardData.Category.Substring(7));
			helper.setBalanceFlow (amount, "AdSkips");
		}
		else if(rewardData.Category.StartsWith ("dice"))
		{
			int amount = int.Parse (rewardData.Category.Substring(4));
			helper.setBalanceFlow (amount, "Key");
		}
		else if(rewardData.Category.StartsWith ("hearts"))
		{
			int amount = int.Parse (rewardData.Category.Substring(6));
			helper.setBalanceFlow (amount, "Heart");

			helper.analytics.logEvent_statistics("event", "love20", "unlocked_" + rewardData.Category);
		}
		else if(rewardData.Category.StartsWith ("bonus"))
		{
			int amount = int.Parse (rewardData.Category.Substring(5));
			PlayerPrefs.SetInt ("prestige_bonus_event", amount);
			helper.prestige.updatePrestigeBonus ();
		}
		else if(rewardData.Category == "outfit")
		{
			PlayerPrefs.SetInt ("outfit_janine_valentine", 1);
			helper.dialogJanine.calculateFrienshipGrowth ();
		}
		else if(rewardData.Category == "sWink" || rewardData.Category == "sHug" || rewardData.Category == "sKiss")
		{
			helper.dialogLoveLetterRewards.clickable_setHeader ();
		}
		else if(rewardData.Category == "exchange")
		{
			helper.dialogLoveLetterRewards.clickable_setHeader ();
		}
		else if(rewardData.Category.StartsWith ("multi"))
		{
			// Stores the suffix as the letter multiplier, which present reward rows divide by 10
			// for their descriptions, then asks the present rewards dialog to initialise its
			// rewards.
			PlayerPrefs.SetInt ("event_love_multiplier", int.Parse (rewardData.Category.Substring(5)));
			helper.dialogLovePresentRewards.initializeRewards ();
		}
		else if(rewardData.Category.StartsWith ("cmulti"))
		{
			PlayerPrefs.SetInt ("event_love_multiplier2", int.Parse (rewardData.Category.Substring(6)));
			helper.dialogLovePresentRewards.initializeRewards ();
		}
		else if(rewardData.Category.StartsWith ("gift"))
		{
			helper.dialogLoveLetterRewards.clickable_setHeader_trucks ();
		}
		else if(rewardData.Category == "sDinner")
		{
			helper.dialogLoveLetterRewards.clickable_setHeader_dinner ();
		}
		else if(rewardData.Category == "sWink2")
		{
			helper.dialogLoveLetterRewards.clickable_setHeader ("wink");
		}
		else if(rewardData.Category == "sHug2")
		{
			helper.dialogLoveLetterRewards.clickable_setHeader ("hug");
		}
		else if(rewardData.Category == "sKiss2")
		{
			helper.dialogLoveLetterRewards.clickable_setHeader ("kiss");
		}
		else if(rewardData.Category.StartsWith ("sDinner") && rewardData.Category.Length > 7)
		{
			string type = rewardData.Category.Substring (7, 1);
			int amount = int.Parse (rewardData.Category.Substring(8));

			if(type == "E")
			{
				PlayerPrefs.SetInt ("event_love_dinner_efficiency", amount);
			}

			if(type == "R")
			{
				PlayerPrefs.SetInt ("event_love_dinner_reward", amount);
			}

			helper.dialogLoveLetterRewards.clickable_setHeader_dinner ();
		}
		else if (rewardData.Category.StartsWith ("present"))
		{
			int type = int.Parse (rewardData.Category.Substring (7));
			helper.eventData.startParty (type);
		}
		else if(rewardData.Category.StartsWith ("story"))
		{
			helper.dialogLoveLetterRewards.writeStory (rewardData.StoryFemale, rewardData.StoryMale, rewardData.Relationship);

			// The Epilogue story also pays a fixed 20 Gold on top of the story text.
			if(rewardData.Name == "Epilogue")
			{
				helper.triggerAchievement ("Sally & Harry", "Unlocked the Epilogue", "Golden Bricks +20");
				helper.setBalanceFlow (20, "Gold");
			}
		}

		// With this toggle on, the dialog is asked to hide entries again, so this newly unlocked
		// row drops out of view.
		if(PlayerPrefs.GetInt("event_love_toggle02", 0) == 1)
		{
			helper.dialogLoveLetterRewards.hideEntries(true);
		}
	}

	/// <summary>
	/// With hide true, only locked rows stay visible; with false, every row is shown.
	/// </summary>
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
