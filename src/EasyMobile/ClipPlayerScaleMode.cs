/*
 * Values for IClipPlayer.ScaleMode; None is zero and is the default.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum ClipPlayerScaleMode
  {
    None,
    AutoHeight,
    AutoWidth,
  }
}
