/*
 * Runs a timed random event that, while the player is outside a game, opens a menu offering two
 * rewards and grants the one the player clicks. Start and calculateNextAppearance schedule
 * cr_waitForNext after a random wait. When the wait ends, showMenu calls calculateRewards, which
 * draws kinds and amounts through calculateSeparate and the getReward_ helpers, and then setTexts
 * fills the labels. With dice (stored under the "key" preference) or 10 gold, shuffleReward can
 * reorder the digits of a money-like offer through doShuffle. clickButton pays the chosen offer
 * through helper, hides the menu and reschedules; the reward fields are shared state, so
 * calculateRewards must run before setTexts and any shuffle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;
using System;
using DG.Tweening;
using UnityEngine.Purchasing;

public class EventManager : MonoBehaviour {

	/// <summary>
	/// Shared generator for reward rolls. calculateNextAppearance and setTexts replace it with a
	/// new clock-seeded instance; shuffleNumbers, triggerLuckChance and checkDecimalMovement make
	/// their own.
	/// </summary>
	private System.Random rnd = new System.Random();
	/// <summary>
	/// Seconds that cr_waitForNext waits. A natural roll is at least 180, so a value of 1 means the
	/// wait consumed a lucky count.
	/// </summary>
	private int waitSeconds = 0;
	private int reward01_number = 0;
	private int reward02_number = 0;
	/// <summary>
	/// The two offers behind the buttons: a kind string such as "Dollar" or "Gold", plus an amount.
	/// During a double-up, reward02 has the same kind as reward01 and 2× or 3× its value.
	/// </summary>
	private string reward01_kind = string.Empty;
	private string reward02_kind = string.Empty;
	private double reward01_value = 0;
	private double reward02_value = 0;
	/// <summary>
	/// Dice count, reloaded by setTexts from the "key" preference. shuffleReward spends one die per
	/// shuffle and charges 10 gold instead when this is 0.
	/// </summary>
	private double dice = 0;
	/// <summary>
	/// Gathers diagnostic text from the dollar, expansion and investor helpers; setTexts clears it
	/// for each opening.
	/// </summary>
	private string debug = string.Empty;
	/// <summary>
	/// Shuffles used in the current opening. showMenu resets it; shuffleReward refuses at 3 unless
	/// limitlessShuffle is set.
	/// </summary>
	private int limitCounter = 0;
	/// <summary>
	/// Set to true by setTexts when the "Unlimited Shuffles" preference is 1.
	/// </summary>
	private bool limitlessShuffle = false;
	/// <summary>
	/// Read once in Start. While false, calculateRewards rejects every Shuffle-kind draw.
	/// </summary>
	private bool shuffleUnlocked = false;
	/// <summary>
	/// Gate for clickButton: 0 ignores clicks, and it becomes 1 only after cr_setClickDelay has
	/// waited following showMenu.
	/// </summary>
	private int clickDelay = 0;
	private int testCounter = 1;

	/// <summary>
	/// Root of the event menu. Its activeSelf also decides whether cr_waitForNext may open it
	/// again.
	/// </summary>
	public GameObject randomMenu;
	public Text text_quote;
	public Text text_title;
	public Text text_news;
	public Text text_shuffleNumber;
	public Text text_shuffleLimit;
	public Text text_button01;
	public Text text_button02;
	/// <summary>
	/// Shuffle button group. setTexts shows it only when the shuffle upgrade is owned and at least
	/// one offer passes checkShuffleable.
	/// </summary>
	public GameObject shuffleObject;
	/// <summary>
	/// Gold-price marker, active while dice is 0, when a shuffle costs 10 gold instead of a die.
	/// </summary>
	public GameObject shuffleGold;
	/// <summary>
	/// Popup used by showLuckObject for the die refund and Decimal Movement messages.
	/// </summary>
	public GameObject luckObject;
	public Text text_luckText;

	/// <summary>
	/// Panel that presents reward02 as the multiplied copy of reward01; setTexts shows it only when
	/// doubleUp_multiplier &gt; 0.
	/// </summary>
	public GameObject go_doubleUp;
	public Text text_doubleUp_description;
	public Text text_doubleUp_multi1;
	public Text text_doubleUp_multi2;
	/// <summary>
	/// 0 means two independent offers; 2 or 3 means calculateRewards made reward02 a multiplied
	/// copy of reward01. Reset at the start of each calculateRewards.
	/// </summary>
	private int doubleUp_multiplier = 0;

	/// <summary>
	/// Source of game state (balances, seasonal flags, number formatting, sounds) and the target
	/// through which rewards are granted.
	/// </summary>
	public Helper2 helper;
	/// <summary>
	/// Handle of the pending cr_waitForNext, kept so calculateNextAppearance can stop it before
	/// starting a new one.
	/// </summary>
	private IEnumerator coroutine;
	
	// Use this for initialization
	void Start () {
		print ("============== EventManager Start =============");
		// calculateNextAppearance hands this field to StopCoroutine first, so it must already hold
		// an enumerator before that first call.
		coroutine = cr_waitForNext();
		calculateNextAppearance();

		// The shuffle upgrade is read only here. Buying it later in the session does not change
		// which offers calculateRewards accepts.
		if(PlayerPrefs.GetInt("shuffle_Shuffle Event Rewards",0) == 1)
		{
			shuffleUnlocked = true;
		}
		
	}

	/// <summary>
	/// Restarts the event timer. It stops the pending wait and rolls a new one; Next(180, 601)
	/// gives 180–600 seconds inclusive. If a lucky count is stored, it consumes one and shortens
	/// the wait to 1 second. It runs after a claim, a close, a blocked opening, or a failed reward
	/// search.
	/// </summary>
	public void calculateNextAppearance()
	{
		StopCoroutine(coroutine);
		rnd = new System.Random();
		waitSeconds = rnd.Next(180, 601);

		int luckyCount = PlayerPrefs.GetInt("randomEvent_luckyCount",0);
		if(luckyCount > 0)
		{
			luckyCount--;
			PlayerPrefs.SetInt("randomEvent_luckyCount", luckyCount);
			// Example: a stored lucky count of 3 becomes 2 and the menu tries to open after 1
			// second. Each later claim or close repeats this until the count reaches 0.
			waitSeconds = 1;
		}
		helper.addDebugPrint("Time to next random event = " + waitSeconds);
		coroutine = cr_waitForNext();
		StartCoroutine(coroutine);
	}

	/// <summary>
	/// The menu only opens outside a game, when it is not already visible, and after all hints have
	/// been seen. Otherwise it returns a lucky count used for this wait and reschedules.
	/// </summary>
	public IEnumerator cr_waitForNext()
	{
		// The open conditions are checked once, after the full wait. If one fails, a whole new
		// wait starts; the method does not poll.
		yield return new WaitForSeconds(waitSeconds);
		if(helper.ingame == false && randomMenu.activeSelf == false && PlayerPrefs.GetInt("hint_gotAllHints",0) == 1)
		{
			showMenu();
		}
		else
		{
			// Because calculateNextAppearance takes the returned count again at once, a lucky
			// opening that is blocked (for example during a game) retries every second until it
			// can open.
			if(waitSeconds == 1)
				PlayerPrefs.SetInt("randomEvent_luckyCount", PlayerPrefs.GetInt("randomEvent_luckyCount",0) + 1);
			calculateNextAppearance();
		}
		
	}

	/// <summary>
	/// Rewards are drawn before setTexts, which needs them both for the button labels and to decide
	/// whether shuffling is offered.
	/// </summary>
	public void showMenu()
	{
		calculateRewards();
		randomMenu.SetActive(true);
		setTexts();
		limitCounter = 0;
		StartCoroutine(cr_setClickDelay());
	}

	/// <summary>
	/// Each loop draws "kind_value" from calculateSeparate. It accepts a draw only if the value
	/// lies in (0, 9.99999e305) and the kind is unlocked. Kinds the player already holds more than
	/// 30 of (dice, ad skips, wheel spins) pass only with a further random chance. After 40 failed
	/// draws it reschedules the event and returns.
	/// </summary>
	private void calculateRewards()
	{
		doubleUp_multiplier = 0;
		int tryCounter = 0;
		bool found = false;
		while(found == false)
		{
			tryCounter++;
			if(tryCounter > 40)
			{
				print ("emergency while exit");
				calculateNextAppearance();
				return;
			}
			
			string[] separate = calculateSeparate().Split('_');
			reward01_kind = separate[0];
			reward01_value = Convert.ToDouble(separate[1]);
			// The upper bound leaves room for the capped double-up and triple-up values below.
			if(reward01_value > 0 && reward01_value < 9.99999e305)
				found = true;


			if(shuffleUnlocked == false && reward01_kind == "Shuffle")
				found = false;

			if(helper.charger.unlockedBase == 0 && reward01_kind == "Charges")
				found = false;

			if(PlayerPrefs.GetInt("rev_love_friendship with miss melnitz_bought",0) == 0 && reward01_kind == "Friendship")
				found = false;

			if(reward01_kind == "JanineQuestion" && reward01_value == 0)
				found = false;

			if(PlayerPrefs.GetInt("promo_unlocked_count",0) == 0 && reward01_kind == "Promo")
				found = false;

			if(found == true)
			{
				// Example: with 40 dice stored, a Shuffle draw survives only when Next(0,3)
				// returns 0, which is one time in three. A large stock makes the kind rarer but
				// still possible.
				if(reward01_kind == "Shuffle" && Convert.ToDouble( PlayerPrefs.GetString("key","5")) > 30)
				{
					found = (rnd.Next(0,3) == 0);
				}
				else if(reward01_kind == "Adskip" && PlayerPrefs.GetInt("adskips",0) > 30)
				{
					found = (rnd.Next(0,2) == 0);
				}
				else if(reward01_kind == "Wheel" && PlayerPrefs.GetInt("wheelSpinsLeft",3) > 30)
				{
					found = (rnd.Next(0,3) == 0);
				}
				
				if(found == false)
				{
					print ("result for " + reward01_kind + " was true, is now " + found);
				}
			}
				
		}

		// Only kinds outside this list can be multiplied. ×2 happens with chance 1/5. Otherwise ×3
		// happens with chance 1/12, but not for Gold or Heart, which gives 4/5 × 1/12 = 1/15
		// overall.
		if(			reward01_kind != "Adskip" 
				&& 	reward01_kind != "Energy" 
				&& 	reward01_kind != "DailyReward" 
				&& 	reward01_kind != "Charges"
				&& 	reward01_kind != "JanineQuestion")
		{
			if(rnd.Next(0,5) == 0)
			{
				print ("trigger double up");
				doubleUp_multiplier = 2;
				reward02_kind = reward01_kind;

				// Worked ×2 example: Dollar 1000 is above 50, so it becomes 750; it is below a
				// million, so it is truncated to 750, and reward02 is 1500. Wheel 4 becomes (int)3
				// = 3, so reward02 is 6.
				if(reward01_kind == "Shuffle" || reward01_kind == "Wheel")
				{
					reward01_value = (int)(reward01_value * 0.75f);
				}

				if(reward01_value > 50)
				{
					reward01_value *= 0.75f;
				}

				// Only values below a million are truncated to whole numbers; larger ones keep
				// their fraction for formMoney.
				if(reward01_value < 1000000)
				{
					reward01_value = (int)reward01_value;
				}

				// The cap keeps the doubled value at 9.99998e305, inside the accepted range.
				if(reward01_value > 4.99999e305)
				{
					reward01_value = 4.99999e305;
				}

				reward02_value = reward01_value * 2;
				return;
			}
			else if(rnd.Next(0,12) == 0 && reward01_kind != "Gold" && reward01_kind != "Heart")
			{
				print ("trigger tripple up");
				doubleUp_multiplier = 3;
				reward02_kind = reward01_kind;

				// Worked ×3 example: Shuffle 4 becomes (int)2.4 = 2, so reward02 is 6. Dollar 1000
				// becomes 750, so reward02 is 2250.
				if(reward01_kind == "Shuffle" || reward01_kind == "Wheel")
				{
					reward01_value = (int)(reward01_value * 0.6f);
				}

				if(reward01_value > 50)
				{
					reward01_value *= 0.75f;
				}

				if(reward01_value < 1000000)
				{
					reward01_value = (int)reward01_value;
				}

				// The cap keeps the tripled value at 8.99997e305.
				if(reward01_value > 2.99999e305)
				{
					reward01_value = 2.99999e305;
				}

				reward02_value = reward01_value * 3;
				return;
			}
		}

		// The second search also rejects draws that match reward01's kind, so the two buttons
		// always differ. The overstock checks below pass with chance 1/2 for all three kinds,
		// compared with 1/3 for Shuffle and Wheel in the first search.
		tryCounter = 0;
		found = false;
		while(found == false)
		{
			tryCounter++;
			if(tryCounter > 40)
			{
				print ("emergency while exit");
				calculateNextAppearance();
				return;
			}
			
			string[] separate = calculateSeparate().Split('_');
			reward02_kind = separate[0];
			reward02_value = Convert.ToDouble(separate[1]);
			if(reward02_kind != reward01_kind && reward02_value > 0 && reward02_value < 9.99999e305)
				found = true;

			if(shuffleUnlocked == false && reward02_kind == "Shuffle")
				found = false;

			if(helper.charger.unlockedBase == 0 && reward02_kind == "Charges")
				found = false;

			if(PlayerPrefs.GetInt("rev_love_friendship with miss melnitz_bought",0) == 0 && reward02_kind == "Friendship")
				found = false;

			if(reward02_kind == "JanineQuestion" && reward02_value == 0)
				found = false;

			if(PlayerPrefs.GetInt("promo_unlocked_count",0) == 0 && reward02_kind == "Promo")
				found = false;

			if(found == true)
			{
				if(reward02_kind == "Shuffle" && Convert.ToDouble( PlayerPrefs.GetString("key","5")) > 30)
				{
					found = (rnd.Next(0,2) == 0);
				}
				else if(reward02_kind == "Adskip" && PlayerPrefs.GetInt("adskips",0) > 30)
				{
					found = (rnd.Next(0,2) == 0);
				}
				else if(reward02_kind == "Wheel" && PlayerPrefs.GetInt("wheelSpinsLeft",3) > 30)
				{
					found = (rnd.Next(0,2) == 0);
				}
				
				if(found == false)
				{
					print ("result for " + reward02_kind + " was true, is now " + found);
				}
			}
				
		}
		
	}

	/// <summary>
	/// Rolls 0–201 and maps inclusive ranges to kinds. The weights are the range widths out of 202:
	/// Dollar 41, Expansion 40, Investors 20, question minigame 25, Charges 9, and so on. Rolls
	/// 131–154 match no base branch and return an empty kind with value 0, which callers reject
	/// unless a seasonal flag claims part of that range. The result is returned as "kind_value".
	/// </summary>
	private string calculateSeparate()
	{
		string kind = string.Empty;
		double value = 0;

		int random = rnd.Next(0, 202);
		if(between(random,0,40))
		{
			kind = "Dollar";
			value = getReward_dollar();
		}
		else if(between(random,41,80))
		{
			kind = "Expansion";
			value = getReward_expansion();
		}
		else if(between(random,81,100))
		{
			kind = "Investors";
			value = getReward_investors();
		}
		else if(between(random,101,105))
		{
			kind = "Energy";
			value = getReward_energy();
		}
		else if(between(random,106,108))
		{
			kind = "Shuffle";
			value = 3;
		}
		else if(between(random,109,109))
		{
			kind = "Shuffle";
			value = 4;
		}
		else if(between(random,110,118))
		{
			kind = "Charges";
			value = getReward_charges();
		}
		else if(between(random,119,122))
		{
			kind = "Adskip";
			value = 2;
		}
		else if(between(random,123,124))
		{
			kind = "Adskip";
			value = 3;
		}
		else if(between(random,125,125))
		{
			kind = "Adskip";
			value = 4;
		}
		else if(between(random,126,130))
		{
			kind = "Promo";
			value = getReward_promo();
		}
		else if(between(random,155,179))
		{
			kind = "JanineQuestion";
			value = getReward_janineQuestion();
		}
		else if(between(random,180,182))
		{
			kind = "Friendship";
			value = getReward_friendship();
		}
		else if(between(random,183,183))
		{
			kind = "DailyReward";
			value = 1;
		}
		else if(between(random,184,184))
		{
			// Roll 184 gives DailyReward 2 only when Next(0,5) returns 0. Otherwise the kind stays
			// empty and the draw is rejected.
			if(rnd.Next(0,5) == 0)
			{
				kind = "DailyReward";
				value = 2;
			}
			
		}
		else if(between(random,185,188))
		{
			kind = "Wheel";
			value = 2;
		}
		else if(between(random,189,191))
		{
			kind = "Wheel";
			value = 3;
		}
		else if(between(random,192,193))
		{
			kind = "Wheel";
			value = 4;
		}
		else if(between(random,194,194))
		{
			kind = "Gold";
			value = 5;
		}
		else if(between(random,195,197))
		{
			kind = "Gold";
			value = 10;
		}
		else if(between(random,198,198))
		{
			kind = "Gold";
			value = 15;
		}
		else if(between(random,199,199))
		{
			kind = "Gold";
			value = 20;
		}
		else if(between(random,200,201))
		{
			kind = "Heart";
			value = 1;
		}
			
		// The seasonal blocks run after the base chain and only claim rolls 131–147, which the
		// base chain leaves empty. If several flags are on, later blocks overwrite earlier ones on
		// overlapping rolls.
		if(helper.halloweenActive == true)
		{
			if(between(random,131,136))
			{
				kind = "Sweets";
				value = getReward_halloween();
			}
			if(between(random,137,143))
			{
				kind = "PresentBoost";
				value = getReward_presentBoost();
			}
				
		}

		if(helper.christmasActive == true)
		{
			if(between(random,131,134))
			{
				kind = "Cookie";
				value = getReward_cookie();
			}
			if(between(random,135,136))
			{
				kind = "Waffle";
				value = getReward_waffle();
			}
		}

		if(helper.loveActive == true)
		{
			if(between(random,131,134))
			{
				kind = "Letter";
				value = getReward_letter();
			}
			if(between(random,135,136))
			{
				kind = "Candle";
				value = getReward_candles();
			}
			if(between(random,137,143))
			{
				kind = "PresentBoost";
				value = getReward_presentBoost();
			}
		}

		if(helper.easterActive == true)
		{
			if(between(random,131,136))
			{
				kind = "Egg";
				value = getReward_egg();
			}
			if(between(random,137,143))
			{
				kind = "PresentBoost";
				value = getReward_presentBoost();
			}
		}

		if(helper.beeActive == true)
		{
			if(between(random,131,136))
			{
				kind = "Bee";
				value = getReward_bee();
			}
			if(between(random,137,143))
			{
				kind = "PresentBoost";
				value = getReward_presentBoost();
			}
		}

		if(helper.icecreamActive == true)
		{
			if(between(random,131,140))
			{
				// getReward_icecream returns the ice kind and its count as strings; the count is
				// parsed back here.
				string[] info = getReward_icecream();
				kind = info[0];
				value = int.Parse(info[1]);
			}
			if(between(random,141,147))
			{
				kind = "PresentBoost";
				value = getReward_presentBoost();
			}
		}

		// The value's default string form, such as an exponent form for huge amounts, is what
		// calculateRewards parses back.
		return kind + "_" + value;
	}

	/// <summary>
	/// Handler for the shuffle button. It needs a die or 10 gold and is limited to 3 uses per
	/// opening. It shuffles reward 1 if possible; reward 2 is used only when there is no double-up,
	/// because a double-up's reward02 is derived from reward01. One payment can reorder both
	/// offers, because doShuffle(1) chains into reward 2.
	/// </summary>
	public void shuffleReward()
	{
		if(limitCounter >= 3 && limitlessShuffle == false)
			return;

		bool shuffled = false;
		if(dice > 0 || helper.checkBalance(10,"Gold"))
		{
			if(checkShuffleable(1))
			{
				print("Reward 1 is shuffleable: " + reward01_kind);
				StartCoroutine(doShuffle(1));
				shuffled = true;
			}
			else if(doubleUp_multiplier == 0 && checkShuffleable(2))
			{
				print("Reward 2 is shuffleable: " + reward02_kind);
				StartCoroutine(doShuffle(2));
				shuffled = true;
			}
			

			if(shuffled == true)
			{
				if(dice > 0)
				{
					dice--;
					PlayerPrefs.SetString("key", dice + "");
					text_shuffleNumber.text = dice + "";
					helper.shuffleManager.setText();
				}
				else
				{
					helper.setBalance("dice_skip",-10,"Gold");
				}

				
				// After the last die is spent, the UI switches to gold pricing and hides the
				// count.
				if(dice == 0)
				{
					shuffleGold.SetActive(true);
					text_shuffleNumber.text = string.Empty;
				}
				else
				{
					shuffleGold.SetActive(false);
				}

			
				if(limitlessShuffle == false)
				{
					limitCounter++;
					text_shuffleLimit.text = limitCounter + "/3";
				}
				// The luck roll comes after the spend, so a refund gives back the die just used.
				triggerLuckChance();

				if(helper.taskManagerReal.currentTask.kind.StartsWith("shuffle"))
					helper.taskManagerReal.progressTask(1);

				helper.analytics.logEvent_statistics("used", "shuffle", string.Empty);

				helper.googleManager.achievement_shuffle();
				helper.flagManager.removeFlag("shuffleButton");
			}
			
		}

		
	}

	/// <summary>
	/// Only Dollar, Expansion, Investors and Promo can be shuffled. The formatted amount must also
	/// have at least two characters before its first space, since a single digit has nothing to
	/// reorder. For example, "7" gives false and "12" gives true.
	/// </summary>
	private bool checkShuffleable(int button)
	{
		string kind = reward01_kind;
		double value = reward01_value;
		if(button == 2)
			kind = reward02_kind;
		if(button == 2)
			value = reward02_value;

		string valueString = helper.formMoney(value);
		string value_min = string.Empty;
		if(valueString.Contains(" "))
		{
			value_min = valueString.Split(' ')[0];
		}
		else
		{
			value_min = valueString;
		}
			
		
		List<string> shuffleable = new List<string>{ 	"Dollar",
														"Expansion",
														"Investors",
														"Promo"};
		if(shuffleable.Contains(kind) == false)
		{
			return false;
		}

		if(value_min.Length <= 1)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Coroutine that animates the shuffle. It strips group separators from the formatted amount
	/// and keeps the part before the first space. It records the decimal point's index in shifter
	/// and removes the point. It then runs ten rounds that each reorder those same digits and
	/// display them; only the last round's number becomes the new value.
	/// </summary>
	private IEnumerator doShuffle(int button)
	{
		helper.playSound("shuffle");
		PlayerPrefs.SetInt("statistics_shuffles",PlayerPrefs.GetInt("statistics_shuffles",0)+1);
		int shifter = 0;
		string kind = reward01_kind;
		double value = reward01_value;
		if(button == 2)
			kind = reward02_kind;
		if(button == 2)
			value = reward02_value;

		// Removing the culture's group separator leaves only digits, the point and any suffix, so
		// the digits can be shuffled and parsed.
		string moneyString = helper.formMoney(value).Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator, string.Empty);
		string min = string.Empty;
		if(moneyString.Contains(" "))
		{
			min = moneyString.Split(' ')[0];
		}
		else
		{
			min = moneyString;
		}
		
		string factor = string.Empty;
		if(min.Contains("."))
		{
			shifter = min.IndexOf(".");
			min = min.Replace(".",string.Empty);
			if(moneyString.Contains(" "))
				factor = value.ToString().Substring(min.Length);
		}	
		else
		{
			if(moneyString.Contains(" "))
				factor = value.ToString().Substring(min.Length);
		}

		double reward_intermidiate = 0;
		for(int i = 0; i < 10; i++)
		{
			string r_shuffle = shuffleNumbers(min);
			// For values whose raw string uses exponent notation and that had a decimal point, a
			// decimal separator goes after the first shuffled digit, so the joined text parses as
			// a mantissa with an exponent.
			if(shifter > 0 && value.ToString().Contains("E"))
			{
				r_shuffle = r_shuffle.Insert(1,System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
			}
			reward_intermidiate = double.Parse(r_shuffle + factor);
			if(button == 1){
				text_button01.text = getButtonText(kind,reward_intermidiate);
			}
			if(button == 2){
				text_button02.text = getButtonText(kind,reward_intermidiate);
			}
			
			// Each round waits helper.opt_delay_005, so the button text visibly flickers through
			// ten orderings.
			yield return helper.opt_delay_005;
		}
		
		// Decimal Movement applies only to exponent-form results. When checkDecimalMovement
		// approves, the exponent is raised by one; for example "3.21E+20" becomes "3.21E+21", ten
		// times larger.
		if(reward_intermidiate.ToString().Contains("E"))
		{
			if(checkDecimalMovement(reward_intermidiate))
			{
				string[] splitted = reward_intermidiate.ToString().Split('+');
				int secondpart = int.Parse(splitted[1])+1;
				reward_intermidiate = double.Parse(splitted[0] + "+" + secondpart);
				if(button == 1){
					text_button01.text = getButtonText(kind,reward_intermidiate);
				}
				if(button == 2){
					text_button02.text = getButtonText(kind,reward_intermidiate);
				}
			}
		}
		
		
		if(button == 1)
			reward01_value = reward_intermidiate;
		if(button == 2)
			reward02_value = reward_intermidiate;

		// In a double-up, reward02 is recomputed from the new reward01. It is capped at
		// 9.99999e305 once the product would pass it (above 4.99999e305 for ×2, 3.33333e305 for
		// ×3). With no double-up, reward 2 is shuffled next if it qualifies.
		if(button == 1)
		{
			if(doubleUp_multiplier == 2)
			{
				if(reward01_value > 4.99999e305)
				{
					reward02_value = 9.99999e305;
				}
				else
				{
					reward02_value = reward01_value * 2;
				}
				
				text_doubleUp_description.text = getButtonText(reward02_kind,reward02_value);
			}
			else if(doubleUp_multiplier == 3)
			{
				if(reward01_value > 3.33333e305)
				{
					reward02_value = 9.99999e305;
				}
				else
				{
					reward02_value = reward01_value * 3;
				}
				text_doubleUp_description.text = getButtonText(reward02_kind,reward02_value);
			}
			else if(checkShuffleable(2))
			{
				StartCoroutine(doShuffle(2));
			}
		}
		
		
	}

	/// <summary>
	/// Fisher–Yates shuffle of the characters using a fresh clock-seeded generator. Leading zeros
	/// are then rotated to the end, so the digit count is kept. Example: "0054" becomes "0540" and
	/// then "5400".
	/// </summary>
	private string shuffleNumbers(string numbers)
	{
		char[] array = numbers.ToCharArray();
		System.Random rng = new System.Random();
		int n = array.Length;
		while (n > 1) 
		{
			n--;
			int k = rng.Next(n + 1);
			char value = array[k];
			array[k] = array[n];
			array[n] = value;
		}
		
		string reassemble = new string(array);
		while(reassemble.StartsWith("0"))
		{
			reassemble = reassemble.Substring(1) + "0";
		}
		
		return reassemble;
	}

	/// <summary>
	/// Next(0,101) yields 0–100, so luck &lt;= 8 succeeds on 9 of 101 values, about 8.9%. With the
	/// second upgrade, luck &lt;= 15 succeeds on 16 of 101. A success refunds one die and saves the
	/// count.
	/// </summary>
	private void triggerLuckChance()
	{
		int chance = 0;
		if(PlayerPrefs.GetInt("shuffle_Luck Chance",0) == 1)
		{
			chance = 8;
			if(PlayerPrefs.GetInt("shuffle_Luck Chance II",0) == 1)
			{
				chance = 15;
			}

			System.Random rnd_luck = new System.Random();
			int luck = rnd_luck.Next(0,101);
			if(luck <= chance)
			{
				helper.playSound("luck");
				showLuckObject("Got your dice back");
				dice++;
				PlayerPrefs.SetString("key", dice + "");
				text_shuffleNumber.text = dice + "";
				helper.shuffleManager.setText();

				if(dice == 0)
				{
					shuffleGold.SetActive(true);
					text_shuffleNumber.text = string.Empty;
				}
				else
				{
					shuffleGold.SetActive(false);
				}
			}
		}

	}
	/// <summary>
	/// Shakes the popup's scale for 0.2 s. When the tween completes, it restores scale 1 and starts
	/// hideLuckObject, which waits 1.5 s, shakes again and then deactivates the popup.
	/// </summary>
	private void showLuckObject(string kind)
	{
		luckObject.SetActive(true);
		text_luckText.text = kind;
		luckObject.transform.DOShakeScale(0.2f,0.3f,1,1).OnComplete(() => 
		{
			luckObject.transform.localScale = new Vector3(1,1,1);
			StartCoroutine(hideLuckObject());
		}
		);
		
	}

	private IEnumerator hideLuckObject()
	{
		yield return new WaitForSeconds(1.5f);
		luckObject.transform.DOShakeScale(0.2f,0.3f,1,1).OnComplete(() => 
		{
			luckObject.transform.localScale = new Vector3(1,1,1);
			luckObject.SetActive(false);
		}
		);
		
	}

	/// <summary>
	/// Reads the exponent after '+'. Exponents where (e − 2) is divisible by 3 (2, 5, …, 20, 23)
	/// are never moved. Otherwise it succeeds on luck &lt;= 2 (3 of 101 values), or luck &lt;= 4 (5
	/// of 101) with the second upgrade, and shows the popup.
	/// </summary>
	private bool checkDecimalMovement(double value)
	{
		int onlyExponent = int.Parse(value.ToString().Split('+')[1]);
		if((onlyExponent - 2) % 3 == 0)
		{
			return false;
		}

		int chance = 0;
		if(PlayerPrefs.GetInt("shuffle_Decimal Movement",0) == 1)
		{
			chance = 2;
			if(PlayerPrefs.GetInt("shuffle_Decimal Movement II",0) == 1)
			{
				chance = 4;
			}

			System.Random rnd_dm = new System.Random();
			int luck = rnd_dm.Next(0,101);
			if(luck <= chance)
			{
				helper.playSound("luck");
				showLuckObject("Decimal Movement");
				return true;
				
			}
		}
	
		return false;
	}



	/// <summary>
	/// Inclusive at both ends, so between(x, 109, 109) matches only 109.
	/// </summary>
	private bool between(int v, int l, int h)
	{
		if(v >= l && v <= h)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// With income, the reward is 300–2399 seconds' worth of the current balance per second; for
	/// example 50/s × 1000 = 50000. With no income, it is 10%–80.99% of the current balance
	/// (Next(1000,8100)/10000). The result is rounded.
	/// </summary>
	private double getReward_dollar()
	{
		double reward = 0;
		double balancePerSecond = helper.tower.currentBalancePerSecond;
		int number = 0;
		if(balancePerSecond > 0)
		{
			number = rnd.Next(300, 2400);
			reward = number * balancePerSecond;
			debug += " Debug: number = " + number + ", balancePerSecond = " + balancePerSecond;
		}
		else
		{
			double balance = helper.dataManager.balance;
			float random = rnd.Next(1000,8100)/10000f;
			reward = random * balance;
			debug += " Debug: number = " + random + ", balance = " + balance;
		}

		return Math.Round(reward);
	}

	/// <summary>
	/// 300–1199 seconds of expansion income. Results below 5 are replaced by 5–9, so a player with
	/// no expansion income still gets a positive amount.
	/// </summary>
	private double getReward_expansion()
	{
		double reward = 0;
		double expansionPerSecond = helper.tower.currentExpansionPerSecond;
		int number = rnd.Next(300, 1200);
		reward = number * expansionPerSecond;
		if(reward < 5)
		{
			reward = rnd.Next(5, 10);
		}
		debug += " Debug: number = " + number + ", expansionPerSecond = " + expansionPerSecond;
		return Math.Round(reward);
	}

	/// <summary>
	/// Total is current investors plus both "next" preferences, each stored as a string. The reward
	/// is 1%–10.99% of it; for example total 2000 × 0.05 gives 100. Results below 10 become 8–15.
	/// </summary>
	private double getReward_investors()
	{
		double reward = 0;
		double current = Convert.ToDouble(PlayerPrefs.GetString("prestige_current_investors","0"));
		double next = Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors","0")) + Convert.ToDouble(PlayerPrefs.GetString("prestige_next_investors_plus","0"));
		double total = current + next;

		float random = rnd.Next(100,1100)/10000f;
		reward = Math.Round(random * total);
		if(reward < 10)
		{
			reward = rnd.Next(8, 16);
		}
		debug += " Debug: number = " + random + ", investors = " + total;
		return Math.Round(reward);
	}

	/// <summary>
	/// Refill amount is 5 + know-how bonus − energy left; for example bonus 2 with 3 left gives 4.
	/// Full energy gives 0, so callers reject Energy until some has been used.
	/// </summary>
	private double getReward_energy()
	{
		int energyLeft = PlayerPrefs.GetInt("buildings_left",helper.gEnergy + PlayerPrefs.GetInt("knowhow_energy",0));
		int energyRefilled = 5 + PlayerPrefs.GetInt("knowhow_energy",0) - energyLeft;
		
		return energyRefilled;
	}

	/// <summary>
	/// Left is the room under the charge maximum. Below 3 it returns 0, which callers reject. The
	/// upper bound is 3 + left/6, /4, /3 or /2, chosen with weights 3:3:2:2, and Next excludes that
	/// bound. Example: left 12 with div 9 gives 3–8. When left/6 is 0, Next(3,3) returns 3.
	/// </summary>
	private double getReward_charges()
	{
		int available = helper.charger.charges_available;
		int used = helper.charger.charges_used;
		int max = helper.charger.charges_max;
		int left = max - (available + used);

		int low = 3;
		int high = 0;

		if(left < low)
		{
			return 0;
		}

		int div = rnd.Next(1,11);
		if(between(div,1,3))
			high = low + (left/6);
		if(between(div,4,6))
			high = low + (left/4);
		if(between(div,7,8))
			high = low + (left/3);
		if(between(div,9,10))
			high = low + (left/2);

		int reward = rnd.Next(low, high);
		if(reward > left)
		{
			reward = left;
		}
		return reward;
	}

	/// <summary>
	/// Uses the promo entry at index promoUnlocked − 1 from the GDE item list. The percentage band
	/// comes from Next(0,11): 4/11 give 30–44%, 3/11 give 45–59%, 3/11 give 60–79%, and 1/11 gives
	/// 80–99%. Example: cost 1000 at 50% gives 500 (integer division). With promo material owned,
	/// that is scaled by alpha/2 (×1 at the default 2). Finally 0–99 is added.
	/// </summary>
	private double getReward_promo()
	{
		int promoUnlocked = PlayerPrefs.GetInt("promo_unlocked_count",0);
        if(promoUnlocked == 0)
        {
            return 0;
        }
        GDErevPromoData currentRev = GDEDataManager.GetAllItems<GDErevPromoData>()[promoUnlocked - 1];

		int highLow = rnd.Next(0,11);
		int percent = 1;
		if(highLow < 4)
			percent = rnd.Next(30,45);
		else if(highLow < 7)
			percent = rnd.Next(45,60);
		else if(highLow < 10)
			percent = rnd.Next(60,80);
		else
			percent = rnd.Next(80,100);

		int reward = currentRev.cost * percent / 100;
		int promoMaterial = PlayerPrefs.GetInt("birds_promoMaterial",0);
		float alpha = PlayerPrefs.GetFloat("birds_modifier",2f);
		if(promoMaterial == 1)
		{
			reward = (int)(reward * (alpha/2));
		}

		reward += rnd.Next(0,100);
		print("getReward_promo for " + promoUnlocked + " and highLow " + highLow + " with " + percent + "% = " + reward);

		return reward;
	}

	/// <summary>
	/// Tiered by a stored progress counter; Next excludes each upper bound. Below 20 it returns 0,
	/// so callers reject Cookie until that threshold is reached.
	/// </summary>
	private double getReward_cookie()
	{
		int reward = 0;
		int lastPart = PlayerPrefs.GetInt("event_christmas_santaHappiness",0);
		if(lastPart < 20)
		{
			reward = 0;
		}
		else if(lastPart < 50)
		{
			reward = rnd.Next(4, 10);
		}
		else if(lastPart < 100)
		{
			reward = rnd.Next(8, 20);
		}
		else if(lastPart < 250)
		{
			reward = rnd.Next(12, 40);
		}
		else if(lastPart < 500)
		{
			reward = rnd.Next(16, 70);
		}
		else if(lastPart < 1000)
		{
			reward = rnd.Next(20, 100);
		}
		else if(lastPart < 2500)
		{
			reward = rnd.Next(30, 130);
		}
		else if(lastPart < 5000)
		{
			reward = rnd.Next(40, 160);
		}
		else if(lastPart < 10000)
		{
			reward = rnd.Next(50, 190);
		}
		else if(lastPart < 20000)
		{
			reward = rnd.Next(60, 220);
		}
		else if(lastPart < 40000)
		{
			reward = rnd.Next(70, 220);
		}
		else if(lastPart < 80000)
		{
			reward = rnd.Next(80, 220);
		}
		else{
			reward = rnd.Next(100, 251);
		}

		return reward;
	}

	/// <summary>
	/// Waffles need a counter of at least 100 and range from 1 up to 5 at the top tier.
	/// </summary>
	private double getReward_waffle()
	{
		int reward = 0;
		int lastPart = PlayerPrefs.GetInt("event_christmas_santaHappiness",0);
		if(lastPart < 100)
		{
			reward = 0;
		}
		else if(lastPart < 1000)
		{
			reward = 1;
		}
		else if(lastPart < 10000)
		{
			reward = rnd.Next(1, 3);
		}
		else if(lastPart < 40000)
		{
			reward = rnd.Next(2, 4);
		}
		else{
			reward = rnd.Next(3, 6);
		}

		return reward;
	}

	/// <summary>
	/// Same tier thresholds as cookies but driven by the love-event counter, with lower caps above
	/// 500.
	/// </summary>
	private double getReward_letter()
	{
		int reward = 0;
		int lastPart = PlayerPrefs.GetInt("event_love_coupleLove",0);
		if(lastPart < 20)
		{
			reward = 0;
		}
		else if(lastPart < 50)
		{
			reward = rnd.Next(4, 10);
		}
		else if(lastPart < 100)
		{
			reward = rnd.Next(8, 20);
		}
		else if(lastPart < 250)
		{
			reward = rnd.Next(12, 40);
		}
		else if(lastPart < 500)
		{
			reward = rnd.Next(16, 70);
		}
		else if(lastPart < 1000)
		{
			reward = rnd.Next(20, 80);
		}
		else if(lastPart < 2500)
		{
			reward = rnd.Next(30, 90);
		}
		else if(lastPart < 5000)
		{
			reward = rnd.Next(40, 100);
		}
		else if(lastPart < 10000)
		{
			reward = rnd.Next(50, 120);
		}
		else if(lastPart < 20000)
		{
			reward = rnd.Next(60, 140);
		}
		else if(lastPart < 40000)
		{
			reward = rnd.Next(70, 160);
		}
		else if(lastPart < 80000)
		{
			reward = rnd.Next(80, 180);
		}
		else{
			reward = rnd.Next(100, 220);
		}

		return reward;
	}

	/// <summary>
	/// Candle amounts use the love-event counter with the same thresholds; returns 0 below 20.
	/// </summary>
	private double getReward_candles()
	{
		int reward = 0;
		int lastPart = PlayerPrefs.GetInt("event_love_coupleLove",0);
		if(lastPart < 20)
		{
			reward = 0;
		}
		else if(lastPart < 50)
		{
			reward = rnd.Next(2, 5);
		}
		else if(lastPart < 100)
		{
			reward = rnd.Next(4, 10);
		}
		else if(lastPart < 250)
		{
			reward = rnd.Next(6, 20);
		}
		else if(lastPart < 500)
		{
			reward = rnd.Next(8, 25);
		}
		else if(lastPart < 1000)
		{
			reward = rnd.Next(10, 30);
		}
		else if(lastPart < 2500)
		{
			reward = rnd.Next(15, 35);
		}
		else if(lastPart < 5000)
		{
			reward = rnd.Next(20, 40);
		}
		else if(lastPart < 10000)
		{
			reward = rnd.Next(25, 45);
		}
		else if(lastPart < 20000)
		{
			reward = rnd.Next(30, 50);
		}
		else if(lastPart < 40000)
		{
			reward = rnd.Next(35, 55);
		}
		else if(lastPart < 80000)
		{
			reward = rnd.Next(40, 60);
		}
		else{
			reward = rnd.Next(50, 80);
		}

		return reward;
	}

	/// <summary>
	/// Each active season's block overwrites reward, so if several flags are set the last one
	/// checked (halloween) decides. Returns 0 when none of these four flags is set.
	/// </summary>
	double getReward_presentBoost()
	{
		int reward = 0;
		if(helper.loveActive == true)
		{
			int lastPart = PlayerPrefs.GetInt("event_love_coupleLove",0);
			if(lastPart < 500)
			{
				reward = rnd.Next(25, 60);
			}
			else if(lastPart < 5000)
			{
				reward = rnd.Next(50, 80);
			}
			else if(lastPart < 50000)
			{
				reward = rnd.Next(75, 120);
			}
			else if(lastPart < 150000)
			{
				reward = rnd.Next(75, 140);
			}
			else{
				reward = rnd.Next(100, 200);
			}
		}
		
		if(helper.easterActive == true)
		{
			int lastPart = PlayerPrefs.GetInt("event_easter_eggPoints",0);
			if(lastPart < 500)
			{
				reward = rnd.Next(25, 60);
			}
			else if(lastPart < 5000)
			{
				reward = rnd.Next(50, 80);
			}
			else if(lastPart < 50000)
			{
				reward = rnd.Next(75, 120);
			}
			else if(lastPart < 150000)
			{
				reward = rnd.Next(75, 140);
			}
			else if(lastPart < 250000)
			{
				reward = rnd.Next(90, 150);
			}
			else{
				reward = rnd.Next(100, 200);
			}
		}

		if(helper.beeActive == true)
		{
			int lastPart = PlayerPrefs.GetInt("event_bee_honey",0);
			if(lastPart < 500)
			{
				reward = rnd.Next(25, 60);
			}
			else if(lastPart < 5000)
			{
				reward = rnd.Next(50, 80);
			}
			else if(lastPart < 50000)
			{
				reward = rnd.Next(75, 120);
			}
			else if(lastPart < 100000)
			{
				reward = rnd.Next(75, 140);
			}
			else if(lastPart < 200000)
			{
				reward = rnd.Next(90, 150);
			}
			else{
				reward = rnd.Next(100, 200);
			}
		}
		
		if(helper.halloweenActive == true)
		{
			int lastPart = PlayerPrefs.GetInt("event_hw_kids",0);
			if(lastPart < 8)
			{
				reward = rnd.Next(25, 60);
			}
			else if(lastPart < 20)
			{
				reward = rnd.Next(50, 80);
			}
			else if(lastPart < 50)
			{
				reward = rnd.Next(75, 120);
			}
			else if(lastPart < 100)
			{
				reward = rnd.Next(75, 140);
			}
			else{
				reward = rnd.Next(100, 200);
			}
		}

		return reward;
	}

	/// <summary>
	/// Tiered draw scaled up by the stored egg percentage; for example 40 with a stage of 25 gives
	/// (int)(40 × 1.25) = 50.
	/// </summary>
	double getReward_egg()
	{
		int reward = 0;
		int lastPart = PlayerPrefs.GetInt("event_easter_eggPoints",0);
		if(lastPart < 50)
		{
			reward = 0;
		}
		else if(lastPart < 500)
		{
			reward = rnd.Next(10, 50);
		}
		else if (lastPart < 5000)
		{
			reward = rnd.Next(25, 80);
		}
		else if(lastPart < 15000)
		{
			reward = rnd.Next(40, 100);
		}
		else if(lastPart < 50000)
		{
			reward = rnd.Next(80, 200);
		}
		else if(lastPart < 150000)
		{
			reward = rnd.Next(100, 300);
		}
		else if(lastPart < 250000)
		{
			reward = rnd.Next(120, 350);
		}
		else
		{
			reward = rnd.Next(150, 400);
		}
		
		int eggPercentStage = PlayerPrefs.GetInt("event_easter_eggPercentage",0);
		reward = (int)(reward * ((100+eggPercentStage)/100f));
		return reward;
	}

	/// <summary>
	/// Returns 0 below 150 honey, so Bee offers only appear after that.
	/// </summary>
	double getReward_bee()
	{
		int reward = 0;
		int lastPart = PlayerPrefs.GetInt("event_bee_honey",0);
		if(lastPart < 150)
		{
			reward = 0;
		}
		else if(lastPart < 500)
		{
			reward = rnd.Next(10, 50);
		}
		else if (lastPart < 2500)
		{
			reward = rnd.Next(25, 80);
		}
		else if(lastPart < 10000)
		{
			reward = rnd.Next(40, 100);
		}
		else if(lastPart < 25000)
		{
			reward = rnd.Next(80, 200);
		}
		else if(lastPart < 75000)
		{
			reward = rnd.Next(100, 250);
		}
		else{
			reward = rnd.Next(150, 300);
		}

		return reward;
	}

	/// <summary>
	/// Halloween tiers use small kid counts (5, 10, 30, …) rather than large point totals.
	/// </summary>
	double getReward_halloween()
	{
		int reward = 0;
		int lastPart = PlayerPrefs.GetInt("event_hw_kids",0);
		if(lastPart < 5)
		{
			reward = 0;
		}
		else if(lastPart < 10)
		{
			reward = rnd.Next(15, 30);
		}
		else if(lastPart < 30)
		{
			reward = rnd.Next(30, 60);
		}
		else if(lastPart < 50)
		{
			reward = rnd.Next(45, 90);
		}
		else if(lastPart < 70)
		{
			reward = rnd.Next(60, 120);
		}
		else if(lastPart < 100)
		{
			reward = rnd.Next(75, 150);
		}
		else{
			reward = rnd.Next(90, 180);
		}

		return reward;
	}

	private string[] getReward_icecream()
	{
		string[] kind = {string.Empty, string.Empty};
		string reward_kind = string.Empty;
		int reward = 0;

		// Three base flavours plus one for each active extra. The table width grows with that
		// count (100, 135, 160, 175). Weights are A 45, B 35, C 20, E 35, F 25, G 15.
		int unlocked = 3 + helper.dialogIceScoopRewards.iceE_active + helper.dialogIceScoopRewards.iceF_active + helper.dialogIceScoopRewards.iceG_active;
		if(unlocked == 3)
		{
			int random = rnd.Next(0,100);
				 if(random < 45) reward_kind = "IceA";
			else if(random < 80) reward_kind = "IceB";
			else if(random < 100)reward_kind = "IceC";
		}

		if(unlocked == 4)
		{
			int random = rnd.Next(0,135);
				 if(random < 45) reward_kind = "IceA";
			else if(random < 80) reward_kind = "IceB";
			else if(random < 100)reward_kind = "IceC";
			else if(random < 135)reward_kind = "IceE";
		}

		if(unlocked == 5)
		{
			int random = rnd.Next(0,160);
				 if(random < 45) reward_kind = "IceA";
			else if(random < 80) reward_kind = "IceB";
			else if(random < 100)reward_kind = "IceC";
			else if(random < 135)reward_kind = "IceE";
			else if(random < 160)reward_kind = "IceF";
		}

		if(unlocked == 6)
		{
			int random = rnd.Next(0,175);
				 if(random < 45) reward_kind = "IceA";
			else if(random < 80) reward_kind = "IceB";
			else if(random < 100)reward_kind = "IceC";
			else if(random < 135)reward_kind = "IceE";
			else if(random < 160)reward_kind = "IceF";
			else if(random < 175)reward_kind = "IceG";
		}

		// Amount is a roll times (flavour counter + 1) / 10 in integer math; for example roll 80
		// with counter 2 gives 80 × 3 / 10 = 24. Results below 5 are raised to 5.
		if(reward_kind == "IceA")
		{
			reward = rnd.Next(60,110) * (PlayerPrefs.GetInt("event_icecream_iceA_counter",0) + 1) / 10;
		}

		if(reward_kind == "IceB")
		{
			reward = rnd.Next(50,100) * (PlayerPrefs.GetInt("event_icecream_iceB_counter",0) + 1)/ 10;
		}

		if(reward_kind == "IceC")
		{
			reward = rnd.Next(40,90) * (PlayerPrefs.GetInt("event_icecream_iceC_counter",0) + 1) / 10;
		}

		if(reward_kind == "IceE")
		{
			reward = rnd.Next(60,90) * (PlayerPrefs.GetInt("event_icecream_iceE_counter",0) + 1) / 10;
		}

		if(reward_kind == "IceF")
		{
			reward = rnd.Next(45,80) * (PlayerPrefs.GetInt("event_icecream_iceF_counter",0) + 1) / 10;
		}

		if(reward_kind == "IceG")
		{
			reward = rnd.Next(30,70) * (PlayerPrefs.GetInt("event_icecream_iceG_counter",0) + 1) / 10;
		}

		if(reward < 5)
		{
			reward = 5;
		}

		kind[0] = reward_kind;
		kind[1] = reward + "";

		return kind;
	}

	private double getReward_speedups()
	{
		int amount = PlayerPrefs.GetInt("speedUp_max_number",100);
		int random = rnd.Next(3,7);

		double reward = amount * random;

		return reward;
	}

	/// <summary>
	/// Next(0,99) yields 0–98, so the last band (&lt;99) covers only 97–98, which is 2 of 99.
	/// Example: growth 50 at 0.4 gives 20. The result is at least 1.
	/// </summary>
	private double getReward_friendship()
	{
		float percentage = 0;
		int random = rnd.Next(0,99);
		if(random < 40)
		{
			percentage = 0.2f;
		}
		else if(random < 60)
		{
			percentage = 0.4f;
		} 
		else if(random < 75)
		{
			percentage = 0.6f;
		}
		else if(random < 85)
		{
			percentage = 0.7f;
		}
		else if(random < 90)
		{
			percentage = 0.8f;
		}
		else if(random < 94)
		{
			percentage = 0.9f;
		}
		else if(random < 97)
		{
			percentage = 0.95f;
		}
		else if(random < 99)
		{
			percentage = 1.0f;
		}

		double reward = (int)(helper.friendshipGrowth * percentage);
		if(reward < 1)
		{
			reward = 1;
		}

		return reward;
	}

	/// <summary>
	/// Returns 1 only when the question count is at least 3 and fewer than 2 questions are ready.
	/// Otherwise it returns 0, and callers reject the draw.
	/// </summary>
	private int getReward_janineQuestion()
	{
		int count = PlayerPrefs.GetInt("janine_question_count",0);
        int ready = PlayerPrefs.GetInt("janine_question_ready",0);
        if(count < 3)
        {
            return 0;
        }
		else if (ready >= 2)
		{
			return 0;
		}
		
        return 1;
	}

	
	private void setTexts()
	{
		rnd = new System.Random();
		// The Next bounds (4 and 10) must match the array lengths if entries are added or removed.
		int randomQuote = rnd.Next(0,4);
		string[] quotes = {"Sir, we need your decision.", "Sir, we could need your advice.", "Sir, what's your choice?", "Sir, what do we do?"};
		text_quote.text = quotes[randomQuote];

		randomQuote = rnd.Next(0,10);
		string[] news = {"You are invested in a company that skyrockets right now. What do you want to do with your profit?", 
						"The tax office made an mistake in your favor. How shall we invest the tax refund?", 
						"You found a bundle of cash on your way to the office. How do you use it?", 
						"An old friend of yours unexpectedly pays back his debts. Now how will you spend it?",
						"One of your stocks pays a big bonus dividend. How will you invest it?",
						"You found a buyer for a valuable collector's item you bought years ago. How will you invest the profits?",
						"Lucky you! You have won the lottery. What do you want to do with the money?",
						"One of your uncles sends you a check together with the words: 'You've earned it!' How do you use it?",
						"A distant relative bequeathed a small fortune. What do you want to do with your part of it?",
						"Your last Vegas trip turned out to be a windfall. How do you want to invest your winnings?"
						};
		text_news.text = news[randomQuote];

		debug = string.Empty;

		// Shuffle UI is shown only when the upgrade is owned and some offer qualifies. The first
		// time, it also sets the hint preference and raises the shuffle button flag that
		// shuffleReward later removes.
		if(PlayerPrefs.GetInt("shuffle_Shuffle Event Rewards",0) == 1)
		{
			if(checkShuffleable(1) || checkShuffleable(2))
			{
				shuffleObject.SetActive(true);
				dice = Convert.ToDouble( PlayerPrefs.GetString("key","5"));
				text_shuffleNumber.text = dice + "";
				text_shuffleLimit.text = string.Empty;

				helper.shuffleManager.setText();

				if(dice == 0)
				{
					shuffleGold.SetActive(true);
					text_shuffleNumber.text = string.Empty;
				}
				else
				{
					shuffleGold.SetActive(false);
				}
				
				if(PlayerPrefs.GetInt("hint_gotShuffleButton",0) == 0)
				{
					PlayerPrefs.SetInt("hint_gotShuffleButton",1);
					helper.flagManager.setFlag("shuffleButton");
				}
			}
			else
			{
				shuffleObject.SetActive(false);
			}
		} 
		
		// The flag is only ever set to true here; nothing in this class clears it.
		if(PlayerPrefs.GetInt("shuffle_Unlimited Shuffles",0) == 1)
		{
			limitlessShuffle = true;
		}


		text_button01.text = getButtonText(reward01_kind, reward01_value);
		text_button02.text = getButtonText(reward02_kind, reward02_value);

		if(doubleUp_multiplier > 0)
		{
			go_doubleUp.SetActive(true);
			// In a double-up, the panel repeats reward02's label, and doShuffle refreshes that
			// label after reshuffling reward 1.
			text_doubleUp_description.text = getButtonText(reward02_kind, reward02_value);

			if(doubleUp_multiplier == 2)
			{
				text_doubleUp_multi1.text = "x2";
				text_doubleUp_multi2.text = "Double it";
			}
			
			if(doubleUp_multiplier == 3)
			{
				text_doubleUp_multi1.text = "x3";
				text_doubleUp_multi2.text = "Tripple it";
			}
		}
		else
		{
			go_doubleUp.SetActive(false);
		}
	}

	/// <summary>
	/// Money-like kinds go through formMoney; the others print the raw value. Unknown kinds, and
	/// counted kinds whose value fails every branch (such as Heart 0 or DailyReward 3), return
	/// "Default".
	/// </summary>
	private string getButtonText(string kind, double value)
	{
		if(kind == "Dollar")
		{
			return "Take $" + helper.formMoney(value);
		}
		else if(kind == "Expansion")
		{
			return "Take ★" + helper.formMoney(value) + " star coins";
		}
		else if(kind == "Investors")
		{
			return "Attract " + helper.formMoney(value) + " investors";
		}
		else if(kind == "Gold")
		{
			return "Take " + value + " free golden bricks";
		}
		else if(kind == "Heart")
		{
			if(value == 1)
				return "Take " + value + " free heart";
			else if(value > 1)
				return "Take " + value + " free hearts";
		}
		else if(kind == "Speedups")
		{
			return "Get " + value + " Speed-Ups";
		}
		else if(kind == "Wheel")
		{
			if(value == 1)
				return "Get " + value + " spin at the Wheel of Fortune";
			else if(value > 1)
				return "Get " + value + " spins at the Wheel of Fortune";
		}
		else if(kind == "Friendship")
		{
			return "Spend time with me and get +" + value + " Friendship";
		}
		else if(kind == "JanineQuestion")
		{
			return "Play minigame: How good do you know me?";
		}
		else if(kind == "DailyReward")
		{
			if(value == 1)
				return "Boost 1 day of your Daily Reward by 100%";
			else if(value == 2)
				return "Boost 2 days of your Daily Reward by 100%";
		}
		else if(kind == "Energy")
		{
			return "Refill your building energy";
		}
		else if(kind == "Shuffle")
		{
			return "Get " + value + " dice to shuffle your rewards";
		}
		else if(kind == "Charges")
		{
			if(value == 1)
				return "Get " + value + " charge for your Turbo Charger";
			else if(value > 1)
				return "Get " + value + " charges for your Turbo Charger";
		}
		else if(kind == "Adskip")
		{
			return "Get " + value + " Ad Skips to skip watching ads";
		}
		else if(kind == "Promo")
		{
			return "Collect " + helper.formMoney(value) + " Promo Material";
		}
		else if(kind == "PresentBoost")
		{
			if(helper.halloweenActive == true)
			{
				return "Get a x10 boost for the next " + value + " pumpkins"; 
			}
			return "Get a x10 boost for the next " + value + " presents"; 
		}
		else if(kind == "Cookie")
		{
			return "Get " + value + " cookies and make Santa happy"; 
		}
		else if(kind == "Waffle")
		{
			if(value == 1)
				return "Get " + value + " waffle and make Santa happy";
			else if(value > 1)
				return "Get " + value + " waffles and make Santa happy";
		}
		else if(kind == "Letter")
		{
			return "Get " + value + " love letters and spread love"; 
		}
		else if(kind == "Candle")
		{
			return "Get " + value + " candles for a romantic dinner"; 
		}
		else if(kind == "Egg")
		{
			return "Get " + value + " yellow eggs to fulfill the egg orders";
		}
		else if(kind == "Bee")
		{
			return "Get " + value + " bees to produce more honey";
		}
		else if(kind == "Sweets")
		{
			return "Get " + value + " Halloween candies for the kids";
		}
		else if(kind.StartsWith("Ice"))
		{
			string letter = kind.Substring(3);
			if(letter == "A")
			{
				return "Get " + value + " scoops of vanilla ice cream";
			}
			if(letter == "B")
			{
				return "Get " + value + " scoops of chocolate ice cream";
			}
			if(letter == "C")
			{
				return "Get " + value + " scoops of strawberry ice cream";
			}
			if(letter == "E")
			{
				return "Get " + value + " scoops of peppermint ice cream";
			}
			if(letter == "F")
			{
				return "Get " + value + " scoops of blue moon ice cream";
			}
			if(letter == "G")
			{
				return "Get " + value + " scoops of coconut ice cream";
			}
		}

		return "Default";
	}

	/// <summary>
	/// Holds clicks off for helper.opt_delay_1 after each opening.
	/// </summary>
	private IEnumerator cr_setClickDelay()
	{
		clickDelay = 0;
		yield return helper.opt_delay_1;
		clickDelay = 1;
	}

	/// <summary>
	/// Routes the chosen offer to its granting call by kind; any kind not listed goes to
	/// helper.setBalance. In a double-up, button 2 grants the same kind at the multiplied value.
	/// Afterwards it hides the menu, reschedules and plays a sound, and asks about a rating only
	/// when no double-up was offered.
	/// </summary>
	public void clickButton(int number)
	{
		if(clickDelay == 0)
			return;

		if(number == 1)
		{
			if(reward01_kind == "Investors")
			{
				setInvestors(reward01_value);
			}
			else if(reward01_kind == "Speedups")
			{
				setSpeedups(reward01_value);
			}
			else if(reward01_kind == "Wheel")
			{
				setWheel(reward01_value);
			}
			else if(reward01_kind == "Friendship")
			{
				helper.dialogJanine.checkForReward((int)reward01_value);
				
			}
			else if(reward01_kind == "JanineQuestion")
			{
				// The question kind opens the minigame dialog instead of crediting an amount.
				helper.dialogJanine.go_aDialog.SetActive(true);
				
			}
			else if(reward01_kind == "DailyReward")
			{
				helper.shop.boostFooter_addDays((int)reward01_value);
				
			}
			else if(reward01_kind == "Energy")
			{
				setEnergy(reward01_value);
			}
			else if(reward01_kind == "Shuffle")
			{
				setShuffle(reward01_value);
			}
			else if(reward01_kind == "Charges")
			{
				setCharges(reward01_value);
			}
			else if(reward01_kind == "Promo")
			{
				setPromo(reward01_value);
			}
			else if(reward01_kind == "Adskip")
			{
				setAdSkips(reward01_value);
			}
			else if(reward01_kind == "Gold")
			{
				// Gold goes through the overload tagged "randomEvent"; other flow kinds pass only
				// value and kind.
				helper.setBalanceFlow("randomEvent", reward01_value, reward01_kind);
			}
			else if(reward01_kind == "Heart")
			{
				helper.setBalanceFlow(reward01_value, reward01_kind);
			}
			else if(reward01_kind == "Dollar")
			{
				setDollar(reward01_value);
			}
			else if(reward01_kind == "Expansion")
			{
				setExpansion(reward01_value);
			}
			else if(reward01_kind == "PresentBoost")
			{
				helper.eventData.startParty((int)reward01_value);
			}
			else if(reward01_kind == "Cookie")
			{
				helper.setBalanceFlow(reward01_value, "Cookie");
			}
			else if(reward01_kind == "Waffle")
			{
				helper.setBalanceFlow(reward01_value, "Waffle");
			}
			else if(reward01_kind == "Letter")
			{
				helper.setBalanceFlow(reward01_value, "Letter");
			}
			else if(reward01_kind == "Candle")
			{
				helper.setBalanceFlow(reward01_value, "Candle");
			}
			else if(reward01_kind == "Egg")
			{
				// Some kinds are credited under different balance names: Egg as "Egg1" and Sweets
				// as "SweetsA"; ice kinds pass their own string.
				helper.setBalanceFlow(reward01_value, "Egg1");
			}
			else if(reward01_kind == "Bee")
			{
				helper.setBalanceFlow(reward01_value, "Bee");
			}
			else if(reward01_kind == "Sweets")
			{
				helper.setBalanceFlow(reward01_value, "SweetsA");
			}
			else if(reward01_kind.StartsWith("Ice"))
			{
				helper.setBalanceFlow(reward01_value, reward01_kind);
			}
			else
			{
				helper.setBalance(reward01_value, reward01_kind);
			}
			
			print("Random event: Claim reward " + number + " (" + reward01_value + " " + reward01_kind + ")");
		}
		
		if(number == 2)
		{
			if(reward02_kind == "Investors")
			{
				setInvestors(reward02_value);
			}
			else if(reward02_kind == "Speedups")
			{
				setSpeedups(reward02_value);
			}
			else if(reward02_kind == "Wheel")
			{
				setWheel(reward02_value);
			}
			else if(reward02_kind == "Friendship")
			{
				helper.dialogJanine.checkForReward((int)reward02_value);
			}
			else if(reward02_kind == "JanineQuestion")
			{
				helper.dialogJanine.go_aDialog.SetActive(true);
			}
			else if(reward02_kind == "DailyReward")
			{
				helper.shop.boostFooter_addDays((int)reward02_value);
			}
			else if(reward02_kind == "Energy")
			{
				setEnergy(reward02_value);
			}
			else if(reward02_kind == "Shuffle")
			{
				setShuffle(reward02_value);
			}
			else if(reward02_kind == "Charges")
			{
				setCharges(reward02_value);
			}
			else if(reward02_kind == "Promo")
			{
				setPromo(reward02_value);
			}
			else if(reward02_kind == "Adskip")
			{
				setAdSkips(reward02_value);
			}
			else if(reward02_kind == "Gold")
			{
				helper.setBalanceFlow("randomEvent", reward02_value, reward02_kind);
			}
			else if(reward02_kind == "Heart")
			{
				helper.setBalanceFlow(reward02_value, reward02_kind);
			}
			else if(reward02_kind == "Dollar")
			{
				setDollar(reward02_value);
			}
			else if(reward02_kind == "Expansion")
			{
				setExpansion(reward02_value);
			}
			else if(reward02_kind == "PresentBoost")
			{
				helper.eventData.startParty((int)reward02_value);
			}
			else if(reward02_kind == "Cookie")
			{
				helper.setBalanceFlow(reward02_value, "Cookie");
			}
			else if(reward02_kind == "Waffle")
			{
				helper.setBalanceFlow(reward02_value, "Waffle");
			}
			else if(reward02_kind == "Letter")
			{
				helper.setBalanceFlow(reward02_value, "Letter");
			}
			else if(reward02_kind == "Candle")
			{
				helper.setBalanceFlow(reward02_value, "Candle");
			}
			else if(reward02_kind == "Egg")
			{
				helper.setBalanceFlow(reward02_value, "Egg1");
			}
			else if(reward02_kind == "Bee")
			{
				helper.setBalanceFlow(reward02_value, "Bee");
			}
			else if(reward02_kind == "Sweets")
			{
				helper.setBalanceFlow(reward02_value, "SweetsA");
			}
			else if(reward02_kind.StartsWith("Ice"))
			{
				helper.setBalanceFlow(reward02_value, reward02_kind);
			}
			else
			{
				helper.setBalance(reward02_value, reward02_kind);
			}
			
			print("Random event: Claim reward " + number + " (" + reward02_value + " " + reward02_kind + ")");
		}

		// The menu is hidden before rescheduling, so even a 1-second lucky wait finds it inactive.
		randomMenu.SetActive(false);
		calculateNextAppearance();
		helper.playSound("knowhow");

		if(doubleUp_multiplier == 0)
			helper.dialogRate.checkForRating(false);
	}

	/// <summary>
	/// Dismisses without a reward but still reschedules, which also consumes a stored lucky count.
	/// </summary>
	public void close()
	{
		randomMenu.SetActive(false);
		calculateNextAppearance();
	}

	public void setInvestors(double value)
	{
		helper.setBalanceFlow(value, "PrestigeNext");
	}

	private void setSpeedups(double value)
	{
		helper.speedUpManager.increaseNumber((int)value);
	}

	private void setWheel(double value)
	{
		helper.setBalanceFlow(value, "Wheel");
	}

	/// <summary>
	/// Stops the canvas manager's build-time coroutine if it is flagged as running, clears the flag
	/// and resets the blueprint time before adding energy.
	/// </summary>
	private void setEnergy(double value)
	{
		if(helper.canvasManager.build_time_coroutine_active == true && helper.canvasManager.cr_build_time != null)
		{
			StopCoroutine(helper.canvasManager.cr_build_time);
		}
		helper.canvasManager.build_time_coroutine_active = false;

		helper.blueprintManager.resetTime();
		helper.setBalanceFlow(value, "Energy");
	}

	/// <summary>
	/// Dice are credited through helper under the "Key" balance kind.
	/// </summary>
	private void setShuffle(double value)
	{
		helper.setBalanceFlow(value, "Key");
	}

	private void setCharges(double value)
	{
		helper.setBalanceFlow(value, "Charges");
	}

	private void setAdSkips(double value)
	{
		helper.setBalanceFlow(value, "AdSkips");
	}

	private void setPromo(double value)
	{
		helper.setBalanceFlow(value, "Promotion");
	}

	private void setDollar(double value)
	{
		helper.setBalanceFlow(value, "Dollar");
	}

	private void setExpansion(double value)
	{
		helper.setBalanceFlow(value, "Expansion");
	}

	/// <summary>
	/// Opens the menu at once, skipping the in-game and hint checks, and stores counter − 1 extra
	/// openings as lucky counts. Example: counter 3 adds 2, giving three openings in total; counter
	/// 0 subtracts one.
	/// </summary>
	public void startLuckyMode(int counter)
	{
		counter--;
		PlayerPrefs.SetInt("randomEvent_luckyCount",PlayerPrefs.GetInt("randomEvent_luckyCount",0) + counter);
		showMenu();
	}

}
