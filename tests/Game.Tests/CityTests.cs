/*
 * Drives the city-side features of the running game scene through their public UI entry points and
 * checks the results as balances, PlayerPrefs keys and displayed texts. Each fact sets up state
 * with helper.setBalance or PlayerPrefs writes, calls the same methods the buttons would, and then
 * advances the clock with Engine.RunFor so timers and delayed updates finish before the asserts.
 * The small helpers BuyLove, OpenMapWithCityPark, Place and Ads bundle steps that several facts
 * repeat. Facts that restart the city fetch a fresh Helper2 afterwards, because the reference kept
 * from setup belongs to the replaced scene.
 */
using System;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The city's side jobs: private life, wallet, city map, investors and agencies, birds, inventory, ads.</summary>
    public class CityTests : SceneTest
    {
        /// <summary>
        /// Picks the first love entry that is both active and has exactly this name text, so hidden
        /// rows with the same caption are never bought. First throws when no row matches, which
        /// fails the fact rather than silently buying nothing; a misspelt name or an entry not yet
        /// unlocked shows up that way.
        /// </summary>
        void BuyLove(string name)
        {
            helper.menuRevamp.allLoveUpgradesEntries.Select(e => e.GetComponent<LoveEntry>())
                .First(e => e.gameObject.activeSelf && e.text_name.text == name).buyNext();
            // Two seconds of engine time let the purchase's follow-up updates run before the
            // caller asserts on balances or dialogs.
            Engine.RunFor(2f);
        }

        [Fact]
        public void LoveStoryPurchasesSpendHeartsAndMarriageOpensTheMarriageDialog()
        {
            // Ten hearts are enough for the three purchases that follow, which cost 1, 2 and 3.
            helper.setBalance(10, "Heart");
            PlayerPrefs.SetInt("rev_wishes_diamond ring_bought", 1); // the wish that lets him propose
            helper.menuRevamp.jumpToPrivateLife();
            BuyLove("Friendship with Miss Melnitz");
            BuyLove("Date with Anna");
            BuyLove("Marry Anna");

            var marriage = helper.hintReminder.hint_marriage;
            Assert.True(marriage.activeSelf);
            Assert.Contains("Anna", marriage.GetComponent<Dialog_Marriage>().texts[0].text);
            // Worked through: 10 hearts, minus 1, 2 and 3 for the three purchases, plus 2 back,
            // leaves 6.
            Assert.Equal(10 - 1 - 2 - 3 + 2, helper.getBalance("Heart")); // friendship gives 2 back
            Assert.Equal(20, helper.getBalance("Gold")); // wedding present
            // The spent counter is gross: 1 + 2 + 3 = 6, with the 2 hearts returned not taken off.
            Assert.Equal(6, PlayerPrefs.GetInt("statistics_heartsSpent", 0));
            // The diary is switched on before its content text is read.
            helper.dialogDiary.gameObject.SetActive(true);
            Assert.EndsWith("Anna and I got married.", helper.dialogDiary.text_diaryContent.text.TrimEnd());
        }

        [Fact]
        public void LoveShortOfHeartsBuysNothingAndEveryTenHeartsSpentAddAnInvestorBonusPoint()
        {
            helper.menuRevamp.jumpToPrivateLife();
            // With no hearts the friendship key stays at its default and nothing is counted as
            // spent, so a failed purchase leaves no trace.
            BuyLove("Friendship with Miss Melnitz"); // no hearts
            Assert.Equal("Miss Melnitz", PlayerPrefs.GetString("friendshipJanine", "Miss Melnitz"));
            Assert.Equal(0, PlayerPrefs.GetInt("statistics_heartsSpent", 0));

            helper.setBalance(10, "Heart");
            // Ten hearts pay for ten extra purchases; the eleventh call shows that running out
            // leaves the balance at 0 instead of going negative.
            for (int i = 0; i < 11; i++) helper.menuRevamp.buyLoveExtra(); // the eleventh finds no heart
            Assert.Equal(0, helper.getBalance("Heart"));
            // The default of 2 is passed so the expected 3 means exactly one point was added for
            // the ten hearts.
            Assert.Equal(3, PlayerPrefs.GetInt("prestige_bonus", 2));
            // After the tenth heart the progress toward the next point shows 0 again.
            Assert.Equal("You have 0/10.", helper.menuRevamp.text_loveHeader.text);
            Assert.Equal(10, PlayerPrefs.GetInt("statistics_heartsSpent", 0));
        }

        [Fact]
        public void WalletShowsOwnedGadgetsAndPaysAFullRowOnce()
        {
            // These are the lower-case name keys for wishes, the same form resetKeepWishes_Misc
            // packs for a restore.
            foreach (var name in new[] { "smartphone", "laptop", "smartwatch" }) PlayerPrefs.SetInt("rev_wishes_" + name + "_bought", 1);
            helper.uiMenuManager.triggerButton_more("wallet");
            Engine.RunFor(2f);

            Assert.Equal("Gadgets", helper.wallet.wallet_section.text);
            Assert.Equal("3 / 3", helper.wallet.wallet_counter.text);
            // A full gadget row of 3 / 3 pays 10 Gold when the wallet opens.
            Assert.Equal(10, helper.getBalance("Gold"));
            helper.wallet.turnPage("right");
            helper.wallet.turnPage("left");
            Engine.RunFor(2f);
            // Turning away and back leaves Gold at 10, so the row reward is paid only once.
            Assert.Equal(10, helper.getBalance("Gold"));
            helper.wallet.turnPage("right");
            Assert.Equal("Houses", helper.wallet.wallet_section.text);
            // The expected total comes from the wallet section data, so the fact keeps passing if
            // houses are added or removed.
            Assert.Equal("0 / " + helper.gdeManager.wallet_sections["house"].Count, helper.wallet.wallet_counter.text);
            helper.wallet.turnPage("left");
            // Showing the house section directly must still leave the left page button usable.
            helper.wallet.showWalletSection("house");
            Assert.True(helper.wallet.wallet_button_left.interactable);
        }

        [Fact]
        public void ChosenTitleIsOneOfTheUnlockedOnesAndShowsOnTheCard()
        {
            // With title number 2 set, the dropdown is expected to list exactly three unlocked
            // titles.
            PlayerPrefs.SetInt("wallet_titleNumber", 2);
            helper.uiMenuManager.triggerButton_more("wallet");
            var wallet = helper.wallet;
            wallet.changeTitle_openDropdown();
            Assert.Equal(new[] { "Verdant Newcomer", "Humble Greenhorn", "Dedicated Freshman" }, wallet.titleDropdown.options.Select(x => x.text));

            // Index 2 is the third option, so the chosen title is the last one listed.
            wallet.titleDropdown.value = 2;
            wallet.changeTitle_chooseTitle();
            Assert.Equal("Dedicated Freshman", wallet.wallet_title.text);
            Assert.Equal("Dedicated Freshman", PlayerPrefs.GetString("wallet_titleName", ""));
            // Choosing a title also closes the dropdown.
            Assert.False(wallet.titleDropdown.gameObject.activeSelf);
        }

        /// <summary>
        /// Sets a large Expansion balance, waits a second, buys the first city upgrade once and
        /// opens the map. Callers rely on the park then being the first entry in the map's building
        /// selection.
        /// </summary>
        CityMap OpenMapWithCityPark()
        {
            helper.setBalance(1e9, "Expansion");
            Engine.RunFor(1f);
            helper.menuRevamp.allCityUpgradesEntries[0].GetComponent<CityEntry>().buyNext(); // City Park, first of the city upgrades
            helper.uiMenuManager.triggerButton_more("cityMap");
            return helper.cityMap;
        }

        /// <summary>
        /// Clicks the site, then the first building in the selection list, so it places whatever
        /// OpenMapWithCityPark made available.
        /// </summary>
        void Place(CityMap map, CityMap_site site)
        {
            site.click();
            map.go_selection_buildings[0].GetComponent<CityMap_select>().click();
        }

        [Fact]
        public void ParkOnTheFreeSiteLinksItsNeighboursFillsWithVisitorsAndCollectingRaisesTheLevel()
        {
            var map = OpenMapWithCityPark();
            // Site index 4 is used as the centre, as in the big-site fact below.
            var centre = map.allSites[4];
            Place(map, centre);
            Assert.Equal("City Park", centre.data.Name);
            // Once placed, the park's selection entry reads Used, so the same building cannot be
            // placed twice.
            Assert.Equal("Used", map.go_selection_buildings[0].GetComponent<CityMap_select>().text_name.text);
            Assert.Equal("Free Site", map.allSites[1].text_emptySite_links.text); // north anchor
            Assert.Equal("Needs 1 link", map.allSites[3].text_emptySite_links.text); // no west anchor

            // After 35 seconds the linked park holds 10 visitors waiting to be collected.
            Engine.RunFor(35f);
            Assert.Equal("Collect 10", centre.text_customers.text);
            centre.progress_collectReward();
            Engine.RunFor(3f);
            // Collecting and waiting 3 seconds moves the counter to 110 out of 150.
            Assert.StartsWith("110/150", centre.text_customers.text);
            // The park's progress is saved under a key that contains the building name.
            Assert.Equal("1_0_110", PlayerPrefs.GetString("cityMap_City Park_progress", ""));
        }

        [Fact]
        public void AParkBoughtWholeByQuickBuyIsOfferedOnTheMap()
        {
            helper.setBalance(1e9, "Expansion");
            Engine.RunFor(1f);
            helper.menuRevamp.allCityUpgradesEntries[0].GetComponent<CityEntry>().quickBuy(); // all five levels from level 0
            helper.uiMenuManager.triggerButton_more("cityMap");
            // After a quick buy the selection shows the building as Park instead of Used, so it
            // can still be placed.
            Assert.Equal("Park", helper.cityMap.go_selection_buildings[0].GetComponent<CityMap_select>().text_name.text);
        }

        [Fact]
        public void ParkOnAnUnlinkedSiteGetsNoVisitorsItsLinkOutlastsTheMapAndDeletingItFreesTheBuilding()
        {
            var map = OpenMapWithCityPark();
            // Index 0 is a corner site with no link to a visitor source.
            var corner = map.allSites[0];
            Place(map, corner);
            Engine.RunFor(9f);
            // Nine seconds on the corner bring no visitors, and the capacity shows as 100.
            Assert.StartsWith("0/100", corner.text_customers.text);
            helper.uiMenuManager.triggerButton("home"); // on opening, each site reloads its save
            helper.uiMenuManager.triggerButton_more("cityMap");
            Assert.Equal("Free Site", map.allSites[3].text_emptySite_links.text); // 2.1, linked by the park
            Assert.Equal("1/1", map.allSites[3].text_links.text);

            // Selecting the site first makes the delete info button act on it.
            corner.click();
            map.infoButtons_delete();
            // Deleting clears the site's data, shows the empty-site view again and returns the
            // park to the selection as Park.
            Assert.Null(corner.data);
            Assert.True(corner.site_emptySite.activeSelf);
            Assert.Equal("Park", map.go_selection_buildings[0].GetComponent<CityMap_select>().text_name.text);
            // The site's save key afterwards starts with 0.
            Assert.StartsWith("0_", PlayerPrefs.GetString("cityMap_site_1.1_save", ""));
        }

        [Fact]
        public void BigSiteBoostBoughtForGoldRaisesItsFourLinkedNeighbours()
        {
            PlayerPrefs.SetString("cityMap_siteBig1_save", "0_4"); // level 0, all four neighbours linked
            helper.setBalance(100, "Gold");
            helper.uiMenuManager.triggerButton_more("cityMap");
            Engine.RunFor(1.5f);
            var map = helper.cityMap;
            var big = map.GetComponentInChildren<CityMap_specialBig>();
            // Before any boost a linked neighbour already shows +10%.
            Assert.Equal("+10%", map.allSites[1].text_factor.text);

            // 100 Gold is the whole balance, so the boost price is exactly 100 Gold.
            big.buyBoost();
            Assert.Equal(0, helper.getBalance("Gold"));
            Assert.Equal("1_4", PlayerPrefs.GetString("cityMap_siteBig1_save", ""));
            Assert.Equal("Add +30%", big.text_nextReward.text);
            // After the boost another linked neighbour shows +30%, while the centre site shows no
            // factor at all.
            Assert.Equal("+30%", map.allSites[7].text_factor.text);
            Assert.Equal("", map.allSites[4].text_factor.text); // the centre is no neighbour
        }

        [Fact]
        public void ClaimingInvestorsRestartsTheCityKeepingInvestorsGoldAndWishes()
        {
            helper.setBalance(1e6, "Dollar");
            helper.setBalance(30, "Gold");
            helper.setBalance(60, "PrestigeNext");
            PlayerPrefs.SetInt("rev_wishes_1_bought", 1);
            Engine.RunFor(4f);

            // Claiming first opens a confirm dialog; only claimNow starts the restart.
            helper.prestige.claimNextInvestors();
            Assert.True(helper.prestige.confirmDialog.activeSelf);
            helper.prestige.claimNow();
            Engine.RunFor(3f);

            // GameManager is looked up again because the restart replaces it; NotSame proves a new
            // Helper2 exists and later asserts read from that one.
            var after = GameObject.Find("GameManager").GetComponent<Helper2>();
            Assert.NotSame(helper, after);
            // The 60 pending investors become the current sum, while Dollar resets to 0 and Gold
            // and the bought wish carry over.
            Assert.Equal("60", after.prestige.text_current_investors_sum.text);
            Assert.Equal(0, after.getBalance("Dollar"));
            Assert.Equal(30, after.getBalance("Gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("rev_wishes_1_bought", 0));
            Assert.Equal(1, PlayerPrefs.GetInt("statistics_prestigeRestarts", 0));
        }

        [Fact]
        public void ClaimAsksBeforeTakingFewerInvestorsAndKeepingProgressCosts200Gold()
        {
            var prestige = helper.prestige;
            prestige.claimNextInvestors();
            // With no pending investors the confirm dialog stays closed.
            Assert.False(prestige.confirmDialog.activeSelf); // nothing to claim

            helper.setBalance(100, "Prestige");
            helper.setBalance(60, "PrestigeNext");
            prestige.claimNextInvestors();
            // Holding 100 investors and claiming 60 opens the warning dialog instead of the
            // confirm dialog.
            Assert.True(prestige.under100Dialog.activeSelf);
            Assert.False(prestige.confirmDialog.activeSelf);

            prestige.buyKeepProgress("gold");
            // Without Gold the keep-progress buy opens the gold-needed dialog and the investors
            // stay at 100.
            Assert.True(helper.shopManager.goldNeededDialog.activeSelf);
            Assert.Equal(100, helper.getBalance("Prestige"));

            helper.setBalance(250, "Gold");
            prestige.buyKeepProgress("gold");
            Engine.RunFor(1f);
            // Same Helper2 afterwards, so keeping progress adds the investors without restarting
            // the scene.
            Assert.Same(helper, GameObject.Find("GameManager").GetComponent<Helper2>());
            // Worked through: 100 + 60 = 160 investors, and 250 - 200 = 50 Gold.
            Assert.Equal(160, helper.getBalance("Prestige"));
            Assert.Equal(50, helper.getBalance("Gold"));
        }

        [Fact]
        public void PrestigeUpgradesSpendInvestorsAndBigOnesNeedConfirming()
        {
            helper.setBalance(100, "Prestige");
            var rows = helper.prestige.allPrestigeUpgradesEntries.Select(t => t.GetComponent<PrestigeEntry>()).ToList();
            var club = rows.First(r => r.upgradeData != null && r.upgradeData.Name == "Investor Club");
            // A fifth of 100 is 20, so this 10-investor upgrade is bought without asking.
            club.buyNextCheck(); // 10, under a fifth of 100
            Assert.Equal(90, helper.getBalance("Prestige"));
            Assert.Equal("3%", helper.prestige.text_bonus.text);
            Assert.False(club.gameObject.activeSelf); // every upgrade has a row, so none takes its place

            // Merger fails on price, 150 against 90 held, and leaves the balance alone.
            rows.First(r => r.upgradeData != null && r.upgradeData.Name == "Merger").buyNextCheck(); // 150: short
            // Board Seat is affordable, but 60 is more than a fifth of 90 (18), so the confirm
            // dialog opens.
            rows.First(r => r.upgradeData != null && r.upgradeData.Name == "Board Seat").buyNextCheck(); // 60: more than a fifth
            Assert.Equal(90, helper.getBalance("Prestige"));
            Assert.True(helper.prestige.moreThan10Dialog.activeSelf);
            helper.prestige.confirmMoreThan10Dialog();
            // Confirming takes the 60: 90 - 60 = 30, and the bought flag is stored under the
            // upgrade's name.
            Assert.Equal(30, helper.getBalance("Prestige"));
            Assert.Equal(1, PlayerPrefs.GetInt("rev_prestige_Board Seat_bought", 0));
        }

        [Fact]
        public void AgencyBoughtWithInvestorsRunsACampaignWhoseInvestorsAreClaimed()
        {
            helper.setBalance(10, "Prestige");
            var rows = helper.prestige.allPromotionEntries;
            var flyer = rows[0].GetComponent<PromoEntry>();
            flyer.buyNextCheck();
            helper.prestige.confirmMoreThan10Dialog(); // 10 investors are all the player has
            Assert.True(flyer.object_unlocked.activeSelf);
            // Buying the first agency makes the next one visible and grants 100 Promotion
            // material.
            Assert.True(rows[1].gameObject.activeSelf); // the next agency is offered
            Assert.Equal(100, helper.getBalance("Promotion"));

            flyer.buyNext(); // a 1-hour campaign for 100 material
            Assert.Equal(0, helper.getBalance("Promotion"));
            helper.setBalance(8e15, "Dollar"); // lifetime cash worth 20 investors
            Engine.RunFor(4f);
            // The cheat and the welcome-back claim stand for time spent away, during which the
            // campaign runs.
            helper.cheatCommand("x2h");
            Engine.RunFor(3f);
            helper.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>().claimReward();
            Engine.RunFor(9f);
            // The claim button only appears once the campaign has ended.
            Assert.True(flyer.claimButton.gameObject.activeSelf);
            flyer.claimImvestors();
            Assert.Equal(1, helper.getBalance("Prestige")); // 10% of the 20, for the half of the absence it ran
            // After the first claim the upgrade button shows 1 of 3 campaigns done.
            Assert.Equal("1/3", flyer.text_upgrade_button.text);
        }

        [Fact]
        public void AgencyLevelUpIsOfferedAfterItsCampaignsAndNeedsThePrice()
        {
            helper.setBalance(10, "Prestige");
            var flyer = helper.prestige.allPromotionEntries[0].GetComponent<PromoEntry>();
            // Unlocks the agency directly, and setting the counter to 3 makes the level-up offer
            // ready at once.
            flyer.buyNext_locked();
            PlayerPrefs.SetInt("promo_Flyer Agency_counter", 3);
            flyer.showUpgradeDialog();
            Assert.True(helper.prestige.upgrade_ready.activeSelf);

            helper.prestige.buyPromoUpgrade("gold"); // 20 Gold, none held
            // Without Gold the dialog stays open and the level stays 1.
            Assert.True(helper.prestige.upgrade_dialog.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("promo_Flyer Agency_level", 1));

            helper.setBalance(25, "Gold");
            helper.prestige.buyPromoUpgrade("gold");
            Assert.False(helper.prestige.upgrade_dialog.activeSelf);
            Assert.Equal("Flyer Agency Lvl 2", flyer.text_name.text);
            // With 25 Gold the 20-Gold level-up goes through, leaving 5 and renaming the agency to
            // level 2.
            Assert.Equal(5, helper.getBalance("Gold"));
        }

        [Fact]
        public void ScaringTheLandedBirdsStartsTheStarBoostTimer()
        {
            var coroutines = helper.coroutineManager;
            helper.birds.scareAll(); // no bird sits on the podium yet
            // With no landed birds, scaring them leaves the expansion boost at its neutral 1.
            Assert.Equal(1f, coroutines.expansionBoost);

            Engine.RunFor(12f);
            // Twelve seconds are enough for three birds to land.
            Assert.Equal(3, helper.birds.landedBirds);
            // Game services are started here so the score and achievement reports have somewhere
            // to arrive.
            EasyMobile.GameServices.Init();
            helper.birds.scareAll();
            Engine.RunFor(1.5f);
            Assert.Equal(2f, coroutines.expansionBoost);
            // Worked through: 3 birds at 20 s each make 60 s, and after 1.5 s running the timer
            // reads 00:58, matching the 00:5 prefix.
            Assert.StartsWith("x2 for 00:5", coroutines.expansionMultiplierText.text); // 20 s a bird
            Assert.Equal(0, helper.birds.landedBirds);
            Assert.Equal(3, PlayerPrefs.GetInt("statistics_birdsClicked"));
            Engine.RunFor(3f); // the leaderboard and achievements are reported every 3 s
            Assert.Equal(3, EasyMobile.GameServices.Scores["Scared Birds "]);
            Assert.True(EasyMobile.GameServices.AchievementProgress["Tap Tap Birds "] >= 3);
        }

        [Fact]
        public void BoughtBirdsJoinTheCollectionTheThirdPaysItsRewardAndOnlyOwnedOnesCanBeChosen()
        {
            helper.setBalance(30, "Gold");
            foreach (var bird in new[] { "Sparrow", "Crow" })
            {
                // Each bird purchase asks first, so the safety dialog is confirmed after every
                // buy; the two birds together cost exactly 30 Gold.
                helper.birds.shop_allBirdEntries.Select(t => t.GetComponent<Shop_Birds>()).First(s => s.birdData.Name == bird).buy();
                helper.shopManager.confirmSafetyDialog();
            }
            Assert.Equal(0, helper.getBalance("Gold"));
            // The last bird bought becomes the active one.
            Assert.Equal("Crow", PlayerPrefs.GetString("birds_activeBird", ""));
            Assert.Contains("You have 3/12.", helper.birds.text_header_birdCount.text);
            Assert.Equal(1, PlayerPrefs.GetInt("birds_researchBoost", 0)); // Collector I

            helper.uiMenuManager.triggerButton_dialog("bird");
            var entries = helper.birds.dialog_allBirdEntries.Select(t => t.GetComponent<BirdDialogEntry>()).ToList();
            // Clicking a bird that is not owned leaves the active bird unchanged.
            entries.First(e => e.birdData.Name == "Seagull").clickedToggle(); // not owned
            Assert.Equal("Crow", helper.birds.activeBird);
            entries.First(e => e.birdData.Name == "Sparrow").clickedToggle();
            Assert.Equal("Sparrow", PlayerPrefs.GetString("birds_activeBird", ""));
            // Choosing a new bird turns off the previous bird's toggle.
            Assert.False(entries.First(e => e.birdData.Name == "Crow").toggle.isOn);
            entries.First(e => e.birdData.Name == "Pigeon").clickedToggle(); // the first bird, owned from the first launch
            Assert.Equal("Pigeon", PlayerPrefs.GetString("birds_activeBird", ""));
        }

        [Fact]
        public void VipCardsBoughtForGoldBoostCashAndStarsForTheirHoursAndASecondOneAsksToReplaceIt()
        {
            PlayerPrefs.SetInt("vip_chance_svip", 0); // no Super VIP roll
            var card = helper.shopManager.snap_boosts.GetComponentsInChildren<Shop_Boosts>().First(c => c.kind == "2x1h");
            // Gold for exactly two cards, so the zero balance below shows both were paid.
            helper.setBalance(2 * card.gold_price, "Gold");
            for (int i = 0; i < 2; i++)
            {
                card.buy(); // asks first
                helper.shopManager.confirmSafetyDialog();
            }
            Assert.Equal(0, helper.getBalance("Gold"));
            Assert.Equal(2, PlayerPrefs.GetInt("boost_2x1h_count", 0));
            var inventory = helper.inventory;
            inventory.gameObject.SetActive(true);
            inventory.activateBoost("2x1h");
            Engine.RunFor(1.5f);
            // Activating one card opens the VIP dialog, doubles both cash and expansion, and
            // leaves one card in stock.
            Assert.True(inventory.vip_dialog.activeSelf);
            Assert.Equal("2x boost for 1h", inventory.text_active_line2.text);
            Assert.Equal(2f, helper.coroutineManager.cashBoost);
            Assert.Equal(2f, helper.coroutineManager.expansionBoost);
            Assert.Equal("1 left", inventory.entry_vip_2x1h.GetComponentsInChildren<Text>().Last().text);

            inventory.activateBoost("2x1h");
            // A second activation while one runs asks before replacing it and keeps the count at 1
            // until answered.
            Assert.True(inventory.overwriteDialog.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("boost_2x1h_count", 0));
            inventory.closeDialog_overwrite();
            // Closing the replace dialog uses up the second card, dropping the count to 0.
            Assert.Equal(0, PlayerPrefs.GetInt("boost_2x1h_count", 0));
            Assert.Equal(3600, helper.coroutineManager.vipMultiplier); // the new guest's hour, not added to the old one's
        }

        [Fact]
        public void TimeSaverPaysTheSkippedTimeAndThreeDaysSavedGive20Spins()
        {
            helper.setBalance(2, "TimeSaver2d");
            var inventory = helper.inventory;
            inventory.gameObject.SetActive(true);
            inventory.activateTimeSaver("2d");
            Engine.RunFor(2f);
            var welcome = helper.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>();
            Assert.True(welcome.gameObject.activeSelf);
            Assert.Equal("You were offline for 48:00:00", welcome.text_offlineTime.text);
            // The first 2-day saver shows 48 hours away and a Wheel balance of 3 before the reward
            // is claimed.
            Assert.Equal(3, helper.getBalance("Wheel"));

            welcome.claimReward();
            inventory.activateTimeSaver("2d");
            Engine.RunFor(3f);
            // Two 2-day savers make 4 days; the 20 extra spins and the header's remaining 1d of 3d
            // fit one 3-day threshold having paid out.
            Assert.Equal(23, helper.getBalance("Wheel"));
            Assert.Contains("You have 1d/3d.", inventory.text_header_timeSum.text);
            Assert.True(inventory.entry_none_time.activeSelf);
        }

        /// <summary>
        /// GameObject.Find returns null when no object has this name, and GetComponent on it would
        /// then throw, failing the fact.
        /// </summary>
        AdsManager Ads() { return GameObject.Find("AdsManager").GetComponent<AdsManager>(); }

        [Fact]
        public void WatchedAdGivesTheFourHourCashBoost()
        {
            var boost = helper.boostCashManager;
            boost.openBoostTowerMenu();
            // The menu opens on its first panel, before any boost is running.
            Assert.True(boost.first.activeSelf);
            Ads().showRewardedAd("boostTower");
            Engine.RunFor(1.5f);

            Assert.True(boost.next.activeSelf);
            // A completed ad sets the cash boost time to four hours, allowing one second already
            // ticked off.
            Assert.InRange(PlayerPrefs.GetInt("boost_cash_time", 0), 4 * 3600 - 1, 4 * 3600); // from an idle timer of -1
            Assert.Equal(2f, helper.coroutineManager.cashBoost);
            // After 1.5 seconds the remaining time reads 03:59:5x.
            Assert.StartsWith("03:59:5", boost.nextRemaining.text);
        }

        [Fact]
        public void CashBoostStopsAt24HoursAndEvery33rdPaysGold()
        {
            PlayerPrefs.SetInt("boost_ad_rewardCounter", 32);
            // 22 hours already running, so one 4-hour ad would pass the 24-hour limit.
            helper.coroutineManager.cashMultiplier = 22 * 3600;
            helper.boostCashManager.openBoostTowerMenu();
            Ads().showRewardedAd("boostTower");
            Engine.RunFor(2f);

            // The time is capped at exactly 24 hours and the menu switches to its last panel.
            Assert.Equal(24 * 3600, PlayerPrefs.GetInt("boost_cash_time", 0));
            Assert.True(helper.boostCashManager.last.activeSelf);
            Assert.Equal(6, helper.getBalance("Gold")); // 3 x the x2 boost
            // The 33rd reward pays 6 Gold and sets the counter back to 0.
            Assert.Equal(0, PlayerPrefs.GetInt("boost_ad_rewardCounter", -1));
        }

        [Fact]
        public void AdSkipCreditGrantsTheRewardWithoutAnAdUnlessSwitchedOff()
        {
            PlayerPrefs.SetInt("adskips", 2);
            var ads = Ads();
            ads.enabled = false; // an ad that played would reward nobody
            ads.showRewardedAd("boostTower");
            // One skip credit is used: the reward arrives even with the ad component disabled, and
            // the credit drops from 2 to 1.
            Assert.InRange(helper.coroutineManager.cashMultiplier, 4 * 3600 - 1, 4 * 3600);
            Assert.Equal(1, PlayerPrefs.GetInt("adskips", 0));

            PlayerPrefs.SetInt("settings_adSkips", 1); // the ad-skip toggle off
            ads.showRewardedAd("boostTower");
            // With skips switched off the multiplier is unchanged and the credit stays at 1, so no
            // skip was used.
            Assert.InRange(helper.coroutineManager.cashMultiplier, 4 * 3600 - 1, 4 * 3600);
            Assert.Equal(1, PlayerPrefs.GetInt("adskips", 0));
        }

        [Fact]
        public void RewardComesOnlyWithTheCompletedAdAndAWaitForALoadingAdCanBeCancelled()
        {
            var ads = Ads();
            // Neither the waiting dialog nor the boost menu is open at the start.
            Assert.False(ads.waitingDialog.activeSelf);
            Assert.False(helper.boostCashManager.boostTowerMenu.activeSelf);
            ads.enabled = false; // nobody hears this ad complete
            ads.showRewardedAd("boostTower");
            ads.enabled = true;
            // An ad shown while disabled grants nothing, so the multiplier stays at or below zero.
            Assert.True(helper.coroutineManager.cashMultiplier <= 0);

            ads.showRewardedAd("boostTower"); // the next ad is still loading
            // With the next ad still loading, the call opens the waiting dialog instead of
            // granting anything.
            Assert.True(ads.waitingDialog.activeSelf);
            ads.cancelWait();
            Engine.RunFor(1f);
            Assert.False(ads.waitingDialog.activeSelf);
            // Cancelling closes the dialog within a second and still grants no reward.
            Assert.True(helper.coroutineManager.cashMultiplier <= 0);

            ads.showRewardedAd("boostTower");
            // Only a completed ad finally grants the four-hour boost.
            Assert.InRange(helper.coroutineManager.cashMultiplier, 4 * 3600 - 1, 4 * 3600);
        }
    }
}
