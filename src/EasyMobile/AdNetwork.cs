/*
 * Ad providers with fixed numbers; the enums for each ad format reuse these values.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum AdNetwork
  {
    None = 0,
    AdColony = 1,
    AdMob = 2,
    Chartboost = 3,
    Heyzap = 4,
    UnityAds = 5,
  }
}
