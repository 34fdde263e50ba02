/*
 * A Unity component that draws a paged wallet collection book and grants collection rewards. For
 * the current section it fills entry slots from gdeManager.wallet_sections, showing each slot as
 * owned or unknown based on PlayerPrefs purchase flags. It then groups the entries in threes into
 * notes, and each note pays a one-time reward once all three of its entries are owned.
 * showWalletSection redraws everything, while showWalletSection_short only recomputes ownership
 * and pays pending rewards; both share sectionNumber and call setFamilyEntries first, so family
 * records already carry their purchased names. setFlavour and the title dropdown handle the
 * banknote, title and business-card art.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using GameDataEditor;

public class Wallet : MonoBehaviour {
	public GDEManager gdeManager;
	public Helper2 helper;
	public GameObject wallet_menu;
	public Text wallet_bill;
	public Text wallet_title;
	public Text wallet_millionaire;
	public Text wallet_section;
	public Text wallet_counter;
	public GameObject wallet_entry_container;
	public GameObject wallet_note_container;
	public Image wallet_image_turn_page;
	public Button wallet_button_right;
	public Button wallet_button_left;
	/// <summary>
	/// Direct children of wallet_entry_container in sibling order; slot i shows walletSection[i].
	/// Each slot is expected to have an icon Image at child 0/0, a name strip at child 1 with its
	/// Text at 1/0, and description Text at 2/0/1/0.
	/// </summary>
	List<GameObject> wallet_entries;
	/// <summary>
	/// Note i covers entries 3i, 3i+1 and 3i+2 of the current section.
	/// </summary>
	public List<GameObject> wallet_notes;

	private string[] sectionNames;
	private string[] sectionHeaders;
	private string[] sectionNotes;
	/// <summary>
	/// sectionNotesArray[sectionNumber][note] is a reward string: an integer amount followed by one
	/// suffix letter, g, h, e or k, e.g. "25g".
	/// </summary>
	private string[][] sectionNotesArray;
	/// <summary>
	/// Zero-based index into sectionNames, sectionHeaders and sectionNotesArray; the page buttons
	/// keep it between 0 and 16.
	/// </summary>
	private int sectionNumber;

	public GameObject test;
	public GameObject handOpject;
	public GameObject handPressed;
	/// <summary>
	/// Handle of the pointing-hand hint coroutine; non-null only while turnPage has not yet stopped
	/// it.
	/// </summary>
	private Coroutine cr_hand;
	private int firstVisitWallet;

	public Dropdown titleDropdown;
	public Image image_businessCard;

	/// <summary>
	/// One flag per filled slot of the current section, rebuilt on every show; the note loops index
	/// into it, so it must be filled before them.
	/// </summary>
	private List<bool> entriesValid = new List<bool> ();
	private string titleKind = "normal"; // normal, halloween, christmas, love, egg, bee, icecream


	/// <summary>
	/// Start repeats these same reads, so whatever gdeManager holds at Start time is what the
	/// wallet uses until the next show call re-reads it.
	/// </summary>
	public void Awake(){
		print ("=================Wallet Awake================\n");
		// Cast<Transform> enumerates only direct children, so nested objects never become slots.
		wallet_entries = wallet_entry_container.transform.Cast<Transform> ().ToList ().ConvertAll (t => t.gameObject);
		wallet_notes = wallet_note_container.transform.Cast<Transform> ().ToList ().ConvertAll (t => t.gameObject);
		sectionNames = gdeManager.sectionNames;
		sectionHeaders = gdeManager.sectionHeaders;
		sectionNotes = gdeManager.sectionNotes;
		sectionNotesArray = gdeManager.sectionNotesArray;

	}


	public void Start () {
		print ("=================Wallet Start================\n");
		wallet_entries = wallet_entry_container.transform.Cast<Transform> ().ToList ().ConvertAll (t => t.gameObject);
		wallet_notes = wallet_note_container.transform.Cast<Transform> ().ToList ().ConvertAll (t => t.gameObject);
		sectionNames = gdeManager.sectionNames;
		sectionHeaders = gdeManager.sectionHeaders;
		sectionNotes = gdeManager.sectionNotes;
		sectionNotesArray = gdeManager.sectionNotesArray;

	}


	/// <summary>
	/// "fromMenu" keeps the current sectionNumber and counts a wallet opening; any other value must
	/// be a key of wallet_sections and moves the page to that section. The section arrays are
	/// re-read, and setFamilyEntries runs before entries are read, so renamed family records are
	/// shown.
	/// </summary>
	public void showWalletSection(string sectionName){
		print ("showWalletSection for " + sectionName + "\n");
		sectionNames = gdeManager.sectionNames;
		sectionHeaders = gdeManager.sectionHeaders;
		sectionNotes = gdeManager.sectionNotes;
		sectionNotesArray = gdeManager.sectionNotesArray;
		setFlavour ();
		setFamilyEntries ();
		string wife = PlayerPrefs.GetString("rev_love_wife","Gerda");
		List<GDErevWalletCollectorData> walletSection = new List<GDErevWalletCollectorData> ();
		if (sectionName == "fromMenu") {
			walletSection = gdeManager.wallet_sections [sectionNames [sectionNumber]];
			PlayerPrefs.SetInt ("statistics_walletOpend", PlayerPrefs.GetInt ("statistics_walletOpend", 0) + 1);
		} else {
			// Worked example: a section whose gdeManager.sectionNumber entry is 3 becomes index 2
			// here.
			walletSection = gdeManager.wallet_sections [sectionName];
			sectionNumber = gdeManager.sectionNumber [sectionName] - 1; // if section number would be 5, key 5 does not exist anymore
		}
		// Runs after sectionNumber is final so the arrows match the page being shown.
		setTurnPageImage ();
		if (PlayerPrefs.GetInt ("firstVisitWallet", 0) == 0) {
			cr_hand = StartCoroutine (cr_showHand ());
		}
		entriesValid.Clear ();
		wallet_section.text = sectionHeaders[sectionNumber];
		int counter = 0;
		// Placeholder for unowned entries; the family page (header compared case-insensitively)
		// uses different wording.
		string unknownText = "Not bought yet";
		if (sectionHeaders[sectionNumber].ToLower () == "my family") {
			unknownText = "Not known yet";
		}
		// Slots past the section's length are hidden; a section longer than the slot list shows
		// only its first wallet_entries.Count entries.
		for (int i = 0; i < wallet_entries.Count; i++) {
			if (i < walletSection.Count) {
				wallet_entries [i].SetActive (true);
				var collData = walletSection [i];
				wallet_entries [i].transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = collData.Name;
				// Fallback icon when the record has no graphic; otherwise the folder depends on
				// whether the entry is a family/sculpture item or a wish.
				string graphic = "dummy01";
				string graphicFolder = "UpgradeIcons/";
				if (collData.Graphic.Length > 0) {
					graphic = collData.Graphic;
					if (collData.WalletSection == "family dummy" || collData.WalletSection == "sculpture") {
						graphicFolder = "LoveIcons";
					} else {
						graphicFolder = "WishesIcons";
					}
				}		
				Sprite sprite = helper.loadSprite (graphicFolder, graphic);
				wallet_entries [i].transform.GetChild(0).GetChild (0).GetComponent<Image>().sprite = sprite;
				bool owned = false;
				// Ownership key is lowercased name between a prefix and "_bought", e.g. "My son
				// Luke" gives "rev_love_my son luke_bought", the same key setFamilyEntries writes.
				if (collData.WalletSection == "family dummy" || collData.WalletSection == "sculpture") {
					if(PlayerPrefs.GetInt("rev_love_"+collData.Name.ToLower()+"_bought",0) == 1){
						owned = true;
					}
				} else {
					if(PlayerPrefs.GetInt("rev_wishes_"+collData.Name.ToLower()+"_bought",0) == 1){
						owned = true;
					}
				}
				// Unowned: slot and icon drop to alpha 50/255 (about 20%), the name strip turns
				// grey, and both name and description show the placeholder.
				if (!owned) {
					wallet_entries [i].GetComponent<Image> ().color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 50 / 255f);
					wallet_entries [i].transform.GetChild(0).GetChild(0).GetComponent<Image> ().color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 50 / 255f);
					wallet_entries [i].transform.GetChild(1).GetComponent<Image> ().color = new Color (155 / 255f, 165 / 255f, 158 / 255f, 255 / 255f);
					wallet_entries [i].transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = unknownText;
					wallet_entries [i].transform.GetChild (2).GetChild (0).GetChild(1).GetChild(0).GetComponent<Text> ().text = unknownText;
					entriesValid.Add (false);
				} else {
					wallet_entries [i].GetComponent<Image> ().color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
					wallet_entries [i].transform.GetChild(1).GetComponent<Image> ().color = new Color (126 / 255f, 175 / 255f, 138 / 255f, 255 / 255f);
					wallet_entries [i].transform.GetChild(0).GetChild(0).GetComponent<Image> ().color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
					if (collData.WalletSection == "sculpture") {
						// The replaced text is written back into the shared record, so later calls
						// find no "#wife" left to replace.
						collData.Description = collData.Description.Replace ("#wife", wife);
					}
					// A "Dummy" description leaves whatever text the slot's description field
					// already holds.
					if (collData.Description == "Dummy") {
						print ("do nothing");
					} else {
						wallet_entries [i].transform.GetChild (2).GetChild (0).GetChild(1).GetChild(0).GetComponent<Text> ().text = collData.Description;
					}
					entriesValid.Add (true);
					counter++;
				}
			} else {
				wallet_entries [i].SetActive (false);
			}
		} 
		// Counts visible notes; it drives the scroll content height below.
		int rows = 0;
		for (int i = 0; i < wallet_notes.Count; i++) {
			// Note i appears only when its three entries exist: 7 entries give 7 >= 3 and 7 >= 6,
			// so notes 0 and 1 show, and note 2 (needing 9) is hidden.
			if (walletSection.Count() >= 3 + (i) * 3) {
				wallet_notes [i].SetActive (true);
				int foundTasks = 0;
				for (int j = i*3; j < 3+(i*3); j++) { 
					if (entriesValid[j]) {
						foundTasks++;
					}
				}
				wallet_notes [i].transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = "(" + foundTasks + "/3)";			
				// The reward label is set on every redraw; giveReward itself pays at most once per
				// section and note.
				setNoteReward (i);
				if (foundTasks == 3) {
					wallet_notes[i].transform.GetComponent<Image> ().sprite = helper.loadSprite ("misc", "wallet_note04");
					giveReward (i);
				} else {
					wallet_notes[i].transform.GetComponent<Image>().sprite = helper.loadSprite ("misc", "wallet_note03");
				}
				rows++;
			} else {
				wallet_notes [i].SetActive (false);
			} 
		} 
	
		wallet_counter.text = "" + counter + " / " + walletSection.Count;	
		// Height = 900 + 237 per visible note + 120; two notes give 1494.
		test.GetComponent<RectTransform>().SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical,  900+ rows*237+ 120);

	}
		

	/// <summary>
	/// Suffix letter picks the icon and the label drops that letter: "25g" shows the brick sprite
	/// and "25". An unknown suffix keeps the previous icon, and an empty string would make
	/// Substring throw.
	/// </summary>
	private void setNoteReward(int number){
		string rewardString = sectionNotesArray [sectionNumber] [number];
		if (rewardString.EndsWith ("g")) {
			wallet_notes [number].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Image> ().sprite = helper.loadSprite ("misc", "brick05");
		}
		if (rewardString.EndsWith ("h")) {
			wallet_notes [number].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Image> ().sprite = helper.loadSprite ("misc", "heart03_02");
		}
		if (rewardString.EndsWith ("e")) {
			wallet_notes [number].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Image> ().sprite = helper.loadSprite ("misc", "educated02");
		}
		if (rewardString.EndsWith ("k")) {
			wallet_notes [number].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Image> ().sprite = helper.loadSprite ("misc", "singleDice02");
		}
		wallet_notes [number].transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text = rewardString.Substring(0,rewardString.Length-1);
	}



	/// <summary>
	/// Guarded by PlayerPrefs key sectionName + "_note_" + number, e.g. "S_note_1" for section S.
	/// It is set to 1 before paying, so repeated redraws never pay twice. Suffix g/h/k pays
	/// Gold/Heart/Key through setBalanceFlow, while e pays "Researcher" and refreshes the research
	/// buttons.
	/// </summary>
	private void giveReward(int number){
		if (PlayerPrefs.GetInt (sectionNames[sectionNumber] + "_note_" + number, 0) == 0) {
			PlayerPrefs.SetInt (sectionNames[sectionNumber] + "_note_" + number, 1);
			string rewardString = sectionNotesArray [sectionNumber] [number];
			string currency = string.Empty;
			string researcher = string.Empty;
			// int.Parse throws if anything but an integer precedes the suffix letter.
			int amount = int.Parse(rewardString.Substring(0,rewardString.Length-1));
			if (rewardString.EndsWith ("g")) {
				currency = "Gold";
				researcher = "Golden Brick";
			}
			if (rewardString.EndsWith ("h")) {
				currency = "Heart";
				researcher = "Heart";
			}
			if (rewardString.EndsWith ("e")) {
				researcher = "Researchers";
			}
			if (rewardString.EndsWith ("k")) {
				currency = "Key";
				researcher = "Dice";
			}
			if (currency == "Gold" || currency == "Heart" || currency == "Key") {
				helper.setBalanceFlow (amount, currency);
			}
			if (researcher == "Researchers") {
				helper.setBalanceFlow (amount, "Researcher");
				StartCoroutine (helper.researchRevamp.updateResearchAddRemoveButtons ());
			}
			// The researcher label doubles as the achievement text, e.g. "Golden Brick +25".
			helper.triggerAchievement ("Wallet Bonus", sectionHeaders [sectionNumber], researcher +" +"+amount);
			// A reward counts as one step of the current task only when that task's kind is
			// "wallet_row".
			if (helper.taskManagerReal.currentTask.kind == "wallet_row") {
				helper.taskManagerReal.progressTask (1);
			}
			// The first reward ever paid sets the "more" and "wallet" flags once.
			if(PlayerPrefs.GetInt("hint_gotWallet",0) == 0){
				PlayerPrefs.SetInt("hint_gotWallet",1);
				helper.flagManager.setFlag("more");
				helper.flagManager.setFlag("wallet");
			}


		} 
	}



	/// <summary>
	/// The banknote shows the balance's digit count as a power of ten: a balance of 45678 has five
	/// digits, giving "10000". Balances under four digits show 100. The value is formatted as
	/// culture currency, with commas turned into dots.
	/// </summary>
	private void setFlavour(){
		string rounded = "100";
		string exactNumber = helper.dataManager.balance.ToString("F0");
		if (exactNumber.Length >= 4) {
			rounded = "1";
			for (int i = 1; i < exactNumber.Length; i++) {
				rounded += "0";
			}
		}
		string money = string.Empty;
		// The second word of formMoney's output plus "aire" is passed through helper.toUpperCase.
		// Output without a space leaves the subtitle empty.
		string currency = helper.formMoney (helper.dataManager.balance);
		if (currency.Contains (" ")) {
			money = helper.toUpperCase (currency.Split (' ') [1] + "aire"); 
		}
		wallet_bill.text = double.Parse (rounded).ToString("C0").Replace(',','.');
		// Event titles keep only the text before the first '(', e.g. "X (Halloween)" becomes "X ".
		// Keywords are tested in order, so a title containing both "Love" and "Egg" counts as
		// love.
		string wTitle = PlayerPrefs.GetString ("wallet_titleName", "Verdant Newcomer");

		if (wTitle.Contains ("Halloween")) {
			wTitle = wTitle.Split ('(') [0];
			titleKind = "halloween";
		} else if (wTitle.Contains ("Christmas")) {
			wTitle = wTitle.Split ('(') [0];
			titleKind = "christmas";
		} else if (wTitle.Contains ("Love")) {
			wTitle = wTitle.Split ('(') [0];
			titleKind = "love";
		} else if (wTitle.Contains ("Egg")) {
			wTitle = wTitle.Split ('(') [0];
			titleKind = "egg";
		} else if (wTitle.Contains ("Bee")) {
			wTitle = wTitle.Split ('(') [0];
			titleKind = "bee";
		} else if (wTitle.Contains ("Icecream")) {
			wTitle = wTitle.Split ('(') [0];
			titleKind = "icecream";
		} else {
			titleKind = "normal";
		}
		wallet_title.text = wTitle;
		wallet_millionaire.text = money;

		// One business-card sprite per titleKind; exactly one of these branches matches.
		if (titleKind == "normal") {
			image_businessCard.sprite = helper.loadSprite ("misc", "wallet04_top");
		}
		if (titleKind == "halloween") {
			image_businessCard.sprite = helper.loadSprite ("misc", "wallet04_top_halloween05");
		}
		if (titleKind == "christmas") {
			image_businessCard.sprite = helper.loadSprite ("misc", "wallet04_top_christmas02");
		}
		if (titleKind == "love") {
			image_businessCard.sprite = helper.loadSprite ("misc", "wallet04_top_love01");
		}
		if (titleKind == "egg") {
			image_businessCard.sprite = helper.loadSprite ("misc", "wallet04_top_easter02");
		}
		if (titleKind == "bee") {
			image_businessCard.sprite = helper.loadSprite ("misc", "wallet04_top_bee01");
		}
		if (titleKind == "icecream") {
			image_businessCard.sprite = helper.loadSprite ("misc", "wallet04_top_icecream01");
		}

	}



	/// <summary>
	/// Toggles the dropdown. When opening, it destroys a leftover "Dropdown List" child so Show
	/// builds a fresh list.
	/// </summary>
	public void changeTitle_openDropdown(){
		if (titleDropdown.gameObject.activeSelf) {
			titleDropdown.gameObject.SetActive (false);
		} else {
			titleDropdown.gameObject.SetActive (true);
			var	dropDownList = titleDropdown.transform.FindChild("Dropdown List");
			if (dropDownList != null) {
				Destroy (dropDownList.gameObject);
			}

			// wallet_titleNumber 2 takes the first 3 player titles in the dictionary's value
			// order. With none, the default title is the only unlocked option.
			int anz = PlayerPrefs.GetInt ("wallet_titleNumber", 0)+1;
			List<string> all = new List<string> (helper.counterManager.playerTitles.Values.ToList ().Take (anz));
			if (all.Count == 0) {
				all.Add ("Verdant Newcomer");
			}
			string eventTitles = PlayerPrefs.GetString ("wallet_eventTitles", string.Empty);
			List<string> eventTitleNames = new List<string> ();
			if (eventTitles.Length > 0) {
				// Event titles are stored as one '<'-separated string and are appended after the
				// unlocked titles.
				eventTitleNames = eventTitles.Split ('<').ToList ();
			}

			titleDropdown.ClearOptions ();
			titleDropdown.AddOptions (all);
			titleDropdown.AddOptions (eventTitleNames);
			titleDropdown.Show ();
			titleDropdown.RefreshShownValue ();

		}
	}


	/// <summary>
	/// Stores the selected option's text as the title and redraws the flavour; empty text is
	/// ignored. The dropdown closes either way.
	/// </summary>
	public void changeTitle_chooseTitle(){
		string chosen = titleDropdown.options [titleDropdown.value].text;
		if (chosen.Length > 0) {
			PlayerPrefs.SetString ("wallet_titleName", chosen);
			setFlavour ();
		}
		titleDropdown.gameObject.SetActive (false);
	}


	public void turnPage(string direction){
		helper.playSound("turnPage");
		// Turns only where the page buttons can: setTurnPageImage disables right from 16 on, and left at 0 or below.
		if (direction == "right" && sectionNumber < 16) {
			sectionNumber++;
			showWalletSection ("fromMenu");
			// Turning right ends the hint for good: the hand is hidden and firstVisitWallet is
			// set, so later redraws no longer start it. Turning left does not stop it.
			if (cr_hand != null) {
				StopCoroutine (cr_hand);
				cr_hand = null;
				handOpject.SetActive (false);
				PlayerPrefs.SetInt ("firstVisitWallet", 1);
			}
		
		}
		if (direction == "left" && sectionNumber > 0) {
			sectionNumber--;
			showWalletSection ("fromMenu");
		}
	}


	/// <summary>
	/// 16 is the last page index: there only left is enabled, at 0 or below only right, and both in
	/// between.
	/// </summary>
	public void setTurnPageImage(){
		if (sectionNumber >= 16) {
			wallet_image_turn_page.sprite = helper.loadSprite ("misc", "wallet01_middle01_left");
			wallet_button_right.interactable = false;
			wallet_button_left.interactable = true;
		} else if (sectionNumber <= 0) {
			wallet_image_turn_page.sprite = helper.loadSprite ("misc", "wallet01_middle01_right");
			wallet_button_right.interactable = true;
			wallet_button_left.interactable = false;
		} else {
			wallet_image_turn_page.sprite = helper.loadSprite ("misc", "wallet01_middle01_both");
			wallet_button_right.interactable = true;
			wallet_button_left.interactable = true;	
		}

	}


	/// <summary>
	/// Rewrites the "family" section records from purchase flags. Index i is a fixed member slot: 0
	/// spouse, 1 first child, 2 pet, and so on. A slot whose flag is unset, or whose stored name
	/// matches no case, keeps its data-defined name. Stored names are lowercased before comparing.
	/// </summary>
	public void setFamilyEntries(){
		var walletSection = gdeManager.wallet_sections ["family"];	
		for (int i = 0; i < walletSection.Count; i++) {
			var collData = walletSection [i];
			string newName = string.Empty;
			string newGraphic = string.Empty;
			if (i == 0) { //spouse
				if (PlayerPrefs.GetInt ("rev_love_married_bought", 0) == 1) {
					string spouse = PlayerPrefs.GetString ("rev_love_wife", "My wife").ToLower ();
					if (spouse == "anna") {
						newName = "My wife Anna";
						newGraphic = "dateWithAnna01";
					}
					if (spouse == "betty") {
						newName = "My wife Betty";
						newGraphic = "dateWithBetty01";
					}
					if (spouse == "claire") {
						newName = "My wife Claire";
						newGraphic = "dateWithClaire01";
					}	
				}			
			}
			if (i == 1) { //child1
				if (PlayerPrefs.GetInt ("rev_love_birth_child_1_bought", 0) == 1) {
					string sex = PlayerPrefs.GetString ("rev_love_child1name", "My child").ToLower ();
					int grandchild = PlayerPrefs.GetInt ("rev_love_grandchild1_bought", 0);
					if (sex == "luke") {
						newName = "My son Luke";
						if (grandchild == 0) {
							newGraphic = "birthOfFirstChildBoy01";
						} else {
							newGraphic = "child1_boy_grownUp01";
						}
					}
					if (sex == "lily") {
						newName = "My daughter Lily";
						if (grandchild == 0) {
							newGraphic = "birthOfFirstChildGirl01";
						} else {
							newGraphic = "child1_girl_grownUp01";
						}
					}			
				}
			}
			if (i == 2) { //pet
				if (PlayerPrefs.GetInt ("rev_love_pet_1_bought", 0) == 1) {
					string petname = PlayerPrefs.GetString ("rev_love_pet1", "My new pet").ToLower ();
					if (petname == "dog") {
						newName = "My dog Bark Twain";
						newGraphic = "getADog01";
					}
					if (petname == "cat") {
						newName = "My cat Katy Purry";
						newGraphic = "getACat01";
					}
					if (petname == "pig") {
						newName = "My teacup pig Kevin Bacon";
						newGraphic = "getAPig01";
					}	
				}
			}
			if (i == 3) { //child2
				if (PlayerPrefs.GetInt ("rev_love_birth_child_2_bought", 0) == 1) {
					string sex = PlayerPrefs.GetString ("rev_love_child2name", "My child").ToLower ();
					int grandchild = PlayerPrefs.GetInt ("rev_love_grandchild1_bought", 0);
					if (sex == "leo") {
						newName = "My son Leo";
						if (grandchild == 0) {
							newGraphic = "birthOfFirstChildBoy01";
						} else {
							newGraphic = "child2_boy_grownUp01";
						}
					}
					if (sex == "lea") {
						newName = "My daughter Lea";
						if (grandchild == 0) {
							newGraphic = "birthOfFirstChildGirl01";
						} else {
							newGraphic = "child2_girl_grownUp01";
						}
					}			
				}			
			}
			if (i == 4) { //bird
				if (PlayerPrefs.GetInt ("rev_love_bird_bought", 0) == 1) {
					newName = "My bird Feather Graham";
					newGraphic = "theWoundedBird01";
				}	

			}
			if (i == 5) { //sister
				if (PlayerPrefs.GetInt ("rev_love_sister_bought", 0) == 1) {
					newName = "My sister Lynn";
					newGraphic = "sisterMeet01";
				}	

			}
			if (i == 6) { //parents
				if (PlayerPrefs.GetInt ("rev_love_parents_bought", 0) == 1) {
					newName = "My parents";
					newGraphic = "parentsVisit01";
				}
			}
			if (i == 7) { //grandchild 1
				if (PlayerPrefs.GetInt ("rev_love_grandchild1_bought", 0) == 1) {
					newName = "My granddaughter Chloe";
					newGraphic = "firstGrandchild01";
				}
			}
			if (i == 8) { //cousin
				if (PlayerPrefs.GetInt ("rev_love_cousin_bought", 0) == 1) {
					newName = "My cousin Mathilda";
					newGraphic = "cousin01";
				}
			}
			if (i == 9) { //uncle
				if (PlayerPrefs.GetInt ("rev_love_uncle_bought", 0) == 1) {
					newName = "My uncle Leon";
					newGraphic = "uncle01";
				}
			}
			if (i == 10) { //nephew
				if (PlayerPrefs.GetInt ("rev_love_nephew_bought", 0) == 1) {
					newName = "My nephew Gordon";
					newGraphic = "sisterPenpalNephew01";
				}
			}
			if (i == 11) { //grandchild 2
				if (PlayerPrefs.GetInt ("rev_love_grandchild2_bought", 0) == 1) {
					newName = "My grandson Max";
					newGraphic = "secondGrandchild01";
				}
			}
			if (i == 12) { //grandchild 3
				if (PlayerPrefs.GetInt ("rev_love_grandchild3_bought", 0) == 1) {
					newName = "My granddaughter Rachel";
					newGraphic = "thridGrandchild01";
				}
			}
			if (i == 13) { //janine = missMelnitz
				if (PlayerPrefs.GetInt ("rev_love_janineFamily_bought", 0) == 1) {
					newName = "My best friend Janine";
					newGraphic = "dateWithMissMelnitz01";
				}
			}
			if (i == 14) { //adoption fake child
				if (PlayerPrefs.GetInt ("rev_love_adoption_bought", 0) == 1) {
					int sex = PlayerPrefs.GetInt ("rev_love_adoptionKind_you_bought", 0);
					if (sex == 0) {
						newName = "My adopted grandson Warren";
						newGraphic = "adoptedChild01";
						// Writes straight into UI slot 14, which on the family page is this
						// entry's slot. showWalletSection later overwrites that text unless the
						// record's description is "Dummy".
						wallet_entries [i].transform.GetChild (2).GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text = "My adopted grandson.";
					} else {
						newName = "My adopted son Warren";
						newGraphic = "adoptedChild01";
						wallet_entries [i].transform.GetChild (2).GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text = "My adopted son.";
					}
				}
			}


			// Marks the new name as owned so the ownership check finds it: spouse "anna" gives
			// Name "My wife Anna" and sets "rev_love_my wife anna_bought" to 1.
			if (newName.Length > 0) {
				collData.Name = newName;
				collData.Graphic = newGraphic;
				PlayerPrefs.SetInt ("rev_love_" + collData.Name.ToLower () + "_bought", 1);
			}
		}
	}



	/// <summary>
	/// Pays any completed note rewards of the named section without drawing the wallet.
	/// </summary>
	public void checkForReward(string walletSection){ // no popup when note is done
		showWalletSection_short (walletSection);
	}



	/// <summary>
	/// Runs until stopped, with 0.8 s idle and 0.2 s pressed, a one-second cycle. Only turnPage's
	/// right branch stops it.
	/// </summary>
	IEnumerator cr_showHand(){
		handOpject.SetActive (true);
		while (true) {
			yield return new WaitForSeconds (.8f);
			handPressed.SetActive (true); //click
			yield return new WaitForSeconds (.2f);
			handPressed.SetActive (false);	
		}
	}




	/// <summary>
	/// Resolves the section like showWalletSection, including moving sectionNumber for a named
	/// section, then rebuilds entriesValid and pays full notes. It draws nothing and refreshes only
	/// sectionNames, so headers and note strings come from the last full show or Awake/Start.
	/// </summary>
	public void showWalletSection_short(string sectionName){ // used for rewards    takes too long to rustle and call setFlavour
		sectionNames = gdeManager.sectionNames;
		List<GDErevWalletCollectorData> walletSection = new List<GDErevWalletCollectorData> ();
		if (sectionName == "fromMenu") {
			walletSection = gdeManager.wallet_sections [sectionNames [sectionNumber]];
		} else {
			walletSection = gdeManager.wallet_sections [sectionName];
			sectionNumber = gdeManager.sectionNumber [sectionName] - 1; // if section number would be 5, key 5 does not exist anymore
		}
		setFamilyEntries ();
		entriesValid.Clear ();
		for (int i = 0; i < wallet_entries.Count; i++) {
			if (i < walletSection.Count) {
				var collData = walletSection [i];

				bool owned = false;
				if (collData.WalletSection == "family dummy" || collData.WalletSection == "sculpture") {
					if (PlayerPrefs.GetInt ("rev_love_" + collData.Name.ToLower () + "_bought", 0) == 1) {
						owned = true;
					}
				} else {
					if (PlayerPrefs.GetInt ("rev_wishes_" + collData.Name.ToLower () + "_bought", 0) == 1) {
						owned = true;
					}
				}
				// Same ownership keys as the full redraw, so both paths agree on which notes are
				// complete.
				if (!owned) {
					entriesValid.Add (false);
				} else {
					entriesValid.Add (true);
				}
			}
		}

		for (int i = 0; i < wallet_notes.Count; i++) {
			if (walletSection.Count () >= 3 + (i) * 3) {
				int foundTasks = 0;
				for (int j = i*3; j < 3+(i*3); j++) { 
					if (entriesValid [j]) {
						foundTasks++;
					}
				}
				if (foundTasks == 3) {					
					giveReward (i);
				} 
			} 
		} 
	}








}
