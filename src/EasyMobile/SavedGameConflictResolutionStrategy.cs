/*
 * The resolver's answer: keep the base or the remote saved game; UseBase is the default.
 */
namespace EasyMobile
{
  public enum SavedGameConflictResolutionStrategy
  {
    UseBase,
    UseRemote,
  }
}
