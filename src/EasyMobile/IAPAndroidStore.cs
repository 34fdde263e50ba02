/*
 * Android store choice; GooglePlay is zero, so it is the default, not NotSpecified.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum IAPAndroidStore
  {
    GooglePlay,
    AmazonAppStore,
    SamsungApps,
    NotSpecified,
  }
}
