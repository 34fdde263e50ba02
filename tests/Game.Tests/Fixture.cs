using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from an empty world, an empty prefs file and the game's data loaded.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_PREFS", prefsFile);
            Engine.Reset();
            PlayerPrefs.Reload();
            Helper2.timeDiff = 0; // the game keeps the offline seconds in a static
            EasyMobile.InAppPurchasing.AnswerPaidForTest = false;
            EasyMobile.GameServices.SignOut(); // a new process starts signed out
            GameDataEditor.GDEDataManager.Init("gde_data", false);
        }

        public void Dispose()
        {
            Engine.Reset();
            if (File.Exists(prefsFile)) File.Delete(prefsFile);
        }
    }
}

namespace Game.Tests
{
    /// <summary>Builds the scene through the program's start and lets it come up, as a player waits for the home screen.</summary>
    public abstract class SceneTest : GameTest
    {
        protected readonly Helper2 helper;

        protected SceneTest()
        {
            Engine.SceneBuilder = Program.BuildScene;
            Program.BuildScene();
            Engine.RunFor(3f);
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
    }
}
