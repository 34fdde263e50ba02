using UnityEngine;
using EasyMobile;

/// <summary>
/// The store's answer to InAppPurchasing.Purchase. A completed purchase sets the purchase_ flag that
/// the shop reads for that product and grants what the code shows the product holds; a failed one
/// grants nothing. Products whose content the scripts don't show only set their flag, if any.
/// </summary>
public partial class ShopRevamp {

	void Awake() {
		InAppPurchasing.PurchaseCompleted += purchaseCompleted;
		InAppPurchasing.PurchaseFailed += purchaseFailed;
	}

	void OnDestroy() {
		InAppPurchasing.PurchaseCompleted -= purchaseCompleted;
		InAppPurchasing.PurchaseFailed -= purchaseFailed;
	}

	void purchaseCompleted(string product) {
		helper.addDebugPrint("purchase completed: " + product);
		switch(product) {
		// The daily-reward boosts, as text_dr_purchase_desc1..3 describe them: 7 days, 30 days, for ever.
		case "Daily Reward 01": boostFooter_addDays(7); return;
		case "Daily Reward 02": boostFooter_addDays(30); return;
		case "Daily Reward 03": boostFooter_addDays(0); return;
		case "Permanent Citizens":
			PlayerPrefs.SetInt("purchase_keepProgress", 1);
			helper.prestige.claimNow_keepEverything();
			return;
		case "Onetime VIP Special": PlayerPrefs.SetInt("purchase_boostSpecialOffer01", 1); break;
		case "Monthy September 20": PlayerPrefs.SetInt("purchase_monthlyOffer_september20", 1); break;
		case "Monthy October 20": PlayerPrefs.SetInt("purchase_monthlyOffer_october20", 1); break;
		default:
			if(!product.StartsWith("Special Offer ")) {
				return;
			}
			PlayerPrefs.SetInt("purchase_specialOffer0" + product.Substring("Special Offer ".Length), 1);
			break;
		}
		// A bought offer is hidden from the shop.
		manageSpecialOffers();
	}

	void purchaseFailed(string product) {
		helper.addDebugPrint("purchase failed: " + product);
	}
}
