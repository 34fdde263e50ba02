/*
 * Shows the welcome-back popup with the offline earnings. It lets the player spend dice or gold to
 * scramble the digits of those earnings, then pays the result into the balance. setText is called
 * first: it loads or adds to the pending dollar and expansion amounts, saves them and fills the
 * texts. shuffleReward then starts the doShuffle coroutine, which shows random digit orders and
 * writes the last one back into income or expansion; an income shuffle then starts an expansion
 * shuffle. A claim method finishes by crediting the amounts, hiding the dialog and clearing the
 * saved pending reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class Dialog_WelcomeBack : MonoBehaviour
{
	public Helper2 helper;
	public Text text_quote, text_offlineTime, text_dollarIncome, text_xpIncome, text_shuffleNumber, text_shuffleLimit, text_button,text_skipsLeft;
	public GameObject luckObject;
	public Text text_luckText;
	public GameObject shuffleObject, shuffleGold;

	/// <summary>
	/// Counts paid shuffles since the last setText; shuffleReward stops at 3 unless
	/// limitlessShuffle is set.
	/// </summary>
	private int limitCounter = 0;

	/// <summary>
	/// Only ever set to true, from a saved unlock flag in setText.
	/// </summary>
	private bool limitlessShuffle = false;

	/// <summary>
	/// Pending offline rewards shown in the dialog; doShuffle overwrites them with the shuffled
	/// values and the claim methods credit them.
	/// </summary>
	private double income;
	private double expansion;
	/// <summary>
	/// Remaining free shuffles, mirrored in the PlayerPrefs string under "key"; at 0 a shuffle
	/// costs 10 gold instead.
	/// </summary>
	private double dice;

	public void setText(int timeDiff, double incomeNew, double expansionNew) {
		limitCounter = 0;
		// When the last reward was claimed, the new amounts replace the old ones; otherwise an
		// unclaimed reward is still pending and the new amounts are added to it.
		if (helper.claimedWelcomeReward) {
			income = incomeNew;
			expansion = expansionNew;
		} else {
			income += incomeNew;
			expansion += expansionNew;
		}
		helper.claimedWelcomeReward = false;
		// Saves the pending reward as "seconds_income_expansion" so it survives a restart before
		// claiming; the claim methods clear it again.
		PlayerPrefs.SetString("missingOfflineReward", timeDiff + "_" + income + "_" + expansion);
		dice = System.Convert.ToDouble(PlayerPrefs.GetString("key", "5"));
		System.Random rnd = new System.Random();
		// Next's upper bound is exclusive, so num is 0 to 3, matching the four quotes.
		int num = rnd.Next(0, 4);
		string[] firstQuotes = {"Sir, it's nice to have you back again.", "Welcome back Mayor!","Welcome Mayor, good to see you again.","It's good to see you, Sir. "};
		string thisFirstQuote = firstQuotes[num];
		text_quote.text = thisFirstQuote;

		// Hours are not wrapped at 24: timeDiff 3725 gives 01:02:05 and 90000 gives 25:00:00.
		string offlineTime = string.Format ("{0:00}:{1:00}:{2:00}", (timeDiff / 3600), (timeDiff / 60) % 60, timeDiff % 60);
		text_offlineTime.text = "You were offline for "+offlineTime;
		text_dollarIncome.text = "$"+helper.formMoney(income);
		text_xpIncome.text = "★"+helper.formMoney(expansion);

		text_button.text = "Thanks, " + PlayerPrefs.GetString ("friendshipJanine", "Miss Melnitz");

		//shuffle dice display
		if (PlayerPrefs.GetInt("shuffle_Shuffle Offline Income",0) == 1) {
			shuffleObject.SetActive (true);
			luckObject.SetActive (false);
			text_shuffleNumber.text = ""+dice;
			text_shuffleLimit.text = "";
			// With no dice left the number is hidden and the gold cost indicator is shown instead.
			if (dice == 0) {
				shuffleGold.SetActive (true);
				text_shuffleNumber.text = "";
			} else {
				shuffleGold.SetActive (false);
			}
		} else {
			shuffleObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt("shuffle_Unlimited Shuffles",0) == 1) {
			limitlessShuffle = true;
		}

		int skips = PlayerPrefs.GetInt ("adskips",0);
		if (skips <= 0) {
			text_skipsLeft.text = "";
		} else {
			text_skipsLeft.text = skips + " Ad Skips available";
		}
	}

	public void claimReward_doubleUp() {
		// The doubled values are what claimReward credits.
		income *= 2;
		expansion *= 2;
		claimReward ();
	}

	/// <summary>
	/// Credits through setBalanceFlow, unlike claimRewardSilent, which uses setBalance and skips
	/// the sound and version fetch. Marking the reward claimed makes the next setText replace the
	/// amounts rather than add to them.
	/// </summary>
	public void claimReward() {
		helper.setBalanceFlow (income, "Dollar");
		helper.setBalanceFlow (expansion, "Expansion");
		helper.playSound ("knowhow");
		gameObject.SetActive (false);
		helper.claimedWelcomeReward = true;
		// An empty saved string means no reward is pending.
		PlayerPrefs.SetString ("missingOfflineReward", string.Empty);
		// canvasManager runs its resetTimeDiff method 7 seconds later through Unity's Invoke.
		helper.canvasManager.Invoke ("resetTimeDiff", 7f);
		helper.analytics.fetchVersionOnly ();
	}

	public void claimRewardSilent() {
		helper.setBalance (income, "Dollar");
		helper.setBalance (expansion, "Expansion");
		gameObject.SetActive (false);
		helper.claimedWelcomeReward = true;
		PlayerPrefs.SetString ("missingOfflineReward", string.Empty);
		helper.canvasManager.Invoke ("resetTimeDiff", 7f);
	}

	public void shuffleReward() {
		if (limitCounter >= 3 && !limitlessShuffle)
			return;
		bool shuffled = false;
		// A die is spent if any remain; otherwise the player needs 10 gold. Income is tried first,
		// and its doShuffle chains the expansion shuffle itself, so expansion is shuffled directly
		// only when income cannot be.
		if (dice > 0 || helper.checkBalance (10, "Gold")) {
			//random shuffle
			if (checkShuffleable (income)) {
				StartCoroutine (doShuffle (1, income));
				shuffled = true;
			} else if (checkShuffleable (expansion))  {
				StartCoroutine (doShuffle (2, expansion));
				shuffled = true;
			}

			// Nothing is charged when neither amount has enough digits to shuffle.
			if (shuffled) {
				//remove shuffle
				if (dice > 0) {
					dice--;
					PlayerPrefs.SetString ("key", "" + dice);
					text_shuffleNumber.text = "" + dice;
					helper.shuffleManager.setText ();
				} else {
					helper.setBalance ("dice_skip", -10, "Gold");
				}

				if (dice == 0) {
					shuffleGold.SetActive (true);
					text_shuffleNumber.text = "";
				} else {
					shuffleGold.SetActive (false);
				}

				//limit
				if (!limitlessShuffle) {
					// Each paid shuffle counts toward the cap of 3 per dialog opening.
					limitCounter++;
					text_shuffleLimit.text = limitCounter + "/3";
				}

				triggerLuckChance ();

				//task stuff
				if (helper.taskManagerReal.currentTask.kind.StartsWith ("shuffle")) {
					helper.taskManagerReal.progressTask (1);
				}

				helper.analytics.logEvent_statistics("used","shuffle","");
				helper.googleManager.achievement_shuffle();
			}
		}
	}

	/// <summary>
	/// A value can be shuffled only if its formatted leading number, before any space-separated
	/// suffix, has at least two characters, so that reordering can change it; for example "5" fails
	/// and "12" passes. Negative values are rejected.
	/// </summary>
	private bool checkShuffleable(double numbers) {
		if (numbers < 0)
			return false;

		string localNumbers = helper.formMoney (numbers);
		string localString = ""; 
		if (localNumbers.Contains (" ")) {
			localString = localNumbers.Split (' ') [0];
		} else {
			localString = localNumbers;
		}

		if (string.IsNullOrEmpty (localString) || localString.Length <= 1) {
			return false;
		}

		return true;
	}

	IEnumerator doShuffle(int kind, double numbers) {
		helper.playSound ("shuffle");
		PlayerPrefs.SetInt ("statistics_shuffles", PlayerPrefs.GetInt ("statistics_shuffles", 0) + 1);
		int startPoint = 0;
		// Group separators are removed so that only digits and the decimal point remain to be
		// shuffled.
		string fullString = helper.formMoney (numbers).Replace (System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator, "");
		string localString = "";
		if (fullString.Contains (" ")) {
			localString = fullString.Split (' ') [0];
		} else {
			localString = fullString;
		}
		string additional = "";
		if (localString.Contains (".")) {
			// startPoint remembers where the point was; the digits are then shuffled without it.
			startPoint = localString.IndexOf ('.');
			localString = localString.Replace (".", "");
			if (fullString.Contains (" ")) {
				// For suffixed values, the rest of the raw ToString() text, skipping as many
				// characters as there are digits, is appended to every shuffled string before
				// parsing.
				additional = numbers.ToString ().Substring (localString.Length);
			}
		} else if (fullString.Contains (" ")) {
			additional = numbers.ToString ().Substring (localString.Length);
		}
		double currentShowing = 0;
		// Ten random orders are shown, one per opt_delay_005 wait; only the last one is kept.
		for (int i = 0; i < 10; i++) {
			string temp = shuffleNumbers (localString);
			// When the raw value is in exponent form, a decimal separator is put back after the
			// first shuffled digit.
			if (startPoint > 0 && numbers.ToString ().Contains ("E")) {
				temp = temp.Insert (1, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
			}
			currentShowing = double.Parse (temp + additional);
			if (kind == 1) {
				text_dollarIncome.text = "$" + helper.formMoney (currentShowing);
			}
			if (kind == 2) {
				text_xpIncome.text = "★" + helper.formMoney (currentShowing);
			}
			yield return helper.opt_delay_005;
		}
		// Decimal Movement bonus: raising the exponent by one multiplies the value by 10, so
		// "3.12E+15" becomes "3.12E+16".
		if (currentShowing.ToString ().Contains ("E") && checkDecimalMovement(currentShowing)) {
			string[] DecSplit = currentShowing.ToString ().Split ('+');
			int DecNum = int.Parse (DecSplit [1]);
			DecNum += 1;
			currentShowing = double.Parse (DecSplit [0] + "+" + DecNum);
			if (kind == 1) {
				text_dollarIncome.text = "$" + helper.formMoney (currentShowing);
			}
			if (kind == 2) {
				text_xpIncome.text = "★" + helper.formMoney (currentShowing);
			}
		}
		if (kind == 1) {
			income = currentShowing;
		}
		if (kind == 2) {
			expansion = currentShowing;
		}
		// Once income is done, expansion is shuffled in turn, so one paid shuffle can change both
		// amounts.
		if (kind == 1 && checkShuffleable (expansion)) {
			StartCoroutine (doShuffle (2, expansion));
		}
	}

	/// <summary>
	/// Fisher–Yates shuffle of the characters. Leading zeros are then rotated to the end so the
	/// number keeps its digit count: "0051" becomes "0510" and then "5100".
	/// </summary>
	private string shuffleNumbers(string numbers) {
		//shuffle numbers
		char[] array = numbers.ToCharArray();
		System.Random rng = new System.Random();
		int n = array.Length;
		while (n > 1) {
			n--;
			int k = rng.Next(n + 1);
			char temp = array[k];
			array[k] = array[n];
			array[n] = temp;
		}
		string shuffled  = new string(array);
		while (shuffled.StartsWith ("0")) {
			shuffled =  shuffled.Substring(1) + "0";
		}
		return shuffled;
	}

	/// <summary>
	/// Needs the Luck Chance unlock. num runs from 0 to 100, so a chance of 8 succeeds on 9 of 101
	/// values and 15 on 16 of 101. A success refunds one die.
	/// </summary>
	private void triggerLuckChance() {
		int luckChance = 0;
		if (PlayerPrefs.GetInt("shuffle_Luck Chance",0) == 1) {
			luckChance = 8;
			if (PlayerPrefs.GetInt("shuffle_Luck Chance II",0) == 1) {
				luckChance = 15;
			}
			System.Random rnd = new System.Random();
			int num = rnd.Next(0, 101);
			if(num <= luckChance) {
				helper.playSound ("luck");
				showLuckObject("Got your dice back");
				dice += 1;
				PlayerPrefs.SetString ("key", "" + dice);
				text_shuffleNumber.text = "" + dice;
				if (dice == 0) {
					shuffleGold.SetActive (true);
					text_shuffleNumber.text = "";
				} else {
					shuffleGold.SetActive (false);
				}
			}
		}
	}

	private void showLuckObject(string kind)
	{
		luckObject.SetActive (true);
		text_luckText.text = kind;
		// Shakes the popup in and restores its scale; hideLuckObject then waits 1.5 seconds,
		// shakes it again and hides it.
		luckObject.transform.DOShakeScale (0.2f, 0.3f, 1, 1f).OnComplete (delegate() {
			luckObject.transform.localScale = new Vector3 (1, 1, 1);
			StartCoroutine(hideLuckObject());
		});
	}

	IEnumerator hideLuckObject()
	{ 
		yield return new WaitForSeconds (1.5f);
		luckObject.transform.DOShakeScale (0.2f, 0.3f, 1, 1f).OnComplete (delegate() {
			luckObject.transform.localScale = new Vector3 (1, 1, 1);
			luckObject.SetActive (false);
		});
	}

	private bool checkDecimalMovement(double value) {
		// Reads the exponent from the "E+" form of ToString(); doShuffle checks for an "E" before
		// calling.
		int currentE = Int32.Parse(value.ToString().Split('+')[1]);
		// Exponents 2, 5, 8, 11, 14, 17 and so on never move.
		if ((currentE - 2) % 3 == 0) {
			return false;
		}
		int decimalChance = 0;
		if (PlayerPrefs.GetInt("shuffle_Decimal Movement",0) == 1) {
			// With num from 0 to 100, a chance of 2 hits 3 of 101 values and 5 hits 6 of 101.
			decimalChance = 2;
			if (PlayerPrefs.GetInt("shuffle_Decimal Movement II",0) == 1) {
				decimalChance = 5;
			}
			System.Random rnd = new System.Random();
			int num = rnd.Next(0, 101);
			if(num <= decimalChance) {
				helper.playSound ("luck");
				showLuckObject("Decimal Movement");
				return true;
			}
		}
		return false;
	}
}
