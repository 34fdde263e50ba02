using UnityEngine;

/// <summary>
/// Has no members of its own; all behaviour comes from TalroDorHelper.
/// </summary>
public class Menu : TalroDorHelper
{
}
