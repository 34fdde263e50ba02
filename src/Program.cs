using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameDataEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start. It builds what the game's only scene held (the scene is not in the repository): the
/// managers, menus and dialogs, the rows of each list, the poolers and their prefabs. Scene wiring
/// (SceneWiring) fills the references left empty. Then the runner plays the game from stdin.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.SceneBuilder = BuildScene;
        BuildScene();
        Runner.Run(Console.In, Console.Out);
    }

    public static void BuildScene()
    {
        Engine.BeginSceneLoad();
        GDEDataManager.Init("gde_data", false);
        // Runtime state the scripts test for null; a reference there would change what they do.
        SceneWiring.Unwired.UnionWith(("Tower.toggledEntry Tower.toggledEntryB ResearchRevamp.toggledEntry BlueprintManager.currentEntry " +
            "Prestige.currentPromoEntry CityMap.current_cityMap_select CityMap.current_cityMap_site CityMap_site.neighborBig " +
            "TowerEntry.nextFloor Event_Generic_Spawner.target Event_HW_PumpkinSpawner.target GamemodeEntry.helper OutfitEntry.helper " +
            "Event_Generic_PresentObject.spawnerSkript FlockChild.landingSpot LandingSpot.landingChild Event_East_Egg_Clickable.arrow1 Event_East_Egg_Clickable.arrow2").Split(' '));

        // Awake runs in this order, Start too: the canvas first, the data (GDEManager) before the lists that read it.
        var canvas = Make<CanvasManager>("Canvas");
        canvas.gameObject.AddComponent<AudioSource>();
        var helper = Make<Helper2>("GameManager");
        helper.audioSource = helper.gameObject.AddComponent<AudioSource>(); // the game's sounds, stopped by the sound setting
        foreach (var t in new[] { typeof(GDEManager), typeof(DataManager), typeof(AnalyticsManager), typeof(GoogleManager),
            typeof(NotifyManager), typeof(CounterManager), typeof(SynergyManager), typeof(SpriteManager), typeof(Event_Generic_Data),
            typeof(CoroutineManager), typeof(EventManager), typeof(AdsManager), typeof(boostCash) })
            Make(t, t.Name);

        var pooler = Obj("poolerObject");
        var prefabs = Obj("Prefabs", null, false); // inactive: what it holds is only copied
        var cube = Obj("Cube", prefabs.transform);
        cube.AddComponent<Cube>().r = cube.AddComponent<Renderer>();
        pooler.AddComponent<cubePooler>().pooledObject = cube;
        pooler.GetComponent<cubePooler>().pooledObject_halloween = cube;
        pooler.AddComponent<cashPooler>().pooledObject = Burst<DollarContainerScript, DollarScript>("Dollars", prefabs.transform);
        pooler.AddComponent<xpPooler>().pooledObject = Burst<xpContainerScript, xpScript>("Stars", prefabs.transform);
        foreach (var p in pooler.GetComponents<MonoBehaviour>()) Set(p, "poolerObject", pooler);

        // The round: five build modes on the GameManager, one camera, one start slab, the podium.
        var gms = new MonoBehaviour[] { helper.gameObject.AddComponent<GameManager>(), helper.gameObject.AddComponent<GameManager_Hold>(),
            helper.gameObject.AddComponent<GameManager_Time>(), helper.gameObject.AddComponent<GameManager_Tactics>(), helper.gameObject.AddComponent<GameManager_Lucky>() };
        var cameraContainer = Obj("cameraContainer");
        var camera = Make<Camera>("Main Camera", cameraContainer.transform);
        camera.gameObject.tag = "MainCamera";
        var cubeStart = Obj("cubeStart");
        cubeStart.AddComponent<Renderer>();
        var hand = Obj("handOpject", canvas.transform, false);
        var handPressed = Obj("handPressed", hand.transform, false);
        var handText = Make<Text>("handText", hand.transform);
        var background = new Material { name = "background" };
        var foreground = new Material { name = "foreground" };
        foreach (var g in gms)
        {
            Set(g, "cameraContainer", cameraContainer);
            Set(g, "cubeStart", cubeStart.transform);
            Set(g, "handOpject", hand);
            Set(g, "handPressed", handPressed);
            Set(g, "handText", handText);
            Set(g, "materialBackground", background);
            Set(g, "materialForeground", foreground);
        }
        // The modes' own panels on the canvas, hidden until their round shows them.
        var time = (GameManager_Time)gms[2];
        Under(time, "timeUI", "targetUI resultUI");
        Under(time, "targetUI", "text_target_header text_target_time");
        Under(time, "resultUI", "text_result_header text_result_time text_result_description");
        Under(gms[3], "tacticsUI", "text_position text_position_header text_stack text_shuffles text_swaps");
        Under(gms[4], "luckyUI", "image_left image_left2 text_left_header text_left_number text_left_action image_middle_result text_middle_result " +
            "text_middle_left text_middle_right text_middle_action image_right image_right2 text_right_header text_right_number text_right_action");
        foreach (var (g, panel) in new[] { (gms[2], "timeUI"), (gms[3], "tacticsUI"), (gms[4], "luckyUI") })
        {
            Part(g, panel).transform.SetParent(canvas.transform, false);
            Hide(g, panel);
        }
        var podium = Obj("cubePodium");
        podium.AddComponent<Renderer>();
        var pods = podium.AddComponent<SetColorPodium>();
        for (int i = 1; i <= 5; i++)
        {
            var pod = Obj("pod0" + i, podium.transform);
            pod.AddComponent<Renderer>();
            Set(pods, "pod0" + i, pod);
            Set(canvas, "menu_pod0" + i, pod);
        }
        canvas.cubePodium = podium;
        canvas.cameraContainer = cameraContainer;
        var podiumAlpha = Obj("podAlpha", podium.transform); // a part tinted like the tower, at its own alpha
        podiumAlpha.AddComponent<Renderer>();
        podiumAlpha.AddComponent<SetAlphaPodium>();

        // Birds: two flocks, the landing spots on the podium and on the tower, one prefab per kind.
        var birds = Make<Birds>("Birds");
        var kinds = "pigeon sparrow crow seagull vulture butterfly hummingbird parakeet parrot toucan butterfly2 bat".Split(' ');
        foreach (var k in kinds) Set(birds, k, Make<FlockChild>(k, prefabs.transform));
        birds.landingSpotPrefab = Make<LandingSpot>("LandingSpot", prefabs.transform);
        birds.landingSpotPrefab.gameObject.AddComponent<BoxCollider>();
        birds.birdsMain = Make<FlockController>("birdsMain", birds.transform);
        birds.birdsBackground = Make<FlockController>("birdsBackground", birds.transform);
        birds.birdsMain._childPrefab = birds.birdsBackground._childPrefab = birds.pigeon;
        birds.spotsCubeStart = Make<LandingSpotController>("spotsCubeStart", birds.transform);
        birds.spotsGame = Make<LandingSpotController>("spotsGame", birds.transform);
        birds.landingSpotController = birds.spotsCubeStart;
        for (int i = 0; i < 4; i++) Make<LandingSpot>("Spot " + (i + 1), (i < 3 ? birds.spotsCubeStart : birds.spotsGame).transform).gameObject.AddComponent<BoxCollider>();

        // The home screen: header, menu, score and round results of the canvas.
        Under(canvas, "header", "header_buildings header_citizens header_income header_balance header_balance_suffix header_balance_per_second " +
            "header_gold header_heart header_build_time header_build_left header_expansion header_expansion_suffix header_expansion_per_second header_build_icon header_speed_boost");
        Under(canvas, "uiMenu", "menuButtons menuTexts buttonStart playButton");
        Under(canvas, "menuTexts", "menu_district_name menu_buildings_left");
        Under(canvas, "scoreContainer", "STACK scoreText bestText bestText_leaderboard result_newCitizens_container details_container result_allBricks_container result_newBricks_container");
        Under(canvas, "result_newCitizens_container", "result_newCitizens");
        Make<Text>("Text", canvas.result_allBricks_container.transform);
        Make<Text>("Text", canvas.result_newBricks_container.transform);
        Under(canvas, "knowHow_container", "knowHow_title knowHow_text");
        Under(canvas, "knowHow_container2", "knowHow_title2 knowHow_text2");
        canvas.touchObject = Make<TouchObject>("touchObject", canvas.transform, false).gameObject;
        canvas.moveObject = Make<MoveObject>("MoveObject", prefabs.transform).gameObject;
        canvas.numberObject = Make<NumberObject>("NumberObject", prefabs.transform).gameObject;
        canvas.friendshipObject = Make<FriendshipObject>("FriendshipObject", prefabs.transform).gameObject;
        Hide(canvas, "quit_dialog warningEnergyObject warningNotReadyObject tapToContinue knowHow_container knowHow_container2");

        // The main menus: each script on its menu, visible at load; Helper2.initializeAllMenus hides them.
        var tower = Make<Tower>("Tower", canvas.transform);
        var content = Obj("Content", tower.transform);
        tower.menuContent = content.transform;
        tower.luxuryEntry = Make<LuxuryEntry>("Luxury", content.transform).gameObject;
        // Floors are listed top down: the last "Tower" child is floor 1.
        TowerEntry above = null;
        for (int i = Count<GDEtowerData>(); i >= 1; i--)
        {
            var floor = Make<TowerEntry>("Tower " + i, content.transform);
            floor.buildingLevel = i;
            floor.nextFloor = above; // citizens move up to the floor above
            above = floor;
            Obj("Avatar", floor.transform);
            Part(floor, "progressBar").AddComponent<Image>(); // the charger recolours the bar
            Under(floor, "unlock", "text_unlock_rent text_unlock_citizens text_unlock_costValue text_unlock_costUnit");
        }
        tower.basement = Obj("Basement", tower.transform);
        for (int i = 1; i <= Count<GDEbasementData>(); i++)
        {
            var b = Make<BasementEntry>("Base " + i, tower.basement.transform);
            b.buildingLevel = i;
            Obj("Avatar (1)", b.transform);
            Part(b, "progressBar").AddComponent<Image>();
            // The production slider and switch start full and on, the row's own defaults (setContent).
            var slider = Part(b, "slider").GetComponent<Slider>();
            slider.value = 1;
            slider.onValueChanged.AddListener(b.sliderChanged);
            var toggle = Part(b, "toggle").GetComponent<Toggle>();
            toggle.isOn = true;
            toggle.onValueChanged.AddListener(b.toggleChanged);
            Under(b, "unlock", "text_unlock_expansion text_unlock_cost text_unlock_costValue text_unlock_costUnit");
        }
        Make<ChargerEntry>("Charger", tower.transform);
        Hide(Make<MoveUpMenu>("MoveUpMenu", tower.transform), "moveUpMenu");

        var upgrades = Make<MenuRevamp>("Upgrades", canvas.transform);
        var yourself = Obj("Yourself", upgrades.transform);
        var scrollYourself = Make<ScrollRect>("Scroll View Yourself", yourself.transform);
        upgrades.menuContentBuildings = Rows<BuildingEntry>(Obj("Buildings", upgrades.transform).transform, "Upgrade", Count<GDErevBuildingUpgradesData>());
        upgrades.menuContentCity = Rows<CityEntry>(Obj("City", upgrades.transform).transform, "Upgrade",
            GDEDataManager.GetAllItems<GDErevCityUpgradesData>().Select(x => x.Id).Distinct().Count());
        upgrades.menuContentWishes = Rows<WishesEntry>(Obj("Wishes", scrollYourself.transform).transform, "Upgrade", Count<GDErevWishesUpgradesData>());
        upgrades.menuContentLove = Rows<LoveEntry>(Obj("Love", scrollYourself.transform).transform, "Upgrade", Count<GDErevLoveUpgradesData>());
        upgrades.scrollRect_privateLife = scrollYourself;

        var research = Make<ResearchRevamp>("Research", canvas.transform);
        research.menuContent = Rows<ResearchEntryRevamp>(Obj("Content", research.transform).transform, "Research", Count<GDErevResearchData>());

        var shop = Make<ShopRevamp>("Shop", canvas.transform);
        shop.dr_menuContent = Rows<DailyRewardEntry>(Obj("DailyRewards", shop.transform).transform, "Day", Count<GDErevDailyRewardData>());
        // Each day is a tinted card: DailyRewardEntry colours the parent of image_background (the row).
        foreach (Transform day in shop.dr_menuContent) day.gameObject.AddComponent<Image>();
        Under(shop, "safetyDialog", "text_safetyDialog");
        Hide(shop, "dr_dialog rr_dialog safetyDialog goldNeededDialog internetNeededDialog");
        // The store scrolls vertically under a masked viewport; SnapToChild centres a section of its content there.
        shop.scrollRect = Make<ScrollRect>("Scroll View", shop.transform);
        shop.scrollRect.gameObject.AddComponent<RectTransform>();
        shop.scrollRect.horizontal = false;
        shop.scrollRect.content = Make<RectTransform>("Content", Make<Mask>("Viewport", shop.scrollRect.transform).transform);
        shop.scrollRect.content.sizeDelta = new Vector2(100, 3000);
        foreach (var section in "snap_gold snap_boosts snap_timeSaver".Split(' ')) Part(shop, section, shop.scrollRect.content);
        shop.timeSavers = "2h 12h 1d 2d".Split(' ').Select((k, i) =>
        {
            var s = Make<Shop_TimeSaver>("TimeSaver " + k, shop.transform);
            s.kind = k;
            s.gold_price = new[] { 10, 50, 80, 150 }[i];
            return s;
        }).ToArray();
        // The VIP boost cards, one per boost the inventory holds: each stronger guest doubles the price, 12 hours cost five times 1 hour.
        var boostKinds = "2x1h 2x12h 10x1h 10x12h 25x1h 25x12h 100x1h 100x12h".Split(' ');
        for (int i = 0; i < boostKinds.Length; i++)
        {
            var card = Make<Shop_Boosts>("Boost " + boostKinds[i], shop.snap_boosts);
            card.kind = boostKinds[i];
            card.gold_price = new[] { 10, 50, 20, 100, 40, 200, 80, 400 }[i];
        }
        // The events' offer panels, by the offer each event sells; the event boost raises the second line of an offer.
        foreach (var (t, n) in new[] { (typeof(Event_HW_OfferBoost), 2), (typeof(Event_XMas_OfferBoost), 3), (typeof(Event_Love_OfferBoost), 4),
            (typeof(Event_East_OfferBoost), 5), (typeof(Event_Bee_OfferBoost), 6) })
        {
            var offer = Make(t, "specialOffer0" + n, shop.transform);
            Set(shop, "specialOffer0" + n, offer.gameObject);
            Part(offer, "text_offer2").AddComponent<Tool_EventBoostText>();
        }
        int kindsOfBirds = GDEDataManager.GetAllItems<GDErevBirdsData>().Count(b => !b.Extra);
        birds.shop_menuContent = Rows<Shop_Birds>(Obj("Birds", shop.transform).transform, "Shop_Cosmetics", kindsOfBirds - 1);
        var birdDialog = Obj("BirdDialog", canvas.transform, false);
        birds.dialog_menuContent = Rows<BirdDialogEntry>(birdDialog.transform, "Bird", kindsOfBirds);
        Rows<BirdDialogEntry>(birdDialog.transform, "Extra", Count<GDErevBirdsData>() - kindsOfBirds);
        // Texts that belong to a menu or dialog, not to the home screen.
        foreach (var f in "text_header_scareTime text_header_maxTime text_header_modifier text_header_offlineTime text_header_birdCount".Split(' ')) Part(birds, f, birdDialog.transform);
        foreach (var f in "text_buildings text_city text_wishes text_love text_research".Split(' ')) Part(FirstOf<CounterManager>(), f, upgrades.transform);
        Part(helper, "moveUpPointsButtonText", tower.transform);

        var wallet = Make<Wallet>("Wallet", canvas.transform);
        wallet.wallet_entry_container = Obj("Entries", wallet.transform);
        // A page holds the largest wallet section (wishes, or the love story's family and sculptures); a note per row of three.
        int page = GDEDataManager.GetAllItems<GDErevWishesUpgradesData>().Select(x => x.WalletSection)
            .Concat(GDEDataManager.GetAllItems<GDErevLoveUpgradesData>().Select(x => x.WalletSection).Where(x => x == "family dummy" || x == "sculpture"))
            .GroupBy(x => x).Max(x => x.Count());
        for (int i = 0; i < page; i++) Kids(Obj("Entry " + (i + 1), wallet.wallet_entry_container.transform), ":Image", "0/0:Image", "1:Image", "1/0:Text", "2/0/1/0:Text");
        wallet.wallet_note_container = Obj("Notes", wallet.transform);
        for (int i = 0; i < page / 3; i++) Kids(Obj("Note " + (i + 1), wallet.wallet_note_container.transform), ":Image", "0/0/0:Image", "0/0/1:Text", "0/1:Text");
        Hide(wallet, "titleDropdown"); // opened by the title button
        Make<SwipeDetect>("SwipeDetect", canvas.transform); // reads touches whatever menu is open; turns the wallet's pages

        var blueprints = Make<BlueprintManager>("Blueprints", canvas.transform);
        blueprints.menuContentBlueprint = Rows<BlueprintEntry2>(Obj("Owned", blueprints.transform).transform, "Blueprint", 24);
        blueprints.menuContentBlueprints_buyMore = Rows<BlueprintEntry2>(Obj("BuyMore", blueprints.transform).transform, "Blueprint", Count<GDErevBlueprints2Data>());
        blueprints.menuContentBlueprintUpgrades = Rows<BlueprintUpgradeEntry>(Obj("Upgrades", blueprints.transform).transform, "BlueU", 9);
        Under(blueprints, "safetyDialog", "text_safetyDialog");
        Bind(blueprints, "energyToggle"); // the energy boost

        var prestige = Make<Prestige>("Investors", canvas.transform);
        prestige.menuContentPrestige = Rows<PrestigeEntry>(Obj("Upgrades", prestige.transform).transform, "Prestige", Count<GDErevPrestigeUpgradesData>());
        prestige.menuContentPromo = Rows<PromoEntry>(Obj("Promotion", prestige.transform).transform, "Promo", Count<GDErevPromoData>());
        prestige.towerMenu = tower.gameObject;
        Hide(prestige, "confirmDialog under100Dialog moreThan10Dialog waitDialog upgrade_dialog");

        var shuffle = Make<ShuffleManager>("Shuffle", canvas.transform);
        var cityMap = Make<CityMap>("CityMap", canvas.transform, false);
        cityMap.menuContent = Obj("Sites", cityMap.transform).transform;
        for (int r = 1; r <= 3; r++)
            for (int c = 1; c <= 3; c++)
                Make<CityMap_site>(r + "." + c, cityMap.menuContent);
        for (int i = 0; i < 8; i++) cityMap.go_selection_buildings.Add(Make<CityMap_select>("Select " + (i + 1), cityMap.transform).transform);
        // Sites and choices frame their background with an Outline.
        foreach (var x in cityMap.GetComponentsInChildren<MonoBehaviour>(true).Where(x => x is CityMap_site || x is CityMap_select))
            Part(x, "background").AddComponent<Outline>();
        // The grid: each site links to its four neighbours; the centre is a free site, the others need a link.
        var sites = cityMap.menuContent.Cast<Transform>().Select(t => t.GetComponent<CityMap_site>()).ToArray();
        for (int i = 0; i < sites.Length; i++)
        {
            if (i >= 3) sites[i].neighbors_north.Add(sites[i - 3]);
            if (i < 6) sites[i].neighbors_south.Add(sites[i + 3]);
            if (i % 3 > 0) sites[i].neighbors_west.Add(sites[i - 1]);
            if (i % 3 < 2) sites[i].neighbors_east.Add(sites[i + 1]);
        }
        sites[4].neededConnectionsCounter = 0;
        sites[4].bool_isInitialAvailable = true;
        // The big special site outside the grid: the middle site of each edge links to it on its outer side.
        var big = Make<CityMap_specialBig>("Big", cityMap.menuContent);
        big.siteBigNumber = 1;
        Under(big, "site_grayedOut", "text_emptySite_links");
        foreach (var (i, side) in new[] { (1, "n"), (5, "e"), (7, "s"), (3, "w") })
        {
            sites[i].neighborBig = big;
            sites[i].neighborBigDirection = side;
            big.neighbors.Add(sites[i]);
        }

        // Managers with a part on the home screen.
        var flags = Make<FlagManager>("FlagManager", canvas.transform);
        foreach (var f in typeof(FlagManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var flag = Part(flags, f.Name).AddComponent<Flag>(); // a badge that shakes now and then
            flag.flagObject = flag.transform;
        }
        var tasks = Make<TaskManager>("TaskManager", canvas.transform);
        // A panel's texts sit inside it, so they show and hide with it.
        var tasksReal = Make<TaskManagerReal>("TaskManagerReal", canvas.transform);
        foreach (var m in new MonoBehaviour[] { tasks, tasksReal })
        {
            Under(m, "taskObject", "text_counter text_description");
            Under(m, "newTask_dialogObject", "text_newTask_dialogDescription text_newTask_dialogReward newTask_timeLimit");
            Under(m, "runningWaitingObject", "runningObject waitingObject");
            Under(m, "runningObject", "text_running_task text_running_reward");
        }
        Under(tasks, "taskObject", "background_normal descriptionObject shimmerObject");
        Under(tasks, "tutorial_dialogObject", "text_tutorial_dialogDescription text_tutorial_dialogReward");
        Under(tasksReal, "runningObject", "text_running_time");
        Under(tasksReal, "waitingObject", "text_waiting_time");
        Hide(tasks, "tutorial_dialogObject newTask_dialogObject runningWaitingObject");
        Hide(tasksReal, "taskObject newTask_dialogObject runningWaitingObject");
        var tutorial = Make<TutorialManager>("TutorialManager", canvas.transform);
        var hints = Make<HintReminder>("HintReminder", canvas.transform);
        foreach (var k in ("firstVisit tower01 tower02 tower03 home01 home02 home03 home04 blueprint01 blueprint02 research01 prestige01 friendship " +
            "rate ad adBonus highSociety turboCharger researchBirds beta01 beta02 beta03 beta04 gamemode release01").Split(' '))
            Obj(k, hints.transform, false);
        tutorial.hintReminder = hints;
        tutorial.basement = tower.basement;
        tutorial.towerEntry = content.transform.GetChild(content.transform.childCount - 1).GetComponent<TowerEntry>(); // floor 1
        foreach (var t in new[] { typeof(QuestionManager), typeof(SpeedUpManager), typeof(QuoteManager), typeof(TooltipManager) })
            Make(t, t.Name, canvas.transform);
        Under(FirstOf<QuestionManager>(), "questionDialog", "scrollRect text_question").SetActive(false);
        Under(FirstOf<SpeedUpManager>(), "speedUpButton", "text_number");

        // Dialogs, hidden until opened.
        var dialogs = new[] { typeof(BuildResultMenu), typeof(Dialog_WelcomeBack), typeof(Dialog_Settings), typeof(Dialog_Rate), typeof(Dialog_Gamemode), typeof(Dialog_Inventory),
            typeof(Dialog_Outfit), typeof(Dialog_Diary), typeof(Janine_Dialog), typeof(WheelManager), typeof(Dialog_NewVersion),
            typeof(Dialog_Child), typeof(Dialog_BiggestWish), typeof(Dialog_HappyEnding), typeof(Dialog_Marriage),
            typeof(Dialog_Halloween), typeof(Dialog_HalloweenRewards), typeof(Dialog_HalloweenRewards2),
            typeof(Event_XMas_Dialog_Christmas), typeof(Event_XMas_Dialog_Rewards), typeof(Event_XMas_Dialog_Rewards2),
            typeof(Event_Love_Dialog_Love), typeof(Event_Love_Dialog_Rewards), typeof(Event_Love_Dialog_Rewards2),
            typeof(Event_East_Dialog_Easter), typeof(Event_East_Dialog_Rewards), typeof(Event_East_Dialog_Rewards2),
            typeof(Event_Bee_Dialog_Bee), typeof(Event_Bee_Dialog_Rewards), typeof(Event_Bee_Dialog_Rewards2),
            typeof(Event_Ice_Dialog_Icecream), typeof(Event_Ice_Dialog_Rewards), typeof(Event_Ice_Dialog_Rewards2) };
        foreach (var t in dialogs)
        {
            var d = Make(t, t.Name, canvas.transform, false);
            if (t.GetField("dialog") != null) Set(d, "dialog", d.gameObject); // an event dialog opens itself, as a surprise does
        }
        var result = canvas.GetComponentInChildren<BuildResultMenu>(true);
        result.menuContent = Obj("Floors", result.transform).transform;
        for (int i = 11; i >= 1; i--) Kids(Obj("Con " + i, result.menuContent), "0:Image", "1:Image", "2:Image", "3:Text", "4:Text");
        var modes = canvas.GetComponentInChildren<Dialog_Gamemode>(true);
        foreach (var m in "regular:0 hold:3 time:6 tactics:12 lucky:20".Split(' '))
        {
            var e = Make<GamemodeEntry>(m.Split(':')[0], modes.transform);
            e.kind = m.Split(':')[0];
            e.counter_max = m.Split(':')[1];
            Set(modes, "mode_" + e.kind, e);
        }
        var outfits = canvas.GetComponentInChildren<Dialog_Outfit>(true);
        foreach (var m in "regular:0:1:0 chic:10:2:0 sporty:50:2:0 smart:10:2:0 skilled:100:3:0 friendly:500:3:0 musically:30:3:0 diligent:20:4:0 lovely:100:4:0 speedy:0:5:100".Split(' '))
        {
            var v = m.Split(':');
            var e = Make<OutfitEntry>(v[0], outfits.transform);
            e.kind = v[0];
            e.counter_max = v[1];
            e.friendship_gain = int.Parse(v[2]);
            e.gold_price = int.Parse(v[3]);
            if (v[0] != "regular") Set(outfits, "outfit_" + v[0], e);
        }
        var inventory = canvas.GetComponentInChildren<Dialog_Inventory>(true);
        foreach (var f in typeof(Dialog_Inventory).GetFields().Where(f => f.Name.StartsWith("entry_") && f.FieldType == typeof(GameObject)))
        {
            var g = Obj(f.Name, inventory.transform);
            Kids(g, "0/0:Image", "0/1:Text", "1/0/0:Text");
            f.SetValue(inventory, g);
        }
        inventory.iconContainer = Obj("icons", inventory.transform).transform;
        foreach (var k in boostKinds) Obj(k, inventory.iconContainer);
        Hide(inventory, "entry_active board_object overwriteDialog vip_dialog"); // shown while a VIP stays / when asked
        var janine = canvas.GetComponentInChildren<Janine_Dialog>(true);
        // The quiz opens over any screen (the random event starts it), so it sits on the canvas, not in her dialog.
        janine.go_aDialog = Make<Janine_QuestionDialog>("QuestionDialog", canvas.transform, false).gameObject;
        Under(janine.go_aDialog.GetComponent<Janine_QuestionDialog>(), "go_comment", "text_comment1 text_comment2");
        janine.allTimers = new List<Janine_Timers> { Make<Janine_Timers>("bowling", janine.transform), Make<Janine_Timers>("movie", janine.transform) };
        // The 8-hour gift is present 1, the 36-hour gift present 4 (Janine_Timers.collectPresent); the factors are a guess.
        janine.allTimers[0].present_number = 1;
        janine.allTimers[0].present_factor = 0.25f;
        janine.allTimers[1].present_number = 4;
        janine.allTimers[1].present_factor = 1f;
        foreach (var timer in janine.allTimers)
        {
            Hide(timer, "presentDialog");
            Kids(Make<Tool_Melnitz>("button_thanks", timer.presentDialog.transform).gameObject, "0:Text"); // "Thanks, <her name>"
        }
        // Her name heads her dialog, her picture wears her outfit; beside the home quote she dresses for the season.
        Make<Text>("text_name", janine.transform).gameObject.AddComponent<Tool_Melnitz2>().text = "#";
        Make<Tool_HalloweenMelnitz>("Melnitz", janine.transform);
        Make<Tool_AvatarOutfits>("Avatar", FirstOf<QuoteManager>().transform);
        canvas.GetComponentInChildren<Dialog_Diary>(true).gameObject.AddComponent<Tool_MenuSound>(); // the diary opens with a page sound
        var events = FirstOf<EventManager>();
        Under(events, "randomMenu", "text_quote text_title text_news text_shuffleNumber text_shuffleLimit text_button01 text_button02 shuffleObject shuffleGold luckObject go_doubleUp");
        Under(events, "luckObject", "text_luckText");
        Under(events, "go_doubleUp", "text_doubleUp_description text_doubleUp_multi1 text_doubleUp_multi2");
        Hide(events, "randomMenu luckObject");
        Set(hints, "hint_child", canvas.GetComponentInChildren<Dialog_Child>(true).gameObject);
        Set(hints, "hint_biggestWish", canvas.GetComponentInChildren<Dialog_BiggestWish>(true).gameObject);
        Set(hints, "hint_happyEnding", canvas.GetComponentInChildren<Dialog_HappyEnding>(true).gameObject);
        Set(hints, "hint_marriage", canvas.GetComponentInChildren<Dialog_Marriage>(true).gameObject);
        // The story dialogs write their lines into texts[]: two for a marriage, five for a birth.
        var marriage = canvas.GetComponentInChildren<Dialog_Marriage>(true);
        marriage.texts = Enumerable.Range(1, 2).Select(i => Make<Text>("Text " + i, marriage.transform)).ToArray();
        var birth = canvas.GetComponentInChildren<Dialog_Child>(true);
        birth.texts = Enumerable.Range(1, 5).Select(i => Make<Text>("Text " + i, birth.transform)).ToArray();

        // Seasonal events: the rows of each reward list (found by name under menuContent, one per data item) and the
        // gift shops of the second lists.
        EventRows<Dialog_HalloweenRewards, Event_HW_DialogEntry>("Hallo", Count<GDErevHalloweenRewardsData>());
        EventRows<Dialog_HalloweenRewards2, Event_HW_DialogEntry2>("Hallo", Count<GDErevHalloween2RewardsData>());
        EventRows<Event_XMas_Dialog_Rewards, Event_XMas_Presents_DialogEntry>("Christ", Count<GDErevChristmasRewardsData>());
        EventRows<Event_XMas_Dialog_Rewards2, Event_XMas_Cookies_DialogEntry>("Christ", Count<GDErevCookieRewardsData>());
        EventRows<Event_Love_Dialog_Rewards, Event_Love_Presents_DialogEntry>("Love", Count<GDErevLoveRewardsData>());
        EventRows<Event_Love_Dialog_Rewards2, Event_Love_Letters_DialogEntry>("Love", Count<GDErevLetterRewardsData>());
        EventRows<Event_East_Dialog_Rewards, Event_East_DialogEntry>("Event", Count<GDErevEasterRewardsData>());
        EventRows<Event_East_Dialog_Rewards2, Event_East_DialogEntry2>("Event", Count<GDErevEggRewardsData>());
        EventRows<Event_Bee_Dialog_Rewards, Event_Bee_DialogEntry>("Event", Count<GDErevBeeRewardsData>());
        EventRows<Event_Bee_Dialog_Rewards2, Event_Bee_DialogEntry2>("Event", Count<GDErevHoneyRewardsData>());
        EventRows<Event_Ice_Dialog_Rewards, Event_Ice_DialogEntry>("Event", Count<GDErevIceRewardsData>());
        EventRows<Event_Ice_Dialog_Rewards2, Event_Ice_DialogEntry2>("Event", Count<GDErevIce2RewardsData>());
        EventShops<Dialog_HalloweenRewards2, Event_HW_Special_Shop>("go_allTrucks", "go_truck");
        EventShops<Event_XMas_Dialog_Rewards2, Event_XMas_Special_Baker>("go_allTrucks", "go_truck");
        EventShops<Event_Love_Dialog_Rewards2, Event_Love_Special_Gifts>("go_allTrucks", "go_truck");
        EventShops<Event_Ice_Dialog_Rewards2, Event_Ice_Special_Truck>("go_allTrucks", "go_truck");
        EventShops<Event_Bee_Dialog_Rewards2, Event_Bee_Special_Hive>(null, "go_hive");
        var eggs = EventShops<Event_East_Dialog_Rewards2, Event_East_Egg_Present>("go_allPresents", "go_present");
        eggs.go_rooster = Make<Event_East_Egg_Rooster>("go_rooster", eggs.transform).gameObject;
        // An egg order and an egg present list their eggs as children "egg1".."egg9", each with its count text.
        var eggLists = new[] { eggs.go_present1, eggs.go_present2, eggs.go_present3 }.Select(p => Part(p.GetComponent<Event_East_Egg_Present>(), "eggContainer").transform);
        foreach (var list in eggLists.Append(Part(eggs, "order_eggContainer").transform))
            for (int i = 1; i <= 9; i++) Kids(Obj("egg" + i, list), "0:Text");
        // The egg store: a button per kind, kinds 1-3 from the start and in each row an expansion shows the kinds it adds
        // to the orders. An arrow trades eggs of a kind for one egg of the next dearer kind: as many as the two kinds'
        // order weights differ, rounded up.
        var store = Part(eggs, "go_eggContainer").transform;
        Event_East_Egg_Clickable cheaper = null;
        foreach (var (row, rowKinds) in new[] { (store, "1 3:10 2:3"), (Part(eggs, "go_eggs2", store).transform, "6:2 4:2"), (Part(eggs, "go_eggs25", store).transform, "5:3"),
            (Part(eggs, "go_eggs3", store).transform, "9:2 7:2"), (Part(eggs, "go_eggs35", store).transform, "8:2") })
            foreach (var k in rowKinds.Split(' ').Select(x => x.Split(':')))
            {
                var egg = Make<Event_East_Egg_Clickable>("Egg " + k[0], row);
                egg.egg_number = int.Parse(k[0]);
                if (cheaper != null)
                {
                    cheaper.arrow1 = Make<Event_East_Egg_Arrow>("Arrow " + cheaper.egg_number + " to " + k[0], row);
                    cheaper.arrow1.go_from = cheaper;
                    cheaper.arrow1.go_to = egg;
                    cheaper.arrow1.eggsNeeded = int.Parse(k[1]);
                }
                cheaper = egg;
            }
        // Bee exchangers and second jar are shown and hidden with their panel; the sweets refiller and the
        // ice rows write into texts below their images.
        var bees = FirstOf<Event_Bee_Dialog_Rewards2>();
        foreach (var f in "image_exchange image_exchange2 image_jar2".Split(' ')) Part(bees, f, Obj(f + " panel", bees.transform).transform);
        Under(bees, "go_jarDialog", "text_jarDialog_honey text_jarDialog_footer text_jarDialog_adSkips").SetActive(false); // a jar opens it
        Kids(Part(FirstOf<Dialog_HalloweenRewards2>(), "image_refiller"), "0:Text");
        foreach (Transform row in FirstOf<Event_Ice_Dialog_Rewards2>().menuContent) Under(row.GetComponent<Event_Ice_DialogEntry2>(), "image_bgLeft", "text_unlock text_title");
        Hide(FirstOf<Event_Ice_Dialog_Rewards2>(), "go_toppingsDialog"); // opened by a delivery once toppings are unlocked
        // The surprise rounds of the secret rewards, beside the lists.
        EventSurprise<Event_XMas_Dialog_Rewards, Event_XMas_Dialog_Surprise>();
        EventSurprise<Event_Love_Dialog_Rewards, Event_Love_Dialog_Surprise>();
        EventSurprise<Event_East_Dialog_Rewards, Event_East_Dialog_Surprise>();
        EventSurprise<Event_Bee_Dialog_Rewards, Event_Bee_Dialog_Surprise>();
        // Each event's on/off toggle and each reward list's hide toggle.
        foreach (var d in new Component[] { FirstOf<Dialog_Halloween>(), FirstOf<Event_XMas_Dialog_Christmas>(), FirstOf<Event_Love_Dialog_Love>(),
            FirstOf<Event_East_Dialog_Easter>(), FirstOf<Event_Bee_Dialog_Bee>(), FirstOf<Event_Ice_Dialog_Icecream>() })
            Bind(d, "toggle");
        foreach (var d in new Component[] { FirstOf<Dialog_HalloweenRewards>(), FirstOf<Event_XMas_Dialog_Rewards>(), FirstOf<Event_East_Dialog_Rewards>(),
            FirstOf<Event_Bee_Dialog_Rewards>(), FirstOf<Event_Ice_Dialog_Rewards>() })
            Bind(d, "toggleGraphic");
        FirstOf<Dialog_HalloweenRewards>().surpriseDialog = Obj("Dialog_HalloweenSurprise", canvas.transform, false);
        // The podium's present spawners (shown by the present events) and pumpkin spawners (Halloween): each keeps one
        // to tap at its spot; later ones are copies of the plain or a rarer, richer kind.
        var eventData = FirstOf<Event_Generic_Data>();
        eventData.podiumEventClickable = Obj("podiumEventClickable", podium.transform, false);
        var presentKinds = new[] { "orig", "special01", "special02", "special03", "special04" }.Select(k => Clickable<Event_Generic_PresentObject>("Present " + k, prefabs.transform)).ToArray();
        for (int i = 1; i <= 3; i++)
        {
            var s = Make<Event_Generic_Spawner>("Event_Generic_PresentContainer (" + i + ")", eventData.podiumEventClickable.transform);
            s.containerPosition = Obj("Position", s.transform).transform;
            s.target = Clickable<Event_Generic_PresentObject>("Present", s.containerPosition).transform;
            s.replace = s.replace_orig = presentKinds[0].transform;
            for (int k = 1; k <= 4; k++) Set(s, "replace_special0" + k, presentKinds[k].transform);
        }
        var halloween = FirstOf<Dialog_Halloween>();
        halloween.podiumPumpkins = Obj("podiumPumpkins", podium.transform, false);
        halloween.pumpkinSpawner = eventData.podiumEventClickable_hw = Obj("pumpkinSpawner", halloween.podiumPumpkins.transform, false);
        var pumpkinKinds = new[] { "orig", "special01", "special02", "special03" }.Select(k => Clickable<BreakableObject>("Pumpkin " + k, prefabs.transform)).ToArray();
        for (int i = 1; i <= 3; i++)
        {
            var s = Make<Event_HW_PumpkinSpawner>("Pumpkin Container (" + i + ")", halloween.pumpkinSpawner.transform);
            s.containerPosition = Obj("Position", s.transform).transform;
            var pumpkin = Clickable<BreakableObject>("Pumpkin", s.containerPosition);
            pumpkin.pumpkinScript = s; // the scene's first pumpkin knows its spawner; clones are told on spawning
            s.target = pumpkin.transform;
            s.replace = s.replace_orig = pumpkinKinds[0].transform;
            for (int k = 1; k <= 3; k++) Set(s, "replace_special0" + k, pumpkinKinds[k].transform);
        }

        // The rating's five stars; the settings' own dialogs start hidden.
        var rate = FirstOf<Dialog_Rate>();
        rate.stars = Enumerable.Range(1, 5).Select(i => Make<Image>("Star " + i, rate.transform)).ToArray();
        var settings = FirstOf<Dialog_Settings>();
        Hide(settings, "dialog_notReady dialog_funFacts dialog_newGameExtreme dialog_googlePlay pleaseWait dialog_check");
        // Its toggles start as a new game has them (all on but fast stacking), so loading unchanged settings calls no handler.
        foreach (var k in "music sound lefthand prestige baseLoss adSkips stacking notifications updates".Split(' '))
        {
            Part(settings, "toggle_" + k).GetComponent<Toggle>().isOn = k != "stacking";
            Bind(settings, "toggle_" + k, "toggleChanged_" + k);
        }

        // The navigation: the menus and dialogs that the menu buttons and scripts open.
        var ui = Make<UIMenuManager>("UIMenuManager", canvas.transform);
        ui.camera_main = camera;
        ui.menu_tower = helper.towerMenu = tower.gameObject;
        ui.menu_upgrades = helper.revampedUpgradeMenu = upgrades.gameObject;
        ui.menu_upgrades_buildings = upgrades.menuContentBuildings.gameObject;
        ui.menu_upgrades_city = upgrades.menuContentCity.gameObject;
        ui.menu_upgrades_yourself = yourself;
        ui.menu_research = helper.researchMenu = research.gameObject;
        ui.menu_store = helper.shopMenu = shop.gameObject;
        ui.menu_more_wallet = helper.walletMenu = wallet.gameObject;
        ui.menu_more_blueprints = helper.blueprintMenu = blueprints.gameObject;
        ui.menu_more_investors = helper.prestigeMenu = prestige.gameObject;
        ui.menu_more_shuffle = helper.shuffleMenu = shuffle.gameObject;
        ui.menu_more_cityMap = cityMap.gameObject;
        ui.menu_more_settings = canvas.GetComponentInChildren<Dialog_Settings>(true).gameObject;
        ui.menu_more_rate = canvas.GetComponentInChildren<Dialog_Rate>(true).gameObject;
        ui.dialog_store_wheel = canvas.GetComponentInChildren<WheelManager>(true).gameObject;
        ui.dialog_store_bird = birdDialog;
        ui.menu_more_secretary = janine.gameObject;
        helper.welcomeBackMenu = canvas.GetComponentInChildren<Dialog_WelcomeBack>(true).gameObject;
        FirstOf<AnalyticsManager>().dialog_newAppVersion = canvas.GetComponentInChildren<Dialog_NewVersion>(true).gameObject;
        Hide(ui, "menu_more menu_ad menu_more_settings menu_more_rate menu_more_tasks menu_more_share menu_more_feedback");
        Under(helper, "achievementPopup", "achievement_normal achievement_title achievement_failed");
        foreach (var g in new[] { helper.achievement_normal, helper.achievement_title })
            for (int i = 0; i < 3; i++) Make<Text>("Text " + (i + 1), g.transform);
        Hide(helper, "achievementPopup cheatMenuObject VSSHARE");
        Hide(FirstOf<AdsManager>(), "waitingDialog"); // shown while an ad loads
        Hide(FirstOf<boostCash>(), "boostTowerMenu waitingDialog"); // the cash boost menu opens from the tower
        var adSkips = Make<Tool_AdSkips>("Tool_AdSkips", FirstOf<boostCash>().boostTowerMenu.transform);
        Under(adSkips, "go_toggle", "toggle text_toggle"); // beside its ad button
        Bind(adSkips, "toggle");

        Engine.EndSceneLoad();
    }

    // ---- table helpers ----------------------------------------------------------------------

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // What sits on the canvas is UI, on a RectTransform.
        if (parent != null && parent.root.GetComponent<CanvasManager>() != null) g.AddComponent<RectTransform>();
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return (T)Make(typeof(T), name, parent, active);
    }

    static Component Make(Type t, string name, Transform parent = null, bool active = true)
    {
        var g = Obj(name, parent, active);
        return t == typeof(Transform) ? g.transform : g.AddComponent(t);
    }

    static T FirstOf<T>() where T : Component
    {
        foreach (var g in Engine.AllGameObjects)
        {
            var c = g.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    static int Count<T>() where T : IGDEData { return GDEDataManager.GetAllItems<T>().Count; }

    static void Set(object target, string field, object value)
    {
        var f = target.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
        if (f == null) throw new MissingFieldException(target.GetType().Name, field);
        f.SetValue(target, value);
    }

    // n rows named "<prefix> 1".."<prefix> n" under content, each carrying T.
    static Transform Rows<T>(Transform content, string prefix, int n) where T : Component
    {
        for (int i = 1; i <= n; i++) Make<T>(prefix + " " + i, content);
        return content;
    }

    // An event reward list's rows under its menuContent.
    static void EventRows<TDialog, TEntry>(string prefix, int n) where TDialog : Component where TEntry : Component
    {
        Rows<TEntry>(Part(FirstOf<TDialog>(), "menuContent").transform, prefix, n);
    }

    // The three gift shops of an event's second list (fields <field>1..3, numbered), under their panel if it has one.
    static TDialog EventShops<TDialog, TShop>(string panel, string field) where TDialog : Component where TShop : Component
    {
        var d = FirstOf<TDialog>();
        var parent = panel == null ? d.transform : Part(d, panel).transform;
        for (int i = 1; i <= 3; i++)
        {
            var s = Make<TShop>(field + i, parent);
            Set(s, "present_number", i);
            Set(d, field + i, s.gameObject);
        }
        return d;
    }

    // The surprise round a present list's secret reward opens (beside the list, which may be closed); it closes itself
    // when the time is up.
    static void EventSurprise<TDialog, TSurprise>() where TDialog : Component where TSurprise : Component
    {
        var d = FirstOf<TDialog>();
        var s = Make<TSurprise>(typeof(TSurprise).Name, d.transform.parent, false);
        Set(s, "dialog", s.gameObject);
        Set(d, "surpriseDialog", s.gameObject);
    }

    // A present or pumpkin to tap: its script, the collider it switches off when broken, the open animation.
    static T Clickable<T>(string name, Transform parent) where T : Component
    {
        var c = Make<T>(name, parent);
        Set(c, "col", c.gameObject.AddComponent<BoxCollider>());
        c.gameObject.AddComponent<Animation>();
        return c;
    }

    // Children at index paths ("1/0:Text" = child 0 of child 1, ":Image" = the object itself), each carrying its component.
    static void Kids(GameObject g, params string[] specs)
    {
        foreach (var spec in specs)
        {
            var t = g.transform;
            var path = spec.Split(':');
            foreach (var step in path[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = int.Parse(step);
                while (t.childCount <= i) Obj("Child " + t.childCount, t);
                t = t.GetChild(i);
            }
            var type = typeof(Text).Assembly.GetType("UnityEngine.UI." + path[1]) ?? typeof(Text).Assembly.GetType("UnityEngine." + path[1]);
            if (t.GetComponent(type) == null) t.gameObject.AddComponent(type);
        }
    }

    // What the scene gives a field of s: a child of parent (the script's object by default) named
    // after the field, carrying the field's component; a GameObject or a button also an Image.
    static GameObject Part(Component s, string name, Transform parent = null)
    {
        var f = s.GetType().GetField(name);
        if (f == null) throw new MissingFieldException(s.GetType().Name, name);
        var v = f.GetValue(s);
        if (v != null) return v as GameObject ?? ((Component)v).gameObject;
        var g = Obj(name, parent ?? s.transform);
        if (f.FieldType == typeof(GameObject) || typeof(Selectable).IsAssignableFrom(f.FieldType)) g.AddComponent<Image>();
        f.SetValue(s, f.FieldType == typeof(GameObject) ? g : f.FieldType == typeof(Transform) ? g.transform : (object)g.AddComponent(f.FieldType));
        return g;
    }

    // The named fields of s as children of one parent: s's field of that name, or a new child.
    static GameObject Under(Component s, string parent, string fields)
    {
        var p = s.GetType().GetField(parent) != null ? Part(s, parent) : Obj(parent, s.transform);
        foreach (var name in fields.Split(' ')) Part(s, name, p.transform);
        return p;
    }

    // The toggle field of s calls s's handler with its new value when it changes, as the scene binds its onValueChanged.
    static void Bind(Component s, string toggle, string handler = "toggleChanged")
    {
        var call = (UnityAction<bool>)Delegate.CreateDelegate(typeof(UnityAction<bool>), s, handler);
        Part(s, toggle).GetComponent<Toggle>().onValueChanged.AddListener(call);
    }

    // The named fields of s start hidden.
    static void Hide(Component s, string fields)
    {
        foreach (var name in fields.Split(' ')) Part(s, name).SetActive(false);
    }

    // A pooled burst: a container script with five pieces (Image, Rigidbody2D and the piece script each).
    static GameObject Burst<TContainer, TPiece>(string name, Transform parent) where TContainer : MonoBehaviour where TPiece : MonoBehaviour
    {
        var root = Make<TContainer>(name, parent);
        var pieces = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var p = Obj("Piece " + (i + 1), root.transform);
            p.AddComponent<Image>();
            p.AddComponent<Rigidbody2D>();
            Set(p.AddComponent<TPiece>(), typeof(TPiece) == typeof(DollarScript) ? "dollar" : "xp", p);
            pieces[i] = p;
        }
        Set(root, "dollarContainer", root.gameObject);
        Set(root, typeof(TContainer) == typeof(DollarContainerScript) ? "dollars" : "xps", pieces);
        return root.gameObject;
    }
}
