using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Helper2 : TalroDorHelper {

	// SCRIPTS OF THE SCENE
	public DataManager dataManager;
	public CoroutineManager coroutineManager;
	public GDEManager gdeManager;
	public AnalyticsManager analytics;
	public GoogleManager googleManager;
	public NotifyManager notifyManager;
	public FlagManager flagManager;
	public UIMenuManager uiMenuManager;
	public TutorialManager tutorialManager;
	public TaskManager taskManager;
	public TaskManagerReal taskManagerReal;
	public QuestionManager questionManager;
	public SpeedUpManager speedUpManager;
	public ShuffleManager shuffleManager;
	public QuoteManager quoteManager;
	public SpriteManager spriteManager;
	public HintReminder hintReminder;
	public CounterManager counterManager;
	public EventManager eventManager;
	public Event_Generic_Data eventData;

	public Tower tower;
	public LuxuryEntry luxuryEntry;
	public ChargerEntry charger;
	public MoveUpMenu moveUpMenu;
	public MenuRevamp menuRevamp;
	public ResearchRevamp researchRevamp;
	public BlueprintManager blueprintManager;
	public SynergyManager synergyManager;
	public Prestige prestige;
	public Wallet wallet;
	public Birds birds;
	public CityMap cityMap;
	public BuildResultMenu buildResultMenu;
	public boostCash boostCashManager;
	public WheelManager wheelManager;
	public GameSlyce.SpinScroller spinScroller;
	// The store: shopManager and shop are the same ShopRevamp, known under two names.
	public ShopRevamp shopManager;
	public ShopRevamp shop;

	// DIALOGS
	public Dialog_Settings dialogSettings;
	public Dialog_Rate dialogRate;
	public Dialog_Gamemode dialogGamemode;
	public Dialog_Inventory inventory;
	public Dialog_Outfit dialogOutfit;
	public Dialog_Diary dialogDiary;
	public Janine_Dialog dialogJanine;
	public Dialog_Halloween dialogHalloween;
	public Dialog_HalloweenRewards dialogHalloweenRewards;
	public Dialog_HalloweenRewards2 dialogHalloweenRewards2;
	public Event_XMas_Dialog_Christmas dialogChristmas;
	public Event_XMas_Dialog_Rewards dialogChristmasPresentRewards;
	public Event_XMas_Dialog_Rewards2 dialogChristmasCookieRewards;
	public Event_Love_Dialog_Love dialogLove;
	public Event_Love_Dialog_Rewards dialogLovePresentRewards;
	public Event_Love_Dialog_Rewards2 dialogLoveLetterRewards;
	public Event_East_Dialog_Easter dialogEaster;
	public Event_East_Dialog_Rewards dialogEastPresentRewards;
	public Event_East_Dialog_Rewards2 dialogEastEggRewards;
	public Event_Bee_Dialog_Bee dialogBee;
	public Event_Bee_Dialog_Rewards dialogBeePresentRewards;
	public Event_Bee_Dialog_Rewards2 dialogBeeHoneyRewards;
	public Event_Ice_Dialog_Icecream dialogIcecream;
	public Event_Ice_Dialog_Rewards dialogIcePresentRewards;
	public Event_Ice_Dialog_Rewards2 dialogIceScoopRewards;

	// MENUS AND POPUPS
	public GameObject towerMenu;
	public GameObject researchMenu;
	public GameObject blueprintMenu;
	public GameObject prestigeMenu;
	public GameObject shuffleMenu;
	public GameObject revampedUpgradeMenu;
	public GameObject shopMenu;
	public GameObject walletMenu;
	public GameObject welcomeBackMenu;
	public GameObject cheatMenuObject;
	// The screenshot-share panel; not the static VSSHARE class of the sharing system.
	public GameObject VSSHARE;
	public Text moveUpPointsButtonText;

	public GameObject achievementPopup;
	public GameObject achievement_normal;
	public GameObject achievement_title;
	public GameObject achievement_failed;
	public Vector3 achievementPosition;

	// SOUNDS
	public AudioClip soundCash;
	public AudioClip soundClick;
	public AudioClip soundBird;
	public AudioClip soundAchievement;
	public AudioClip soundHammer;
	public AudioClip soundLuck;
	public AudioClip soundKnowhow;
	public AudioClip soundShuffle;
	public AudioClip soundTurnPage;
	public AudioClip soundPumpkin;
	public AudioClip flow01;
	public AudioClip flow02;
	public AudioClip bell01;
	public AudioClip soundEat;
	public AudioClip soundDrink;
	public AudioClip soundPresent;
	public AudioClip soundKiss;
	public AudioClip soundHen01;
	public AudioClip soundHen02;
	public AudioClip soundIngameCut;
	public AudioClip soundIngamePerfect;
	public AudioClip soundBee01;
	public AudioClip soundBee02;

	// Defaults of shakeCamera() without arguments.
	public float Magnitude = 2f;
	public float Roughness = 4f;
	public float FadeOutTime = 1f;

	// SHARED WAITS: the name is the time, 001 = 0.01 s, 05 = 0.5 s, 300 = 300 s.
	public WaitForSeconds opt_delay_001 = new WaitForSeconds(0.01f);
	public WaitForSeconds opt_delay_005 = new WaitForSeconds(0.05f);
	public WaitForSeconds opt_delay_01 = new WaitForSeconds(0.1f);
	public WaitForSeconds opt_delay_012 = new WaitForSeconds(0.12f);
	public WaitForSeconds opt_delay_02 = new WaitForSeconds(0.2f);
	public WaitForSeconds opt_delay_05 = new WaitForSeconds(0.5f);
	public WaitForSeconds opt_delay_1 = new WaitForSeconds(1f);
	public WaitForSeconds opt_delay_3 = new WaitForSeconds(3f);
	public WaitForSeconds opt_delay_5 = new WaitForSeconds(5f);
	public WaitForSeconds opt_delay_6 = new WaitForSeconds(6f);
	public WaitForSeconds opt_delay_7 = new WaitForSeconds(7f);
	public WaitForSeconds opt_delay_8 = new WaitForSeconds(8f);
	public WaitForSeconds opt_delay_9 = new WaitForSeconds(9f);
	public WaitForSeconds opt_delay_10 = new WaitForSeconds(10f);
	public WaitForSeconds opt_delay_11 = new WaitForSeconds(11f);
	public WaitForSeconds opt_delay_12 = new WaitForSeconds(12f);
	public WaitForSeconds opt_delay_13 = new WaitForSeconds(13f);
	public WaitForSeconds opt_delay_30 = new WaitForSeconds(30f);
	public WaitForSeconds opt_delay_300 = new WaitForSeconds(300f);

	// GAME VALUES (setGameValues)
	public int gEnergy = 5;
	public int gChargerTimeMod = 1;
	public double gUpgradeMod = 1;
	public double gResearchMod = 1;
	public double gResearchTimeMod = 1;
	public double gBaseLossMod = 1;
	public double gInvestorMod = 1;
	public double gBlueprintMod = 1;
	public float gInvestorLossMod = 1;

	// STATE
	// Seconds the app was away, measured by CanvasManager.checkOfflineTime.
	public static int timeDiff;
	public int firstStart;
	public int friendshipGrowth;
	public double totalPrestigeBonus = 1;
	// Balance changes not yet applied by CoroutineManager.updateBuyButtons.
	public double dollarSum;
	public double expansionSum;
	public Dictionary<string, Sprite> loadedSprites = new Dictionary<string, Sprite>();

	public string menuOpen = string.Empty;
	public string achievementOpenID = string.Empty;
	public bool achievementOpen;
	public float timerForFunction;
	public int openCheatMenu_counter;
	public int em_counter;
	public int collectedMissingOfflineReward;

	public bool deactivateCheats;
	public bool simulationRunning;
	public bool startUpDone;
	public bool ingame;
	public bool gotAllHints;
	public bool internetConnection;
	public bool timeSaverActive;
	public bool checkOfflineTimeDone;
	public bool claimedWelcomeReward;
	public bool hallowingBirdSound;

	// Events: "...Time" comes from the remote config, "...Active" from the running event.
	public bool halloweenTime, halloweenActive;
	public bool christmasTime, christmasActive;
	public bool loveTime, loveActive;
	public bool easterTime, easterActive;
	public bool beeTime, beeActive;
	public bool icecreamTime, icecreamActive;
	public bool betaActive, releaseActive, presentValentineActive;
	public bool september20Time, october20Time;

	// Refresh requests, served by the CoroutineManager loops.
	public bool updateDollarButtons, updateDollarButtons_light, updateExpansionButtons;
	public bool updateHeartButtons, updateGoldButtons, updateKnowhowButtons;
	public bool updatePrestigeButtons, updatePromotionButtons, updateBlueprintButtons;
	public bool updateBalancePerSecond, updateExpansionPerSecond, updateCitizenCount;
	public bool updateTowerEntries, updateBasementEntries, updateBasementLoss;
	public bool updateAllIncome, updateTowerIncome, updateBasementIncome, updateResearchCitizens;
	public bool updateEvent_easterEggs, updateEvent_bees, updateEvent_icecreamScoops;
	public bool updateEvent_halloweenSweets, updateEvent_christmasCookies, updateEvent_loveLetters;


	/// <summary>
	/// Reads what one launch needs before any Start runs. The prestige bonus is set here because
	/// the tower and basement rows read it when they fill themselves.
	/// </summary>
	void Awake(){
		print ("============== Helper2 AWAKE =============");
		// 0 only on the very first launch; a prestige stores 2.
		firstStart = PlayerPrefs.GetInt ("firstStart", 0);
		if (firstStart == 0) {
			PlayerPrefs.SetInt ("firstStart", 1);
			// Floor 1's first citizen: its rent of $1 every 2 s pays levels 2 to 5 ($44) for the
			// first task in 46 s; rounds, the other source of citizens, come later in the tutorial.
			PlayerPrefs.SetFloat ("rev_level_1_citizens", 1);
			// The flock starts with the pigeon (Birds.Start), which the bird shop leaves out as owned.
			PlayerPrefs.SetInt ("birds_Pigeon", 1);
		}
		PlayerPrefs.SetInt ("statistics_logins", PlayerPrefs.GetInt ("statistics_logins", 0) + 1);
		gotAllHints = PlayerPrefs.GetInt ("hint_gotAllHints", 0) == 1;

		prestige.setTotalPrestigeBonus ();
		cityMap.startFromHelper ();
		// The map's sites read their customer levels from this table (GDEManager.Start leaves it out).
		gdeManager.getCitymapProgress ();
	}

	/// <summary>
	/// Applies the saved settings and a running VIP guest, then pre-activates the menus one by one
	/// (initializeAllMenus), which also restarts the tasks and fades out the start screen.
	/// </summary>
	void Start(){
		print ("============== Helper2 START =============");
		timeForFunctionInitialize ();
		if (spinScroller == null) {
			spinScroller = GameSlyce.SpinScroller.Instance;
		}

		dialogSettings.initializeSettings ();
		// setVIP_atStart needs a stored invitation such as "2x1h".
		if (PlayerPrefs.GetString ("vip_active_invitation", string.Empty).Length > 0) {
			inventory.setVIP_atStart ();
		}
		dialogJanine.calculateFrienshipGrowth ();
		startRunningEventRewards ();
		setMoveUpPointsButtonText ();
		// The header shows the loaded money and stars from the start, as after any change.
		canvasManager.SetHeaderValue ("balance");
		canvasManager.SetHeaderValue ("expansion");
		checkInternetConnection ();
		// The very first launch opens with the welcome hint.
		if (firstStart == 0) {
			tutorialManager.showHint ("firstVisit");
		}

		StartCoroutine (initializeAllMenus ());
	}

	/// <summary>
	/// Sets the global cost and time modifiers. The research, prestige, blueprint and charger
	/// upgrades keep their effects in their own keys, read where they apply (for example
	/// "rev_reserach_cheaper_floors", "All tower rent", "knowhow_energy", "charges_timeReducer"),
	/// so the only stored value left for these modifiers is the game mode: "settings_extremeMode",
	/// written by Dialog_Settings.start_newGameExtreme.
	/// </summary>
	public void setGameValues(){
		bool extreme = PlayerPrefs.GetInt ("settings_extremeMode", 0) == 1;
		// The extreme factor is the one the prestige descriptions assume: with gInvestorLossMod
		// above 1 they show "3333" where the data says "1000".
		float factor = 1f;
		if (extreme) {
			factor = 3.333f;
		}

		// Buildings of a full energy bar; the know-how upgrades add "knowhow_energy" on top.
		gEnergy = 5;
		// Multiplies the seconds one turbo charge takes.
		gChargerTimeMod = (int)Math.Round (factor);
		// Dollar and star price of floor, building, city and wish upgrades (1 = data price).
		gUpgradeMod = factor;
		// Star price to unlock and to hurry a research.
		gResearchMod = factor;
		// Ideas a research needs before it finishes.
		gResearchTimeMod = factor;
		// Dollar upkeep of the basements.
		gBaseLossMod = factor;
		// Investor price of the prestige upgrades.
		gInvestorMod = factor;
		// Know-how price of the blueprint upgrades.
		gBlueprintMod = factor;
		// Basement loss growth that comes with the "Base" prestige upgrades.
		gInvestorLossMod = factor;

		print ("setGameValues: extreme = " + extreme + ", factor = " + factor);
	}


	/// <summary>
	/// Spends (negative amount) or adds one currency right away. Dollar and stars go through
	/// dollarSum/expansionSum, which CoroutineManager.updateBuyButtons applies to DataManager;
	/// everything else is written to the PlayerPrefs key its screens read, and the matching header
	/// or refresh flag is updated.
	/// </summary>
	public void setBalance(double amount, string kind){
		if (kind == "Dollar") {
			dollarSum += amount;
			// Income only recolours the buttons; spending also changes the "Max" counts.
			if (amount < 0) {
				updateDollarButtons = true;
			} else {
				updateDollarButtons_light = true;
			}
			return;
		}
		if (kind == "Expansion") {
			expansionSum += amount;
			updateExpansionButtons = true;
			tutorialManager.checkBasement ();
			return;
		}
		if (kind == "Citizen") {
			// Citizens are stored per floor by the caller; only the count is refreshed.
			updateCitizenCount = true;
			return;
		}
		if (kind == "Charges") {
			// The charger keeps its own count and caps it at its limit.
			charger.addChargesAvailable ((int)Math.Round (amount));
			return;
		}
		if (kind == "Energy") {
			setBalanceEnergy ((int)Math.Round (amount));
			return;
		}
		if (kind == "Researcher") {
			PlayerPrefs.SetFloat ("educated_citizens", (float)(getBalance (kind) + amount));
			researchRevamp.setHeaderContent ();
			StartCoroutine (researchRevamp.updateResearchAddRemoveButtons ());
			return;
		}

		string key = stringBalanceKey (kind);
		if (key != null) {
			PlayerPrefs.SetString (key, (getBalance (kind) + amount).ToString ());
		} else {
			key = intBalanceKey (kind);
			if (key == null) {
				addDebugPrint ("#balance# unknown kind " + kind + " (" + amount + ")");
				return;
			}
			PlayerPrefs.SetInt (key, (int)Math.Round (getBalance (kind) + amount));
		}
		refreshBalance (kind);
	}

	/// <summary>
	/// The source names what the currency was earned or spent on; golden bricks are logged with it
	/// as earned or spent virtual currency.
	/// </summary>
	public void setBalance(string source, double amount, string kind){
		logBalance (source, amount, kind);
		setBalance (amount, kind);
	}

	/// <summary>
	/// Gains fly as icons from the last touch to their counter and are credited when each one
	/// arrives (MoveObject calls setBalance). Up to 10 icons fly: 25 Gold are 9 icons of 2 and one
	/// of 7. A spend or nothing is applied at once.
	/// </summary>
	public void setBalanceFlow(double amount, string kind){
		if (amount <= 0) {
			setBalance (amount, kind);
			return;
		}
		int count = (int)Math.Max (1, Math.Min (10, Math.Floor (amount)));
		// Counts are whole icons of a whole amount, except dollars and stars.
		double piece = amount / count;
		if (kind != "Dollar" && kind != "Expansion") {
			piece = Math.Floor (piece);
		}
		double last = amount - piece * (count - 1);
		if (count > 1) {
			canvasManager.setMovingObject (count - 1, piece, kind);
		}
		canvasManager.setMovingObject (1, last, kind);
	}

	public void setBalanceFlow(string source, double amount, string kind){
		logBalance (source, amount, kind);
		setBalanceFlow (amount, kind);
	}

	/// <summary>
	/// True when the stored balance covers the amount. Dollars and stars include the changes not
	/// yet applied, so two buys in a row cannot both spend the same money.
	/// </summary>
	public bool checkBalance(double amount, string kind){
		return getBalance (kind) >= amount;
	}

	/// <summary>
	/// The balance of one kind as the other scripts read it. Unknown kinds have 0.
	/// </summary>
	public double getBalance(string kind){
		if (kind == "Dollar") {
			return dataManager.balance + dollarSum;
		}
		if (kind == "Expansion") {
			return dataManager.expansion + expansionSum;
		}
		if (kind == "Energy") {
			return PlayerPrefs.GetInt ("buildings_left", gEnergy + PlayerPrefs.GetInt ("knowhow_energy", 0));
		}
		if (kind == "Researcher") {
			return PlayerPrefs.GetFloat ("educated_citizens", 1);
		}
		if (kind == "Charges") {
			return charger.charges_available;
		}
		string key = stringBalanceKey (kind);
		if (key != null) {
			// Without a saved value a new player has 5 dice.
			string empty = "0";
			if (kind == "Key") {
				empty = "5";
			}
			return Convert.ToDouble (PlayerPrefs.GetString (key, empty));
		}
		key = intBalanceKey (kind);
		if (key != null) {
			// A new player has 3 spins at the wheel.
			int empty = 0;
			if (kind == "Wheel") {
				empty = 3;
			}
			return PlayerPrefs.GetInt (key, empty);
		}
		return 0;
	}

	/// <summary>
	/// Kinds kept as a double written as text, because they outgrow an int.
	/// </summary>
	string stringBalanceKey(string kind){
		if (kind == "Knowhow") {
			return "knowhow";
		}
		if (kind == "Prestige") {
			return "prestige_current_investors";
		}
		if (kind == "PrestigeNext") {
			// Investors given as rewards; they join the computed ones at the next claim.
			return "prestige_next_investors_plus";
		}
		if (kind == "Key") {
			return "key";
		}
		return null;
	}

	/// <summary>
	/// Kinds kept as an int count. Event kinds carry their variant in the name: "Egg3",
	/// "IceB", "SweetsA", "Boost2x1h", "TimeSaver12h".
	/// </summary>
	string intBalanceKey(string kind){
		switch (kind) {
		case "Gold": return "gold";
		case "Heart": return "heart";
		case "Promotion": return "promo_material";
		case "Wheel": return "wheelSpinsLeft";
		case "AdSkips": return "adskips";
		case "Bee": return "event_bee_bees";
		// Honey2 is the same honey, sent by the hives and the present rewards.
		case "Honey": return "event_bee_honey";
		case "Honey2": return "event_bee_honey";
		case "Cookie": return "event_christmas_cookies";
		case "Waffle": return "event_christmas_waffles";
		case "Letter": return "event_love_letters";
		case "Candle": return "event_love_candle_counter";
		case "Topping": return "event_icecream_toppings";
		}
		if (kind.StartsWith ("Egg")) {
			return "event_easter_egg_count_" + kind.Substring (3);
		}
		if (kind.StartsWith ("Ice")) {
			return "event_icecream_ice" + kind.Substring (3);
		}
		if (kind.StartsWith ("Sweets")) {
			return "event_hw_sweets" + kind.Substring (6);
		}
		if (kind.StartsWith ("Boost")) {
			return "boost_" + kind.Substring (5) + "_count";
		}
		if (kind.StartsWith ("TimeSaver")) {
			return "timeSaver_" + kind.Substring (9) + "_count";
		}
		return null;
	}

	/// <summary>
	/// Shows a changed stored balance where it is displayed.
	/// </summary>
	void refreshBalance(string kind){
		if (kind == "Gold") {
			canvasManager.SetHeaderValue ("gold");
			updateGoldButtons = true;
		} else if (kind == "Heart") {
			canvasManager.SetHeaderValue ("heart");
			updateHeartButtons = true;
		} else if (kind == "Knowhow") {
			blueprintManager.setUpgradesHeader ();
			updateKnowhowButtons = true;
		} else if (kind == "Prestige") {
			// The income bonus is counted per investor held, so the rows are refreshed too.
			prestige.updatePrestigeBonus ();
			updatePrestigeButtons = true;
		} else if (kind == "PrestigeNext") {
			prestige.setPrestigeHeader ();
			updatePrestigeButtons = true;
		} else if (kind == "Promotion") {
			prestige.setPromoHeader ();
			updatePromotionButtons = true;
		} else if (kind == "Wheel") {
			// Start reloads the spins from PlayerPrefs and rewrites the wheel texts.
			wheelManager.Start ();
		} else if (kind == "Bee" || kind.StartsWith ("Honey")) {
			updateEvent_bees = true;
		} else if (kind == "Cookie" || kind == "Waffle") {
			updateEvent_christmasCookies = true;
		} else if (kind == "Letter" || kind == "Candle") {
			updateEvent_loveLetters = true;
		} else if (kind.StartsWith ("Egg")) {
			updateEvent_easterEggs = true;
		} else if (kind.StartsWith ("Ice") || kind == "Topping") {
			updateEvent_icecreamScoops = true;
		} else if (kind.StartsWith ("Sweets")) {
			updateEvent_halloweenSweets = true;
		} else if (kind.StartsWith ("Boost") || kind.StartsWith ("TimeSaver")) {
			flagManager.setFlag ("inventory");
		}
	}

	/// <summary>
	/// Energy is the count of buildings left; the rewards refill it, so it never goes past the full
	/// bar. A full bar stops the refill countdown, as the offline refill does; coming back from 0
	/// raises the home and play flags, as the countdown does.
	/// </summary>
	void setBalanceEnergy(int amount){
		int max = gEnergy + PlayerPrefs.GetInt ("knowhow_energy", 0);
		int old = PlayerPrefs.GetInt ("buildings_left", max);
		int now = Math.Min (old + amount, Math.Max (old, max));
		PlayerPrefs.SetInt ("buildings_left", now);
		if (now >= max) {
			canvasManager.stopBuildingTime ();
		}
		if (old < 1 && now >= 1) {
			flagManager.setFlag ("home");
			flagManager.setFlag ("playButton");
		}
		canvasManager.SetHeaderValue ("buildings_left");
	}

	void logBalance(string source, double amount, string kind){
		addDebugPrint ("#balance# " + source + ": " + amount + " " + kind);
		if (kind == "Gold") {
			analytics.logEvent_gold (source, amount);
		}
	}

	public void addDebugPrint(string text){
		print (text);
	}

	/// <summary>
	/// Maps a slider position onto an exponential scale: 0..max becomes 1..max as max^(value/max),
	/// so the top of the slider is full production and the lower half is fine-grained (halfway on
	/// a slider of 100 gives 10). A slider at 0 gives 0.
	/// </summary>
	public double ExpScale(float value, float max){
		if (value <= 0 || max <= 0) {
			return 0;
		}
		return Math.Pow (max, value / max);
	}

	/// <summary>
	/// Probes google.com as AdsManager does; the store only sells while this is true.
	/// </summary>
	public void checkInternetConnection(){
		StartCoroutine (crCheckInternetConnection ());
	}
	IEnumerator crCheckInternetConnection(){
		WWW www = new WWW ("http://google.com");
		yield return www;
		internetConnection = www.error == null;
	}

	/// <summary>
	/// Called when the tutorial ends. The remote config only starts an event once all hints are
	/// done, so the events whose time has come are started now.
	/// </summary>
	public void checkForSpecialEvent(){
		bool anyEvent = false;
		if (halloweenTime) {
			dialogHalloween.startHalloween ();
			anyEvent = true;
		}
		if (christmasTime) {
			dialogChristmas.startEvent ();
			anyEvent = true;
		}
		if (loveTime) {
			dialogLove.startEvent ();
			anyEvent = true;
		}
		if (easterTime) {
			dialogEaster.startEvent ();
			anyEvent = true;
		}
		if (beeTime) {
			dialogBee.startEvent ();
			anyEvent = true;
		}
		if (icecreamTime) {
			dialogIcecream.startEvent ();
			anyEvent = true;
		}
		if (anyEvent) {
			shopManager.manageSpecialOffers ();
		}
		if (presentValentineActive) {
			shopManager.managePresents ();
		}
	}

	/// <summary>
	/// An event's start builds its two reward lists only on its first day (stored status 0); for an
	/// event that has already started (1 on, 2 switched off) they are built here at every launch.
	/// </summary>
	void startRunningEventRewards(){
		if (PlayerPrefs.GetInt ("event_halloween20_active", 0) != 0) {
			dialogHalloweenRewards.startFromHelper ();
			dialogHalloweenRewards2.startFromHelper ();
		}
		if (PlayerPrefs.GetInt ("event_christmas_active", 0) != 0) {
			dialogChristmasPresentRewards.startFromHelper ();
			dialogChristmasCookieRewards.startFromHelper ();
		}
		if (PlayerPrefs.GetInt ("event_love_active", 0) != 0) {
			dialogLovePresentRewards.startFromHelper ();
			dialogLoveLetterRewards.startFromHelper ();
		}
		if (PlayerPrefs.GetInt ("event_easter20_active", 0) != 0) {
			dialogEastPresentRewards.startFromHelper ();
			dialogEastEggRewards.startFromHelper ();
		}
		if (PlayerPrefs.GetInt ("event_bee20_active", 0) != 0) {
			dialogBeePresentRewards.startFromHelper ();
			dialogBeeHoneyRewards.startFromHelper ();
		}
		if (PlayerPrefs.GetInt ("event_icecream20_active", 0) != 0) {
			dialogIcePresentRewards.startFromHelper ();
			dialogIceScoopRewards.startFromHelper ();
		}
	}

	/// <summary>
	/// Shares the store page of the game through the device's share sheet.
	/// </summary>
	public void shareIntent(){
		string url = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
		string text = "I am building a city in the sky. Come and build with me: " + url;
		NativeShare share = GetComponent<NativeShare> ();
		if (share == null) {
			share = gameObject.AddComponent<NativeShare> ();
		}
		share.Share ("Build with me", string.Empty, url, text);
		analytics.logEvent_statistics ("used", "share", string.Empty);
	}

	/// <summary>
	/// The cheat menu's text field sends its command here:
	/// "x2h" elapses time (s, m, h, d), "bs12b" builds one building of 12 levels (b or g),
	/// "bm12g" uses all energy on buildings of up to 12 levels, "easyMobileTest" tests the game
	/// services. Anything else is ignored.
	/// </summary>
	public void cheatCommand(string command){
		if (deactivateCheats || command == null) {
			return;
		}
		command = command.Trim ();
		addDebugPrint ("#cheat# " + command);
		if (command == "easyMobileTest") {
			easyMobileTest ();
			return;
		}
		int number;
		if (command.Length >= 3 && command.StartsWith ("x") && "smhd".Contains (command.Substring (command.Length - 1))
			&& int.TryParse (command.Substring (1, command.Length - 2), out number)) {
			cheatElapseTime (command);
			return;
		}
		if (command.Length >= 4 && int.TryParse (command.Substring (2, command.Length - 3), out number) && number > 0) {
			if (command.StartsWith ("bs")) {
				cheatBuildSingle (command);
			} else {
				cheatBuildMulti (command);
			}
			return;
		}
		addDebugPrint ("#cheat# unknown command " + command);
	}
}
