/*
 * Runs a turbo charger panel. Charges build up over time to a cap, and the player spends them on
 * bases and floors, a turbo multiplier and a run length. Starting the turbo applies the multiplier
 * to those bases for the run, and the run then resets everything to defaults.
 * startReduceTime_charging and startReduceTime_running each ask helper.coroutineManager to start a
 * timer coroutine only once. The public reduceTime methods count their timers down by one second
 * per call. Charges spent on the setup wait in charges_used until startTurbo consumes them, and
 * every cap check counts available plus used against charges_max. Unlocks, the cap, the time
 * reducer, the level and the timer state persist through PlayerPrefs, including replaying offline
 * time through saveChargerBeforeQuit and setChargerAfterOffline.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System.Text;
using System.Linq;

public class ChargerEntry : MonoBehaviour
{
    public Helper2 helper;

    public GameObject turboCharger;

    public Text text_levelSign;
    public Text text_add_base_title;
    public Text text_add_base_next;
    public Text text_add_base_sum;
    public Text text_add_turbo_title;
    public Text text_add_turbo_next;
    public Text text_add_turbo_sum;
    public Text text_add_time_title;
    public Text text_add_time_next;
    public Text text_add_time_sum;
    public Text text_charger;
    public Text text_timer;
    public Text text_nextReward;

    public GameObject base_minus;
    public GameObject turbo_minus;
    public GameObject time_minus;
    public GameObject bar;
    public GameObject button;

    /// <summary>
    /// Charges free to spend. charges_used holds charges already put into the current setup; a
    /// remove call hands them back, and startTurbo resets the count to zero. The sum of the two is
    /// what the charging cap is measured against.
    /// </summary>
    public int charges_available;
    public int charges_max;
    public int charges_used;
    /// <summary>
    /// Turbo multiplier and run length in minutes both start at 2, and the minus buttons only work
    /// above that floor.
    /// </summary>
    int turbo_sum = 2;
    int time_sum = 2;

    /// <summary>
    /// base_sum is the number of bases and floors chosen. The three counters index the next step in
    /// their lists: base_counter moves in step with base_sum, while turbo_counter and time_counter
    /// index turbo_list and time_list.
    /// </summary>
    int base_next;
    int turbo_next;
    int time_next;
    int base_sum;
    int base_counter;
    int turbo_counter;
    int time_counter;

    /// <summary>
    /// Charging time is in seconds. The running time is time_sum times timeMultiplier seconds, so 2
    /// minutes gives 120 seconds.
    /// </summary>
    int charging_time_max = 5;
    int charging_time_cur;
    public int running_time_cur;
    int running_time_max = 5;
    int timeMultiplier = 60;

    /// <summary>
    /// Keep the charging and running coroutines from being started twice.
    /// </summary>
    bool cr_charging;
    bool cr_running;

    bool turboActive;

    /// <summary>
    /// Percent cut off every charging interval; giveReward adds to it, so 10 turns a 180 second
    /// interval into 162.
    /// </summary>
    int timeReducer;

    System.Random rnd = new System.Random();

    public int unlockedBase;
    int unlockedFloor;
    /// <summary>
    /// Both equal 2 plus the sum of the first column of their list: 2+21=23 for turbo and 2+30=32
    /// for time. Reaching them means every step was bought, which startTurbo checks for
    /// achievements.
    /// </summary>
    int turboMax = 23;
    int timeMax = 32;

    /// <summary>
    /// Lets one reduceTime_running tick run even when turboActive is false; setChargerAfterOffline
    /// sets it and the tick clears it.
    /// </summary>
    bool forcedRunning;

    public GameObject toggleB;

    private Tweener tweenSign;

    public Transform avatar;

    List<GDErevChargerData> chargerData;
    GDErevChargerData nextReward;

    /// <summary>
    /// Each entry is {turbo added, charge cost}, bought in order. Buying all six adds 21 to the
    /// multiplier for 48 charges.
    /// </summary>
    List<int[]> turbo_list = new List<int[]>
    {
        new int[] { 2, 3 },
        new int[] { 3, 5 },
        new int[] { 3, 7 },
        new int[] { 4, 9 },
        new int[] { 4, 11 },
        new int[] { 5, 13 }
    };

    /// <summary>
    /// Each entry is {minutes added, charge cost}, bought in order. Buying all eight adds 30
    /// minutes for 48 charges.
    /// </summary>
    List<int[]> time_list = new List<int[]>
    {
        new int[] {  2,  2 },
        new int[] {  2,  2 },
        new int[] {  3,  4 },
        new int[] {  3,  4 },
        new int[] {  4,  6 },
        new int[] {  4,  6 },
        new int[] {  6, 12 },
        new int[] {  6, 12 },
    };

    public void Start()
    {
        this.unlockedBase = PlayerPrefs.GetInt("charges_unlockedBase", 0);
        this.unlockedFloor = PlayerPrefs.GetInt("charges_unlockedFloor", 0);

        this.chargerData = GDEDataManager.GetAllItems<GDErevChargerData>();

        // The panel only shows once the base reward is unlocked and rev_maxBasement is exactly 10;
        // otherwise it stays hidden and no timer starts. giveReward calls Start again when the
        // unlock arrives.
        if (this.unlockedBase == 1 && PlayerPrefs.GetFloat("rev_maxBasement") == 10)
        {
            this.turboCharger.SetActive(true);
            this.charges_available = PlayerPrefs.GetInt("charges_available", 0);
            this.charges_max = PlayerPrefs.GetInt("charges_max", 10);
            print("---Set charges_max to "+this.charges_max + " / " + PlayerPrefs.GetInt("charges_max", 10));
            this.timeReducer = PlayerPrefs.GetInt("charges_timeReducer", 0);

            this.setContent();
            this.startReduceTime_charging();

            if (PlayerPrefs.GetInt("hint_gotTurboCharger", 0) == 0)
            {
                this.helper.tutorialManager.showHint("turboCharger");
            }
		}

        else
        {
            this.turboCharger.SetActive(false);
        }
    }

    public void addTime()
    {
        // Purchases are locked while a run is active. When the charges fall short, nothing
        // changes.
        if (this.time_counter >= this.time_list.Count || this.turboActive) { return; }

        int charges_in = this.time_list[this.time_counter][1];
        int time_in = this.time_list[this.time_counter][0];

        if (this.charges_available >= charges_in)
        {
            this.time_sum += time_in;
            this.setCharges(charges_in);
            this.time_counter++;
            this.setContent_time();
        }
    }
    public void removeTime()
    {
        // Undoes the last purchase by reading the entry just before time_counter, so steps come
        // off in reverse order. time_sum above 2 means at least one step was bought.
        if (this.time_sum > 2)
        {
            int charges_out = this.time_list[this.time_counter - 1][1];
            int time_out = this.time_list[this.time_counter - 1][0];
            this.time_sum -= time_out;
            this.setCharges(-charges_out);
            this.time_counter--;
            this.setContent_time();
        }
    }
    public void addTurbo()
    {
        if (this.turbo_counter >= this.turbo_list.Count || this.turboActive) { return; }

        int charges_in = this.turbo_list[this.turbo_counter][1];
        int turbo_in = this.turbo_list[this.turbo_counter][0];

        if (this.charges_available >= charges_in)
        {
            this.turbo_sum += turbo_in;
            this.setCharges(charges_in);
            this.turbo_counter++;
            this.setContent_turbo();
        }
    }
    public void removeTurbo()
    {
        if (this.turbo_sum > 2)
        {
            int charges_out = this.turbo_list[this.turbo_counter - 1][1];
            int turbo_out = this.turbo_list[this.turbo_counter - 1][0];
            this.turbo_sum -= turbo_out;
            this.setCharges(-charges_out);
            this.turbo_counter--;
            this.setContent_turbo();
        }
    }
    public void addBase()
    {
        if (this.turboActive) { return; }
        // Without the floor unlock, up to 10 bases are allowed. With it, up to 20, but floors
        // (base_counter minus 10) may not exceed rev_maxTower. With rev_maxTower 3, a add at
        // base_counter 12 is allowed (2 > 2 is false) and is refused at 13.
        if (this.unlockedFloor == 0 && this.base_counter >= 10 || this.unlockedFloor == 1 && this.base_counter >= 20 || this.unlockedFloor == 1 && this.base_counter-10 > PlayerPrefs.GetFloat("rev_maxTower", 1)-1) { return; }

        int charges_in = 1;
        int base_in = 1;

        // Bases cost 1 charge and floors cost 2. The add that takes base_sum from 10 to 11 is the
        // first at 2, which matches removeBase refunding 2 only above 10.
        if (this.base_sum >= 10)
        {
            charges_in = 2;
        }

        if (this.charges_available >= charges_in)
        {
            this.base_sum += base_in;
            this.setCharges(charges_in);
            this.base_counter++;
            this.setContent_base();
            // Notifies the tower as each base is added, and removeBase notifies it with false
            // before lowering the count.
            this.helper.tower.prepareChargerForBases(this.base_sum, true);
        }
    }

    public void removeBase()
    {
        if (this.base_sum > 0)
        {
            this.helper.tower.prepareChargerForBases(this.base_sum, false);
            if (this.base_sum > 10) { this.setCharges(-2); }
            else { this.setCharges(-1); }
            this.base_sum -= 1;
            this.base_counter -= 1;
            this.setContent_base();
        }
    }

    /// <summary>
    /// Full redraw of every section, the bar and the reward sign. setCharges(0) only repaints the
    /// charge text and bar.
    /// </summary>
    void setContent()
    {
        this.setContent_base();
        this.setContent_turbo();
        this.setContent_time();
        this.setContent_button();
        this.setCharges(0);
        this.setNextReward();
    }

    void setContent_time()
    {
        // Once the list is exhausted, the "+" label becomes "Limit reached". The early return
        // leaves the minus button as it was.
        if (this.time_counter >= this.time_list.Count)
        {
            this.text_add_time_next.text = "Limit reached";
            this.text_add_time_sum.text = this.time_sum + "m";
            return;
        }

        int charges_in = this.time_list[this.time_counter][1];
        int time_in = this.time_list[this.time_counter][0];

        this.text_add_time_next.text = "+" + time_in + "m (" + charges_in + ")";
        this.text_add_time_sum.text = this.time_sum + "m";

        if (this.time_sum > 2)
        {
            this.time_minus.SetActive(true);
        }
        else
        {
            this.time_minus.SetActive(false);
        }
    }

    void setContent_turbo()
    {
        if (this.turbo_counter >= this.turbo_list.Count)
        {
            this.text_add_turbo_next.text = "Limit reached";
            this.text_add_turbo_sum.text = "x" + this.turbo_sum;
            return;
        }

        int charges_in = this.turbo_list[this.turbo_counter][1];
        int turbo_in = this.turbo_list[this.turbo_counter][0];

        this.text_add_turbo_next.text = "+" + turbo_in + " (" + charges_in + ")";
        this.text_add_turbo_sum.text = "x" + this.turbo_sum;

        if (this.turbo_sum > 2)
        {
            this.turbo_minus.SetActive(true);
        }
        else
        {
            this.turbo_minus.SetActive(false);
        }
    }

    void setContent_base()
    {
        int charges_in = 1;
        int base_in = 1;

        if(this.base_sum >= 10)
        {
            charges_in = 2;
		}

        if(this.base_sum >= 10 && this.unlockedFloor == 1)
        {
            this.text_add_base_title.text = "Add Floor";
		}
        else
        {
            this.text_add_base_title.text = "Add Base";
		}

        // base_sum 20 is the hard cap. At 10 without floors the same label shows; with floors and
        // a lower rev_maxTower, addBase refuses but the label still offers the next floor.
        if(this.base_sum == 10 && this.unlockedFloor == 0 || this.base_sum == 20)
        {
            this.text_add_base_next.text = "Limit reached";
		}
        else
        {
            this.text_add_base_next.text = "+" + base_in + " (" + charges_in + ")";
		}
        // Bases count down from 10. base_sum 1 shows "Base 10", 5 shows "Base 10-6", 10 shows
        // "Base 10-1", and 13 shows floors as "B10-F3".
        if(this.base_sum == 0)
        {
            this.text_add_base_sum.text = "No Base";
		}
        else if(this.base_sum == 1)
        {
            this.text_add_base_sum.text = "Base 10";
		}
        else if(this.base_sum <= 10)
        {
            this.text_add_base_sum.text = "Base 10-"+(11-this.base_sum);
		}
        else
        {
            this.text_add_base_sum.text = "B10-F" + (this.base_sum-10);
		}

        this.setContent_button();

        if(this.base_sum > 0)
        {
            this.base_minus.SetActive(true);
		}
        else
        {
            this.base_minus.SetActive(false);
		}
	}

    void setContent_button()
    {
        // The start button is greyed when no base is chosen or a run is already active. Only the
        // color changes here; startTurbo does its own check.
        if (this.base_sum == 0 || this.turboActive)
        {
            this.button.GetComponent<Image>().color = new Color32(160, 160, 160, 255);
        }
        else
        {
            this.button.GetComponent<Image>().color = new Color32(249, 159, 61, 255);
        }
    }

    void setContent_active(bool active)
    {
        this.turboActive = active;

        // While active, the labels become plain headings, and the next-step labels and minus
        // buttons are hidden so nothing can be changed. Deactivating restores the headings and
        // redraws everything through setContent.
        if(active == true)
        {
            this.text_add_base_title.text = "Base";
            this.text_add_turbo_title.text = "Turbo";
            this.text_add_time_title.text = "Time";
            this.text_add_base_next.gameObject.SetActive(false);
            this.text_add_turbo_next.gameObject.SetActive(false);
            this.text_add_time_next.gameObject.SetActive(false);
            this.base_minus.SetActive(false);
            this.turbo_minus.SetActive(false);
            this.time_minus.SetActive(false);
            this.text_charger.text = "Turbo active";
            this.setContent_button();
        }

        if(active == false)
        {
            this.text_add_base_title.text = "Add Base";
            this.text_add_turbo_title.text = "Add Turbo";
            this.text_add_time_title.text = "Add Time";
            this.text_add_base_next.gameObject.SetActive(true);
            this.text_add_turbo_next.gameObject.SetActive(true);
            this.text_add_time_next.gameObject.SetActive(true);
            this.setContent();
        }
    }

    /// <summary>
    /// Positive values spend charges and negative values refund them; 0 only repaints. The caller
    /// must apply any limits first, since there is no check against going below zero here.
    /// </summary>
    void setCharges(int used)
    {
        this.charges_available -= used;
        this.charges_used += used;

        if(this.turboActive == false)
        {
            this.text_charger.text = "Charged " + this.charges_available + "/" + this.charges_max + " (" + this.charges_used + " used)";

            // The bar width grows with available charges. With charges_max 10 and 4 available, it
            // is 4 × 32.255 = 129.02 pixels. During a run it is drawn full instead.
            float sizePerCharge = 322.55f / charges_max; // how many pixels one charge equals at max length
            float barSize = this.charges_available * sizePerCharge;

            bar.GetComponent<RectTransform>().sizeDelta = new Vector2(barSize, 45f);
		}

        else
        {
            bar.GetComponent<RectTransform>().sizeDelta = new Vector2(322.55f, 45f);
            this.text_charger.text = "Turbo active";
		}
    }

    // charging..
    public void startReduceTime_charging()
    {
        // Resets the countdown to a full interval even if the coroutine is already running.
        this.setChargingTime();

        if(this.cr_charging == false)
        {
            this.helper.coroutineManager.startCoroutine_charger_reduceTime();
            this.cr_charging = true;
		}
    }

    public void reduceTime_charging()
    {
        // Charging pauses while charges plus those spent on the setup are at the cap, and during a
        // run. After a run, charges_used is 0 again, so the timer resumes as soon as charges are
        // below the cap.
        if (this.charges_available + this.charges_used >= this.charges_max || this.turboActive) { return; }

        // When the countdown reaches zero, one charge is added and a new, longer interval is set,
        // because setChargingTime scales with the charges now held.
        this.charging_time_cur -= 1;

        if (this.charging_time_cur <= 0)
        {
            this.charging_time_cur = 0;
            this.charges_available += 1;
            this.setCharges(0);
            this.setChargingTime();
        }

        this.text_timer.text = new TimeSpan(0, 0, this.charging_time_cur).ToString();

        if (this.charges_available == this.charges_max) { this.text_timer.text = new TimeSpan(0, 0, 0).ToString(); }
    }

    public void reduceTime_charging_turbo()
    {
        // Same tick as reduceTime_charging, except that while the bird boost flag is on, birdBoost
        // (cast to int) seconds are taken off per call instead of one.
        if (this.charges_available + this.charges_used >= this.charges_max || this.turboActive) { return; }
        
        if (helper.coroutineManager.bird_turboCharger == true)
        {
            this.charging_time_cur -= (int)helper.coroutineManager.birdBoost; //for turbo boost for birds
        }
        else
        {
            this.charging_time_cur -= 1;
        }

        if (this.charging_time_cur <= 0)
        {
            this.charging_time_cur = 0;
            this.charges_available += 1;
            this.setCharges(0);
            this.setChargingTime();
        }

        this.text_timer.text = new TimeSpan(0, 0, this.charging_time_cur).ToString();

        if (this.charges_available == this.charges_max) { this.text_timer.text = new TimeSpan(0, 0, 0).ToString(); }
    }

    // running..
    public void startReduceTime_running()
    {
        // Fixes the run length from time_sum at start; later changes to time_sum do not alter a
        // run in progress.
        this.running_time_max = this.time_sum * this.timeMultiplier;
        this.running_time_cur = this.running_time_max;

        if(this.cr_running == false)
        {
            this.helper.coroutineManager.startCoroutine_charger_reduceTime_running();
            this.cr_running = true;
		}
    }
    public void reduceTime_running()
    {
        // Ticks do nothing between runs unless forcedRunning was set for a single forced tick.
        if (this.turboActive == false && this.forcedRunning == false) { return; }
        this.forcedRunning = false;

        this.running_time_cur -= 1;

        if (this.running_time_cur <= 0)
        {
            this.running_time_cur = 0;

            // At the end of the run the tower bases go back to multiplier 1. Every sum and counter
            // returns to its default, and the UI leaves the active state.
            this.helper.tower.setChargerForBases(this.base_sum, 1);

            this.base_sum = 0;
            this.turbo_sum = 2;
            this.time_sum = 2;
            this.base_counter = 0;
            this.turbo_counter = 0;
            this.time_counter = 0;

            this.setChargingTime();

            this.setContent_active(false);
        }

        this.text_timer.text = new TimeSpan(0, 0, this.running_time_cur).ToString();
    }

    void setChargingTime()
    {
        // The next interval is the charges held (available plus used) times 60 seconds, reduced by
        // timeReducer percent, then multiplied by gChargerTimeMod. The math is integer and left to
        // right: 3 charges, reducer 10, mod 1 gives 180×90/100 = 162 seconds. With no charges held
        // the interval is 0, so the next tick adds a charge at once.
        this.charging_time_max = (this.charges_available + this.charges_used) * this.timeMultiplier * (100 - this.timeReducer) / 100 * this.helper.gChargerTimeMod;
        this.charging_time_cur = this.charging_time_max;
    }

    public void startTurbo(bool manually)
    {
        print("startTurbo");
        // Needs at least one base and no active run. Both callers also come through here, the
        // offline restore with manually false.
        if(this.turboActive == false && this.base_sum > 0)
        {
            this.helper.tower.setChargerForBases(this.base_sum, this.turbo_sum);
            // The spent charges are added to the statistic and then consumed by zeroing
            // charges_used, so they no longer count against the cap.
            PlayerPrefs.SetInt("statistics_chargerCharges", PlayerPrefs.GetInt("statistics_chargerCharges", 0) + this.charges_used);
            this.charges_used = 0;
            this.setContent_active(true);
            bar.GetComponent<RectTransform>().sizeDelta = new Vector2(322.55f, 45f);
            this.startReduceTime_running();

            if (manually == true) {
                helper.playSound("knowhow");
                PlayerPrefs.SetInt("statistics_chargerStarted", PlayerPrefs.GetInt("statistics_chargerStarted", 0)+1);
            }

			// These checks are cumulative: a full 20-floor setup with max turbo and max time
			// triggers all four achievements.
			if (this.base_sum >= 10)
			{
				this.helper.googleManager.achievement_turboCharger("allBases");
			}
			if (this.base_sum == 20)
			{
				this.helper.googleManager.achievement_turboCharger("allFloors");
			}
            if(this.base_sum == 20 && this.turbo_sum == this.turboMax)
            {
                this.helper.googleManager.achievement_turboCharger("extended");
			}
			if (this.base_sum == 20 && this.turbo_sum == this.turboMax && this.time_sum == this.timeMax)
			{
				this.helper.googleManager.achievement_turboCharger("unlimited");
			}

            // If this panel held the speed-up selection, it is released, since the panel cannot be
            // used during a run.
            if (this.toggleB.activeSelf)
            {
                this.toggleB.SetActive(false);
                this.helper.speedUpManager.speedUpSection = string.Empty;
            }
        }
    }

    /// <summary>
    /// number is the 1-based reward level and indexes chargerData at number-1. charges_level only
    /// ever rises, so replaying a lower reward does not lower it.
    /// </summary>
    public void giveReward(int number)
    {
        if(this.chargerData == null) { this.chargerData = GDEDataManager.GetAllItems<GDErevChargerData>(); }
        if (number > PlayerPrefs.GetInt("charges_level", 0)) { PlayerPrefs.SetInt("charges_level", number); }

        GDErevChargerData data = this.chargerData[number-1];
        string kind = data.Kind;

        if (kind == "Charge")
        {
            // The new cap is built on the saved cap, not the field. The added charges are then
            // filled in right away, clipped by addChargesAvailable to the room under the cap.
            this.charges_max = PlayerPrefs.GetInt("charges_max", 10) + int.Parse(data.Value);
            PlayerPrefs.SetInt("charges_max", this.charges_max);
            PlayerPrefs.Save();
            if (this.charging_time_cur <= 0) { this.setChargingTime(); }
            this.setCharges(0);
            this.addChargesAvailable(int.Parse(data.Value));

		}
        if (kind == "Time")
        {
            // The reducer adds up across rewards. The current countdown is rescaled by the total
            // reducer percent and gChargerTimeMod, not just the new amount.
            this.timeReducer = PlayerPrefs.GetInt("charges_timeReducer", 0) + int.Parse(data.Value);
            PlayerPrefs.SetInt("charges_timeReducer", this.timeReducer);
            this.charging_time_cur = this.charging_time_cur * (100 - this.timeReducer) / 100 * helper.gChargerTimeMod;
        }
        if (kind == "Special") {
            // Unlocking the base re-runs Start so the panel appears and charging begins when the
            // basement condition already holds.
            if (data.Value == "base")
            {
                this.unlockedBase = 1;
                PlayerPrefs.SetInt("charges_unlockedBase", 1);
                if(PlayerPrefs.GetFloat("rev_maxBasement") == 10)
                {
                    this.Start();
                }
				this.helper.googleManager.achievement_turboCharger("unlock");
			}
            if (data.Value == "floor")
            {
                this.unlockedFloor = 1;
                PlayerPrefs.SetInt("charges_unlockedFloor", 1);
            }
        }

        this.setNextReward();
    }

    public void saveChargerBeforeQuit()
    {
        if(this.unlockedBase == 0) { return; }

        // Charges spent on an unstarted setup are saved back as available, so the setup is not
        // kept across a restart.
        PlayerPrefs.SetInt("charges_available", charges_available+charges_used);

        string save = string.Empty;

        // Save format: "running_base_turbo_time_remaining" or "charging_remaining", all in
        // seconds, split on '_' by setChargerAfterOffline.
        if (this.turboActive == true)
        {
            save = "running_" + this.base_sum + "_" + this.turbo_sum + "_" + this.time_sum + "_" + this.running_time_cur;
        }
        else
        {
            save = "charging_" + this.charging_time_cur;
        }
        PlayerPrefs.SetString("charges_save", save);
    }

    public void setChargerAfterOffline()
    {
        if(this.unlockedBase == 0) { return; }

        string chargesSave = PlayerPrefs.GetString("charges_save", string.Empty);
        // timediff is the offline time in seconds taken from Helper2.timeDiff. The running and
        // charging branches both consume it.
        int timediff = Helper2.timeDiff;

        if (chargesSave.Length > 0)
        {
            string[] split = chargesSave.Split('_');
            if (split[0] == "running")
            {
                this.base_sum = int.Parse(split[1]);
                this.turbo_sum = int.Parse(split[2]);
                this.time_sum = int.Parse(split[3]);
                // startTurbo applies the saved multiplier and resets the run to full length, so
                // the saved remaining time is set right after it.
                this.startTurbo(false);
                this.running_time_cur = int.Parse(split[4]);

                this.running_time_cur -= timediff;
                if (this.running_time_cur < 0) { this.running_time_cur = 0; }
                // Whatever offline time is left after the saved run would have ended goes to
                // charging. With 300 seconds remaining and 1000 offline, 700 seconds carry over.
                timediff -= int.Parse(split[4]);

                if (timediff > 0)
                {
                    this.charges_available = PlayerPrefs.GetInt("charges_available", 0);

                    // Builds a fresh "charging_" save with a full interval for the saved charges,
                    // so the charging branch below picks it up.
                    chargesSave = "charging_" + this.charges_available * this.timeMultiplier * (100 - this.timeReducer) / 100 * helper.gChargerTimeMod;

                    this.time_counter = 0;
                    this.setContent_time();
                    this.turbo_counter = 0;
                    this.setContent_turbo();
                    this.base_counter = 0;
                    this.setContent_base();
                }

                // Forces one tick: a remaining time of 0 drops below zero, which ends the run and
                // resets it.
                this.forcedRunning = true;
                this.reduceTime_running();
                this.setContent_active(true);
            }

            // Re-parses, because the running branch may have replaced chargesSave with a charging
            // entry.
            split = chargesSave.Split('_');
            if (split[0] == "charging")
            {
                int chargingTime = int.Parse(split[1]);
                this.charging_time_cur = chargingTime;

                this.charges_available = PlayerPrefs.GetInt("charges_available", 0);
                // charges_used is subtracted because the saved figure already includes it.
                this.charges_available -= this.charges_used;

                this.charges_max = PlayerPrefs.GetInt("charges_max", 10);

                int birdsTurboCharger = PlayerPrefs.GetInt("birds_turboCharger", 0);
                if (birdsTurboCharger == 1)
                {
                    // The first boostTime seconds of offline time (boost_expansion_time ×
                    // birds_offlineTime) are multiplied by birdsModifier, and the rest count
                    // normally. With 1000 offline, boostTime 300 and modifier 2, this gives
                    // 600+700 = 1300.
                    int boostTime = PlayerPrefs.GetInt("boost_expansion_time", 0);
                    int offlineTime = PlayerPrefs.GetInt("birds_offlineTime", 1);
                    float birdsModifier = PlayerPrefs.GetFloat("birds_modifier", 2f);
                    boostTime *= offlineTime;
                    int boostedTime = 0;
                    int normalTime = 0;
                    if (boostTime >= timediff)
                    {
                        boostedTime = timediff;
                        normalTime = timediff - boostedTime;
                    }
                    if (boostTime < timediff)
                    {
                        boostedTime = boostTime;
                        normalTime = timediff - boostedTime;
                    }
                    timediff = (int)(boostedTime * birdsModifier) + normalTime;
                }

                // Spends offline time on whole intervals, adding one charge each, and each new
                // interval grows with the count. With 200 seconds, a 50 second countdown and 2
                // charges (reducer 0, mod 1): one charge is added, leaving 150 against a new
                // interval of 180. The loop then stops and the countdown is left at 30.
                while(timediff >= this.charging_time_cur && this.charges_available+this.charges_used < this.charges_max)
                {
                    timediff -= this.charging_time_cur;
                    this.charges_available += 1;
                    this.charging_time_cur = (this.charges_available + this.charges_used) * timeMultiplier * (100 - this.timeReducer) / 100 * this.helper.gChargerTimeMod;
                }
                if(this.charges_available + this.charges_used < charges_max)
                {
                    this.charging_time_cur -= timediff;
				}
                if (this.charges_available + this.charges_used == this.charges_max) { this.text_timer.text = new TimeSpan(0, 0, 0).ToString(); }

                this.setContent_active(false);
            }
        }
    }

    public void setNextReward()
    {
        this.nextReward = null;
        // charges_level is the highest reward received, and chargerData[level] is the entry for
        // level+1, matching giveReward's number-1 index. Level 3 shows the reward at index 3 as
        // "for level 4". Once level reaches the list size, the sign shows the maximum.
        int level = PlayerPrefs.GetInt("charges_level", 1);
        if(level < this.chargerData.Count) { this.nextReward = this.chargerData[level]; }
        this.text_levelSign.text = "Lvl " + level;

        if (this.nextReward == null)
        {
            this.text_nextReward.text = "Maximum reached.";
            return;
        }

        string desc = string.Empty;

        if (this.nextReward.Kind == "Charge") { desc = "Charger Limit +" + this.nextReward.Value; }
        if (this.nextReward.Kind == "Time") { desc = "Charge Time -" + this.nextReward.Value + "%"; }
        // Every Special entry is described as unlocking floors, whatever its Value.
        if (this.nextReward.Kind == "Special") { desc = "Unlock Floors"; }

        this.text_nextReward.text = "Next: " + desc + "\nfor level " + (level + 1);
    }

    public void addChargesAvailable(int value)
    {
        // Limits the gain to the room under the cap. With max 10, 6 available and 2 used, a
        // request of 5 becomes 2. Zero or negative requests change nothing and skip the save.
        int buffer = this.charges_max - (this.charges_available + this.charges_used);

        if (value > buffer)
        {
            value = buffer;
        }

        if (value > 0)
        {
            this.charges_available += value;
            this.setCharges(0);

            if (this.turboActive == false && this.charges_available == this.charges_max) { this.text_timer.text = new TimeSpan(0, 0, 0).ToString(); }

            // Saves right away, so the added charges persist even without a normal quit.
            this.saveChargerBeforeQuit();
        }
    }

    public void clickPortrait()
    {
        // During a run the portrait does nothing; otherwise it selects this panel for speed-ups
        // and bounces the avatar.
        if (this.turboActive) { return; }

		this.setToggle();
        this.animateCharacter();
	}

    public void setToggle()
    {
        // All other toggles are cleared first, so only this panel is selected.
        this.helper.speedUpManager.deselectToggles();
        this.toggleB.SetActive(true);
        this.helper.speedUpManager.speedUpSection = "turbocharger";
    }

    private void animateCharacter()
    {
        Vector3 normal = new Vector3(1, 1, 1);

        // The first call only stretches Y. Later calls are ignored while the stored Y tween is
        // still playing; otherwise they stretch Y to 1.2 and X to a random 1.000–1.199 over 0.1
        // seconds. Each tween resets the scale to 1 when it completes.
        if (this.tweenSign == null)
        {
            this.tweenSign = this.avatar.DOScaleY(1.2f, 0.1f).OnComplete(() => { this.avatar.localScale = normal; });
            return;
        }

        if (this.tweenSign.IsPlaying()) { return; }

        this.tweenSign = this.avatar.DOScaleY(1.2f, 0.1f).OnComplete(() => { this.avatar.localScale = normal; });
        this.avatar.DOScaleX(1+rnd.Next(0,200)/1000f, 0.1f).OnComplete(() => { this.avatar.localScale = normal; });
    }
}
