/*
 * Shows the player's stored VIP boosts and time savers, lets the player spend one, and keeps the
 * active VIP's display and bookkeeping in PlayerPrefs. Counts live under keys such as
 * boost_<kind>_count and timeSaver_<kind>_count. The running boost is the string in
 * vip_active_invitation, shaped like "10x12h": a multiplier, an 'x', then a duration ending in a
 * unit letter. activateBoost spends one boost and stores the invitation, then calls setVIP;
 * through getVIP, that either restores the saved VIP or rolls a new VIP or Super VIP, and a Super
 * VIP also raises the invitation's multiplier. If a boost is already running, the overwrite dialog
 * holds the requested kind until closeDialog_overwrite clears the old boost and retries.
 * activateTimeSaver instead feeds a fixed number of seconds into the offline-earnings
 * recalculation and counts hours toward a spin reward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Inventory : MonoBehaviour
{
	/// <summary>
	/// Runs each time the dialog is shown. It marks the dialog open so setVIP_time updates its
	/// timer text, rebuilds both entry lists from the stored counts, and removes the "inventory"
	/// flag.
	/// </summary>
	private void OnEnable()
	{
		this.isOpenDialog = true;
		this.setBoostEntries();
		this.setTimeEntries();
		this.helper.flagManager.removeFlag("inventory");
	}

	/// <summary>
	/// Refreshes the header and the eight boost rows. The summed counts decide the empty-state row,
	/// so entry_none appears only when every kind is at zero.
	/// </summary>
	private void setBoostEntries()
	{
		this.setHeaderTexts();
		bool hasBoosts = false;
		int boostCount = 0;
		boostCount += this.setSingleBoostEntry("2x1h", this.entry_vip_2x1h);
		boostCount += this.setSingleBoostEntry("2x12h", this.entry_vip_2x12h);
		boostCount += this.setSingleBoostEntry("10x1h", this.entry_vip_10x1h);
		boostCount += this.setSingleBoostEntry("10x12h", this.entry_vip_10x12h);
		boostCount += this.setSingleBoostEntry("25x1h", this.entry_vip_25x1h);
		boostCount += this.setSingleBoostEntry("25x12h", this.entry_vip_25x12h);
		boostCount += this.setSingleBoostEntry("100x1h", this.entry_vip_100x1h);
		boostCount += this.setSingleBoostEntry("100x12h", this.entry_vip_100x12h);
		if (boostCount > 0)
		{
			hasBoosts = true;
		}
		this.entry_none.SetActive(!hasBoosts);
	}

	/// <summary>
	/// Shows or hides one row by its stored count and returns that count for the caller's total. A
	/// missing key counts as 0 and hides the row. The label is reached by the fixed child path
	/// 1/0/0 under the row, so the row's hierarchy must keep that shape.
	/// </summary>
	public int setSingleBoostEntry(string name, GameObject go)
	{
		int count = PlayerPrefs.GetInt("boost_" + name + "_count", 0);
		if (count > 0)
		{
			go.SetActive(true);
			go.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = count + " left";
		}
		else
		{
			go.SetActive(false);
		}
		return count;
	}

	/// <summary>
	/// Starts a boost only when vip_active_invitation is empty. Otherwise it opens the overwrite
	/// dialog and remembers kind for closeDialog_overwrite.
	/// </summary>
	public void activateBoost(string kind)
	{
		string activeInvitation = PlayerPrefs.GetString("vip_active_invitation", string.Empty);
		if (activeInvitation == string.Empty)
		{
			MonoBehaviour.print("activateBoost for " + kind);
			this.helper.playSound("luck");
			// Spends one boost of this kind, using the same key that setSingleBoostEntry reads.
			PlayerPrefs.SetInt("boost_" + kind + "_count", PlayerPrefs.GetInt("boost_" + kind + "_count", 0) - 1);
			PlayerPrefs.SetString("vip_active_invitation", kind);
			this.helper.analytics.logEvent_statistics("inventory", "vipBoost", kind);
			this.setVIP(true);
			// The invitation is read again after setVIP because getVIP may have rewritten it when
			// it rolled a Super VIP. With the default vip_factor_svip of 20, "10x12h" becomes
			// "12x12h", so the vip_modifier stored below is the boosted 12, not 10.
			kind = PlayerPrefs.GetString("vip_active_invitation", string.Empty);
			// Dropping the trailing unit letter turns "12x12h" into "12x12", and the part after
			// 'x' gives 12 hours. That adds 12 * 3600 = 43200 seconds to vipMultiplier.
			int hours = int.Parse(kind.Remove(kind.Length - 1).Split(new char[]
			{
				'x'
			})[1]);
			this.helper.coroutineManager.vipMultiplier += hours * 60 * 60;
			float modifier = float.Parse(kind.Split(new char[]
			{
				'x'
			})[0]);
			PlayerPrefs.SetFloat("vip_modifier", modifier);
			// The rows are refreshed so the spent count shows at once. Both multiplier coroutines
			// are started only after vip_modifier has been stored.
			this.setBoostEntries();
			this.helper.coroutineManager.startExpansionMultiplier();
			this.helper.coroutineManager.startCashMultiplier();
			// A current task of kind "vip" advances by one on each activation.
			if (this.helper.taskManagerReal.currentTask.kind == "vip")
			{
				this.helper.taskManagerReal.progressTask(1.0);
			}
		}
		else
		{
			this.overwriteDialog.SetActive(true);
			this.overwriteKind = kind;
		}
	}

	/// <summary>
	/// A negative boost_vip_time is treated as expired and wipes the stored invitation and VIP. Any
	/// other value restores the active display through setVIP(true).
	/// </summary>
	public void setVIP_atStart()
	{
		if (PlayerPrefs.GetInt("boost_vip_time", 0) < 0)
		{
			PlayerPrefs.SetInt("boost_vip_time", 0);
			PlayerPrefs.SetString("vip_active_invitation", string.Empty);
			PlayerPrefs.SetString("vip_active_vip", string.Empty);
		}
		else
		{
			this.setVIP(true);
		}
	}

	/// <summary>
	/// With true, it shows the active row and board and fills them from the current VIP and
	/// invitation. With false, it hides them and clears the three keys that describe the running
	/// boost.
	/// </summary>
	public void setVIP(bool active)
	{
		MonoBehaviour.print("setVIP with " + active);
		this.entry_active.SetActive(active);
		this.board_object.SetActive(active);
		this.board_object_inactive.SetActive(!active);
		if (active)
		{
			// getVIP must run first, because it sets currentVIP and, for a newly rolled Super VIP,
			// rewrites the invitation read on the next line.
			this.getVIP();
			string invitation = PlayerPrefs.GetString("vip_active_invitation", string.Empty);
			this.text_active_line1.text = string.Concat(new string[]
			{
				this.currentVIP.Name,
				", ",
				this.currentVIP.Profession,
				", ",
				this.currentVIP.Category
			});
			int hours = int.Parse(invitation.Remove(invitation.Length - 1).Split(new char[]
			{
				'x'
			})[1]);
			float modifier = float.Parse(invitation.Split(new char[]
			{
				'x'
			})[0]);
			this.text_active_line2.text = string.Concat(new object[]
			{
				modifier,
				"x boost for ",
				hours,
				"h"
			});
			foreach (Transform child in this.iconContainer)
			{
				child.gameObject.SetActive(false);
			}
			// The icon is chosen by which range the possibly boosted multiplier falls in; each
			// range runs from a threshold to twice that threshold. For "12x12h", 12 lies in 10–20,
			// so the icon is "10x12h". The ranges don't overlap, so at most one branch matches; if
			// none does, the raw invitation string is looked up.
			string iconName = invitation;
			int threshold = 0;
			threshold = 2;
			if (modifier >= (float)threshold && modifier <= (float)(threshold * 2))
			{
				iconName = threshold + "x" + invitation.Split(new char[]
				{
					'x'
				})[1];
			}
			threshold = 10;
			if (modifier >= (float)threshold && modifier <= (float)(threshold * 2))
			{
				iconName = threshold + "x" + invitation.Split(new char[]
				{
					'x'
				})[1];
			}
			threshold = 25;
			if (modifier >= (float)threshold && modifier <= (float)(threshold * 2))
			{
				iconName = threshold + "x" + invitation.Split(new char[]
				{
					'x'
				})[1];
			}
			threshold = 100;
			if (modifier >= (float)threshold && modifier <= (float)(threshold * 2))
			{
				iconName = threshold + "x" + invitation.Split(new char[]
				{
					'x'
				})[1];
			}
			// Find returns null when no child has that name, which leaves every icon hidden.
			Transform icon = this.iconContainer.Find(iconName);
			if (icon != null)
			{
				icon.gameObject.SetActive(true);
			}
			this.board_text_line1.text = this.currentVIP.Name;
			this.board_text_line2.text = this.currentVIP.Profession + ", " + this.currentVIP.Category;
			// Next(1, 4) yields 1, 2 or 3, so exactly one of the three comments is quoted on the
			// board.
			int commentIndex = this.rnd.Next(1, 4);
			if (commentIndex == 1)
			{
				this.board_text_line3.text = "\"" + this.currentVIP.Comment1 + "\"";
			}
			if (commentIndex == 2)
			{
				this.board_text_line3.text = "\"" + this.currentVIP.Comment2 + "\"";
			}
			if (commentIndex == 3)
			{
				this.board_text_line3.text = "\"" + this.currentVIP.Comment3 + "\"";
			}
			this.setGraphic();
		}
		else
		{
			PlayerPrefs.SetInt("boost_vip_time", 0);
			PlayerPrefs.SetString("vip_active_invitation", string.Empty);
			PlayerPrefs.SetString("vip_active_vip", string.Empty);
		}
	}

	/// <summary>
	/// Sets currentVIP. A saved vip_active_vip such as "svip_2" is split on '_' into a list name
	/// and an index, so a reload keeps the same VIP without rolling again or showing the new-VIP
	/// dialog.
	/// </summary>
	private void getVIP()
	{
		string activeVip = PlayerPrefs.GetString("vip_active_vip", string.Empty);
		if (activeVip != string.Empty)
		{
			string vipKind = activeVip.Split(new char[]
			{
				'_'
			})[0];
			int index = int.Parse(activeVip.Split(new char[]
			{
				'_'
			})[1]);
			if (vipKind == "vip")
			{
				this.currentVIP = this.helper.gdeManager.allVIPs[index];
			}
			if (vipKind == "svip")
			{
				this.currentVIP = this.helper.gdeManager.allSVIPs[index];
			}
		}
		else
		{
			// A fresh roll: Next(1, 101) gives 1–100, and a roll at or below the base chance plus
			// the extra picks a Super VIP. Each regular VIP adds 5 to the extra, and a Super VIP
			// resets it to 0. After two regular VIPs, the default chance is therefore 3 + 10 =
			// 13%.
			string category = "VIP";
			int svipChance = PlayerPrefs.GetInt("vip_chance_svip", 3);
			svipChance += PlayerPrefs.GetInt("vip_chance_svip_extra", 0);
			if (this.rnd.Next(1, 101) <= svipChance)
			{
				category = "SVIP";
			}
			this.currentVIP = this.helper.gdeManager.allVIPs[0];
			if (category == "VIP")
			{
				int vipIndex = this.rnd.Next(0, this.helper.gdeManager.allVIPs.Count);
				this.currentVIP = this.helper.gdeManager.allVIPs[vipIndex];
				PlayerPrefs.SetInt("vip_chance_svip_extra", PlayerPrefs.GetInt("vip_chance_svip_extra", 0) + 5);
				PlayerPrefs.SetString("vip_active_vip", "vip_" + vipIndex);
			}
			if (category == "SVIP")
			{
				int svipIndex = this.rnd.Next(0, this.helper.gdeManager.allSVIPs.Count);
				this.currentVIP = this.helper.gdeManager.allSVIPs[svipIndex];
				PlayerPrefs.SetInt("vip_chance_svip_extra", 0);
				PlayerPrefs.SetString("vip_active_vip", "svip_" + svipIndex);
				// Every third Super VIP grants 3 hearts and an achievement, and the counter then
				// starts over from 0.
				int attracted = PlayerPrefs.GetInt("vip_attracted_svip", 0);
				attracted++;
				if (attracted >= 3)
				{
					this.helper.setBalanceFlow(3.0, "Heart");
					this.helper.triggerAchievement("Heart Bonus", "Attracted 3 Super VIPs", "Hearts +3");
					attracted = 0;
				}
				PlayerPrefs.SetInt("vip_attracted_svip", attracted);
				// The header is refreshed because both the extra chance and the attracted count
				// have just changed.
				this.setHeaderTexts();
				// The Super VIP bonus is written into the stored invitation as the multiplier
				// times (1 + factor/100), keeping the duration part after 'x'. With the default
				// factor of 20, a multiplier of 10 becomes 12.
				string invitation = PlayerPrefs.GetString("vip_active_invitation", string.Empty);
				float modifier = float.Parse(invitation.Split(new char[]
				{
					'x'
				})[0]);
				int svipFactor = PlayerPrefs.GetInt("vip_factor_svip", 20);
				modifier *= 1f + (float)svipFactor / 100f;
				PlayerPrefs.SetString("vip_active_invitation", modifier + "x" + invitation.Split(new char[]
				{
					'x'
				})[1]);
			}
			this.showVIPDialog();
		}
	}

	/// <summary>
	/// time is in seconds and is formatted as hh:mm:ss, e.g. 3725 gives 01:02:05, and hours are not
	/// wrapped at 24. The dialog text updates only while the dialog is open, and the board text
	/// only while the "tower" menu is showing.
	/// </summary>
	public void setVIP_time(int time)
	{
		if (this.isOpenDialog)
		{
			this.text_active_time.text = string.Format("{0:00}:{1:00}:{2:00}", time / 3600, time % 3600 / 60, time % 60);
		}
		if (this.helper.uiMenuManager.menuKind == "tower")
		{
			this.board_text_time.text = string.Format("{0:00}:{1:00}:{2:00}", time / 3600, time % 3600 / 60, time % 60);
		}
	}

	/// <summary>
	/// Hides the dialog and returns to the store, scrolled to the boosts section. closeDialog_time
	/// does the same but scrolls to the time savers.
	/// </summary>
	public void closeDialog()
	{
		this.isOpenDialog = false;
		base.gameObject.SetActive(false);
		this.helper.uiMenuManager.triggerButton("store");
		this.helper.shop.SnapToChild("boosts");
	}

	/// <summary>
	/// Order matters here. The invitation, the VIP and the timer are cleared and vipMultiplier is
	/// set to 0 before activateBoost runs. activateBoost then sees an empty invitation and starts
	/// the remembered kind instead of reopening this dialog.
	/// </summary>
	public void closeDialog_overwrite()
	{
		this.overwriteDialog.SetActive(false);
		PlayerPrefs.SetString("vip_active_invitation", string.Empty);
		PlayerPrefs.SetString("vip_active_vip", string.Empty);
		PlayerPrefs.SetInt("boost_vip_time", 0);
		this.helper.coroutineManager.vipMultiplier = 0;
		this.activateBoost(this.overwriteKind);
		this.overwriteKind = string.Empty;
	}

	/// <summary>
	/// Loads currentVIP's sprite from the VIPIcons folder into all three images. Super VIPs get red
	/// backgrounds and others get white, so each call resets the tint.
	/// </summary>
	private void setGraphic()
	{
		string graphic = this.currentVIP.Graphic;
		string spriteFolder = "VIPIcons";
		Sprite sprite = this.helper.loadSprite(spriteFolder, graphic);
		this.image_active.GetComponent<Image>().sprite = sprite;
		this.image_board.GetComponent<Image>().sprite = sprite;
		this.image_vip.GetComponent<Image>().sprite = sprite;
		if (this.currentVIP.Category == "SVIP")
		{
			this.image_active_background.GetComponent<Image>().color = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
			this.image_board_background.GetComponent<Image>().color = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
			this.image_vip_background.GetComponent<Image>().color = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
		}
		else
		{
			this.image_active_background.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			this.image_board_background.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			this.image_vip_background.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		}
	}

	/// <summary>
	/// Announces a freshly rolled VIP using the invitation as getVIP left it. The duration keeps
	/// its unit letter, e.g. "1h", and the multiplier shown is the possibly boosted one.
	/// </summary>
	private void showVIPDialog()
	{
		this.vip_dialog.SetActive(true);
		this.vip_text_header.text = "New " + this.currentVIP.Category;
		if (this.currentVIP.Category == "VIP")
		{
			this.vip_text_line1.text = "You just attracted a new\nVIP to your city.";
		}
		else
		{
			this.vip_text_line1.text = "You just attracted a new\n<b>Super VIP</b> to your city.";
		}
		string invitation = PlayerPrefs.GetString("vip_active_invitation", string.Empty);
		string duration = invitation.Split(new char[]
		{
			'x'
		})[1];
		float modifier = float.Parse(invitation.Split(new char[]
		{
			'x'
		})[0]);
		this.vip_text_line2.text = string.Concat(new object[]
		{
			this.currentVIP.Name,
			" will stay for ",
			duration,
			"\nand gives your city a ",
			modifier,
			"x boost."
		});
	}

	/// <summary>
	/// The extra chance is shown only when it is above zero, e.g. "3% + 10%.". The attracted count
	/// is shown out of the 3 needed for the heart bonus.
	/// </summary>
	private void setHeaderTexts()
	{
		int svipChance = PlayerPrefs.GetInt("vip_chance_svip", 3);
		int svipChanceExtra = PlayerPrefs.GetInt("vip_chance_svip_extra", 0);
		int svipAttracted = PlayerPrefs.GetInt("vip_attracted_svip", 0);
		string extraText = string.Empty;
		if (svipChanceExtra > 0)
		{
			extraText = " + " + svipChanceExtra + "%";
		}
		this.text_header_svipChance.text = "Current chance to get a Super VIP: " + svipChance + "%" + extraText + ".";
		this.text_header_svipAttracted.text = "You have " + svipAttracted + "/3.";
	}

	/// <summary>
	/// Follows the same pattern as setBoostEntries for the six time-saver kinds, with
	/// entry_none_time as the empty-state row.
	/// </summary>
	public void setTimeEntries()
	{
		this.setHeaderTexts_time();
		bool hasTimeSavers = false;
		int timeSaverCount = 0;
		timeSaverCount += this.setSingleTimeEntry("2h", this.entry_time_2h);
		timeSaverCount += this.setSingleTimeEntry("12h", this.entry_time_12h);
		timeSaverCount += this.setSingleTimeEntry("1d", this.entry_time_1d);
		timeSaverCount += this.setSingleTimeEntry("2d", this.entry_time_2d);
		timeSaverCount += this.setSingleTimeEntry("7d", this.entry_time_7d);
		timeSaverCount += this.setSingleTimeEntry("14d", this.entry_time_14d);
		if (timeSaverCount > 0)
		{
			hasTimeSavers = true;
		}
		this.entry_none_time.SetActive(!hasTimeSavers);
	}

	/// <summary>
	/// Besides the count, the row previews what the saver would pay. A name such as "12h" splits
	/// into 12 and the unit 'h', giving 43200 seconds, while "7d" gives 604800. The label paths
	/// 1/0/0 for the count and 0/1 for the preview both depend on the row's hierarchy.
	/// </summary>
	public int setSingleTimeEntry(string name, GameObject go)
	{
		int count = PlayerPrefs.GetInt("timeSaver_" + name + "_count", 0);
		if (count > 0)
		{
			go.SetActive(true);
			go.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = count + " left";
			int amount = int.Parse(name.Remove(name.Length - 1));
			string unit = name.Substring(name.Length - 1);
			int seconds = amount;
			if (unit == "h")
			{
				seconds *= 3600;
			}
			if (unit == "d")
			{
				seconds *= 86400;
			}
			// An income of zero or below is previewed as 1 per second. The money figure is capped
			// at 9.99999E+305 before formatting.
			double balancePerSecond = this.helper.tower.currentBalancePerSecond;
			if (balancePerSecond <= 0.0)
			{
				balancePerSecond = 1.0;
			}
			double earnedMoney = balancePerSecond * (double)seconds;
			if (earnedMoney > 9.99999E+305)
			{
				earnedMoney = 9.99999E+305;
			}
			string arg = this.helper.formMoney(earnedMoney);
			double currentExpansionPerSecond = this.helper.tower.currentExpansionPerSecond;
			double earnedExpansion = currentExpansionPerSecond * (double)seconds;
			string arg2 = this.helper.formMoney(earnedExpansion);
			go.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = string.Concat(new string[]
			{
				"You'll earn $",
				arg,
				" \nand ★",
				arg2,
				"."
			});
		}
		else
		{
			go.SetActive(false);
		}
		return count;
	}

	/// <summary>
	/// Spends one saver and applies its duration as if the game had been closed that long. The
	/// coroutine manager's quit handler runs first. Then, while timeSaverActive is true,
	/// Helper2.timeDiff is set to the saver's seconds, the charger is saved and the offline
	/// recalculation is triggered. Finally lastTimeSaved is zeroed and PlayerPrefs are flushed.
	/// </summary>
	public void activateTimeSaver(string kind)
	{
		MonoBehaviour.print("activateTimeSaver for " + kind);
		this.helper.playSound("luck");
		PlayerPrefs.SetInt("timeSaver_" + kind + "_count", PlayerPrefs.GetInt("timeSaver_" + kind + "_count", 0) - 1);
		this.helper.analytics.logEvent_statistics("inventory", "timeSaver", kind);
		this.helper.coroutineManager.OnApplicationQuit();
		this.helper.timeSaverActive = true;
		int amount = int.Parse(kind.Remove(kind.Length - 1));
		string unit = kind.Substring(kind.Length - 1);
		int seconds = amount;
		if (unit == "h")
		{
			seconds *= 3600;
		}
		if (unit == "d")
		{
			seconds *= 86400;
		}
		Helper2.timeDiff = seconds;
		this.helper.charger.saveChargerBeforeQuit();
		this.helper.canvasManager.recalculateAfterOffline();
		PlayerPrefs.SetInt("lastTimeSaved", 0);
		PlayerPrefs.Save();
		this.helper.timeSaverActive = false;
		// Progress toward the spin reward is counted only after the recalculation. The rows are
		// then rebuilt to show the reduced count and the new previews.
		this.checkTimeSum(seconds);
		this.setTimeEntries();
	}

	public void closeDialog_time()
	{
		this.isOpenDialog = false;
		base.gameObject.SetActive(false);
		this.helper.uiMenuManager.triggerButton("store");
		this.helper.shop.SnapToChild("timeSaver");
	}

	/// <summary>
	/// timeSaver_timeSum is stored in hours, so dividing by 24 gives days to one decimal place,
	/// e.g. 36 gives 1.5d.
	/// </summary>
	private void setHeaderTexts_time()
	{
		int timeSum = PlayerPrefs.GetInt("timeSaver_timeSum", 0);
		float days = (float)Math.Round((double)((float)timeSum / 24f), 1);
		this.text_header_timeSum.text = "Save a total time of 3 days to gain 20 Spins. You have " + days + "d/3d.";
	}

	/// <summary>
	/// Converts the saver's seconds to whole hours and adds them to the stored sum. Every full 72
	/// hours pays 20 spins and is subtracted, and the remainder is kept. For example, a stored 60
	/// plus 14d (336 h) gives 396, which pays 5 times and leaves 36.
	/// </summary>
	private void checkTimeSum(int newTime)
	{
		int timeSum = PlayerPrefs.GetInt("timeSaver_timeSum", 0);
		int hours = newTime / 60 / 60;
		int total = timeSum + hours;
		while (total >= 72)
		{
			this.helper.setBalanceFlow(20.0, "Wheel");
			this.helper.triggerAchievement("Wheel Bonus", "Time Saver", "Spins +20");
			total -= 72;
		}
		PlayerPrefs.SetInt("timeSaver_timeSum", total);
	}

	public Helper2 helper;

	public GameObject entry_vip_2x1h;

	public GameObject entry_vip_2x12h;

	public GameObject entry_vip_10x1h;

	public GameObject entry_vip_10x12h;

	public GameObject entry_vip_25x1h;

	public GameObject entry_vip_25x12h;

	public GameObject entry_vip_100x1h;

	public GameObject entry_vip_100x12h;

	/// <summary>
	/// Empty-state row, shown only when no boost of any kind remains.
	/// </summary>
	public GameObject entry_none;

	public GameObject entry_active;

	public Text text_header_svipChance;

	public Text text_header_chanceAdd;

	public Text text_header_svipAttracted;

	public Text text_active_line1;

	public Text text_active_line2;

	public Text text_active_time;

	public Transform iconContainer;

	public Image image_active;

	public Image image_active_background;

	public GameObject board_object;

	public Text board_text_line1;

	public Text board_text_line2;

	public Text board_text_line3;

	public Text board_text_time;

	public GameObject board_object_inactive;

	public Image image_board;

	public Image image_board_background;

	public GameObject overwriteDialog;

	public GameObject vip_dialog;

	public Text vip_text_header;

	public Text vip_text_line1;

	public Text vip_text_line2;

	public Image image_vip;

	public Image image_vip_background;

	public GameObject entry_time_2h;

	public GameObject entry_time_12h;

	public GameObject entry_time_1d;

	public GameObject entry_time_2d;

	public GameObject entry_time_7d;

	public GameObject entry_time_14d;

	public GameObject entry_none_time;

	public Text text_header_timeSum;

	/// <summary>
	/// The kind waiting behind the overwrite dialog; empty when nothing is pending.
	/// </summary>
	private string overwriteKind = string.Empty;

	/// <summary>
	/// Set by getVIP and read by setVIP, setGraphic and showVIPDialog.
	/// </summary>
	public GameDataEditor.GDErevVIPsData currentVIP;

	/// <summary>
	/// True from OnEnable until either close method runs. While it is false, setVIP_time skips the
	/// dialog's timer text.
	/// </summary>
	public bool isOpenDialog;

	/// <summary>
	/// One generator shared by the Super VIP roll, the VIP index pick and the board comment pick.
	/// </summary>
	private System.Random rnd = new System.Random();
}
