/*
 * Requests a rewarded ad for a named reward and grants that reward either when the ad completes
 * or, if ads are off or a stored skip count is positive, right away without an ad. showRewardedAd
 * stores the reward key in adReward, and the completion handler reads it later, so only the most
 * recent request's key is honoured. If no ad is ready, a coroutine shows a waiting dialog and
 * polls for about ten seconds, showing the ad once it loads; cancelWait stops that polling. Event
 * handlers are attached in OnEnable and detached in OnDisable, and every completed or skipped ad
 * triggers loading of the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class AdsManager : MonoBehaviour
{
    public Helper2 helper;

    public GameObject waitingDialog;
    public Text text_info;
    public Text text_waitingTime;

    /// <summary>
    /// Holds the running cr_wait coroutine, or null when none runs; it guards against starting a
    /// second wait and lets cancelWait stop the current one.
    /// </summary>
    IEnumerator coroutineWait;

    public bool showAds = true;

    /// <summary>
    /// Reward key of the latest request, read by both the instant-grant branch and the completion
    /// handler.
    /// </summary>
    private string adReward = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        // Starts loading early so the first request may find an ad already ready.
        Advertising.LoadRewardedAd();
    }

    public void showRewardedAd(string reward)
    {
        adReward = reward;
        int adSkips = PlayerPrefs.GetInt("adskips", 0);

        // An ad is shown only when ads are on and either no skips remain or the "settings_adSkips"
        // setting is 1, which forces ads even with skips left; e.g. adskips 3 with the setting 0
        // goes to the else branch, leaving 2 skips and granting the reward at once.
        if (showAds && (adSkips <= 0 || PlayerPrefs.GetInt("settings_adSkips", 0) == 1) )
        {
            bool adIsReady = Advertising.IsRewardedAdReady();
            helper.addDebugPrint("showRewardedAd isReady = " + adIsReady);
            if (adIsReady)
            {
                Advertising.ShowRewardedAd();
                helper.analytics.logEvent_statistics("ad", "started", adReward);
            }
            else
            {
                // A repeated request while waiting does not start a second coroutine, but the load
                // below is still retried.
                if(coroutineWait == null)
                {
                    coroutineWait = cr_wait();
                    StartCoroutine(coroutineWait);
                }
                Advertising.LoadRewardedAd();
            }

        }
        else 
        {
            // When ads are off, the reward is granted without using up a skip.
            if (showAds && adSkips > 0)
            {
                PlayerPrefs.SetInt("adskips", adSkips - 1);
                helper.analytics.logEvent_statistics("ad", "skipped", adReward);
            }

            // Keys not matched below grant nothing.
            if (adReward == "boostTower")
            {
                helper.boostCashManager.activateBoostTower();
            }
            else if (adReward == "skipTaskWaiting")
            {
                helper.taskManagerReal.skipWaiting();
            }
            else if (adReward == "genericParty")
            {
                // The party value is 150 when party_boost is 2 and 100 for any other value.
                if (helper.eventData.party_boost == 2)
                {
                    helper.eventData.startParty(150);
                }
                else
                {
                    helper.eventData.startParty(100);
                }
            }
            else if (adReward == "doubleUp")
            {
                helper.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>().claimReward_doubleUp();
            }
            else if (adReward == "easterDoubleUp")
            {
                helper.dialogEastEggRewards.clickable_collectPresent(2);
            }
            else if (adReward == "beeDoubleUp")
            {
                helper.dialogBeeHoneyRewards.clickable_collectPresent(2);
            }
            else if (adReward == "beeDoubleUp2")
            {
                helper.dialogBeeHoneyRewards.clickable_jarClaim(2);
            }
            else if (adReward == "iceDoubleUp")
            {
                helper.dialogIceScoopRewards.clickable_collectPresent(2);
            }
            else if (adReward == "iceToppings")
            {
                helper.dialogIceScoopRewards.toppings_getMoreToppings("ad");
            }
            else if (adReward == "halloweenDoubleUp")
            {
                helper.dialogHalloweenRewards2.clickable_collectPresent(2);
            }
            else if (adReward == "christmasDoubleUp")
            {
                helper.dialogChristmasCookieRewards.clickable_collectPresent(2);
            }
            else if (adReward == "christmasDoubleUp2")
            {
                helper.dialogChristmasCookieRewards.clickable_jarClaim(2);
            }
            else if (adReward == "loveDoubleUp")
            {
                helper.dialogLoveLetterRewards.clickable_collectPresent(2);
            }
            else if (adReward == "randomEventDoubleUp")
            {
                helper.eventManager.clickButton(2);
            }
            else if (adReward == "janineDoubleUp")
            {
                helper.dialogJanine.clickable_collectPresent(2);
            }
            else if (adReward == "janineQuestion")
            {
                helper.dialogJanine.go_aDialog.GetComponent<Janine_QuestionDialog>().useSecondChance();
            }

        }

    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled manager from granting
    /// rewards.
    /// </summary>
    private void OnEnable()
    {
        Advertising.RewardedAdSkipped += AdManager_RewardedAdSkipped;
        Advertising.RewardedAdCompleted += AdManager_RewardedAdCompleted;
    }

    private void OnDisable()
    {
        Advertising.RewardedAdSkipped -= AdManager_RewardedAdSkipped;
        Advertising.RewardedAdCompleted -= AdManager_RewardedAdCompleted;
    }

    /// <summary>
    /// The reward is chosen from adReward, so a newer showRewardedAd call before completion changes
    /// which reward this grants.
    /// </summary>
    void AdManager_RewardedAdCompleted(RewardedAdNetwork arg1, AdLocation arg2)
    {
        helper.addDebugPrint("AdManager_RewardedAdCompleted");

        if (adReward == "boostTower")
        {
            helper.boostCashManager.activateBoostTower();
        }
        else if (adReward == "skipTaskWaiting")
        {
            helper.taskManagerReal.skipWaiting();
        }
        else if (adReward == "genericParty")
        {
            if (helper.eventData.party_boost == 2)
            {
                helper.eventData.startParty(150);
            }
            else
            {
                helper.eventData.startParty(100);
            }
        }
        else if (adReward == "doubleUp")
        {
            helper.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>().claimReward_doubleUp();
        }
        else if (adReward == "easterDoubleUp")
        {
            helper.dialogEastEggRewards.clickable_collectPresent(2);
        }
        else if (adReward == "beeDoubleUp")
        {
            helper.dialogBeeHoneyRewards.clickable_collectPresent(2);
        }
        else if (adReward == "beeDoubleUp2")
        {
            helper.dialogBeeHoneyRewards.clickable_jarClaim(2);
        }
        else if (adReward == "iceDoubleUp")
        {
            helper.dialogIceScoopRewards.clickable_collectPresent(2);
        }
        else if (adReward == "iceToppings")
        {
            helper.dialogIceScoopRewards.toppings_getMoreToppings("ad");
        }
        else if (adReward == "halloweenDoubleUp")
        {
            helper.dialogHalloweenRewards2.clickable_collectPresent(2);
        }
        else if (adReward == "christmasDoubleUp")
        {
            helper.dialogChristmasCookieRewards.clickable_collectPresent(2);
        }
        else if (adReward == "christmasDoubleUp2")
        {
            helper.dialogChristmasCookieRewards.clickable_jarClaim(2);
        }
        else if (adReward == "loveDoubleUp")
        {
            helper.dialogLoveLetterRewards.clickable_collectPresent(2);
        }
        else if (adReward == "randomEventDoubleUp")
        {
            helper.eventManager.clickButton(2);
        }
        else if (adReward == "janineDoubleUp")
        {
            helper.dialogJanine.clickable_collectPresent(2);
        }
        else if (adReward == "janineQuestion")
        {
            helper.dialogJanine.go_aDialog.GetComponent<Janine_QuestionDialog>().useSecondChance();
        }

        // Loads the next ad so a later request is more likely to find one ready.
        Advertising.LoadRewardedAd();
        helper.analytics.logEvent_statistics("ad", "completed", adReward);
    }

    /// <summary>
    /// A skipped ad grants nothing; it only reloads.
    /// </summary>
    void AdManager_RewardedAdSkipped(RewardedAdNetwork arg1, AdLocation arg2)
    {
        helper.addDebugPrint("AdManager_RewardedAdSkipped");
        Advertising.LoadRewardedAd();
    }

    /// <summary>
    /// Shows a countdown dialog while polling for a ready ad, then either shows it or reports
    /// failure and closes the dialog.
    /// </summary>
    IEnumerator cr_wait()
    {
        print("Start Coroutine cr_wait()");

        bool wait = true;
        int waiting = 0;
        int waitTime = 10;

        waitingDialog.SetActive(true);
        text_waitingTime.text = waitTime.ToString();
        text_info.text = "Your ad is still loading.\nPlease give me some seconds.";

        // Each pass waits 0.2 s and adds 2, so the loop runs 50 passes, about 10 seconds, before
        // giving up.
        while (wait && waiting < 100)
        {
            yield return new WaitForSeconds(0.2f);
            waiting += 2;
            bool isReady = Advertising.IsRewardedAdReady();
            // The ad is shown directly here, without the "started" analytics event that
            // showRewardedAd logs.
            if (isReady == true)
            {
                wait = false;
                waitingDialog.SetActive(false);
                Advertising.ShowRewardedAd();
                // Cleared so a later request can start a fresh wait.
                coroutineWait = null;
                yield break;
            }
            // Every fifth pass (one second) the displayed countdown drops by one, going from 10 to
            // 0 over the full wait.
            if (waiting % 10 == 0)
            {
                waitTime--;
                text_waitingTime.text = waitTime.ToString();
            }
        }

        // After the timeout the dialog stays up for 1 s, then shows the failure text for 3 s
        // before closing.
        yield return new WaitForSeconds(1f);

        text_info.text = "I am sorry Sir. We currently have no ads. Please try again later.";
        helper.analytics.logEvent_statistics("ad", "loading", "failed");

        yield return new WaitForSeconds(3f);
        waitingDialog.SetActive(false);
        coroutineWait = null;
        yield break;

    }

    /// <summary>
    /// Can be called with no wait running; it still hides the dialog and logs a cancel event.
    /// </summary>
    public void cancelWait()
    {
        if (coroutineWait != null)
        {
            StopCoroutine(coroutineWait);
        }
        waitingDialog.SetActive(false);

        coroutineWait = null;
        helper.analytics.logEvent_statistics("ad", "loading", "canceled");
    }

    IEnumerator checkInternetConnection(System.Action<bool> action) //check internet connection
    {
        WWW www = new WWW("http://google.com"); //wanne check if we are able to connect with google - if yes - internet connection is on
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }

    /// <summary>
    /// While showAds is false, every request grants its reward immediately without an ad or skip
    /// use.
    /// </summary>
    public void changeShowAds()
    {
        showAds = !showAds;
    }
}
