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
    }
}
