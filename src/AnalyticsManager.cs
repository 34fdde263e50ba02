/*
 * Sends gameplay, purchase and progress events to Firebase Analytics and applies Firebase Remote
 * Config values to the game. Every log method tags its event with the device identifier read in
 * Awake and echoes it through helper.addDebugPrint, and most return early when enableLogging is
 * false. The composite loggers join non-empty parts with underscores and cap the name with
 * shorten, while the building statistics methods turn a count into a range bucket. On Start,
 * remoteConfig_start registers defaults, then getRemoteConfig fetches through fetch and pushes the
 * values into helper, its shopManager and the version dialog. fetchVersionOnly repeats just the
 * version check.
 */
using System.Collections.Generic;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Threading;         // To get access to the Threading library
using System.Threading.Tasks;   // To get access to Task

public class AnalyticsManager : MonoBehaviour
{
  /// <summary>
  /// Shared hub used for debug output and as the target of remote-config results: flags such as
  /// betaActive and halloweenTime are written to it, and its shopManager and event dialogs are
  /// called from the fetch callback.
  /// </summary>
  public Helper2 helper;
  /// <summary>
  /// Device identifier sent as the user_id parameter of every event; it stays null until Awake
  /// runs.
  /// </summary>
  string user_id;
  /// <summary>
  /// Set only after fetchVersionOnly has shown the new-version dialog; once true, later
  /// fetchVersionOnly calls do nothing. getRemoteConfig neither reads nor sets it.
  /// </summary>
  bool sawVersion;
  public GameObject dialog_newAppVersion;
  /// <summary>
  /// Gate checked first by most log methods; the five logEvent_statistics_building methods send
  /// regardless of it.
  /// </summary>
  bool enableLogging = true;

  void Awake()
  {
    // Read in Awake so the identifier is already set when Start or any other component's calls log
    // an event.
    user_id = SystemInfo.deviceUniqueIdentifier;
  }

  public void logEvent_count_returnToApp()
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_returnToApp");

    // Events with no extra data send only the user_id parameter.
    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "count_returnToApp",
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_count_prestiges()
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_countPrestiges");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "count_prestiges",
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  /// <summary>
  /// Reports a change of gold as a Firebase earn or spend virtual-currency event, choosing by the
  /// sign of diff and always sending its magnitude.
  /// </summary>
  public void logEvent_gold(string kind, double diff)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_gold with " + kind + " / " + diff);

