/*
 * Drives the game's timed loops as Unity coroutines on one MonoBehaviour: production cycles and
 * click speed-ups for tower, basement and research entries, boost countdowns, batched balance and
 * button refreshes, periodic saving and leaderboard pushes, and task, charger and promotion
 * timers. Other components raise update* flags or add to helper.dollarSum and helper.expansionSum,
 * and updateBuyButtons or repeatEverySecond apply and clear them on their next tick. Boost timers
 * are counted down only in repeatEverySecond, while reduceExpansionMultiplier and
 * reduceCashMultiplier display them and reset the factors once both their counters run out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Text;
using System.Linq;
using System.Security.Cryptography;

/// <summary>
/// All boost counters and flags are public so dialogs, inventory and other managers can read or set
/// them. The loops yield helper's cached waits (opt_delay_1, opt_delay_02, opt_delay_3,
/// opt_delay_30, opt_delay_300) instead of allocating a new wait each tick.
/// </summary>
public class CoroutineManager : MonoBehaviour {
    
    /// <summary>
    /// Shared hub that every loop reads and writes; it must be assigned before Start, since the
    /// loops yield its cached waits on their first steps.
    /// </summary>
    public Helper2 helper;

    /// <summary>
    /// Seconds left on the bird expansion boost. -1 means idle. repeatEverySecond counts positive
    /// values down and uses the single step from 0 to -1 to run the end-of-boost handling once, so
    /// a stored 0 still triggers that handling on the next tick.
    /// </summary>
    public int expansionMultiplier = -1;
    /// <summary>
    /// Combined expansion factor: the bird and VIP modifiers multiplied and rounded to one decimal
    /// by recalculateExpansionMultiplier, and reset to 1 when both timers have expired.
    /// </summary>
    public float expansionBoost = 1f;
    public Text expansionMultiplierText;
    public Image expansionMultiplierIcon;
    /// <summary>
    /// True while reduceExpansionMultiplier is running, so startExpansionMultiplier does not start
    /// a second copy.
    /// </summary>
    public bool expansionMultiplierActive;
    private Tween expansionTween;
    /// <summary>
    /// Guards the header punch tween so repeated starts do not stack scale tweens on the same text;
    /// it is cleared in the tween's OnComplete.
    /// </summary>
    private bool expansionTweenActive = false;

    /// <summary>
    /// Seconds left on the ad cash boost, with the same -1 idle convention as expansionMultiplier.
    /// </summary>
    public int cashMultiplier = -1;
    public float cashBoost = 1f;
    public Text cashMultiplierText;
    public Image cashMultiplierIcon;
    /// <summary>
    /// True while reduceCashMultiplier is running, so startCashMultiplier does not start a second
    /// copy.
    /// </summary>
    public bool cashMultiplierActive;
    private Tween cashTween;
    private bool cashTweenActive = false;

    /// <summary>
    /// Seconds left on VIP. It feeds both the cash and the expansion factor, so its expiry
    /// recalculates both.
    /// </summary>
    public int vipMultiplier = -1;

    /// <summary>
    /// Countdown display for the ad cash boost, given the remaining seconds each tick by
    /// reduceCashMultiplier.
    /// </summary>
    public boostCash boostCash;

    public bool vipMultiplierActive;
    public bool birdMultiplierActive;
    public bool adMultiplierActive;

    public Text festivalMultiplierText;
    /// <summary>
    /// Shows the bird research boost; startExpansionMultiplier turns it on and
    /// reduceExpansionMultiplier turns it off.
    /// </summary>
    public Text researchMultiplierText;
    /// <summary>
    /// Bird speed factor read from birds_modifier while the bird boost runs. The charger and
    /// promotion loops divide their one-second wait by it, so a factor of 2 halves the wait to 0.5
    /// s.
    /// </summary>
    public float birdBoost = 1f;

    /// <summary>
    /// Set from PlayerPrefs by activateBirdChargerBoost and activateBirdPromoBoost; nothing in this
    /// class sets either flag back to false.
    /// </summary>
    public bool bird_turboCharger;
    public bool bird_promoMaterial;

    int crCounter;

    /// <summary>
    /// Millisecond offset added by performTimeSync. It steps 0, 250, 500, 750, 1000 and then wraps
    /// to 250.
    /// </summary>
    int timeSyncVariance;

    DateTime lastTimeUpdateButton = DateTime.UtcNow;
    DateTime nowUpdateButton = DateTime.UtcNow;

    /// <summary>
    /// StopAllCoroutines first clears anything already started on this component. The six global
    /// loops then begin and run until this component is disabled or its coroutines are stopped.
    /// </summary>
    void Start () {
        print ("============== CoroutineManager Start =============");
        StopAllCoroutines ();

        StartCoroutine(updateBuyButtons());
        StartCoroutine(repeatEveryFiveMinutes());
        StartCoroutine(repeatEveryThreeSeconds());
        StartCoroutine(repeatEveryThirtySeconds());
        StartCoroutine(repeatEverySecond());
        StartCoroutine(increaseSpeedUpPoints());
    }
    void Update () {
        
    }

    /// <summary>
    /// Stops every coroutine on this component, including the entry loops passed in through the
    /// start wrappers below, not only the global loops.
    /// </summary>
    public void stopAllCoroutines () {
        StopAllCoroutines ();
    }

    /// <summary>
    /// StopCoroutine matches the IEnumerator instance that was given to StartCoroutine, so callers
    /// must keep that object and pass it back. Null is ignored.
    /// </summary>
    public void stopCoroutine (IEnumerator coroutine) {
        if (coroutine != null) {
            StopCoroutine (coroutine);
        }
    }



    /// <summary>
    /// Starts an entry's production loop and its click-averaging loop together. Both read and write
    /// the same entry fields (clickedPortrait, averageClicks), so they run as a pair on this
    /// component.
    /// </summary>
    public void startCoroutine_towerEntry_reduceTime (IEnumerator coroutine, IEnumerator coroutine2) {
        StartCoroutine (coroutine);
        StartCoroutine (coroutine2);
    }

    /// <summary>
    /// Runs one tower entry forever. Each tick takes one from curTime; when curTime drops below 1,
    /// the cycle restarts at maxTime and entry.income is paid in Dollar through helper.setBalance.
    /// A tick lasts one second, or 1/clickedPortrait seconds while the player clicks, and the bar
    /// tween's timeScale changes by the same factor so it stays in step. Once speedMaximumReached
    /// is set, the bar is pinned full and income is paid after every wait instead of once per
    /// cycle.
    /// </summary>
    public IEnumerator towerEntry_reduceTime(TowerEntry entry) {
        float delay = 1f;
        // The first bar tween targets an X scale of 1.1 over the remaining curTime seconds,
        // starting from the elapsed fraction set just below.
        Tween tween = entry.progressBar.DOScaleX (1.1f, (float)entry.curTime).SetEase (Ease.Linear);

        // Starts the bar at the elapsed share of the cycle: maxTime 10 and curTime 4 give (10 - 4)
        // / 10 = 0.6.
        float percentage = (float)((float)(entry.maxTime - entry.curTime) / (float)entry.maxTime);
        entry.progressBar.localScale = new Vector3 (percentage, 1, 1);

        while (true) {
            if (!entry.speedMaximumReached) {
                entry.curTime--;
                // A cycle ends when curTime drops below 1. It is reset to maxTime before the
                // payout, so the next cycle starts full.
                if (entry.curTime < 1) {
                    entry.curTime = entry.maxTime;             
                    if (tween != null) {
                        tween.Kill();
                    }
                    entry.progressBar.localScale = new Vector3 (0, 1, 1);
                    // SetSpeedBased turns the second argument into a speed in units per second.
                    // With maxTime 10 the bar grows 0.1 per second, so it reaches 1.0 after 10 s
                    // and the 1.1 target after 11 s.
                    tween = entry.progressBar.DOScaleX (1.1f, (float)(1d / entry.maxTime)).SetEase (Ease.Linear).SetSpeedBased ();

                    helper.setBalance (entry.income, "Dollar");
                }

                // The label and the tween rebuild only happen while the entry object is active;
                // curTime and the payouts keep running while it is hidden.
                if (entry.gameObject.active == true) {
                    // Shows one less than curTime, floored at zero: curTime 5 displays 00:00:04
                    // and curTime 1 displays 00:00:00.
                    entry.text_time.text = new TimeSpan (0, 0, Math.Max ((int)(entry.curTime - 1), 0)).ToString ();

                    // restartTween is set elsewhere to request a fresh bar tween over the current
                    // remaining time. It is cleared after one rebuild.
                    if(entry.restartTween) {
                        if (tween != null) {
                            tween.Kill ();
                        }

                        tween = entry.progressBar.DOScaleX (1.1f, (float)entry.curTime).SetEase (Ease.Linear);
                        entry.restartTween = false;
                    }
                }

                // Clicking speeds up the loop. clickedPortrait 4 makes each tick 0.25 s and runs
                // the tween at time scale 4, so a 10-tick cycle takes 2.5 s. Income per second is
                // recomputed on every fast tick.
                if (entry.clickedPortrait > 0) {
                    tween.timeScale = 1 * entry.clickedPortrait;

                    delay = 1f / entry.clickedPortrait;

                    entry.updateIncomePerSecond ();
                } else {
                    delay = 1;
                    tween.timeScale = 1;
                }
                // The exact comparison with 1 picks the shared cached one-second wait; any other
                // delay allocates a new WaitForSeconds.
                if (delay == 1f) {
                    yield return helper.opt_delay_1;
                } else {
                    yield return new WaitForSeconds (delay);
                }
            } else {
                // Max-speed mode: the running bar tween is killed and the bar is pinned at full
                // scale. This only happens while the tween is still playing, so later ticks skip
                // it.
                if (tween.IsPlaying()) {
                    tween.Kill ();
                    entry.progressBarSectionLength = 1;
                    entry.progressBar.localScale = new Vector3 (1, 1, 1);
                }

                if (entry.clickedPortrait > 0) {
                    entry.clickedPortraitStarted = true;

                    // In max-speed mode one wait stands for a whole cycle, shortened by clicking:
                    // maxTime 8 and clickedPortrait 4 give a 2 s wait before the next payout.
                    delay = (float)(entry.maxTime / entry.clickedPortrait);
                    entry.updateIncomePerSecond ();
                    entry.text_income.text = "$" + helper.formMoney (entry.incomePerSecond) + entry.incomePrefix;


                } else if (entry.clickedPortraitStarted && entry.clickedPortrait == 0) {
                    entry.clickedPortraitStarted = false;
                    
                    entry.text_income.text = "$" + helper.formMoney (entry.incomePerSecond) + entry.incomePrefix;

                } else if (entry.timeSync) {
                    delay = performTimeSync (delay);
                    
                    entry.timeSync = false;

                } else {
                    
                    delay = 1f;
                }

                if (delay == 1f) {
                    yield return helper.opt_delay_1;
                } else {
                    yield return new WaitForSeconds (delay);
                }

                // Max-speed payout: entry.income is added after every wait, so money arrives once
                // per delay rather than once per cycle.
                helper.setBalance (entry.income, "Dollar");
            }
        }
    }

    /// <summary>
    /// Returns the seconds until the next whole wall-clock second, pushed later by
    /// timeSyncVariance. At 300 ms past the second, a variance of 0 gives 0.7 s and a variance of
    /// 250 gives 0.95 s. Each call advances the shared variance by 250 ms, so consecutive calls get
    /// offsets 250 ms apart within the second.
    /// </summary>
    private float performTimeSync(float delay) {
        float newDelay = 0;
        int currentMs = DateTime.Now.TimeOfDay.Milliseconds;
        newDelay = (1000 - currentMs + timeSyncVariance) / 1000f;
        
        timeSyncVariance += 250;
        // The offset wraps only when it exceeds 1000, so 1000 itself is used once, giving a delay
        // of up to almost 2 s, before the next step brings it to 250.
        if(timeSyncVariance > 1000) {
            timeSyncVariance -= 1000;
        }

        return newDelay;
    }

    /// <summary>
    /// Turns raw clicks into a speed level for towerEntry_reduceTime. The click count gathered
    /// since the last step is capped at 7. A count greater than or equal to the level raises the
    /// level to that count; a lower count only lowers the level by 1. With no new clicks the level
    /// decays by one per step, and each step waits 1/level seconds, so after clicking stops a level
    /// of 4 reaches 0 after waits of 1, 0.25, 0.33 and 0.5 s.
    /// </summary>
    public IEnumerator towerEntry_calculateAverageClick(TowerEntry entry) {
        float delay = 1f;

        while (true) {
            if (delay == 1f) {
                yield return helper.opt_delay_1;
            } else {
                yield return new WaitForSeconds (delay);
            }

            // averageClicks is reset to 0 after each read, so each step sees only the clicks made
            // during the last wait.
            if (entry.averageClicks > 0) {
                delay = 1;
                entry.averageClicks = Math.Min (7, entry.averageClicks);

                if (entry.averageClicks >= entry.clickedPortrait) {
                    entry.clickedPortrait = entry.averageClicks;
                } else {
                    entry.clickedPortrait--;
                }
                entry.averageClicks = 0;
            } else if (entry.clickedPortrait > 0) {
                
                delay = 1f / entry.clickedPortrait;

                entry.clickedPortrait--;

                // Reaching zero recomputes income per second, so the labels drop back to the
                // unboosted rate.
                if(entry.clickedPortrait == 0) {
                    entry.updateIncomePerSecond ();
                }
            }
        }
    }

    /// <summary>
    /// Same pairing as the tower wrapper, for a basement entry's production and click-averaging
    /// loops.
    /// </summary>
    public void startCoroutine_basementEntry_reduceTime (IEnumerator coroutine, IEnumerator coroutine2) {
        StartCoroutine (coroutine);
        StartCoroutine (coroutine2);
    }

    /// <summary>
    /// Basement version of the production loop. A finished cycle converts money: entry.income is
    /// paid in Expansion only if the Dollar balance covers entry.loss, and that loss is then
    /// deducted. The tween is kept on entry.tween where other code can reach it, and the bar grows
    /// to 1 over maxTime seconds instead of using the tower's speed-based 1.1.
    /// </summary>
    public IEnumerator basementEntry_reduceTime(BasementEntry entry) {
        float delay = 1f;
        entry.tween = entry.progressBar.DOScaleX (1.1f, (float)entry.curTime).SetEase (Ease.Linear);
        float percentage = (float)((float)(entry.maxTime - entry.curTime) / (float)entry.maxTime);
        entry.progressBar.localScale = new Vector3 (percentage, 1, 1);

        while (true) {
            if (!entry.speedMaximumReached) {
                
                entry.curTime--;
                if (entry.curTime < 1) {
                    entry.curTime = entry.maxTime;
                    
                    if (entry.tween != null) {
                        entry.tween.Kill();
                    }
                    entry.progressBar.localScale = new Vector3 (0, 1, 1);
                    entry.tween = entry.progressBar.DOScaleX (1f, (float)entry.maxTime).SetEase (Ease.Linear);

                    // checkBalance runs first, so income and cost are applied together or not at
                    // all. When money is short, the cycle still restarts but yields nothing and
                    // the loss label flashes.
                    if (helper.checkBalance (entry.loss, "Dollar")) {

                        helper.setBalance (entry.income, "Expansion");
                        helper.setBalance (-entry.loss, "Dollar");

                    } else {//not enough money
                        // Flash: red over 0.4 s, yoyo back over two loops, then the label is set
                        // to white when the tween completes.
                        entry.text_loss.DOColor(new Color(1, 0, 0, 1), 0.4f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { entry.text_loss.color = new Color(1, 1, 1, 1); });
                    }
                }

                if (entry.gameObject.active == true) {
                    entry.text_time.text = new TimeSpan (0, 0, Math.Max ((int)(entry.curTime - 1), 0)).ToString ();

                    if(entry.restartTween) {
                        if (entry.tween != null) {
                            entry.tween.Kill ();
                        }

                        entry.tween = entry.progressBar.DOScaleX (1f, (float)entry.curTime).SetEase (Ease.Linear);
                        entry.restartTween = false;
                    }
                }

                

                if (entry.clickedPortrait > 0) {
                    // Same click speed-up as the tower loop: clickedPortrait 2 gives 0.5 s ticks
                    // and tween time scale 2.
                    entry.tween.timeScale = 1 * entry.clickedPortrait;

                    delay = 1f / entry.clickedPortrait;

                    entry.updateIncomePerSecond ();
                } else {
                    
                    delay = 1f;
                    entry.tween.timeScale = 1;
                }

                if (delay == 1f) {
                    yield return helper.opt_delay_1;
                } else {
                    yield return new WaitForSeconds (delay);
                }
            } else {
                

                // Unlike the tower loop, the tween is killed on every max-speed tick whenever it
                // exists, and the bar is reset to full after each wait.
                if (entry.tween != null) {
                    entry.tween.Kill ();
                }

                if (entry.clickedPortrait > 0) {
                    entry.clickedPortraitStarted = true;

                    // One wait per cycle, shortened by clicking: maxTime 6 and clickedPortrait 3
                    // give 2 s.
                    delay = (float)(entry.maxTime / entry.clickedPortrait);
                    entry.updateIncomePerSecond ();

                    if (!entry.speedMaximumReached) {
                        
                        entry.text_income.text = "★" + helper.formMoney (entry.incomePerSecond) + entry.incomePrefix;
                    } else {
                        // The formatted amount has its spaces replaced by line breaks, so it wraps
                        // over several lines in the label.
                        entry.text_income.text = "★" + helper.formMoney (entry.incomePerSecond).Replace(' ', '\n') + entry.incomePrefix;
                    }
                    // The loss label is refreshed together with income, so both show per-second
                    // rates for the current click speed.
                    entry.text_loss.text = "-$" + helper.formMoney (entry.lossPerSecond);

                } else if (entry.clickedPortraitStarted && entry.clickedPortrait == 0) {
                    entry.clickedPortraitStarted = false;

                    if (!entry.speedMaximumReached) {

                        entry.text_income.text = "★" + helper.formMoney (entry.incomePerSecond) + entry.incomePrefix;
                    } else {
                        entry.text_income.text = "★" + helper.formMoney (entry.incomePerSecond).Replace(' ', '\n') + entry.incomePrefix;
                    }
                    entry.text_loss.text = "-$" + helper.formMoney (entry.lossPerSecond);

                } else if (entry.timeSync) {
                    delay = performTimeSync (delay);
                    
                    entry.timeSync = false;

                } else {

                    delay = 1f;
                }

                if (delay == 1f) {
                    yield return helper.opt_delay_1;
                } else {
                    yield return new WaitForSeconds (delay);
                }

                entry.progressBar.localScale = new Vector3 (1, 1, 1);

                

                // Max-speed payout after each wait, with the same affordability check as a normal
                // cycle end.
                if (helper.checkBalance (entry.loss, "Dollar")) {

                    helper.setBalance (entry.income, "Expansion");
                    helper.setBalance (-entry.loss, "Dollar");

                } else {//not enough money
                    entry.text_loss.DOColor(new Color(1, 0, 0, 1), 0.4f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { entry.text_loss.color = new Color(1, 1, 1, 1); });
                }
            }
        }
    }

    /// <summary>
    /// Same click-to-speed logic as towerEntry_calculateAverageClick, applied to a basement entry;
    /// reaching level 0 recomputes its income per second.
    /// </summary>
    public IEnumerator basementEntry_calculateAverageClick(BasementEntry entry) {
        float delay = 1f;
        while (true) {
            if (delay == 1f) {
                yield return helper.opt_delay_1;
            } else {
                yield return new WaitForSeconds (delay);
            }

            if (entry.averageClicks > 0) {
                delay = 1;
                entry.averageClicks = Math.Min (7, entry.averageClicks);

                if (entry.averageClicks >= entry.clickedPortrait) {
                    entry.clickedPortrait = entry.averageClicks;
                } else {
                    entry.clickedPortrait--;
                }
                entry.averageClicks = 0;
            } else if (entry.clickedPortrait > 0) {
                delay = 1f / entry.clickedPortrait;

                entry.clickedPortrait--;

                if(entry.clickedPortrait == 0) {
                    entry.updateIncomePerSecond ();
                }
            }
        }
    }

    

    /// <summary>
    /// Central batched refresh, run every opt_delay_02 while helper.ingame is false. Other code
    /// raises update* flags or adds to helper.dollarSum and helper.expansionSum. This loop applies
    /// the sums to the stored balances, starts the matching button-refresh coroutines and clears
    /// each flag, so many changes within one interval cause a single refresh. While ingame is true,
    /// nothing is applied, and the flags and sums keep building until it turns false.
    /// </summary>
    public IEnumerator updateBuyButtons() {
        // Waits one second before the first pass.
        yield return helper.opt_delay_1;
        
        crCounter++;
        while (true) {

            if (!helper.ingame) {

                // Full dollar refresh. It also clears the light flag, because it performs the same
                // balance update and refreshes the tower buttons with updateTowerBuyButtons
                // instead of the light variant.
                if (helper.updateDollarButtons) {
                    
                    // Only gains count toward lifetime earnings. Spending (a negative dollarSum)
                    // still changes the balance but not the lifetime total.
                    if (helper.dollarSum > 0) {
                        helper.prestige.dollarSumLifetime += helper.dollarSum;
                    }

                    double balance = helper.dataManager.balance;
                    double newBalance = balance + helper.dollarSum;

                    // Clamps the balance to [0, 9.99999e+305]: a balance of 100 with a dollarSum
                    // of -150 stores 0, not -50.
                    if (newBalance > 9.99999e+305) {
                        newBalance = 9.99999e+305;
                    }

                    if (newBalance < 0) {
                        newBalance = 0;
                    }

                    helper.dataManager.balance = newBalance;
                    helper.dollarSum = 0;

                    helper.canvasManager.SetHeaderValue ("balance");

                    StartCoroutine (helper.tower.updateTowerBuyButtons ());
                    StartCoroutine (helper.menuRevamp.updateUpgradeBuildingButtons ());
                    StartCoroutine (helper.menuRevamp.updateUpgradeWishesButtons ());
                    StartCoroutine (helper.blueprintManager.updateBlueprintButtons("locked"));
                    StartCoroutine(helper.shuffleManager.updateShuffleButtons());

                    helper.updateDollarButtons = false;
                    helper.updateDollarButtons_light = false;
                } else if (helper.updateDollarButtons_light) {
                    
                    if (helper.dollarSum > 0) {
                        helper.prestige.dollarSumLifetime += helper.dollarSum;
                    }

                    double balance = helper.dataManager.balance;
                    double newBalance = balance + helper.dollarSum;

                    if (newBalance > 9.99999e+305) {
                        newBalance = 9.99999e+305;
                    }

                    if (newBalance < 0) {
                        newBalance = 0;
                    }

                    helper.dataManager.balance = newBalance;
                    helper.dollarSum = 0;

                    helper.canvasManager.SetHeaderValue ("balance");

                    StartCoroutine (helper.tower.updateTowerBuyButtons_light ());
                    StartCoroutine (helper.menuRevamp.updateUpgradeBuildingButtons ());
                    StartCoroutine (helper.menuRevamp.updateUpgradeWishesButtons ());
                    StartCoroutine (helper.blueprintManager.updateBlueprintButtons("locked"));
                    StartCoroutine(helper.shuffleManager.updateShuffleButtons());

                    helper.updateDollarButtons_light = false;
                }

                if (helper.updateExpansionButtons) {
                    
                    // Expansion is capped from above like the balance, but this path has no floor
                    // at zero.
                    double expansion = helper.dataManager.expansion;
                    double newExpansion = expansion + helper.expansionSum;

                    if (newExpansion > 9.99999e+305) {
                        newExpansion = 9.99999e+305;
                    }

                    helper.dataManager.expansion = newExpansion;
                    helper.expansionSum = 0;

                    helper.canvasManager.SetHeaderValue ("expansion");

                    StartCoroutine (helper.tower.updateBasementBuyButtons ());
                    StartCoroutine (helper.menuRevamp.updateUpgradeCityButtons ());
                    StartCoroutine (helper.researchRevamp.updateResearchButtons ());

                    helper.updateExpansionButtons = false;
                }

                if (helper.updateHeartButtons) {
                    StartCoroutine (helper.menuRevamp.updateUpgradeLoveButtons ());
                    helper.updateHeartButtons = false;
                }

                if (helper.updateGoldButtons) {
                    StartCoroutine (helper.blueprintManager.updateBlueprintButtons ("locked"));
                    helper.updateGoldButtons = false;
                }

                if (helper.updatePrestigeButtons) {
                    StartCoroutine (helper.prestige.updatePrestigeButtons ());
                    StartCoroutine (helper.prestige.updatePromotionButtons_unlock ());
                    helper.updatePrestigeButtons = false;
                }

                if (helper.updateKnowhowButtons) {
                    StartCoroutine (helper.blueprintManager.updateBlueprintUpgradesButtons ());
                    helper.updateKnowhowButtons = false;
                }

                if (helper.updateBalancePerSecond) {
                    helper.tower.updateBalancePerSecond ();
                    helper.updateBalancePerSecond = false;
                }

                if (helper.updateExpansionPerSecond) {
                    helper.tower.updateExpansionPerSecond ();
                    helper.updateExpansionPerSecond = false;
                }

                if (helper.updateCitizenCount) {
                    helper.tower.countCitizens ();
                    helper.updateCitizenCount = false;
                }

                if (helper.updateBlueprintButtons) {
                    StartCoroutine (helper.blueprintManager.updateBlueprintButtons ("unlocked"));
                    helper.updateBlueprintButtons = false;
                }

                if (helper.updateTowerEntries) {
                    helper.tower.updateTowerEntries ();
                    helper.updateTowerEntries = false;
                }

                if (helper.updateBasementEntries) {
                    helper.tower.updateBasementEntries ();
                    helper.updateBasementEntries = false;
                }

                if(helper.updateAllIncome) {
                    helper.updateAllIncomes();
                    helper.updateAllIncome = false;
                }

                if (helper.updateTowerIncome) {
                    StartCoroutine (helper.tower.updateTowerIncome ());
                    helper.updateTowerIncome = false;
                }

                if (helper.updateBasementIncome) {
                    StartCoroutine (helper.tower.updateBasementIncome ());
                    helper.updateBasementIncome = false;
                }

                if (helper.updateBasementLoss) {
                    helper.tower.updateBasementLoss ();
                    helper.updateBasementLoss = false;
                }

                if (helper.updatePromotionButtons) {
                    StartCoroutine (helper.prestige.updatePromotionButtons ());
                    helper.updatePromotionButtons = false;
                }

                // Sends the stack achievement with the recorded count and then resets the count,
                // so each count is sent once.
                if (helper.googleManager.build_stacks) {
                    helper.googleManager.achievement_build_stack (helper.gameManager.ach_perfectCountMax);
                    helper.gameManager.ach_perfectCountMax = 0;
                    helper.googleManager.build_stacks = false;
                }

                if (helper.updateResearchCitizens) {
                    helper.researchRevamp.updateAllCitizenResearches ();
                    helper.updateResearchCitizens = false;
                }

            }

            yield return helper.opt_delay_02;
        }
    }



    /// <summary>
    /// Starts or refreshes the expansion boost after expansionMultiplier or vipMultiplier has been
    /// set. The factor is recalculated first, so the countdown text shows the new value at once.
    /// The bird side effects (research boost, turbo charger) run only when a bird boost starts,
    /// guarded by birdMultiplierActive, which repeatEverySecond clears when the bird timer ends.
    /// </summary>
    public void startExpansionMultiplier () {
        print ("Start startExpansionMultiplier");

        recalculateExpansionMultiplier ();

        if (expansionMultiplier > 0 && !birdMultiplierActive) {
            birdMultiplierActive = true;

            // The research boost is applied when either the research manager's flag or the stored
            // birds_researchBoost preference is set.
            if (helper.researchRevamp.bird_researchBoost || PlayerPrefs.GetInt ("birds_researchBoost", 0) == 1) {
                researchMultiplierText.gameObject.SetActive (true);

                helper.researchRevamp.activateBirdResearchBoost ();
            }

            if (PlayerPrefs.GetInt ("birds_turboCharger", 0) == 1) {
                activateBirdChargerBoost ();
            }
        }

        if (vipMultiplier > 0 && !vipMultiplierActive) {
            vipMultiplierActive = true;
        }

        // The countdown loop sets expansionMultiplierActive in its first step, which runs inside
        // StartCoroutine, so two calls in a row start only one loop.
        if (!expansionMultiplierActive) {
            StartCoroutine (reduceExpansionMultiplier ());
        }

        if (!expansionTweenActive) {
            expansionTweenActive = true;
            // Punches the header text: Y scale to 1.3 over 0.3 s and back again, two loops in
            // total.
            expansionMultiplierText.transform.DOScaleY(1.3f, 0.3f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { expansionTweenActive = false; });
        }
    }

    /// <summary>
    /// Display loop for the expansion boost. Once per second it shows the factor and the shorter of
    /// the bird and VIP times as mm:ss, so 90 s shows 01:30. It never decrements the counters;
    /// repeatEverySecond does that. If the bird timer has run out but VIP still runs, birdBoost
    /// drops to 1 and incomes are flagged for recalculation. When both timers are at 0 or below,
    /// the loop hides the text, resets both factors to 1 and flags incomes.
    /// </summary>
    public IEnumerator reduceExpansionMultiplier () {
        expansionMultiplierActive = true;

        int shortestTime = 0;

        while (expansionMultiplier > 0 || vipMultiplier > 0) {

            if (expansionMultiplier > 0) {
                // The comparisons are strict, so when both timers are equal neither branch assigns
                // and shortestTime keeps its value from the previous tick.
                if (vipMultiplier <= 0 || expansionMultiplier < vipMultiplier) {
                    shortestTime = expansionMultiplier;
                }
            } else if (birdBoost > 1) {
                birdBoost = 1;
                helper.updateAllIncome = true;
                researchMultiplierText.gameObject.SetActive (false);

                helper.researchRevamp.activateBirdResearchBoost ();
            }

            if (vipMultiplier > 0) {
                if (expansionMultiplier <= 0 || vipMultiplier < expansionMultiplier) {
                    shortestTime = vipMultiplier;
                }
            }

            expansionMultiplierText.text = "x" + expansionBoost + " for " + string.Format ("{0:00}:{1:00}", (int)(shortestTime / 60), shortestTime % 60);

            if (expansionMultiplier > 0 && helper.researchRevamp.bird_researchBoost) {
                // The research text uses the bird time alone, and its minutes are not zero-padded:
                // 125 s shows 2:05.
                researchMultiplierText.text = "x" + birdBoost + " for " + string.Format ("{0}:{1:00}", (int)(expansionMultiplier / 60), expansionMultiplier % 60);
            }

            yield return helper.opt_delay_1;
        }

        expansionMultiplierActive = false;
        expansionMultiplierText.gameObject.SetActive (false);

        expansionBoost = 1;
        birdBoost = 1;
        helper.updateAllIncome = true;

        // Hides the research text and calls activateBirdResearchBoost while birdBoost is already
        // back at 1.
        if (helper.researchRevamp.bird_researchBoost) {
            researchMultiplierText.gameObject.SetActive (false);

            helper.researchRevamp.activateBirdResearchBoost ();
        }
    }



    /// <summary>
    /// Rebuilds expansionBoost from 1 on each call, so repeated calls never compound. The bird
    /// boost contributes birds_modifier (default 2), and VIP multiplies in vip_modifier (default
    /// 1); for example 2 × 1.5 = 3, rounded to one decimal. When repeatEverySecond calls this after
    /// a timer ends, the expired side is skipped and the factor drops. The text is only ever shown
    /// here; hiding it is left to reduceExpansionMultiplier.
    /// </summary>
    private void recalculateExpansionMultiplier () {
        expansionBoost = 1f;

        if (expansionMultiplier > 0) {
            // birdBoost is refreshed only while the bird timer runs. After that timer ends, the
            // previous value stays until reduceExpansionMultiplier sets it to 1.
            birdBoost = PlayerPrefs.GetFloat ("birds_modifier", 2f);
            expansionBoost *= birdBoost;

            helper.questionManager.boost_setInfo("bird", "amount", birdBoost);
        }

        if (vipMultiplier > 0) {
            expansionBoost *= PlayerPrefs.GetFloat ("vip_modifier", 1f);

            helper.questionManager.boost_setInfo("vip", "amount", PlayerPrefs.GetFloat ("vip_modifier", 1f));
        }

        expansionBoost = (float)Math.Round (expansionBoost, 1);

        helper.updateAllIncome = true;

        if (expansionMultiplier > 0 || vipMultiplier > 0) {
            expansionMultiplierText.gameObject.SetActive (true);
        }

        // If the inventory dialog is open, its time entries are refreshed through a one-second
        // Invoke delay.
        if (helper.inventory.isOpenDialog) {
            helper.inventory.Invoke ("setTimeEntries", 1);
        }


    }



    /// <summary>
    /// Cash counterpart of startExpansionMultiplier: marks ad and VIP as active, recalculates
    /// cashBoost, starts the display loop if it is not running and punches the header text.
    /// </summary>
    public void startCashMultiplier () {
        print ("Start startCashMultiplier");

        if (cashMultiplier > 0 && !adMultiplierActive) {
            adMultiplierActive = true;
        }

        if (vipMultiplier > 0 && !vipMultiplierActive) {
            vipMultiplierActive = true;
        }

        recalculateCashMultiplier ();

        if (!cashMultiplierActive) {
            StartCoroutine (reduceCashMultiplier ());
        }

        if (!cashTweenActive) {
            cashTweenActive = true;
            cashMultiplierText.transform.DOScaleY(1.3f, 0.3f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { cashTweenActive = false; });
        }
    }

    /// <summary>
    /// Display loop for the cash boost. The inner loop does the per-second work: it shows cashBoost
    /// with the shorter of the ad and VIP times, gives boostCash the ad time, and calls
    /// openBoostTowerMenu when the ad time is at or below 79200 and that menu is visible. The loops
    /// end only when both counters are at 0 or below; then the boost resets to 1 and incomes are
    /// flagged.
    /// </summary>
    public IEnumerator reduceCashMultiplier () {
        print ("Start reduceCashMultiplier");

        cashMultiplierActive = true;

        while (cashMultiplier > 0 || vipMultiplier > 0) {

            string shortest = "";
            int shortestTime = 0;

            if (cashMultiplier > 0) {
                if (vipMultiplier <= 0 || cashMultiplier < vipMultiplier) {
                    shortest = "exp";
                    shortestTime = cashMultiplier;
                }
            }

            if (vipMultiplier > 0) {
                if (cashMultiplier <= 0 || vipMultiplier < cashMultiplier) {
                    shortest = "vip";
                    shortestTime = vipMultiplier;
                }
            }

            // Recalculated once on entry; later changes come from repeatEverySecond calling
            // recalculateCashMultiplier when a timer ends.
            recalculateCashMultiplier ();

            while( cashMultiplier > 0 || vipMultiplier > 0) {

                if (cashMultiplier > 0) {
                    if (vipMultiplier <= 0 || cashMultiplier < vipMultiplier) {
                        shortestTime = cashMultiplier;
                    }

                    boostCash.setRemaining (cashMultiplier);

                    if (cashMultiplier <= 79200 && boostCash.gameObject.activeSelf) {
                        boostCash.openBoostTowerMenu ();
                    }
                }

                if (vipMultiplier > 0) {
                    if (cashMultiplier <= 0 || vipMultiplier < cashMultiplier) {
                        shortestTime = vipMultiplier;
                    }
                }

                // An hour or more uses hh:mm:ss, so 3725 s shows 01:02:05; shorter times use
                // mm:ss, so 125 s shows 02:05.
                if (shortestTime >= 3600) {
                    cashMultiplierText.text = "x" + cashBoost + " for " + string.Format ("{0:00}:{1:00}:{2:00}", (int)(shortestTime / 3600), (int)(shortestTime % 3600 / 60), shortestTime % 60);
                } else {
                    cashMultiplierText.text = "x" + cashBoost + " for " + string.Format ("{0:00}:{1:00}", (int)(shortestTime % 3600 / 60), shortestTime % 60);
                }

                yield return helper.opt_delay_1;
            }
        }

        cashMultiplierActive = false;
        cashMultiplierText.gameObject.SetActive (false);

        cashBoost = 1;
        // With cashBoost already back at 1, openBoostTowerMenu is called again if that menu is
        // visible.
        if (boostCash.gameObject.activeSelf) {
            boostCash.openBoostTowerMenu ();
        }
        helper.updateAllIncome = true;
    }

    /// <summary>
    /// Same rebuild as recalculateExpansionMultiplier, for cash: boost_cash_multiplier (default 2)
    /// while the ad timer runs, times vip_modifier (default 1) while VIP runs, rounded to one
    /// decimal, so 2 × 1.25 gives 2.5. Incomes are flagged for recalculation on every call.
    /// </summary>
    public void recalculateCashMultiplier () {
        cashBoost = 1f;

        if (cashMultiplier > 0) {
            cashBoost *= PlayerPrefs.GetFloat ("boost_cash_multiplier", 2f);

            helper.questionManager.boost_setInfo("ad", "amount", PlayerPrefs.GetFloat ("boost_cash_multiplier", 2f));
        }

        if (vipMultiplier > 0) {
            cashBoost *= PlayerPrefs.GetFloat ("vip_modifier", 1f);

            helper.questionManager.boost_setInfo("vip", "amount", PlayerPrefs.GetFloat ("vip_modifier", 1f));
        }

        cashBoost = (float)Math.Round (cashBoost, 1);

        helper.updateAllIncome = true;

        if (cashMultiplier > 0 || vipMultiplier > 0) {
            cashMultiplierText.gameObject.SetActive (true);
        }

        if (helper.inventory.isOpenDialog) {
            helper.inventory.Invoke ("setTimeEntries", 1);
        }
    }









    /// <summary>
    /// The only place that counts down the three boost timers, one step per second. Each timer goes
    /// through its positive values to 0, and on the next tick from 0 to -1; that last step runs the
    /// expiry work once (clear the active flag, reopen an open boost dialog, recalculate the
    /// factor). So a 3 s boost reads 2, 1, 0, then -1 with expiry handling on the fourth tick. The
    /// loop also reloads any visible event reward dialog whose flag was raised.
    /// </summary>
    private IEnumerator repeatEverySecond() {

        print ("Start repeatEverySecond");

        while (true) {

            //cash multiplier
            if (cashMultiplier > 0) {
                cashMultiplier--;

                if (helper.questionManager.isOpenDialog_dollar) {
                    helper.questionManager.boost_setInfo("ad", "duration", cashMultiplier);
                }
            } else if (cashMultiplier == 0) {
                cashMultiplier--;
                adMultiplierActive = false;

                if (helper.questionManager.isOpenDialog_dollar) {
                    helper.questionManager.boost_openDialog("dollar");
                }

                recalculateCashMultiplier ();
            }

            //expansion multiplier
            if (expansionMultiplier > 0) {
                expansionMultiplier--;

                if (helper.questionManager.isOpenDialog_star) {
                    helper.questionManager.boost_setInfo("bird", "duration", expansionMultiplier);
                }
            } else if (expansionMultiplier == 0) {
                expansionMultiplier--;
                birdMultiplierActive = false;

                if (helper.questionManager.isOpenDialog_star) {
                    helper.questionManager.boost_openDialog("star");
                }

                recalculateExpansionMultiplier ();
            }

            //vip multiplier
            if (vipMultiplier > 0) {
                vipMultiplier--;

                // The VIP time goes to the info dialog when any boost dialog is open, and to the
                // inventory on every tick.
                if (helper.questionManager.isOpenDialog_any) {
                    helper.questionManager.boost_setInfo("vip", "duration", vipMultiplier);
                }

                helper.inventory.setVIP_time (vipMultiplier);
            } else if (vipMultiplier == 0) {
                // VIP affects both boosts, so its expiry reopens whichever boost dialog is open
                // and recalculates both factors.
                vipMultiplier--;
                vipMultiplierActive = false;

                if (helper.questionManager.isOpenDialog_dollar) {
                    helper.questionManager.boost_openDialog("dollar");
                }

                if (helper.questionManager.isOpenDialog_star) {
                    helper.questionManager.boost_openDialog("star");
                }

                helper.inventory.setVIP (false);

                recalculateExpansionMultiplier ();
                recalculateCashMultiplier ();
            }




            // Each event flag is cleared whether or not its dialog is visible, so only a dialog
            // that is open at that moment reloads.
            if (helper.updateEvent_easterEggs) {
                if (helper.dialogEastEggRewards.gameObject.activeSelf) {
                    helper.dialogEastEggRewards.reloadDialog ();
                }

                helper.updateEvent_easterEggs = false;
            }

            if (helper.updateEvent_bees) {
                if (helper.dialogBeeHoneyRewards.gameObject.activeSelf) {
                    helper.dialogBeeHoneyRewards.reloadDialog ();
                }

                helper.updateEvent_bees = false;
            }

            if (helper.updateEvent_icecreamScoops) {
                if (helper.dialogIceScoopRewards.gameObject.activeSelf) {
                    helper.dialogIceScoopRewards.reloadDialog ();
                }

                helper.updateEvent_icecreamScoops = false;
            }

            if (helper.updateEvent_halloweenSweets) {
                if (helper.dialogHalloweenRewards2.gameObject.activeSelf) {
                    helper.dialogHalloweenRewards2.reloadDialog ();
                }

                helper.updateEvent_halloweenSweets = false;
            }

            if (helper.updateEvent_christmasCookies) {
                if (helper.dialogChristmasCookieRewards.gameObject.activeSelf) {
                    helper.dialogChristmasCookieRewards.reloadDialog ();
                }

                helper.updateEvent_christmasCookies = false;
            }

            if (helper.updateEvent_loveLetters) {
                if (helper.dialogLoveLetterRewards.gameObject.activeSelf) {
                    helper.dialogLoveLetterRewards.reloadDialog ();
                }

                helper.updateEvent_loveLetters = false;
            }

            yield return helper.opt_delay_1;
        }
    }

    /// <summary>
    /// Saves through canvasManager.saveBeforeQuit every opt_delay_300, but only after startup is
    /// done and while ingame is false. The first check runs as soon as the loop starts.
    /// </summary>
    private IEnumerator repeatEveryFiveMinutes() {
        while (true) {
            print ("Coroutine repeatEveryFive");

            if (helper.startUpDone && !helper.ingame) {
                helper.canvasManager.saveBeforeQuit();
            }
            

            yield return helper.opt_delay_300;
        }
    }

    /// <summary>
    /// Every opt_delay_3 this loop folds the lifetime earnings collected by updateBuyButtons into
    /// the lifetime_balance preference. It also forwards pending leaderboard, achievement and
    /// outfit reward updates, then saves data and recalculates city buildings. Each pending item is
    /// a flag set elsewhere and cleared here once it has been sent, so several events within one
    /// interval cause a single upload.
    /// </summary>
    private IEnumerator repeatEveryThreeSeconds() {
        while (true) {

            // A negative pending amount is not added and stays pending; it is only printed.
            if (helper.prestige.dollarSumLifetime >= 0) {

                // The total is stored as a string, which keeps the full double that PlayerPrefs'
                // int and float cannot hold. It is parsed, added to, capped at 1e308 and written
                // back: a stored 500 plus 120 stores 620.
                double old = System.Convert.ToDouble(PlayerPrefs.GetString ("lifetime_balance", "0"));
                double new1 = old + helper.prestige.dollarSumLifetime;
                if(new1 > 1e+308) {
                    new1 = 1e+308;
                }

                PlayerPrefs.SetString ("lifetime_balance", new1.ToString());


                // The pending amount is reset after the write so no earning is added twice;
                // calculateInvestors then receives the new total.
                helper.prestige.dollarSumLifetime = 0;

                helper.prestige.calculateInvestors (new1);
            } else {
                print("#lifetime# ====== helper.prestige.dollarSumLifetime = " + helper.prestige.dollarSumLifetime);
            }

            if (helper.googleManager.bird_clicked) {
                int score = PlayerPrefs.GetInt ("statistics_birdsClicked", 0);
                helper.googleManager.leaderboard_setScore ("birds", score);
                helper.googleManager.achievement_birds_scare ();
                helper.googleManager.bird_clicked = false;

                helper.dialogOutfit.checkForReward("birds", score);
            }

            if (helper.googleManager.floor10_upgraded) {
                helper.googleManager.leaderboard_setScore ("floor", (int)PlayerPrefs.GetFloat ("rev_level_10_level", 0));
                helper.googleManager.floor10_upgraded = false;
            }

            if (helper.googleManager.base10_upgraded) {
                helper.googleManager.leaderboard_setScore ("base", (int)PlayerPrefs.GetFloat ("rev_basement_10_level", 0));
                helper.googleManager.base10_upgraded = false;
            }

            if (helper.googleManager.belongings_bought) {
                helper.googleManager.achievement_belongings_count ();
                helper.googleManager.belongings_bought = false;
            }

            if (helper.googleManager.pumpkin_clicked) {
                helper.googleManager.leaderboard_setScore ("pumpkins", PlayerPrefs.GetInt ("event_halloween_pumpkinsKilled_lifetime", 0));
                helper.googleManager.pumpkin_clicked = false;
            }

            if (helper.googleManager.present_clicked) {
                helper.googleManager.leaderboard_setScore ("presents", PlayerPrefs.GetInt ("event_presentsOpened_lifetime", 0));
                helper.googleManager.present_clicked = false;
            }

            // achievement_money is called on every pass while ach_money is below 6.
            if (helper.googleManager.ach_money < 6) {
                helper.googleManager.achievement_money ();
            }

            if(helper.googleManager.speedups_clicked) {
                int score = PlayerPrefs.GetInt("statistics_speedUps", 0);
                helper.dialogOutfit.checkForReward("speedy", score);
                helper.googleManager.speedups_clicked = false;
            }


            helper.dataManager.saveData();

            helper.cityMap.buildings_calculate();

            yield return helper.opt_delay_3;
        }
    }

    /// <summary>
    /// Every opt_delay_30 this loop shows a random quote and checks the connection when not ingame,
    /// and always adds the seconds played since the last pass to playtime_all. playtime_startTime
    /// is first reset to the current session time, because realtimeSinceStartup starts from zero on
    /// each launch.
    /// </summary>
    private IEnumerator repeatEveryThirtySeconds() {

        PlayerPrefs.SetInt ("playtime_startTime", (int)Time.realtimeSinceStartup);
        while (true) {

            if (!helper.ingame) {
                helper.quoteManager.showRandomQuote ();
            }

            if(!helper.ingame) {
                helper.checkInternetConnection();
            }

            float timeEnd = Time.realtimeSinceStartup;
            // Whole seconds since the last mark: a mark of 100 and a current time of 130.7 give
            // (int)130.7 - 100 = 30. A negative result becomes 0, and the mark moves to 130.
            int duration = (int)timeEnd - PlayerPrefs.GetInt ("playtime_startTime", 0);
            if (duration < 0) {
                duration = 0;
            }
            int playtime_all = PlayerPrefs.GetInt ("playtime_all", 0);
            // A negative stored total is treated as 0 before the new seconds are added.
            if (playtime_all < 0) {
                playtime_all = 0;
            }
            PlayerPrefs.SetInt ("playtime_all", playtime_all + duration);
            PlayerPrefs.SetInt ("playtime_startTime", (int)timeEnd);


            yield return helper.opt_delay_30;
        }
    }

    /// <summary>
    /// Restores the boost timers saved by OnApplicationQuit and restarts the display loops; VIP is
    /// read first so both start calls see it. A positive boost_ad_counter alone also calls
    /// startCashMultiplier; with no running timer, cashBoost stays 1 and the display loop ends at
    /// once, flagging incomes.
    /// </summary>
    public void restartBoosts() {
        print ("restartBoosts");
        vipMultiplier = PlayerPrefs.GetInt ("boost_vip_time", 0);
        cashMultiplier = PlayerPrefs.GetInt ("boost_cash_time", 0);

        if (cashMultiplier > 0 || vipMultiplier > 0) {
            startCashMultiplier ();
        } else if (PlayerPrefs.GetInt ("boost_ad_counter", 0) > 0) {
            startCashMultiplier ();
        }

        expansionMultiplier = PlayerPrefs.GetInt ("boost_expansion_time", 0);
        if (expansionMultiplier > 0 || vipMultiplier > 0) {
            startExpansionMultiplier ();
        }
    }


















    /// <summary>
    /// Pausing (for example when a mobile app goes to the background) writes the same timers as
    /// quitting; resuming does nothing here.
    /// </summary>
    void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus) {
            OnApplicationQuit ();
        }
    }

    /// <summary>
    /// Stores the seconds left on each boost, including the idle -1. restartBoosts treats -1 as not
    /// running because it only checks for values above 0.
    /// </summary>
    public void OnApplicationQuit () {
        print ("============== CoroutineManager QUIT =============");


        PlayerPrefs.SetInt ("boost_cash_time", cashMultiplier);
        PlayerPrefs.SetInt ("boost_expansion_time", expansionMultiplier);
        PlayerPrefs.SetInt ("boost_vip_time", vipMultiplier);
    }
    
    
    
    
    /// <summary>
    /// Starts a research entry's progress loop and its click-averaging loop together on this
    /// component.
    /// </summary>
    public void startCoroutine_researchEntry_reduceTime (IEnumerator coroutine, IEnumerator coroutine2) {
        StartCoroutine (coroutine);
        StartCoroutine (coroutine2);
    }

    /// <summary>
    /// Both instances must be the ones passed to the start wrapper, because StopCoroutine matches
    /// by IEnumerator object.
    /// </summary>
    public void stopCoroutine_researchEntry_reduceTime (IEnumerator coroutine, IEnumerator coroutine2) {
        StopCoroutine (coroutine);
        StopCoroutine (coroutine2);
    }

    /// <summary>
    /// Research progress loop. Each second it subtracts activeOutput from ideasLeft and updates the
    /// progress display. When fewer than one idea remains, it clamps ideasLeft to 0, updates again
    /// and calls giveReward. It never exits on its own; the caller stops it through
    /// stopCoroutine_researchEntry_reduceTime.
    /// </summary>
    public IEnumerator researchEntry_reduceTime (ResearchEntryRevamp entry) {
        float delay = 1f;

        while (true) {
            entry.ideasLeft -= entry.activeOutput;
            entry.setProgressData();
            
            if(entry.ideasLeft < 1) {
                entry.ideasLeft = 0;
                entry.setProgressData();

                entry.giveReward();
            }

            if (delay == 1f) {
                yield return helper.opt_delay_1;
            } else {
                yield return new WaitForSeconds (delay);
            }
        }
    }

    /// <summary>
    /// Click-to-speed logic like the tower version, except that reaching level zero does not
    /// recompute income, and each capped click count is printed.
    /// </summary>
    public IEnumerator researchEntry_calculateAverageClick (ResearchEntryRevamp entry) {
        float delay = 1f;

        while (true) {
            if (delay == 1f) {
                yield return helper.opt_delay_1;
            } else {
                yield return new WaitForSeconds (delay);
            }

            if (entry.averageClicks > 0) {
                delay = 1;
                entry.averageClicks = Math.Min (7, entry.averageClicks);

                print ("averageClicks = " + entry.averageClicks);

                if (entry.averageClicks >= entry.clickedPortrait) {
                    entry.clickedPortrait = entry.averageClicks;
                } else {
                    entry.clickedPortrait -= 1;
                }
                entry.averageClicks = 0;
            } else if (entry.clickedPortrait > 0) {
                delay = 1f / entry.clickedPortrait;

                entry.clickedPortrait -= 1;
            }
        }
    }






    /// <summary>
    /// Regenerates speed-up points: one point every speedUp_regeneration_speed seconds (default 2)
    /// until speedUp_max_number (default 100) is reached. Both preferences are read once when the
    /// coroutine starts, so later changes apply only after it restarts. The starting count comes
    /// from speedUp_current_number and falls back to the maximum.
    /// </summary>
    public IEnumerator increaseSpeedUpPoints () {
        int limit = PlayerPrefs.GetInt ("speedUp_max_number", 100);

        float reg = PlayerPrefs.GetFloat ("speedUp_regeneration_speed", 2f);

        WaitForSeconds opt_delay_reg = new WaitForSeconds (reg);

        helper.speedUpManager.number = PlayerPrefs.GetInt ("speedUp_current_number", PlayerPrefs.GetInt ("speedUp_max_number", 100));

        while (true) {
            if (helper.speedUpManager.getNumber () < limit) {
                helper.speedUpManager.increaseNumber (1);
            }

            yield return opt_delay_reg;
        }
    }

    public void startCoroutine_blueprintEntry2_reduceTime (IEnumerator coroutine) {
        StartCoroutine (coroutine);
    }

    public void stopCoroutine_blueprintEntry2_reduceTime (IEnumerator coroutine) {
        StopCoroutine (coroutine);
    }

    /// <summary>
    /// Calls entry.reduceTime once a second until the caller stops it through
    /// stopCoroutine_blueprintEntry2_reduceTime.
    /// </summary>
    public IEnumerator blueprintEntry2_reduceTime (BlueprintEntry2 entry) {
        while (true) {
            entry.reduceTime();

            yield return helper.opt_delay_1;
        }
    }



    public void startCoroutine_blueprintEntry_reduceTime (IEnumerator coroutine) {
        StartCoroutine (coroutine);
    }

    public void stopCoroutine_blueprintEntry_reduceTime (IEnumerator coroutine) {
        StopCoroutine (coroutine);
    }

    /// <summary>
    /// Calls entry.reduceTime once a second until the caller stops it through
    /// stopCoroutine_blueprintEntry_reduceTime.
    /// </summary>
    public IEnumerator blueprintEntry_reduceTime (BlueprintEntry entry) {
        while (true) {
            entry.reduceTime();

            yield return helper.opt_delay_1;
        }
    }



    public void startCoroutine_task_reduceTime_running (IEnumerator coroutine) {
        StartCoroutine (coroutine);
    }

    public void stopCoroutine_task_reduceTime_running (IEnumerator coroutine) {
        if (coroutine != null) {
            StopCoroutine (coroutine);
        }
    }

    /// <summary>
    /// Ticks the running task's timer once a second through reduceTime_running while time is left,
    /// then calls timeUp_running once. If no time is left at the start, timeUp_running runs
    /// immediately inside StartCoroutine, because the loop never yields.
    /// </summary>
    public IEnumerator task_reduceTime_running () {
        while (helper.taskManagerReal.task_timeLeft_running > 0) {
            helper.taskManagerReal.reduceTime_running ();

            yield return helper.opt_delay_1;
        }

        helper.taskManagerReal.timeUp_running ();
    }



    public void startCoroutine_task_reduceTime_waiting (IEnumerator coroutine) {
        StartCoroutine (coroutine);
    }

    public void stopCoroutine_task_reduceTime_waiting (IEnumerator coroutine) {
        if (coroutine != null) {
            StopCoroutine (coroutine);
        }
    }

    /// <summary>
    /// Same countdown as task_reduceTime_running, for the waiting phase, ending with
    /// timeUp_waiting.
    /// </summary>
    public IEnumerator task_reduceTime_waiting () {
        while (helper.taskManagerReal.task_timeLeft_waiting > 0) {
            helper.taskManagerReal.reduceTime_waiting(); 

            yield return helper.opt_delay_1;
        }

        helper.taskManagerReal.timeUp_waiting();
    }



    public void startCoroutine_task_reduceTime_ready (IEnumerator coroutine) {
        StartCoroutine (coroutine);
    }

    public void stopCoroutine_task_reduceTime_ready (IEnumerator coroutine) {
        if (coroutine != null) {
            StopCoroutine (coroutine);
        }
    }

    /// <summary>
    /// Same countdown for the ready phase, ending with timeUp_ready.
    /// </summary>
    public IEnumerator task_reduceTime_ready () {
        while (helper.taskManagerReal.task_timeLeft_ready > 0) {
            helper.taskManagerReal.reduceTime_ready ();

            yield return helper.opt_delay_1;
        }

        helper.taskManagerReal.timeUp_ready ();
    }



    /// <summary>
    /// No handle to the charging loop is kept, so it can only be stopped by stopping all coroutines
    /// on this component.
    /// </summary>
    public void startCoroutine_charger_reduceTime () {
        StartCoroutine (charger_reduceTime_charging ());
    }

    /// <summary>
    /// Checks the turbo charger preference first, then calls reduceTime_charging once per second,
    /// or every 1/birdBoost seconds while the turbo charger is on, so birdBoost 2 gives 0.5 s.
    /// After the bird boost ends, birdBoost is 1, so the rate falls back to once a second even
    /// though the flag stays set.
    /// </summary>
    public IEnumerator charger_reduceTime_charging () {
        activateBirdChargerBoost ();

        while (true) {
            helper.charger.reduceTime_charging ();

            if (bird_turboCharger) {
                yield return new WaitForSeconds (1f / birdBoost);
            } else {
                yield return helper.opt_delay_1;
            }
        }
    }

    public void startCoroutine_charger_reduceTime_running () {
        StartCoroutine (charger_reduceTime_running ());
    }

    /// <summary>
    /// Calls reduceTime_running on the charger once a second, with no exit condition of its own.
    /// </summary>
    public IEnumerator charger_reduceTime_running () {
        while (true) {
            helper.charger.reduceTime_running ();

            yield return helper.opt_delay_1;
        }
    }



    /// <summary>
    /// Only ever sets the flag; a stored 0 leaves an earlier true in place.
    /// </summary>
    public void activateBirdChargerBoost() {

		if (PlayerPrefs.GetInt ("birds_turboCharger", 0) == 1) {
			bird_turboCharger = true;
		}
    }







    public void startCoroutine_promotion (IEnumerator coroutine) {
        StartCoroutine (coroutine);
    }

    public void stopCoroutine_promotion (IEnumerator coroutine) {
        StopCoroutine (coroutine);
    }

    /// <summary>
    /// Promotion timer: reduceTime runs on each tick. While promo_status is 0 and the
    /// promo-material bonus is on, ticks come every 1/birdBoost seconds; otherwise every second.
    /// </summary>
    public IEnumerator promotion (PromoEntry entry) {
        activateBirdPromoBoost();

        while (true) {
            entry.reduceTime();

            if(entry.promo_status == 0 && bird_promoMaterial) {
                yield return new WaitForSeconds (1f / birdBoost);
            } else {
                yield return helper.opt_delay_1;
            }
        }
    }



    public void activateBirdPromoBoost() {

        if (PlayerPrefs.GetInt ("birds_promoMaterial", 0) == 1) {
            bird_promoMaterial = true;
        }
    }



    public void startCoroutine_promotionAfterOffline (IEnumerator coroutine) {
        StartCoroutine (coroutine);
    }

    /// <summary>
    /// Applies offline promotion progress only after the welcome reward has been claimed. The loop
    /// waits 1.1 s, polls helper.claimedWelcomeReward every 0.1 s, then waits 6 s more before
    /// setPromoAfterOffline, so at least 7.1 s pass. If the reward is never claimed, it keeps
    /// polling indefinitely.
    /// </summary>
    public IEnumerator promotionAfterOffline (PromoEntry entry) {
        if (entry.p) {
            print ("#promoOff# promotionAfterOffline 1");
        }
        yield return new WaitForSeconds (1.1f);

        if (entry.p) {
            print ("#promoOff# promotionAfterOffline 2 " + helper.claimedWelcomeReward);
        }
        while(!helper.claimedWelcomeReward) {
            yield return new WaitForSeconds(0.1f);
        }
        if (entry.p) {
            print ("#promoOff# promotionAfterOffline 3 " + helper.claimedWelcomeReward);
        }
        yield return new WaitForSeconds (6f);

        if (entry.p) {
            print ("#promoOff# promotionAfterOffline 4");
        }

        entry.setPromoAfterOffline ();

        if (entry.p) {
            print ("#promoOff# promotionAfterOffline 5");
        }
    }
}
