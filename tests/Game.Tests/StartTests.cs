using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The program's start as the README runs it: the scene built in code, commands from the runner.</summary>
    public class StartTests : GameTest
    {
        const string Round = "show\ncall CanvasManager.OnStart\nwait 2\ntap\nwait 1\nshow\nquit\n";

        string Play(string input)
        {
            Engine.Reset();
            PlayerPrefs.Reload();
            Engine.SceneBuilder = Program.BuildScene;
            Program.BuildScene();
            var output = new StringWriter();
            Runner.Run(new StringReader(input), output);
            return output.ToString();
        }

        [Fact]
        public void TheExampleRoundDropsASlabScoresAndIsSavedForTheNextRun()
        {
            // A save past the tutorial: the play button waits for the home hint.
            PlayerPrefs.SetInt("hint_gotHome01", 1);
            PlayerPrefs.Save();

            string first = Play(Round);
            Assert.Contains("header/header_build_left: 5", first);
            Assert.Contains("header/header_gold: 0", first);
            Assert.Contains("scoreContainer/scoreText: 1", first);

            // The next run reads the save: a second login, and the time away since the first.
            string second = Play("show\npref statistics_logins\nquit\n");
            Assert.Contains("Dialog_WelcomeBack/text_offlineTime: You were offline for", second);
            Assert.Contains("statistics_logins = 2", second);
        }

        // A save past the tutorial's home hint, with that flag set and those stars.
        static void Save(string flag = "hint_gotHome01", string stars = "0")
        {
            PlayerPrefs.SetInt("hint_gotHome01", 1);
            PlayerPrefs.SetInt(flag, 1);
            PlayerPrefs.SetString("expansion", stars);
            PlayerPrefs.Save();
        }

        [Fact]
        public void TheBackKeyOpensTheQuitDialog()
        {
            Save();
            Play("key Escape\nquit\n");
            Assert.True(Object.FindObjectOfType<CanvasManager>().quit_dialog.activeInHierarchy);
        }

        [Fact]
        public void AHoldRoundChosenInItsRowBuildsTheHeldSlabTrimmed()
        {
            Save("mode_hold_unlocked");
            // Held 0.6 s of the slide's 0.94: over the tower, but short of it.
            string output = Play("call Dialog_Gamemode.SetActive true\ncall hold: GamemodeEntry.clickedToggle\ncall Dialog_Gamemode.SetActive false\n" +
                "call CanvasManager.OnStart\nwait 2\npress\nwait 0.6\nrelease\npress\nrelease\nwait 3\nshow\nquit\n");
            Assert.Contains("scoreContainer/scoreText: 1", output);
            Assert.Equal("hold", PlayerPrefs.GetString("mode_currentGamemode"));
            var slab = Object.FindObjectOfType<CanvasManager>().lastCube.transform.localScale;
            Assert.InRange(slab.x, 0.3f, 0.6f);
            Assert.Equal(1f, slab.z);
        }

        [Fact]
        public void QuickSwipesTurnTheWalletsPagesAndASlowOneDoesNot()
        {
            Save();
            // A finger moved right turns to the next page, moved left back; within 0.5 s only, and only in the open wallet.
            var shows = Play("call UIMenuManager.triggerButton_more wallet\npress 100 960\nrelease 900 960\nshow\npress 900 960\nrelease 100 960\nshow\n" +
                "press 100 960\nwait 0.6\nrelease 900 960\nshow\n" +
                "call UIMenuManager.triggerButton home\npress 100 960\nrelease 900 960\ncall UIMenuManager.triggerButton_more wallet\nshow\n" +
                "press 900 960\nrelease 100 960\ncall UIMenuManager.triggerButton home\ncall UIMenuManager.triggerButton_more wallet\nshow\n" +
                "call Wallet.showWalletSection family\npress 100 960\nrelease 900 960\ncall UIMenuManager.triggerButton home\ncall UIMenuManager.triggerButton_more wallet\nshow\nquit\n").Split("> show");
            Assert.Contains("Wallet/wallet_section: Houses", shows[1]);
            Assert.Contains("Wallet/wallet_section: Gadgets", shows[2]);
            Assert.Contains("Wallet/wallet_section: Gadgets", shows[3]);
            Assert.Contains("Wallet/wallet_section: Gadgets", shows[4]); // a swipe at home turned no page of the closed wallet
            Assert.Contains("Wallet/wallet_section: Gadgets", shows[5]); // no page before the first, and the wallet opens again
            Assert.Contains("Wallet/wallet_section: My Family", shows[6]); // none after the last
            Assert.DoesNotContain("Exception", string.Concat(shows));
        }

        [Fact]
        public void TheSecondCityLineIsBoughtThroughItsOwnRow()
        {
            Save(stars: "1000");
            string output = Play("call UIMenuManager.triggerButton upgrades\ncall UIMenuManager.triggerButton_upgrades city\n" +
                "call Canvas/Upgrades/City/Upgrade 2/text_name: CityEntry.buyNext\nshow\nquit\n");
            Assert.Contains("City/Upgrade 1/text_level: 0/5", output);
            Assert.Contains("City/Upgrade 2/text_level: 1/5", output);
            Assert.Contains("header_expansion: ★800", output);
        }
    }
}
