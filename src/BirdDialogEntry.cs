/*
 * Fills one row of the bird collection dialog from a bird data record: name, description, an icon
 * from the ShopIcons sprites, colours set by the saved unlock flag, and a selection toggle. The
 * toggle appears only for unlocked birds that are not extras. Clicking it clears the other toggles
 * through Birds, marks this row, and has Birds switch the flocks to this bird.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameDataEditor;

public class BirdDialogEntry : MonoBehaviour {

	public Helper2 helper;

	public Image image_bird;
	public Image image_bgRight;
	public Image image_bgLeft;
	public Toggle toggle;
	public bool isToggled;
	public Text text_name;
	public Text text_description;

	public GDErevBirdsData birdData;
	public bool unlocked;

	void Start () {
		helper = GameObject.Find("GameManager").GetComponent<Helper2>();
	}

	public void setContent(GDErevBirdsData data){
		// Birds.dialog_initializeBirds can call setContent before this component's Start has run,
		// so helper is looked up here too.
		if(helper == null){
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}

		birdData = data;
		// Only a stored value of exactly 1 counts as unlocked; a missing key reads as 0, which
		// means locked.
		unlocked = PlayerPrefs.GetInt("birds_"+birdData.Name,0) == 1;

		text_name.text = birdData.Name;
		text_description.text = birdData.Description;
		setGraphic();
		setToggle();
		setChangesForExtra();
	}

	void setGraphic(){
		string name = "dummy01";
		string place = "ShopIcons";
		name = birdData.Graphic;

		Sprite sprite = helper.loadSprite(place, name);

		image_bird.GetComponent<Image>().sprite = sprite;

		if(unlocked ){
			image_bgLeft.GetComponent<Image>().color = new Color32(249,211,110,255);
			image_bgRight.GetComponent<Image>().color = new Color32(249,211,110,255);
			image_bird.GetComponent<Image>().color = new Color32(56,56,56,255);
		}else{
			image_bgLeft.GetComponent<Image>().color = new Color32(255,237,191,255);
			image_bgRight.GetComponent<Image>().color = new Color32(255,237,191,255);
			image_bird.GetComponent<Image>().color = new Color32(156,126,126,255);
		}



	}

	void setToggle(){

		if( unlocked ){
			toggle.gameObject.SetActive(true);
			// The bird's Name is compared with Birds.activeBird, so a Name must match that string
			// exactly for its row to start selected.
			if(helper.birds.activeBird == birdData.Name){
				toggle.isOn = true;
				isToggled = true;
			}else{
				toggle.isOn = false;
				isToggled = false;
			}
		}else{
			toggle.gameObject.SetActive(false);
		}
	}

	public void clickedToggle(){
		print("clickedToggle");
		// Clicking a row that is already selected, or a locked one, changes nothing.
		if(unlocked && !isToggled){
			helper.birds.deselectAllToggles();
			isToggled = true;
			toggle.isOn = true;
			helper.birds.triggerChangeBird(birdData.Name);
		}

	}

	/// <summary>
	/// Runs after setToggle, so an extra bird never shows a toggle, even when it is unlocked.
	/// </summary>
	public void setChangesForExtra(){
		if(this.birdData.Extra){
			toggle.gameObject.SetActive(false);
		}
	}


}
