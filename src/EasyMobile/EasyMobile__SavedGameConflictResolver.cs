/*
 * Given the base and remote saved games with their bytes, picks which one to keep.
 */
namespace EasyMobile
{
  public delegate SavedGameConflictResolutionStrategy SavedGameConflictResolver(SavedGame baseVersion, byte[] baseVersionData, SavedGame remoteVersion, byte[] remoteVersionData);
}
