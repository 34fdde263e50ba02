/*
 * Shows one love upgrade as a row in a scrolling list and handles buying it with Hearts.
 * setContent fills the texts, wallet label, buy-button sprite and icon. buyNext charges the cost,
 * records the purchase and its saved values in PlayerPrefs, and runs the story, reward, task and
 * analytics follow-ups. It then asks menuRevamp to rebuild the love list and scrolls to the
 * bottom. The buyable field ties this row to the "yourself" flag counter: the row adds 1 while it
 * is affordable and removes it again whenever its content changes or it is bought.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using EasyMobile;

public class LoveEntry : MonoBehaviour
{

	public Helper2 helper;

	public Text text_name;
	public Text text_description;
	public Text text_costValue;
	public Text text_walletSection;
	public Image image;
	public GameObject walletImage;
	public Button buyButton;

	/// <summary>
	/// True while this row has added 1 to the "yourself" flag counter. Every path that clears it
	/// also subtracts 1, so a reused row never leaves a stale count behind.
	/// </summary>
	private bool buyable = false;

	private GDErevLoveUpgradesData upgradeData;
	/// <summary>
	/// Copied from upgradeData.Cost in setContent, so buying, the balance checks and the prestige
	/// count all use the same value.
	/// </summary>
	private int cost;
	private string replacedName;
	private string replacedDescription;

	private ScrollRect scrollRect;

	// Use this for initialization
	void Start ()
	{
		helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
	}

	public void setContent (GDErevLoveUpgradesData data)
	{
		// Start may not have run yet when a list builder calls this right after instantiating the
		// row, so helper is looked up here as a fallback.
		if (helper == null) {
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}

		// A reused row takes back its earlier +1 before it takes new data; updateBuyButton can add
		// it again later.
		if (buyable) {
			helper.flagManager.setFlagCounter ("yourself", -1);
		}
		buyable = false;

		upgradeData = data;
		cost = upgradeData.Cost;
		replaceAllPlaceholders ();

		text_name.text = replacedName;
		text_description.text = replacedDescription;

		// An empty WalletSection hides the wallet badge. A non-empty one is shown upper-cased and
		// is passed to wallet.checkForReward again on purchase.
		if (upgradeData.WalletSection != string.Empty) {
			walletImage.SetActive (true);
			text_walletSection.text = helper.toUpperCase (upgradeData.WalletSection);
		} else {
			walletImage.SetActive (false);
		}


		setBuyButton ();
		setGraphic ();
	}

	/// <summary>
	/// Only sets the cost text and the grey or active sprite. It leaves buyable and the flag
	/// counter alone; updateBuyButton keeps those in step.
	/// </summary>
	public void setBuyButton ()
	{
		text_costValue.text = "" + cost;

		if (!helper.checkBalance (cost, "Heart")) {
			buyButton.image.sprite = helper.loadSprite ("misc", "button03_04_gray");
		} else {
			buyButton.image.sprite = helper.loadSprite ("misc", "button06_02");
		}
	}

	public void buyNext ()
	{
		if (helper.checkBalance (cost, "Heart")) {
			helper.playCashSound ();
			helper.setBalance (-cost, "Heart");

			// The row is about to be replaced by reInitializeLoveUpgrades, so its contribution to
			// the counter is removed first.
			if (buyable) {
				helper.flagManager.setFlagCounter ("yourself", -1);
				buyable = false;
			}

			// The key comes from the lower-cased name, e.g. "Happy Ending" gives "rev_love_happy
			// ending_bought".
			PlayerPrefs.SetInt ("rev_love_" + upgradeData.Name.ToLower () + "_bought", 1);

			saveKeyValues ();
			checkForPrestigeReward ();

			if (upgradeData.WalletSection != string.Empty) {
				helper.wallet.checkForReward (upgradeData.WalletSection);
			}

			helper.dialogDiary.addEntry (upgradeData.Story);

			// The special follow-ups are chosen by the upgrade's name: one exact name, or a
			// "Marry" or "Birth of ... child" prefix. Renaming the data entries silently turns
			// these off.
			if (upgradeData.Name == "Friendship with Miss Melnitz") {
				checkFriendship ();
			} else if (upgradeData.Name.StartsWith ("Marry")) {
				checkMarriage ();
			} else if (upgradeData.Name.StartsWith ("Birth of first child")) {
				checkChild ("first");
			} else if (upgradeData.Name.StartsWith ("Birth of second child")) {
				checkChild ("second");
			}

			helper.counterManager.setLove (true);

			// Progress for task_upgrade04 is counted only while hints are still running and at
			// most three love upgrades have been counted.
			if (!helper.gotAllHints && helper.counterManager.cur_love <= 3) {
				if (helper.taskManager.ready && helper.taskManager.currentTask.name == "task_upgrade04") {
					
					helper.taskManager.progressTask (cost);
					helper.flagManager.removeFlag ("loveHeader");

				}
			}

			if (upgradeData.Name == "Happy Ending") {
				helper.hintReminder.hint_happyEnding.SetActive (true);
				helper.analytics.logEvent_progress ("happyEnding", "");

				helper.menuRevamp.setLoveExtra ();
			}

			if (upgradeData.WalletSection == "family") {
				helper.analytics.logEvent_progress ("private", upgradeData.Name);
			}

			if (upgradeData.Achievement) {
				helper.googleManager.achievement_belongings ("love", upgradeData.Name);
			}

			// This running total of Hearts spent is what dialogOutfit checks for the "lovely"
			// reward, e.g. 40 already spent plus a cost of 5 passes 45.
			int spent = PlayerPrefs.GetInt ("statistics_heartsSpent", 0);
			spent += cost;
			PlayerPrefs.SetInt ("statistics_heartsSpent", spent);

			helper.dialogOutfit.checkForReward ("lovely", spent);


			// The list is rebuilt before scrolling so that scrollDown sees the new layout.
			helper.menuRevamp.reInitializeLoveUpgrades ();
			scrollDown ();
		} else {
			
			print ("Kann NICHT gekauft werden.");
		}
	}

	/// <summary>
	/// Acts only when affordability changes, so the counter moves by exactly one per change. For
	/// example, going from affordable to not affordable sets the grey sprite and subtracts 1.
	/// </summary>
	public void updateBuyButton ()
	{
		if (helper == null) {
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}

		bool check = helper.checkBalance (cost, "Heart");

		if (check != buyable) {
			buyable = check;
		
			if (!check) {
				buyButton.image.sprite = helper.loadSprite ("misc", "button03_04_gray");

				helper.flagManager.setFlagCounter ("yourself", -1);
			} else {
				buyButton.image.sprite = helper.loadSprite ("misc", "button06_02");

				helper.flagManager.setFlagCounter ("yourself", 1);
			}
		}
	}

	/// <summary>
	/// Save holds newline-separated "kind_value" lines. The text before the first underscore picks
	/// the PlayerPrefs key, and the text after it is the value; any further pieces are ignored. For
	/// example, "child1name_max" stores an upper-cased "max" under rev_love_child1name. Each line
	/// needs an underscore, or reading [1] throws.
	/// </summary>
	private void saveKeyValues ()
	{
		if (upgradeData.Save != string.Empty) {
			string[] look = upgradeData.Save.Split ('\n');

			foreach (string ele in look) {
				string kind = ele.Split ('_') [0];
				string value = ele.Split ('_') [1];

				if (kind == "love") {
					// For "love" lines the whole line builds the key, so "love_x" sets
					// rev_love_x_bought in the same pattern buyNext uses.
					PlayerPrefs.SetInt ("rev_" + ele + "_bought", 1);
				} else if (kind == "wife") {
					PlayerPrefs.SetString ("rev_love_wife", helper.toUpperCase (value));
				} else if (kind == "child1sex") {
					PlayerPrefs.SetString ("rev_love_child1sex", helper.toUpperCase (value));
				} else if (kind == "child1name") {
					PlayerPrefs.SetString ("rev_love_child1name", helper.toUpperCase (value));
				} else if (kind == "child2sex") {
					PlayerPrefs.SetString ("rev_love_child2sex", helper.toUpperCase (value));
				} else if (kind == "child2name") {
					PlayerPrefs.SetString ("rev_love_child2name", helper.toUpperCase (value));
				} else if (kind == "pet1") {
					PlayerPrefs.SetString ("rev_love_pet1", value);
				} else if (kind == "child2sport") {
					PlayerPrefs.SetString ("rev_love_child2sport", value);
				} else if (kind == "child1music") {
					PlayerPrefs.SetString ("rev_love_child1music", value);
				} else if (kind == "adoptionKind") {
					PlayerPrefs.SetString ("rev_love_adoptionKind", value);
				} else if (kind == "danceKind") {
					PlayerPrefs.SetString ("rev_love_danceKind", helper.toUpperCase (value));
				}

				// Every line, known kind or not, is added to a "~"-separated history string, and
				// the placeholders are refreshed so later names and descriptions can use the new
				// values.
				PlayerPrefs.SetString ("prestige_love_special_save", PlayerPrefs.GetString ("prestige_love_special_save", string.Empty) + "~" + ele);
				helper.menuRevamp.setPlaceholder ();

			}

			PlayerPrefs.Save ();
		}
	}

	private void setGraphic ()
	{
		// These starting values are replaced straight away; the icon always comes from the
		// LoveIcons folder using upgradeData.Graphic.
		string name = "dummy01";
		string path = "UpgradeIcons/";

		name = upgradeData.Graphic;
		path = "LoveIcons";

		Sprite graphic = helper.loadSprite (path, name);
		image.GetComponent<Image> ().sprite = graphic;
	}


	private void replaceAllPlaceholders ()
	{
		replacedName = helper.menuRevamp.replacePlaceholder (upgradeData.Name);
		replacedDescription = helper.menuRevamp.replacePlaceholder (upgradeData.Description);
	}

	private void setNewBounds ()
	{

		int lowBound = PlayerPrefs.GetInt ("rev_love_lowBound", 1);

		if (upgradeData.Id > lowBound) {
			for (int i = upgradeData.Id - 1; i >= lowBound; i--) {

				if (PlayerPrefs.GetInt ("rev_love_" + i + "_bought", 0) == 1 || i == lowBound) {

					if (i == lowBound) {
						for (int j = upgradeData.Id + 1; j < GDEDataManager.GetAllItems<GDErevWishesUpgradesData> ().Count; j++) {
							if (PlayerPrefs.GetInt ("rev_love_" + j + "_bought", 0) != 1) {

								PlayerPrefs.SetInt ("rev_love_lowBound", j - 1);

								break;
							}
						}

						break;
					}
				} else {
					break;
				}

			}
		}

		int highBound = PlayerPrefs.GetInt ("rev_love_highBound", 1);

		if (upgradeData.Id > highBound) {
			PlayerPrefs.SetInt ("rev_love_highBound", upgradeData.Id);
		}

	}

	/// <summary>
	/// Adds the cost to a carried count and grants at most one +1 to prestige_bonus (default 2) for
	/// each purchase, keeping the remainder. For example, a count of 7 plus a cost of 8 gives 15,
	/// so one bonus is granted and 5 is stored. A cost of 25 starting from 0 grants one bonus and
	/// stores 15.
	/// </summary>
	private void checkForPrestigeReward ()
	{
		int count = PlayerPrefs.GetInt ("rev_love_reward_count", 0) + cost;

		if (count >= 10) {

			PlayerPrefs.SetInt ("prestige_bonus", PlayerPrefs.GetInt ("prestige_bonus", 2) + 1);
			helper.triggerAchievement ("Investor Bonus", "Spent 10 hearts", "Investor bonus + 1%");

			count -= 10;

			helper.prestige.updatePrestigeBonus ();
		}

		PlayerPrefs.SetInt ("rev_love_reward_count", count);
		helper.menuRevamp.setLoveHeader ();
	}

	private void scrollDown ()
	{
		// Forces the layout to update first so that the rebuilt content has its final height. A
		// normalized position of 0 means the bottom.
		Canvas.ForceUpdateCanvases ();
		scrollRect = GameObject.Find ("Scroll View Yourself").GetComponent<ScrollRect> ();
		scrollRect.verticalNormalizedPosition = 0.0f;
	}

	private void checkFriendship ()
	{
		print ("checkFriendship");

		// Runs only while the stored friendship name still equals its default, so the hint, the 2
		// Hearts and the flags are granted once.
		if (PlayerPrefs.GetString ("friendshipJanine", "Miss Melnitz") == "Miss Melnitz") {
			PlayerPrefs.SetString ("friendshipJanine", "Janine");
			print ("Now friends");

			helper.tutorialManager.hint_friendship ();

			helper.setBalanceFlow (2, "Heart");
			helper.flagManager.setFlag ("janine_shop");
			helper.flagManager.setFlag ("more");
		}
	}


	private void checkMarriage ()
	{
		print ("checkMarriage");

		helper.hintReminder.hint_marriage.SetActive (true);
		helper.setBalanceFlow ("love_marriage", 20, "Gold");
		helper.setBalanceFlow (5, "Wheel");

		helper.flagManager.setFlag ("store");
		helper.flagManager.setFlag ("wheel");
	}

	/// <summary>
	/// kind ("first" or "second") is passed to the child dialog so it can pick its texts. The
	/// Heart, Wheel and flag rewards are the same for both.
	/// </summary>
	private void checkChild (string kind)
	{
		print ("checkChild");

		helper.hintReminder.hint_child.SetActive (true);
		helper.hintReminder.hint_child.GetComponent<Dialog_Child> ().setTexts (kind);
		helper.setBalanceFlow (1, "Heart");
		helper.setBalanceFlow (5, "Wheel");

		helper.flagManager.setFlag ("store");
		helper.flagManager.setFlag ("wheel");
	}

	private void checkAchievements ()
	{
		helper.addDebugPrint ("checkAchievements for " + upgradeData.Name);

		if (GameServiceManager.IsInitialized ()) {
			if (upgradeData.Save.Contains ("love_married")) {
				GameServiceManager.UnlockAchievement ("Just Married", null);
			} else if (upgradeData.Save.Contains ("love_birth_child_1")) {
				GameServiceManager.UnlockAchievement ("Proud Father", null);
			}
		}
	}
}
