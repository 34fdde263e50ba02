/*
 * Banner providers; AdMob 2 and Heyzap 4 match AdNetwork, so integer casts line up.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum BannerAdNetwork
  {
    None = 0,
    AdMob = 2,
    Heyzap = 4,
  }
}
