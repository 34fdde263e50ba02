/*
 * Fills one slot of the daily reward calendar from the shop's reward table and pays that reward
 * out when collected. setContent picks the entry for a position, decides whether that position
 * falls inside the active boost window, and then lets setSprites choose the icon and background
 * colors. Boosted rewards are multiplied by the current boost size and others by the base size.
 * collectReward applies the same multiplier, credits the reward through the helper under a
 * currency name derived from the category, and passes the same factor on to friendship and
 * seasonal event bonuses.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardEntry : MonoBehaviour 
{
	public Helper2 helper;
	public Image image_small;
	public Image image_big;
	public Image image_background;
	public Text text_header;
	public Text text_day;
	public GameObject go_collected;
	public GameObject go_frame;
	/// <summary>
	/// Row of the reward table shown by this entry; set by setContent and read by setSprites and
	/// collectReward.
	/// </summary>
	public GameDataEditor.GDErevDailyRewardData data;

	/// <summary>
	/// Chosen in setContent and read later by setSprites and collectReward, so setContent must run
	/// before either.
	/// </summary>
	private bool boosted = false;

	public void setContent(int pos)
	{
		if(helper == null)
		{
			// If no reference was assigned, the helper is looked up on the object named
			// GameManager.
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		boosted = false;
		data = helper.shop.dr_allRewardData[pos];
		text_header.text = "" + data.Amount;
		text_day.text = "Day " + data.Day;
		// && binds tighter than ||. A day is therefore boosted when it lies in the window just
		// after the last collected day, when the window runs past 30 and wraps to the start, or
		// when boost_days is -1. With 27 collected and 5 boost days, positions 28 to 32 pass the
		// first test and positions up to 2 pass the second.
		if((pos > helper.shop.dr_day_collected) && (pos <= helper.shop.dr_day_collected + helper.shop.dr_boost_days) || (pos <= helper.shop.dr_day_collected + helper.shop.dr_boost_days - 30) || helper.shop.dr_boost_days == -1)
		{
			boosted = true;
			text_header.text = "" + (data.Amount*helper.shop.dr_boost_size_current);
		}
		else
		{
			text_header.text = "" + (data.Amount*helper.shop.dr_boost_size_base);
		}
		// setSprites reads boosted, so it has to follow the decision above. The collected and
		// frame markers are reset so a reused entry starts unmarked.
		setSprites();
		setCollected(false);
		setFrame(false);
	}
	
	private void setSprites()
	{
		// Gold is the fallback icon for any category not listed below.
		Sprite sprite = helper.shop.dr_sprite_gold;
		if(data.Category == "gold")
		{
			sprite = helper.shop.dr_sprite_gold;
		}
		else if(data.Category == "spins")
		{
			sprite = helper.shop.dr_sprite_spins;
		}
		else if(data.Category == "adskips")
		{
			sprite = helper.shop.dr_sprite_adskips;
		}
		else if(data.Category == "shuffles")
		{
			sprite = helper.shop.dr_sprite_shuffles;
		}
		else if(data.Category == "hearts")
		{
			sprite = helper.shop.dr_sprite_hearts;
		}
		else if(data.Category == "boost2x1h")
		{
			sprite = helper.shop.dr_sprite_boost2x1h;
		}
		else if(data.Category == "boost2x12h")
		{
			sprite = helper.shop.dr_sprite_boost2x12h;
		}
		else if(data.Category == "boost10x1h")
		{
			sprite = helper.shop.dr_sprite_boost10x1h;
		}
		else if(data.Category == "boost10x12h")
		{
			sprite = helper.shop.dr_sprite_boost10x12h;
		}
		else if(data.Category == "time2h")
		{
			sprite = helper.shop.dr_sprite_time2h;
		}
		else if(data.Category == "time12h")
		{
			sprite = helper.shop.dr_sprite_time12h;
		}

		image_small.sprite = sprite;
		image_big.sprite = sprite;

		// boost coloring
		int boost_size_current = PlayerPrefs.GetInt("dailyReward_boost_size_current", 1);
		// Colors use the boost sizes saved in PlayerPrefs, not the shop fields used for the
		// amounts.
		int boost_size_base = PlayerPrefs.GetInt("dailyReward_boost_size_base", 1);

		// A boosted day is colored by the current size modulo 4, and an unboosted one by the size
		// before it. For example, current 6 gives the 2x12 color when boosted and the spins color
		// otherwise. A base size of 1 always gives the straw color for unboosted days.
		if(boosted == true)
		{	
			if((boost_size_current % 4) == 2)	// boost 2x12
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(233, 188, 72, 255); // orange
			}
			else if((boost_size_current % 4) == 3)	// boost 10x1
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(240, 175, 140, 255); // lachs
			}
			else if((boost_size_current % 4) == 0)	// boost 10x12
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(220, 130, 250, 255); // purple
			}
			else if((boost_size_current % 4) == 1) 	// boost spins
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(160, 160, 230, 255); // blau
			}
		}
		else
		{
			if(boost_size_base == 1)
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(233, 219, 137, 255); // stroh
			}
			else if(((boost_size_current-1) % 4) == 2)	// boost 2x12
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(233, 188, 72, 255); // orange
			}
			else if(((boost_size_current-1) % 4) == 3)	// boost 10x1
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(240, 175, 140, 255); // lachs
			}
			else if(((boost_size_current-1) % 4) == 0)	// boost 10x12
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(220, 130, 250, 255); // purple
			}
			else if(((boost_size_current-1) % 4) == 1) 	// boost spins
			{
				image_background.transform.parent.GetComponent<Image>().color = new Color32(160, 160, 230, 255); // blau
			}
		}

		// bigger entries
		if(data.Day % 6 == 0)
		{
			// Every sixth day gets a larger, partly transparent background and a stronger shade of
			// the same scheme, which overwrites the color set above.
			Color temp = image_background.color;
			temp.a = 160.0f/255.0f;
			image_background.color = temp;
			image_background.rectTransform.sizeDelta = new Vector2(150, 150);
			// boost coloring
			if(boosted == true)
			{	
				if((boost_size_current % 4) == 2)	// boost 2x12
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(255, 185, 0, 255); // orange
				}
				else if((boost_size_current % 4) == 3)	// boost 10x1
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(255, 126, 126, 255); // lachs
				}
				else if((boost_size_current % 4) == 0)	// boost 10x12
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(190, 60, 230, 255); // purple
				}
				else if((boost_size_current % 4) == 1) 	// boost spins
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(70, 100, 230, 255); // blau
				}
			}
			else
			{
				if(boost_size_base == 1)
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(255, 255, 100, 255); // stroh
				}
				else if(((boost_size_current-1) % 4) == 2)	// boost 2x12
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(255, 185, 0, 255); // orange
				}
				else if(((boost_size_current-1) % 4) == 3)	// boost 10x1
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(255, 126, 126, 255); // lachs
				}
				else if(((boost_size_current-1) % 4) == 0)	// boost 10x12
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(190, 60, 230, 255); // purple
				}
				else if(((boost_size_current-1) % 4) == 1) 	// boost spins
				{
					image_background.transform.parent.GetComponent<Image>().color = new Color32(70, 100, 230, 255); // blau
				}
			}
		}

		// Sprite rotation
		if(data.Category == "adskips")
		{
			// Only these categories adjust the big icon; other categories leave its rotation and
			// size untouched.
			image_big.rectTransform.eulerAngles = new Vector3(0,0,-10);
		}
		if(data.Category == "shuffles")
		{
			image_big.rectTransform.eulerAngles = new Vector3(0,0,15);
		}
		if(data.Category == "gold")
		{
			image_big.rectTransform.sizeDelta = new Vector2(65,65);
		}
	}
	
	public void setCollected(bool kind)
	{
		go_collected.SetActive(kind);
	}
	
	public void setFrame(bool kind)
	{
		go_frame.SetActive(kind);
	}

	public void collectReward()
	{
		// Uses the same multiplier as the shown amount, so the credited number matches the
		// displayed one.
		int currentReward = (data.Amount*helper.shop.dr_boost_size_base);
		if(boosted == true)
		{
			currentReward = (data.Amount*helper.shop.dr_boost_size_current);
		}

		// The icon's position is recorded on the canvas manager before any balance call below.
		helper.canvasManager.lastMousePosition = image_big.transform.position;

		if(data.Category == "gold")
		{
			helper.setBalanceFlow("dailyReward", currentReward, "Gold");
		}
		else if(data.Category == "spins")
		{
			helper.setBalanceFlow(currentReward, "Wheel");
		}
		else if(data.Category == "adskips")
		{
			helper.setBalanceFlow(currentReward, "AdSkips");
		}
		else if(data.Category == "shuffles")
		{
			helper.setBalanceFlow(currentReward, "Key");
		}
		else if(data.Category == "hearts")
		{
			helper.setBalanceFlow(currentReward, "Heart");
		}
		else if(data.Category.StartsWith("boost"))
		{
			// The category suffix becomes part of the currency name, e.g. boost2x1h is credited as
			// Boost2x1h and time12h as TimeSaver12h.
			string temp = data.Category.Replace("boost", string.Empty);
			helper.setBalanceFlow(currentReward, "Boost"+temp);
		}
		else if(data.Category.StartsWith("time"))
		{
			string temp = data.Category.Replace("time", string.Empty);
			helper.setBalanceFlow(currentReward, "TimeSaver"+temp);
		}
		setCollected(true);

		// janine
		int factor = helper.shop.dr_boost_size_base;
		if(boosted == true)
		{
			factor = helper.shop.dr_boost_size_current;
		}
		
		// The bonuses below scale with the same factor as the reward. The friendship bonus is paid
		// only once that friendship item has been bought, while the question flag is cleared on
		// every collection.
		if(PlayerPrefs.GetInt("rev_love_"+"friendship with miss melnitz"+"_bought", 0) == 1)
		{
			helper.dialogJanine.checkForReward(factor*helper.friendshipGrowth);
		}
		PlayerPrefs.SetInt("janine_question_ready", 0);

		// Event easter
		if(helper.easterTime == true)
		{
			// Egg bonuses add the saved percentage with integer math, e.g. factor 2, 3 daily eggs
			// and 50 percent give 2*3*150/100 = 9. A colour with zero daily eggs is skipped.
			int percentage = PlayerPrefs.GetInt("event_easter_eggPercentage", 0);
			
			int event_easter_daily_y = PlayerPrefs.GetInt("event_easter_daily_y", 0);
			if(event_easter_daily_y > 0)
			{
				helper.setBalanceFlow(factor*event_easter_daily_y*(100+percentage)/100, "Egg1");
			}

			int event_easter_daily_r = PlayerPrefs.GetInt("event_easter_daily_r", 0);
			if(event_easter_daily_r > 0)
			{
				helper.setBalanceFlow(factor*event_easter_daily_r*(100+percentage)/100, "Egg2");
			}

			int event_easter_daily_b = PlayerPrefs.GetInt("event_easter_daily_b", 0);
			if(event_easter_daily_b > 0)
			{
				helper.setBalanceFlow(factor*event_easter_daily_b*(100+percentage)/100, "Egg3");
			}
		}

		// Event bee
		if(helper.beeTime == true)
		{
			// Base and extra bee counts are summed before scaling.
			int event_bee_daily_bees = PlayerPrefs.GetInt("event_bee_daily_bees", 0) + PlayerPrefs.GetInt("event_bee_daily_bees_extra", 0);
			if(event_bee_daily_bees > 0)
			{
				helper.setBalanceFlow(factor*event_bee_daily_bees, "Bee");
			}
		}

		// Event icecream
		if(helper.icecreamTime == true)
		{
			// Each ice cream kind is credited separately, and only when its daily count is
			// positive.
			int event_icecream_daily_A = PlayerPrefs.GetInt("event_icecream_daily_A", 0);
			if(event_icecream_daily_A > 0)
			{
				helper.setBalanceFlow(factor*event_icecream_daily_A, "IceA");
			}

			int event_icecream_daily_B = PlayerPrefs.GetInt("event_icecream_daily_B", 0);
			if(event_icecream_daily_B > 0)
			{
				helper.setBalanceFlow(factor*event_icecream_daily_B, "IceB");
			}

			int event_icecream_daily_C = PlayerPrefs.GetInt("event_icecream_daily_C", 0);
			if(event_icecream_daily_C > 0)
			{
				helper.setBalanceFlow(factor*event_icecream_daily_C, "IceC");
			}
			int event_icecream_daily_E = PlayerPrefs.GetInt("event_icecream_daily_E", 0);
			if(event_icecream_daily_E > 0)
			{
				helper.setBalanceFlow(factor*event_icecream_daily_E, "IceE");
			}

			int event_icecream_daily_F = PlayerPrefs.GetInt("event_icecream_daily_F", 0);
			if(event_icecream_daily_F > 0)
			{
				helper.setBalanceFlow(factor*event_icecream_daily_F, "IceF");
			}

			int event_icecream_daily_G = PlayerPrefs.GetInt("event_icecream_daily_G", 0);
			if(event_icecream_daily_G > 0)
			{
				helper.setBalanceFlow(factor*event_icecream_daily_G, "IceG");
			}
		}
	}
}
