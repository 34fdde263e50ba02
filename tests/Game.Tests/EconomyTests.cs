using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The idle city: tower floors, basements, charger, blueprints, research, upgrades and wishes.</summary>
    public class EconomyTests : SceneTest
    {
        /// <summary>
        /// n counts from 1: floor 1 is entry 0.
        /// </summary>
        TowerEntry Floor(int n) { return helper.tower.allTowerEntries[n - 1].GetComponent<TowerEntry>(); }
        BasementEntry Base(int n) { return helper.tower.allBasementEntries[n - 1].GetComponent<BasementEntry>(); }
        /// <summary>
        /// setBalance adds its amount to the balance, so the tests pass "target - Dollars" to reach
        /// an exact figure. Stars reads the "Expansion" balance.
        /// </summary>
        double Dollars { get { return helper.getBalance("Dollar"); } }
        double Stars { get { return helper.getBalance("Expansion"); } }

        // The player comes back to a saved game: the scene loads again from the prefs.
        Helper2 Relaunch()
        {
            // After a relaunch the tests use the returned Helper2 rather than helper, since the
            // scene's objects are loaded anew. Three seconds are run before the GameManager is
            // looked up.
            Application.LoadLevel(0);
            Engine.RunFor(3f);
            return GameObject.Find("GameManager").GetComponent<Helper2>();
        }

        T Row<T>(Transform content, System.Func<T, bool> match) where T : Component
        {
            // Inactive children are skipped, so a row hidden after its last purchase is never
            // matched. First throws InvalidOperationException when no active row matches.
            return content.Cast<Transform>().Select(t => t.GetComponent<T>()).First(e => e.gameObject.activeSelf && match(e));
        }

        // ---- 9. tower floors --------------------------------------------------------------------

        [Fact]
        public void FloorPaysRentEveryCycleAndALevelCostsItsPrice()
        {
            PlayerPrefs.SetInt("hint_gotTower01", 1); // the tutorial hint was seen
            helper.cheatCommand("bs12b"); // a finished round brings citizens
            Engine.RunFor(1f);
            var floor = Floor(1);
            double rent = floor.income, before = Dollars;
            Engine.RunFor(2f); // floor 1 pays once every 2 s
            Assert.Equal(before + rent, Dollars, 3);

            floor.buyNext();

            Assert.Equal(before + rent - 10, Dollars, 3);
            Assert.Equal(2f, PlayerPrefs.GetFloat("rev_level_1_level"));
            Assert.Equal("Lvl 2", floor.text_upgradeLevel.text);
            Assert.Equal(2 * rent, floor.income, 3);
        }

        [Fact]
        public void FloorsUnlockOneAfterAnotherAndOnlyWhenPaid()
        {
            helper.cheatCommand("bs12b");
            Engine.RunFor(0.5f);
            // Adding minus the current balance leaves zero dollars, so the first unlock below
            // cannot be paid.
            helper.setBalance(-Dollars, "Dollar");

            Floor(2).unlock_buy(); // 1000 $ missing
            helper.setBalance(5000, "Dollar");
            Floor(3).unlock_buy(); // floor 2 comes first
            // The default of 1 means a missing key still counts as one floor.
            Assert.Equal(1f, PlayerPrefs.GetFloat("rev_maxTower", 1));
            Assert.Equal(5000, Dollars, 3);

            Floor(2).unlock_buy();

            Assert.Equal(2f, PlayerPrefs.GetFloat("rev_maxTower", 1));
            Assert.Equal(4000, Dollars, 3);
            Assert.Contains(Floor(2), helper.tower.allTowerEntriesData);
            Assert.True(Floor(3).unlock.activeSelf);
        }

        [Fact]
        public void CountButtonsBuyTenLevelsAtTheSeriesPriceOrAsManyAsAffordable()
        {
            PlayerPrefs.SetInt("hint_gotTower01", 1);
            helper.cheatCommand("bs12b");
            helper.uiMenuManager.triggerButton("tower"); // the count buttons are in the open tower menu
            Engine.RunFor(0.5f);
            helper.setBalance(1000 - Dollars, "Dollar");
            helper.tower.setCount("10");
            Engine.RunFor(1f);
            double balance = Dollars;

            Floor(1).buyNext(); // 10 levels: 10 * (1.07^10 - 1) / 0.07

            // Going from level L to L+1 costs 10 * 1.07^(L-1), which is 10 $ for level 2. Levels 2
            // to 11 therefore sum to 10 * (1.967151 - 1) / 0.07 ≈ 138.16 $. 1.07f is the float
            // value widened to double, about 5e-8 above 1.07. That shifts the total by about 3e-5,
            // more than the six-decimal tolerance allows.
            Assert.Equal(balance - 10 * (System.Math.Pow(1.07f, 10) - 1) / (1.07f - 1), Dollars, 6);
            Assert.Equal(11f, PlayerPrefs.GetFloat("rev_level_1_level"));
            Assert.Equal("2", PlayerPrefs.GetString("rev_level_1_speed_multiplier")); // the level-10 reward

            helper.tower.setCount("Max");
            Engine.RunFor(1f);
            Floor(1).buyNext();
            float level = PlayerPrefs.GetFloat("rev_level_1_level"); // all it could pay for: the next level is too dear
            // At level L the next level costs 10 * 1.07^(L-1), so Max leaves a balance that is not
            // negative and is below that price. Level > 12 shows that the roughly 862 $ left after
            // the ten levels bought more than one level.
            Assert.True(level > 12 && Dollars >= 0 && Dollars < 10 * System.Math.Pow(1.07, level - 1));
        }

        [Fact]
        public void MovingUpShiftsThirtyPercentOfAFloorsCitizensAndUsesAPoint()
        {
            helper.cheatCommand("bs12b");
            Engine.RunFor(0.5f);
            helper.setBalance(1000, "Dollar");
            Floor(2).unlock_buy();
            helper.setBalance(1, "Gold");
            helper.moveUpMenu.openMenu();
            helper.moveUpMenu.buyWithGold(); // 1 gold = 3 points
            helper.moveUpMenu.clickedMoveUpButton();
            Assert.True(Floor(1).button_MoveUp.activeSelf);
            float low = PlayerPrefs.GetFloat("rev_level_1_citizens"), high = PlayerPrefs.GetFloat("rev_level_2_citizens");

            Floor(1).moveUpCitizens();

            // A move keeps 70 % on floor 1 and adds 30 % to floor 2. For example, 100 citizens
            // leave 70 below and add 30 above.
            Assert.Equal(low * 0.7f, PlayerPrefs.GetFloat("rev_level_1_citizens"), 2);
            Assert.Equal(high + low * 0.3f, PlayerPrefs.GetFloat("rev_level_2_citizens"), 2);
            Assert.Equal(2, PlayerPrefs.GetInt("rev_moveUp_points"));
            Floor(1).moveUpCitizens();
            Floor(1).moveUpCitizens();
            // One gold gave three points and each move spends one, so the third move uses the
            // last.
            Assert.Equal(0, PlayerPrefs.GetInt("rev_moveUp_points"));
            Assert.False(Floor(1).button_MoveUp.activeSelf); // out of points: move-up mode ends
        }

        [Fact]
        public void MoveUpPointsCostStarsOrGoldAndAShortBalanceBuysNone()
        {
            helper.moveUpMenu.openMenu();
            helper.moveUpMenu.buyWithXP();
            helper.moveUpMenu.buyWithGold();
            Assert.Equal(0, PlayerPrefs.GetInt("rev_moveUp_points"));

            helper.setBalance(10000, "Expansion");
            helper.moveUpMenu.buyWithXP();

            Assert.Equal(1, PlayerPrefs.GetInt("rev_moveUp_points"));
            Assert.Equal(0, Stars, 3);
            // The 10000 stars paid exactly for the first point. The second is priced at 1e6, shown
            // with "✪" and only the first word of formMoney's text.
            Assert.Equal("✪" + helper.formMoney(1e6).Split(' ')[0], helper.moveUpMenu.priceText.text); // the next point costs 100 times more
        }

        // ---- 10. basements and synergy ----------------------------------------------------------

        // Base 1 unlocked for its 3 stars, with floor 1's rent at zero so that only the base changes the dollars.
        void UnlockBaseOneWithNoRent()
        {
            // Zero citizens make floor 1's rent zero; updateTowerEntries is called after the pref
            // is changed.
            PlayerPrefs.SetFloat("rev_level_1_citizens", 0);
            helper.tower.updateTowerEntries();
            helper.setBalance(3, "Expansion");
            Base(1).unlock_buy();
        }

        [Fact]
        public void BasementTurnsDollarsIntoStarsOnlyWhileItCanPayTheLoss()
        {
            UnlockBaseOneWithNoRent();
            Assert.Equal(1f, PlayerPrefs.GetFloat("rev_maxBasement"));
            Assert.Equal(0, Stars, 3);

            // Four seconds cover at least one 3 s cycle, so no star means the base skipped it for
            // want of dollars.
            Engine.RunFor(4f); // no dollars for the 5 $ loss: no stars
            Assert.Equal(0, Stars, 3);

            helper.setBalance(100 - Dollars, "Dollar");
            Engine.RunFor(3f); // one 3 s cycle: 1 star for 5 $
            Assert.Equal(1, Stars, 3);
            // 100 - 5 = 95: the cycle that gives the star also takes the loss.
            Assert.Equal(95, Dollars, 3);

            Base(1).toggleChanged(false); // switched off
            // Two full cycles pass while it is off.
            Engine.RunFor(6f);
            Assert.Equal(1, Stars, 3);
        }

        [Fact]
        public void AVipGuestWhoLeavesDuringTheAbsenceBoostsTheOfflineStarsOnlyForItsHour()
        {
            UnlockBaseOneWithNoRent();
            // Each of the 2400 cycles loses 5 $, 12000 $ in all, so a million lets the base pay
            // through the whole absence.
            helper.setBalance(1e6, "Dollar");
            PlayerPrefs.SetInt("boost_vip_time", 3600); // a 2x VIP guest for one more hour
            PlayerPrefs.SetFloat("vip_modifier", 2);
            helper.coroutineManager.restartBoosts();
            Engine.RunFor(2f);

            helper.cheatCommand("x2h"); // 2400 cycles of 1 star, the first half doubled
            // 2400 cycles of 3 s make 7200 s, and the VIP hour covers half of them. That gives
            // 1200 * 2 + 1200 * 1 = 3600 stars, written here as 2400 * 1.5.
            Assert.Equal("★" + helper.formMoney(2400 * 1.5), helper.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>().text_xpIncome.text);
        }

        [Fact]
        public void BasementLevelsRaiseTheFloorIncomeOnceTheSynergyIsResearched()
        {
            helper.cheatCommand("bs12b");
            helper.uiMenuManager.triggerButton("tower");
            helper.setBalance(3, "Expansion");
            Base(1).unlock_buy();
            // The two figures are the unlock and hurry prices, the hurry being twice the unlock as
            // with 150 + 300 for Cheap Concrete. That lets quickBuy finish Elevator Link.
            helper.setBalance(109350 + 218700, "Expansion");
            Row<ResearchEntryRevamp>(helper.researchRevamp.menuContent, r => r.researchName == "Elevator Link").quickBuy(); // up_1_1_0.5
            Engine.RunFor(1f);
            double income = Floor(1).income;

            helper.setBalance(1000, "Expansion"); // the basement shows below the floors from 3 stars on
            helper.tower.setCount("10");
            Engine.RunFor(1f);
            Base(1).buyNext(); // level 11: floor 1 gets 11 * 0.5 % instead of 0.5 %
            Engine.RunFor(1f);

            Assert.Equal(11f, PlayerPrefs.GetFloat("rev_basement_1_level"));
            // The synergy was already in the income at level 1 (0.5 %), so that factor is divided
            // out. An income of 100 becomes 100 * 1.055 / 1.005 ≈ 104.98.
            Assert.Equal(income * 1.055 / 1.005, Floor(1).income, 3);
        }

        [Fact]
        public void ABasementUnlockedAfterARelaunchMakesStarsAndKeepsItsSliderAndSwitchAfterTheNext()
        {
            helper.setBalance(3, "Expansion"); // the basement shows below the floors, base 1 still locked
            helper.uiMenuManager.triggerButton("tower");
            Engine.Quit(); // its row saves its slider and switch
            PlayerPrefs.SetFloat("rev_level_1_citizens", 100); // a tower that pays the base's loss at full production
            var back = Relaunch();
            back.uiMenuManager.triggerButton("tower");
            var b = back.tower.allBasementEntries[0].GetComponent<BasementEntry>();
            b.unlock_buy();
            back.setBalance(100, "Expansion");
            // Each buyNext adds one level here, so three calls take the base from 1 to 4.
            for (int i = 0; i < 3; i++) b.buyNext(); // level 4
            double stars = back.getBalance("Expansion");
            Engine.RunFor(3f);
            Assert.Equal(stars + 4, back.getBalance("Expansion"), 3); // 4^(4/4) stars a 3 s cycle
            double full = b.income;

            b.slider.value = 2; // as the runner's set moves it
            // 4^(2/4) = 2 is half of 4^(4/4) = 4, shown as 50.0 %.
            Assert.Equal(full / 2, b.income, 6); // 4^(2/4) instead of 4^(4/4)
            Assert.Equal("50.0%", b.text_production.text);
            b.toggle.isOn = false; // and switches it off
            stars = back.getBalance("Expansion");
            Engine.RunFor(6f);
            Assert.Equal(stars, back.getBalance("Expansion"));

            Engine.Quit();
            back = Relaunch();
            b = back.tower.allBasementEntries[0].GetComponent<BasementEntry>();
            // After the second relaunch the slider value, its income and the off switch all come
            // back from the saved prefs.
            Assert.Equal(2f, b.slider.value);
            Assert.Equal(full / 2, b.income, 6);
            Assert.False(b.toggle.isOn);
            Engine.RunFor(6f);
            Assert.Equal(stars, back.getBalance("Expansion"), 3);
        }

        // ---- 11. speed-ups and turbo charger ----------------------------------------------------

        [Fact]
        public void PortraitsChooseTheSpeedUpSectionAndPointsRegenerate()
        {
            PlayerPrefs.SetInt("speedUp_current_number", 10);
            var h = Relaunch();
            int points = h.speedUpManager.number;
            Engine.RunFor(4f); // one point every 2 s
            Assert.Equal(points + 2, h.speedUpManager.number);
            Assert.Equal(points + 2, PlayerPrefs.GetInt("speedUp_current_number"));

            h.speedUpManager.useSpeedUp(); // nothing chosen: no point is spent
            Assert.Equal(points + 2, h.speedUpManager.number);
            var floor = h.tower.allTowerEntries[0].GetComponent<TowerEntry>();
            floor.clickPortrait();
            Assert.Equal("tower", h.speedUpManager.speedUpSection);
            Assert.True(floor.toggle.activeSelf);
            for (int i = 0; i < 3; i++) h.speedUpManager.useSpeedUp();
            Assert.Equal(3, floor.averageClicks); // three taps this second for the floor's speed-up level
            // Two points were regained and three spent: points + 2 - 3.
            Assert.Equal(points - 1, h.speedUpManager.number);

            h.researchRevamp.allResearchEntriesUI[0].GetComponent<ResearchEntryRevamp>().clickPortrait();
            Assert.Equal("research", h.speedUpManager.speedUpSection);
            Assert.False(h.tower.allTowerEntries[0].GetComponent<TowerEntry>().toggle.activeSelf);
        }

        [Fact]
        public void TurboChargerSpendsChargesOnBasesTurboAndTimeThenBoostsTheBases()
        {
            PlayerPrefs.SetFloat("rev_maxBasement", 10);
            PlayerPrefs.SetInt("charges_unlockedBase", 1);
            PlayerPrefs.SetInt("charges_available", 4);
            PlayerPrefs.SetInt("speedUp_current_number", 10);
            var h = Relaunch();
            var charger = h.charger; // shown: unlocked and 10 bases
            var left = System.TimeSpan.Parse(charger.text_timer.text); // charging 4/10
            charger.clickPortrait();
            for (int i = 0; i < 3; i++) h.speedUpManager.useSpeedUp();
            // Each speed-up tap takes one second off the charger's timer. TimeSpan.Parse throws
            // FormatException if text_timer does not hold a time span.
            Assert.Equal(left.TotalSeconds - 3, System.TimeSpan.Parse(charger.text_timer.text).TotalSeconds);

            charger.startTurbo(true); // no base chosen
            Assert.Equal(0, PlayerPrefs.GetInt("statistics_chargerStarted"));

            charger.addBase();  // base 10 for 1 charge
            charger.addTurbo(); // x4 for 3 charges
            charger.addTime();  // 2 charges missing
            Assert.Equal("2m", charger.text_add_time_sum.text);
            charger.startTurbo(true);

            var base10 = h.tower.allBasementEntries[9].GetComponent<BasementEntry>();
            Assert.Equal(4f, base10.chargerBoost);
            Assert.Equal(1f, h.tower.allBasementEntries[8].GetComponent<BasementEntry>().chargerBoost);
            // One charge for the base and three for x4 make four in all.
            Assert.Equal(4, PlayerPrefs.GetInt("statistics_chargerCharges"));
            // One second past the two minutes, so the boost has ended.
            Engine.RunFor(121f); // 2 minutes
            Assert.Equal(1f, base10.chargerBoost);
        }

        // ---- 12. blueprints ---------------------------------------------------------------------

        [Fact]
        public void BuildingFromABlueprintAddsCitizensAndKnowHowThenTheBlueprintWaits()
        {
            var house = helper.blueprintManager.allBlueprintEntries[0].GetComponent<BlueprintEntry2>(); // 60 s, 5 know-how

            house.buildNow();
            // The second call finds the house still building, so know-how and the statistic count
            // it once.
            house.buildNow(); // not ready yet

            Assert.Equal(5, helper.getBalance("Knowhow"));
            Assert.True(PlayerPrefs.GetFloat("rev_level_1_citizens") > 1); // more than the first launch's one
            Assert.True(PlayerPrefs.GetFloat("rev_maxLevel") >= 3);
            Assert.Equal(1, PlayerPrefs.GetInt("statistics_buildingBlueprint"));
            Assert.Equal("Not ready", house.text_button.text);
            // One second past the 60 s wait.
            Engine.RunFor(61f);
            Assert.Equal("Ready to use", house.text_time.text);
        }

        [Fact]
        public void BlueprintUpgradeSpendsKnowHowAndRaisesEveryBlueprint()
        {
            var slot = helper.blueprintManager.allBlueprintUpgradesEntries[0].GetComponent<BlueprintUpgradeEntry>(); // Max Floors 1, 10 know-how
            slot.buyNext();
            Assert.Equal(0f, PlayerPrefs.GetFloat("knowhow_maxFloors"));

            helper.setBalance(10, "Knowhow");
            slot.buyNext();

            Assert.Equal(0, helper.getBalance("Knowhow"));
            Assert.Equal(1f, PlayerPrefs.GetFloat("knowhow_maxFloors"));
            Assert.Equal("Max Floors 2", slot.text_name.text);
            Assert.Equal("Floors: 3.0 - 7.0", helper.blueprintManager.allBlueprintEntries[0].GetComponent<BlueprintEntry2>().text_height.text);
        }

        [Fact]
        public void BlueprintsAreBoughtWithDollarsAndDonatedForKnowHow()
        {
            var bm = helper.blueprintManager;
            var hotel = bm.allBlueprintEntries_buyMore[0].GetComponent<BlueprintEntry2>(); // 5000 $
            hotel.buyDollar();
            Assert.Equal(0, PlayerPrefs.GetInt("rev_blueprint_hotel01_status"));

            helper.setBalance(5000, "Dollar");
            hotel.buyDollar();
            Assert.Equal(1, PlayerPrefs.GetInt("rev_blueprint_hotel01_status"));
            Assert.Equal("Hotel", bm.allBlueprintEntries[3].GetComponent<BlueprintEntry2>().text_name.text);

            var house = bm.allBlueprintEntries[0].GetComponent<BlueprintEntry2>(); // an owned plan: 5 know-how, 10 uses
            Assert.Equal("10/10 left", house.text_life.text);
            house.donateBlueprint();
            bm.donateBlueprint();

            // 50 equals 5 know-how times the 10 uses left.
            Assert.Equal(50, helper.getBalance("Knowhow"));
            Assert.Equal(2, PlayerPrefs.GetInt("rev_blueprint_house01_status"));
            Assert.DoesNotContain(bm.allBlueprints2_owned, b => b.Ident == "house01");
        }

        [Fact]
        public void AReloadedBlueprintKeepsItsUsesAfterARelaunch()
        {
            // The prefs are set before Relaunch so the new scene reads them when it loads.
            PlayerPrefs.SetInt("rev_blueprint_house01_remainingUses", 0);
            PlayerPrefs.SetInt("gold", 10);
            var house = Relaunch().blueprintManager.allBlueprintEntries[0].GetComponent<BlueprintEntry2>();
            Assert.Equal("0/10 left", house.text_life.text);
            house.buyReload();
            // The reload took all 10 gold.
            Assert.Equal(0, PlayerPrefs.GetInt("gold"));

            house = Relaunch().blueprintManager.allBlueprintEntries[0].GetComponent<BlueprintEntry2>();
            Assert.Equal("10/10 left", house.text_life.text);
        }

        // ---- 13. research -----------------------------------------------------------------------

        [Fact]
        public void ResearchUnlockedWithStarsFinishesWhenItsResearcherHadEnoughIdeas()
        {
            var rows = helper.researchRevamp.allResearchEntriesUI.Select(t => t.GetComponent<ResearchEntryRevamp>()).ToList();
            var time = rows[0]; // 50 stars, 60 ideas, clever_1
            helper.setBalance(50, "Expansion");
            rows[1].buyNext_unlock(); // 150 stars
            time.buyNext_unlock();

            Assert.Equal(0, rows[1].status);
            Assert.Equal(1, time.status);
            Assert.Equal(0, Stars, 3);
            Assert.Equal("0 / 1 researchers available", helper.researchRevamp.text_researcher.text);
            // 31 s at 2 ideas a second give 62, a second more than the 60 ideas need.
            Engine.RunFor(31f); // 2 ideas a second
            Assert.Equal(2, PlayerPrefs.GetInt("rev_research_Time Management_finished"));
            // The default of 2 is the rate before Time Management; finishing it raises the rate to
            // 3.
            Assert.Equal(3f, PlayerPrefs.GetFloat("educated_citizens_idea_rate", 2));
            Assert.Equal("1 / 1 researchers available", helper.researchRevamp.text_researcher.text);
        }

        [Fact]
        public void QuickBuyPaysUnlockAndHurryAndCheaperConcreteCutsFloorPrices()
        {
            var concrete = Row<ResearchEntryRevamp>(helper.researchRevamp.menuContent, r => r.researchName == "Cheap Concrete"); // 150 + 300, floor_10
            helper.setBalance(250, "Expansion");
            // 250 stars pay the 150 unlock but not the 300 hurry, leaving 100. The next hurry call
            // cannot pay either.
            concrete.quickBuy(); // only the unlock is affordable
            concrete.buyNext_hurry();
            Assert.Equal(1, concrete.status);
            Assert.Equal(100, Stars, 3);

            helper.setBalance(300, "Expansion");
            concrete.buyNext_hurry();
            helper.uiMenuManager.triggerButton("tower");

            Assert.Equal(2, PlayerPrefs.GetInt("rev_research_Cheap Concrete_finished"));
            Assert.Equal(0.9f, PlayerPrefs.GetFloat("rev_reserach_cheaper_floors"), 4);
            Engine.RunFor(1f);
            // Floor 1's 10 $ price times 0.9 is 9 $.
            Assert.Equal("$9", Floor(1).text_costValue.text);
        }

        [Fact]
        public void FullQuickBuyOfTheFloorToBaseSynergyRaisesTheBaseIncome()
        {
            helper.cheatCommand("bs12b");
            helper.setBalance(3, "Expansion");
            helper.uiMenuManager.triggerButton("tower");
            Base(1).unlock_buy();
            // TakeWhile takes the data items in the order they come, up to Service Shaft. Every
            // one before it is marked finished (2), so the research menu's quick buy begins at
            // Service Shaft.
            foreach (var r in GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevResearchData>().TakeWhile(r => r.Name != "Service Shaft"))
                PlayerPrefs.SetInt("rev_research_" + r.Name + "_finished", 2); // the twelve before it are done
            Engine.RunFor(1f);
            double income = Base(1).income;

            // 53144100 is twice 26572050, so these stars pay exactly Service Shaft's unlock and
            // hurry. None are left for the research after it.
            helper.setBalance(26572050 + 53144100, "Expansion"); // Service Shaft (down_1_1_0.5) and nothing after it
            helper.uiMenuManager.triggerButton("research");
            helper.uiMenuManager.quickBuy_buttonDown();
            helper.uiMenuManager.quickBuy_buttonUp();
            Engine.RunFor(1f);
            Assert.Equal(2, PlayerPrefs.GetInt("rev_research_Service Shaft_finished"));

            helper.setBalance(1000, "Dollar");
            helper.uiMenuManager.triggerButton("tower");
            helper.tower.setCount("10");
            Engine.RunFor(1f);
            Floor(1).buyNext(); // level 11: base 1 gets 11 * 0.5 %
            Engine.RunFor(1f);
            Assert.Equal(11f, PlayerPrefs.GetFloat("rev_level_1_level"));
            // Here the income was read before Service Shaft was finished, so no floor bonus is in
            // it and the whole 1.055 applies: 100 would become 105.5.
            Assert.Equal(income * 1.055, Base(1).income, 3);
        }

        // ---- 14. building and city upgrades -----------------------------------------------------

        [Fact]
        public void BuildingUpgradeCostsDollarsGivesAStarAndMultipliesTheFloorRentAsQuickBuyDoes()
        {
            var rent = Row<BuildingEntry>(helper.menuRevamp.menuContentBuildings, b => b.upgradeData.Name == "Floor 1 rent I"); // 1000 $, x3
            rent.buyNext();
            Assert.Equal(0, PlayerPrefs.GetInt("rev_building_1_bought"));

            helper.setBalance(1000 - Dollars, "Dollar");
            rent.buyNext();

            Assert.Equal(1, PlayerPrefs.GetInt("rev_building_1_bought"));
            Assert.Equal(0, Dollars, 3);
            Assert.Equal(1, Stars, 3);
            Assert.Equal("3", PlayerPrefs.GetString("rev_level_1_rent_multiplier"));
            Assert.Equal("Rent x30", Floor(1).text_rentPercent.text);
            Assert.False(rent.gameObject.activeSelf); // no further upgrade to show in its row

            // Quick buy takes the next ones in order while the dollars last: floor 1 rent x2, floor 2 rent x3, floor 1 space x2.
            helper.setBalance(10000 + 20000 + 100000, "Dollar");
            helper.uiMenuManager.triggerButton("upgrades");
            helper.uiMenuManager.quickBuy_buttonDown();
            helper.uiMenuManager.quickBuy_buttonUp();
            Engine.RunFor(1f);
            Assert.Equal(1, PlayerPrefs.GetInt("rev_building_4_bought"));
            // The dollars cover exactly the three upgrades, so building 5 stays unbought.
            Assert.Equal(0, PlayerPrefs.GetInt("rev_building_5_bought"));
            // Rent I's 3 times the quick buy's 2.
            Assert.Equal("6", PlayerPrefs.GetString("rev_level_1_rent_multiplier"));
            Assert.Equal("3", PlayerPrefs.GetString("rev_level_2_rent_multiplier"));
            Assert.Equal("2", PlayerPrefs.GetString("rev_level_1_space_multiplier"));
        }

        [Fact]
        public void CityUpgradeCostsStarsRaisesAllTowerRentAndAFullLineRaisesTheCashBoost()
        {
            var park = Row<CityEntry>(helper.menuRevamp.menuContentCity, c => c.text_name.text == "City Park"); // 20 stars, rent x1.5
            park.buyNext();
            Assert.Equal(0, PlayerPrefs.GetInt("rev_city_1_level"));

            helper.setBalance(20, "Expansion");
            park.buyNext();
            Assert.Equal(1, PlayerPrefs.GetInt("rev_city_1_level"));
            Assert.Equal("1.5", PlayerPrefs.GetString("All tower rent"));
            Assert.Equal("1/5", park.text_level.text);

            helper.setBalance(1e6, "Expansion");
            park.quickBuy(); // the other four levels, then the claim

            // The four levels bring the line to 5/5, and claiming it sets the level to -1.
            Assert.Equal(-1, PlayerPrefs.GetInt("rev_city_1_level"));
            // The claim adds 0.1 to a cash multiplier that defaults to 2.
            Assert.Equal(2.1f, PlayerPrefs.GetFloat("boost_cash_multiplier", 2), 4);
        }

        // ---- 15. wishes -------------------------------------------------------------------------

        [Fact]
        public void WishesCostDollarsAndEveryTenthWishGivesThreeHearts()
        {
            var phone = Row<WishesEntry>(helper.menuRevamp.menuContentWishes, w => w.text_name.text == "Smartphone"); // 10000 $
            phone.buyNext();
            Assert.Equal(0, PlayerPrefs.GetInt("rev_wishes_1_bought"));

            helper.setBalance(10000 - Dollars, "Dollar");
            phone.buyNext();
            Assert.Equal(1, PlayerPrefs.GetInt("rev_wishes_smartphone_bought"));
            Assert.Equal(0, Dollars, 3);

            helper.setBalance(1e10, "Dollar");
            for (int i = 2; i <= 10; i++)
                Row<WishesEntry>(helper.menuRevamp.menuContentWishes, w => w.cost == 10000 * System.Math.Pow(4, i - 1)).buyNext();
            Engine.RunFor(3f);

            // The tenth wish brings three hearts, and the reward counter starts over at 0.
            Assert.Equal(3, helper.getBalance("Heart"));
            Assert.Equal(0, PlayerPrefs.GetInt("rev_wishes_reward_count"));
        }

        [Fact]
        public void MyBiggestWishOpensTheEndSummaryThatGivesGold()
        {
            var wish = Row<WishesEntry>(helper.menuRevamp.menuContentWishes, w => w.text_name.text == "My Biggest Wish");
            // Exactly its cost, with nothing to spare.
            helper.setBalance(wish.cost, "Dollar");

            wish.buyNext();
            var summary = helper.hintReminder.hint_biggestWish;
            Assert.True(summary.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("statistics_playthroughs"));

            summary.GetComponent<Dialog_BiggestWish>().giveGold();
            Engine.RunFor(3f);
            Assert.Equal(2500, helper.getBalance("Gold"));
        }
    }
}
