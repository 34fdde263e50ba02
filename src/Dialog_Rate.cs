/*
 * Drives the rating prompt. A 0–5 star picker decides by tier the labels and actions of two
 * buttons, a flavour line is built from the city's citizens and balance, and the stored
 * rating_status stops prompts once it is "never". setContent resets the picker, touchedStar moves
 * between tiers, hitButton(int) maps a button to a kind, and hitButton(string) applies that kind
 * and hides the dialog. checkForRating decides when the prompt is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Rate : MonoBehaviour
{
	public void setContent()
	{
		this.starCount = 0;
		this.colorStars();
		this.setFlavour();
		this.setInfoAndButtons();
	}

	/// <summary>
	/// Sums citizens over all tower entries and formats them with dots turned into commas. If the
	/// formatted balance contains a space, the word after it plus "aire." is passed through
	/// toUpperCase; otherwise a fixed phrase is used.
	/// </summary>
	public void setFlavour()
	{
		double citizens = 0.0;
		for (int i = 0; i < this.helper.tower.allTowerEntriesData.Count; i++)
		{
			citizens += this.helper.tower.allTowerEntriesData[i].citizens;
		}
		string wealthText = "a remarkable income.";
		string balanceText = this.helper.formMoney(this.helper.dataManager.balance);
		if (balanceText.Contains(" "))
		{
			wealthText = "you can call yourself a " + this.helper.toUpperCase(balanceText.Split(new char[]
			{
				' '
			})[1] + "aire.");
		}
		this.text_flavour.text = string.Concat(new string[]
		{
			"Meanwhile we have ",
			this.helper.formMoney(citizens).Replace(".", ","),
			" citizens and ",
			wealthText
		});
	}

	/// <summary>
	/// There are three tiers: 0 stars asks for a rating, 1–3 offers feedback, and 4 or more offers
	/// rating. hitButton(int) uses the same tiers, so both methods must change together.
	/// </summary>
	private void setInfoAndButtons()
	{
		if (this.starCount == 0)
		{
			this.text_info.text = "How would you rate Sky Tower Tycoon?";
			this.text_button01.text = "Don't Ask Again";
			this.text_button02.text = "Not Now";
		}
		else if (this.starCount <= 3)
		{
			this.text_info.text = "Oh Sir, that's bad. Would you like to give us some feedback instead?";
			this.text_button01.text = "Cancel";
			this.text_button02.text = "Send Feedback";
		}
		else
		{
			this.text_info.text = "That's great. Let's do it!";
			this.text_button01.text = "Cancel";
			this.text_button02.text = "Rate Now!";
		}
	}

	public void touchedStar(int number)
	{
		this.starCount = number;
		this.setInfoAndButtons();
		this.colorStars();
	}

	/// <summary>
	/// Star i is lit when i + 1 &lt;= starCount, so 3 stars colors indices 0–2 with the darker
	/// shade and the rest with the light one.
	/// </summary>
	private void colorStars()
	{
		for (int i = 0; i < this.stars.Length; i++)
		{
			if (i + 1 <= this.starCount)
			{
				this.stars[i].color = new Color32(167, 148, 156, byte.MaxValue);
			}
			else
			{
				this.stars[i].color = new Color32(248, 247, 224, byte.MaxValue);
			}
		}
	}

	public void hitButton(int number)
	{
		if (this.starCount == 0)
		{
			if (number == 1)
			{
				this.hitButton("never");
			}
			if (number == 2)
			{
				this.hitButton("later");
			}
		}
		else if (this.starCount <= 3)
		{
			if (number == 1)
			{
				this.hitButton("cancel");
			}
			if (number == 2)
			{
				this.hitButton("feedback");
			}
		}
		else
		{
			if (number == 1)
			{
				this.hitButton("cancel");
			}
			if (number == 2)
			{
				this.hitButton("rate");
			}
		}
	}

	/// <summary>
	/// A status of "never" sticks: later, cancel and feedback write "later" only when the status
	/// isn't already "never", while never and rate set "never". Every kind ends by hiding the
	/// dialog.
	/// </summary>
	public void hitButton(string kind)
	{
		MonoBehaviour.print("Rate: " + kind);
		string status = PlayerPrefs.GetString("rating_status", "later");
		if (kind == "never")
		{
			PlayerPrefs.SetString("rating_status", "never");
			this.helper.analytics.logEvent_statistics("rate", "never", string.Empty);
		}
		if (kind == "later")
		{
			if (status != "never")
			{
				PlayerPrefs.SetString("rating_status", "later");
			}
			this.helper.analytics.logEvent_statistics("rate", "later", string.Empty);
		}
		if (kind == "cancel")
		{
			if (status != "never")
			{
				PlayerPrefs.SetString("rating_status", "later");
			}
			this.helper.analytics.logEvent_statistics("rate", "cancel", string.Empty);
		}
		if (kind == "feedback")
		{
			if (status != "never")
			{
				PlayerPrefs.SetString("rating_status", "later");
			}
			this.helper.analytics.logEvent_statistics("rate", "feedback", string.Empty);
			string to = "feedback@mail.example";
			string subject = this.MyEscapeURL("Feedback on Sky Tower Tycoon");
			Application.OpenURL(string.Concat(new string[]
			{
				"mailto:",
				to,
				"?subject=",
				subject,
				"&body="
			}));
		}
		if (kind == "rate")
		{
			// Rating counts as done here, so prompts stop even where no store page is opened.
			PlayerPrefs.SetString("rating_status", "never");
			if (this.starCount > 3)
			{
				this.helper.analytics.logEvent_statistics("rate", "rated", this.starCount.ToString());
			}
			if (Application.platform == RuntimePlatform.Android)
			{
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			}
		}
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// EscapeURL encodes spaces as '+', and these are replaced with %20 so the mailto subject keeps
	/// its spaces.
	/// </summary>
	public string MyEscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}

	/// <summary>
	/// With force, the hint shows at once unless the status is "never". Otherwise, while the status
	/// is "later", each call increments rating_eventCounter, and the call that finds it at 10 shows
	/// the hint and resets the counter. Starting from 0, the hint therefore comes on the 11th call.
	/// </summary>
	public void checkForRating(bool force)
	{
		string status = PlayerPrefs.GetString("rating_status", "later");
		if (status != "never" && force)
		{
			this.helper.tutorialManager.showHint("rate");
			return;
		}
		if (status == "later")
		{
			int eventCounter = PlayerPrefs.GetInt("rating_eventCounter", 0);
			if (eventCounter >= 10)
			{
				this.helper.tutorialManager.showHint("rate");
				PlayerPrefs.SetInt("rating_eventCounter", 0);
			}
			else
			{
				PlayerPrefs.SetInt("rating_eventCounter", PlayerPrefs.GetInt("rating_eventCounter", 0) + 1);
			}
		}
	}

	public Helper2 helper;

	public Text text_flavour;

	public Text text_info;

	public Text text_button01;

	public Text text_button02;

	public Image[] stars;

	private int starCount;
}
