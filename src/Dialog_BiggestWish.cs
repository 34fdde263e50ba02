/*
 * Builds an end-of-game summary when the dialog is enabled, filling each text with a sentence
 * drawn from saved statistics, the wallet's sculpture section and the tower's citizen counts.
 * Large counters are stored as strings, converted to double and shown with the helper's money
 * formatter, while durations go through secondsToDate. giveGold pays a fixed 2500 gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog_BiggestWish : MonoBehaviour 
{
	public Helper2 helper;
	public Text text_sculptures;
	public Text text_birds;
	public Text text_speedUps;
	public Text text_investors;
	public Text text_spinsShuffles;
	public Text text_charger;
	public Text text_tasks;
	public Text text_researcher;
	public Text text_wallet;
	public Text text_idleTime;
	public Text text_buildings;
	public Text text_buildingLevels;
    public Text text_citizens;

	void OnEnable() 
	{
		// Runs on every enable, so the playthrough counter grows each time the dialog opens after
		// the biggest wish was bought.
		if(PlayerPrefs.GetInt("rev_wishes_my biggest wish_bought", 0)==1)
		{
			PlayerPrefs.SetInt("statistics_playthroughs", PlayerPrefs.GetInt("statistics_playthroughs", 0) + 1);
		}

		// Collection count
		var sculptures = helper.gdeManager.wallet_sections["sculpture"];
		int sculpturesBought = 0; 
		int sculpturesTotal = sculptures.Count; 
		for(int i = 0; i < sculptures.Count; i++)
		{
			if(PlayerPrefs.GetInt("rev_love_" + sculptures[i].Name.ToLower() + "_bought", 0) == 1)
			{
				sculpturesBought++;
			}
		}
		int sculpturesOpen = sculpturesTotal - sculpturesBought; 
		string collectionText = "You have a big collection of sculpture art. " + sculpturesBought + " in number."; 
		if(sculpturesOpen > 0)
		{
			collectionText = collectionText + " " + sculpturesOpen + " still on your list.";
		}
        text_sculptures.text = collectionText;

		// General game info health
		int birdsClicked = PlayerPrefs.GetInt("statistics_birdsClicked", 0);
        text_birds.text = "During the game you scared "+birdsClicked+" birds from the rooftop.";

		int speedUpsClicked = PlayerPrefs.GetInt("statistics_speedUps", 0);
		text_speedUps.text = "Also you clicked the 'Speed - Ups'-button "+speedUpsClicked+" times.";
		
		// Investor, idea, research time and idle time totals are read as strings and converted, so
		// a missing key falls back to 0.
		double investors =  System.Convert.ToDouble(PlayerPrefs.GetString("statistics_prestigeInvestors", "0"));
		int restarts = PlayerPrefs.GetInt("statistics_prestigeRestarts", 0);
		text_investors.text = "You were able to attract "+helper.formMoney(investors)+" investors and started from scratch "+restarts+" times.";

		int statistics_spins = PlayerPrefs.GetInt("statistics_spins", 0);
		int statistics_shuffles = PlayerPrefs.GetInt("statistics_shuffles", 0);
		text_spinsShuffles.text = "You tried your luck with "+statistics_spins+ " spins at the Wheel of Fortune and shuffled your rewards "+statistics_shuffles+" times.";
		
		int statistics_chargerStarted = PlayerPrefs.GetInt("statistics_chargerStarted", 0);
		int statistics_chargerCharges = PlayerPrefs.GetInt("statistics_chargerCharges", 0);
		text_charger.text = "You used the Turbo Charger down in the basement "+statistics_chargerStarted+ " times.  In total it consumed "+statistics_chargerCharges+" charges.";
		
		int statistics_taskStarted = PlayerPrefs.GetInt("statistics_taskStarted", 0);
		int statistics_takSuccessful = PlayerPrefs.GetInt("statistics_takSuccessful", 0);
		text_tasks.text = "During the game you startet "+statistics_taskStarted+" tasks and finished "+statistics_takSuccessful+" of them successfully.";
		
		double ideas =  System.Convert.ToDouble(PlayerPrefs.GetString("statistics_researchIdeas", "0"));
		double time =  System.Convert.ToDouble(PlayerPrefs.GetString("statistics_researchTime", "0"));
		text_researcher.text = "In total your researchers produced an amount of "+helper.formMoney(ideas)+" ideas and were busy for "+secondsToDate(time)+".";
		
		int statistics_walletOpend = PlayerPrefs.GetInt("statistics_walletOpend", 0);
		int statistics_quickbuyUsed = PlayerPrefs.GetInt("statistics_quickbuyUsed", 0);
		text_wallet.text = "You browsed through your walltet "+statistics_walletOpend+" times. And you used the quickbuy function "+statistics_quickbuyUsed+" times.";
		
		double idle =  System.Convert.ToDouble(PlayerPrefs.GetString("statistics_idleTime", "0"));
		text_idleTime.text = "In total you idled for "+ secondsToDate(idle)+".";
		
		int statistics_buildingManually = PlayerPrefs.GetInt("statistics_buildingManually", 0);
		int statistics_buildingBlueprint = PlayerPrefs.GetInt("statistics_buildingBlueprint", 0);
		text_buildings.text = "You constructed "+statistics_buildingManually+" buildings manually and "+statistics_buildingBlueprint+" by the use of blueprints.";
		
		// The maximum comes from the saved best score. The average is whole levels from integer
		// division, e.g. 125 levels over 10 manual buildings gives 12; without manual buildings
		// the plain total is shown instead.
		int statistics_buildingLevelsMax = PlayerPrefs.GetInt("BEST_SCORE", 0);
		int statistics_buildingLevels = PlayerPrefs.GetInt("statistics_buildingLevels", 0);
		int statistics_buildingLevelsAvrg = statistics_buildingLevels;
		if(statistics_buildingManually > 0)
		{
			statistics_buildingLevelsAvrg = statistics_buildingLevels / statistics_buildingManually;
		}
		text_buildingLevels.text = "Your maximum building level during build mode was "+statistics_buildingLevelsMax+" and "+statistics_buildingLevelsAvrg+" on average. "+statistics_buildingLevels+ " blocks altogether if you sum it up.";

		// Citizens are summed over every tower entry as a double so the total can use the same
		// formatter as money.
		double citizensCount = 0.0f;
		for(int i=0; i<helper.tower.allTowerEntriesData.Count; i++)
		{
			citizensCount += helper.tower.allTowerEntriesData[i].citizens;
		}
		text_citizens.text = "Today your Sky Tower is home for " + helper.formMoney(citizensCount)+" citizens.";
	}

	private string secondsToDate(double seconds)
	{
		// Only days, hours and minutes are shown and seconds are dropped, e.g. 90061 seconds give
		// 1d 1h 1m.
		System.TimeSpan t = System.TimeSpan.FromSeconds( seconds );
		int sec = t.Days;
		int sec2 = t.Hours;
		int sec3 = t.Minutes;
		return sec+"d "+sec2+"h "+sec3+"m";
	}

	public void giveGold()
	{
		helper.setBalanceFlow("biggestWish", 2500, "Gold");
	}
}
