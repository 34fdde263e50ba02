/*
 * Tabs, with Welcome first and equal to zero, so it is the default.
 */
using System;

namespace TalroDor
{
  [Serializable]
  public enum VSTab
  {
    Welcome,
    ShareSettings,
  }
}
