using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 24–30: random event, wheel, daily and release reward, shop presents and gold dialogs, tutorial, timed tasks, secretary.</summary>
    public class RewardTests : SceneTest
    {
        // Job 24: once the tutorial is done the event opens by itself within 600 s; a tap in its first second is ignored.
        [Fact]
        public void RandomEventOpensAfterTheTutorialAndPaysTheChosenOffer()
        {
            var events = helper.eventManager;
            PlayerPrefs.SetInt("hint_gotAllHints", 1);
            Engine.RunFor(600f);
            Assert.True(events.randomMenu.activeSelf);

            for (int i = 0; i < 300; i++)
            {
                events.showMenu();
                if (events.text_button01.text.StartsWith("Take ★")) break;
            }
            string offer = events.text_button01.text; // "Take ★7 star coins"
            events.clickButton(1);
            Assert.True(events.randomMenu.activeSelf);
            Engine.RunFor(1.1f);
            events.clickButton(1);
            Engine.RunFor(2f);

            Assert.False(events.randomMenu.activeSelf);
            Assert.Equal(double.Parse(offer.Substring(6, offer.IndexOf(" star") - 6)), helper.getBalance("Expansion"));
        }

        // Job 24: lucky mode shows one event now and the queued one a second after it closes.
        [Fact]
        public void LuckyModeShowsTheQueuedEventASecondAfterTheLastCloses()
        {
            var events = helper.eventManager;
            PlayerPrefs.SetInt("hint_gotAllHints", 1);
            events.startLuckyMode(2);
            Assert.True(events.randomMenu.activeSelf);

            events.close();
            Assert.False(events.randomMenu.activeSelf);
            Engine.RunFor(1.5f);
            Assert.True(events.randomMenu.activeSelf);
            events.close();
            Engine.RunFor(10f);
            Assert.False(events.randomMenu.activeSelf);
        }

        // Job 24: a queued event that falls due during a round waits for the round to end.
        [Fact]
        public void LuckyModeKeepsTheQueuedEventWhileARoundIsPlayed()
        {
            var events = helper.eventManager;
            PlayerPrefs.SetInt("hint_gotAllHints", 1);
            events.startLuckyMode(2);
            events.close();
            helper.ingame = true;
            Engine.RunFor(5f);
            Assert.False(events.randomMenu.activeSelf);
            helper.ingame = false;
            Engine.RunFor(1.5f);
            Assert.True(events.randomMenu.activeSelf);
        }

        // Job 24: a shuffle costs a die, or 10 Gold once the dice are gone; without either it is refused.
        [Fact]
        public void ShufflingAnOfferCostsADieThenTenGold()
        {
            var events = helper.eventManager;
            PlayerPrefs.SetInt("shuffle_Shuffle Event Rewards", 1);
            PlayerPrefs.SetString("prestige_current_investors", "10000"); // investor offers of 100 and more
            PlayerPrefs.SetString("key", "1");
            for (int i = 0; i < 300; i++)
            {
                events.showMenu();
                if (events.text_button01.text.StartsWith("Attract")) break;
            }
            Assert.True(events.shuffleObject.activeSelf);

            events.shuffleReward();
            Assert.Equal("0", PlayerPrefs.GetString("key"));
            Assert.True(events.shuffleGold.activeSelf);
            events.shuffleReward();
            Assert.Equal("1/3", events.text_shuffleLimit.text);
            PlayerPrefs.SetInt("gold", 15);
            events.shuffleReward();
            Assert.Equal(5, PlayerPrefs.GetInt("gold"));
            Assert.Equal("2/3", events.text_shuffleLimit.text);
        }

        // Job 25: a spin takes a free spin, is locked until the wheel stops, and the win is shown.
        [Fact]
        public void WheelSpinUsesAFreeSpinAndShowsTheWin()
        {
            helper.uiMenuManager.triggerButton_dialog("wheel");
            Engine.Frame();
            var wheel = helper.wheelManager;
            Assert.Equal("You have 3 spins left.", wheel.text_spinsLeft.text);

            wheel.startSpin();
            wheel.startSpin();
            Assert.Equal(2, PlayerPrefs.GetInt("wheelSpinsLeft"));
            Assert.Equal(1, PlayerPrefs.GetInt("statistics_spins"));
            Engine.RunFor(2f);
            Assert.StartsWith("Last win: ", wheel.text_lastWin.text);
        }

        // Job 25: at x5 with too few spins a spin costs 50 Gold, and without the Gold the gold dialog opens.
        [Fact]
        public void WheelWithoutEnoughSpinsCostsTenGoldPerMultiplierStep()
        {
            helper.uiMenuManager.triggerButton_dialog("wheel");
            var wheel = helper.wheelManager;
            wheel.changeMultiplier();
            wheel.changeMultiplier();
            Assert.Equal("x5", wheel.text_multiplier.text);
            Assert.True(wheel.button_startSpin_gold.activeSelf);

            wheel.startSpin();
            Assert.True(helper.shopManager.goldNeededDialog.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("statistics_spins"));
            PlayerPrefs.SetInt("gold", 60);
            wheel.startSpin();
            Assert.Equal(10, PlayerPrefs.GetInt("gold"));
            Assert.Equal(3, PlayerPrefs.GetInt("wheelSpinsLeft", 3));
            Engine.RunFor(2f);
            Assert.StartsWith("Last win: 5x ", wheel.text_lastWin.text);
        }

        // Job 26: day 1 pays 5 Gold, the next reward is announced, and 20 hours later day 2 can be collected.
        [Fact]
        public void DailyRewardPaysDayOneThenDayTwoAfterTwentyHours()
        {
            var shop = helper.shopManager;
            shop.openDailyRewardDialog();
            Assert.True(shop.dr_button_collect.interactable);
            shop.collectDailyReward();
            Engine.RunFor(2f);
            Assert.Equal(5, PlayerPrefs.GetInt("gold"));
            Assert.False(shop.dr_button_collect.interactable);
            Assert.Equal("Not ready yet.\nNext reward: 2 Spins", shop.dr_text_nextReward.text);

            helper.cheatCommand("x20h");
            Engine.RunFor(3f);
            Assert.True(shop.dr_button_collect.interactable);
            shop.openDailyRewardDialog();
            shop.collectDailyReward();
            Engine.RunFor(2f);
            Assert.Equal(5, PlayerPrefs.GetInt("wheelSpinsLeft"));
            Assert.Equal(1, PlayerPrefs.GetInt("dailyReward_day_collected"));
        }

        // Job 26: a boosted day (the random event's "Boost 1 day") pays double and uses the boost day up.
        [Fact]
        public void BoostedDailyRewardPaysDoubleAndUsesUpTheBoostDay()
        {
            var shop = helper.shopManager;
            shop.boostFooter_addDays(1);
            Assert.Equal("10", shop.dr_allRewardEntries[0].text_header.text);
            Assert.Equal("2", shop.dr_allRewardEntries[1].text_header.text); // day 2: 2 spins, not boosted

            shop.collectDailyReward();
            Engine.RunFor(2f);
            Assert.Equal(10, PlayerPrefs.GetInt("gold"));
            Assert.Equal(0, PlayerPrefs.GetInt("dailyReward_boost_days"));
        }

        // Job 26: the release reward pays 30 Gold, 3 spins and 3 ad skips, then waits 24 hours.
        [Fact]
        public void ReleaseRewardPaysOnceThenWaitsADay()
        {
            var shop = helper.shopManager;
            shop.release_openReleaseRewardDialog();
            shop.release_collectReward();
            Engine.RunFor(2f);
            shop.release_collectReward();
            Engine.RunFor(2f);

            Assert.Equal(30, PlayerPrefs.GetInt("gold"));
            Assert.Equal(6, PlayerPrefs.GetInt("wheelSpinsLeft"));
            Assert.Equal(3, PlayerPrefs.GetInt("adskips"));
            Assert.Equal(1, PlayerPrefs.GetInt("releaseReward_collected"));
            Assert.StartsWith("Ready in 23:59:5", shop.rr_text_reward.text);
        }

        // Job 27: the thank-you present shows until collected, pays a 10x VIP boost and stays gone.
        [Fact]
        public void FreePresentPaysAndStaysCollected()
        {
            var shop = helper.shopManager;
            Assert.True(shop.present05.activeSelf);
            shop.getPresent("thankyou1");
            Engine.RunFor(2f);
            shop.managePresents();

            Assert.Equal(1, PlayerPrefs.GetInt("boost_10x1h_count"));
            Assert.False(shop.present05.activeSelf);
        }

        // Job 27: a Gold buy asks first (cancel spends nothing), and a short balance leads to the store's Gold.
        [Fact]
        public void GoldPurchaseAsksFirstAndShortGoldOpensTheStore()
        {
            var shop = helper.shopManager;
            var saver = shop.timeSavers[0]; // 2h for 10 Gold
            PlayerPrefs.SetInt("gold", 15);
            helper.uiMenuManager.triggerButton("store");
            saver.buy();
            Assert.Equal("Do you want to buy the 2h Time Saver for 10 Golden Bricks?", shop.text_safetyDialog.text);
            Assert.True(shop.text_safetyDialog.gameObject.activeInHierarchy);
            shop.closeSafetyDialog();
            Assert.False(shop.text_safetyDialog.gameObject.activeInHierarchy); // the question goes with its dialog
            Assert.Equal(15, PlayerPrefs.GetInt("gold"));

            saver.buy();
            shop.confirmSafetyDialog();
            Assert.False(shop.safetyDialog.activeSelf);
            Assert.Equal(5, PlayerPrefs.GetInt("gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("timeSaver_2h_count"));

            saver.buy();
            Assert.False(shop.safetyDialog.activeSelf);
            Assert.True(shop.goldNeededDialog.activeSelf);
            shop.confirmGoldNeededDialog();
            Assert.False(shop.goldNeededDialog.activeSelf);
            Assert.True(helper.shopMenu.activeSelf);
        }

        // Job 28: the tower hint leads to the first task; five floor-1 levels, paid from the first citizen's rent within a
        // minute, finish it, pay $2000 and start the next.
        [Fact]
        public void TowerHintStartsTheFirstTaskWhichPaysAndLeadsOn()
        {
            Assert.True(helper.hintReminder.transform.Find("firstVisit").gameObject.activeInHierarchy); // the first launch
            helper.uiMenuManager.triggerButton("tower");
            Engine.RunFor(1f);
            Assert.True(helper.hintReminder.transform.Find("tower01").gameObject.activeInHierarchy);
            helper.tutorialManager.closeHint("tower01");
            Assert.Equal("1/5", helper.taskManager.text_counter.text);

            var floor1 = helper.tutorialManager.towerEntry;
            for (int s = 0; s < 60 && floor1.upgradeLevel < 5; s++)
            {
                Engine.RunFor(1f);
                floor1.buyNext();
            }
            Assert.Equal(5f, floor1.upgradeLevel);
            double before = helper.getBalance("Dollar");
            Engine.RunFor(2f);

            Assert.Equal(2000 + 5, helper.getBalance("Dollar") - before, 3); // the reward and one rent at level 5
            Assert.Equal(2, PlayerPrefs.GetInt("task_tutorial_task_tower01"));
            Assert.Equal("Use the green Speed-Ups button 30 times.", helper.taskManager.text_description.text);
            Assert.Equal("0/30", helper.taskManager.text_counter.text);

            // The task selects floor 1's portrait; thirty speed-ups on it end the task and open the way to the first round.
            Assert.Equal("tower", helper.speedUpManager.speedUpSection);
            int points = helper.speedUpManager.getNumber();
            for (int i = 0; i < 30; i++) helper.speedUpManager.useSpeedUp();
            Assert.Equal(points - 30, helper.speedUpManager.getNumber());
            Assert.True(floor1.averageClicks > 0);
            Engine.RunFor(2f);
            Assert.Equal(30, PlayerPrefs.GetInt("statistics_speedUps"));
            Assert.Equal(-1, PlayerPrefs.GetInt("hint_gotHome01"));
        }

        // Job 28: a tutorial task's progress is saved on quit and the task resumes with it after a relaunch.
        [Fact]
        public void TutorialTaskResumesWithItsProgressAfterARelaunch()
        {
            helper.tutorialManager.closeHint("home02");
            helper.taskManager.progressTask(1); // a skyscraper built from a blueprint
            Assert.Equal("1/3", helper.taskManager.text_counter.text);
            Engine.Quit();

            Engine.Reset();
            PlayerPrefs.Reload();
            Program.BuildScene();
            Engine.RunFor(3f);
            var tasks = GameObject.Find("GameManager").GetComponent<Helper2>().taskManager;
            Assert.Equal("Use blueprints to build 3 more skyscrapers.", tasks.text_description.text);
            Assert.Equal("1/3", tasks.text_counter.text);
        }

        // The balance each timed-task reward kind pays into.
        static string BalanceOf(string rewardKind)
        {
            return new System.Collections.Generic.Dictionary<string, string> { { "Gold", "Gold" }, { "Hearts", "Heart" },
                { "Dollar", "Dollar" }, { "Star Coins", "Expansion" }, { "Investors", "PrestigeNext" },
                { "Spins at the Wheel of Fortune", "Wheel" }, { "Dice", "Key" }, { "Know-how", "Knowhow" }, { "Promotion", "Promotion" } }[rewardKind];
        }

        // Job 29: a task is offered, accepted with a time limit, and finishing it pays and starts the cool-down.
        [Fact]
        public void TimedTaskIsOfferedAcceptedAndPaysWhenDone()
        {
            PlayerPrefs.SetFloat("rev_level_1_citizens", 0); // no rent beside a dollar reward
            helper.tower.updateTowerEntries();
            var tasks = helper.taskManagerReal;
            tasks.timeUp_ready();
            tasks.showDialog();
            string description = tasks.text_newTask_dialogDescription.text;
            tasks.newTask_timeLimit.value = 0;
            tasks.acceptTask();
            Assert.False(tasks.newTask_dialogObject.activeSelf);
            Assert.Equal(description, tasks.text_description.text);

            string kind = BalanceOf(tasks.currentTask.rewardKind);
            double expected = helper.getBalance(kind) + tasks.currentTask.rewardValue;
            tasks.progressTask(tasks.currentTask.counterMax - tasks.currentTask.counterCur);
            Engine.RunFor(2f);
            Assert.Equal(expected, helper.getBalance(kind));
            Assert.False(tasks.taskObject.activeSelf);
            Assert.Equal("waiting", PlayerPrefs.GetString("task_status"));
            Assert.Equal(1, PlayerPrefs.GetInt("statistics_takSuccessful"));
        }

        // Job 29: progress before accepting counts for nothing, a task whose time runs out fails unpaid,
        // and an ad skip ends the cool-down with a new offer.
        [Fact]
        public void TimedTaskCountsOnlyWhileRunningAndFailsUnpaidWhenTimeRunsOut()
        {
            PlayerPrefs.SetFloat("rev_level_1_citizens", 0); // no rent beside a dollar reward
            helper.tower.updateTowerEntries();
            var tasks = helper.taskManagerReal;
            tasks.timeUp_ready();
            tasks.progressTask(1000);
            Assert.Equal("ready", PlayerPrefs.GetString("task_status"));
            tasks.showDialog();
            tasks.newTask_timeLimit.value = 0; // the shortest limit, 1 hour
            tasks.acceptTask();
            string kind = BalanceOf(tasks.currentTask.rewardKind);
            double before = helper.getBalance(kind);

            helper.cheatCommand("x2h");
            Engine.RunFor(3f);
            Assert.Equal("waiting", PlayerPrefs.GetString("task_status"));
            Assert.Equal(before, helper.getBalance(kind));
            Assert.Equal(0, PlayerPrefs.GetInt("statistics_takSuccessful"));

            PlayerPrefs.SetInt("adskips", 1);
            Object.FindObjectOfType<AdsManager>().showRewardedAd("skipTaskWaiting");
            Assert.Equal("ready", PlayerPrefs.GetString("task_status"));
            Assert.Equal(0, PlayerPrefs.GetInt("adskips"));
        }

        // Job 30: once a friend, her lunch-break gift gives friendship and comes back 8 hours later.
        [Fact]
        public void SecretaryGiftGivesFriendshipAndWaitsEightHours()
        {
            PlayerPrefs.SetString("friendshipJanine", "Janine");
            helper.uiMenuManager.menu_more_secretary.SetActive(true);
            var gift = helper.dialogJanine.allTimers[0];
            Assert.Equal("Ready!", gift.text_present.text);

            gift.openPresent();
            Assert.Equal("+1 Friendship", gift.text_friendship.text); // a daily growth of 1 times 0.25, rounded up
            helper.dialogJanine.clickable_collectPresent(1);
            Engine.RunFor(1.5f);
            Assert.False(gift.presentDialog.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("janine_friendship"));
            Assert.Equal("1x", helper.dialogJanine.text_bowling.text);
            Assert.StartsWith("Ready in 07:59:5", gift.text_present.text);

            helper.cheatCommand("x8h");
            Engine.RunFor(3f);
            Assert.Equal("Ready to claim!", gift.text_present.text);
        }

        // Job 30: friendship that reaches her first story makes its questions available, and her quiz pays
        // the friendship and the second reward it shows for the right answer only.
        [Fact]
        public void SecretaryFirstStoryOpensTheQuizWhichPaysOnlyForTheRightAnswer()
        {
            PlayerPrefs.SetString("friendshipJanine", "Janine");
            PlayerPrefs.SetInt("janine_friendship", 9);
            helper.uiMenuManager.menu_more_secretary.SetActive(true);
            helper.dialogJanine.allTimers[0].openPresent();
            helper.dialogJanine.clickable_collectPresent(1); // +1 reaches the first story's 10
            Engine.RunFor(1.5f);
            Assert.Equal(1, PlayerPrefs.GetInt("janine_reward_1"));
            Assert.Equal(3, PlayerPrefs.GetInt("janine_question_count"));

            var quiz = helper.dialogJanine.go_aDialog.GetComponent<Janine_QuestionDialog>();
            quiz.gameObject.SetActive(true);
            quiz.checkAnswer(RightAnswer(quiz) % 4 + 1);
            Assert.Equal("No, that's wrong.", quiz.text_comment1.text);
            Assert.True(quiz.text_comment1.gameObject.activeInHierarchy);
            quiz.exitButton();
            Engine.RunFor(2f);
            Assert.Equal(10, PlayerPrefs.GetInt("janine_friendship"));

            quiz.gameObject.SetActive(true);
            Assert.False(quiz.text_comment1.gameObject.activeInHierarchy); // the next question shows without the last comment
            string[] second = quiz.text_reward.text.Split('\n')[1].Split(new[] { ' ' }, 2); // e.g. "5 Golden Bricks"
            string kind = second[1] == "Golden Bricks" ? "Gold" : second[1] == "Dice" ? "Key" : "Wheel";
            double expected = helper.getBalance(kind) + int.Parse(second[0]);
            quiz.checkAnswer(RightAnswer(quiz));
            quiz.exitButton();
            Engine.RunFor(2f);
            Assert.False(quiz.gameObject.activeSelf);
            Assert.Equal(11, PlayerPrefs.GetInt("janine_friendship"));
            Assert.Equal(expected, helper.getBalance(kind));
        }

        // The button (1-4) that shows the quiz's right answer, as a player who knows her would find it.
        static int RightAnswer(Janine_QuestionDialog quiz)
        {
            string right = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevJanineQuestionsData>()
                .First(q => q.Question == quiz.text_question.text && q.QuestionId <= PlayerPrefs.GetInt("janine_question_count")).Answer1;
            var answers = new[] { quiz.text_answer1, quiz.text_answer2, quiz.text_answer3, quiz.text_answer4 };
            return System.Array.FindIndex(answers, a => a.text == right) + 1;
        }

        // Job 30: a Gold outfit is bought through the confirmation, is worn at once and raises the daily friendship.
        [Fact]
        public void GoldOutfitIsConfirmedWornAndRaisesDailyFriendship()
        {
            helper.dialogOutfit.gameObject.SetActive(true);
            var speedy = helper.dialogOutfit.outfit_speedy; // 100 Gold, +5 daily friendship
            PlayerPrefs.SetInt("gold", 99);
            speedy.buy();
            Assert.True(helper.shopManager.goldNeededDialog.activeSelf);
            Assert.False(helper.shopManager.safetyDialog.activeSelf);

            PlayerPrefs.SetInt("gold", 100);
            speedy.buy();
            helper.shopManager.confirmSafetyDialog();
            Assert.Equal(0, PlayerPrefs.GetInt("gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("outfit_janine_speedy"));
            Assert.Equal("speedy", PlayerPrefs.GetString("outfit_currentOutfit"));
            Assert.Equal(6, helper.friendshipGrowth);
        }

        // Job 30: outfits also unlock by progress, e.g. the musical one after 30 spins at the wheel.
        [Fact]
        public void OutfitUnlocksWhenItsProgressIsReached()
        {
            var musically = helper.dialogOutfit.outfit_musically;
            musically.checkForReward(29);
            Assert.Equal(0, PlayerPrefs.GetInt("outfit_janine_musically"));
            musically.checkForReward(30);
            Assert.Equal(1, PlayerPrefs.GetInt("outfit_janine_musically"));
            Assert.Equal(4, helper.friendshipGrowth);
        }
    }
}
