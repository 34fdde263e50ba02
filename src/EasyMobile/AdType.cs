/*
 * Ad formats; Banner is zero, so an unset field reads as Banner.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum AdType
  {
    Banner = 0,
    Interstitial = 1,
    Rewarded = 2,
  }
}
