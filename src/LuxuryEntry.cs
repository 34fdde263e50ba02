/*
 * Shows and advances the luxury-citizen progress in the tower. PlayerPrefs holds a base citizen
 * count, and the shown count is that base times a space factor: the luxury space multiplier times
 * the "All tower space" value. Each time the shown count reaches the Count of the reward at index
 * level-1, the level goes up and that reward's percentage is added to the tower bonus, the
 * basement bonus or both. giveUpgradeReward changes the multiplier and refreshes the view.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System.Collections.Generic;

public class LuxuryEntry : MonoBehaviour
{

	public Helper2 helper;

	public Text text_levelSign;
	public Text text_towerBonus;
	public Text text_basementBonus;

	public Text text_nextReward;

	public Text text_citizens;

	/// <summary>
	/// This is the displayed count, already multiplied by space; the stored value is the unscaled
	/// base.
	/// </summary>
	public double luxuryCitizens;
	public float towerBonus;
	public float basementBonus;

	public int upgradeLevel;

	private GDEluxuryRewardData nextReward;

	public List<GDEluxuryRewardData> luxuryRewards = new List<GDEluxuryRewardData> ();

	/// <summary>
	/// Both are parsed from strings in PlayerPrefs and recomputed on every setContent and
	/// addCitizens call.
	/// </summary>
	public double spaceMultiplier = 1;
	public double space = 1;

	// Use this for initialization
	void Start ()
	{

	}

	public void setContent ()
	{
		if (helper == null) {
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		}

		spaceMultiplier = System.Convert.ToDouble(PlayerPrefs.GetString ("rev_luxury_space_multiplier", "1"));

		double temp = System.Convert.ToDouble(PlayerPrefs.GetString ("All tower space", "1"));

		space = spaceMultiplier * temp;

		luxuryCitizens = System.Math.Floor(System.Convert.ToDouble (PlayerPrefs.GetString ("rev_luxury_citizens", "0")) * space);
		text_citizens.text = helper.formMoney (luxuryCitizens);

		// Each bonus is a base value (default 5) that rewards increase, plus a separate "_plus"
		// value that this class only reads.
		towerBonus = PlayerPrefs.GetFloat ("rev_luxury_towerBonus", 5) + PlayerPrefs.GetFloat ("rev_luxury_towerBonus_plus", 0);
		basementBonus = PlayerPrefs.GetFloat ("rev_luxury_basementBonus", 5) + PlayerPrefs.GetFloat ("rev_luxury_basementBonus_plus", 0);
		text_towerBonus.text = towerBonus + "%";
		text_basementBonus.text = basementBonus + "%";

		luxuryRewards = GDEDataManager.GetAllItems<GDEluxuryRewardData> ();
		upgradeLevel = PlayerPrefs.GetInt ("rev_luxury_level", 1);
		text_levelSign.text = "Lvl " + upgradeLevel;

		// The first check uses any nextReward left from earlier. After setNextReward picks the
		// reward for the stored level, the second check grants any rewards the current count has
		// already earned.
		checkForReward ();

		setNextReward ();

		checkForReward ();

		if (helper.googleManager.ach_high_society < 2) {
			helper.googleManager.achievement_highSociety (luxuryCitizens);
		}
	}

	/// <summary>
	/// Scales base plus new by space for display, then stores the total divided by space. For
	/// example, base 100, new 20 and space 2 show 240 and store 120.
	/// </summary>
	public void addCitizens (double newCitizens)
	{
		spaceMultiplier = System.Convert.ToDouble(PlayerPrefs.GetString ("rev_luxury_space_multiplier", "1"));

		double temp = System.Convert.ToDouble (PlayerPrefs.GetString ("All tower space", "1"));

		space = spaceMultiplier * temp;

		// Here a factor below 1 is raised to 1, so the count never shrinks when divided back for
		// saving.
		if (space < 1) {
			space = 1;
		}

		luxuryCitizens = (System.Convert.ToDouble (PlayerPrefs.GetString ("rev_luxury_citizens", "0")) + newCitizens) * space;

		text_citizens.text = helper.formMoney (luxuryCitizens);
		PlayerPrefs.SetString ("rev_luxury_citizens", (luxuryCitizens / space).ToString ());

		checkForReward ();

		if (helper.googleManager.ach_high_society < 2) {
			helper.googleManager.achievement_highSociety (luxuryCitizens);
		}
	}

	/// <summary>
	/// Level n maps to reward index n-1, so it expects a level of at least 1. Once the level passes
	/// the list, nextReward stays null and "Maximum reached." is shown.
	/// </summary>
	public void setNextReward ()
	{
		nextReward = null;

		if (upgradeLevel - 1 < luxuryRewards.Count) {
			nextReward = luxuryRewards [upgradeLevel - 1];
		}

		if (nextReward == null) {
			text_nextReward.text = "Maximum reached.";
		} else {

			string kind = string.Empty;

			if (nextReward.Kind == "tower") {
				kind = "Tower";
			}

			if (nextReward.Kind == "basement") {
				kind = "Basement";
			}

			if (nextReward.Kind == "both") {
				kind = "Both";
			}

			text_nextReward.text = "Next: " + kind + " +" + nextReward.Value + "%\nfor " + helper.formMoney (double.Parse (nextReward.Count)) + " cits";
		}
	}

	/// <summary>
	/// Loops because one large gain can pass several thresholds. For example, at level 1 with 5000
	/// citizens and thresholds of 1000 and 4000, two rewards are granted and the level becomes 3.
	/// </summary>
	private void checkForReward ()
	{
		if (nextReward != null) {
			while (nextReward != null && luxuryCitizens >= double.Parse (nextReward.Count)) {
				upgradeLevel++;
				text_levelSign.text = "Lvl " + upgradeLevel;

				giveReward (nextReward);

				setNextReward ();
			}

			// The level is saved once, after the loop, and only when there was a reward to check.
			PlayerPrefs.SetInt ("rev_luxury_level", upgradeLevel);
		}
	}

	private void giveReward (GDEluxuryRewardData reward)
	{
		string kind = string.Empty;

		if (reward.Kind == "tower") {
			kind = "Tower Bonus";
		}

		if (reward.Kind == "basement") {
			kind = "Basement Bonus";
		}

		if (reward.Kind == "both") {
			kind = "Tower & Basement Bonus";
		}

		// The achievement popup is skipped during simulation, but the bonus is still applied.
		if (!helper.simulationRunning) {
			helper.triggerAchievement ("High Society", helper.formMoney (double.Parse (reward.Count)) + " citizens", kind + " +" + reward.Value + "%");
		}

		// The kind is read from nextReward rather than reward; checkForReward passes nextReward
		// in, so both are the same object.
		if (nextReward.Kind == "tower") {
			PlayerPrefs.SetFloat ("rev_luxury_towerBonus", PlayerPrefs.GetFloat ("rev_luxury_towerBonus", 5) + float.Parse (reward.Value));
			towerBonus = PlayerPrefs.GetFloat ("rev_luxury_towerBonus", 5) + PlayerPrefs.GetFloat ("rev_luxury_towerBonus_plus", 0);
			text_towerBonus.text = towerBonus + "%";
		}

		if (nextReward.Kind == "basement") {
			PlayerPrefs.SetFloat ("rev_luxury_basementBonus", PlayerPrefs.GetFloat ("rev_luxury_basementBonus", 5) + float.Parse (reward.Value));
			basementBonus = PlayerPrefs.GetFloat ("rev_luxury_basementBonus", 5) + PlayerPrefs.GetFloat ("rev_luxury_basementBonus_plus", 0);
			text_basementBonus.text = basementBonus + "%";
		}

		if (nextReward.Kind == "both") {
			PlayerPrefs.SetFloat ("rev_luxury_towerBonus", PlayerPrefs.GetFloat ("rev_luxury_towerBonus", 5) + float.Parse (reward.Value));
			towerBonus = PlayerPrefs.GetFloat ("rev_luxury_towerBonus", 5) + PlayerPrefs.GetFloat ("rev_luxury_towerBonus_plus", 0);
			text_towerBonus.text = towerBonus + "%";

			PlayerPrefs.SetFloat ("rev_luxury_basementBonus", PlayerPrefs.GetFloat ("rev_luxury_basementBonus", 5) + float.Parse (reward.Value));
			basementBonus = PlayerPrefs.GetFloat ("rev_luxury_basementBonus", 5) + PlayerPrefs.GetFloat ("rev_luxury_basementBonus_plus", 0);
			text_basementBonus.text = basementBonus + "%";
		}

		// Bonuses change income, so the helper is told to recalculate all income.
		helper.updateAllIncome = true;
	}

	/// <summary>
	/// Only "Space" is handled. The multiplier is multiplied, not added, and is saved as a string;
	/// the view is refreshed only if the luxury entry is visible.
	/// </summary>
	public void giveUpgradeReward (string kind, float value)
	{
		if (kind == "Space") {
			spaceMultiplier *= value;
			PlayerPrefs.SetString ("rev_luxury_space_multiplier", spaceMultiplier.ToString ());

			print ("giveUpgradeReward with: " + spaceMultiplier + " / " + value);

			if (helper.tower.luxuryEntry.activeSelf) {
				setContent ();
			}
			helper.updateCitizenCount = true;
		}
	}
}
