/*
 * Switches the game's screens. triggerButton, the entry for the main bar, records the chosen kind,
 * moves the pushed-button highlight, hides the other menus and shows one, sets the speed-up button
 * and then asks TutorialManager.checkForHint for hints. triggerButton_more, triggerButton_upgrades
 * and triggerButton_dialog do the same for more-menu pages, upgrade tabs and dialogs, and
 * closeMenu uses menuKind and menuSection to return to the last page. The quick-buy button cycles
 * a saved amount and, while pressed, sends a purchase to the handler for menuKind. No main button
 * responds until helper.startUpDone is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
/// <summary>
/// UI Menu manager
/// </summary>
public class UIMenuManager : MonoBehaviour {

	public Helper2 helper;

    //button for highlight
    public GameObject button_home_pushed;
    public GameObject button_tower_pushed;
    public GameObject button_upgrades_pushed;
    public GameObject button_research_pushed;
    public GameObject button_more_pushed;
    public GameObject button_store_pushed;

    //quickbuy
    public Text text_quickBuy;
    public GameObject button_quickBuy_tower;
    public Text text_quickBuy_tower;
    /// <summary>
    /// Set by quickBuy_buttonDown and cleared by quickBuy_buttonUp. Every purchase path checks it
    /// first.
    /// </summary>
    public bool quickBuy_buttonPressed = false;
    /// <summary>
    /// Set true after each tower quick buy.
    /// </summary>
    public bool quickBuy_used = false;
    /// <summary>
    /// The amount shown on the quick-buy button: one of 1, 10, 25, 100, Opt or Max. It is cycled by
    /// changeQuickBuyText and saved under rev_uimenu_quickbuy_select.
    /// </summary>
    private string quickBuyContent = "1";

    private Coroutine cr_quickBuy;


    //upgrade highlighting
    public GameObject button_upgrades_buildings_pushed;
    public GameObject button_upgrades_city_pushed;
    public GameObject button_upgrades_yourself_pushed;

    //menus content
    public GameObject menu_tower;
    public GameObject menu_upgrades;
    public GameObject menu_research;
    public GameObject menu_more;
    public GameObject menu_ad;
    public GameObject menu_store;

    public GameObject menu_upgrades_buildings;
    public GameObject menu_upgrades_city;
    public GameObject menu_upgrades_yourself;

    public GameObject menu_more_wallet;
    public GameObject menu_more_blueprints;
    public GameObject menu_more_investors;
    public GameObject menu_more_shuffle;
    public GameObject menu_more_settings;
    public GameObject menu_more_rate;
    public GameObject menu_more_share;
    public GameObject menu_more_feedback;
    public GameObject menu_more_tasks;
    public GameObject menu_more_cityMap;
    public GameObject menu_more_secretary;


    public GameObject dialog_store_wheel;
    public GameObject dialog_store_bird;


    public GameObject button_speedUp;
    public GameObject button_scareAll;


    public Text text_version;

    //storage to save which kind of menu was clicked
    public string menuKind = "home";
    public string menuSection = "normal"; //stores the section of the more menu, to handle proper back buttons
    public string menuKindUpgrades = "buildings"; //stores the section of the more upgrades
    public string dialogKind = string.Empty; //store dialog kind

    //quickBuy stats
    public int quickBuyCounter = 0;


    /// <summary>
    /// opening and closing menus
    /// </summary>
    public CanvasGroup cg_tower;

    public CanvasGroup cg_upgrades;
    public CanvasGroup cg_upgrades_buildings;
    public CanvasGroup cg_upgrades_city;
    public CanvasGroup cg_upgrades_yourself;

    public CanvasGroup cg_research;

    public CanvasGroup cg_more;
       
    public CanvasGroup cg_store;

    public CanvasGroup cg_wallet;
    public CanvasGroup cg_blueprints;
    public CanvasGroup cg_investors;
    public CanvasGroup cg_shuffle;

    public Camera camera_main;
    public Camera camera_wheel;

    /// <summary>
    /// state vars
    /// </summary>
    /// 
    public bool eventMenuOpen = false;

    /// <summary>
    /// Hidden when the blueprints page opens.
    /// </summary>
    public GameObject menu_play;
 




    // Use this for initialization
    void Start () {

        //make sure to open main page
        menu_upgrades_buildings.SetActive(true);
        // Buildings is the visible upgrades tab at start, which matches the initial value of
        // menuKindUpgrades.
        menu_upgrades_city.SetActive(false);
        menu_upgrades_yourself.SetActive(false);

        button_speedUp.SetActive(false);
        button_scareAll.SetActive(false);

        text_version.text = "Version " + Application.version;

        // The wheel camera stays off until openDialog("wheel") enables it, and closeDialog turns
        // it off again.
        camera_wheel.enabled = false;

}


    /// <summary>
    /// function called by ui menu buttons. different actions depending on button pressed
    /// </summary>
    /// <param name="kind"></param>
    public void triggerButton(string kind)
    {
        // Presses are ignored until startup finishes. This also silences closeHint("veryFirst")
        // and closeMenu, since both call this method.
        if (helper.startUpDone == false) return;

        // The more button opens an overlay without overwriting menuKind. Example: on tower, press
        // more, then back: menuKind is still tower and menuSection is normal, so closeMenu calls
        // triggerButton("tower") and the tower reopens.
        if (kind != "more")
        {
            menuKind = kind;
            menuSection = "normal";
        }
        setQuickBuyText(kind);
        changeHighlighting(kind);
        openMenu(kind);

        showSpeedUpButton(kind);
                
        // The hint check runs last, after the new menu is already active.
        helper.tutorialManager.checkForHint(kind);
    }

    /// <summary>
    /// the highlighting of the main menu
    /// </summary>
    /// <param name="kind"></param>
    void changeHighlighting(string kind)
    {
        disableAllPushedButtons();

        if (kind == "home")
        {
            button_home_pushed.SetActive(true);
        }
        else if (kind == "tower")
        {
            button_tower_pushed.SetActive(true);
        }
        else if (kind == "upgrades")
        {
            button_upgrades_pushed.SetActive(true);
        }
        else if (kind == "research")
        {
            button_research_pushed.SetActive(true);
        }
        else if (kind == "more")
        {
            button_more_pushed.SetActive(true);
        }
        else if (kind == "store")
        {
            button_store_pushed.SetActive(true);
        }
    }

    /// <summary>
    /// switch all pushed buttons off
    /// </summary>
    void disableAllPushedButtons()
    {
        button_home_pushed.SetActive(false);
        button_tower_pushed.SetActive(false);
        button_upgrades_pushed.SetActive(false);
        button_research_pushed.SetActive(false);
        button_more_pushed.SetActive(false);
        button_store_pushed.SetActive(false);
    }


    /// <summary>
    /// open requested menu
    /// </summary>
    /// <param name="kind"></param>
    void openMenu(string kind)
    {
        // For every kind except more, all menus are hidden and the main camera is switched off,
        // and only home switches it back on. The more kind leaves the camera and the open menu as
        // they were.
        if (kind != "more")
        {
            disableAllMenus();
            camera_main.enabled = false;
            button_quickBuy_tower.SetActive(false);
        }

        if (kind == "home")
        {
            camera_main.enabled = true;
        }

        if (kind == "tower")
        {
            menu_tower.SetActive(true);
            button_quickBuy_tower.SetActive(true);
            // Opening the tower starts the shimmer effects and asks helper to refresh the
            // expansion and dollar buttons.
            helper.tower.startAllShimmer();

			helper.updateExpansionButtons = true;
			helper.updateDollarButtons = true;

			if (helper.speedUpManager.speedUpSection != "tower" && helper.speedUpManager.speedUpSection != "basement" )
			{ // dont change speed up toggles if in basement
                helper.speedUpManager.deselectToggles();
            }
        }
        else if (kind == "upgrades")
        {
            menu_upgrades.SetActive(true);
        }
        else if (kind == "research")
        {
            menu_research.SetActive(true);
            // Research deselects the speed-up toggles unless the speed-up section is already
            // research.
            if (helper.speedUpManager.speedUpSection != "research")
            {
                helper.speedUpManager.deselectToggles();
            }
        }
        else if (kind == "store")
        {
            menu_store.SetActive(true);
            // The store refreshes its time-saver entries each time it opens.
            helper.shop.updateAllTimeSaver();
        }
        else if (kind == "more")
        {
            menu_more.SetActive(true);
        }




        // Clears the flag named after the opened menu. For example, the home flag set by
        // closeHint("tower03") is removed when home opens.
        helper.flagManager.removeFlag(kind);
    }

    /// <summary>
    /// close all big menus
    /// </summary>
    void disableAllMenus()
    {
        menu_tower.SetActive(false);
        menu_upgrades.SetActive(false);
        menu_research.SetActive(false);
        menu_store.SetActive(false);

        menu_more.SetActive(false);
        menu_more_wallet.SetActive(false);
        // Resets helper.menuOpen, which triggerButton_more sets to wallet.
        helper.menuOpen = string.Empty;
        menu_more_blueprints.SetActive(false);
        menu_more_investors.SetActive(false);
        menu_more_shuffle.SetActive(false);
        // The city map saves its state every time all menus are hidden, whether or not it was
        // open.
        helper.cityMap.saveBeforeQuit();
        menu_more_cityMap.SetActive(false);
    }

    /// <summary>
    /// used for back buttons in more section dialogs like investors, settings
    /// </summary>
    /// <param name="kind"></param>
    public void closeMenu(string kind)
    {
        print("closeMenu " + kind + " with " + menuSection);
        if (kind == "more")
        {
            // menuSection normal reopens a main page through triggerButton, and moreMenu reopens a
            // more sub-page through triggerButton_more. Kinds other than more do nothing.
            if (menuSection == "normal")
            {
                triggerButton(menuKind);
            }
            if (menuSection == "moreMenu")
            {
                triggerButton_more(menuKind);
            }
        }
    }

    /// <summary>
    /// shows the speed up button only in specific menus like tower and research
    /// </summary>
    /// <param name="kind"></param>
    void showSpeedUpButton(string kind)
    {
        if (kind == "tower" || kind == "research")
        {
            button_speedUp.SetActive(true);
        }
        else
        {
            button_speedUp.SetActive(false);
        }
    }

    void showScareAllButton(string kind)
    {
        // Acts only when birds_scareButton is 1. Otherwise the button keeps its current state.
        if (PlayerPrefs.GetInt("birds_scareButton") == 1)
        {
            if (kind == "home")
            {
                button_scareAll.SetActive(true);
            }
            else
            {
                button_scareAll.SetActive(false);
            }
        }
    }

    public void initializeQuickBuy()
    {
        // Restores the saved amount, which defaults to 1, and hands it to the tower. Example: a
        // saved 25 shows x25, while a saved Max shows Max without the prefix.
        quickBuyContent = PlayerPrefs.GetString("rev_uimenu_quickbuy_select", "1");

        if (quickBuyContent != "Max"
            && quickBuyContent != "Opt"
            )
        {
            text_quickBuy_tower.text = "x" + quickBuyContent;
        }
        else
        {
            text_quickBuy_tower.text = quickBuyContent;
        }

        helper.tower.setCount(quickBuyContent);
    }


    void setQuickBuyText(string kind)
    {
        // Refreshes the label on every menu change using the same x-prefix rule as
        // initializeQuickBuy.
        if (quickBuyContent != "Max"
        && quickBuyContent != "Opt"
        )
        {
            text_quickBuy_tower.text = "x" + quickBuyContent;
        }
        else
        {
            text_quickBuy_tower.text = quickBuyContent;
        }
    }

    /// <summary>
    /// button called by ui menu qickbuy button
    /// </summary>
    public void clickQuickBuy()
    {
        // Acts only while the button is held, and menuKind picks the handler. Other kinds, such as
        // home or wallet, buy nothing and leave quickBuyCounter unchanged.
        if (quickBuy_buttonPressed == true)
        {
            if (menuKind == "upgrades")
            {
                useQuickBuyUpgrade();
                quickBuyCounter += 1;
            }
            else if (menuKind == "research")
            {
                useQuickBuyResearch();
                quickBuyCounter += 1;
            }
            else if (menuKind == "investors")
            {
                useQuickBuyInvestors();
                quickBuyCounter += 1;
            }
            else if (menuKind == "tower")
            {
                useQuickBuyTower();
                quickBuyCounter += 1;
            }
        }
    }



    public void changeQuickBuyText()
    {
        print("changeQuickBuyText with " + quickBuyContent);

        // Cycles 1, 10, 25, 100, Opt, Max and back to 1. A value outside this set is left as it is
        // and saved again unchanged.
        if (quickBuyContent == "1")
        {
            quickBuyContent = "10";
        }
        else if (quickBuyContent == "10")
        {
            quickBuyContent = "25" ;
        }
        else if (quickBuyContent == "25")
        {
            quickBuyContent = "100";
        }
        else if (quickBuyContent == "100")
        {
            quickBuyContent = "Opt";
        }
        else if (quickBuyContent == "Opt")
        {
            quickBuyContent = "Max";
        }
        else if (quickBuyContent == "Max")
        {
            quickBuyContent = "1";
        }

        if (quickBuyContent != "Max"
            && quickBuyContent != "Opt"
            )
        {
            text_quickBuy_tower.text = "x" + quickBuyContent;
        }
        else
        {
            text_quickBuy_tower.text = quickBuyContent;
        }

        // The tower receives the new amount, and the choice is saved so that initializeQuickBuy
        // can restore it in the next session.
        helper.tower.setCount(quickBuyContent);
        helper.playClickSound();

        PlayerPrefs.SetString("rev_uimenu_quickbuy_select", quickBuyContent);
    }

  
    /// <summary>
    /// button called in upgrade menu. uses the quickbuy mode to buy more of the selected upgrade
    /// </summary>
    void useQuickBuyUpgrade()
    {
        // menuKindUpgrades picks which menuRevamp purchase coroutine runs. The coroutine is
        // started on this component, so it stops if this GameObject is deactivated.
        if (menuKindUpgrades == "buildings")
        {
            StartCoroutine(helper.menuRevamp.quickBuyBuildings_full());
        }
        if (menuKindUpgrades == "city")
        {
            StartCoroutine(helper.menuRevamp.quickBuyCity_full());
        }
        if (menuKindUpgrades == "yourself")
        {
            StartCoroutine(helper.menuRevamp.quickBuyWishes_full());
        }

        // The statistics count goes up once per call, even when menuKindUpgrades matches none of
        // the three tabs.
        PlayerPrefs.SetInt("statistics_quickbuyUsed", PlayerPrefs.GetInt("statistics_quickbuyUsed", 0) + 1);
    }

    /// <summary>
    /// called by ui menu quickbuy button
    /// </summary>
    void useQuickBuyResearch()
    {
        StartCoroutine(helper.researchRevamp.quickBuyResearch_full());
        PlayerPrefs.SetInt("statistics_quickbuyUsed", PlayerPrefs.GetInt("statistics_quickbuyUsed", 0) + 1);
    }

    void useQuickBuyInvestors()
    {
        StartCoroutine(helper.prestige.quickBuyPrestige_full());
        PlayerPrefs.SetInt("statistics_quickbuyUsed", PlayerPrefs.GetInt("statistics_quickbuyUsed", 0) + 1);
    }


    public void quickBuy_buttonDown()
    {
        // One purchase is made immediately on press. Nothing in this method repeats it while the
        // button is held.
        quickBuy_buttonPressed = true;
        clickQuickBuy();
    }

    public void quickBuy_buttonUp()
    {
        quickBuy_buttonPressed = false;
    }

    /// <summary>
    /// coroutine executing quickbuy functions. cancels as soon as the trigger button has been released or tha menu switched
    /// </summary>
    /// <returns></returns>
    IEnumerator cr_useQuickBuyTower()
    {
		// Waits for helper.opt_delay_02, then checks again that the button is still held and the
		// tower menu is still open. A release or a menu switch during the wait therefore cancels
		// the purchase.
		yield return helper.opt_delay_02;
        if (quickBuy_buttonPressed == true && menuKind == "tower")
        {
            helper.tower.quickBuy();
            quickBuy_used = true;
            PlayerPrefs.SetInt("statistics_quickbuyUsed", PlayerPrefs.GetInt("statistics_quickbuyUsed", 0) + 1);
        }
    }

    void useQuickBuyTower()
    {
        // The same checks as cr_useQuickBuyTower, but without the delay.
        if (quickBuy_buttonPressed == true && menuKind == "tower")
        {
            helper.tower.quickBuy();
            quickBuy_used = true;
            PlayerPrefs.SetInt("statistics_quickbuyUsed", PlayerPrefs.GetInt("statistics_quickbuyUsed", 0) + 1);
        }
    }

    //UPGRADE MENU
    public void triggerButton_upgrades(string kind)
    {
        print("Open menu " + kind);
        // Stored so that clickQuickBuy can route upgrade purchases to the open tab.
        menuKindUpgrades = kind;
        changeHighlighting_upgrades(kind);
        openMenu_upgrades(kind);
    }


    /// <summary>
    /// the highlihgting of the upgrades menu
    /// </summary>
    /// <param name="kind"></param>
    void changeHighlighting_upgrades(string kind)
    {
        disableAllPushedButtons_upgrades();

        if (kind == "buildings")
        {
            button_upgrades_buildings_pushed.SetActive(true);
        }
        else if (kind == "city")
        {
            button_upgrades_city_pushed.SetActive(true);
        }
        else if (kind == "yourself")
        {
            button_upgrades_yourself_pushed.SetActive(true);
        }
    }

    /// <summary>
    /// switch all pushed buttons off
    /// </summary>
    void disableAllPushedButtons_upgrades()
    {
        button_upgrades_buildings_pushed.SetActive(false);
        button_upgrades_city_pushed.SetActive(false);
        button_upgrades_yourself_pushed.SetActive(false);
    }

    /// <summary>
    /// open requested menu
    /// </summary>
    /// <param name="kind"></param>
    void openMenu_upgrades(string kind)
    {
        disableAllMenus_upgrades();

        if (kind == "buildings")
        {
            menu_upgrades_buildings.SetActive(true);
            helper.flagManager.removeFlag(kind);
        }
        else if (kind == "city")
        {
            menu_upgrades_city.SetActive(true);
            helper.flagManager.removeFlag(kind);
        }
        else if (kind == "yourself")
        {
            menu_upgrades_yourself.SetActive(true);
            helper.flagManager.removeFlag(kind);
            // Opening the yourself tab also clears the loveHeader flag.
            helper.flagManager.removeFlag("loveHeader");
        }
    }

    /// <summary>
    /// close all big menus
    /// </summary>
    void disableAllMenus_upgrades()
    {
        menu_upgrades_buildings.SetActive(false);
        menu_upgrades_city.SetActive(false);
        menu_upgrades_yourself.SetActive(false);
    }



    // MORE MENU

    public void triggerButton_more(string kind)
    {
        menuKind = kind;
        // Sub-pages set menuSection to moreMenu, so closeMenu("more") reopens this page through
        // this method rather than through triggerButton.
        menuSection = "moreMenu";
        button_more_pushed.SetActive(false);
        button_home_pushed.SetActive(false);

        // disableAllMenus also hides menu_more and saves the city map, so the sub-page replaces
        // the overlay. The main camera is not touched here.
        disableAllMenus();
        setQuickBuyText(kind);

        if (kind == "wallet")
        {
            menu_more_wallet.SetActive(true);
            helper.menuOpen = "wallet";
            helper.wallet.showWalletSection("fromMenu");
            button_upgrades_pushed.SetActive(false);
        }
        else if (kind == "investors")
        {
            menu_more_investors.SetActive(true);
        }
        else if (kind == "blueprints")
        {
            menu_more_blueprints.SetActive(true);
            menu_play.SetActive(false);
            helper.flagManager.removeFlag("playBlueprints");
        }
        else if (kind == "shuffle")
        {
            menu_more_shuffle.SetActive(true);
        }
        
        // cityMap is checked in a separate if after the chain. Unknown kinds open nothing but
        // still clear their flag and run the hint check.
        if (kind == "cityMap")
        {
            menu_more_cityMap.SetActive(true);
            button_upgrades_pushed.SetActive(false);
        }
        
        helper.flagManager.removeFlag(kind);

        // While the tutorial runs, blueprints and investors have cases in checkForHint, and the
        // other sub-pages fall to its default branch, which hides the reminder.
        helper.tutorialManager.checkForHint(kind);
    }



    // DIALOG MENU

    public void triggerButton_dialog(string kind)
    {
        print("Open dialog " + kind);
        // dialogKind holds the open dialog until closeDialog clears it.
        dialogKind = kind;
        openDialog(kind);
    }

    
    void openDialog(string kind)
    {

        if (kind == "wheel")
        {
            dialog_store_wheel.SetActive(true);
            camera_wheel.enabled = true;
        }
        else if (kind == "bird")
        {
            dialog_store_bird.SetActive(true);
        }
        else if (kind == "rate")
        {
            menu_more_rate.SetActive(true);
            menu_more_rate.GetComponent<Dialog_Rate>().setContent();
        }
        else if (kind == "share")
        {
            helper.shareIntent();
        }
        else if (kind == "feedback")
        {
            string email = "support@studio.example";
            // Opens a mail draft with an escaped subject and an empty body, then logs a
            // content-view app event through the Facebook SDK.
            string subject = helper.dialogRate.MyEscapeURL("Feedback on Sky Tower Tycoon");
            Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=");


            var parameters1 = new Dictionary<string, object>();
            parameters1["fb_content_id"] = "clicked_feedback_button";
            parameters1["fb_description"] = "The user clicked the Send Feedback button.";
            parameters1["fb_success"] = "1";
            Facebook.Unity.FB.LogAppEvent("fb_mobile_content_view", parameters: parameters1);
        }
        else if (kind == "bugreport")
        {
            string email = "support@studio.example";
            string subject = helper.dialogRate.MyEscapeURL("Bug Report for Sky Tower Tycoon");
            // The prompt and the device report from getSystemInfo are escaped separately and then
            // joined into the mailto body.
            string body = helper.dialogRate.MyEscapeURL("Thank you for reporting a bug. Please describe the bug and also the steps you did before it occurred:")
                + helper.dialogRate.MyEscapeURL(getSystemInfo());
            Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
            print(body);
        }
        else if (kind == "survey")
        {
            // The survey and social kinds only open a fixed web page with Application.OpenURL.
            Application.OpenURL("https://forms.example/survey");
        }
        else if (kind == "facebook")
        {
            Application.OpenURL("https://social.example/game-page/");
        }
        else if (kind == "settings")
        {
            menu_more_settings.SetActive(true);
        }

        // Clears the flag named after the dialog, even for kinds that open nothing.
        helper.flagManager.removeFlag(kind);
    }

    public void closeDialog()
    {
        dialogKind = string.Empty;
        camera_wheel.enabled = false;
    }




    // Canvas Group manager to make menus appear fast, without pop
    public void cg_enable(CanvasGroup kind)
    {
        // Shows the group and lets it receive input without changing its GameObject. Only cg_more
        // also toggles its GameObject, in both directions.
        kind.alpha = 1;
        kind.blocksRaycasts = true;

        if (kind == cg_more)
        {
            //only as back up, if something with cg goes wrong
            menu_more.SetActive(true);
        }
    }

    /// <summary>
    /// hides the given canvas group and stops it from blocking raycasts
    /// </summary>
    /// <param name="kind"></param>
    public void cg_disable(CanvasGroup kind)
    {
        kind.alpha = 0;
        kind.blocksRaycasts = false;

        if (kind == cg_more)
        {
            //only as back up, if something with cg goes wrong
            menu_more.SetActive(false);
        }
    }


    public void openCloseEventDialog(bool status)
    {
        eventMenuOpen = status;
    }


    public string getSystemInfo()
    {
        // The leading blank lines put the report below space for the player's own text. Each later
        // line is a bracketed label followed by a value from SystemInfo or Screen; memory sizes
        // are in megabytes, and Screen.dpi is 0 when Unity cannot determine it.
        string myInfo = "\n\n\n\n\n\n\nSYSTEM INFO";
        myInfo += "\nThis information helps us to narrow down the bug. Delete it if you don't want to share it.";
        myInfo += "\n";

        myInfo = myInfo + "\n[system info]" + SystemInfo.deviceModel;
        myInfo = myInfo + "\n[game version]" + Application.version;
        myInfo = myInfo + "\n[type]" + SystemInfo.deviceType;
        myInfo = myInfo + "\n[os version]" + SystemInfo.operatingSystem;

        myInfo = myInfo + "\n[system memory size]" + SystemInfo.systemMemorySize;
        myInfo = myInfo + "\n[graphic memory size]" + SystemInfo.graphicsMemorySize;
        myInfo = myInfo + "\n[graphic max texSize]" + SystemInfo.maxTextureSize;

        myInfo = myInfo + "\n[screen size] " + Screen.width + " x " + Screen.height;
        myInfo = myInfo + "\n[screen pixel density dpi] " + Screen.dpi;

        return myInfo;
    }
}
