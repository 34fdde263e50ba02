/*
 * Exercises the seasonal events, settings, cloud saves, achievements, rating prompts and
 * notifications through the shared scene harness. Each event test sets one of the helper's season
 * flags and calls its dialog's start method. It then seeds PlayerPrefs counters and pushes
 * progress by calling dialog methods or sending mouse-down events to scene objects. Engine.RunFor
 * or Engine.Frame then advances time so timers, coroutines and per-frame updates can act. Results
 * are read back mostly from PlayerPrefs keys and UI text, so every key name and string here must
 * match exactly what the game writes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The seasonal events (jobs 31–37), switched on as the remote config does, and the services (38–42).</summary>
    public class EventTests : SceneTest
    {
        /// <summary>
        /// Reads the saved gold with a default of 0, so a save that has never been paid reads as
        /// zero and the reward sums asserted below (10 or 20) are the whole balance.
        /// </summary>
        int Gold { get { return PlayerPrefs.GetInt("gold", 0); } }

        /// <summary>
        /// Starting the event, initialising game services and running 100 seconds puts a present in
        /// the scene and makes leaderboard scores visible through GameServices.Scores. The
        /// "genericParty" ad sets the party count to 100, and one tapped present spends one of
        /// them, so 100 becomes 99.
        /// </summary>
        [Fact]
        public void TappedPresentCountsAndAnAdPartyIsUsedUpPresentByPresent()
        {
            helper.christmasTime = true;
            helper.dialogChristmas.startEvent();
            EasyMobile.GameServices.Init();
            Engine.RunFor(100);
            Object.FindObjectOfType<AdsManager>().showRewardedAd("genericParty");
            Assert.Equal(100, PlayerPrefs.GetInt("event_party"));
            var present = Object.FindObjectOfType<Event_Generic_PresentObject>().gameObject;
            // Both counters are seeded after the event starts, at 9, so that a single tap reaches
            // the threshold of 10 that the last assertions check.
            PlayerPrefs.SetInt("event_presentsOpened", 9);
            PlayerPrefs.SetInt("event_presentsOpened_lifetime", 9);
            Engine.SendMouseDown(present); // an empty save has no welcome-back reward to claim first
            Engine.RunFor(3);

            Assert.Equal(10, PlayerPrefs.GetInt("event_presentsOpened"));
            Assert.Equal(99, PlayerPrefs.GetInt("event_party"));
            Assert.Equal(10, EasyMobile.GameServices.Scores["Christmas Presents"]);
            Assert.Equal(1, PlayerPrefs.GetInt("event_reward_present1")); // the tenth present unlocks the first reward
        }

        /// <summary>
        /// While the Halloween dialog is open a tapped pumpkin is not counted, so the counter stays
        /// at the seeded 9. Once the dialog is closed the same pumpkin counts: 9 + 1 = 10 sets the
        /// first pumpkin reward, and the home counter moves on to the next goal, "10/25".
        /// </summary>
        [Fact]
        public void PumpkinsWaitWhileTheHalloweenDialogIsOpenAndTheTenthUnlocksTheFirstReward()
        {
            var dialog = helper.dialogHalloween;
            dialog.startHalloween();
            PlayerPrefs.SetInt("event_halloween_pumpkinsKilled", 9);
            Engine.RunFor(100);
            dialog.openDialog(); // the home screen's Halloween button
            Assert.True(dialog.text_pumpkinCounter.gameObject.activeInHierarchy);
            Assert.Equal("Pumpkin Counter: 9", dialog.text_pumpkinCounter.text);
            var pumpkin = Object.FindObjectOfType<BreakableObject>().gameObject;
            Engine.SendMouseDown(pumpkin);
            // One frame is enough for the tap to be handled, so the unchanged 9 below shows a
            // blocked tap and not a tap that was still pending.
            Engine.Frame();
            Assert.Equal(9, PlayerPrefs.GetInt("event_halloween_pumpkinsKilled"));

            // Closing takes both steps, deactivating the dialog and telling the menu manager the
            // event dialog is shut; the second tap is only expected to count after both.
            dialog.gameObject.SetActive(false); // its close button
            helper.uiMenuManager.openCloseEventDialog(false);
            Engine.SendMouseDown(pumpkin);
            Engine.Frame();

            Assert.True(helper.halloweenActive);
            Assert.Equal(10, PlayerPrefs.GetInt("event_halloween_pumpkinsKilled"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_halloween_reward_pumpkin1"));
            Assert.True(helper.dialogHalloweenRewards.reward_pumpkin1);
            Assert.Equal("10/25", helper.dialogHalloweenRewards.text_pumpkinCounterHome.text);
        }

        /// <summary>
        /// Seeds a running Halloween with 49 kills and the rewards for 10 and 25 already owned,
        /// then quits and relaunches. The relaunched scene must show "49/50", list the "Candies"
        /// entry third and keep the player's outfit. Here a welcome-back reward exists, so it is
        /// claimed before the pumpkin is tapped. The 50th kill grants the oSpawner1 reward and
        /// moves the goal to 100.
        /// </summary>
        [Fact]
        public void AtTheNextLaunchTheRunningHalloweenShowsItsRewardsAndTheNextOneIsGranted()
        {
            PlayerPrefs.SetInt("hint_gotAllHints", 1); // past the tutorial: each launch starts Halloween
            helper.dialogHalloween.startHalloween();
            PlayerPrefs.SetInt("event_halloween_pumpkinsKilled", 49);
            PlayerPrefs.SetInt("event_halloween_reward_pumpkin1", 1); // the rewards for 10 and 25
            PlayerPrefs.SetInt("event_halloween_reward_bird1", 1);
            PlayerPrefs.SetString("outfit_currentOutfit", "chic"); // an outfit the player chose since
            PlayerPrefs.SetInt("outfit_hasChoosen", 1);
            Engine.Quit();
            // The shift is written after Quit and flushed with Save, so the relaunch reads a save
            // that appears a minute old.
            PlayerPrefs.SetInt("lastTimeSaved", PlayerPrefs.GetInt("lastTimeSaved") - 60); // back a minute later
            PlayerPrefs.Save();

            var back = SessionTests.Relaunch();
            var rewards = back.dialogHalloweenRewards;
            Assert.Equal("49/50", rewards.text_pumpkinCounterHome.text);
            Assert.Equal("Candies", rewards.allUIEntries[2].GetComponent<Event_HW_DialogEntry>().text_title.text);
            Assert.True(rewards.reward_bird1);
            Assert.Equal("chic", PlayerPrefs.GetString("outfit_currentOutfit")); // the automatic start keeps it
            back.welcomeBackMenu.GetComponent<Dialog_WelcomeBack>().claimReward();
            Engine.RunFor(100);
            Engine.SendMouseDown(Object.FindObjectOfType<BreakableObject>().gameObject);
            Engine.Frame();

            Assert.Equal(1, PlayerPrefs.GetInt("event_halloween_reward_oSpawner1"));
            Assert.Equal("50/100", rewards.text_pumpkinCounterHome.text);
        }

        /// <summary>
        /// From 1499 kills a single tap makes 1500, which leaves no next goal: nextUnlock reads
        /// "MAX" and the start-over button appears. Starting over counts one start-over, clears the
        /// first reward and resets the home counter to "0/10". After that one kill adds 2, which is
        /// the doubling the name refers to.
        /// </summary>
        [Fact]
        public void AfterTheSecretRewardStartingOverResetsTheCountAndDoublesEachPumpkin()
        {
            helper.dialogHalloween.startHalloween();
            PlayerPrefs.SetInt("event_halloween_pumpkinsKilled", 1499);
            Engine.RunFor(100);
            Engine.SendMouseDown(Object.FindObjectOfType<BreakableObject>().gameObject);
            Engine.Frame();
            var rewards = helper.dialogHalloweenRewards;
            Assert.True(rewards.startOverObject.activeSelf);
            Assert.Equal("MAX", rewards.nextUnlock);

            rewards.startOver();
            Assert.Equal(1, PlayerPrefs.GetInt("event_halloween_startOverCounter"));
            Assert.False(rewards.reward_pumpkin1);
            Assert.Equal("0/10", rewards.text_pumpkinCounterHome.text);
            Engine.RunFor(100);
            // Only a BreakableObject that has a pumpkinScript is tapped, so another breakable in
            // the scene cannot take the click.
            Engine.SendMouseDown(Object.FindObjectsOfType<BreakableObject>().First(p => p.pumpkinScript != null).gameObject);
            Engine.Frame();
            Assert.Equal(2, PlayerPrefs.GetInt("event_halloween_pumpkinsKilled"));
        }

        /// <summary>
        /// Two chocolates worth 8 each give 16 points. The first kid's goal of 10 is met and 6
        /// points carry over toward the next goal of 25, hence "6/25", and the third click finds no
        /// chocolate left. In the second step, give-all with 759 sweets of kind A, one point each,
        /// adds to the carried 6 to make 765. That is exactly 25 + 40 + … + 145, the goals of kids
        /// two through ten, so all sweets are spent and the tenth kid pays 10 gold.
        /// </summary>
        [Fact]
        public void SweetsForCostumedKidsCountKidsAndTheTenthKidPaysGold()
        {
            helper.dialogHalloween.startHalloween();
            var kids = helper.dialogHalloweenRewards2;
            PlayerPrefs.SetInt("event_hw_sweetsD", 2); // a chocolate is worth 8
            kids.clickable_Currency("D");
            kids.clickable_Currency("D");
            kids.clickable_Currency("D"); // none left
            Assert.Equal(1, PlayerPrefs.GetInt("event_hw_kids"));
            // EndsWith is used because the flavour text carries more before the count.
            Assert.EndsWith("Got sweets: <b>6/25</b>", kids.text_kidsFlavour.text);

            PlayerPrefs.SetInt("event_hw_sweetsA", 759);
            kids.toggle3Changed(true); // give all
            kids.clickable_Currency("A");
            Engine.RunFor(3);
            Assert.Equal(10, PlayerPrefs.GetInt("event_hw_kids")); // goals 10, 25, 40 … 145
            Assert.Equal(0, PlayerPrefs.GetInt("event_hw_sweetsA"));
            Assert.Equal(10, Gold);
        }

        /// <summary>
        /// Two quick taps, each held for less than the hold delay, must take exactly one sweet
        /// each, so 100 becomes 98. The closing one-second run gives any repeat-while-held giving
        /// time to act, so an extra sweet would show up in the assertion.
        /// </summary>
        [Fact]
        public void TappingASweetAgainBeforeTheHoldDelayGivesOneMore()
        {
            helper.dialogHalloween.startHalloween();
            var kids = helper.dialogHalloweenRewards2;
            kids.gameObject.SetActive(true);
            PlayerPrefs.SetInt("event_hw_sweetsA", 100);
            kids.buttonDown("A");
            kids.buttonUp("A");
            Engine.RunFor(0.05f);
            kids.buttonDown("A"); // the second tap, still inside the first one's hold delay
            Engine.RunFor(0.05f);
            kids.buttonUp("A");
            Engine.RunFor(1f);
            Assert.Equal(98, PlayerPrefs.GetInt("event_hw_sweetsA"));
        }

        /// <summary>
        /// With the first shop reward unlocked and the sweets dialog open, the truck's dispenser
        /// shows its present dialog and the amount it offers. Watching the "halloweenDoubleUp" ad
        /// pays twice that amount into sweets of kind A. The dispenser's saved status becomes
        /// "WaitTicking", and its label counts down from four hours, still in the 03:59 minute
        /// after three seconds. A second openPresent during the wait leaves the dialog closed.
        /// </summary>
        [Fact]
        public void SweetsDispenserPaysDoubleForAnAdAndThenWaitsFourHours()
        {
            helper.dialogHalloween.startHalloween();
            PlayerPrefs.SetInt("event_hw_reward_shop1", 1);
            var kids = helper.dialogHalloweenRewards2;
            kids.gameObject.SetActive(true); // the player opens the sweets dialog
            var dispenser = kids.go_truck1.GetComponent<Event_HW_Special_Shop>();
            dispenser.openPresent();
            Assert.True(dispenser.presentDialog.activeSelf);
            // int.Parse throws unless the label holds a plain integer, so this also checks the
            // offer is shown as a bare number.
            int candies = int.Parse(dispenser.text_reward_iceA.text);

            Object.FindObjectOfType<AdsManager>().showRewardedAd("halloweenDoubleUp");
            Engine.RunFor(3);
            Assert.Equal(2 * candies, PlayerPrefs.GetInt("event_hw_sweetsA"));
            Assert.Equal("WaitTicking", PlayerPrefs.GetString("event_hw_shop_status_1"));
            Assert.StartsWith("Ready in 03:59:", dispenser.text_present.text);
            dispenser.openPresent(); // not ready yet
            Assert.False(dispenser.presentDialog.activeSelf);
        }

        /// <summary>
        /// Feeding all 10 cookies with the feed-all toggle on raises Santa's happiness by 10 and
        /// empties the cookies. It sets the 10-gold reward flag and pays that gold, and the jar
        /// button shows the exact text asserted. The event's active flag is expected to be stored
        /// as 1 by this point.
        /// </summary>
        [Fact]
        public void FeedingSantaCookiesRaisesHappinessAndPaysTheFirstReward()
        {
            helper.christmasTime = true;
            helper.dialogChristmas.startEvent();
            PlayerPrefs.SetInt("event_christmas_cookies", 10);
            var santa = helper.dialogChristmasCookieRewards;
            santa.toggle3Changed(true); // feed all
            santa.clickable_giveHappiness("cookies");
            Engine.RunFor(3);

            Assert.Equal(1, PlayerPrefs.GetInt("event_christmas_active"));
            Assert.Equal(10, PlayerPrefs.GetInt("event_christmas_santaHappiness"));
            Assert.Equal(0, PlayerPrefs.GetInt("event_christmas_cookies"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_christmas_reward_gold10"));
            Assert.Equal(10, Gold);
            Assert.Equal("Jar of Joy\n1/100 Happiness", santa.text_jar_button.text);
        }

        /// <summary>
        /// Thirty-three presses on the surprise dialog earn 33 cookies and one waffle. The
        /// seven-second run lets the surprise's time run out, after which the dialog must have
        /// closed itself.
        /// </summary>
        [Fact]
        public void ChristmasSurpriseGivesACookiePerClickAndAWaffleEvery33UntilTimeIsUp()
        {
            helper.christmasTime = true;
            helper.dialogChristmas.startEvent();
            var surprise = helper.dialogChristmasPresentRewards.surpriseDialog;
            surprise.SetActive(true); // opened by the secret present reward
            // The presses are all made before any time passes, so every one falls inside the
            // surprise's time limit.
            for (int i = 0; i < 33; i++) surprise.GetComponent<Event_XMas_Dialog_Surprise>().startPressing();
            Engine.RunFor(7);

            Assert.False(surprise.activeSelf);
            Assert.Equal(33, PlayerPrefs.GetInt("event_christmas_cookies"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_christmas_waffles"));
        }

        /// <summary>
        /// The love event reuses the generic present object and counters. Setting
        /// claimedWelcomeReward directly stands in for claiming through the welcome-back dialog, as
        /// the relaunch test does. From the seeded 9 a single tap makes 10, which sets the first
        /// present reward in both PlayerPrefs and eventData and shows the next goal, "10/25".
        /// </summary>
        [Fact]
        public void TheTenthLovePresentUnlocksTheFirstPresentReward()
        {
            helper.loveTime = true;
            helper.dialogLove.startEvent();
            helper.claimedWelcomeReward = true;
            PlayerPrefs.SetInt("event_presentsOpened", 9);
            Engine.RunFor(100);

            Engine.SendMouseDown(Object.FindObjectOfType<Event_Generic_PresentObject>().gameObject);
            Engine.RunFor(3);

            Assert.Equal(10, PlayerPrefs.GetInt("event_presentsOpened"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_reward_present1"));
            Assert.True(helper.eventData.reward_present1); // presents appear more often
            Assert.Equal("10/25", helper.dialogLovePresentRewards.text_counterHome.text);
        }

        /// <summary>
        /// Giving all 20 letters raises couple love by 20, which sets the relationship status to
        /// "Pen pals" and pays 10 gold. The story is opened before time runs, so the diary text
        /// asserted is the one written for the first page.
        /// </summary>
        [Fact]
        public void LoveLettersRaiseCoupleLoveAndWriteTheFirstDiaryPage()
        {
            helper.loveTime = true;
            helper.dialogLove.startEvent();
            PlayerPrefs.SetInt("event_love_letters", 20);
            var love = helper.dialogLoveLetterRewards;
            love.toggle3Changed(true); // give all
            love.clickable_giveLove("letter");
            love.openStory("female");
            Engine.RunFor(3);

            Assert.Equal(20, PlayerPrefs.GetInt("event_love_coupleLove"));
            Assert.Equal("Pen pals", PlayerPrefs.GetString("event_love_relationshipStatus"));
            Assert.EndsWith("Dear Harry, ...", love.diary_dialogText.text);
            Assert.Equal(10, Gold);
        }

        /// <summary>
        /// Switching the event off through its toggle must survive a later startEvent: the podium's
        /// event button stays inactive instead of being turned back on.
        /// </summary>
        [Fact]
        public void AnEggEventSwitchedOffStaysOffThePodiumAtTheNextStart()
        {
            helper.easterTime = true;
            helper.dialogEaster.startEvent();
            helper.dialogEaster.toggleChanged(false); // the player switches the event off
            helper.dialogEaster.startEvent(); // the next launch
            Assert.False(helper.eventData.podiumEventClickable.activeSelf);
        }

        /// <summary>
        /// The exchange reward and two eggs of kind 8 are seeded after the dialog's first frame.
        /// The first exchange costs one egg and pays 10 gold. The second would cost two with only
        /// one left, so it is refused: one egg remains and the used count for kind 8 stays at 1.
        /// addEggpoints(2) brings the points to 30, which unlocks the third spins reward.
        /// </summary>
        [Fact]
        public void EggExchangePaysGoldAndRaisesItsPriceUntilEggsRunShort()
        {
            helper.easterTime = true;
            helper.dialogEaster.startEvent();
            var eggs = helper.dialogEastEggRewards;
            eggs.gameObject.SetActive(true); // the player opens the egg dialog
            Engine.Frame();
            PlayerPrefs.SetInt("event_easter_reward_exchange", 1);
            PlayerPrefs.SetInt("event_easter_egg_count_8", 2);

            eggs.clickable_exchangeEggs(8);
            eggs.clickable_exchangeEggs(8); // now costs 2, one egg left
            eggs.addEggpoints(2);
            Engine.RunFor(3);

            Assert.Equal(1, PlayerPrefs.GetInt("event_easter_egg_count_8"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_easter_reward_exchange_used_8"));
            Assert.Equal(30, PlayerPrefs.GetInt("event_easter_eggPoints"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_easter_reward_spins3"));
            Assert.Equal(20, Gold); // 10 for the exchange, 10 for 10 egg points
        }

        /// <summary>
        /// With 20 eggs of kind 1, one arrow trade turns 10 of them into a single egg of kind 3.
        /// The other 10 are delivered one by one, then the kind-3 egg, which fills the first order.
        /// So 20 − 10 − 10 = 0 eggs of kind 1 remain, kind 3 is back to 0, and the order counter
        /// advances to 2.
        /// </summary>
        [Fact]
        public void EggsTradedAndDeliveredIntoTheFirstOrderPayItsEggPointsAndBringTheNext()
        {
            helper.easterTime = true;
            helper.dialogEaster.startEvent();
            PlayerPrefs.SetInt("event_easter_egg_count_1", 20);
            var eggs = helper.dialogEastEggRewards;
            eggs.gameObject.SetActive(true); // the first order: 10 eggs of kind 1, 1 of kind 3
            Engine.Frame();
            var store = eggs.go_eggContainer.GetComponentsInChildren<Event_East_Egg_Clickable>();
            Event_East_Egg_Clickable egg1 = store.First(e => e.egg_number == 1), egg3 = store.First(e => e.egg_number == 3);

            egg1.arrow1.use(); // 10 eggs of kind 1 for one of kind 3
            Assert.Equal("1 Eggs", egg3.text_egg_count.text);
            for (int i = 0; i < 10; i++) egg1.use();
            egg3.use();
            Engine.RunFor(2);

            Assert.Equal(33, PlayerPrefs.GetInt("event_easter_eggPoints")); // 10 x 1 and 12 for the eggs, 11 for the order
            Assert.Equal(2, PlayerPrefs.GetInt("event_easter_egg_order_counter"));
            Assert.Equal(0, PlayerPrefs.GetInt("event_easter_egg_count_3"));
            Assert.Equal("0 Eggs", egg1.text_egg_count.text);
        }

        /// <summary>
        /// A saved order with nothing to deliver is replaced during the first frame after the egg
        /// dialog opens, and the counter moves from 11 to 12. The regex checks only the shape of
        /// the new order string, since its counts are not fixed in advance.
        /// </summary>
        [Fact]
        public void AnOrderSavedWithoutEggsIsReplacedByANewOneWhenTheEggDialogOpens()
        {
            helper.easterTime = true;
            helper.dialogEaster.startEvent();
            PlayerPrefs.SetInt("event_easter_egg_order_counter", 11);
            PlayerPrefs.SetString("event_easter_egg_order", "Anna_3_0*"); // an 11th order whose random counts all came out 0
            var eggs = helper.dialogEastEggRewards;
            eggs.gameObject.SetActive(true);
            Engine.Frame();

            Assert.Equal(12, PlayerPrefs.GetInt("event_easter_egg_order_counter"));
            Assert.Matches(@"\*\d+_0_\d+_0", PlayerPrefs.GetString("event_easter_egg_order"));
        }

        /// <summary>
        /// Using all 10 bees turns them into 10 honey. That reaches the first honey reward, sets
        /// its flag and pays 10 gold, and the bee event's active flag is expected to be stored as
        /// 1.
        /// </summary>
        [Fact]
        public void BeesMakeHoneyThatUnlocksTheFirstHoneyReward()
        {
            helper.beeTime = true;
            helper.dialogBee.startEvent();
            PlayerPrefs.SetInt("event_bee_bees", 10);
            var hive = helper.dialogBeeHoneyRewards;
            hive.toggle3Changed(true); // use all
            hive.clickable_Currency("bee");
            Engine.RunFor(3);

            Assert.Equal(1, PlayerPrefs.GetInt("event_bee20_active"));
            Assert.Equal(0, PlayerPrefs.GetInt("event_bee_bees"));
            Assert.Equal(10, PlayerPrefs.GetInt("event_bee_honey"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_bee_reward_gold10"));
            Assert.Equal(10, Gold);
        }

        /// <summary>
        /// Both special presents work the same way: enough points unlock them, one collection pays
        /// out, and then a four-hour countdown starts that keeps the dialog shut. The hen's points
        /// go 570 + 30 = 600. The hive's honey goes 590 + 10 = 600.
        /// </summary>
        [Fact]
        public void EggPointsUnlockAHenAndHoneyAHiveThatEachGiveOnceAndThenWait()
        {
            helper.easterTime = true;
            helper.dialogEaster.startEvent();
            var eggs = helper.dialogEastEggRewards;
            eggs.gameObject.SetActive(true); // the player opens the egg dialog
            Engine.Frame();
            PlayerPrefs.SetInt("event_easter_eggPoints", 570);
            eggs.addEggpoints(2); // 30 points reach the hen's 600
            var hen = eggs.go_present1.GetComponent<Event_East_Egg_Present>();
            hen.openPresent();
            Assert.Equal("Eggsited Hen", hen.text_dialog_title.text);
            eggs.clickable_collectPresent(1);
            Engine.RunFor(3);
            // The counts of all nine egg kinds are summed, so the check passes whichever kind the
            // hen gives.
            Assert.True(Enumerable.Range(1, 9).Sum(n => PlayerPrefs.GetInt("event_easter_egg_count_" + n)) > 0);
            // Matching down to the tens of seconds is safe because only three seconds have run
            // since the collection.
            Assert.StartsWith("Ready in 03:59:5", hen.text_present.text);
            hen.openPresent(); // not ready yet
            Assert.False(hen.presentDialog.activeSelf);

            // The bee event is started in the same scene while Easter is still running, so both
            // dialogs coexist here.
            helper.beeTime = true;
            helper.dialogBee.startEvent();
            var bees = helper.dialogBeeHoneyRewards;
            bees.gameObject.SetActive(true); // the player opens the honey dialog
            Engine.Frame();
            PlayerPrefs.SetInt("event_bee_honey", 590);
            PlayerPrefs.SetInt("event_bee_bees", 10);
            bees.toggle3Changed(true); // use all
            bees.clickable_Currency("bee"); // 10 honey reach the hive's 600
            var hive = bees.go_hive1.GetComponent<Event_Bee_Special_Hive>();
            hive.openPresent();
            Assert.Equal("Bee Hive", hive.text_dialog_title.text);
            int got = int.Parse(hive.text_beeReward.text);
            bees.clickable_collectPresent(1);
            Engine.RunFor(3);
            // All 10 seeded bees were turned into honey, which leaves 0, so after collection the
            // bee count must equal the hive's shown reward exactly.
            Assert.Equal(got, PlayerPrefs.GetInt("event_bee_bees"));
            Assert.StartsWith("Ready in 03:59:5", hive.text_present.text);
        }

        /// <summary>
        /// Delivering 10 scoops of kind A scores 10 scoops and is expected to leave one ice of kind
        /// D. Once the toppings reward is owned, the same click opens the toppings dialog and
        /// scores nothing yet. Two toppings are added, and the third add finds none. The delivery
        /// then scores 14, 10 × 1.2 × 1.2 = 14.4 kept as a whole number, empties the toppings and
        /// ice A, closes the dialog and pays 10 gold.
        /// </summary>
        [Fact]
        public void DeliveringIceScoresScoopsAndToppingsBoostTheDelivery()
        {
            helper.icecreamTime = true;
            helper.dialogIcecream.startEvent();
            var ice = helper.dialogIceScoopRewards;
            PlayerPrefs.SetInt("event_icecream_iceA", 10);
            ice.clickable_Currency("A");
            Assert.Equal(10, PlayerPrefs.GetInt("event_icecream_scoops"));
            Assert.Equal(1, PlayerPrefs.GetInt("event_icecream_iceD"));

            PlayerPrefs.SetInt("event_icecream_reward_toppings10", 1);
            PlayerPrefs.SetInt("event_icecream_toppings", 2);
            PlayerPrefs.SetInt("event_icecream_iceA", 10);
            ice.clickable_Currency("A"); // opens the toppings dialog instead of delivering
            Assert.Equal(10, PlayerPrefs.GetInt("event_icecream_scoops"));
            ice.topping_addTopping();
            ice.topping_addTopping();
            ice.topping_addTopping(); // none left
            ice.topping_deliver();
            Engine.RunFor(3);

            Assert.Equal(10 + 14, PlayerPrefs.GetInt("event_icecream_scoops")); // 10 × 1.2 × 1.2
            Assert.Equal(0, PlayerPrefs.GetInt("event_icecream_toppings"));
            Assert.False(ice.go_toppingsDialog.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("event_icecream_iceA"));
            Assert.Equal(10, Gold);
        }

        /// <summary>
        /// The saved sound and music settings are stored as "off" flags: sound off writes 1, sound
        /// on writes 0, and music off writes 1. A new game keeps gold and the playthrough count,
        /// zeroes hearts and reloads the scene. The reload is shown by a different Helper2 on
        /// "GameManager", whose settings come back with music on and fast stacking off.
        /// </summary>
        [Fact]
        public void SettingsAreSavedAndANewGameKeepsOnlyGoldAndPlaythroughs()
        {
            var settings = helper.dialogSettings;
            settings.toggleChanged_music(false);
            settings.toggleChanged_stacking(true);
            // Setting isOn raises the toggle's change event, so the handler runs the same way a
            // tap would.
            settings.toggle_sound.isOn = false; // switched with its toggle, as the runner's set does
            Assert.False(settings.soundSetting);
            Assert.Equal(1, PlayerPrefs.GetInt("settings_sound"));
            settings.toggle_sound.isOn = true;
            Assert.True(settings.soundSetting);
            Assert.Equal(0, PlayerPrefs.GetInt("settings_sound"));
            Assert.Equal(1, PlayerPrefs.GetInt("settings_music"));
            Assert.True(settings.fastStacking);
            PlayerPrefs.SetInt("gold", 55);
            PlayerPrefs.SetInt("statistics_playthroughs", 2);
            PlayerPrefs.SetInt("heart", 7);

            settings.start_newGame();
            Engine.RunFor(3);

            var fresh = GameObject.Find("GameManager").GetComponent<Helper2>();
            Assert.NotSame(helper, fresh);
            Assert.Equal(55, PlayerPrefs.GetInt("gold"));
            Assert.Equal(2, PlayerPrefs.GetInt("statistics_playthroughs"));
            Assert.Equal(0, PlayerPrefs.GetInt("heart"));
            Assert.True(fresh.dialogSettings.toggle_music.isOn);
            Assert.False(fresh.dialogSettings.fastStacking);
        }

        /// <summary>
        /// The extreme new game stores the extreme-mode flag and reloads. Only the reloaded
        /// helper's upgrade modifier is checked, to three decimal places.
        /// </summary>
        [Fact]
        public void ExtremeNewGameMakesEverythingDearerAfterTheReload()
        {
            helper.dialogSettings.start_newGameExtreme();
            Engine.RunFor(3);

            var fresh = GameObject.Find("GameManager").GetComponent<Helper2>();
            Assert.Equal(1, PlayerPrefs.GetInt("settings_extremeMode"));
            Assert.Equal(3.333, fresh.gUpgradeMod, 3);
        }

        /// <summary>
        /// A signed-in save confirmed through the "Are you sure?" check stores the current prefs.
        /// After the values are changed and an extra "unsaved" key is added, a confirmed load
        /// reloads the scene with the saved values. The extra key is gone too, so the load replaces
        /// prefs instead of merging them.
        /// </summary>
        [Fact]
        public void CloudSaveThenLoadBringsTheSavedStateBack()
        {
            helper.uiMenuManager.triggerButton_dialog("settings");
            var settings = helper.dialogSettings;
            settings.google_signInOut();
            PlayerPrefs.SetInt("playtime_all", 4000);
            PlayerPrefs.SetInt("gold", 123);
            PlayerPrefs.SetString("key", "7");
            PlayerPrefs.SetFloat("rev_basement_1_save_sliderValue", 0f);
            settings.google_showDialog();
            Engine.RunFor(3);
            settings.google_game_save();
            settings.checkIgnore(); // "Are you sure?"
            Engine.RunFor(1);

            PlayerPrefs.SetInt("gold", 0);
            PlayerPrefs.SetString("key", "0");
            PlayerPrefs.SetInt("unsaved", 1);
            settings.google_game_load();
            settings.checkIgnore();
            Engine.RunFor(6);

            Assert.NotSame(helper, GameObject.Find("GameManager").GetComponent<Helper2>());
            Assert.Equal(123, PlayerPrefs.GetInt("gold"));
            Assert.Equal("7", PlayerPrefs.GetString("key"));
            // The default of 1f makes a missing key fail, so this proves the saved 0f float came
            // back and not just that the key is absent.
            Assert.Equal(0f, PlayerPrefs.GetFloat("rev_basement_1_save_sliderValue", 1f));
            Assert.False(PlayerPrefs.HasKey("unsaved"));
        }

        /// <summary>
        /// Signed out, the save button only shows "Not signed in." and never opens the confirmation
        /// check.
        /// </summary>
        [Fact]
        public void CloudButtonsOnlyTellAPlayerWhoIsNotSignedIn()
        {
            EasyMobile.GameServices.SignOut();
            helper.uiMenuManager.triggerButton_dialog("settings");
            var settings = helper.dialogSettings;
            settings.google_game_save();
            Assert.Equal("Not signed in.", settings.text_pleaseWait.text);
            Assert.False(settings.dialog_check.activeSelf);
        }

        /// <summary>
        /// Setting two million dollars leaves the achievement for the next check, which the
        /// four-second run reaches. The achievement id is matched exactly, trailing space included.
        /// </summary>
        [Fact]
        public void AMillionDollarsUnlocksTheFirstMoneyAchievementOnTheNextTick()
        {
            EasyMobile.GameServices.Init();
            helper.setBalance(2e6, "Dollar");
            Engine.RunFor(4);

            Assert.Contains("Million Dollar Baby ", EasyMobile.GameServices.UnlockedAchievements);
            Assert.Equal(2, PlayerPrefs.GetInt("ach_money"));
        }

        /// <summary>
        /// Only one popup shows at a time. The second waits in "achievement_array" as title,
        /// description and text joined by "~". After the first one's time is up the second is
        /// shown, its description in title case, and the queue is left empty.
        /// </summary>
        [Fact]
        public void AchievementPopupsQueueAndShowOneAfterTheOther()
        {
            helper.triggerAchievement("Pumpkin Reward", "squashed 10 pumpkins", "Unlocked the reward");
            helper.triggerAchievement("Santa Reward", "happy santa", "Unlocked another");
            Engine.Frame();
            var texts = helper.achievement_normal.GetComponentsInChildren<Text>();
            Assert.Equal("Pumpkin Reward", texts[0].text);
            Assert.Equal("Santa Reward~happy santa~Unlocked another", PlayerPrefs.GetString("achievement_array"));

            Engine.RunFor(10); // shown for six seconds, then the next one
            Assert.Equal("Santa Reward", texts[0].text);
            Assert.Equal("Happy Santa", texts[1].text);
            Assert.Equal("", PlayerPrefs.GetString("achievement_array"));
        }

        /// <summary>
        /// With the tutorial marked done, starting the remote config switches Halloween on, stores
        /// its active flag and activates the pumpkin spawner. It also ends the stale Christmas
        /// event left active from before, clearing both its time flag and its saved flag.
        /// </summary>
        [Fact]
        public void RemoteConfigStartsHalloweenAndEndsStaleEventsOnceTheTutorialIsDone()
        {
            PlayerPrefs.SetInt("event_christmas_active", 1);
            helper.gotAllHints = true;
            helper.analytics.remoteConfig_start();

            Assert.True(helper.halloweenTime);
            Assert.True(helper.halloweenActive);
            Assert.Equal(1, PlayerPrefs.GetInt("event_halloween20_active"));
            Assert.True(helper.dialogHalloween.pumpkinSpawner.activeInHierarchy);
            Assert.False(helper.christmasTime);
            Assert.Equal(0, PlayerPrefs.GetInt("event_christmas_active"));
            Assert.False(helper.analytics.dialog_newAppVersion.activeSelf); // the running version is the latest
        }

        /// <summary>
        /// Eleven reward checks reach the rating threshold. After the short delay the "rate" hint
        /// is shown and the counter is reset to 0, ready to count the next eleven.
        /// </summary>
        [Fact]
        public void EveryEleventhRewardAsksForARating()
        {
            for (int i = 0; i < 11; i++) helper.dialogRate.checkForRating(false);
            Engine.RunFor(1.5f);

            Assert.True(helper.hintReminder.transform.Find("rate").gameObject.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("rating_eventCounter"));
        }

        /// <summary>
        /// Two stars light stars[0] and stars[1] only, so stars[1] and stars[2] differ in colour,
        /// and the second button offers feedback. Pressing it stores "later" and closes the dialog.
        /// With five stars the same button rates and stores "never", and after that the button no
        /// longer changes the status.
        /// </summary>
        [Fact]
        public void RatingFewStarsAsksForFeedbackAndManyStarsRatesForGood()
        {
            var rate = helper.dialogRate;
            rate.gameObject.SetActive(true);
            rate.setContent();
            rate.touchedStar(2);
            Assert.NotEqual(rate.stars[1].color, rate.stars[2].color);
            Assert.Equal("Send Feedback", rate.text_button02.text);
            rate.hitButton(2);
            Assert.Equal("later", PlayerPrefs.GetString("rating_status"));
            Assert.False(rate.gameObject.activeSelf);

            rate.touchedStar(5);
            rate.hitButton(2); // "Rate Now!"
            Assert.Equal("never", PlayerPrefs.GetString("rating_status"));
            rate.setContent();
            rate.hitButton(2); // "Not Now" no longer changes it
            Assert.Equal("never", PlayerPrefs.GetString("rating_status"));
        }

        [Fact]
        public void QuittingSchedulesComeBackNotificationsUnlessTheyAreSwitchedOff()
        {
            // Come-back notifications are picked out by their titles, so other pending
            // notifications are left out of the count.
            System.Func<int> comeBacks = () => EasyMobile.Notifications.Pending.Count(n => n.content.title.Contains("rich") || n.content.title.Contains("miss you"));
            int before = comeBacks();
            helper.dialogSettings.toggleChanged_notifications(false);
            Engine.Quit();
            // With notifications switched off, quitting must leave the count where it was before.
            Assert.Equal(before, comeBacks());

            helper.dialogSettings.toggleChanged_notifications(true);
            Engine.Quit();
            Assert.Equal(3, comeBacks()); // after 2, 5 and 10 days, replacing any older ones
        }
    }
}
