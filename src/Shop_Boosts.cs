using UnityEngine;

/// <summary>
/// A VIP boost card in the store. kind is the boost's stored name "&lt;modifier&gt;x&lt;hours&gt;h",
/// e.g. "2x1h"; a bought boost goes to the inventory ("boost_&lt;kind&gt;_count").
/// </summary>
public class Shop_Boosts : MonoBehaviour {

	public Helper2 helper;

	public string kind;
	public int gold_price;

	/// <summary>
	/// The first call only opens the shop's confirm dialog; the purchase goes through on the call
	/// made by confirmSafetyDialog while that dialog is visible.
	/// </summary>
	public void buy() {
		if(helper.checkBalance(gold_price, "Gold")) {
			string name = kind.Split('x')[0] + "x Boost for " + kind.Split('x')[1];
			if(!helper.shopManager.safetyDialog.activeSelf) {
				helper.shopManager.showSafetyDialog(this, name, gold_price);
				return;
			}

			helper.playCashSound();
			helper.setBalance("shop_boost" + kind, -gold_price, "Gold");
			helper.setBalance(1, "Boost" + kind);
			helper.triggerAchievement("VIP Boost", "Bought a " + name, "Find it in your inventory.");
		}
		else {
			helper.shopManager.showGoldNeededDialog();
		}
	}
}
