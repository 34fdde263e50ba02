/*
 * Runs the Christmas Santa-feeding dialog. Cookies and waffles raise Santa's happiness, which
 * unlocks cookie-reward rows. Specials unlocked later form a chain: happiness from cookies and
 * waffles fills a milk counter, milk feeds fill a gingerbread counter, and gingerbread can be fed
 * or traded for wheel spins. All counts live in PlayerPrefs. Every feed ends in checkForReward,
 * which saves happiness, tops up the Jar of Joy and lets each row test its threshold. A matching
 * clickable_setHeader branch then redraws that button. Holding a button repeats feeding every
 * frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DG.Tweening;

public class Event_XMas_Dialog_Rewards2 : MonoBehaviour
{
	public Helper2 helper;
	/// <summary>
	/// Cookie-reward records in data order, paired by index with allUIEntries.
	/// </summary>
	private List<GDErevCookieRewardsData> allRewards;
	public List<Transform> allUIEntries;
	public Transform menuContent;
	
	public GameObject santa1;
	public GameObject santa2;
	/// <summary>
	/// Never read by the code shown here.
	/// </summary>
	private bool santaAnimActive;

	public Text text_counter;
	public Image image_cookie;
	public Text text_cookie_header;
	public Text text_cookie_footer;
	public Image image_waffle;
	public Text text_waffle_header;
	public Text text_waffle_footer;
	
	public GameObject object_milk;
	public Image image_milk;
	public Text text_milk_header;
	public Text text_milk_footer;
	public Text text_milk_multi;
	/// <summary>
	/// Set true only by clickable_setHeader("milk") once the milk reward is unlocked; while it is
	/// set, cookie and waffle feeds add to the milk counter.
	/// </summary>
	private bool milk_active;
	public GameObject object_gingerbread;
	public Image image_gingerbread;
	public Text text_gingerbread_header;
	public Text text_gingerbread_footer;
	public Text text_gingerbread_multi;
	/// <summary>
	/// Set true by clickable_setHeader("gingerbread") once unlocked; while it is set, milk feeds
	/// add to the gingerbread counter.
	/// </summary>
	private bool gingerbread_active;
	public GameObject object_exchange;
	public Image image_exchange;
	public Text text_exchange;

	public GameObject go_allTrucks;
	public GameObject go_truck1;
	public GameObject go_truck2;
	public GameObject go_truck3;
	/// <summary>
	/// Selects which truck, 1 to 3, clickable_collectPresent forwards to; any other value does
	/// nothing.
	/// </summary>
	public int present_currentlyOpen;

	private float clickhold_time = 0f;
	private bool clickhold_buttonPressed = false;
	private int clickhold_amount = 0;
	private int clickhold_counter = 0;
	/// <summary>
	/// Kept so buttonUp can stop the hold loop started by buttonDown.
	/// </summary>
	private Coroutine clickhold_routine;
	public Toggle toggle2Graphic;
	public Toggle toggle3Graphic;
	/// <summary>
	/// When true, a single feed spends the whole stock instead of one unit.
	/// </summary>
	private bool toggle3Active;

	public Image image_jar;
	public Text text_jar_button;
	public GameObject go_jarDialog;
	public Text text_jarDialog_honey;
	public Text text_jarDialog_footer;
	public Text text_jarDialog_adSkips;

	public void startFromHelper()
	{
		allRewards = GDEDataManager.GetAllItems<GDErevCookieRewardsData>();
		getAllUIEntries();
		initializeRewards();
		clickable_setHeader_trucks();
	}
	
	/// <summary>
	/// Redraws all counters and restores both saved toggles each time the dialog is shown.
	/// </summary>
	public void OnEnable()
	{
		setHeader();
		clickable_setHeader();

		// TOGGLE02
		bool toggle02 = (PlayerPrefs.GetInt("event_christmas_toggle02", 0) == 1);
		toggle2Graphic.isOn = toggle02;
		toggle2Changed(toggle02);

		// TOGGLE03
		bool toggle03 = (PlayerPrefs.GetInt("event_christmas_toggle03", 0) == 1);
		toggle3Graphic.isOn = toggle03;
		toggle3Changed(toggle03);	
		
		// Opening the dialog clears the Santa button flag.
		helper.flagManager.removeFlag("christmas_santaButton");
	}

	private void setHeader()
	{
		int presentsOpened = PlayerPrefs.GetInt("event_christmas_santaHappiness", 0);
		text_counter.text = "" + presentsOpened;
	}
	
	public void getAllUIEntries()
	{
		allUIEntries = new List<Transform>();
		for(int i = 0; i < menuContent.childCount; i++)
		{
			Transform entry = menuContent.GetChild(i);
			if(entry.name.StartsWith("Christ"))
				allUIEntries.Add(entry);
		}
	}

	public void initializeRewards()
	{
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			// More rows than records hides the surplus rows; records past the last row are not
			// shown.
			if(i > allRewards.Count-1)
			{
				entry.gameObject.SetActive(false);
			} else
			{
				entry.gameObject.SetActive(true);
				// The unlock state is reset before the record is applied, so a rebind starts each
				// row over.
				entry.GetComponent<Event_XMas_Cookies_DialogEntry>().resetUnlockState();
				entry.GetComponent<Event_XMas_Cookies_DialogEntry>().setContent(allRewards[i]);
			}
		}
	}

	/// <summary>
	/// newKilled is an increment. It is added to the saved happiness total, and the total, not the
	/// increment, is passed to each active row.
	/// </summary>
	public void checkForReward(int newKilled)
	{
		int santaHappiness = PlayerPrefs.GetInt("event_christmas_santaHappiness", 0);
		santaHappiness += newKilled;
		PlayerPrefs.SetInt("event_christmas_santaHappiness", santaHappiness);
		text_counter.text = "" + santaHappiness;
		
		// Every happiness gain also feeds the jar at the saved percentage.
		clickable_jarCookies(newKilled, "percent");

		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			if(entry.gameObject.activeSelf)
			{
				entry.GetComponent<Event_XMas_Cookies_DialogEntry>().checkForReward(santaHappiness);
			}
		}
	}

	public void clickable_setHeader()
	{
		clickable_setHeader("cookies");
		clickable_setHeader("waffles");
		clickable_setHeader("milk");
		clickable_setHeader("gingerbread");
		clickable_setHeader("exchange");
		clickable_setHeader_trucks();
		clickable_setHeader_jar();
	}

	private void clickable_setHeader(string kind)
	{
		// set heading cookies
		if(kind == "cookies")
		{
			int cookiesCount = PlayerPrefs.GetInt("event_christmas_cookies", 0);
			if(cookiesCount > 0)
			{
				// Gold marks an item that can be fed now; the pale tint marks one that cannot.
				image_cookie.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
				text_cookie_footer.text = "Click to feed";
			} else
			{
				image_cookie.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
				text_cookie_footer.text = "No more left";
			}
			if(cookiesCount == 1)
			{
				text_cookie_header.text = cookiesCount + " Cookie";
			} else
			{
				text_cookie_header.text = cookiesCount + " Cookies";
			}
		}

		
		// set heading waffles
		if(kind == "waffles")
		{
			int walfflesCount = PlayerPrefs.GetInt("event_christmas_waffles", 0);
			if(walfflesCount > 0)
			{
				image_waffle.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
				text_waffle_footer.text = "Click to feed";
			} else
			{
				image_waffle.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
				text_waffle_footer.text = "No more left";
			}
			if(walfflesCount == 1)
			{
				text_waffle_header.text = walfflesCount + " Waffle";
			} else
			{
				text_waffle_header.text = walfflesCount + " Waffles";
			}
		}


		// set heading milk
		if(kind == "milk")
		{
			// The milk button stays hidden until the sMilk reward flag is 1. The footer shows
			// progress toward the 30 units one milk feed costs.
			if(PlayerPrefs.GetInt("event_christmas_reward_sMilk", 0) == 0)
			{
				object_milk.SetActive(false);
			} else
			{				
				object_milk.SetActive(true);
				milk_active = true;
				int milkCount = PlayerPrefs.GetInt("event_christmas_milk_counter", 0);
				if(milkCount >= 30)
				{
					image_milk.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
					text_milk_footer.text = "Click to feed\n" + PlayerPrefs.GetInt("event_christmas_milk_counter", 0) + "/30 Cook.";
				} else
				{
					image_milk.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
					text_milk_footer.text = "Not ready\n" + PlayerPrefs.GetInt("event_christmas_milk_counter", 0) + "/30 Cook.";
				}

				// The sMilk3 flag takes precedence over sMilk2. With neither set, the label keeps
				// whatever text it already had.
				if(PlayerPrefs.GetInt("event_christmas_reward_sMilk3", 0) == 1)
					text_milk_multi.text = "+30";
				else if(PlayerPrefs.GetInt("event_christmas_reward_sMilk2", 0) == 1)
					text_milk_multi.text = "+20";
			}
		}

		
		// set heading ginberbreadmen
		if(kind == "gingerbread")
		{
			if(PlayerPrefs.GetInt("event_christmas_reward_sGinger", 0) == 0)
			{
				object_gingerbread.SetActive(false);
			} else
			{				
				object_gingerbread.SetActive(true);
				gingerbread_active = true;
				int gingerbreadCount = PlayerPrefs.GetInt("event_christmas_gingerbread_counter", 0);
				// One gingerbread feed costs 10 units of the gingerbread counter; that counter
				// grows by one per milk feed.
				if(gingerbreadCount >= 10)
				{
					image_gingerbread.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
					text_gingerbread_footer.text = "Click to feed\n" + PlayerPrefs.GetInt("event_christmas_gingerbread_counter", 0) + "/10 Milk";
				} else
				{
					image_gingerbread.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
					text_gingerbread_footer.text = "Not ready\n" + PlayerPrefs.GetInt("event_christmas_gingerbread_counter", 0) + "/10 Milk";
				}

				if(PlayerPrefs.GetInt("event_christmas_reward_sGinger3", 0) == 1)
					text_gingerbread_multi.text = "+150";
				else if(PlayerPrefs.GetInt("event_christmas_reward_sGinger2", 0) == 1)
					text_gingerbread_multi.text = "+100";
			}
		}
		
		
		if(kind == "exchange")
		{
			if(PlayerPrefs.GetInt("event_christmas_reward_exchange", 0) == 0)
			{
				object_exchange.SetActive(false);
			} else
			{
				object_exchange.SetActive(true);
				
				int gingerbreadCount = PlayerPrefs.GetInt("event_christmas_gingerbread_counter", 0);
				int gingerbreadsNeeded = clickable_calculateCookies();
				// The counter is compared with gingerbread men times 10, so 2 men need 20 units.
				if(gingerbreadCount >= (gingerbreadsNeeded*10))
				{
					image_exchange.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
				} else
				{
					image_exchange.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
				}
				if(gingerbreadsNeeded > 1)
				{
					text_exchange.text = "Exchange " + gingerbreadsNeeded + " Gingerbread Men for 2 Spins.";
				} else
				{
					text_exchange.text = "Exchange " + gingerbreadsNeeded + " Gingerbread Man for 2 Spins.";
				}
			}
		}
	}

	public void clickable_giveHappiness(string kind)
	{
		if(kind == "cookies")
		{
			int cookiesCount = PlayerPrefs.GetInt("event_christmas_cookies", 0);
			if(cookiesCount > 0)
			{
				int toAdd = 0;
				if(toggle3Active)
				{
					// In bulk mode every remaining unit is spent: 3 waffles give toAdd 75 and
					// leave 0.
					while(cookiesCount >= 1)
					{
						toAdd += 1;
						cookiesCount--;
					}
				} else
				{
					toAdd = 1;
					cookiesCount--;
				}

				// The full amount goes to checkForReward and, if milk is active, also to the milk
				// counter.
				helper.canvasManager.setMovingNumber(toAdd);
				
				clickable_santaAnim_start();
				checkForReward(toAdd);
				if(milk_active)
					countSpecial("milk", toAdd);
					
				// The reduced stock is saved after checkForReward and countSpecial have run.
				PlayerPrefs.SetInt("event_christmas_cookies", cookiesCount);
				clickable_setHeader("cookies");
			}
		}

		if(kind == "waffles")
		{
			int wafflesCount = PlayerPrefs.GetInt("event_christmas_waffles", 0);
			if(wafflesCount > 0)
			{
				int toAdd = 0;
				if(toggle3Active)
				{
					while(wafflesCount >= 1)
					{
						toAdd += 25;
						wafflesCount--;
					}
				} else
				{
					toAdd = 25;
					wafflesCount--;
				}
				
				helper.canvasManager.setMovingNumber(toAdd);

				clickable_santaAnim_start();
				checkForReward(toAdd);
				if(milk_active)
					countSpecial("milk", toAdd);
				
				PlayerPrefs.SetInt("event_christmas_waffles", wafflesCount);
				clickable_setHeader("waffles");
			}
		}
		
		if(kind == "milk")
		{
			int milkCount = PlayerPrefs.GetInt("event_christmas_milk_counter", 0);
			if(milkCount >= 30)
			{
				int toAdd = 0;
				int numberCounter = 0;
				int valueToAdd = 10;
				
				if(PlayerPrefs.GetInt("event_christmas_reward_sMilk3", 0) == 1)
					valueToAdd = 30;
				else if(PlayerPrefs.GetInt("event_christmas_reward_sMilk2", 0) == 1)
					valueToAdd = 20;
				
				if(toggle3Active)
				{
					// With a counter of 65 and sMilk2 set, bulk mode runs twice: toAdd 40, counter
					// 5, and numberCounter 2 goes to the gingerbread counter.
					while(milkCount >= 30)
					{
						toAdd += valueToAdd;
						milkCount -= 30;
						numberCounter++;
					}
				} else
				{
					toAdd = valueToAdd;
					milkCount -= 30;
					numberCounter = 1;
				}
				
				helper.canvasManager.setMovingNumber(toAdd);

				clickable_santaAnim_start();
				checkForReward(toAdd);
				if(gingerbread_active)
					countSpecial("gingerbread", numberCounter);
				
				PlayerPrefs.SetInt("event_christmas_milk_counter", milkCount);
				clickable_setHeader("milk");
				// Milk feeds change the gingerbread counter, so the exchange button is redrawn
				// too.
				clickable_setHeader("exchange");
			}
		}
		
		if(kind == "gingerbread")
		{
			int cookieMenCount = PlayerPrefs.GetInt("event_christmas_gingerbread_counter", 0);
			if(cookieMenCount >= 10)
			{
				int toAdd = 0;
				int valueToAdd = 50;
				
				if(PlayerPrefs.GetInt("event_christmas_reward_sGinger3", 0) == 1)
					valueToAdd = 150;
				else if(PlayerPrefs.GetInt("event_christmas_reward_sGinger2", 0) == 1)
					valueToAdd = 100;
				
				if(toggle3Active)
				{
					// Bulk mode spends whole batches of 10: a counter of 25 at 50 each gives 100
					// and leaves 5.
					while(cookieMenCount >= 10)
					{
						toAdd += valueToAdd;
						cookieMenCount -= 10;
					}
				} else
				{
					toAdd = valueToAdd;
					cookieMenCount -= 10;
				}
				
				helper.canvasManager.setMovingNumber(toAdd);

				clickable_santaAnim_start();
				checkForReward(toAdd);
				
				PlayerPrefs.SetInt("event_christmas_gingerbread_counter", cookieMenCount);
				clickable_setHeader("gingerbread");
				clickable_setHeader("exchange");
			}
		}
	}
	
	private void clickable_santaAnim_start()
	{
		// santa2 is shown for 0.15 seconds per feed; each call starts its own hide coroutine.
		santa2.SetActive(true);
		StartCoroutine(clickable_santaAnim_stop());
	}

	public IEnumerator clickable_santaAnim_stop()
	{
        yield return new WaitForSeconds(0.15f);
		santa2.SetActive(false);
	}


	public void countSpecial(string kind, int amount)
	{
		// The key is built from kind, so "milk" and "gingerbread" update the same counters the
		// header and feed code read.
		int counter = PlayerPrefs.GetInt("event_christmas_" + kind + "_counter", 0);
		counter += amount;
		PlayerPrefs.SetInt("event_christmas_" + kind + "_counter", counter);
		clickable_setHeader(kind);
	}

	private int clickable_calculateCookies()
	{
		int used = PlayerPrefs.GetInt("event_christmas_reward_exchange_used", 0);

		// The price grows by one man every two exchanges: used 0 or 1 costs 1, used 2 or 3 costs
		// 2.
		return (int)Math.Ceiling((used+1) / 2f );
	}

	public void clickable_exchangeCookies()
	{
		int gingerbreadCount = PlayerPrefs.GetInt("event_christmas_gingerbread_counter", 0);
		int gingerbreadsNeeded = clickable_calculateCookies();

		if(gingerbreadCount >= (gingerbreadsNeeded*10))
		{
			helper.playSound("luck");
			// A successful exchange grants 2 through setBalanceFlow with "Wheel".
			helper.setBalanceFlow(2d, "Wheel");
			gingerbreadCount -= gingerbreadsNeeded*10;
			PlayerPrefs.SetInt("event_christmas_gingerbread_counter", gingerbreadCount);
			
			int used = PlayerPrefs.GetInt("event_christmas_reward_exchange_used", 0);
			// Raising the used count raises the next price through clickable_calculateCookies.
			PlayerPrefs.SetInt("event_christmas_reward_exchange_used", used+1);

			clickable_setHeader("gingerbread");
			clickable_setHeader("exchange");
			
			helper.analytics.logEvent_statistics("event", "christmas", "usedExchanger");
		}
	}

	public void clickable_setHeader_trucks()
	{
		// go_allTrucks is shown only if at least one of the three baker rewards is unlocked.
		bool active = false;
		if(PlayerPrefs.GetInt("event_christmas_reward_baker1", 0) == 0)
		{
			go_truck1.SetActive(false);
		} else
		{
			go_truck1.SetActive(true);
			active = true;
			
			go_truck1.GetComponent<Event_XMas_Special_Baker>().setContent();
		}
		
		if(PlayerPrefs.GetInt("event_christmas_reward_baker2", 0) == 0)
		{
			go_truck2.SetActive(false);
		} else
		{
			go_truck2.SetActive(true);
			active = true;
			go_truck2.GetComponent<Event_XMas_Special_Baker>().setContent();
		}
		
		
		if(PlayerPrefs.GetInt("event_christmas_reward_baker3", 0) == 0)
		{
			go_truck3.SetActive(false);
		} else
		{
			go_truck3.SetActive(true);
			active = true;
			go_truck3.GetComponent<Event_XMas_Special_Baker>().setContent();
		}
		
		if(active)
			go_allTrucks.SetActive(true);
		else
			go_allTrucks.SetActive(false);
	}


	public void clickable_collectPresent(int multiplier)
	{
		if(present_currentlyOpen == 1)
			go_truck1.GetComponent<Event_XMas_Special_Baker>().collectPresent(multiplier);
		
		if(present_currentlyOpen == 2)
			go_truck2.GetComponent<Event_XMas_Special_Baker>().collectPresent(multiplier);
		
		if(present_currentlyOpen == 3)
			go_truck3.GetComponent<Event_XMas_Special_Baker>().collectPresent(multiplier);
	}

	public void setPresentsAfterOffline()
	{
		// Only trucks whose baker reward is unlocked get the after-offline call.
		if(PlayerPrefs.GetInt("event_christmas_reward_baker1", 0) == 1)
			go_truck1.GetComponent<Event_XMas_Special_Baker>().setPresentAfterOffline();

		if(PlayerPrefs.GetInt("event_christmas_reward_baker2", 0) == 1)
			go_truck2.GetComponent<Event_XMas_Special_Baker>().setPresentAfterOffline();

		if(PlayerPrefs.GetInt("event_christmas_reward_baker3", 0) == 1)
			go_truck3.GetComponent<Event_XMas_Special_Baker>().setPresentAfterOffline();
	}

	public void reloadDialog()
	{
		clickable_setHeader();
		setHeader();
	}

	public void buttonDown(string kind)
	{
		// Chooses the sound from whether a feed is possible right now; gingerbread needs 10 and
		// milk 30.
		if((kind == "cookies" && PlayerPrefs.GetInt("event_christmas_cookies", 0) >= 1)
		   || (kind == "waffles" && PlayerPrefs.GetInt("event_christmas_waffles", 0) >= 1) 
		   || (kind == "gingerbread" && PlayerPrefs.GetInt("event_christmas_gingerbread_counter", 0) >= 10))
		{
			helper.playSound("eat");
		} else if(kind == "milk" && PlayerPrefs.GetInt("event_christmas_milk_counter", 0) >= 30)
		{
			helper.playSound("drink");
		} else
		{
			helper.playClickSound();
		}
		
		clickhold_buttonPressed = true;
		clickhold_time = Time.time;
		// The coroutine feeds at once, so a single tap feeds exactly once.
		clickhold_routine = StartCoroutine(cr_slowUpdate(kind));
    }

    public void buttonUp(string kind)
    {
		clickhold_buttonPressed = false;
		clickhold_counter = 0;
		// Releasing stops the running loop in cr_slowUpdate, including one still waiting out the
		// hold delay.
		if (clickhold_routine != null)
		{
			StopCoroutine(clickhold_routine);
			clickhold_routine = null;
		}
    }
	
	private IEnumerator cr_slowUpdate(string kind)
	{
		clickable_giveHappiness(kind);
		// After the first feed it waits helper.opt_delay_01, then feeds once per frame while the
		// button is held.
		yield return helper.opt_delay_01;
		while(clickhold_buttonPressed)
		{
			clickable_giveHappiness(kind);
			
			yield return null;
		}
	}

	public void hideEntries(bool hide)
	{	
		for(int i = 0; i < allUIEntries.Count; i++)
		{
			Transform entry = allUIEntries[i];
			entry.GetComponent<Event_XMas_Cookies_DialogEntry>().hideEntry(hide);
		}
	}

	// TOGGLE02 /////////////////////////////////////////////////////////////
	public void toggle2Changed(bool newValue)
	{
		hideEntries(newValue);
		
		if(!newValue)
			PlayerPrefs.SetInt("event_christmas_toggle02", 0);
		else
			PlayerPrefs.SetInt("event_christmas_toggle02", 1);
	}


	// TOGGLE03 /////////////////////////////////////////////////////////////
	public void toggle3Changed(bool newValue)
	{
		toggle3Active = newValue;
		if(!newValue)
			PlayerPrefs.SetInt("event_christmas_toggle03", 0);
		else
			PlayerPrefs.SetInt("event_christmas_toggle03", 1);
	}


	// jarOfJoy ////////////////////////////////////////////////////////
	public void clickable_setHeader_jar()
	{
		// The jar stores hundredths and is divided as an integer before the float cast: a content
		// of 250 shows 2.
		float jarValueFloat = (int)PlayerPrefs.GetInt("event_christmas_jar_content", 0) / 100;
		int jarValue = (int)jarValueFloat;
		// jar_max is in whole happiness units; the stored content is capped at jar_max times 100.
		int maxValue = PlayerPrefs.GetInt("event_christmas_jar_max", 100);
		if(jarValue >= 1)
		{
			image_jar.GetComponent<Image>().color = new Color32(249, 211, 110, 255);
			text_jar_button.text = "Jar of Joy\n" + jarValue + "/" + maxValue + " Happiness";
		} else
		{
			image_jar.GetComponent<Image>().color = new Color32(255, 237, 191, 255);
			text_jar_button.text = "Jar of Joy\nNo happiness yet";
		}
	}

	public void clickable_jarOpen()
	{
		float jarValueFloat = (int)PlayerPrefs.GetInt("event_christmas_jar_content", 0) / 100;
		int jarValue = (int)jarValueFloat;
		
		// Below 100 hundredths there is nothing to claim, so the dialog does not open.
		if(jarValue == 0)
			return;

		int maxValue = PlayerPrefs.GetInt("event_christmas_jar_max", 100);
		go_jarDialog.SetActive(true);
		text_jarDialog_honey.text = jarValue + "/" + maxValue + " Happiness";
		
		int percentValue = PlayerPrefs.GetInt("event_christmas_jar_percent", 10);
		text_jarDialog_footer.text = "Every time you give cookies to Santa, " + percentValue + "% of extra happines will be added to your jar of joy. You can collect this happiness at any time.";
		text_jarDialog_adSkips.text = PlayerPrefs.GetInt("adskips", 0) + " Ad Skips available";
	}

	public void clickable_jarClaim(int multiplier)
	{
		helper.playSound("luck");

		float jarValueFloat = (int)PlayerPrefs.GetInt("event_christmas_jar_content", 0) / 100;
		// The whole units are multiplied by the given multiplier, then added as happiness.
		int jarValue = (int)jarValueFloat * multiplier;
		helper.canvasManager.setMovingNumber(jarValue);
		
		// checkForReward also adds its percentage to the jar. Because the content is zeroed right
		// after, that share is dropped as well.
		checkForReward(jarValue);

		PlayerPrefs.SetInt("event_christmas_jar_content", 0);
		clickable_setHeader_jar();
		go_jarDialog.SetActive(false);
	}

	// add new happiness to my jar of joy
	public void clickable_jarCookies(int value, string kind)
	{
		// Any kind other than "percent" stores the full value: 100 hundredths per unit.
		float percentValue = 100f;

		if(kind == "percent")
			percentValue = PlayerPrefs.GetInt("event_christmas_jar_percent", 10);

		// Result in hundredths. Feeding 7 at 10 percent adds 70, so 10 such feeds make 7 claimable
		// happiness.
		int valueToAdd = (int)(value*percentValue);

		int jarContent = PlayerPrefs.GetInt("event_christmas_jar_content", 0);
		int jarMax = PlayerPrefs.GetInt("event_christmas_jar_max", 100);
		
		jarContent += valueToAdd;
		if(jarContent > jarMax*100)
			jarContent = jarMax*100;
		
		PlayerPrefs.SetInt("event_christmas_jar_content", jarContent);

		clickable_setHeader_jar();
	}

}
