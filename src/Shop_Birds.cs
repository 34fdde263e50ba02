using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// A bird card in the store, priced in Golden Bricks by the bird's Cost. Buying unlocks the bird
/// ("birds_" + Name), counts it for the collection and makes it the active flock.
/// </summary>
public class Shop_Birds : MonoBehaviour {

	public Helper2 helper;

	public Image image_bird;
	public Text text_name;
	public Text text_description;
	public Text text_price;

	public GDErevBirdsData birdData;

	/// <summary>
	/// setContent can run before Start (Birds.Start calls it), so helper is looked up here.
	/// </summary>
	public void setContent(GDErevBirdsData data) {
		if(helper == null) {
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}

		birdData = data;

		text_name.text = birdData.Name;
		text_description.text = birdData.Description;
		text_price.text = birdData.Cost.ToString();
		image_bird.GetComponent<Image>().sprite = helper.loadSprite("ShopIcons", birdData.Graphic);
	}

	/// <summary>
	/// The first call only opens the shop's confirm dialog; the purchase goes through on the call
	/// made by confirmSafetyDialog while that dialog is visible.
	/// </summary>
	public void buy() {
		if(helper.checkBalance(birdData.Cost, "Gold")) {
			if(!helper.shopManager.safetyDialog.activeSelf) {
				helper.shopManager.showSafetyDialog(this, birdData.Name, birdData.Cost);
				return;
			}

			helper.playCashSound();
			helper.setBalance("shop_bird", -birdData.Cost, "Gold");
			PlayerPrefs.SetInt("birds_" + birdData.Name, 1);
			int birdCounter = PlayerPrefs.GetInt("birds_counter", 1) + 1;
			PlayerPrefs.SetInt("birds_counter", birdCounter);
			helper.analytics.logEvent_bought_bird(birdData.Name);
			helper.triggerAchievement("New Bird", birdData.Name, "Your flock changed.");

			helper.birds.triggerChangeBird(birdData.Name);
			helper.birds.checkCollectionReward();
			helper.birds.setHeader();
			// Rebuilding the lists hides this card and unlocks the bird's toggle in the dialog.
			helper.birds.shop_initializeBirds();
			helper.birds.dialog_initializeBirds();

			if(birdCounter >= 12) {
				helper.googleManager.achievement_birds_all();
			}
		}
		else {
			helper.shopManager.showGoldNeededDialog();
		}
	}
}
