/*
 * Repeat interval for notifications; None, which is zero, means no repeat.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum NotificationRepeat
  {
    None = 0,
    EveryMinute = 1,
    EveryHour = 2,
    EveryDay = 3,
    EveryWeek = 4,
  }
}
