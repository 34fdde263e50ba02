/*
 * Runs the egg-event reward dialog, which holds four things: a running egg-point total kept in
 * PlayerPrefs, reward entries that unlock against that total, unlockable header items (extra egg
 * rows, an exchanger, presents and a rooster), and a rotating delivery order. An order is stored
 * as the string "name_floor_reward*egg_delivered_target_done#...", parsed into currentOrder_dict
 * by uncryptOrder and written back by saveOrder. Egg rows call isPartOfOrder and updateOrder, and
 * each delivered egg adds points through checkForReward. displayOrder pays the order reward and
 * draws the next order once every kind is done. Start must fill eggValues_dict before any order is
 * generated or egg points are looked up.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;

public class Event_East_Dialog_Rewards2 : MonoBehaviour
{
	public Helper2 helper;
	/// <summary>
	/// Reward definitions from the game data editor, loaded in startFromHelper; index u pairs with
	/// allUIEntries[u].
	/// </summary>
	List<GDErevEggRewardsData> allRewards;
	public List<Transform> allUIEntries;
	public Transform menuContent;
	public GameObject go_eggContainer;
	public GameObject go_eggs2;
	public GameObject go_eggs25;
	public GameObject go_eggs3;
	public GameObject go_eggs35;
	public GameObject go_exchanger;
	public Text text_exchanger1;
	public Text text_exchanger2;
	public Text text_exchanger3;
	public Image image_exchanger1;
	public Image image_exchanger2;
	public Image image_exchanger3;
	public GameObject go_allPresents;
	public GameObject go_present1;
	public GameObject go_present2;
	public GameObject go_present3;
	public GameObject go_rooster;
	/// <summary>
	/// Selects the present (1, 2 or 3) that clickable_collectPresent acts on; any other value makes
	/// it do nothing.
	/// </summary>
	public int present_currentlyOpen;
	public Text text_order_header1;
	public Text text_order_header2;
	public Transform order_eggContainer;
	/// <summary>
	/// Order reward after the multiplier. currentOrder_reward_orig keeps the stored value so that
	/// order_updateReward can recompute this one.
	/// </summary>
	int currentOrder_reward;
	int currentOrder_reward_orig;
	System.Random rnd = new System.Random();
	string currentOrder_string = string.Empty;
	/// <summary>
	/// Current order keyed by egg number; each value is {delivered, target, done flag 0 or 1}.
	/// </summary>
	Dictionary<int,int[]> currentOrder_dict = new Dictionary<int, int[]>();
	/// <summary>
	/// One entry per egg kind, indexed by egg number minus one: {egg number, budget cost used when
	/// generating orders, egg points paid per egg and counted as order value}.
	/// </summary>
	public List<int[]> eggValues_dict = new List<int[]>();
	public Text text_eggPoints;
	public GameObject rabbit2;
	public Toggle toggle2Graphic;

	void Start ()
	{
		eggValues_dict.Add(new int[]{1,1,1});
		eggValues_dict.Add(new int[]{2,25,30});
		eggValues_dict.Add(new int[]{3,10,12});
		eggValues_dict.Add(new int[]{4,100,125});
		eggValues_dict.Add(new int[]{5,275,400});
		eggValues_dict.Add(new int[]{6,50,75});
		eggValues_dict.Add(new int[]{7,600,900});
		eggValues_dict.Add(new int[]{8,750,1500});
		eggValues_dict.Add(new int[]{9,500,800});
		// Runs after the table is filled because getOrder_new indexes it.
		getOrder_current();
	}

	/// <summary>
	/// Loads rewards and collects the entries before binding them, since initializeRewards indexes
	/// both lists.
	/// </summary>
	public void startFromHelper()
	{
		allRewards = GDEDataManager.GetAllItems<GDErevEggRewardsData>();
		getAllUIEntries();
		initializeRewards();
		clickable_setHeader();
	}

	/// <summary>
	/// Restores the hide-entries toggle, which defaults to 1 (on) when never saved; the direct
	/// toggle2Changed call applies the saved state to the entries.
	/// </summary>
	public void OnEnable()
	{
		setHeader();
		int savedState = PlayerPrefs.GetInt("event_easter_toggle02",1);
		bool newState = (savedState == 1);
		toggle2Graphic.isOn = newState;
		toggle2Changed(newState);
		helper.flagManager.removeFlag("easter_menuButton2");
	}

	private void setHeader()
	{
		int eggPoints = PlayerPrefs.GetInt("event_easter_eggPoints",0);
		text_eggPoints.text = eggPoints.ToString();
	}

	/// <summary>
	/// Only children whose name starts with "Event" count as reward entries, taken in sibling
	/// order.
	/// </summary>
	public void getAllUIEntries()
	{
		allUIEntries = new List<Transform>();
		for(int i = 0;i<menuContent.childCount;i++)
		{
			Transform t = menuContent.GetChild(i);
			if(t.name.StartsWith("Event"))
			{
				allUIEntries.Add(t);
			}
		}
	}

	public void initializeRewards()
	{
		for(int u = 0;u<allUIEntries.Count;u++)
		{
			Transform uiEntry = allUIEntries[u];
			// Entries beyond the number of rewards are hidden; for example, 12 entries and 10
			// rewards hide the last two.
			if(u > allRewards.Count - 1)
			{
				uiEntry.gameObject.SetActive(false);
			}
			else
			{
				uiEntry.gameObject.SetActive(true);
				uiEntry.GetComponent<Event_East_DialogEntry2>().resetUnlockState();
				uiEntry.GetComponent<Event_East_DialogEntry2>().setContent(allRewards[u]);
			}
		}
	}

	/// <summary>
	/// Adds newKilled to the stored total, saves it, and lets each visible entry check its unlock
	/// against the new total; hidden entries are skipped.
	/// </summary>
	public void checkForReward(int newKilled)
	{
		int amount = PlayerPrefs.GetInt("event_easter_eggPoints",0);
		amount += newKilled;
		PlayerPrefs.SetInt("event_easter_eggPoints",amount);
		text_eggPoints.text = amount.ToString();
		for(int u = 0;u<allUIEntries.Count;u++)
		{
			Transform uiEntry = allUIEntries[u];
			if(uiEntry.gameObject.activeSelf)
			{
				uiEntry.GetComponent<Event_East_DialogEntry2>().checkForReward(amount);
			}
		}
	}

	public void addEggpoints(int egg)
	{
		// egg is 1-based, so egg 2 pays eggValues_dict[1][2] = 30 points.
		checkForReward(eggValues_dict[egg-1][2]);
	}

	public void clickable_setHeader()
	{
		clickable_setHeader_eggs();
		clickable_setHeader_exchanger();
		clickable_setHeader_presents();
	}

	/// <summary>
	/// Each extra egg row is shown only when its expansion flag is nonzero.
	/// </summary>
	public void clickable_setHeader_eggs()
	{
		if(PlayerPrefs.GetInt("event_easter_reward_expansion1",0) == 0)
		{go_eggs2.SetActive(false);}else{go_eggs2.SetActive(true);}
		if(PlayerPrefs.GetInt("event_easter_reward_expansion2",0) == 0)
		{go_eggs25.SetActive(false);}else{go_eggs25.SetActive(true);}
		if(PlayerPrefs.GetInt("event_easter_reward_expansion3",0) == 0)
		{go_eggs3.SetActive(false);}else{go_eggs3.SetActive(true);}
		if(PlayerPrefs.GetInt("event_easter_reward_expansion4",0) == 0)
		{go_eggs35.SetActive(false);}else{go_eggs35.SetActive(true);}
	}

	public void clickable_setHeader_presents()
	{
		// go_allPresents is shown or hidden by the gift1 flag alone.
		if(PlayerPrefs.GetInt("event_easter_reward_gift1",0) == 0)
		{go_present1.SetActive(false);go_allPresents.SetActive(false);}
		else{
			go_present1.SetActive(true);
			go_present1.GetComponent<Event_East_Egg_Present>().setContent();
			go_allPresents.SetActive(true);
		}
		if(PlayerPrefs.GetInt("event_easter_reward_gift2",0) == 0)
		{go_present2.SetActive(false);}
		else{
			go_present2.SetActive(true);
			go_present2.GetComponent<Event_East_Egg_Present>().setContent();
		}
		if(PlayerPrefs.GetInt("event_easter_reward_gift3",0) == 0)
		{go_present3.SetActive(false);}
		else{
			go_present3.SetActive(true);
			go_present3.GetComponent<Event_East_Egg_Present>().setContent();
		}
		if(PlayerPrefs.GetInt("event_easter_reward_rooster1",0) == 0)
		{go_rooster.SetActive(false);}
		else{
			go_rooster.SetActive(true);
			go_rooster.GetComponent<Event_East_Egg_Rooster>().setContent();
		}
	}

	public void clickable_collectPresent(int multiplier)
	{
		if(present_currentlyOpen == 1)
		{go_present1.GetComponent<Event_East_Egg_Present>().collectPresent(multiplier);}
		if(present_currentlyOpen == 2)
		{go_present2.GetComponent<Event_East_Egg_Present>().collectPresent(multiplier);}
		if(present_currentlyOpen == 3)
		{go_present3.GetComponent<Event_East_Egg_Present>().collectPresent(multiplier);}
	}

	public void setPresentsAfterOffline()
	{
		// Unlike the header, which tests for nonzero, this path needs each flag to equal exactly
		// 1.
		if(PlayerPrefs.GetInt("event_easter_reward_gift1",0) == 1)
		{go_present1.GetComponent<Event_East_Egg_Present>().setPresentAfterOffline();}
		if(PlayerPrefs.GetInt("event_easter_reward_gift2",0) == 1)
		{go_present2.GetComponent<Event_East_Egg_Present>().setPresentAfterOffline();}
		if(PlayerPrefs.GetInt("event_easter_reward_gift3",0) == 1)
		{go_present3.GetComponent<Event_East_Egg_Present>().setPresentAfterOffline();}
		if(PlayerPrefs.GetInt("event_easter_reward_rooster1",0) == 1)
		{go_rooster.GetComponent<Event_East_Egg_Rooster>().setPresentAfterOffline();}
	}

	public void clickable_setHeader_exchanger()
	{
		if(PlayerPrefs.GetInt("event_easter_reward_exchange",0) == 0)
		{go_exchanger.SetActive(false);}
		else{
			go_exchanger.SetActive(true);
			// Exchanger rows exist only for eggs 7, 8 and 9.
			clickable_exchanger_single(7,image_exchanger1,text_exchanger1);
			clickable_exchanger_single(8,image_exchanger2,text_exchanger2);
			clickable_exchanger_single(9,image_exchanger3,text_exchanger3);
		}
	}

	public void clickable_exchanger_single(int egg,Image image,Text text)
	{
		int eggAmount = PlayerPrefs.GetInt("event_easter_egg_count_" + egg,0);
		int eggsNeeded = clickable_calculateEggs(egg);

		if(eggAmount >= eggsNeeded)
		{
			// Gold tint when the exchange is affordable and pale otherwise; the arrow and egg rows
			// use the same pair of colors.
			image.GetComponent<Image>().color = new Color32(249,211,110,255);
		}
		else
		{
			image.GetComponent<Image>().color = new Color32(255,237,191,255);
		}

		string eggOrEggs = "Egg";
		if(eggsNeeded > 1)
		{eggOrEggs = "Eggs";}

		if(egg == 7)
		{
			text.text = "Exchange " + eggsNeeded + " " + eggOrEggs + "\nfor 2 Spins.";
		}
		if(egg == 8)
		{
			text.text = "Exchange " + eggsNeeded + " " + eggOrEggs + "\nfor 10 Gold.";
		}
		if(egg == 9)
		{
			text.text = "Exchange " + eggsNeeded + " " + eggOrEggs + "\nfor 2 Spins.";
		}
	}

	/// <summary>
	/// The cost rises by one egg for each use of that egg's exchange: never used costs 1, and used
	/// three times costs 4.
	/// </summary>
	int clickable_calculateEggs(int egg)
	{
		int usedAmount = PlayerPrefs.GetInt("event_easter_reward_exchange_used_" + egg,0);
		return usedAmount + 1;
	}

	/// <summary>
	/// Does nothing when there are too few eggs. Otherwise it pays the reward, removes the eggs,
	/// records the use (which raises the next cost) and refreshes the rows.
	/// </summary>
	public void clickable_exchangeEggs(int egg)
	{
		int eggAmount = PlayerPrefs.GetInt("event_easter_egg_count_" + egg,0);
		int eggsNeeded = clickable_calculateEggs(egg);
		if(eggAmount >= eggsNeeded)
		{
			helper.playSound("luck");
			if(egg == 7)
			{
				helper.setBalanceFlow(2d,"Wheel");
			}
			if(egg == 8)
			{
				helper.setBalanceFlow("eventEasterExchange",10d,"Gold");
			}
			if(egg == 9)
			{
				helper.setBalanceFlow(2d,"Wheel");
			}

			eggAmount -= eggsNeeded;
			PlayerPrefs.SetInt("event_easter_egg_count_" + egg,eggAmount);

			int newUsedAmount = PlayerPrefs.GetInt("event_easter_reward_exchange_used_" + egg,0) + 1;
			PlayerPrefs.SetInt("event_easter_reward_exchange_used_" + egg,newUsedAmount);

			// Deactivating and reactivating the container makes OnEnable run again on the
			// components beneath it, so they reread their state from PlayerPrefs.
			go_eggContainer.SetActive(false);
			go_eggContainer.SetActive(true);
			clickable_setHeader_exchanger();
			helper.analytics.logEvent_statistics("event","easter","usedExchanger");
		}
	}

	void getOrder_current()
	{
		currentOrder_string = PlayerPrefs.GetString("event_easter_egg_order",string.Empty);
		// A string ending in "*" has a title but no egg entries, so it is replaced just like a
		// missing one.
		if(currentOrder_string == string.Empty || currentOrder_string.EndsWith("*"))
		{
			getOrder_new();
		}
		else
		{
			uncryptOrder();
		}
	}

	/// <summary>
	/// Parses the title and the '#'-joined entries. For example, "Name_3_47*1_0_5_0#2_0_1_0" gives
	/// {1:[0,5,0], 2:[0,1,0]}. A malformed part throws from int.Parse or from an array index.
	/// </summary>
	void uncryptOrder()
	{
		string[] splits = currentOrder_string.Split('*');
		currentOrder_dict.Clear();
		string[] splits2 = splits[1].Split('#');
		for(int i = 0;i<splits2.Length;i++)
		{
			string[] splits3 = splits2[i].Split('_');
			int tower = int.Parse(splits3[0]);
			int[] values = new int[3];
			values[0] = int.Parse(splits3[1]);
			values[1] = int.Parse(splits3[2]);
			values[2] = int.Parse(splits3[3]);
			currentOrder_dict.Add(tower,values);
		}

		displayOrder();
		go_eggContainer.SetActive(false);
		go_eggContainer.SetActive(true);

		string[] titleSplits = splits[0].Split('_');
		currentOrder_reward_orig = int.Parse(titleSplits[2]);
		currentOrder_reward = order_getActualReward(currentOrder_reward_orig);
		text_order_header1.text = "Order for " + titleSplits[0] + " from Floor " + titleSplits[1];
		text_order_header2.text = "Reward: " + currentOrder_reward + " Egg Points.";

	}

	/// <summary>
	/// Scales the stored reward by (50 + multiplier) percent using integer division: 94 with
	/// multiplier 0 gives 47, and with multiplier 20 gives 94*70/100 = 65.
	/// </summary>
	int order_getActualReward(int orig)
	{
		int multi = PlayerPrefs.GetInt("event_easter_multiplier",0);
		print("#o# order_getActualReward " + orig + " -> " + ((orig * (50 + multi)) / 100));
		return ((orig * (50 + multi)) / 100);
	}

	/// <summary>
	/// Call this after the multiplier changes; only the reward value and its header text are
	/// refreshed.
	/// </summary>
	public void order_updateReward()
	{
		currentOrder_reward = order_getActualReward(currentOrder_reward_orig);
        text_order_header2.text = "Reward: " + currentOrder_reward + " Egg Points.";
	}

	/// <summary>
	/// Hides every egg slot, then shows the child "egg&lt;number&gt;" for each kind in the order,
	/// with its "delivered/target" text.
	/// </summary>
	void displayOrder()
	{
		foreach(Transform t in order_eggContainer)
		{
			t.gameObject.SetActive(false);
		}
		int overallCounter = 0;
		foreach(KeyValuePair<int,int[]> item in currentOrder_dict)
		{
			Transform t = order_eggContainer.Find("egg"+item.Key);
			t.gameObject.SetActive(true);
			t.GetChild(0).GetComponent<Text>().text = item.Value[0] + "/" + item.Value[1];
			overallCounter += item.Value[2];
		}

		// The order completes only when every kind has its done flag set: two kinds with one done
		// gives 1 < 2, and nothing happens.
		if(overallCounter >= currentOrder_dict.Count)
		{
			// The reward is paid before getOrder_new replaces currentOrder_reward with the new
			// order's value.
			giveOrderReward();
			getOrder_new();
			go_eggContainer.SetActive(false);
			go_eggContainer.SetActive(true);
			clickable_rabbitAnim_start();
		}

	}

	void clickable_rabbitAnim_start()
	{
		rabbit2.SetActive(true);
		StartCoroutine(clickable_rabbitAnim_stop());
	}

	/// <summary>
	/// Hides the rabbit 1.5 seconds after clickable_rabbitAnim_start shows it.
	/// </summary>
	public IEnumerator clickable_rabbitAnim_stop()
	{
		yield return new WaitForSeconds(1.5f);
		rabbit2.SetActive(false);
	}

	/// <summary>
	/// True only while the egg is in the order and its target is not yet met, so rows stop
	/// accepting that egg once it is done.
	/// </summary>
	public bool isPartOfOrder(int egg)
	{
		if(currentOrder_dict.ContainsKey(egg))
		{
			if(currentOrder_dict[egg][2] == 0)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// The egg must be a key of the order or the indexer throws, which is why the egg rows check
	/// isPartOfOrder first.
	/// </summary>
	public void updateOrder(int egg)
	{
		currentOrder_dict[egg][0]++;
		int egg_current = currentOrder_dict[egg][0];
		int egg_target = currentOrder_dict[egg][1];
		if(egg_current >= egg_target)
		{
			currentOrder_dict[egg][2] = 1;
		}
		// Every delivered egg pays its own points at once, separately from the order reward paid
		// on completion.
		checkForReward(eggValues_dict[egg-1][2]);
		displayOrder();
	}

	/// <summary>
	/// Rebuilds the string from currentOrder_dict and keeps the original title, so the name, floor
	/// and unscaled reward persist alongside the updated counts and flags.
	/// </summary>
	public void saveOrder()
	{
		print("saveOrder for easter eggs");
		print("currentOrder_string orig = " + currentOrder_string);
		if(currentOrder_string == string.Empty)
		{return;}
		string currentOrderTitle = currentOrder_string.Split('*')[0];

		string saveDictString = string.Empty;
		foreach(KeyValuePair<int, int[]> item in currentOrder_dict)
		{
			if(saveDictString.Length>0)
			{saveDictString += "#";}
			saveDictString += item.Key + "_" + item.Value[0] + "_" + item.Value[1] + "_" + item.Value[2];
		}

		string cryptedString = currentOrderTitle + "*" + saveDictString;

		PlayerPrefs.SetString("event_easter_egg_order", cryptedString);
		print("currentOrder_string now = " + cryptedString);
	}

	void giveOrderReward()
	{
		helper.playSound("luck");
		checkForReward(currentOrder_reward);
	}

	/// <summary>
	/// Draws a name and floor, advances the persisted order counter, builds the order string, saves
	/// it and parses it through uncryptOrder.
	/// </summary>
	public void getOrder_new()
	{
		currentOrder_string = "Manni_3_5000*1_0_10_0#2_0_3_0";
		string name = string.Empty;
		int floor = 0;
		int ordervalue = 0;
		int gender = rnd.Next(0,2);
		if(gender == 0)
		{
			name = helper.quoteManager.names_male[rnd.Next(0,helper.quoteManager.names_male.Length)];
		}
		else
		{
			name = helper.quoteManager.names_female[rnd.Next(0,helper.quoteManager.names_female.Length)];
		}
		// The floor runs from 1 to rev_maxTower: with 5, rnd.Next(0,5) gives 0 to 4, plus one. A
		// stored value of 0 or 1 yields floor 1.
		floor = rnd.Next(0,(int)PlayerPrefs.GetFloat("rev_maxTower",1)) + 1;

		int orderCounter = PlayerPrefs.GetInt("event_easter_egg_order_counter",0);
		orderCounter++;
		PlayerPrefs.SetInt("event_easter_egg_order_counter",orderCounter);

		// The first ten orders have a preset reward and preset eggs; only the name and floor are
		// random.
		if(orderCounter == 1)
		{
			currentOrder_string = name + "_" + floor + "_22" + "*1_0_10_0#3_0_1_0";
		}
		else if(orderCounter == 2)
		{
			currentOrder_string = name + "_" + floor + "_47" + "*1_0_5_0#2_0_1_0#3_0_1_0";
		}
		else if(orderCounter == 3)
		{
			currentOrder_string = name + "_" + floor + "_63" + "*1_0_15_0#3_0_4_0";
		}
		else if(orderCounter == 4)
		{
			currentOrder_string = name + "_" + floor + "_94" + "*1_0_10_0#2_0_2_0#3_0_2_0";
		}
		else if(orderCounter == 5)
		{
			currentOrder_string = name + "_" + floor + "_102" + "*2_0_3_0#3_0_1_0";
		}
		else if(orderCounter == 6)
		{
			currentOrder_string = name + "_" + floor + "_100" + "*1_0_25_0#6_0_1_0";
		}
		else if(orderCounter == 7)
		{
			currentOrder_string = name + "_" + floor + "_200" + "*4_0_1_0#6_0_1_0";
		}
		else if(orderCounter == 8)
		{
			currentOrder_string = name + "_" + floor + "_275" + "*2_0_5_0#4_0_1_0";
		}
		else if(orderCounter == 9)
		{
			currentOrder_string = name + "_" + floor + "_240" + "*1_0_30_0#2_0_2_0#6_0_2_0";
		}
		else if(orderCounter == 10)
		{
			currentOrder_string = name + "_" + floor + "_180" + "*2_0_4_0#3_0_5_0";
		}
		else
		{
			// CALCULATE VALUES
			List<int[]> possibleValues = new List<int[]>();
			// counter is the number of unlocked expansions. Each level adds higher egg kinds to
			// the pool and raises the budget range; Next's upper bound is exclusive, so no
			// expansions gives 60 to 80.
			int maxEggs = 0;
			int counter = 0;
			counter += PlayerPrefs.GetInt("event_easter_reward_expansion1",0);
			counter += PlayerPrefs.GetInt("event_easter_reward_expansion2",0);
			counter += PlayerPrefs.GetInt("event_easter_reward_expansion3",0);
			counter += PlayerPrefs.GetInt("event_easter_reward_expansion4",0);
			if(counter == 0)
			{
				possibleValues.Add(eggValues_dict[2]);
				possibleValues.Add(eggValues_dict[1]);
				maxEggs = rnd.Next(60,81);
			}
			if(counter == 1)
			{
				possibleValues.Add(eggValues_dict[5]);
				possibleValues.Add(eggValues_dict[3]);
				possibleValues.Add(eggValues_dict[2]);
				possibleValues.Add(eggValues_dict[1]);
				maxEggs = rnd.Next(80,201);
			}
			if(counter == 2)
			{
				possibleValues.Add(eggValues_dict[4]);
				possibleValues.Add(eggValues_dict[5]);
				possibleValues.Add(eggValues_dict[3]);
				possibleValues.Add(eggValues_dict[2]);
				possibleValues.Add(eggValues_dict[1]);
				maxEggs = rnd.Next(200,401);
			}
			if(counter == 3)
			{
				possibleValues.Add(eggValues_dict[8]);
				possibleValues.Add(eggValues_dict[6]);
				possibleValues.Add(eggValues_dict[4]);
				possibleValues.Add(eggValues_dict[5]);
				possibleValues.Add(eggValues_dict[3]);
				possibleValues.Add(eggValues_dict[2]);
				possibleValues.Add(eggValues_dict[1]);
				maxEggs = rnd.Next(400,1000);
			}
			if(counter == 4)
			{
				possibleValues.Add(eggValues_dict[7]);
				possibleValues.Add(eggValues_dict[8]);
				possibleValues.Add(eggValues_dict[6]);
				possibleValues.Add(eggValues_dict[4]);
				possibleValues.Add(eggValues_dict[5]);
				possibleValues.Add(eggValues_dict[3]);
				possibleValues.Add(eggValues_dict[2]);
				possibleValues.Add(eggValues_dict[1]);
				maxEggs = rnd.Next(800,2000);
			}

			print("rnd_maxEggs = " + maxEggs);


			// Half the time the pool is shuffled; otherwise higher kinds come first and claim
			// budget first. Egg 1 is added after the shuffle, so it is always last.
			if(rnd.Next(0,2) == 0)
			{
				possibleValues = ShuffleMe(possibleValues);
			}
			possibleValues.Add(eggValues_dict[0]);

			string newOrderString = string.Empty;
			ordervalue = 0;
			int itemCounter = 0;

			// Example with no expansions, maxEggs 70 and pool egg3, egg2, egg1: egg3 can take
			// 70/10 = 7 and draws 4, giving value 48 and budget 30. egg2 can take 30/25 = 1 and
			// draws 0, so it is skipped. egg1 can take 30 and draws 12, bringing the value to 60.
			// The result is "3_0_4_0#1_0_12_0".
			for(int e = 0;e<possibleValues.Count;e++)
			{
				// Each kind takes a random count up to what the remaining budget buys, at most 50.
				// Zero counts are skipped and at most five kinds make an order. If every earlier
				// count is 0, the last kind takes at least one egg so the order is never empty.
				int maxValue_rnd = maxEggs / possibleValues[e][1];
				int newAmount = rnd.Next(0,maxValue_rnd+1);
				if(newAmount == 0 && itemCounter == 0 && e == possibleValues.Count - 1)
				{newAmount = rnd.Next(1,maxValue_rnd+1);}
				if(newAmount > 50)
				{newAmount = 50;}
				if(newAmount>0)
				{
					if(newOrderString.Length>0)
					{newOrderString += "#";}
					newOrderString += possibleValues[e][0] + "_0_" + newAmount + "_0";
					ordervalue += newAmount * possibleValues[e][2];
					// newAmount never exceeds maxValue_rnd, so the budget never drops below zero.
					maxEggs -= newAmount * possibleValues[e][1];
					itemCounter++;
				}
				if(itemCounter >= 5)
				{

					break;
				}
			}

			currentOrder_string = name + "_" + floor + "_" + ordervalue + "*" + newOrderString;
		}

		PlayerPrefs.SetString("event_easter_egg_order",currentOrder_string);
		uncryptOrder();
	}

	/// <summary>
	/// Shuffles the list in place with Fisher-Yates and returns the same list.
	/// </summary>
	public List<int[]> ShuffleMe(List<int[]> list)
	{
		int n = list.Count;
		for (int i = list.Count - 1; i > 0; i--)
		{
			// Pick a random element to swap.
			int j = rnd.Next(i + 1); // 0 <= j <= i
			// Swap.
			int[] tmp = list[j];
			list[j] = list[i];
			list[i] = tmp;
		}
		return list;
	}

	/// <summary>
	/// Refreshes the header items and egg rows from the stored flags and counts.
	/// </summary>
	public void reloadDialog()
	{
		print("reloadDialog");
		clickable_setHeader();
		go_eggContainer.SetActive(false);
		go_eggContainer.SetActive(true);
	}

	public void hideEntries(bool hide)
	{
		for(int u = 0;u<allUIEntries.Count;u++)
		{
			Transform uiEntry = allUIEntries[u];
			uiEntry.GetComponent<Event_East_DialogEntry2>().hideEntry(hide);
		}
	}

	/// <summary>
	/// true hides the entries and is saved as 1; false shows them and is saved as 0. OnEnable reads
	/// this value back.
	/// </summary>
	public void toggle2Changed(bool newValue)
	{
		hideEntries(newValue);
		if(newValue == false)
		{
			PlayerPrefs.SetInt("event_easter_toggle02",0);
		}
		else
		{
			PlayerPrefs.SetInt("event_easter_toggle02",1);
		}
	}
}
