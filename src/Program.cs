using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameDataEditor;
using UnityEngine;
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
            "Event_Generic_PresentObject.spawnerSkript FlockChild.landingSpot LandingSpot.landingChild").Split(' '));

        // Awake runs in this order, Start too: the canvas first, the data (GDEManager) before the lists that read it.
        var canvas = Make<CanvasManager>("Canvas");
        canvas.gameObject.AddComponent<AudioSource>();
        var helper = Make<Helper2>("GameManager");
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

        // Birds: two flocks, the landing spots on the podium and on the tower, one prefab per kind.
        var birds = Make<Birds>("Birds");
        var kinds = "pigeon sparrow crow seagull vulture butterfly hummingbird parakeet parrot toucan butterfly2 bat".Split(' ');
        foreach (var k in kinds) Set(birds, k, Make<FlockChild>(k, prefabs.transform));
        birds.landingSpotPrefab = Make<LandingSpot>("LandingSpot", prefabs.transform);
        birds.birdsMain = Make<FlockController>("birdsMain", birds.transform);
        birds.birdsBackground = Make<FlockController>("birdsBackground", birds.transform);
        birds.birdsMain._childPrefab = birds.birdsBackground._childPrefab = birds.pigeon;
        birds.spotsCubeStart = Make<LandingSpotController>("spotsCubeStart", birds.transform);
        birds.spotsGame = Make<LandingSpotController>("spotsGame", birds.transform);
        birds.landingSpotController = birds.spotsCubeStart;
        for (int i = 0; i < 3; i++) Make<LandingSpot>("Spot " + (i + 1), birds.spotsCubeStart.transform);
        Make<LandingSpot>("Spot", birds.spotsGame.transform);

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
        for (int i = Count<GDEtowerData>(); i >= 1; i--)
        {
            var floor = Make<TowerEntry>("Tower " + i, content.transform);
            floor.buildingLevel = i;
            Obj("Avatar", floor.transform);
        }
        tower.basement = Obj("Basement", tower.transform);
        for (int i = 1; i <= Count<GDEbasementData>(); i++)
        {
            var b = Make<BasementEntry>("Base " + i, tower.basement.transform);
            b.buildingLevel = i;
            Obj("Avatar (1)", b.transform);
        }
        Make<ChargerEntry>("Charger", tower.transform);
        Make<MoveUpMenu>("MoveUpMenu", tower.transform);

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
        shop.timeSavers = "2h 12h 1d 2d".Split(' ').Select((k, i) =>
        {
            var s = Make<Shop_TimeSaver>("TimeSaver " + k, shop.transform);
            s.kind = k;
            s.gold_price = new[] { 10, 50, 80, 150 }[i];
            return s;
        }).ToArray();
        int kindsOfBirds = GDEDataManager.GetAllItems<GDErevBirdsData>().Count(b => !b.Extra);
        birds.shop_menuContent = Rows<Shop_Birds>(Obj("Birds", shop.transform).transform, "Shop_Cosmetics", kindsOfBirds - 1);
        var birdDialog = Obj("BirdDialog", canvas.transform, false);
        birds.dialog_menuContent = Rows<BirdDialogEntry>(birdDialog.transform, "Bird", kindsOfBirds);
        Rows<BirdDialogEntry>(birdDialog.transform, "Extra", Count<GDErevBirdsData>() - kindsOfBirds);

        var wallet = Make<Wallet>("Wallet", canvas.transform);
        wallet.wallet_entry_container = Obj("Entries", wallet.transform);
        for (int i = 0; i < 10; i++) Kids(Obj("Entry " + (i + 1), wallet.wallet_entry_container.transform), "0/0:Image", "1:Image", "1/0:Text", "2/0/1/0:Text");
        wallet.wallet_note_container = Obj("Notes", wallet.transform);
        for (int i = 0; i < 3; i++) Kids(Obj("Note " + (i + 1), wallet.wallet_note_container.transform), "0/0/0:Image", "0/0/1:Text", "0/1:Text");

        var blueprints = Make<BlueprintManager>("Blueprints", canvas.transform);
        blueprints.menuContentBlueprint = Rows<BlueprintEntry2>(Obj("Owned", blueprints.transform).transform, "Blueprint", 24);
        blueprints.menuContentBlueprints_buyMore = Rows<BlueprintEntry2>(Obj("BuyMore", blueprints.transform).transform, "Blueprint", Count<GDErevBlueprints2Data>());
        blueprints.menuContentBlueprintUpgrades = Rows<BlueprintUpgradeEntry>(Obj("Upgrades", blueprints.transform).transform, "BlueU", 9);

        var prestige = Make<Prestige>("Investors", canvas.transform);
        prestige.menuContentPrestige = Rows<PrestigeEntry>(Obj("Upgrades", prestige.transform).transform, "Prestige", Count<GDErevPrestigeUpgradesData>());
        prestige.menuContentPromo = Rows<PromoEntry>(Obj("Promotion", prestige.transform).transform, "Promo", Count<GDErevPromoData>());
        prestige.towerMenu = tower.gameObject;

        var shuffle = Make<ShuffleManager>("Shuffle", canvas.transform);
        var cityMap = Make<CityMap>("CityMap", canvas.transform, false);
        cityMap.menuContent = Obj("Sites", cityMap.transform).transform;
        for (int r = 1; r <= 3; r++)
            for (int c = 1; c <= 3; c++)
            {
                var site = Make<CityMap_site>(r + "." + c, cityMap.menuContent);
                site.background = Make<Image>("background", site.transform);
                site.background.gameObject.AddComponent<Outline>();
            }
        for (int i = 0; i < 8; i++) cityMap.go_selection_buildings.Add(Make<CityMap_select>("Select " + (i + 1), cityMap.transform).transform);

        // Managers with a part on the home screen.
        var flags = Make<FlagManager>("FlagManager", canvas.transform);
        var tasks = Make<TaskManager>("TaskManager", canvas.transform);
        Make<TaskManagerReal>("TaskManagerReal", canvas.transform);
        var tutorial = Make<TutorialManager>("TutorialManager", canvas.transform);
        var hints = Make<HintReminder>("HintReminder", canvas.transform);
        foreach (var k in ("firstVisit tower01 tower02 tower03 home01 home02 home03 home04 blueprint01 blueprint02 research01 prestige01 friendship " +
            "rate ad adBonus highSociety turboCharger researchBirds beta01 beta02 beta03 beta04 gamemode release01").Split(' '))
            Obj(k, hints.transform, false);
        tutorial.hintReminder = hints;
        foreach (var t in new[] { typeof(QuestionManager), typeof(SpeedUpManager), typeof(QuoteManager), typeof(TooltipManager), typeof(BuildResultMenu) })
            Make(t, t.Name, canvas.transform);
        var result = canvas.GetComponentInChildren<BuildResultMenu>();
        result.menuContent = Obj("Floors", result.transform).transform;
        for (int i = 11; i >= 1; i--) Kids(Obj("Con " + i, result.menuContent), "0:Image", "1:Image", "2:Image", "3:Text", "4:Text");

        // Dialogs, hidden until opened.
        var dialogs = new[] { typeof(Dialog_WelcomeBack), typeof(Dialog_Settings), typeof(Dialog_Rate), typeof(Dialog_Gamemode), typeof(Dialog_Inventory),
            typeof(Dialog_Outfit), typeof(Dialog_Diary), typeof(Janine_Dialog), typeof(WheelManager), typeof(Dialog_NewVersion),
            typeof(Dialog_Child), typeof(Dialog_BiggestWish), typeof(Dialog_HappyEnding), typeof(Dialog_Marriage),
            typeof(Dialog_Halloween), typeof(Dialog_HalloweenRewards), typeof(Dialog_HalloweenRewards2),
            typeof(Event_XMas_Dialog_Christmas), typeof(Event_XMas_Dialog_Rewards), typeof(Event_XMas_Dialog_Rewards2),
            typeof(Event_Love_Dialog_Love), typeof(Event_Love_Dialog_Rewards), typeof(Event_Love_Dialog_Rewards2),
            typeof(Event_East_Dialog_Easter), typeof(Event_East_Dialog_Rewards), typeof(Event_East_Dialog_Rewards2),
            typeof(Event_Bee_Dialog_Bee), typeof(Event_Bee_Dialog_Rewards), typeof(Event_Bee_Dialog_Rewards2),
            typeof(Event_Ice_Dialog_Icecream), typeof(Event_Ice_Dialog_Rewards), typeof(Event_Ice_Dialog_Rewards2) };
        foreach (var t in dialogs) Make(t, t.Name, canvas.transform, false);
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
        foreach (var k in "2x1h 2x12h 10x1h 10x12h 25x1h 25x12h 100x1h 100x12h".Split(' ')) Obj(k, inventory.iconContainer);
        var janine = canvas.GetComponentInChildren<Janine_Dialog>(true);
        janine.go_aDialog = Make<Janine_QuestionDialog>("QuestionDialog", janine.transform, false).gameObject;
        janine.allTimers = new List<Janine_Timers> { Make<Janine_Timers>("bowling", janine.transform), Make<Janine_Timers>("movie", janine.transform) };
        Set(hints, "hint_child", canvas.GetComponentInChildren<Dialog_Child>(true).gameObject);
        Set(hints, "hint_biggestWish", canvas.GetComponentInChildren<Dialog_BiggestWish>(true).gameObject);
        Set(hints, "hint_happyEnding", canvas.GetComponentInChildren<Dialog_HappyEnding>(true).gameObject);
        Set(hints, "hint_marriage", canvas.GetComponentInChildren<Dialog_Marriage>(true).gameObject);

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
        Hide(helper, "achievementPopup cheatMenuObject VSSHARE");

        Engine.EndSceneLoad();
    }

    // ---- table helpers ----------------------------------------------------------------------

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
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

    // Children at index paths ("1/0:Text" = child 0 of child 1), each carrying its component.
    static void Kids(GameObject g, params string[] specs)
    {
        foreach (var spec in specs)
        {
            var t = g.transform;
            var path = spec.Split(':');
            foreach (var step in path[0].Split('/'))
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
