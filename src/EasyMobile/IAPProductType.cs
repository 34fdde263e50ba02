/*
 * Purchase kinds; Consumable is zero, so it is the unset default.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum IAPProductType
  {
    Consumable,
    NonConsumable,
    Subscription,
  }
}
