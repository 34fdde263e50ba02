using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A time saver card in the store. kind is the stored name, e.g. "2h" or "1d"; a bought time saver
/// goes to the inventory ("timeSaver_&lt;kind&gt;_count"), where Dialog_Inventory activates it.
/// </summary>
public class Shop_TimeSaver : MonoBehaviour {

	public Helper2 helper;

	public string kind;
	public int gold_price;

	public Text text_description;
	public Text text_price;

	/// <summary>
	/// Shows what the time saver would earn at the current income, as the inventory does.
	/// </summary>
	public void setContent() {
		if(helper == null) {
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}

		int seconds = getHours() * 3600;

		// A zero income is shown as 1 per second, so the preview never shows zero money.
		double balancePerSecond = helper.tower.currentBalancePerSecond;
		if(balancePerSecond <= 0) {
			balancePerSecond = 1;
		}
		double earnedMoney = balancePerSecond * seconds;
		if(earnedMoney > 9.99999E+305) {
			earnedMoney = 9.99999E+305;
		}
		double earnedExpansion = helper.tower.currentExpansionPerSecond * seconds;

		text_description.text = "You'll earn $" + helper.formMoney(earnedMoney) + " \nand ★" + helper.formMoney(earnedExpansion) + ".";
		text_price.text = gold_price.ToString();
	}

	// The kind is a number plus 'h' or 'd', e.g. "2d" gives 48.
	int getHours() {
		int amount = int.Parse(kind.Remove(kind.Length - 1));
		if(kind.EndsWith("d")) {
			amount *= 24;
		}
		return amount;
	}

	/// <summary>
	/// The first call only opens the shop's confirm dialog; the purchase goes through on the call
	/// made by confirmSafetyDialog while that dialog is visible.
	/// </summary>
	public void buy() {
		if(helper.checkBalance(gold_price, "Gold")) {
			if(!helper.shopManager.safetyDialog.activeSelf) {
				helper.shopManager.showSafetyDialog(this, getHours().ToString(), gold_price);
				return;
			}

			helper.playCashSound();
			helper.setBalance("shop_timeSaver" + kind, -gold_price, "Gold");
			helper.setBalance(1, "TimeSaver" + kind);
			helper.analytics.logEvent_bought_timeSaver(kind);
			helper.triggerAchievement("Time Saver", "Bought a " + getHours() + "h Time Saver", "Find it in your inventory.");
			setContent();
		}
		else {
			helper.shopManager.showGoldNeededDialog();
		}
	}
}
