/*
 * Runs the bee event dialog, with player progress kept in PlayerPrefs under "event_bee_" keys.
 * Spending bees or converted bee tiers goes through clickable_Currency, then checkForReward, which
 * adds honey to the total, feeds the honey jars and tells each reward entry the new total. The
 * clickable_setHeader overloads redraw each button from stored counters and set the *_active flags
 * that later conversions and clickable_setUberBees read. startFromHelper must run first to fill
 * allUIEntries before OnEnable, toggles or reward checks use it. Jars store honey in hundredths
 * and pay out whole units through the jar dialog or the honey exchanger.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Event_Bee_Dialog_Rewards2 : MonoBehaviour {
	public Helper2 helper;

	/// <summary>
	/// Reward definitions loaded in startFromHelper; entry i in allUIEntries shows allRewards[i].
	/// </summary>
	List<GameDataEditor.GDErevHoneyRewardsData> allRewards;

	public List<Transform>	allUIEntries;

	public Transform	menuContent;

	public Text	text_counter;
	public Image image_bee;
	public Text text_bee_header;
	public Text	text_bee_footer;

	public GameObject	object_worker;
	public Image image_worker;
	public Text text_worker_footer;
	/// <summary>
	/// Set to true by clickable_setHeader when the tier is unlocked and never set back to false
	/// here; gates whether making honey also feeds the next tier's counter.
	/// </summary>
	bool worker_active;

	public GameObject	object_drone;
	public Image image_drone;
	public Text text_drone_footer;
	bool drone_active;
	public GameObject	object_queen;
	public Image image_queen;
	public Text text_queen_footer;
	bool queen_active;

	public GameObject	object_uworker;
	public Image image_uworker;
	public Text text_uworker_footer;
	bool uworker_active;

	public GameObject	object_udrone;
	public Image image_udrone;
	public Text text_udrone_footer;
	bool udrone_active;
	public GameObject	object_uqueen;
	public Image image_uqueen;
	public Text text_uqueen_footer;
	bool uqueen_active;

	public GameObject	object_exchange;
	public Image	image_exchange;
	public Text	text_exchange;
	public Image	image_exchange2;
	public Text	text_exchange2;

	public GameObject	object_uberBees;
	public GameObject	uberDummy2;
	public GameObject	uberDummy3;

	public GameObject	go_hive1;
	public GameObject	go_hive2;
	public GameObject	go_hive3;
	/// <summary>
	/// Hive index (1 to 3) whose present clickable_collectPresent collects; it is assigned from
	/// outside this class, and any other value collects nothing.
	/// </summary>
	public int	present_currentlyOpen;


	public Image	image_jar;
	public Text		text_jar_button;
	public Image	image_jar2;
	public Text		text_jar_button2;

	public GameObject	go_jarDialog;
	public Text			text_jarDialog_honey;
	public Text			text_jarDialog_footer;
	public Text			text_jarDialog_adSkips;
	/// <summary>
	/// Jar chosen by clickable_jarOpen (1 or 2) and read by clickable_jarClaim, which resets it to
	/// 0.
	/// </summary>
	int	jarOpened;

	public void startFromHelper() {
		// Rewards must be loaded before initializeRewards, which pairs them with the UI entries by
		// index.
		allRewards = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevHoneyRewardsData> ();

		getAllUIEntries ();
		initializeRewards ();

		clickable_setHeader_hives();
	}
	
	public void OnEnable() {
		setHeader ();
		clickable_setHeader();

		// toggle2
		bool toggleOn;
		// Restores the saved toggle states; calling the change handlers directly applies them even
		// when isOn already matches.
		if (PlayerPrefs.GetInt ("event_bee_toggle02", 0) == 1) {
			toggleOn = true;
		} else
			toggleOn = false;
		toggle2Graphic.isOn = toggleOn;
		// hideEntries walks allUIEntries, so startFromHelper must already have filled that list.
		toggle2Changed (toggleOn);

		// toggle3
		bool toggleOn3;
		if (PlayerPrefs.GetInt ("event_bee_toggle03", 0) == 1) {
			toggleOn3 = true;
		} else
			toggleOn3 = false;
		toggle3Graphic.isOn = toggleOn3;
		toggle3Changed (toggleOn3);

		helper.flagManager.removeFlag ("bee_menuButton2");
	}

	void setHeader(){
		int num = PlayerPrefs.GetInt ("event_bee_honey", 0);
		text_counter.text = num.ToString ();
	}


	public void getAllUIEntries(){
		allUIEntries = new List<Transform>();

		// Only children whose names start with "Event" count, kept in hierarchy order, so that
		// order decides which reward each entry shows.
		for (int i = 0; i < menuContent.childCount; i++) {
			Transform item = menuContent.GetChild (i);
			if (item.name.StartsWith ("Event")) {
				allUIEntries.Add (item);
			}
		}
	}

	public void initializeRewards(){
		for (int i = 0; i < allUIEntries.Count; i++) {
			Transform item = allUIEntries[i];
			// Entries beyond the reward count are hidden, e.g. 12 entries and 10 rewards hide
			// indexes 10 and 11.
			if (i > allRewards.Count-1) {
				item.gameObject.SetActive (false);
			} else {
				item.gameObject.SetActive (true);
				item.GetComponent<Event_Bee_DialogEntry2> ().resetUnlockState ();
				item.GetComponent<Event_Bee_DialogEntry2> ().setContent (allRewards[i]);
			}
		}
	}

	/// <summary>
	/// Adds newKilled honey to the stored total, sends the jar its percentage share, then passes
	/// the new total to every visible entry; newKilled 0 only refreshes the display and entries.
	/// </summary>
	public void checkForReward(int newKilled){
		int num = PlayerPrefs.GetInt ("event_bee_honey", 0);
		num += newKilled;
		PlayerPrefs.SetInt ("event_bee_honey", num);

		text_counter.text = num.ToString ();

		clickable_jarHoney (newKilled, "percent");

		// Entries hidden by initializeRewards have no reward and are skipped; activeSelf ignores
		// hiding by a parent.
		for (int i = 0; i < allUIEntries.Count; i++) {
			Transform item = allUIEntries[i];
			if (item.gameObject.activeSelf){
				item.GetComponent<Event_Bee_DialogEntry2> ().checkForReward (num);
			}
		}
	}

	public void clickable_setHeader(){
		clickable_setHeader ("bee");
		clickable_setHeader ("worker");
		clickable_setHeader ("drone");
		clickable_setHeader ("queen");
		clickable_setHeader ("uworker");
		clickable_setHeader ("udrone");
		clickable_setHeader ("uqueen");
		clickable_setHeader ("exchange");
		// Must follow the per-kind headers, because those set the u*_active flags this method
		// counts.
		clickable_setUberBees ();
		clickable_setHeader_hives ();
		clickable_setHeader_jar ();
	}


	public void clickable_setUberBees(){
		// Dummies fill the empty slots of the three uber positions: one known bee shows both
		// dummies, two show one, three show none.
		int knownUberBees = 0;
		if (uworker_active == true) {knownUberBees++;}
		if (udrone_active == true) {knownUberBees++;}
		if (uqueen_active == true) {knownUberBees++;}

		if (knownUberBees == 0) {
			object_uberBees.SetActive (false);
		} else {
			object_uberBees.SetActive (true);
			if (knownUberBees == 1) {
				uberDummy2.SetActive (true);
				uberDummy3.SetActive (true);
			}
			if (knownUberBees == 2) {
				uberDummy2.SetActive (true);
				uberDummy3.SetActive (false);
			}
			if (knownUberBees == 3) {
				uberDummy2.SetActive (false);
				uberDummy3.SetActive (false);
			}
		}


	}

	/// <summary>
	/// Turns the button warm yellow when the counter has reached target and pale otherwise; the
	/// footer shows counter/target plus targetText, except for plain bees, which use the bee count
	/// and a fixed text.
	/// </summary>
	void clickable_setBackground(string kind, Image image, Text text_footer, int target, string targetText){
		
		int num = PlayerPrefs.GetInt ("event_bee_" + kind + "_counter", 0);

		if (kind == "bee") {
			// Plain bees have no counter key; the spendable bee count is compared with a target of
			// 1.
			num = PlayerPrefs.GetInt ("event_bee_bees", 0);
		}

		if (num >= target) {
			// active
			image.GetComponent<Image> ().color = new Color32 (249, 211, 110,255);

			if (kind == "bee") {
				text_footer.text = "Make honey";
			} else {								
				text_footer.text = "Make honey\n" + PlayerPrefs.GetInt ("event_bee_" + kind + "_counter", 0) + "/" + target + " " + targetText;
			}

		} else {
			// not active
			image.GetComponent<Image> ().color = new Color32 (255, 237, 191,255);

			if (kind == "bee") {
				text_footer.text = "No bees left";
			} else {								
				text_footer.text = "Not ready\n" + PlayerPrefs.GetInt ("event_bee_" + kind + "_counter", 0) + "/" + target+ " " + targetText;
			}
		}

	}

	/// <summary>
	/// Hides a locked tier and returns early; for unlocked tiers it marks the active flag and
	/// redraws the background and footer.
	/// </summary>
	public void clickable_setHeader(string kind){
		
		if (kind == "bee") {
			
			int num2 = PlayerPrefs.GetInt ("event_bee_bees", 0);

			clickable_setBackground (kind, image_bee, text_bee_footer, 1, string.Empty);

			if (num2 == 1) {
				text_bee_header.text = num2 + " Bee";
			} else {
				text_bee_header.text = num2 + " Bees";
			}

			return;			
		}


		if (kind == "worker") {
			if (PlayerPrefs.GetInt ("event_bee_reward_sWorker", 0) == 0) {
				object_worker.SetActive (false);
				return;
			} else {
				object_worker.SetActive (true);
				worker_active = true;
			}

			// Targets here must match those in clickable_Currency (20, 100, 500, 10) or the button
			// colour and the conversion disagree.
			clickable_setBackground (kind, image_worker, text_worker_footer, 20, " Bees");

			return;
		}


		if (kind == "drone") {
			if (PlayerPrefs.GetInt ("event_bee_reward_sDrone", 0) == 0) {
				object_drone.SetActive (false);
				return;
			} else {
				object_drone.SetActive (true);
				drone_active = true;
			}

			clickable_setBackground (kind, image_drone, text_drone_footer, 100, " Bees");


			return;
		}


		if (kind == "queen") {
			if (PlayerPrefs.GetInt ("event_bee_reward_sQueen", 0) == 0) {
				object_queen.SetActive (false);
				return;
			} else {
				object_queen.SetActive (true);
				queen_active = true;
			}

			clickable_setBackground (kind, image_queen, text_queen_footer, 500, " Bees");


			return;
		}


		if (kind == "uworker") {
			if (PlayerPrefs.GetInt ("event_bee_reward_uWorker", 0) == 0) {
				object_uworker.SetActive (false);
				return;
			} else {
				object_uworker.SetActive (true);
				uworker_active = true;
			}

			// No return follows, so control falls through the remaining kind checks, which do not
			// match "uworker".
			clickable_setBackground (kind, image_uworker, text_uworker_footer, 10, " Wor.");

		}


		if (kind == "udrone") {
			if (PlayerPrefs.GetInt ("event_bee_reward_uDrone", 0) == 0) {
				object_udrone.SetActive (false);
				return;
			} else {
				object_udrone.SetActive (true);
				udrone_active = true;
			}

			clickable_setBackground (kind, image_udrone, text_udrone_footer, 10, " Dro.");

		}			


		if (kind == "uqueen") {
			if (PlayerPrefs.GetInt ("event_bee_reward_uQueen", 0) == 0) {
				object_uqueen.SetActive (false);
				return;
			} else {
				object_uqueen.SetActive (true);
				uqueen_active = true;
			}

			clickable_setBackground (kind, image_uqueen, text_uqueen_footer, 10, " Que.");

		}

		if (kind == "exchange") {
			if (PlayerPrefs.GetInt ("event_bee_reward_exchange", 0) == 0) {
				image_exchange.transform.parent.gameObject.SetActive (false);

			}else{
				image_exchange.transform.parent.gameObject.SetActive (true);

				int current = PlayerPrefs.GetInt ("event_bee_bees", 0);
				// Cost rises after each use; see clickable_calculateExchanger.
				int needed = clickable_calculateExchanger ("bee");

				if (current >= needed) {
					// active
					image_exchange.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);

				} else {
					// not active
					image_exchange.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
				}

				text_exchange.text = "Exchange " + needed + "\nBees for 2 Spins";
			}

			if (PlayerPrefs.GetInt ("event_bee_reward_exchange2", 0) == 0) {
				image_exchange2.transform.parent.gameObject.SetActive (false);

			}else{
				image_exchange2.transform.parent.gameObject.SetActive (true);

				// Integer division runs before the float conversion, so stored hundredths such as
				// 1299 give 12 whole honey.
				float current = PlayerPrefs.GetInt ("event_bee_jar_content", 0)/100;
				int current1 = (int)current;

				float current2 = PlayerPrefs.GetInt ("event_bee_jar_content2", 0)/100;
				int current22 = (int)current2;

				int needed = clickable_calculateExchanger ("honey");

				// Either jar can pay the honey exchange, so the button is active if one of them
				// holds enough.
				if (current1 >= needed || current22 >= needed) {
					// active
					image_exchange2.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);

				} else {
					image_exchange2.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
				}

				text_exchange2.text = "Exchange " + needed + "\nHoney for 5 Gold";
			}


		}
	}


	/// <summary>
	/// Converts one kind of resource into honey; each tier spends target units of its counter for a
	/// fixed honey amount, and with toggle 3 on, converts as many times as the counter allows.
	/// </summary>
	public void clickable_Currency(string kind){
		
		if (kind == "bee") {
			int num = PlayerPrefs.GetInt ("event_bee_bees", 0);

			if (num > 0) {
				int num2 = 0;

				// Toggle 3 spends every bee at once; otherwise exactly one bee is spent.
				if (toggle3Active) {
					while (num >= 1) {
						num2 += 1;
						num--;
					}
				} else {
					num2 = 1;
					num--;
				}
					// Each bee gives one honey, and the same amount is added to the counter of
					// every unlocked sub-tier.
					helper.canvasManager.setMovingNumber (num2);
					checkForReward (num2);

					// Worker, drone and queen counters all receive the honey made from bees, not
					// the number of bees.
					if (worker_active == true) {countSpecial ("worker", num2);}
					if (drone_active == true) {countSpecial ("drone", num2);}
					if (queen_active == true) {countSpecial ("queen", num2);}

					PlayerPrefs.SetInt ("event_bee_bees", num);
					clickable_setHeader ("bee");
					clickable_setHeader ("exchange");

			}
			return;
		}

		if (kind == "worker") {
			int num = PlayerPrefs.GetInt ("event_bee_worker_counter", 0);
			int target = 20;

			if (num >= target) {
				int outcome = 0;
				int amount = 0;
				int buildWorker = 10;

				if (toggle3Active) {
					// Example: counter 45 with toggle 3 on loops twice, giving 20 honey, a counter
					// of 5 and amount 2.
					while (num >= target) {
						outcome += buildWorker;
						num -= target;
						amount += 1;
					}
				} else {
					outcome = buildWorker;
					num -= target;
					amount = 1;
				}
					helper.canvasManager.setMovingNumber (outcome);
					helper.playSoundPitch ("bee01", 1.2f);
					checkForReward (outcome);

					// The uber worker counter grows by the number of conversions, not by honey
					// made.
					if (uworker_active == true) {countSpecial ("uworker", amount);}

					PlayerPrefs.SetInt ("event_bee_worker_counter", num);
					// Redraws this tier and the exchanger; clickable_setHeader("exchange") reads
					// the jars, which checkForReward just filled.
					clickable_setHeader (kind);
					clickable_setHeader ("exchange");

			}
			return;
		}


		if (kind == "drone") {
			int num = PlayerPrefs.GetInt ("event_bee_drone_counter", 0);
			int target = 100;

			if (num >= target) {
				int outcome = 0;
				int amount = 0;
				int buildWorker = 50;
				if (toggle3Active) {
					while (num >= target) {
						outcome += buildWorker;
						num -= target;
						amount += 1;
					}
				} else {
					outcome = buildWorker;
					num -= target;
					amount = 1;
				}
					helper.canvasManager.setMovingNumber (outcome);
					helper.playSoundPitch ("bee01", 1.0f);
					checkForReward (outcome);

					if (udrone_active == true) {countSpecial ("udrone", amount);}

					PlayerPrefs.SetInt ("event_bee_drone_counter", num);
					clickable_setHeader (kind);
					clickable_setHeader ("exchange");

			}
			return;
		}


		if (kind == "queen") {
			int num = PlayerPrefs.GetInt ("event_bee_queen_counter", 0);
			int target = 500;

			if (num >= target) {
				int outcome = 0;
				int amount = 0;
				int buildWorker = 250;

				if (toggle3Active) {
					while (num >= target) {
						outcome += buildWorker;
						num -= target;
						amount += 1;
					}
				} else {
					outcome = buildWorker;
					num -= target;
					amount = 1;
				}
					helper.canvasManager.setMovingNumber (outcome);
					helper.playSoundPitch ("bee02", 1.2f);
					checkForReward (outcome);

					if (uqueen_active == true) {countSpecial ("uqueen", amount);}

					PlayerPrefs.SetInt ("event_bee_queen_counter", num);
					clickable_setHeader (kind);
					clickable_setHeader ("exchange");

			}
			return;
		}


		if (kind == "uworker") {
			int num = PlayerPrefs.GetInt ("event_bee_uworker_counter", 0);
			int target = 10;

			if (num >= target) {
				int outcome = 0;
				int amount = 0;
				// Uber tiers feed no further counter; they only turn 10 units into honey.
				int buildWorker = 80;

				if (toggle3Active) {
					while (num >= target) {
						outcome += buildWorker;
						num -= target;
						amount += 1;
					}
				} else {
					outcome = buildWorker;
					num -= target;
					amount = 1;
				}
					helper.canvasManager.setMovingNumber (outcome);
					helper.playSoundPitch ("bee01", 1.0f);
					checkForReward (outcome);

					PlayerPrefs.SetInt ("event_bee_uworker_counter", num);
					clickable_setHeader (kind);
					clickable_setHeader ("exchange");

			}
			return;
		}

		if (kind == "udrone") {
			int num = PlayerPrefs.GetInt ("event_bee_udrone_counter", 0);
			int target = 10;

			if (num >= target) {
				int outcome = 0;
				int amount = 0;
				int buildWorker = 400;

				if (toggle3Active) {
					while (num >= target) {
						outcome += buildWorker;
						num -= target;
						amount += 1;
					}
				} else {
					outcome = buildWorker;
					num -= target;
					amount = 1;
				}
					helper.canvasManager.setMovingNumber (outcome);
					helper.playSoundPitch ("bee01", 0.8f);
					checkForReward (outcome);

					PlayerPrefs.SetInt ("event_bee_udrone_counter", num);
					clickable_setHeader (kind);
					clickable_setHeader ("exchange");

			}
			return;
		}

		if (kind == "uqueen") {
			int num = PlayerPrefs.GetInt ("event_bee_uqueen_counter", 0);
			int target = 10;

			if (num >= target) {
				int outcome = 0;
				int amount = 0;
				int buildWorker = 2000;

				if (toggle3Active) {
					while (num >= target) {
						outcome += buildWorker;
						num -= target;
						amount += 1;
					}
				} else {
					outcome = buildWorker;
					num -= target;
					amount = 1;
				}
					helper.canvasManager.setMovingNumber (outcome);
					helper.playSoundPitch ("bee02", 1.0f);
					checkForReward (outcome);

					PlayerPrefs.SetInt ("event_bee_uqueen_counter", num);
					clickable_setHeader (kind);
					clickable_setHeader ("exchange");

			}
			return;
		}
	}

	/// <summary>
	/// Adds amount to the kind's stored counter and redraws that kind's button so its ready state
	/// updates immediately.
	/// </summary>
	public void countSpecial(string kind, int amount){
		int exist = PlayerPrefs.GetInt ("event_bee_" + kind + "_counter", 0);
		exist += amount;
		PlayerPrefs.SetInt ("event_bee_" + kind + "_counter", exist);

		clickable_setHeader (kind);
	}


	/// <summary>
	/// Cost grows linearly with past uses: bees cost 200 then 400, 600, and so on; honey costs 1000
	/// then 1500, 2000; an unknown kind costs 0.
	/// </summary>
	int clickable_calculateExchanger(string kind){
		
		if (kind == "bee") {
			int used = PlayerPrefs.GetInt ("event_bee_reward_exchange_used", 0);
			return (200 + (200 * used));
		}
		if (kind == "honey") {
			int used = PlayerPrefs.GetInt ("event_bee_reward_exchange2_used", 0);
			return (1000 + (500 * used));
			
		}
		return 0;
	}

	/// <summary>
	/// Pays out only when the cost can be met; it then deducts the cost, increments the use count
	/// and redraws, so the next cost is higher.
	/// </summary>
	public void clickable_exchangerUsed(string kind){
		if (kind == "bee") {
			int current = PlayerPrefs.GetInt ("event_bee_bees", 0);
			int needed = clickable_calculateExchanger (kind);

			if (current >= needed) {
				helper.playSound ("luck");

				// Bee exchange grants 2 on the "Wheel" balance, matching the "2 Spins" label.
				helper.setBalanceFlow (2.0f, "Wheel");

				if (current >= needed) {
					current -= needed;
				}

				PlayerPrefs.SetInt ("event_bee_bees", current);
				PlayerPrefs.SetInt ("event_bee_reward_exchange_used", PlayerPrefs.GetInt ("event_bee_reward_exchange_used", 0) + 1);
				clickable_setHeader ("bee");
				clickable_setHeader ("exchange");

				helper.analytics.logEvent_statistics ("event", "bee", "usedExchanger");

			}
		}

		if (kind == "honey") {
			float current = PlayerPrefs.GetInt ("event_bee_jar_content", 0)/100;
			int current1 = (int)current;

			float current2 = PlayerPrefs.GetInt ("event_bee_jar_content2", 0)/100;
			int current22 = (int)current2;

			int needed = clickable_calculateExchanger (kind);


			// Jar 1 is preferred; jar 2 is used only when jar 1 cannot cover the cost.
			if (current1 >= needed) {
				helper.playSound ("luck");

				helper.setBalanceFlow (5.0f, "Gold");

				if (current1 >= needed) {
					current1 -= needed;
				}

				// The value is written back in hundredths after truncation, e.g. 150050 becomes
				// 1500, minus 1000 gives 500, stored as 50000.
				PlayerPrefs.SetInt ("event_bee_jar_content", current1*100);
				PlayerPrefs.SetInt ("event_bee_reward_exchange2_used", PlayerPrefs.GetInt ("event_bee_reward_exchange2_used", 0) + 1);
				clickable_setHeader_jar ();
				clickable_setHeader ("exchange");

				helper.analytics.logEvent_statistics ("event", "bee", "usedExchanger2");


			} else if (current22 >= needed) {
				helper.playSound ("luck");

				helper.setBalanceFlow (5.0f, "Gold");

				if (current22 >= needed) {
					current22 -= needed;
				}

				PlayerPrefs.SetInt ("event_bee_jar_content2", current22*100);
				PlayerPrefs.SetInt ("event_bee_reward_exchange2_used", PlayerPrefs.GetInt ("event_bee_reward_exchange2_used", 0) + 1);
				clickable_setHeader_jar ();
				clickable_setHeader ("exchange");

				helper.analytics.logEvent_statistics ("event", "bee", "usedExchanger2");

			}

		}
	}


	/// <summary>
	/// Shows each hive only when its reward flag is nonzero, and asks the hive to draw its content.
	/// </summary>
	public void clickable_setHeader_hives(){
		
		if (PlayerPrefs.GetInt ("event_bee_reward_hive1", 0) == 0) {
			go_hive1.SetActive (false);
		} else {
			go_hive1.SetActive (true);
			go_hive1.GetComponent<Event_Bee_Special_Hive> ().setContent ();
		}
			
		if (PlayerPrefs.GetInt ("event_bee_reward_hive2", 0) == 0) {
			go_hive2.SetActive (false);
		} else {
			go_hive2.SetActive (true);
			go_hive2.GetComponent<Event_Bee_Special_Hive> ().setContent ();
		}

		if (PlayerPrefs.GetInt ("event_bee_reward_hive3", 0) == 0) {
			go_hive3.SetActive (false);
		} else {
			go_hive3.SetActive (true);
			go_hive3.GetComponent<Event_Bee_Special_Hive> ().setContent ();
		}
	}

	public void clickable_collectPresent(int multiplier){
		if (present_currentlyOpen == 1) {
			go_hive1.GetComponent<Event_Bee_Special_Hive> ().collectPresent (multiplier);
		}

		if (present_currentlyOpen == 2) {
			go_hive2.GetComponent<Event_Bee_Special_Hive> ().collectPresent (multiplier);
		}

		if (present_currentlyOpen == 3) {
			go_hive3.GetComponent<Event_Bee_Special_Hive> ().collectPresent (multiplier);
		}
	}


	/// <summary>
	/// Here hives are updated only when the flag is exactly 1.
	/// </summary>
	public void setPresentsAfterOffline(){
		if (PlayerPrefs.GetInt ("event_bee_reward_hive1", 0) == 1) {
			go_hive1.GetComponent<Event_Bee_Special_Hive> ().setPresentAfterOffline ();
		}
		if (PlayerPrefs.GetInt ("event_bee_reward_hive2", 0) == 1) {
			go_hive2.GetComponent<Event_Bee_Special_Hive> ().setPresentAfterOffline ();
		}
		if (PlayerPrefs.GetInt ("event_bee_reward_hive3", 0) == 1) {
			go_hive3.GetComponent<Event_Bee_Special_Hive> ().setPresentAfterOffline ();
		}
	}

	/// <summary>
	/// Redraws every button, the jar and the counter; checkForReward(0) re-checks entries without
	/// adding honey.
	/// </summary>
	public void reloadDialog(){
		clickable_setHeader ();
		clickable_setHeader ("bee");
		clickable_setHeader ("exchange");

		clickable_setHeader_jar ();

		setHeader ();
		checkForReward (0);
	}
		


	//
	// Jar
	//

	public void clickable_setHeader_jar(){
		
		// Jar values are stored in hundredths of honey and shown truncated to whole units.
		float current = PlayerPrefs.GetInt ("event_bee_jar_content", 0)/100;
		int current1 = (int)current;

		if (current1 >= 1) {
			image_jar.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
			text_jar_button.text = current1+" honey";
		}else{
			image_jar.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
			text_jar_button.text = "No honey yet";
		}

		// image_jar2
		if (PlayerPrefs.GetInt ("purchase_specialOffer06", 0) == 0) {
			image_jar2.transform.parent.gameObject.SetActive (false);
		} else {
			image_jar2.transform.parent.gameObject.SetActive (true);

			float current2 = PlayerPrefs.GetInt ("event_bee_jar_content2", 0)/100;
			int current22 = (int)current2;

			if (current22 >= 1) {
				image_jar2.GetComponent<Image> ().color = new Color32 (249, 211, 110, 255);
				text_jar_button2.text = current22+" honey";
			}else{
				image_jar2.GetComponent<Image> ().color = new Color32 (255, 237, 191, 255);
				text_jar_button2.text = "No honey yet";
			}
		}
	}
		

	/// <summary>
	/// Remembers which jar was opened for clickable_jarClaim; an empty jar (below 100 hundredths)
	/// does not open the dialog.
	/// </summary>
	public void clickable_jarOpen(int number){
		jarOpened = number;

		float current = 0;
		if (jarOpened == 1) {
			current = PlayerPrefs.GetInt ("event_bee_jar_content", 0)/100;
		}
		if (jarOpened == 2) {
			current = PlayerPrefs.GetInt ("event_bee_jar_content2", 0)/100;
		}

		int current1 = (int)current;

		if (current1 == 0) {
			return;
		}

		go_jarDialog.SetActive (true);

		text_jarDialog_honey.text = current1+" Honey";

		// Defaults to 10 percent when no value is stored, the same default that clickable_jarHoney
		// uses.
		int percent = PlayerPrefs.GetInt ("event_bee_jar_percent", 10);

		text_jarDialog_footer.text = "Every time your bees produce honey, they put an extra of "+percent+"% in your honey jar. You can collect this honey at any time.";
		text_jarDialog_adSkips.text = PlayerPrefs.GetInt ("adskips", 0)+" Ad Skips available";
	}


	/// <summary>
	/// Clears the opened jar completely, including any remainder under 100, and pays the whole
	/// units times multiplier, e.g. 1299 with multiplier 2 pays 24.
	/// </summary>
	public void clickable_jarClaim(int multiplier){
		helper.playSound ("luck");

		float current = 0;
		if (jarOpened == 1) {
			current = PlayerPrefs.GetInt ("event_bee_jar_content", 0)/100;
			PlayerPrefs.SetInt ("event_bee_jar_content", 0);
		}

		if (jarOpened == 2) {
			current = PlayerPrefs.GetInt ("event_bee_jar_content2", 0)/100;
			PlayerPrefs.SetInt ("event_bee_jar_content2", 0);
		}
		// Resetting jarOpened means a second claim without reopening pays nothing.
		jarOpened = 0;

		int current1 = (int)current;

		helper.setBalanceFlow (current1*multiplier, "Honey");

		clickable_setHeader_jar ();

		go_jarDialog.SetActive (false);

		// Refreshes the counter and entries after the payout.
		setHeader ();
		checkForReward (0);
	}


	/// <summary>
	/// Adds value times percent in hundredths, e.g. 5 honey at 10 percent adds 50, half a honey; a
	/// kind other than "percent" uses 100, so the full value goes in.
	/// </summary>
	public void clickable_jarHoney(int value, string kind){
		float percent = 100;
		if (kind == "percent") {
			percent = PlayerPrefs.GetInt ("event_bee_jar_percent", 10);
		}

		// The same amount goes to both jars when the second jar is unlocked.
		int current = (int)(value * percent);

		int current1 = PlayerPrefs.GetInt ("event_bee_jar_content", 0);
		current1 += current;
		PlayerPrefs.SetInt ("event_bee_jar_content", current1);

		if (PlayerPrefs.GetInt ("purchase_specialOffer06", 0) == 1) {
			current1 = PlayerPrefs.GetInt ("event_bee_jar_content2", 0);
			current1 += current;
			PlayerPrefs.SetInt ("event_bee_jar_content2", current1);
		}


		clickable_setHeader_jar ();
	}


	/// <summary>
	/// Starts the hold-to-spend loop; any running loop is stopped first so only one routine spends
	/// bees.
	/// </summary>
	public void buttonDown(){
		if (PlayerPrefs.GetInt ("event_bee_bees", 0) > 0) {
			helper.playSoundPitch ("bee01", 1.4f);
		}

		clickhold_buttonPressed = true;
		clickhold_time = Time.time;
		if (clickhold_routine != null) {
			StopCoroutine (clickhold_routine);
		}
		clickhold_routine = StartCoroutine (cr_slowUpdate ());
	}
	/// <summary>
	/// Ends holding and resets the repeat counter so the next press starts from the slowest delay.
	/// </summary>
	public void buttonUp(){
		clickhold_buttonPressed = false;
		clickhold_counter = 0;
		if (clickhold_routine != null) {
			StopCoroutine (clickhold_routine);
			clickhold_routine = null;
		}
	}

	float clickhold_time;
	bool clickhold_buttonPressed = false;
	int clickhold_amount;
	int clickhold_counter;
	Coroutine clickhold_routine;


	/// <summary>
	/// Spends one bee step at once, waits, then repeats while the button is held, switching delay
	/// objects after 10 and 50 repeats.
	/// </summary>
	IEnumerator cr_slowUpdate() {
		clickable_Currency ("bee");
		yield return helper.opt_delay_01;
		while (clickhold_buttonPressed) {
			clickable_Currency ("bee");
			clickhold_counter += 1;
			if (clickhold_counter < 11) {
				yield return helper.opt_delay_01;
			} else if (clickhold_counter < 51) {
				yield return helper.opt_delay_005;
			} else {
				yield return helper.opt_delay_001;
			}

		}
	}


	//
	// toggle
	//
	public Toggle toggle2Graphic;
	public Toggle toggle3Graphic;

	/// <summary>
	/// When true, conversions in clickable_Currency spend everything available instead of one unit.
	/// </summary>
	bool toggle3Active;

	public void hideEntries(bool hide){
		for (int i = 0; i < allUIEntries.Count; i++) {
			Transform item = allUIEntries[i];
			item.GetComponent<Event_Bee_DialogEntry2> ().hideEntry (hide);
		}
	}


	/// <summary>
	/// Hides or shows all reward entries and saves the choice for OnEnable to restore.
	/// </summary>
	public void toggle2Changed(bool newValue){
		hideEntries (newValue);

		if (newValue == false) {
			PlayerPrefs.SetInt ("event_bee_toggle02",0);
		} else {
			PlayerPrefs.SetInt ("event_bee_toggle02",1);
		}
	}

	/// <summary>
	/// Only stores the flag; clickable_Currency reads it on the next conversion.
	/// </summary>
	public void toggle3Changed(bool newValue){
		toggle3Active = newValue;

		if (newValue == false) {
			PlayerPrefs.SetInt ("event_bee_toggle03",0);
		} else {
			PlayerPrefs.SetInt ("event_bee_toggle03",1);
		}
	}
}
