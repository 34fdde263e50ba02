/*
 * Where saved-game reads come from: cache or network, or network only.
 */
using System;

namespace EasyMobile
{
  [Serializable]
  public enum GPGSSavedGameDataSource
  {
    ReadCacheOrNetwork,
    ReadNetworkOnly,
  }
}
