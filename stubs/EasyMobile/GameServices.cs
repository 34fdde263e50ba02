// Stand-in for Easy Mobile's GameServices and the older GameServiceManager. There is no game service
// here: Init signs a local player in, achievements and scores are kept in memory, the native UIs
// are printed to stdout, and saved games are files under Application.persistentDataPath/SavedGames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EasyMobile
{
    public static class GameServices
    {
        public static event Action UserLoginSucceeded;
        public static event Action UserLoginFailed;

        static bool signedIn;
        static readonly List<string> unlocked = new List<string>();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        // Read-only views for tests: unlocked achievements in unlock order, the highest progress
        // reported per achievement, and the best score per leaderboard.
        public static IReadOnlyList<string> UnlockedAchievements { get { return unlocked; } }
        public static IReadOnlyDictionary<string, double> AchievementProgress { get { return progress; } }
        public static IReadOnlyDictionary<string, long> Scores { get { return scores; } }

        public static void Init()
        {
            if (signedIn)
                return;
            signedIn = true;
            UnityEngine.Debug.Log("[GameServices] local player signed in");
            UserLoginSucceeded?.Invoke();
        }

        public static bool IsInitialized()
        {
            return signedIn;
        }

        public static void SignOut()
        {
            signedIn = false;
            UnityEngine.Debug.Log("[GameServices] signed out");
        }

        // Like the service, nothing is recorded while no player is signed in.
        public static void UnlockAchievement(string achievementName)
        {
            if (!signedIn)
            {
                UnityEngine.Debug.Log("[GameServices] not signed in; achievement not unlocked: " + achievementName);
                return;
            }
            if (!unlocked.Contains(achievementName))
                unlocked.Add(achievementName);
        }

        // progress is a percentage; it never goes down, and 100 or more unlocks the achievement.
        public static void ReportAchievementProgress(string achievementName, double progressPercent)
        {
            if (!signedIn)
            {
                UnityEngine.Debug.Log("[GameServices] not signed in; progress not reported: " + achievementName);
                return;
            }
            double old;
            if (!progress.TryGetValue(achievementName, out old) || progressPercent > old)
                progress[achievementName] = progressPercent;
            if (progressPercent >= 100)
                UnlockAchievement(achievementName);
        }

        // A leaderboard keeps the player's best (highest) score.
        public static void ReportScore(long score, string leaderboardName)
        {
            if (!signedIn)
            {
                UnityEngine.Debug.Log("[GameServices] not signed in; score not reported: " + leaderboardName);
                return;
            }
            long old;
            if (!scores.TryGetValue(leaderboardName, out old) || score > old)
                scores[leaderboardName] = score;
        }

        public static void ShowLeaderboardUI()
        {
            if (!CanShow("leaderboards"))
                return;
            Console.WriteLine("[GameServices] leaderboards UI:");
            foreach (var board in scores)
                Console.WriteLine("  " + board.Key + ": " + board.Value);
        }

        public static void ShowLeaderboardUI(string leaderboardName)
        {
            if (!CanShow("leaderboard " + leaderboardName))
                return;
            long score;
            Console.WriteLine("[GameServices] leaderboard UI '" + leaderboardName + "': "
                + (scores.TryGetValue(leaderboardName, out score) ? score.ToString() : "no score"));
        }

        public static void ShowAchievementsUI()
        {
            if (!CanShow("achievements"))
                return;
            Console.WriteLine("[GameServices] achievements UI:");
            foreach (string name in unlocked)
                Console.WriteLine("  unlocked: " + name);
            foreach (var p in progress.Where(p => !unlocked.Contains(p.Key)))
                Console.WriteLine("  " + p.Key + ": " + p.Value + "%");
        }

        static bool CanShow(string what)
        {
            if (!signedIn)
                Console.WriteLine("[GameServices] cannot show " + what + ": not signed in");
            return signedIn;
        }

        // Cloud saves, kept as one file per saved game name. Callbacks are answered at once.
        public static class SavedGames
        {
            const string NotSignedIn = "User is not signed in.";

            public static void OpenWithAutomaticConflictResolution(string name, Action<SavedGame, string> callback)
            {
                if (!signedIn)
                {
                    callback?.Invoke(null, NotSignedIn);
                    return;
                }
                Directory.CreateDirectory(Folder());
                callback?.Invoke(new SavedGame(name, true), null);
            }

            public static void WriteSavedGameData(SavedGame savedGame, byte[] data, Action<SavedGame, string> callback)
            {
                string error = Check(savedGame);
                if (error == null)
                {
                    Directory.CreateDirectory(Folder());
                    File.WriteAllBytes(PathOf(savedGame), data ?? new byte[0]);
                }
                callback?.Invoke(savedGame, error);
            }

            // A saved game never written reads as no bytes.
            public static void ReadSavedGameData(SavedGame savedGame, Action<SavedGame, byte[], string> callback)
            {
                string error = Check(savedGame);
                byte[] data = null;
                if (error == null)
                    data = File.Exists(PathOf(savedGame)) ? File.ReadAllBytes(PathOf(savedGame)) : new byte[0];
                callback?.Invoke(savedGame, data, error);
            }

            static string Check(SavedGame savedGame)
            {
                if (!signedIn)
                    return NotSignedIn;
                if (savedGame == null || !savedGame.IsOpen)
                    return "The saved game is not open.";
                return null;
            }

            static string Folder()
            {
                return Path.Combine(UnityEngine.Application.persistentDataPath, "SavedGames");
            }

            static string PathOf(SavedGame savedGame)
            {
                string file = savedGame.Name;
                foreach (char c in Path.GetInvalidFileNameChars())
                    file = file.Replace(c, '_');
                return Path.Combine(Folder(), file + ".bin");
            }
        }
    }

    // The older name of GameServices, still used by one script.
    public static class GameServiceManager
    {
        public static bool IsInitialized()
        {
            return GameServices.IsInitialized();
        }

        public static void UnlockAchievement(string achievementName, Action<bool> callback)
        {
            bool ok = GameServices.IsInitialized();
            GameServices.UnlockAchievement(achievementName);
            callback?.Invoke(ok);
        }
    }

    public class SavedGame
    {
        public string Name { get; private set; }
        public bool IsOpen { get; private set; }

        public SavedGame(string name, bool isOpen)
        {
            Name = name;
            IsOpen = isOpen;
        }
    }

    // Animated clip recorded for a GIF; only named by IClipPlayer, no clip is ever made here.
    public class AnimatedClip
    {
    }
}
