/// <summary>
/// Turn kinds: paid only, free only, or both; PaidOnly is zero and the default.
/// </summary>
public enum TurnType
{
  PaidOnly,
  FreeOnly,
  Both,
}
