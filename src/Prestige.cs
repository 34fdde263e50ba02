/*
 * Turns lifetime cash into a pending investor count, shows current, pending and bonus figures in
 * the header, and on a claim moves pending investors into the current total, which sets the
 * percentage multiplier stored on the helper. A normal claim runs from claimNextInvestors through
 * an optional warning dialog and the confirm dialog (or straight to claimNow) into a delayed
 * performReset. performReset snapshots bought items, wipes all PlayerPrefs, calls the refill
 * methods and reloads scene 0. The paid path, claimNow_keepEverything, banks the investors and
 * zeroes lifetime cash without a wipe. Most figures live in PlayerPrefs string keys parsed as
 * doubles, so the methods share state mainly through those keys rather than through fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using GameDataEditor;

public partial class Prestige : MonoBehaviour {

	/// <summary>
	/// Hub for the other managers, balances, sounds and event switches; nearly every method here
	/// reaches through it.
	/// </summary>
	public Helper2 helper;
	
	/// <summary>
	/// Each sum and suffix pair is filled by setHeader from a formatted money string split on
	/// spaces.
	/// </summary>
	public Text text_current_investors_sum;
	public Text text_current_investors_suffix;
	public Text text_next_investors_sum;
	public Text text_next_investors_suffix;
	public Text text_bonus;
	/// <summary>
	/// Each event label is shown only while its event is active and prestige_bonus_event is
	/// positive.
	/// </summary>
	public Text text_bonus_halloween;
	public Text text_bonus_christmas;
	public Text text_bonus_love;
	public Text text_bonus_easter;
	public Text text_bonus_bee;
	public Text text_bonus_icecream;

	/// <summary>
	/// Zeroed by claimNow_keepEverything through helper.prestige.
	/// </summary>
	public double dollarSumLifetime;
	/// <summary>
	/// Pending investors from lifetime cash alone, as last computed by calculateInvestors, without
	/// the extra "plus" amount.
	/// </summary>
	public double investors;
	
	public GameObject towerMenu;
	/// <summary>
	/// Set once checkForFlag has raised the flags, so calculateInvestors stops rechecking on every
	/// call.
	/// </summary>
	private bool showedFlag;
	private bool keepProgress;

	//Prestige
	public List <Transform> allPrestigeUpgradesEntries; 
	public Transform menuContentPrestige;
	/// <summary>
	/// Holds the manager's list at Start, but is replaced by the pruned copy after a bulk purchase.
	/// </summary>
	public List<GDErevPrestigeUpgradesData> allPrestigeUpgrades; 
	/// <summary>
	/// Deep copy that quickBuyPrestige_full walks and removes bought entries from, so pruning never
	/// touches the list it was copied from.
	/// </summary>
	public List<GDErevPrestigeUpgradesData> allPrestigeUpgrades_copy; 
	public GameObject confirmDialog;
	public GameObject confirmDialog_hideButton;
	public GameObject confirmDialog_hideText;
	public GameObject under100Dialog;
	public GameObject moreThan10Dialog;
	private PrestigeEntry currentPrestigeUpgrade;
	private PromoEntry currentPromoUpgrade;
	public GameObject waitDialog;
	public Text text_price;

	//Promotion
	public List <Transform> allPromotionEntries; 
	public Transform menuContentPromo;
	public List<GDErevPromoData> allPromotions; 
	public Dictionary <int, List <GDErevPromoUpgradesData>> allPromoUpgrades;
	public Text text_promoAvailable;
	/// <summary>
	/// Last total (pending plus extra) seen by calculateInvestors; zero means there is no baseline
	/// yet.
	/// </summary>
	private double investors_save;
	/// <summary>
	/// Growth of the pending total since the previous calculateInvestors call; forced to 0 while
	/// there is no baseline.
	/// </summary>
	public double investors_new;

	//Promotion Upgrade
	public GameObject upgrade_dialog;
	public Text text_dialog_title;
	public Text text_dialog_level;
	
	public GameObject upgrade_content;
	public GameObject upgrade_locked;
	public GameObject upgrade_ready;
	public GameObject upgrade_max;
	public Text text_content_title;
	public Text text_content_count;
	public Text text_content_production;
	public Text text_content_campaign;
	public Text text_content_footer;

	public GameObject buyButton_promo;
	public Text text_buyButton_promo;
	public Text text_buyButton_promo_unit;
	
	public GameObject buyButton_gold;
	public Text text_buyButton_gold;

	public PromoEntry currentPromoEntry;

	// Keep Progress --> Prestige
	public List <GDErevWishesUpgradesData> keepWishes = new List<GDErevWishesUpgradesData>();
	public List <GDErevLoveUpgradesData> keepLove = new List<GDErevLoveUpgradesData>();
	public Dictionary <string, int> keepMisc_int = new Dictionary<string, int>();
	public Dictionary <string, string> keepMisc_string = new Dictionary<string, string>();
	public Dictionary <string, float> keepMisc_float = new Dictionary<string, float>();
	public Dictionary <string, double> keepMisc_double = new Dictionary<string, double>();

	// Use this for initialization
	void Start () {
		print ("=================Menu PRESTIGE Start================\n");

		//For header
		setPrestigeHeader ();
		// Runs after the header so both read the same freshly stored investor keys.
		checkForFlag ();

		//For List
		allPrestigeUpgrades = helper.gdeManager.allPrestigeUpgrades;
		// The copy is made before the entries are built, so bulk buying has its own list to prune.
		allPrestigeUpgrades_copy = allPrestigeUpgrades.DeepCopy ();
		getAllPrestigeUpgrades ();
		initializePrestigeUpgrades ();

		//For Promos
		setPromoHeader ();
		// Promotions come straight from the data store, while promo upgrades come from the
		// manager.
		allPromotions = GDEDataManager.GetAllItems<GDErevPromoData>();
		allPromoUpgrades = helper.gdeManager.allPromoUpgrades;
		getAllPromotions ();
		initializePromotions ();
	}

	/// <summary>
	/// Reads the three header figures from PlayerPrefs and hands each to setHeader. Next equals the
	/// computed pending count plus the stored extra. The bonus is a base (default 2) plus the
	/// temporary bonus, and the event bonus is added only when at least one of the six events is
	/// active. Example: base unset, temp 3, event bonus 5 during Christmas gives 2 + 3 + 5 = 10%.
	/// </summary>
	public void setPrestigeHeader() {
		double current_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0")); //actual
		setHeader("current", current_investors);

		double next_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors", "0")) + System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors_plus", "0")); //delta, would reappear after prestige
		setHeader("next", next_investors);

		int prestige_bonus = PlayerPrefs.GetInt("prestige_bonus",2) + PlayerPrefs.GetInt("prestige_bonus_temp",0);
		int prestige_bonus_event = PlayerPrefs.GetInt("prestige_bonus_event",0);
		if(helper.halloweenActive || helper.christmasActive || helper.loveActive || helper.easterActive || helper.beeActive || helper.icecreamActive)
		{
			if(prestige_bonus_event > 0)
			{
				prestige_bonus += prestige_bonus_event;
			}
		}
		setHeader("bonus", prestige_bonus);
	}

	/// <summary>
	/// kind picks the labels to fill; an unknown kind changes nothing.
	/// </summary>
	private void setHeader(string kind, double value)
	{
		if(kind == "current")
		{
			string current_investors = helper.formMoney(value);
			// When formMoney returns two space-separated words, the first goes in the sum and the
			// second in a separate suffix label at the smaller font 20; a single word hides the
			// suffix and uses font 30.
			string[] current_investors_splitted = current_investors.Split(' ');
			text_current_investors_sum.text = current_investors_splitted[0];
			if(current_investors_splitted.Length > 1)
			{
				text_current_investors_suffix.gameObject.SetActive(true);
				text_current_investors_suffix.text = current_investors_splitted[1];
				text_current_investors_sum.fontSize = 20;
			}
			else
			{
				text_current_investors_suffix.gameObject.SetActive(false);
				text_current_investors_sum.fontSize = 30;
			}
		}
		else if(kind == "next")
		{
			string next_investors = helper.formMoney(value);
			string[] next_investors_splitted = next_investors.Split(' ');
			text_next_investors_sum.text = next_investors_splitted[0];
			if(next_investors_splitted.Length > 1)
			{
				text_next_investors_suffix.gameObject.SetActive(true);
				text_next_investors_suffix.text = next_investors_splitted[1];
				text_next_investors_sum.fontSize = 20;
			}
			else
			{
				text_next_investors_suffix.gameObject.SetActive(false);
				text_next_investors_sum.fontSize = 30;
			}
		}
		else if(kind == "bonus")
		{
			// Shows the already summed bonus; each active event then shows the same event amount
			// as its own "+n%" label, so several can be visible at once.
			text_bonus.text = value + "%";
			int prestige_bonus_event = PlayerPrefs.GetInt("prestige_bonus_event",0);

			if(helper.christmasActive && prestige_bonus_event > 0)
			{
				text_bonus_christmas.gameObject.SetActive (true);
				text_bonus_christmas.text = "+" + prestige_bonus_event + "%";
			}
			else
			{
				text_bonus_christmas.gameObject.SetActive (false);
			}

			if(helper.loveActive && prestige_bonus_event > 0)
			{
				text_bonus_love.gameObject.SetActive (true);
				text_bonus_love.text = "+" + prestige_bonus_event + "%";
			}
			else
			{
				text_bonus_love.gameObject.SetActive (false);
			}
			
			if(helper.easterActive && prestige_bonus_event > 0)
			{
				text_bonus_easter.gameObject.SetActive (true);
				text_bonus_easter.text = "+" + prestige_bonus_event + "%";
			}
			else
			{
				text_bonus_easter.gameObject.SetActive (false);
			}

			if(helper.beeActive && prestige_bonus_event > 0)
			{
				text_bonus_bee.gameObject.SetActive (true);
				text_bonus_bee.text = "+" + prestige_bonus_event + "%";
			}
			else
			{
				text_bonus_bee.gameObject.SetActive (false);
			}

			if(helper.icecreamActive && prestige_bonus_event > 0)
			{
				text_bonus_icecream.gameObject.SetActive (true);
				text_bonus_icecream.text = "+" + prestige_bonus_event + "%";
			}
			else
			{
				text_bonus_icecream.gameObject.SetActive (false);
			}

			if(helper.halloweenActive && prestige_bonus_event > 0)
			{
				text_bonus_halloween.gameObject.SetActive (true);
				text_bonus_halloween.text = "+" + prestige_bonus_event + "%";
			}
			else
			{
				text_bonus_halloween.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Pending investors are the cube root of lifetime cash in units of 1e12, rounded. Example:
	/// 8e12 gives 2 and 1e15 gives 10; anything below 1.25e11 rounds to 0. The value is stored, the
	/// header is refreshed, and the flag check repeats until it has fired once.
	/// </summary>
	public void calculateInvestors(double new_lifetime_balance)
	{
		//Lifetime Cash -> Next Investors
		investors = System.Math.Round( 1 * System.Math.Pow(new_lifetime_balance / 1e12, 1d/3d) );
		PlayerPrefs.SetString("prestige_next_investors", investors + "");
		setPrestigeHeader();
		if(!showedFlag) {checkForFlag ();}

		double userIntent = System.Convert.ToDouble (PlayerPrefs.GetString ("prestige_next_investors_plus", "0"));
		// Example: the first call leaves investors_new at 0 and stores 10; a later call with 12
		// pending and no extra gives 12 + 0 - 10 = 2.
		investors_new = investors + userIntent - investors_save;
		if(investors_save == 0)
		{
			investors_new = 0;
		}
		investors_save = investors + userIntent;
	}

	private void checkForFlag()
	{
		double current_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));

		double next_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors", "0")) + System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors_plus", "0"));

		// Flags fire on a first prestige once 50 are pending, or later once the pending count at
		// least equals the current one. Example: 60 current and 60 pending fires; 60 current and
		// 59 pending does not.
		if( (current_investors == 0 && next_investors >= 50) || (current_investors >= 50 && next_investors >= current_investors) )
		{
			helper.flagManager.setFlag("more");
			helper.flagManager.setFlag("investors");
			showedFlag = true;
		}
	}

	/// <summary>
	/// Does nothing while nothing is pending. With 50 or more current investors, fewer pending than
	/// current, and settings_prestige at 0, the warning dialog is shown first. Otherwise a player
	/// without purchase_keepProgress gets the confirm dialog, and one with it claims at once.
	/// </summary>
	public void claimNextInvestors()
	{
		print ("#prestige# Start claimNextInvestors");
		double current_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
		double next_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors", "0")) + System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors_plus", "0"));
		
		if(next_investors > 0) 
		{
			if(current_investors >= 50 && current_investors > next_investors && PlayerPrefs.GetInt("settings_prestige",0) == 0)
			{
				under100Dialog.SetActive (true);
			}
			else
			{
				int annoy_investor_check = PlayerPrefs.GetInt("purchase_keepProgress",0);
				if(annoy_investor_check == 0)
				{
					showConfirmDialog ();
				}
				else
				{
					claimNow ();
				}
			}
		}
	}

	public void showConfirmDialog()
	{
		confirmDialog.SetActive (true);
	}

	/// <summary>
	/// Continues after the warning dialog with the same confirm-or-claim choice as
	/// claimNextInvestors.
	/// </summary>
	public void claimUnder100()
	{
		under100Dialog.SetActive (false);
		int annoy_investor_check = PlayerPrefs.GetInt("purchase_keepProgress",0);
		if(annoy_investor_check == 0)
		{
			showConfirmDialog ();
		}
		else
		{
			claimNow ();
		}		
	}

	/// <summary>
	/// Re-reads the stored figures instead of relying on the caller, adds pending to current, and
	/// clears both pending keys.
	/// </summary>
	public void claimNow()
	{
		print ("#prestige# Start claimNow");
		double current_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
		double next_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors", "0")) + System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors_plus", "0"));
		
		if(next_investors > 0) 
		{
			double sum = current_investors + next_investors;
			PlayerPrefs.SetString("prestige_current_investors", sum + "");
			PlayerPrefs.SetString("prestige_next_investors", "0");
			PlayerPrefs.SetString("prestige_next_investors_plus", "0");

			// Boost multipliers, blueprints, researches and the Easter order are written to
			// storage before the reset runs.
			PlayerPrefs.SetInt("boost_cash_time", helper.coroutineManager.cashMultiplier);
			PlayerPrefs.SetInt("boost_expansion_time", helper.coroutineManager.expansionMultiplier);
			PlayerPrefs.SetInt("boost_vip_time", helper.coroutineManager.vipMultiplier);

			helper.blueprintManager.saveBlueprintsBeforeQuit();
			helper.researchRevamp.saveResearchesBeforeQuit();
			if(helper.easterTime)
			{
				helper.dialogEastEggRewards.saveOrder();
			}
			double oldSum_save = System.Convert.ToDouble(PlayerPrefs.GetString("statistics_prestigeInvestors", "0"));
			double newSum_save = oldSum_save + next_investors;
			PlayerPrefs.SetString ("statistics_prestigeInvestors", newSum_save + "");

			confirmDialog.SetActive (false);
			waitDialog.SetActive (true);
			// The wait dialog is activated first; the reset runs 0.1 s later via Invoke, so the
			// dialog can appear before the wipe and scene reload.
			Invoke ("performReset", 0.1f);
		}
	}

	/// <summary>
	/// The two kind checks are independent, and any other kind does nothing. Gold costs 200: the
	/// balance is checked, debited, a purchase counter is incremented and the claim runs without a
	/// reset; if it is short, the gold dialog is shown. Money needs a connection and only starts
	/// the store purchase; its outcome is not handled here.
	/// </summary>
	public void buyKeepProgress(string kind)
	{
		if(kind == "gold")
		{	
			bool money_was_available = helper.checkBalance(200, "Gold");
			if(money_was_available)
			{
				helper.setBalance ("prestige", -200, "Gold");
				PlayerPrefs.SetInt("gold_keepProgress", PlayerPrefs.GetInt ("gold_keepProgress", 0) + 1);
				helper.analytics.logEvent_gold("keepCitizens", string.Empty);
				claimNow_keepEverything ();
			}
			else
			{
				helper.shopManager.showGoldNeededDialog();
			}
		}
		if(kind == "money")
		{
			if(!helper.internetConnection)
			{
				helper.shopManager.showInternetNeededDialog();
				return;
			}
			
			InAppPurchasing.Purchase ("Permanent Citizens");
			helper.analytics.logEvent_money("clicked","permCitizens",string.Empty);
		}
	}

	/// <summary>
	/// Banks the pending investors and updates the statistic like claimNow, but instead of wiping
	/// storage it zeroes lifetime cash in both the fields and PlayerPrefs.
	/// </summary>
	public void claimNow_keepEverything()
	{
		helper.playSound ("luck");
		
		double current_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
		double next_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors", "0")) + System.Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors_plus", "0"));
		double oldSum_save = System.Convert.ToDouble(PlayerPrefs.GetString("statistics_prestigeInvestors", "0"));
		double newSum_save = oldSum_save + next_investors;
		PlayerPrefs.SetString ("statistics_prestigeInvestors", newSum_save + "");
		
		double sum = current_investors + next_investors;
		PlayerPrefs.SetString("prestige_current_investors", sum + "");
		PlayerPrefs.SetString("prestige_next_investors", "0");
		PlayerPrefs.SetString("prestige_next_investors_plus", "0");
		
		helper.prestige.dollarSumLifetime = 0; 
		helper.dollarSum = 0;
		
		PlayerPrefs.SetString("lifetime_balance", "0");

		// Clearing the baseline makes the next calculateInvestors report a growth of 0 instead of
		// a negative drop.
		helper.prestige.investors_save = 0;
		
		confirmDialog.SetActive (false);

		//Now Performing Prestige with persisting
		helper.prestige.updatePrestigeBonus ();
		helper.updatePrestigeButtons = true;
	}

	/// <summary>
	/// The total bonus is current investors times the bonus percent, and the multiplier is 1 +
	/// total / 100. Example: 50 investors at 2% gives 100, so totalPrestigeBonus becomes 2.0. The
	/// event rule matches setPrestigeHeader.
	/// </summary>
	public void setTotalPrestigeBonus()
	{
		int prestige_bonus = PlayerPrefs.GetInt("prestige_bonus",2) + PlayerPrefs.GetInt("prestige_bonus_temp",0);
		int prestige_bonus_event = PlayerPrefs.GetInt("prestige_bonus_event",0);
		if(helper.halloweenActive || helper.christmasActive || helper.loveActive || helper.easterActive || helper.beeActive || helper.icecreamActive)
		{
			if(prestige_bonus_event > 0)
			{
				prestige_bonus += prestige_bonus_event;
			}
		}
		double current_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
		double totalBonus = current_investors * prestige_bonus;
		PlayerPrefs.SetString ("prestige_total_bonus", totalBonus + "");
		helper.totalPrestigeBonus = (1 + totalBonus/100);
	}

	/// <summary>
	/// Refreshes the header and multiplier, then sets the tower and basement entry flags so those
	/// lists pick up the new multiplier.
	/// </summary>
	public void updatePrestigeBonus()
	{
		setPrestigeHeader ();
		setTotalPrestigeBonus ();

		helper.updateTowerEntries = true;
		helper.updateBasementEntries = true;
	}

	/// <summary>
	/// Coroutine that handles one entry per frame; inactive entries are skipped but still take a
	/// frame.
	/// </summary>
	public IEnumerator updatePrestigeButtons()
	{
		for(int i = 0; i < allPrestigeUpgradesEntries.Count; i++) 
		{
			Transform child = allPrestigeUpgradesEntries[i];

			if(child.gameObject.activeSelf)
			{
				child.GetComponent<PrestigeEntry>().updateBuyButton();
			}
			yield return null;
		}
	}
	

	/// <summary>
	/// Calls quickBuy on each active entry, one per frame, then resets the quick-buy counter and
	/// calls clickQuickBuy.
	/// </summary>
	public IEnumerator quickBuyPrestige()
	{	
		for(int i = 0; i < allPrestigeUpgradesEntries.Count; i++) 
		{
			Transform child = allPrestigeUpgradesEntries[i];
			
			if(child.gameObject.activeSelf)
			{
				child.GetComponent<PrestigeEntry>().quickBuy();
			}
			yield return null;
		}
		helper.uiMenuManager.quickBuyCounter = 0;
		helper.uiMenuManager.clickQuickBuy ();
	}

	/// <summary>
	/// Buys the copied upgrades in list order and stops at the first one that can't be paid for.
	/// With settings_prestige at 0, it also stops at a cost above a fifth of current investors;
	/// example: 100 investors caps a cost at 20. Effects are added up and applied once after the
	/// loop.
	/// </summary>
	public IEnumerator quickBuyPrestige_full()
	{
		print ("#quick# Start quickBuyPrestige_full with " + allPrestigeUpgrades_copy.Count);
		List <GDErevPrestigeUpgradesData> helperList = new List<GDErevPrestigeUpgradesData>();
		int counter = 0;

		float allBoost = 1;
		float loss = 1;
		float bonus = 0;

		for(int i = 0; i < allPrestigeUpgrades_copy.Count; i++) 
		{
			GDErevPrestigeUpgradesData data = allPrestigeUpgrades_copy[i];
			// The cost is scaled by gUpgradeMod before both the balance check and the debit.
			double revenue = System.Double.Parse(data.Cost) * helper.gUpgradeMod;

			// Upgrades already bought are collected so they are removed with the new purchases.
			if(PlayerPrefs.GetInt("rev_prestige_" +data.Name+ "_bought",0) == 1)
			{
				helperList.Add (data);
				continue;
			}

			bool money_was_available = helper.checkBalance(revenue, "Prestige");
			if(money_was_available)
			{
				//Double-check
				if(PlayerPrefs.GetInt("settings_prestige",0) == 0)
				{
					double current_investors = System.Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors", "0"));
					double helper_mustHave = current_investors / 5;
					if(revenue > helper_mustHave)
					{
						break;
					}
				}
				helper.setBalance(-revenue, "Prestige");
				PlayerPrefs.SetInt("rev_prestige_" +data.Name+ "_bought",1);

				float value = System.Single.Parse(data.Value);
				float newLoss = System.Single.Parse(data.Loss, System.Globalization.CultureInfo.InvariantCulture) * helper.gInvestorLossMod;

				// Allboost multiplies, Bonus adds, Base multiplies both boost and loss; any other
				// category is still charged and marked bought but changes none of the three
				// values.
				if(data.Category == "Allboost")
				{
					allBoost *= value;
				}
				else if(data.Category == "Bonus")
				{
					bonus += value;
				}
				else if(data.Category == "Base")
				{
					allBoost *= value;
					loss *= newLoss;
				}

				helperList.Add(data);
				counter++;
			}
			else
			{
				break;
			}
		}

		if(counter > 0)
		{
			helper.playCashSound ();

			print ("#quick# allBoost = " + allBoost);
			print ("#quick# bonus = " + bonus);
			print ("#quick# loss = " + loss);
			// Example: Allboost values 2 and 3 give 6, which multiplies both the rent key and the
			// expansion key by 6 once.
			if(allBoost > 1)
			{
				PlayerPrefs.SetString ("All tower rent", (System.Convert.ToDouble(PlayerPrefs.GetString("All tower rent","1")) * allBoost) + "");
				PlayerPrefs.SetString ("All basement expansion", (System.Convert.ToDouble(PlayerPrefs.GetString("All basement expansion","1")) * allBoost) + "");
			}
			if(bonus > 0)
			{
				// The summed bonus is truncated to an int before it is added to the temporary
				// bonus.
				PlayerPrefs.SetInt("prestige_bonus_temp", PlayerPrefs.GetInt("prestige_bonus_temp",0) + (int) bonus);
			}
			if(loss > 1)
			{
				PlayerPrefs.SetString ("All basement loss growth", (System.Convert.ToDouble(PlayerPrefs.GetString("All basement loss growth","1")) * loss) + "");
				// The basement loss refresh is requested only while settings_baseLoss is 0.
				if(PlayerPrefs.GetInt("settings_baseLoss",0) == 0)
				{
					helper.updateBasementLoss  = true;
				}
			}
			helper.prestige.updatePrestigeBonus ();

			//Remove
			print ("#quick# allPrestigeUpgrades_copy before = " + allPrestigeUpgrades_copy.Count);
			for(int j = 0; j < helperList.Count; j++) 
			{
				allPrestigeUpgrades_copy.Remove (helperList[j]);
			}
			print ("#quick# allPrestigeUpgrades_copy after = " + allPrestigeUpgrades_copy.Count);
			// The pruned copy becomes the live list and is copied again, so the next bulk run
			// again has a separate list; the entries are then rebuilt from it.
			allPrestigeUpgrades = allPrestigeUpgrades_copy;
			allPrestigeUpgrades_copy = allPrestigeUpgrades.DeepCopy ();
			initializePrestigeUpgrades();
		}
		yield return null;
		// The counter is reset after one frame even when nothing was bought.
		helper.uiMenuManager.quickBuyCounter = 0;
	}

	/// <summary>
	/// Clears the cash, balance and expansion keys, refreshes their header values, marks hints and
	/// the tutorial done, and recomputes the bonus without deleting other keys.
	/// </summary>
	private void performReset_keepProgress()
	{
		PlayerPrefs.SetString("lifetime_balance", "0");
		PlayerPrefs.SetString("balance", "0");
		PlayerPrefs.SetString("expansion", "0");
		
		helper.canvasManager.SetHeaderValue("balance");
		helper.canvasManager.SetHeaderValue("expansion");
		
		PlayerPrefs.SetInt("hint_gotAllHints", 1);	//not needed after first start
		PlayerPrefs.SetInt("task_tutorialDone", 1);	//just to be save
		
		updatePrestigeBonus ();

		confirmDialog.SetActive (false);
	}
	
	/// <summary>
	/// The order matters: promos and tasks are saved and the keep lists are filled while
	/// PlayerPrefs still holds data, then everything is deleted and the refill methods run before
	/// the start markers are written.
	/// </summary>
	private void performReset() 
	{
		savePromoBeforeQuit ();
		helper.taskManager.saveTaskDataBeforeQuit ();
		
		/*2nd-STEP save and clean*/
		print("#prestige# Save values");
		resetKeepWishes ();
		resetKeepLove ();
		resetKeepMisc ();

		print("#prestige# Delete remaining");
		PlayerPrefs.DeleteAll();

		/*3rd-STEP restore existing values*/
		print("#prestige# Restore values");
		resetRefillWishes ();
		resetRefillLove ();
		resetRefillMisc ();

		PlayerPrefs.SetInt("firstStart", 2);
		PlayerPrefs.SetInt("hint_gotAllHints", 1);	//not needed after first start
		PlayerPrefs.SetInt("task_tutorialDone", 1);	//just to be save
		
		// Read after DeleteAll, so the count continues from whatever the refill methods wrote
		// back, or starts at 1.
		int users_resets = PlayerPrefs.GetInt("statistics_prestigeRestarts", 0) + 1;
		PlayerPrefs.SetInt ("statistics_prestigeRestarts", users_resets);

		helper.notifyManager.cancelNotification_task ();
		helper.analytics.logEvent_statistics ("used", "prestige", string.Empty);

		Helper2.timeDiff = 0;
		// The time difference is cleared before scene 0 is reloaded.
		Application.LoadLevel (0);
	}

	/// <summary>
	/// Starts a fresh list on each call and keeps each wish whose bought key, built from its Id, is
	/// 1.
	/// </summary>
	private void resetKeepWishes()
	{
		List <GDErevWishesUpgradesData> all_wishes = GDEDataManager.GetAllItems<GDErevWishesUpgradesData>();
		keepWishes = new List<GDErevWishesUpgradesData>();

		for(int i = 0; i < all_wishes.Count; i++) 
		{
			GDErevWishesUpgradesData data = all_wishes[i];
			
			if(PlayerPrefs.GetInt("rev_wishes_" +data.Id+ "_bought",0) == 1)
			{
				keepWishes.Add (data);
			}
		}
		print("#prestige2# Keep " + keepWishes.Count + " of " + all_wishes.Count + " wishes");
	}

	/// <summary>
	/// Like resetKeepWishes, but the bought key uses the lowercased Name.
	/// </summary>
	private void resetKeepLove()
	{
		List <GDErevLoveUpgradesData> all_love = GDEDataManager.GetAllItems<GDErevLoveUpgradesData>();
		keepLove = new List<GDErevLoveUpgradesData>();
		
		for(int i = 0; i < all_love.Count; i++) 
		{
			GDErevLoveUpgradesData data = all_love[i];
			
			if(PlayerPrefs.GetInt("rev_love_" +data.Name.ToLower()+ "_bought",0) == 1)
			{
				keepLove.Add (data);
			}
		}
		print("#prestige2# Keep " + keepLove.Count + " of " + all_love.Count + " love");
	}
}