    bool earn = true;
    // Example: diff -250 sends EventSpendVirtualCurrency with value 250, while diff 0 counts as
    // earning and sends value 0.
    if (diff < 0)
    {
      earn = false;
      diff *= -1;
    }
    // One parameter array serves both event types; kind carries the source of the change.
    Firebase.Analytics.Parameter[] data = {
        new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterVirtualCurrencyName,  "Gold"),
        new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterValue,  diff),
        new Firebase.Analytics.Parameter("kind", kind),
        new Firebase.Analytics.Parameter("user_id", user_id)
      };
    if (earn)
    {
      Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventEarnVirtualCurrency, data);
    }
    else
    {
      Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventSpendVirtualCurrency, data);
    }
  }

  /// <summary>
  /// The clicked and bought offer methods send a fixed event name plus the count parameter; count
  /// is passed through unchanged, including zero or negative values.
  /// </summary>
  public void logEvent_clicked_goldenOffer(int count)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_clicked_goldenOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "clicked_goldenOffer",
      new Firebase.Analytics.Parameter("count", count),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_bought_goldenOffer(int count)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_goldenOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_goldenOffer",
      new Firebase.Analytics.Parameter("count", count),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_clicked_spinOffer(int count)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_clicked_spinOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "clicked_spinOffer",
      new Firebase.Analytics.Parameter("count", count),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_bought_spinOffer(int count)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_spinOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_spinOffer",
      new Firebase.Analytics.Parameter("count", count),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_clicked_adskipsOffer(int count)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_clicked_adskipsOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "clicked_adskipsOffer",
      new Firebase.Analytics.Parameter("count", count),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_bought_adskipsOffer(int count)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_adskipsOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_adskipsOffer",
      new Firebase.Analytics.Parameter("count", count),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  /// <summary>
  /// Special offer events carry the offer kind string in place of a count.
  /// </summary>
  public void logEvent_clicked_specialOffer(string kind)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_clicked_specialOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "clicked_specialOffer",
      new Firebase.Analytics.Parameter("kind", kind),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_bought_specialOffer(string kind)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_specialOffer");

    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_specialOffer",
      new Firebase.Analytics.Parameter("kind", kind),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  /// <summary>
  /// Permanent-citizen events carry user_id alone.
  /// </summary>
  public void logEvent_clicked_permanentCitizens()
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_clicked_permanentCitizens");
    
    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "clicked_permanentCitizens",
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_bought_permanentCitizens()
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_permanentCitizens");
    
    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_permanentCitizens",
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  /// <summary>
  /// Purchases of birds, time savers and shuffle unlocks follow the same kind-plus-user_id pattern
  /// under their own fixed event names.
  /// </summary>
  public void logEvent_bought_bird(string kind)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_bird");
    
    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_bird",
      new Firebase.Analytics.Parameter("kind", kind),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_bought_timeSaver(string kind)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_timeSaver");
    
    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_timeSaver",
      new Firebase.Analytics.Parameter("kind", kind),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  public void logEvent_bought_shuffleUnlock(string kind)
  {
    if (!enableLogging) return;

    helper.addDebugPrint("#analytics# logEvent_bought_shuffleUnlock");
    
    Firebase.Analytics.FirebaseAnalytics.LogEvent(
      "bought_shuffleUnlock",
      new Firebase.Analytics.Parameter("kind", kind),
      new Firebase.Analytics.Parameter("user_id", user_id)
    );
  }

  /// <summary>
  /// Overload told apart from the numeric logEvent_gold by its two string parameters; category and
  /// kind go into the event name itself, not into parameters.
  /// </summary>
  public void logEvent_gold(string category, string kind)
  {
    if (!enableLogging) return;
    
    string action = "g_bought";

    // Empty parts are skipped, so category "shop" with kind "" gives g_bought_shop; a null part is
    // not equal to string.Empty and appends a bare underscore.
    if (category != string.Empty)
      action += "_" + category;
    if (kind != string.Empty)
      action += "_" + kind;

    // Names longer than 40 characters are cut by shorten before sending.
    action = shorten(action);

    helper.addDebugPrint("#analytics# logEvent: " + action);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Builds m_&lt;action&gt;_&lt;category&gt;_&lt;kind&gt; from the non-empty parts; for example
  /// ("buy", "", "x") gives m_buy_x.
  /// </summary>
  public void logEvent_money(string action, string category, string kind)
  {
    if (!enableLogging) return;
    
    string action2 = "m";

    if (action != string.Empty)
      action2 += "_" + action;
    if (category != string.Empty)
      action2 += "_" + category;
    if (kind != string.Empty)
      action2 += "_" + kind;

    action2 = shorten(action2);

    helper.addDebugPrint("#analytics# logEvent: " + action2);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action2,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Same naming scheme with the prefix stats; setAnalytics_buttonClicks also routes through here.
  /// </summary>
  public void logEvent_statistics(string action, string category, string kind)
  {
    if (!enableLogging) return;

    string action2 = "stats";

    if (action != string.Empty)
      action2 += "_" + action;
    if (category != string.Empty)
      action2 += "_" + category;
    if (kind != string.Empty)
      action2 += "_" + kind;

    action2 = shorten(action2);

    helper.addDebugPrint("#analytics# logEvent: " + action2);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action2,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Maps a building count to a fixed range so only a bounded set of event names is produced, then
  /// sends stats_building_&lt;range&gt;.
  /// </summary>
  public void logEvent_statistics_building(int count)
  {
    string kindName = string.Empty;

    // The branches cover every int: anything up to 10, including zero or negatives, falls into
    // 000_10, and 301 or more into 301_999. Example: 57 fails the earlier checks and yields
    // stats_building_051_60. Ranges widen to 20 above 100 and to 50 above 200.
    if (count <= 10)
      kindName = "000_10";
    else if (count >= 11 && count <= 20)
      kindName = "011_20";
    else if (count >= 21 && count <= 30)
      kindName = "021_30";
    else if (count >= 31 && count <= 40)
      kindName = "031_40";
    else if (count >= 41 && count <= 50)
      kindName = "041_50";
    else if (count >= 51 && count <= 60)
      kindName = "051_60";
    else if (count >= 61 && count <= 70)
      kindName = "061_70";
    else if (count >= 71 && count <= 80)
      kindName = "071_80";
    else if (count >= 81 && count <= 90)
      kindName = "081_90";
    else if (count >= 91 && count <= 100)
      kindName = "091_100";
    else if (count >= 101 && count <= 120)
      kindName = "101_120";
    else if (count >= 121 && count <= 140)
      kindName = "121_140";
    else if (count >= 141 && count <= 160)
      kindName = "141_160";
    else if (count >= 161 && count <= 180)
      kindName = "161_180";
    else if (count >= 181 && count <= 200)
      kindName = "181_200";
    else if (count >= 201 && count <= 250)
      kindName = "201_250";
    else if (count >= 251 && count <= 300)
      kindName = "251_300";
    else if (count >= 301)
      kindName = "301_999";

    string action = "stats_building_" + kindName;

    helper.addDebugPrint("#analytics# logEvent: " + action);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Same bucketing with 50-wide ranges up to 300, sent as stats_buildingHold_&lt;range&gt;; zero
  /// or negative counts land in 000_50.
  /// </summary>
  public void logEvent_statistics_building_hold(int count)
  {
    string kindName = string.Empty;

    if (count <= 50)
      kindName = "000_50";
    else if (count >= 51 && count <= 100)
      kindName = "051_100";
    else if (count >= 101 && count <= 150)
      kindName = "101_150";
    else if (count >= 151 && count <= 200)
      kindName = "151_200";
    else if (count >= 201 && count <= 250)
      kindName = "201_250";
    else if (count >= 251 && count <= 300)
      kindName = "251_300";
    else if (count >= 301)
      kindName = "301_999";

    string action = "stats_buildingHold_" + kindName;

    helper.addDebugPrint("#analytics# logEvent: " + action);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Uses the same ranges as the hold version, sent under stats_buildingTime_.
  /// </summary>
  public void logEvent_statistics_building_time(int count)
  {
    string kindName = string.Empty;

    if (count <= 50)
      kindName = "000_50";
    else if (count >= 51 && count <= 100)
      kindName = "051_100";
    else if (count >= 101 && count <= 150)
      kindName = "101_150";
    else if (count >= 151 && count <= 200)
      kindName = "151_200";
    else if (count >= 201 && count <= 250)
      kindName = "201_250";
    else if (count >= 251 && count <= 300)
      kindName = "251_300";
    else if (count >= 301)
      kindName = "301_999";

    string action = "stats_buildingTime_" + kindName;

    helper.addDebugPrint("#analytics# logEvent: " + action);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Uses the same ranges again, sent under stats_buildingTactics_.
  /// </summary>
  public void logEvent_statistics_building_tactics(int count)
  {
    string kindName = string.Empty;

    if (count <= 50)
      kindName = "000_50";
    else if (count >= 51 && count <= 100)
      kindName = "051_100";
    else if (count >= 101 && count <= 150)
      kindName = "101_150";
    else if (count >= 151 && count <= 200)
      kindName = "151_200";
    else if (count >= 201 && count <= 250)
      kindName = "201_250";
    else if (count >= 251 && count <= 300)
      kindName = "251_300";
    else if (count >= 301)
      kindName = "301_999";

    string action = "stats_buildingTactics_" + kindName;

    helper.addDebugPrint("#analytics# logEvent: " + action);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Extends the 50-wide ranges with 100-wide ones up to 600; for example 450 gives
  /// stats_buildingLucky_401_500, and 1000 gives 601_999.
  /// </summary>
  public void logEvent_statistics_building_lucky(int count)
  {
    string kindName = string.Empty;

    if (count <= 50)
      kindName = "000_50";
    else if (count >= 51 && count <= 100)
      kindName = "051_100";
    else if (count >= 101 && count <= 150)
      kindName = "101_150";
    else if (count >= 151 && count <= 200)
      kindName = "151_200";
    else if (count >= 201 && count <= 250)
      kindName = "201_250";
    else if (count >= 251 && count <= 300)
      kindName = "251_300";
    else if (count >= 301 && count <= 400)
      kindName = "301_400";
    else if (count >= 401 && count <= 500)
      kindName = "401_500";
    else if (count >= 501 && count <= 600)
      kindName = "501_600";
    else if (count >= 601)
      kindName = "601_999";

    string action = "stats_buildingLucky_" + kindName;

    helper.addDebugPrint("#analytics# logEvent: " + action);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Tutorial events use the tut prefix with the same skip-empty joining and 40-character cap.
  /// </summary>
  public void logEvent_tutorial(string action, string category, string kind)
  {
    if (!enableLogging) return;
    
    string action2 = "tut";

    if (action != string.Empty)
      action2 += "_" + action;
    if (category != string.Empty)
      action2 += "_" + category;
    if (kind != string.Empty)
      action2 += "_" + kind;

    action2 = shorten(action2);

    helper.addDebugPrint("#analytics# logEvent: " + action2);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action2,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Task events are built the same way under the task prefix.
  /// </summary>
  public void logEvent_task(string action, string category, string kind)
  {
    if (!enableLogging) return;
    
    string action2 = "task";

    if (action != string.Empty)
      action2 += "_" + action;
    if (category != string.Empty)
      action2 += "_" + category;
    if (kind != string.Empty)
      action2 += "_" + kind;

    action2 = shorten(action2);

    helper.addDebugPrint("#analytics# logEvent: " + action2);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action2,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Logs only when count equals one of the listed milestones; any other count sends nothing.
  /// </summary>
  public void logEvent_progress_wishes(int count)
  {
    if (!enableLogging) return;
    
    List<int> list = new List<int>()
    {
      10,
      30,
      50,
      70,
      100,
      150,
      200,
      250,
      300,
      350,
      400,
      450
    };

    if (list.Contains(count))
    {
      string action = "prog_wishes_" + count;

      // Pads two-digit milestones to three digits: 30 becomes prog_wishes_030, while 150 stays
      // prog_wishes_150.
      if (count < 100)
      {
        action = "prog_wishes_0" + count;
      }

      helper.addDebugPrint("#analytics# logEvent: " + action);

      Firebase.Analytics.FirebaseAnalytics.LogEvent(action,
        new Firebase.Analytics.Parameter("user_id", user_id));
    }
  }

  /// <summary>
  /// Two-part variant of the naming scheme under the prog prefix, with no kind part.
  /// </summary>
  public void logEvent_progress(string action, string category)
  {
    if (!enableLogging) return;
    
    string action2 = "prog";

    if (action != string.Empty)
      action2 += "_" + action;
    if (category != string.Empty)
      action2 += "_" + category;

    action2 = shorten(action2);

    helper.addDebugPrint("#analytics# logEvent: " + action2);

    Firebase.Analytics.FirebaseAnalytics.LogEvent(action2,
      new Firebase.Analytics.Parameter("user_id", user_id));
  }

  /// <summary>
  /// Keeps the first 40 characters, the Firebase Analytics limit for event names; two names that
  /// differ only after that point are logged as the same event.
  /// </summary>
  string shorten(string name)
  {
    if (name.Length > 40)
    {
      return name.Substring(0, 40);
    }
    else
      return name;
  }

  /// <summary>
  /// Expects kind in the form part1_part2, so "menu_shop" logs stats_menu_shop. A string without an
  /// underscore makes parts[1] throw IndexOutOfRangeException, and text after a second underscore
  /// is dropped.
  /// </summary>
  public void setAnalytics_buttonClicks(string kind)
  {
    string[] parts = kind.Split('_');
    string part1 = parts[0];
    string part2 = parts[1];

    logEvent_statistics(part1, part2, string.Empty);
  }

  void Start()
  {
    // Starts remote config once per component lifetime; the fetched values arrive later through
    // the callback in getRemoteConfig.
    remoteConfig_start();
  }

  //remote config stuff

  public void remoteConfig_start()
  {
    // GetValue returns these defaults for keys the activated config does not define.
    // Dictionary.Add throws ArgumentException on a repeated key, so each key may appear only once.
    Dictionary<string, object> defaults = new Dictionary<string, object>();

    // ribbons
    defaults.Add("store_ribbon_enabled", "false");

    // Defaulting to the running version makes the update check compare equal numbers when the
    // server has no value, so no dialog appears.
    defaults.Add("android_latest_version_code", Application.version);

    defaults.Add("beta_enabled", false);
    defaults.Add("release_enabled", false);
    defaults.Add("present_valentine20_enabled", false);
    defaults.Add("halloween20_enabled", true);
    defaults.Add("christmas19_enabled", false);
    defaults.Add("love19_enabled", false);
    defaults.Add("easter_enabled", false);
    defaults.Add("bee_enabled", false);
    defaults.Add("icecream_enabled", false);
    defaults.Add("offer_march19_enabled", false);
    defaults.Add("offer_april19_enabled", false);
    defaults.Add("offer_may19_enabled", false);
    defaults.Add("offer_june19_enabled", false);
    defaults.Add("offer_august19_enabled", false);
    defaults.Add("offer_october19_enabled", false);
    defaults.Add("offer_november19_enabled", false);
    defaults.Add("offer_december19_enabled", false);
    defaults.Add("offer_january20_enabled", false);
    defaults.Add("offer_february20_enabled", false);
    defaults.Add("offer_march20_enabled", false);
    defaults.Add("offer_april20_enabled", false);
    defaults.Add("offer_may20_enabled", false);
    defaults.Add("offer_june20_enabled", false);
    defaults.Add("offer_july20_enabled", false);
    defaults.Add("offer_august20_enabled", false);
    defaults.Add("offer_september20_enabled", false);
    defaults.Add("offer_october20_enabled", true);

    // Defaults are registered before any fetch so every key read in the callback has a fallback.
    FirebaseRemoteConfig.SetDefaults(defaults);

    // Settings is read, changed and written back as a whole; getRemoteConfig then logs the
    // IsDeveloperMode value set here.
    ConfigSettings remoteConfigSettings = FirebaseRemoteConfig.Settings;
    remoteConfigSettings.IsDeveloperMode = false;
    FirebaseRemoteConfig.Settings = remoteConfigSettings;

    getRemoteConfig();
  }

  // https://firebase.google.com/docs/remote-config/use-config-unity?authuser=0#set-in-app-defaults
  public void getRemoteConfig()
  {
    if (FirebaseRemoteConfig.Settings.IsDeveloperMode)
      helper.addDebugPrint("IsDeveloperMode = true");
    else
      helper.addDebugPrint("IsDeveloperMode = false");

    // Everything below runs only when fetch reports success; on failure the callback does nothing.
    fetch(isFetched =>
    {
      if (isFetched == true)
      {
        string sRibbon =
          FirebaseRemoteConfig.GetValue("store_ribbon_enabled").StringValue;

        // Convert.ToBoolean accepts only true or false text, case-insensitive; any other value
        // throws FormatException and stops the rest of this callback.
        bool bRibbon = Convert.ToBoolean(sRibbon);

        // Ribbon visibility is handed to the shop as soon as the values arrive.
        helper.shopManager.remoteConfig_setRibbons(bRibbon);

        string newVersion =
          FirebaseRemoteConfig.GetValue("android_latest_version_code").StringValue;

        string abc = System.Convert.ToString(newVersion);
        string currentVersion = Application.version;

        // A higher remote number than the running build shows the update dialog with the remote
        // version string; versionToInt drops the dots, so 1.2.3 compares as 123.
        if (versionToInt(abc) > versionToInt(currentVersion))
        {
          // A settings_updates value left at 0 allows the prompt; any other stored value
          // suppresses it.
          if (PlayerPrefs.GetInt("settings_updates", 0) == 0)
          {
            dialog_newAppVersion.SetActive(true);
            dialog_newAppVersion.GetComponent<Dialog_NewVersion>().
              setContent(abc);
          }
        }

        //beta enabled
        string beta =
          FirebaseRemoteConfig.GetValue("beta_enabled").StringValue;
        bool isBeta = Convert.ToBoolean(beta);
        helper.betaActive = isBeta;

        //release enabled
        string release =
          FirebaseRemoteConfig.GetValue("release_enabled").StringValue;
        bool isRelease = Convert.ToBoolean(release);
        // The parsed value is overwritten, so helper.releaseActive ends up false whatever the
        // server sends.
        isRelease = false;
        helper.releaseActive = isRelease;


        //categories
        string prevalent =
          FirebaseRemoteConfig.GetValue("present_valentine20_enabled").StringValue;
        bool act_prevalent = Convert.ToBoolean(prevalent);
        helper.addDebugPrint("after - valentine_enabled = " + prevalent + " = " +
                             act_prevalent);
        // Overwritten to false, so the valentine branch never runs, and unlike the later events
        // there is no PlayerPrefs reset for it.
        act_prevalent = false;
        if (act_prevalent)
        {
          helper.presentValentineActive = true;
          if (helper.gotAllHints)
            helper.shopManager.managePresents();
        }

      //halloween
      string halloween =
        FirebaseRemoteConfig.GetValue("halloween20_enabled").StringValue;
      bool act_halloween = Convert.ToBoolean(halloween);
        helper.addDebugPrint("after - halloween_enabled = " + halloween + " = " +
                             act_halloween);
        // Forced true, so halloweenTime is set on every successful fetch regardless of
        // halloween20_enabled, and the else branch is not reached.
        act_halloween = true;
        if (act_halloween)
        {
          helper.halloweenTime = true;
          // Event dialogs and the shop's special offers are started only once helper.gotAllHints
          // is true; otherwise only the flag is set.
          if (helper.gotAllHints)
          {
            helper.dialogHalloween.startHalloween();
            helper.shopManager.manageSpecialOffers();
          }
        }
        else
        {
          PlayerPrefs.SetInt("event_halloween20_active", 0);
        }

      //christmas
      string christmas =
        FirebaseRemoteConfig.GetValue("christmas19_enabled").StringValue;
        bool act_christmas = Convert.ToBoolean(christmas);
        // Christmas, love, easter, bee and icecream are each forced false, so each successful
        // fetch runs their else branches and stores 0 under their event_*_active keys.
        act_christmas = false;
        if (act_christmas)
        {
          helper.christmasTime = true;
          if (helper.gotAllHints)
          {
            helper.dialogChristmas.startEvent();
            helper.shopManager.manageSpecialOffers();
          }
        }
        else
        {
          PlayerPrefs.SetInt("event_christmas_active", 0);
        }

      //love
      string love =
        FirebaseRemoteConfig.GetValue("love19_enabled").StringValue;
        bool act_love = Convert.ToBoolean(love);
        act_love = false;
        if (act_love)
        {
          helper.loveTime = true;
          if (helper.gotAllHints)
          {
            helper.dialogLove.startEvent();
            helper.shopManager.manageSpecialOffers();
          }
        }
        else
        {
          PlayerPrefs.SetInt("event_love_active", 0);
        }

      //easter
      string easter =
        FirebaseRemoteConfig.GetValue("easter_enabled").StringValue;
        bool act_easter = Convert.ToBoolean(easter);
        act_easter = false;
        if (act_easter)
        {
          helper.easterTime = true;
          if (helper.gotAllHints)
          {
            helper.dialogEaster.startEvent();
            helper.shopManager.manageSpecialOffers();
          }
        }
        else
        {
          PlayerPrefs.SetInt("event_easter20_active", 0);
        }

      //bee
      string bee =
        FirebaseRemoteConfig.GetValue("bee_enabled").StringValue;
        bool act_bee = Convert.ToBoolean(bee);
        act_bee = false;
        if (act_bee)
        {
          helper.beeTime = true;
          if (helper.gotAllHints)
          {
            helper.dialogBee.startEvent();
            helper.shopManager.manageSpecialOffers();
          }
        }
        else
        {
          PlayerPrefs.SetInt("event_bee20_active", 0);
        }

      //icecream
      string icecream =
        FirebaseRemoteConfig.GetValue("icecream_enabled").StringValue;
        bool act_icecream = Convert.ToBoolean(icecream);
        act_icecream = false;
        if (act_icecream)
        {
          helper.icecreamTime = true;
          if (helper.gotAllHints)
          {
            helper.dialogIcecream.startEvent();
            helper.shopManager.manageSpecialOffers();
          }
        }
        else
        {
          PlayerPrefs.SetInt("event_icecream20_active", 0);
        }

      string sep =
        FirebaseRemoteConfig.GetValue("offer_september20_enabled").StringValue;
        bool isSep = Convert.ToBoolean(sep);
        helper.addDebugPrint("after - september20_enabled = " + sep + " = " +
                             isSep);
        // September and October use the fetched values directly and refresh the shop's special
        // offers without the gotAllHints check; a false value leaves the helper flag unchanged and
        // does not clear it.
        if (isSep)
        {
          helper.september20Time = true;
          helper.shopManager.manageSpecialOffers();
        }

        //october
      string oct =
        FirebaseRemoteConfig.GetValue("offer_october20_enabled").StringValue;
        bool isOct = Convert.ToBoolean(oct);
        helper.addDebugPrint("after - october20_enabled = " + oct + " = " +
                             isOct);
        if (isOct)
        {
          helper.october20Time = true;
          helper.shopManager.manageSpecialOffers();
        }

      }
    });
  }


  /// <summary>
  /// Removes every dot and parses the remaining digits, so "1.4.2" becomes 142. An empty string or
  /// any other non-digit character makes Int32.Parse throw.
  /// </summary>
  int versionToInt(string version)
  {
    int versionInt = Int32.Parse(version.Replace(".", string.Empty));

    return versionInt;
  }

  public void fetch(Action<bool> completionHandler)
  {
    // A zero cache expiration asks the Firebase service for fresh values on every call instead of
    // reusing an earlier fetch.
    var fetchTask =
      FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
    // The continuation is scheduled on the calling thread's synchronization context; when called
    // from Unity's main thread, the handlers can then touch GameObjects and PlayerPrefs.
    fetchTask.ContinueWith(task =>
    {
      if (task.IsCanceled || task.IsFaulted)
      {
        // A cancelled or faulted fetch reports false without activating anything.
        completionHandler(false);
      }
      else
      {
        // Fetched values take effect only after ActivateFetched, so it must run before the handler
        // reads GetValue.
        FirebaseRemoteConfig.ActivateFetched();
        completionHandler(true);
      }
    }, TaskScheduler.FromCurrentSynchronizationContext());
  }  

  /// <summary>
  /// Repeats only the update check from getRemoteConfig with a new fetch, and stops fetching for
  /// this component's lifetime once the dialog has been shown.
  /// </summary>
  public void fetchVersionOnly()
  {
    print("fetchVersionOnly");

    if (!sawVersion)
    {
      fetch(isFetched =>
      {
        helper.addDebugPrint("fetchVersionOnly = " + isFetched);

        if (isFetched == true)
        {
          string newVersion =
            FirebaseRemoteConfig.GetValue("android_latest_version_code").StringValue;

          string abc = System.Convert.ToString(newVersion);
          string currentVersion = Application.version;

          if (versionToInt(abc) > versionToInt(currentVersion))
          {
            if (PlayerPrefs.GetInt("settings_updates", 0) == 0)
            {
              dialog_newAppVersion.SetActive(true);
              dialog_newAppVersion.GetComponent<Dialog_NewVersion>().
                setContent(abc);

              // Set only when the dialog is actually shown, so a suppressed prompt or a version
              // that is not newer lets later calls fetch again.
              sawVersion = true;
            }
          }

          helper.addDebugPrint("newVersion = " + abc + "; curVersion = " + currentVersion);
        }
      });
    }
  }
}
