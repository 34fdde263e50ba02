// Stand-in for Easy Mobile's Advertising (rewarded ads only). There is no ad network here: a loaded
// ad is ready at once, and showing it runs it to the end immediately and raises RewardedAdCompleted.
using System;

namespace EasyMobile
{
    public static class Advertising
    {
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdSkipped;

        static bool rewardedAdLoaded;

        public static void LoadRewardedAd()
        {
            rewardedAdLoaded = true;
        }

        public static bool IsRewardedAdReady()
        {
            return rewardedAdLoaded;
        }

        // Does nothing when no ad is loaded; a shown ad is used up and must be loaded again.
        public static void ShowRewardedAd()
        {
            if (!rewardedAdLoaded)
                return;
            rewardedAdLoaded = false;
            UnityEngine.Debug.Log("[Advertising] rewarded ad shown and completed");
            RewardedAdCompleted?.Invoke(RewardedAdNetwork.None, AdLocation.Default);
        }
    }

    // Where in the game an ad is shown; only the default location is used.
    public sealed class AdLocation
    {
        public static readonly AdLocation Default = new AdLocation("Default");

        public string Name { get; private set; }

        AdLocation(string name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
