/*
 * Purchase stores; AmazonApps is zero and therefore the default value.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum IAPStore
  {
    AmazonApps,
    AppleAppStore,
    GooglePlay,
    MacAppStore,
    SamsungApps,
    WindowsStore,
  }
}
