/*
 * Bit flags that combine, for example Alert | Sound is 5; there is no zero member.
 */
using System;

namespace EasyMobile
{
  [Flags]
  public enum NotificationAuthOptions
  {
    Alert = 1,
    Badge = 2,
    Sound = 4,
  }
}
