/*
 * Rewarded-ad providers, numbered the same as AdNetwork, with None as zero.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum RewardedAdNetwork
  {
    None = 0,
    AdColony = 1,
    AdMob = 2,
    Chartboost = 3,
    Heyzap = 4,
    UnityAds = 5,
  }
}
