/*
 * Runs a love-event reward panel whose progress is kept entirely in PlayerPrefs: letters are spent
 * for couple-love points, and each tier that is spent also feeds the counter of the next tier
 * (letters, then winks, hugs, kisses) once that tier's reward flag is set. startFromHelper loads
 * the reward data and binds the "Love" child entries, and OnEnable redraws every card from saved
 * values. Each click or held press goes through clickable_giveLove, which adds points via
 * checkForReward and then redraws the affected cards with clickable_setHeader. Candles pay for
 * dinners, which raise the bonus on every tier, and an exchanger turns kisses or candles into
 * wheel spins. Two diaries collect story text, and up to three gift trucks are shown from their
 * unlock flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using GameDataEditor;
using Facebook.Unity;
using DG.Tweening;

public class Event_Love_Dialog_Rewards2 : MonoBehaviour {

	public Helper2 helper;

	/// <summary>
	/// Reward definitions loaded from GDEDataManager; allUIEntries[i] displays allRewards[i].
	/// </summary>
	private List<GDErevLetterRewardsData> allRewards;
	/// <summary>
	/// Rebuilt from menuContent's children in getAllUIEntries, so any list assigned in the
	/// Inspector is replaced.
	/// </summary>
	public List<Transform> allUIEntries;
	public Transform menuContent;

	/// <summary>
	/// Three outfit objects per character: clickable_anim_start turns the second on for half a
	/// second, and setWeddingOutfit replaces the first two with the third.
	/// </summary>
	public GameObject female1;
	public GameObject female2;
	public GameObject female3;

	public GameObject male1;
	public GameObject male2;
	public GameObject male3;

	private bool animActive = false;

	public Text text_counter;
	public Text text_relationship;

	public Image image_letter;
	public Text text_letter_header;
	public Text text_letter_footer;

	public GameObject object_wink;
	public Image image_wink;
	public Text text_wink_header;
	public Text text_wink_footer;
	/// <summary>
	/// Set to true by clickable_setHeader once the wink reward flag is found, and never set back to
	/// false in this class; it decides whether spent letters feed the wink counter. hug_active and
	/// kiss_active work the same way for the next tiers.
	/// </summary>
	bool wink_active = false;

	public GameObject object_hug;
	public Image image_hug;
	public Text text_hug_header;
	public Text text_hug_footer;
	bool hug_active = false;

	public GameObject object_kiss;
	public Image image_kiss;
	public Text text_kiss_header;
	public Text text_kiss_footer;
	bool kiss_active = false;

	public GameObject object_exchange;
	public Image image_exchange;
	public Text text_exchange;

	public Image diary_objectFemale;
	public Image diary_objectMale;

	/// <summary>
	/// Cached diary text; empty means it has not been loaded yet, so writeStory and openStory fill
	/// it from PlayerPrefs on first use.
	/// </summary>
	private string diary_contentFemale = string.Empty;
	private string diary_contentMale = string.Empty;
	public GameObject diary_dialog;
	public ScrollRect diary_scrollRect;
	public Image diary_dialogImage;
	public Text diary_dialogText;
	public Text diary_dialogFooter;

	/// <summary>
	/// Once true, clickable_anim_start no longer swaps outfits, so the wedding outfits stay
	/// visible.
	/// </summary>
	private bool married = false;

	public GameObject go_allTrucks;
	public GameObject go_truck1;
	public GameObject go_truck2;
	public GameObject go_truck3;

	/// <summary>
	/// Selects the truck (1 to 3) that clickable_collectPresent forwards to; any other value makes
	/// that call do nothing. Nothing in this class writes it.
	/// </summary>
	public int present_currentlyOpen = 0;

	/// <summary>
	/// Press-and-hold state: buttonDown sets the flag and the start time and starts
	/// clickhold_routine, and buttonUp clears the flag and stops the routine.
	/// </summary>
	private float clickhold_time = 0;
	private bool clickhold_buttonPressed = false;
	private int clickhold_amount=0;
	private int clickhold_counter=0;
	private Coroutine clickhold_routine;

	public Toggle toggle2Graphic;	
	public Toggle toggle3Graphic;
	/// <summary>
	/// When true, each give spends every available unit of a tier at once instead of a single one.
	/// </summary>
	private bool toggle3Active;

	public GameObject object_dinnerExchanger;
	public Image image_dinner;
	public Text text_dinner_header;
	public Text text_dinner_footer;

	/// <summary>
	/// Builds allRewards and allUIEntries, which checkForReward, initializeRewards and hideEntries
	/// all iterate, so it must run before them. setColor(false) starts both diary icons in their
	/// pale color.
	/// </summary>
	public void startFromHelper() {
		allRewards = GDEDataManager.GetAllItems<GDErevLetterRewardsData> ();
		getAllUIEntries ();
		initializeRewards ();

		setColor(false);

		clickable_setHeader_trucks ();
	}

	public void OnEnable() {
		setHeader ();
		clickable_setHeader ();
		setWeddingOutfit ();

		// Restores the saved toggle states and calls the handlers directly, so hidden entries and
		// toggle3Active match the saved values; the handlers write the same values back.
		int newValue=PlayerPrefs.GetInt ("event_love_toggle02", 0);
		bool oldBool = newValue == 1 ? true : false;	
		toggle2Graphic.isOn = oldBool;
		toggle2Changed (oldBool);

		newValue=PlayerPrefs.GetInt ("event_love_toggle03", 0);
		oldBool = newValue == 1 ? true : false;	
		toggle3Graphic.isOn = oldBool;
		toggle3Changed (oldBool);

		helper.flagManager.removeFlag ("love_loveButton");
	}

	private void setHeader() {
		// A fresh save shows 0 points and the default status "Strangers".
		int amount = PlayerPrefs.GetInt ("event_love_coupleLove", 0);
		text_counter.text = amount.ToString();
		text_relationship.text = "Relationship status:\n"+PlayerPrefs.GetString ("event_love_relationshipStatus", "Strangers");
	}

	public void getAllUIEntries() {
		allUIEntries = new List<Transform>();

		// Only children whose name starts with "Love" are kept, in hierarchy order, and that order
		// decides which reward each entry receives.
		for (int i = 0; i < menuContent.childCount; i++) {
			Transform child = menuContent.GetChild (i);
			if (child.name.StartsWith ("Love")) {
				allUIEntries.Add (child);				
			}
		}
	}

	public void initializeRewards() {
		for (int i = 0; i < allUIEntries.Count; i++) {
			Transform go = allUIEntries [i];
			// Entries past the number of rewards are hidden; for example, 12 entries and 10
			// rewards leave the last two inactive.
			if (i > allRewards.Count - 1) {
				go.gameObject.SetActive (false);
			} else {
				go.gameObject.SetActive (true);
				go.GetComponent<Event_Love_Letters_DialogEntry> ().resetUnlockState ();
				go.GetComponent<Event_Love_Letters_DialogEntry> ().setContent (allRewards [i]);
			}
		}
	}

	/// <summary>
	/// Adds newKilled to the saved couple-love total and passes the new total, not the increment,
	/// to each active entry. For example, a total of 90 plus 15 sends 105 to every visible entry.
	/// </summary>
	public void checkForReward(int newKilled) {
		int amount = PlayerPrefs.GetInt ("event_love_coupleLove", 0);
		amount+=newKilled;
		PlayerPrefs.SetInt ("event_love_coupleLove", amount);
		text_counter.text = amount.ToString ();

		for (int i = 0; i < allUIEntries.Count; i++) {
			Transform go = allUIEntries [i];
			if (go.gameObject.activeSelf) {
				go.GetComponent<Event_Love_Letters_DialogEntry> ().checkForReward (amount);
			}
		}
	}

	public void clickable_setHeader() {
		clickable_setHeader ("letter");
		clickable_setHeader ("wink");
		clickable_setHeader ("hug");
		clickable_setHeader ("kiss");
		clickable_setHeader ("exchange");
		clickable_setHeader_trucks ();
		clickable_setHeader_dinner ();
	}

	/// <summary>
	/// Redraws one tier's card from PlayerPrefs. The card stays hidden until its reward flag is set
	/// and uses the first color once its counter reaches the threshold (35 for wink, 5 for hug, 3
	/// for kiss). The header shows the points one use gives, and these base and upgraded values
	/// must match those in clickable_giveLove. A kind not listed here changes nothing.
	/// </summary>
	public void clickable_setHeader(string kind) {
		// Number of dinners claimed; each one adds 1, 2 or 3 points per use to wink, hug and kiss
		// respectively.
		int bonus = PlayerPrefs.GetInt ("event_love_dinner_counter", 0);

		if (kind == "letter") {
			int letters = PlayerPrefs.GetInt ("event_love_letters", 0);

			if (letters > 0) {
				image_letter.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);								
				text_letter_footer.text = "Click to read";
			} else {
				image_letter.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);								
				text_letter_footer.text = "No more left";
			}

			// Singular label only for exactly one letter; zero uses the plural.
			if (letters == 1) {
				text_letter_header.text = letters + " Letter";
			} else {
				text_letter_header.text = letters + " Letters";					
			}
		}

		if (kind == "wink") {
			int wink_reward = PlayerPrefs.GetInt ("event_love_reward_sWink", 0);						
			if (wink_reward == 0) {
				object_wink.SetActive (false);
			} else {
				object_wink.SetActive (true);
				wink_active = true;
				int wink_counter = PlayerPrefs.GetInt ("event_love_wink_counter", 0);

				if (wink_counter >= 35) {
					image_wink.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);								
					text_wink_footer.text = "Click to wink\n" + PlayerPrefs.GetInt ("event_love_wink_counter", 0) + "/35 Letters";
				} else {
					image_wink.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);								
					text_wink_footer.text = "Not ready\n" + PlayerPrefs.GetInt ("event_love_wink_counter", 0) + "/35 Letters";
				}

				// Example: an upgraded wink with 3 dinners shows 20 + 3 = 23.
				int value=10;
				if (PlayerPrefs.GetInt ("event_love_reward_sWink2", 0) == 1) {
					value=20;
				}
				value+=bonus;

				text_wink_header.text = "+"+value;
			}
		}

		if (kind == "hug") {
			int hug_reward = PlayerPrefs.GetInt ("event_love_reward_sHug", 0);						
			if (hug_reward == 0) {
				object_hug.SetActive (false);
			} else {
				object_hug.SetActive (true);
				hug_active = true;
				int hug_counter = PlayerPrefs.GetInt ("event_love_hug_counter", 0);

				if (hug_counter >= 5) {
					image_hug.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);								
					text_hug_footer.text = "Click to hug\n" + PlayerPrefs.GetInt ("event_love_hug_counter", 0) + "/5 Winks";
				} else {
					image_hug.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);								
					text_hug_footer.text = "Not ready\n" + PlayerPrefs.GetInt ("event_love_hug_counter", 0) + "/5 Winks";
				}

				// Example: an upgraded hug with 3 dinners shows 50 + 2*3 = 56.
				int value=30;
				if (PlayerPrefs.GetInt ("event_love_reward_sHug2", 0) == 1) {
					value=50;
				}
				value+=bonus*2;

				text_hug_header.text = "+"+value;
			}
		}

		if (kind == "kiss") {
			int kiss_reward = PlayerPrefs.GetInt ("event_love_reward_sKiss", 0);						
			if (kiss_reward == 0) {
				object_kiss.SetActive (false);
			} else {
				object_kiss.SetActive (true);
				kiss_active = true;
				int kiss_counter = PlayerPrefs.GetInt ("event_love_kiss_counter", 0);

				if (kiss_counter >= 3) {
					image_kiss.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);								
					text_kiss_footer.text = "Click to kiss\n" + PlayerPrefs.GetInt ("event_love_kiss_counter", 0) + "/3 Hugs";
				} else {
					image_kiss.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);								
					text_kiss_footer.text = "Not ready\n" + PlayerPrefs.GetInt ("event_love_kiss_counter", 0) + "/3 Hugs";
				}

				// Example: a base kiss with 3 dinners shows 60 + 3*3 = 69.
				int value=60;
				if (PlayerPrefs.GetInt ("event_love_reward_sKiss2", 0) == 1) {
					value=90;
				}
				value+=bonus*3;

				text_kiss_header.text="+"+value;
			}
		}

		if (kind == "exchange") {
			int exchange_reward = PlayerPrefs.GetInt ("event_love_reward_exchange", 0);						
			if (exchange_reward == 0) {
				object_exchange.SetActive (false);
			} else {
				object_exchange.SetActive (true);
				// The card is ready when either side can pay: the kiss counter holds at least
				// three times requiredKisses, or there are enough candles. The label shows
				// requiredKisses, while the check uses three times that number.
				bool ready_to_use = false;

				int currentKisses=PlayerPrefs.GetInt ("event_love_kiss_counter", 0);
				int requiredKisses = clickable_calculateKisses ();
				if (currentKisses >= requiredKisses*3) {
					ready_to_use = true;
				}

				int currentCandles=PlayerPrefs.GetInt ("event_love_candle_counter", 0);
				int requiredCandles = clickable_calculateCandles2 ();
				if (currentCandles >= requiredCandles) {
					ready_to_use = true;
				}
					
				if (ready_to_use) {
					image_exchange.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);	
				} else {
					image_exchange.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);								
				}

				if (requiredKisses == 1) {
					text_exchange.text = "Exchange " + requiredKisses + " kiss or\n" + requiredCandles + " candles for 2 Spins";
				} else {
					text_exchange.text = "Exchange " + requiredKisses + " kisses or\n" + requiredCandles + " candles for 2 Spins";
				}
			}
		}

	}

	/// <summary>
	/// Kiss cost rises by one for each kiss-side exchange already used: 1, 2, 3 and so on.
	/// </summary>
	private int clickable_calculateKisses() {
		int used = PlayerPrefs.GetInt ("event_love_reward_exchange_used1", 0);
		return 1 + used;
	}

	/// <summary>
	/// Candle cost starts at 200 and rises 100 for each candle-side exchange: 200, 300, 400 and so
	/// on.
	/// </summary>
	private int clickable_calculateCandles2() {
		int used = PlayerPrefs.GetInt ("event_love_reward_exchange_used2", 0);
		return 200 + used*100;
	}

	/// <summary>
	/// Tries the kiss side first and falls back to candles only when the kisses can't pay, so one
	/// call spends at most one side. For example, with used1 = 1 the kiss side needs 6 on the kiss
	/// counter, and a counter of 7 drops to 1. On success the player gets 2 wheel spins through
	/// setBalanceFlow and the exchange card is redrawn.
	/// </summary>
	public void clickable_exchangeUsed() {
		bool success = false;

		int currentKisses=PlayerPrefs.GetInt ("event_love_kiss_counter", 0);
		int requiredKisses = clickable_calculateKisses ()*3;
		if (currentKisses >= requiredKisses) {
			PlayerPrefs.SetInt ("event_love_kiss_counter", currentKisses - requiredKisses);
			PlayerPrefs.SetInt ("event_love_reward_exchange_used1", PlayerPrefs.GetInt ("event_love_reward_exchange_used1", 0)+1);
			clickable_setHeader ("kiss");
			success = true;
		}

		if (!success) {
			int currentCandles=PlayerPrefs.GetInt ("event_love_candle_counter", 0);
			int requiredCandles = clickable_calculateCandles2 ();
			if (currentCandles >= requiredCandles) {
				PlayerPrefs.SetInt ("event_love_candle_counter", currentCandles - requiredCandles);
				PlayerPrefs.SetInt ("event_love_reward_exchange_used2", PlayerPrefs.GetInt ("event_love_reward_exchange_used2", 0)+1);
				// The dinner card reads the same candle counter, so it is redrawn after candles
				// are spent.
				clickable_setHeader_dinner ();
				success = true;
			}
		}

		if (success) {
			helper.playSound ("luck");
			helper.setBalanceFlow (2,"Wheel");
			clickable_setHeader ("exchange");
			helper.analytics.logEvent_statistics ("event", "love", "usedExchanger");						
		}
	}

	/// <summary>
	/// Spends units of one tier, shows the points with setMovingNumber and adds them through
	/// checkForReward. When the next tier is unlocked, the number of uses is added to that tier's
	/// counter through countSpecial. Each tier's counter is saved only after those calls, and
	/// nothing happens while it is below its threshold.
	/// </summary>
	public void clickable_giveLove(string kind) {
		int bonus = PlayerPrefs.GetInt ("event_love_dinner_counter", 0);

		if (kind == "letter") {
			int current = PlayerPrefs.GetInt ("event_love_letters", 0);
			if ( current> 0) {
				// In collect-all mode the loop spends every letter, so map equals the count: 7
				// letters give 7 points and current ends at 0. Otherwise one letter gives one
				// point.
				int map = 0;
				if (toggle3Active) {
					while (current >= 1) {						
						map += 1;
						current -= 1;
					}
				} else {
					map = 1;
					current -= 1;
				}
				helper.canvasManager.setMovingNumber (map);
				clickable_anim_start ();
				checkForReward (map);						
				// Each letter spent adds one to the wink counter.
				if (wink_active) {
					countSpecial ("wink", map);
				}
				PlayerPrefs.SetInt ("event_love_letters", current);
				clickable_setHeader ("letter");
			}
		}

		if (kind == "wink") {

			int wink_counter = PlayerPrefs.GetInt ("event_love_wink_counter", 0);
			if (wink_counter >= 35) {

				int reward = 0;
				int usage=0;

				int value=10;
				if (PlayerPrefs.GetInt ("event_love_reward_sWink2", 0) == 1) {
					value=20;
				}
				value+=bonus;

				// Example: a counter of 80 with value 12 runs two passes, giving reward 24, a
				// counter of 10 and usage 2, which is added to the hug counter.
				if (toggle3Active) {
					while (wink_counter >= 35) {
						reward += value;						
						wink_counter -= 35;
						usage++;
					}
				} else {
					reward = value;					
					wink_counter -= 35;
					usage=1;
				}
				helper.canvasManager.setMovingNumber (reward);
				clickable_anim_start ();
				checkForReward (reward);
				if (hug_active) {
					countSpecial ("hug", usage);
				}
				PlayerPrefs.SetInt ("event_love_wink_counter", wink_counter);
				clickable_setHeader ("wink");
			}
		}

		if (kind == "hug") {

			int hug_counter = PlayerPrefs.GetInt ("event_love_hug_counter", 0);
			if (hug_counter >= 5) {

				int reward = 0;
				int usage=0;
				int value=30;
				if (PlayerPrefs.GetInt ("event_love_reward_sHug2", 0) == 1) {
					value=50;
				}
				value+=bonus*2;

				// Same pattern as wink, with 5 winks per hug; each use adds one to the kiss
				// counter.
				if (toggle3Active) {
					while (hug_counter >= 5) {
						reward += value;						
						hug_counter -= 5;
						usage++;
					}
				} else {
					reward = value;
					hug_counter -= 5;
					usage=1;
				}
				helper.canvasManager.setMovingNumber (reward);
				clickable_anim_start ();
				checkForReward (reward);
				if (kiss_active) {
					countSpecial ("kiss", usage);
				}
				PlayerPrefs.SetInt ("event_love_hug_counter", hug_counter);
				clickable_setHeader ("hug");
				// The exchange card reads the kiss counter that was just increased, so it is
				// redrawn too.
				clickable_setHeader ("exchange");
			}

		}

		if (kind == "kiss") {

			int kiss_counter = PlayerPrefs.GetInt ("event_love_kiss_counter", 0);
			if (kiss_counter >= 3) {

				int reward = 0;
				int value=60;

				if (PlayerPrefs.GetInt ("event_love_reward_sKiss2", 0) == 1) {
					value=90;
				}
				value+=bonus*3;

				// Kiss is the last tier, so no further counter is fed, and it spends 3 from its
				// counter per use.
				if (toggle3Active) {
					while (kiss_counter >= 3) {
						reward += value;												
						kiss_counter -= 3;
					}
				} else {
					reward = value;					
					kiss_counter -= 3;
				}
				helper.canvasManager.setMovingNumber (reward);
				clickable_anim_start ();
				checkForReward (reward);
				PlayerPrefs.SetInt ("event_love_kiss_counter", kiss_counter);
				clickable_setHeader ("kiss");
				clickable_setHeader ("exchange");
			}

		}
	}

	/// <summary>
	/// Shows the second outfits for half a second each time something is given; it is skipped after
	/// the wedding so the third outfits stay visible.
	/// </summary>
	private void clickable_anim_start() {		
		if (married) {
			return;
		}
		female2.SetActive (true);
		male2.SetActive (true);
		StartCoroutine (clickable_anim_stop ());		
	}

	public IEnumerator clickable_anim_stop() {
		yield return new WaitForSeconds (0.5f);
		female2.SetActive (false);
		male2.SetActive (false);
	}

	/// <summary>
	/// Builds the key event_love_&lt;kind&gt;_counter from kind, adds amount and redraws that card.
	/// In this class it is called with "wink", "hug" or "kiss".
	/// </summary>
	public void countSpecial(string kind, int amount) {
		int current=PlayerPrefs.GetInt ("event_love_"+kind+"_counter", 0);
		current+=amount;
		PlayerPrefs.SetInt ("event_love_"+kind+"_counter", current);
		clickable_setHeader (kind);
	}

	/// <summary>
	/// Appends one entry to each diary after a blank line, saves both diaries and highlights their
	/// icons; openStory later sets an icon back to its pale color. On first use the text is taken
	/// from PlayerPrefs, or from a fixed intro when nothing is saved.
	/// </summary>
	public void writeStory(string female,string male, string relationship) {
		print ("writeStory");
		if (diary_contentFemale == string.Empty) {
			diary_contentFemale = PlayerPrefs.GetString ("event_love_diaryContent_female", string.Empty);	
		}
		if (diary_contentFemale == string.Empty) {
			diary_contentFemale = "Today I moved into my new apartment. Last year was tough, I lost my job and my boyfriend broke up with me. What is wrong with me? I am already 24 by now and have nobody by my side. I want to change that. This Sky Tower is huge, there has to be someone nice somewehere.";
		}

		if (diary_contentMale == string.Empty) {
			diary_contentMale = PlayerPrefs.GetString ("event_love_diaryContent_male", string.Empty);
		}
		if (diary_contentMale == string.Empty) {
			diary_contentMale = "Phew! Finally a new start for me. I spent so much time in the old office, I was such a no lifer. I just moved to this beautiful city in this unbelievable huge Sky Tower. Anyway, I got a well payed job with good working hours at the basement of this building. I am so happy, I will go out to meet new people.";
		}

		diary_contentFemale += "\n\n" + female;
		diary_contentMale += "\n\n" + male;

		PlayerPrefs.SetString ("event_love_diaryContent_female", diary_contentFemale);
		PlayerPrefs.SetString ("event_love_diaryContent_male", diary_contentMale);

		setColor (true);
		// Six yoyo loops of 0.2 s pulse each icon to 1.2 scale, and OnComplete sets the scale back
		// to 1.
		diary_objectFemale.transform.DOScale (new Vector3 (1.2f, 1.2f), 0.2f).SetLoops (6, LoopType.Yoyo).OnComplete(()=>{diary_objectFemale.transform.localScale=new Vector3(1,1,1);});
		diary_objectMale.transform.DOScale (new Vector3 (1.2f, 1.2f), 0.2f).SetLoops (6, LoopType.Yoyo).OnComplete(()=>{diary_objectMale.transform.localScale=new Vector3(1,1,1);});

		// setHeader reads this saved status back when the panel opens; setWeddingOutfit reads a
		// separate reward flag, not this status.
		PlayerPrefs.SetString ("event_love_relationshipStatus", relationship);
		text_relationship.text = "Relationship status:\n" + relationship;
		setWeddingOutfit ();
	}

	/// <summary>
	/// writeStory passes true for the stronger colors, and startFromHelper and openStory use false
	/// for the paler ones.
	/// </summary>
	public void setColor(bool active) {
		setColor (active, "female");
		setColor (active, "male");
	}

	private void setColor(bool active, string kind) {
		if (kind == "female") {
			if (active) {
				diary_objectFemale.color = new Color32 (191, 72, 79, 255);
			} else {
				diary_objectFemale.color = new Color32 (200, 150, 150, 255);
			}
		}
		if (kind == "male") {
			if (active) {
				diary_objectMale.color = new Color32 (126, 115, 184, 255);
			} else {
				diary_objectMale.color = new Color32 (150, 150, 180, 255);
			}
		}
	}

	/// <summary>
	/// Uses the same lazy cache and default intro as writeStory, fills the shared dialog with the
	/// chosen diary and sets that diary's icon back to its pale color. A kind other than "female"
	/// or "male" opens the dialog with empty text.
	/// </summary>
	public void openStory(string kind) {		
		print ("#love# openStory "+kind);
		string journalText = string.Empty;
		string journalFooter = string.Empty;
		if (kind == "female") {
			if (diary_contentFemale == string.Empty) {
				diary_contentFemale = PlayerPrefs.GetString ("event_love_diaryContent_female", string.Empty);
			}
			if (diary_contentFemale == string.Empty) {
				diary_contentFemale = "Today I moved into my new apartment. Last year was tough, I lost my job and my boyfriend broke up with me. What is wrong with me? I am already 24 by now and have nobody by my side. I want to change that. This Sky Tower is huge, there has to be someone nice somewehere.";
			}

			journalText = diary_contentFemale;
			journalFooter = "Property of Sally";

			diary_dialogImage.color = new Color32 (191, 72, 79, 255);
			setColor (false, "female");
		}
		if (kind == "male") {
			if (diary_contentMale == string.Empty) {
				diary_contentMale = PlayerPrefs.GetString ("event_love_diaryContent_male", string.Empty);
			}
			if (diary_contentMale == string.Empty) {
				diary_contentMale = "Phew! Finally a new start for me. I spent so much time in the old office, I was such a no lifer. I just moved to this beautiful city in this unbelievable huge Sky Tower. Anyway, I got a well payed job with good working hours at the basement of this building. I am so happy, I will go out to meet new people.";
			}
			journalText = diary_contentMale;
			journalFooter = "Property of Harry";

			diary_dialogImage.color = new Color32 (126, 115, 184, 255);
			setColor (false, "male");
		}

		diary_dialog.gameObject.SetActive (true);
		diary_dialogText.text = journalText;
		diary_dialogFooter.text = journalFooter;
		helper.playSound ("turnPage");
		StartCoroutine (scroll ("down"));
	}

	/// <summary>
	/// Waits for the end of the frame and forces a canvas update so the ScrollRect knows the new
	/// text height before the position is set. A vertical position of 0 is the bottom, where the
	/// newest entry is.
	/// </summary>
	private IEnumerator scroll(string kind) {
		yield return new WaitForEndOfFrame ();
		Canvas.ForceUpdateCanvases ();
		if (kind == "down") {
			diary_scrollRect.verticalNormalizedPosition = 0f;
		}
		Canvas.ForceUpdateCanvases ();
	}

	/// <summary>
	/// Only switches to the wedding outfits; nothing in this class switches back or clears married.
	/// </summary>
	private void setWeddingOutfit() {
		if (PlayerPrefs.GetInt("event_love_reward_story20",0)==1) {
			female1.SetActive (false);
			female2.SetActive (false);
			female3.SetActive (true);
			male1.SetActive (false);
			male2.SetActive (false);
			male3.SetActive (true);
			married = true;
		}
	}

	/// <summary>
	/// Any nonzero gift flag shows that truck and refreshes its content. The group object is shown
	/// only when at least one truck is.
	/// </summary>
	public void clickable_setHeader_trucks() {
		bool newTruck = false;
		int truck1 = PlayerPrefs.GetInt ("event_love_reward_gift1", 0);
		if (truck1 == 0) {
			go_truck1.SetActive (false);
		} else {
			go_truck1.SetActive (true);
			newTruck = true;
			go_truck1.GetComponent<Event_Love_Special_Gifts> ().setContent ();
		}
		int truck2 = PlayerPrefs.GetInt ("event_love_reward_gift2", 0);
		if (truck2 == 0) {
			go_truck2.SetActive (false);
		} else {
			go_truck2.SetActive (true);
			newTruck = true;
			go_truck2.GetComponent<Event_Love_Special_Gifts> ().setContent ();
		}
		int truck3 = PlayerPrefs.GetInt ("event_love_reward_gift3", 0);
		if (truck3 == 0) {
			go_truck3.SetActive (false);
		} else {
			go_truck3.SetActive (true);
			newTruck = true;
			go_truck3.GetComponent<Event_Love_Special_Gifts> ().setContent ();
		}
		if (newTruck) {
			
			go_allTrucks.SetActive (true);
		} else {
			go_allTrucks.SetActive (false);
		}
	}

	public void clickable_collectPresent(int multiplier) {
		if (present_currentlyOpen == 1) {
			go_truck1.GetComponent<Event_Love_Special_Gifts> ().collectPresent (multiplier);
		}
		if (present_currentlyOpen == 2) {
			go_truck2.GetComponent<Event_Love_Special_Gifts> ().collectPresent (multiplier);
		}
		if (present_currentlyOpen == 3) {
			go_truck3.GetComponent<Event_Love_Special_Gifts> ().collectPresent (multiplier);
		}
	}

	/// <summary>
	/// Unlike clickable_setHeader_trucks, this only acts on flags equal to exactly 1.
	/// </summary>
	public void setPresentsAfterOffline() {
		if (PlayerPrefs.GetInt ("event_love_reward_gift1", 0) == 1) {
			go_truck1.GetComponent<Event_Love_Special_Gifts>().setPresentAfterOffline ();
		}
		if (PlayerPrefs.GetInt ("event_love_reward_gift2", 0) == 1) {
			go_truck2.GetComponent<Event_Love_Special_Gifts>().setPresentAfterOffline ();
		}
		if (PlayerPrefs.GetInt ("event_love_reward_gift3", 0) == 1) {
			go_truck3.GetComponent<Event_Love_Special_Gifts>().setPresentAfterOffline ();
		}
	}

	/// <summary>
	/// The header shows the points one claim gives: (100 + 10 * dinners) * reward multiplier, where
	/// a multiplier of 0 counts as 1. For example, 2 dinners with no saved multiplier gives 120.
	/// The exchange card is redrawn as well because it also spends candles.
	/// </summary>
	public void clickable_setHeader_dinner() {
		int dinner_reward = PlayerPrefs.GetInt ("event_love_reward_sDinner", 0);		
		if (dinner_reward == 1) {
			object_dinnerExchanger.SetActive (true);
			int dinner_amount = PlayerPrefs.GetInt ("event_love_dinner_reward", 0);
			int dinner_bonus = PlayerPrefs.GetInt ("event_love_dinner_counter", 0);
			if (dinner_amount == 0) {
				dinner_amount = 1;
			}
			dinner_amount = (100+10*dinner_bonus) * dinner_amount;
			text_dinner_header.text = "+" + dinner_amount;

			int current = PlayerPrefs.GetInt ("event_love_candle_counter", 0);
			int needed = clickable_calculateCandles();
			text_dinner_footer.text = "Candlelight Dinner\n" + current + "/" + needed + " Candles";
			if (current >= needed) {
				image_dinner.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);								
			} else {
				image_dinner.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);																
			}
			clickable_setHeader ("exchange");
		} else {
			object_dinnerExchanger.SetActive (false);
		}
	}

	/// <summary>
	/// The cost is 60 plus 30 per dinner claimed, reduced by the efficiency percentage and
	/// truncated. For example, level 2 with efficiency 10 gives 120 * 0.9 = 108.
	/// </summary>
	private int clickable_calculateCandles() {
		int level = PlayerPrefs.GetInt ("event_love_dinner_counter", 0);
		int candlesNeeded = 60 + level * 30;
		int effi = PlayerPrefs.GetInt ("event_love_dinner_efficiency", 0);
		if (effi > 0) {
			candlesNeeded = (int)(candlesNeeded * ((100 - effi)/100f));
		}
		return candlesNeeded;
	}

	/// <summary>
	/// Recomputes the cost and the reward the same way as the dinner card, subtracts the candles
	/// after checkForReward and then increments dinner_counter. That raises the next dinner's cost
	/// and every tier's bonus, so the wink, hug and kiss cards are redrawn.
	/// </summary>
	public void clickable_dinnerClaim() {
		int current = PlayerPrefs.GetInt ("event_love_candle_counter", 0);
		int needed = clickable_calculateCandles();

		if (current >= needed) {
			int dinner_amount = PlayerPrefs.GetInt ("event_love_dinner_reward", 0);
			int dinner_bonus = PlayerPrefs.GetInt ("event_love_dinner_counter", 0);
			if (dinner_amount == 0) {
				dinner_amount = 1;
			}
			dinner_amount = (100+10*dinner_bonus) * dinner_amount;
			helper.canvasManager.setMovingNumber (dinner_amount);
			clickable_anim_start ();
			helper.playClickSound ();
			checkForReward (dinner_amount);
			PlayerPrefs.SetInt ("event_love_candle_counter", PlayerPrefs.GetInt ("event_love_candle_counter", 0) - needed);
			PlayerPrefs.SetInt ("event_love_dinner_counter", PlayerPrefs.GetInt ("event_love_dinner_counter", 0) + 1);
			clickable_setHeader_dinner ();
			clickable_setHeader ("wink");
			clickable_setHeader ("hug");
			clickable_setHeader ("kiss");
		}
	}

	/// <summary>
	/// Redraws only the letter and dinner cards, whose counters can change while the panel is
	/// closed.
	/// </summary>
	public void reloadDialog() {
		clickable_setHeader ("letter");
		clickable_setHeader_dinner ();
	}

	/// <summary>
	/// The click sound plays only when the first give will succeed, and a ready kiss plays its own
	/// sound; the hold routine starts either way.
	/// </summary>
	public void buttonDown(string kind) {
		
		if ((kind == "letter" && PlayerPrefs.GetInt ("event_love_letters", 0) >= 1) 
			|| (kind == "wink" && PlayerPrefs.GetInt ("event_love_wink_counter", 0) >= 35)
			|| (kind == "hug" && PlayerPrefs.GetInt ("event_love_hug_counter", 0) >= 5)
		) {
			helper.playClickSound ();
		} else if (kind == "kiss" && PlayerPrefs.GetInt ("event_love_kiss_counter", 0) >= 3) {
			helper.playSound ("kiss");
		}

		clickhold_buttonPressed = true;
		clickhold_time = Time.time;
		clickhold_routine = StartCoroutine(cr_slowUpdate(kind));
	}

	/// <summary>
	/// Stopping the routine ends repeated gives at once, without waiting for its next check of the
	/// flag.
	/// </summary>
	public void buttonUp(string kind) {
		clickhold_buttonPressed = false;
		clickhold_counter = 0;
		if (clickhold_routine != null) {
			StopCoroutine(clickhold_routine);
			clickhold_routine = null;
		}
	}

	/// <summary>
	/// Gives once immediately, waits helper.opt_delay_01, then gives once per frame while the
	/// button is held. Each give checks its threshold again, so spending stops once a counter falls
	/// below it.
	/// </summary>
	IEnumerator cr_slowUpdate(string kind) {	    
		clickable_giveLove (kind);
		yield return helper.opt_delay_01;
	    while (clickhold_buttonPressed) {
			clickable_giveLove (kind);
	        yield return null;
	    }
	}

	/// <summary>
	/// hideEntry is called on every bound entry, including those initializeRewards deactivated.
	/// </summary>
	public void hideEntries(bool hide) {
		for (int i = 0; i < allUIEntries.Count; i++) {
			Transform go = allUIEntries [i];
			go.GetComponent<Event_Love_Letters_DialogEntry> ().hideEntry (hide);
		}
	}

	/// <summary>
	/// Hides or shows the reward entries and saves the choice as 0 or 1 for OnEnable to restore.
	/// </summary>
	public void toggle2Changed(bool newValue) {
		hideEntries (newValue);
		if (!newValue) {
			PlayerPrefs.SetInt ("event_love_toggle02", 0);
		} else {
			PlayerPrefs.SetInt ("event_love_toggle02", 1);
		}
	}

	/// <summary>
	/// Switches collect-all mode for clickable_giveLove and saves the choice as 0 or 1.
	/// </summary>
	public void toggle3Changed(bool newValue) {
		this.toggle3Active = newValue;
		if (!newValue) {
			PlayerPrefs.SetInt ("event_love_toggle03", 0);
		} else {
			PlayerPrefs.SetInt ("event_love_toggle03", 1);
		}
	}
}
