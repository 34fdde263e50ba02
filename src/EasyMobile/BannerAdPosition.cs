/*
 * Screen anchor for banners; Top is zero and is the default.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum BannerAdPosition
  {
    Top = 0,
    Bottom = 1,
    TopLeft = 2,
    TopRight = 3,
    BottomLeft = 4,
    BottomRight = 5,
  }
}
