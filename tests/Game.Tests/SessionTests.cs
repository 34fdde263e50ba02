/*
 * Tests the game's session behaviour: saving and coming back, the welcome-back reward, menus,
 * energy, charges and the build modes. Each test drives the live scene through the inherited
 * helper, seeds state through PlayerPrefs, advances simulated time with Engine.Frame and
 * Engine.RunFor, and checks UI texts and stored prefs. Relaunch imitates a new process by reading
 * the prefs file again. Anything that must survive a relaunch therefore has to reach that file
 * first, through Engine.Quit or PlayerPrefs.Save.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The session around the rounds: launch and saving, coming back, menus, energy and the build modes.</summary>
    public class SessionTests : SceneTest
    {
        // Seconds since 1970 in local time, as the game stamps lastTimeSaved.
        static int Now() { return (int)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local)).TotalSeconds; }

        // A new process: the world and the prefs in memory are gone, the prefs file is read again.
        internal static Helper2 Relaunch()
        {
            // The engine is reset before the prefs are reloaded, so values held only in memory are
            // lost, as they would be in a real restart.
            Engine.Reset();
            PlayerPrefs.Reload();
            Program.BuildScene();
            // Three seconds let the startup code run. Without them the returned managers would not
            // have loaded their saved state yet.
            Engine.RunFor(3f);
            // Objects from before the relaunch belong to the old world. Later checks must go
            // through this returned Helper2, not through the test's original helper.
            return GameObject.Find("GameManager").GetComponent<Helper2>();
        }

        /// <summary>
        /// The dialog is looked up through helper on every access, so it always reads the current
        /// menu object.
        /// </summary>
        Dialog_WelcomeBack WelcomeBack { get { return helper.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>(); } }

        // The play button: the round starts once the first slab slides in.
        void StartRound()
        {
            // The flag is stored before OnStart runs, so the start already reads it as set.
            PlayerPrefs.SetInt("hint_gotHome01", 1);
            helper.canvasManager.OnStart();
            // The loop waits for the score label to read "0". The 300-frame bound keeps a start
            // that never happens from hanging the test; if it is reached, the loop simply ends.
            for (int i = 0; i < 300 && helper.canvasManager.scoreText.text != "0"; i++) Engine.Frame();
        }

        static void Press(bool down)
        {
            // Each call runs exactly one frame with the pointer in the given state, so a tap needs
            // one call with true and then one with false.
            Input.SetPointer(new Vector3(540, 960, 0), down);
            Engine.Frame();
        }

        // A tap on the screen, then the tap on "tap to continue" once the results are shown.
        void MissAndContinue()
        {
            Press(true);
            Press(false);
            Engine.RunFor(1f);
            // DoStart stands in for the tap on "tap to continue". The surrounding waits give the
            // results screen and the return to the menu time to finish.
            helper.gameManager.DoStart();
            Engine.RunFor(3f);
        }

        // The count in a button label such as "Drop Right (5)".
        static int InBrackets(string text) { return int.Parse(text.Substring(text.IndexOf('(') + 1).TrimEnd(')')); }

        /// <summary>
        /// Rent is set to zero so the balance can only change through saving and loading.
        /// </summary>
        [Fact]
        public void AutosaveAndQuitKeepMoneyPlaytimeAndTheTimeForTheNextLaunch()
        {
            PlayerPrefs.SetFloat("rev_level_1_citizens", 0); // no rent changes the money
            // The tower entries are recomputed right away, so the zero rent applies before any
            // time passes.
            helper.tower.updateTowerEntries();
            helper.dataManager.balance = 1234;
            Engine.RunFor(30f);
            Assert.Equal("1234", PlayerPrefs.GetString("balance"));
            // Thirty seconds of simulated time must show up as exactly 30 in the stored playtime.
            Assert.Equal(30, PlayerPrefs.GetInt("playtime_all"));

            Engine.Quit();
            int stamp = PlayerPrefs.GetInt("lastTimeSaved");
            // Quit stamps lastTimeSaved with the current local time. The 0 to 5 second window
            // allows for the time the test itself takes.
            Assert.InRange(Now() - stamp, 0, 5);
            PlayerPrefs.SetInt("lastTimeSaved", stamp - 7200); // the player comes back two hours later
            // Save writes the shifted stamp to the file; Relaunch reads only the file.
            PlayerPrefs.Save();

            var back = Relaunch();
            Assert.Equal(1234, back.dataManager.balance);
            Assert.True(back.welcomeBackMenu.activeSelf);
            // The check uses a prefix ending in "0", which accepts 02:00:00 through 02:00:09 for
            // the seconds that pass during startup.
            Assert.StartsWith("You were offline for 02:00:0", back.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>().text_offlineTime.text);
            // Once the offline time has been shown, the stored stamp reads 0.
            Assert.Equal(0, PlayerPrefs.GetInt("lastTimeSaved"));
        }

        // The tutorial's three tower upgrades give the stars that show the basement; its hint in the tower menu then
        // starts the first base task from 0, also when the game was closed between.
        [Fact]
        public void AfterTheFirstTowerUpgradesTheBasementHintStartsTheFirstBaseTaskAfterARelaunch()
        {
            PlayerPrefs.SetInt("hint_gotTower01", 1);
            helper.taskManager.startTask_tutorial("task_upgrade01");
            helper.setBalance(1e6, "Dollar");
            for (int i = 0; i < 3; i++)
                helper.menuRevamp.menuContentBuildings.Cast<Transform>().Select(t => t.GetComponent<BuildingEntry>()).First(b => b.gameObject.activeSelf).buyNext();
            Engine.RunFor(2f);
            // The tutorial task's stored state reads 2 after the three upgrades.
            Assert.Equal(2, PlayerPrefs.GetInt("task_tutorial_task_upgrade01"));
            Assert.True(helper.tower.basement.activeSelf); // 3 stars

            // The quit saves the task state that the relaunched game must restore.
            Engine.Quit();
            var back = Relaunch();
            Assert.Equal("Unlock your first base.", back.taskManager.text_description.text);
            Assert.Equal("0/1", back.taskManager.text_counter.text);
            // Opening the tower menu is what shows the tower02 hint.
            back.uiMenuManager.triggerButton("tower");
            Engine.RunFor(1f);
            Assert.True(back.hintReminder.transform.Find("tower02").gameObject.activeInHierarchy);
            back.tutorialManager.closeHint("tower02");
            // Closing the hint must leave the base task at its start, 0/1, rather than advancing
            // or resetting it.
            Assert.Equal("Unlock your first base.", back.taskManager.text_description.text);
            Assert.Equal("0/1", back.taskManager.text_counter.text);
        }

        [Fact]
        public void TwoHoursAwayPayTheFloorsRentThroughTheWelcomeBackAndAShortAbsenceLaterPaysSilently()
        {
            // A hundred citizens on the first floor give a positive rent, which the next frame
            // picks up through the updateTowerEntries flag.
            PlayerPrefs.SetFloat("rev_level_1_citizens", 100);
            helper.updateTowerEntries = true;
            Engine.RunFor(1f);
            double perSecond = helper.tower.currentBalancePerSecond;
            Assert.True(perSecond > 0);

            // The x2h cheat simulates 7200 seconds away.
            helper.cheatCommand("x2h");
            Assert.True(WelcomeBack.gameObject.activeSelf);
            Assert.Equal("You were offline for 02:00:00", WelcomeBack.text_offlineTime.text);
            // The expected text is built with the game's own formMoney, so it matches whatever
            // number formatting the game uses.
            Assert.Equal("$" + helper.formMoney(perSecond * 7200), WelcomeBack.text_dollarIncome.text);

            WelcomeBack.claimReward();
            Engine.RunFor(3f);
            Assert.False(WelcomeBack.gameObject.activeSelf);
            // The upper bound of 7210 seconds' rent leaves room for rent earned during the waits
            // before and after the claim.
            Assert.InRange(helper.dataManager.balance, perSecond * 7200, perSecond * 7210);

            double before = helper.getBalance("Dollar");
            helper.cheatCommand("x30s");
            Assert.False(WelcomeBack.gameObject.activeSelf);
            // The short absence adds exactly 30 seconds' rent and shows no dialog. The equality is
            // exact because no frame runs between the cheat and the read.
            Assert.Equal(before + perSecond * 30, helper.getBalance("Dollar"));
        }

        [Fact]
        public void AServedLatestVersionAboveTheRunningOneOpensTheUpdatePromptUnlessUpdatesAreSwitchedOff()
        {
            // This start had no served values: the latest version is the running one.
            var dialog = helper.analytics.dialog_newAppVersion;
            Assert.False(dialog.activeSelf);

            // The served values file sits next to the prefs file, and the environment variable
            // points the relaunched game at it.
            string served = Path.ChangeExtension(prefsFile, ".config.json");
            File.WriteAllText(served, "{\"android_latest_version_code\": \"1.1\"}");
            Environment.SetEnvironmentVariable("GAME_REMOTE_CONFIG", served);
            try
            {
                dialog = Relaunch().analytics.dialog_newAppVersion;
                Assert.True(dialog.activeSelf);
                Assert.Equal("Version 1.1 available", dialog.GetComponent<Dialog_NewVersion>().text_header.text);

                // settings_updates set to 1 must suppress the prompt even though the served
                // version is still 1.1.
                PlayerPrefs.SetInt("settings_updates", 1);
                PlayerPrefs.Save();
                Assert.False(Relaunch().analytics.dialog_newAppVersion.activeSelf);
            }
            finally
            {
                // Cleanup runs even when an assert fails, so later tests start again with no
                // served values.
                Environment.SetEnvironmentVariable("GAME_REMOTE_CONFIG", null);
                File.Delete(served);
            }
        }

        [Fact]
        public void AnUnclaimedRewardFromTheLastSessionIsAddedAndLargeSumsAreNamed()
        {
            // The three parts are checked below as seconds, dollars and XP. 3600 seconds plus the
            // two simulated hours give 03:00:00. 1.5E+40 is 15 × 10^39, shown as 15.000
            // duodecillion. 2000000 is shown as ★2.000 million.
            PlayerPrefs.SetString("missingOfflineReward", "3600_1.5E+40_2000000");
            helper.cheatCommand("x2h");

            Assert.Equal("You were offline for 03:00:00", WelcomeBack.text_offlineTime.text);
            Assert.Equal("$15.000 duodecillion", WelcomeBack.text_dollarIncome.text);
            Assert.Equal("★2.000 million", WelcomeBack.text_xpIncome.text);
        }

        [Fact]
        public void ShufflingTheRewardKeepsItsDigitsCostsADieThenTenGoldAndIsRefusedWithoutEither()
        {
            // Zero rent keeps the reward at exactly the 123456 dollars stored below, so its digits
            // can be compared.
            PlayerPrefs.SetFloat("rev_level_1_citizens", 0); // no rent adds to the reward
            helper.tower.updateTowerEntries();
            PlayerPrefs.SetString("missingOfflineReward", "0_123456_0");
            PlayerPrefs.SetString("key", "1");
            // With 19 gold, one paid shuffle at 10 leaves 9, which is too little for another.
            PlayerPrefs.SetInt("gold", 19);
            helper.cheatCommand("x2h");
            var log = new System.IO.StringWriter();
            var stderr = Console.Error;
            Console.SetError(log); // the game's log: an exception in the shuffle lands here

            WelcomeBack.shuffleReward();
            Engine.RunFor(1f);
            // The first shuffle spends the key, a string pref, from "1" to "0", and leaves the
            // gold alone.
            Assert.Equal("0", PlayerPrefs.GetString("key"));
            WelcomeBack.shuffleReward();
            Engine.RunFor(1f);
            // With no key left, the second shuffle takes 10 gold: 19 − 10 = 9.
            Assert.Equal(9, PlayerPrefs.GetInt("gold"));
            WelcomeBack.shuffleReward();
            Engine.RunFor(1f);
            Assert.Equal(9, PlayerPrefs.GetInt("gold"));
            // The third shuffle is refused: gold stays 9, and only the two shuffles that went
            // through are counted.
            Assert.Equal(2, PlayerPrefs.GetInt("statistics_shuffles"));
            // The error stream is restored before the log is read, so the assert's own output goes
            // to the real stream.
            Console.SetError(stderr);
            Assert.DoesNotContain("Exception", log.ToString());

            double before = helper.getBalance("Dollar");
            WelcomeBack.claimReward(); // "123,456" is shuffled without its separator
            Engine.RunFor(10f);
            // The gain is rounded, and its digits are sorted. Any reordering of 123456 then sorts
            // back to "123456", while a changed digit would not.
            Assert.Equal("123456", string.Concat(Math.Round(helper.getBalance("Dollar") - before).ToString().OrderBy(c => c)));
        }

        [Fact]
        public void MenuButtonsSwitchMenusOpenDialogsAndEscapeOffersToQuit()
        {
            var ui = helper.uiMenuManager;
            ui.triggerButton("tower");
            Assert.True(ui.menu_tower.activeSelf);
            // While the tower menu is open, the main camera is switched off.
            Assert.False(ui.camera_main.enabled);

            // A "more" menu replaces the tower menu instead of opening on top of it.
            ui.triggerButton_more("investors");
            Assert.True(ui.menu_more_investors.activeSelf);
            Assert.False(ui.menu_tower.activeSelf);
            ui.triggerButton_dialog("settings");
            Assert.True(ui.menu_more_settings.activeSelf);

            // Home closes the "more" menus and turns the main camera back on.
            ui.triggerButton("home");
            Assert.False(ui.menu_more_investors.activeSelf);
            Assert.True(ui.camera_main.enabled);

            Input.SetKeyDown(KeyCode.Escape);
            // The key press is only handled during a frame.
            Engine.Frame();
            Assert.True(helper.canvasManager.quit_dialog.activeSelf);
            helper.canvasManager.quitGame();
            // The quit is recorded in QuitRequested, so the test process keeps running.
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void QuickBuyInTheTowerBuysAFloorLevelOnlyWhenTheDollarsCoverIt()
        {
            var ui = helper.uiMenuManager;
            var floor1 = helper.tower.allTowerEntries[0].GetComponent<TowerEntry>();
            ui.triggerButton("tower");
            // Holding quick buy for one second with the starting balance leaves floor 1 at Lvl 1:
            // nothing was bought.
            ui.quickBuy_buttonDown();
            Engine.RunFor(1f);
            ui.quickBuy_buttonUp();
            Assert.Equal("Lvl 1", floor1.text_upgradeLevel.text);

            helper.setBalance(100, "Dollar");
            ui.quickBuy_buttonDown();
            Engine.RunFor(1f);
            ui.quickBuy_buttonUp();
            Assert.Equal("Lvl 2", floor1.text_upgradeLevel.text);
            // The new level is also stored as rev_level_1_level, and the assert below shows that
            // money was spent.
            Assert.Equal(2, PlayerPrefs.GetFloat("rev_level_1_level"));
            Assert.True(helper.getBalance("Dollar") < 100);
        }

        [Fact]
        public void EnergyRefillsOneBuildingPerCountdownAndCatchesUpWhileAway()
        {
            var canvas = helper.canvasManager;
            PlayerPrefs.SetInt("buildings_left", 2);
            // A countdown of only 3 seconds runs out during the four-second wait below.
            PlayerPrefs.SetInt("buildings_time", 3);
            canvas.SetHeaderValue("buildings_left");
            Engine.RunFor(4f);
            Assert.Equal("3", canvas.header_build_left.text);
            // After the 3-second countdown ends, one building is added (2 → 3) and a new
            // 900-second countdown starts. One second of it has passed, leaving 14:59.
            Assert.Equal("14:59", canvas.header_build_time.text);

            helper.cheatCommand("x20m"); // the stored slot of 900 s gives one building, 300 s count towards the next
            Assert.Equal("4", canvas.header_build_left.text);
            // The stored countdown is 900 − 300 = 600.
            Assert.Equal(600, PlayerPrefs.GetInt("buildings_time"));
            helper.cheatCommand("x1h");
            Assert.Equal("5", canvas.header_build_left.text);
            // The hour fills the count to 5, where the header shows "ready" in place of a
            // countdown.
            Assert.Equal("ready", canvas.header_build_time.text);
        }

        [Fact]
        public void AQuitWithFullEnergyLeavesAWholeCountdownForTheNextBuilding()
        {
            // Energy is full when the game quits.
            Engine.Quit();
            var canvas = Relaunch().canvasManager;
            PlayerPrefs.SetInt("buildings_left", 4);
            canvas.SetHeaderValue("buildings_left");
            Engine.RunFor(2f);
            // Two seconds after the count drops to 4, no building has been added: a whole
            // countdown is still running.
            Assert.Equal("4", canvas.header_build_left.text);
        }

        [Fact]
        public void AChargeInProgressGoesOnFromItsSavedCountdownAfterTimeAway()
        {
            PlayerPrefs.SetFloat("rev_maxBasement", 10);
            PlayerPrefs.SetInt("charges_unlockedBase", 1);
            PlayerPrefs.SetInt("charges_available", 4); // a new charge would take 4 minutes
            PlayerPrefs.SetString("charges_save", "charging_100");
            // The stamp puts the last save 10 seconds in the past.
            PlayerPrefs.SetInt("lastTimeSaved", Now() - 10);
            PlayerPrefs.Save();
            var charger = Relaunch().charger;
            // The 100 seconds saved in charges_save, minus 10 seconds away and about 3 seconds of
            // startup, leave about 87 seconds on the timer, inside the 80 to 90 range.
            Assert.InRange(TimeSpan.Parse(charger.text_timer.text).TotalSeconds, 80, 90);
        }

        [Fact]
        public void RefillingEnergyAsksFirstThenSpendsThirtyGoldAndNeedsThem()
        {
            var bm = helper.blueprintManager;
            var shop = helper.shopManager;
            PlayerPrefs.SetInt("buildings_left", 1);
            // 29 gold is one short of the 30 a refill costs.
            PlayerPrefs.SetInt("gold", 29);
            bm.refillEnergy();
            // Too little gold shows the gold-needed dialog, and the confirmation dialog is never
            // offered.
            Assert.True(shop.goldNeededDialog.activeSelf);
            Assert.False(shop.safetyDialog.activeSelf);

            PlayerPrefs.SetInt("gold", 40);
            bm.refillEnergy();
            Assert.True(shop.safetyDialog.activeSelf);
            // Opening the confirmation dialog spends nothing yet.
            Assert.Equal(40, PlayerPrefs.GetInt("gold"));
            shop.confirmSafetyDialog();
            Engine.RunFor(2f);
            // The confirmation spends the refill: 40 − 30 = 10.
            Assert.Equal(10, PlayerPrefs.GetInt("gold"));
            Assert.Equal("5", helper.canvasManager.header_build_left.text);
            Assert.Equal("ready", helper.canvasManager.header_build_time.text);
        }

        [Fact]
        public void AFinishedRoundShowsScoreRecordAndCitizensThenTapToContinueReturnsToTheMenu()
        {
            var canvas = helper.canvasManager;
            StartRound();
            Engine.RunFor(0.5f);
            Press(true); // the first slab lands off-centre
            Press(false);
            Press(true); // the next one is dropped at once and misses
            Press(false);
            Engine.RunFor(1f);
            Assert.Equal("1", canvas.scoreText.text);
            // With no best score before, the score of 1 is a new record.
            Assert.Equal("New Record!", canvas.bestText.text);
            Assert.Equal(1, PlayerPrefs.GetInt("BEST_SCORE"));
            Assert.Matches(@"^\+\d+ Citizens$", canvas.result_newCitizens.text);
            // The round's citizens are added to floor 1.
            Assert.True(PlayerPrefs.GetFloat("rev_level_1_citizens") > 1); // more than the first launch's one
            Assert.True(canvas.tapToContinue.activeSelf);

            helper.gameManager.DoStart();
            Engine.RunFor(3f);
            Assert.False(canvas.tapToContinue.activeSelf);
            Assert.True(canvas.menuTexts.gameObject.activeSelf);
            Assert.True(canvas.header.activeSelf);
            Assert.True(helper.startUpDone);
            // Only the round played by hand is counted, so this stat reads 1.
            Assert.Equal(1, PlayerPrefs.GetInt("statistics_buildingManually"));
        }

        [Fact]
        public void OnlyARoundOnEnergyBoostSpendsEnergyAndEarnsBricksAndTheHundredthBrickPaysTenGold()
        {
            var canvas = helper.canvasManager;
            PlayerPrefs.SetInt("curBricks", 98);
            StartRound();
            // autoConstruct builds the tower without any taps.
            helper.gameManager.autoConstruct("30_20"); // a tower of 31 slabs
            // The default 5 covers an absent key. The count stays unchanged because the round was
            // not played on the energy boost.
            Assert.Equal(5, PlayerPrefs.GetInt("buildings_left", 5));
            Assert.Equal(98, PlayerPrefs.GetInt("curBricks"));
            helper.gameManager.DoStart();
            Engine.RunFor(3f);

            helper.blueprintManager.toggleChanged(true);
            StartRound();
            // With the boost switched on, starting the round spends one building: 5 → 4.
            Assert.Equal(4, PlayerPrefs.GetInt("buildings_left"));
            helper.gameManager.autoConstruct("30_20");
            Assert.Equal("+3", canvas.result_newBricks_container.GetComponentInChildren<Text>().text);
            Assert.Equal("1/100", canvas.result_allBricks_container.GetComponentInChildren<Text>().text);
            // 98 + 3 = 101 bricks: the hundredth pays 10 gold, and the counter starts over at
            // 1/100.
            Assert.Equal(10, PlayerPrefs.GetInt("gold"));
        }

        [Fact]
        public void EnoughRegularRoundsUnlockHoldWhichCanThenBeChosenWhileLockedModesCannot()
        {
            var modes = helper.dialogGamemode;
            // The stat starts one round short of the hold mode's counter_max, so a single finished
            // round reaches it.
            PlayerPrefs.SetInt("statistics_buildingManually", int.Parse(modes.mode_hold.counter_max) - 1);
            StartRound();
            MissAndContinue();
            Assert.Equal(1, PlayerPrefs.GetInt("mode_hold_unlocked"));

            modes.gameObject.SetActive(true);
            Assert.Equal("Unlocked", modes.mode_hold.text_unlocked.text);
            Assert.StartsWith("Locked: ", modes.mode_tactics.text_unlocked.text);
            modes.mode_tactics.clickedToggle();
            // The click on the locked tactics mode leaves the mode at "regular", the value read
            // when nothing is stored.
            Assert.Equal("regular", PlayerPrefs.GetString("mode_currentGamemode", "regular"));
            modes.mode_hold.clickedToggle();
            Assert.Equal("hold", PlayerPrefs.GetString("mode_currentGamemode"));
            // Choosing a mode both stores it and sets the canvas's gameMode.
            Assert.Equal("hold", helper.canvasManager.gameMode);
        }

        [Fact]
        public void HoldModeMovesTheSlabWhileHeldAndDropsItOnRelease()
        {
            var canvas = helper.canvasManager;
            helper.dialogGamemode.setGamemode("hold");
            StartRound();
            Press(true);
            Engine.RunFor(0.8f); // half the slide: the slab is over the tower
            Press(false);
            Engine.RunFor(0.2f);
            // The slab was moved while held and lands as a perfect part.
            Assert.Equal(1, canvas.result_parts_perfect);
            Press(true); // released at once: it has not moved onto the tower
            Press(false);
            Engine.RunFor(1f);
            Assert.True(canvas.isGameOver);
            Assert.Equal(1, PlayerPrefs.GetInt("BEST_SCORE_hold"));
            // Scores are kept per mode: hold's score goes to BEST_SCORE_hold, and the regular
            // record stays 0.
            Assert.Equal(0, PlayerPrefs.GetInt("BEST_SCORE"));
        }

        [Fact]
        public void TimeModeHoldingForTheTargetGrowsThePartsAndStacksThatMany()
        {
            var time = helper.gameManager_Time;
            helper.dialogGamemode.setGamemode("time");
            StartRound();
            Engine.RunFor(1f);
            // The target in seconds is read from the screen, because the test cannot choose it.
            int target = int.Parse(time.text_target_time.text);
            Press(true);
            Engine.RunFor(target - 1f / 60);
            Press(false);
            Assert.Equal(target + " / " + target, time.text_result_time.text);
            Assert.Equal("Your parts got way bigger", time.text_result_description.text);
            Engine.RunFor(target + 2f);
            // The score counts the target number of parts plus one; for a target of 4 it reads
            // "5".
            Assert.Equal((1 + target).ToString(), helper.canvasManager.scoreText.text);
        }

        [Fact]
        public void TacticsModeSwapsPositionAndStackFourTimesAtMostAndDropsTheStack()
        {
            var tactics = helper.gameManager_Tactics;
            helper.dialogGamemode.setGamemode("tactics");
            StartRound();
            Engine.RunFor(2f);
            string position = tactics.text_position.text, stack = tactics.text_stack.text;
            tactics.tactics_swap();
            // A swap exchanges the position and stack values and uses one of the four swaps.
            Assert.Equal(stack, tactics.text_position.text);
            Assert.Equal(position, tactics.text_stack.text);
            Assert.Equal("Swap (3)", tactics.text_swaps.text);
            // Only three of these four calls go through, bringing the count to 0. That makes four
            // swaps in all, an even number, so the values are back where they started. The refused
            // fifth swap is what keeps them from ending up exchanged.
            for (int i = 0; i < 4; i++) tactics.tactics_swap();
            Assert.Equal("Swap (0)", tactics.text_swaps.text);
            Assert.Equal(position, tactics.text_position.text);

            tactics.tactics_drop();
            Engine.RunFor(3f);
            // Dropping stacks as many parts as the stack value, so the score equals it.
            Assert.Equal(stack, helper.canvasManager.scoreText.text);
        }

        [Fact]
        public void LuckyModeRollsForADieSwitchesSidesFirstThenDropsThatSidesSumForOneDrop()
        {
            var lucky = helper.gameManager_Lucky;
            helper.dialogGamemode.setGamemode("lucky");
            StartRound();
            Engine.RunFor(2f);
            int dice = InBrackets(lucky.text_middle_action.text); // the rolls are random: doublets give dice, a 13 a drop
            lucky.lucky_button_middle();
            Assert.Equal(dice - 1, InBrackets(lucky.text_middle_action.text));
            // The second press comes while the dice are still rolling, so the count is unchanged.
            lucky.lucky_button_middle(); // the dice are still rolling: no die is spent
            Assert.Equal(dice - 1, InBrackets(lucky.text_middle_action.text));
            Engine.RunFor(2f);
            // The first call on the right side switches to it, which the left label then offers to
            // undo.
            lucky.lucky_dropSwitch("right");
            Assert.Equal("Switch to Left", lucky.text_left_action.text);
            // InBrackets takes the text after the first '(' and trims ')', so "Drop Right (5)"
            // gives 5.
            int drops = InBrackets(lucky.text_right_action.text);
            string sum = lucky.text_right_number.text;
            lucky.lucky_dropSwitch("right");
            Assert.Equal(drops - 1, InBrackets(lucky.text_right_action.text));
            Engine.RunFor(6f);
            // After one drop the score equals the right side's sum.
            Assert.Equal(sum, helper.canvasManager.scoreText.text);
        }
    }
}
