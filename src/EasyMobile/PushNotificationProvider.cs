/*
 * Push provider choice; None is zero, so an unset value means no provider.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum PushNotificationProvider
  {
    None = 0,
    OneSignal = 1,
  }
}
