/*
 * Drives one row of the wishes shop list. setContent must run first, because every other method
 * reads the upgradeData and cost it stores. It scales the record's cost, sets the row's colours
 * from its wallet section, and fills in the price text, button sprite and icon. updateBuyButton is
 * then polled to swap the button sprite when affordability changes, and it keeps the "yourself"
 * flag counter in step with the buyable field. buyNext charges dollars and saves the purchase in
 * PlayerPrefs. It also moves the stored bound keys, grants rewards, and notifies the wallet,
 * analytics, counters, menus and task managers.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;

public class WishesEntry : MonoBehaviour {
	public Helper2 helper;
	public Text text_name;
	public Text text_description;
	public Text text_costValue;
	public Text text_costUnit;
	public Text text_walletSection;
	public Image image;
	public Image image_walletSection;
	public Image image_background;
	public Button buyButton;
	/// <summary>
	/// Affordability as last seen by updateBuyButton; while true, this row has added one to the
	/// "yourself" flag counter.
	/// </summary>
	private bool buyable = false;
	private GDErevWishesUpgradesData upgradeData;
	public double cost;
	/// <summary>
	/// Set by setContent for the "monument" wallet section and read by checkMonumentReward after a
	/// purchase.
	/// </summary>
	private bool isMonument = false;
	
	// Use this for initialization
	void Start () {
		helper = GameObject.Find ("GameManager").GetComponent<Helper2>();
	}
	
	/// <summary>
	/// Sets the content.
	/// </summary>
	/// <param name="data">Data.</param>
	public void setContent(GDErevWishesUpgradesData data){
		// setContent can be called before Start has run, so helper is looked up here as well.
		if (helper == null) {
			helper = GameObject.Find ("GameManager").GetComponent<Helper2>();
		}
		// Starting from false means the next updateBuyButton call sees a change if the entry is
		// affordable, swaps the sprite and raises the flag counter.
		buyable = false;
		upgradeData = data;
		// The record stores its cost as a string; it is parsed and scaled by the global upgrade
		// modifier, e.g. "500" with a modifier of 1.5 gives 750.
		cost = double.Parse (upgradeData.Cost) * helper.gUpgradeMod;
		// Caps the cost at 9.99999e+305, so a huge product, including an overflow to infinity, is
		// shown and compared as that cap.
		if (cost > 9.99999e+305) {
			cost = 9.99999e+305;
		}
		text_name.text = upgradeData.Name;
		text_description.text = upgradeData.Description;
		text_walletSection.text = helper.toUpperCase(upgradeData.WalletSection);
		// Only the "monument" section gets the orange palette and the monument reward; every other
		// section gets the default colours.
		if(data.WalletSection == "monument"){
			isMonument = true;
			image_walletSection.color = new Color32(222,140,28,255);
			text_walletSection.color = new Color32(255,255,255,255);
			image_background.color = new Color32(255,208,228,146);
			text_name.color = new Color32(174,86,28,255);
		}else{
			isMonument = false;
			image_walletSection.color = new Color32(170,117,77,255);
			text_walletSection.color = new Color32(254,236,137,255);
			image_background.color = new Color32(255,255,255,146);
			text_name.color = new Color32(241,140,53,255);
		}

		//Button:
		setBuyButton();

		//Graphic:
		setGraphic();
	}

	public void setBuyButton(){
		string cashResult = helper.formMoney (cost);
		// The formatted amount is split on spaces: the first token follows "$" in the value text,
		// a second token, if any, becomes the unit, and any further tokens are dropped.
		string[] resultComponents = cashResult.Split (' ');
		string mainResult = resultComponents [0];
		if (resultComponents.Length > 1) {
			string costUnit = resultComponents [1];
			// Units longer than 20 characters are cut to 20 characters plus a dot.
			if (costUnit.Length > 20) {
				costUnit = costUnit.Substring(0,20)+".";
			}

			text_costUnit.gameObject.SetActive(true);
			text_costUnit.text = costUnit;
		}else{
			text_costUnit.gameObject.SetActive(false);
		}
		text_costValue.text = "$"+mainResult;

		// This sets only the sprite, not the buyable field, so the flag counter is left for
		// updateBuyButton to adjust.
		if (helper.checkBalance(cost,"Dollar")==false) {
			buyButton.image.sprite = helper.loadSprite("misc","button03_04_gray");
		}else{
			buyButton.image.sprite = helper.loadSprite("misc","button06_02");
		}
	}
	
	/// <summary>
	/// Buy the player a new item.
	/// </summary>
	public void buyNext(){
		// Nothing happens if the dollar balance cannot cover the cost.
		if(helper.checkBalance(cost,"Dollar")==true){
			helper.playCashSound();
			helper.setBalance(-cost,"Dollar");
			// Undoes the +1 that updateBuyButton added to the flag counter when this entry became
			// affordable.
			if(buyable){
				helper.flagManager.setFlagCounter("yourself",-1);
			}
			// Marks the purchase under the numeric Id key, which setNewBounds reads for other Ids,
			// and then under the lowercase name.
			PlayerPrefs.SetInt ("rev_wishes_" + upgradeData.Id + "_bought" , 1);


			PlayerPrefs.SetInt ("rev_wishes_" + upgradeData.Name.ToLower() + "_bought" , 1);

			setNewBounds();

			checkForHeartReward();
			checkMonumentReward();
			// A "wish" section purchase shows the biggest-wish hint and logs progress instead of
			// asking the wallet for a section reward.
			if(upgradeData.WalletSection != "wish"){
				helper.wallet.checkForReward(upgradeData.WalletSection);
			}else{
				helper.hintReminder.hint_biggestWish.SetActive(true);
				helper.analytics.logEvent_progress("biggestWish","");
			}
			helper.analytics.logEvent_progress_wishes(upgradeData.Id);


			if(upgradeData.ReloadLove){
				helper.menuRevamp.reInitializeLoveUpgrades();

			}

			helper.counterManager.setWishes(true,1);

			if (upgradeData.Achievment) {
				helper.googleManager.achievement_belongings("wishes",upgradeData.Name);
			}
			helper.googleManager.belongings_bought = true;

			helper.menuRevamp.addSingleWishesUpgrade(this.transform,upgradeData);
			//task_upgrade03
			if(helper.gotAllHints == false && helper.counterManager.cur_wishes <= 10 && helper.taskManager.ready == true && helper.taskManager.currentTask.name == "task_upgrade03"){
				helper.taskManager.progressTask (1);
			}

			if(helper.taskManagerReal.currentTask.kind == "upgrade_wishes"){
				helper.taskManagerReal.progressTask(1);
			}

		}else{
			
		}
	}
	
	/// <summary>
	/// Updates the state of the buy button.
	/// </summary>
	public void updateBuyButton(){
		// Acts only on a change, so the flag counter moves by exactly one per transition: +1 on
		// becoming affordable, -1 on losing it.
		bool currentBalanceState = helper.checkBalance(cost,"Dollar");
		if (currentBalanceState != buyable) {
			buyable = currentBalanceState;
			if (currentBalanceState == false) {
				buyButton.image.sprite = helper.loadSprite("misc","button03_04_gray");
				helper.flagManager.setFlagCounter("yourself",-1);
			} else {
				buyButton.image.sprite = helper.loadSprite("misc","button06_02");
				helper.flagManager.setFlagCounter("yourself",1);
			}
		}
	}
	
	/// <summary>
	/// Sets the graphic.
	/// </summary>
	private void setGraphic() {
		string objectDef = "dummy01";
		string directory = "UpgradeIcons/";
		objectDef = upgradeData.Graphic;
		directory = "WishesIcons";
		// The icon comes from the WishesIcons folder under the name in upgradeData.Graphic.
		Sprite icon = helper.loadSprite(directory,objectDef);
		
		image.GetComponent<Image>().sprite = icon;
	}
	
	/// <summary>
	/// Example: lowBound 3, Ids 4 and 5 already bought, buying 6. The loop walks down 5, 4 and
	/// reaches 3, then scans upward from 7, and the first unbought j sets lowBound to j-1. If 7 is
	/// unbought, lowBound becomes 6. Any unbought Id between the old bound and this one stops the
	/// walk with no change.
	/// </summary>
	private void setNewBounds(){
		int lastLowBound = PlayerPrefs.GetInt ("rev_wishes_lowBound",1);
		if(upgradeData.Id > lastLowBound){
			for(int i = upgradeData.Id-1;i>=lastLowBound;i--){
				if(PlayerPrefs.GetInt ("rev_wishes_" + i + "_bought" , 0) == 1 || i == lastLowBound){
					if(i == lastLowBound){
						for(int j = upgradeData.Id+1;j < GDEDataManager.GetAllItems<GDErevWishesUpgradesData>().Count;j++){
							if(PlayerPrefs.GetInt ("rev_wishes_" + j + "_bought" , 0) == 1){
								continue;
							}else{
								PlayerPrefs.SetInt("rev_wishes_lowBound",j-1);
								break;
							}
							
						}
						break;
					}
				}else{
					break;
				}
			}
		}
		
		// highBound keeps the highest Id bought so far, starting from 1.
		int lastHighBound = PlayerPrefs.GetInt ("rev_wishes_highBound",1);
		if(upgradeData.Id > lastHighBound){
			PlayerPrefs.SetInt("rev_wishes_highBound",upgradeData.Id);
		}
	}
	
	/// <summary>
	/// Checks for heart reward.
	/// </summary>
	private void checkForHeartReward(){
		// Counts from 1 to 10. On the tenth wish it grants 3 hearts and wraps to 0, so the reward
		// repeats every ten purchases.
		int multipleWishCounter = PlayerPrefs.GetInt ("rev_wishes_reward_count", 0)+1;
		if(multipleWishCounter == 10){
			helper.setBalanceFlow(3,"Heart");
			helper.triggerAchievement("Heart Bonus","Fulfilled 10 wishes","Hearts +3");
			
			multipleWishCounter = 0;
		}
		
		PlayerPrefs.SetInt ("rev_wishes_reward_count",multipleWishCounter);

		helper.menuRevamp.setWishesHeader();
		
	}

	/// <summary>
	/// Checks for monument reward.
	/// </summary>
	private void checkMonumentReward(){
		if(isMonument == true){
			// The base of 1000 know-how is raised by knowHowGain percent, e.g. a gain of 200 gives
			// 1000 * 3 = 3000.
			float monumentReward = 1000f * (1f + helper.blueprintManager.knowHowGain/100);
			helper.setBalanceFlow(monumentReward,"Knowhow");
			helper.triggerAchievement("Monument Bonus", "Got monument knowledge", "Know-how +"+monumentReward);
		}
		
	}

	/// <summary>
	/// Quick buy.
	/// </summary>
	public void quickBuy(){
		buyNext ();
	}
}
