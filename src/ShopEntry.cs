using UnityEngine;

/// <summary>
/// Empty subclass; all behaviour comes from TalroDorHelper.
/// </summary>
public class ShopEntry : TalroDorHelper
{
}
