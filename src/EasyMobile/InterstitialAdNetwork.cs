/*
 * Interstitial providers, numbered exactly as in AdNetwork so integer casts between them line up.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum InterstitialAdNetwork
  {
    None = 0,
    AdColony = 1,
    AdMob = 2,
    Chartboost = 3,
    Heyzap = 4,
    UnityAds = 5,
  }
}
