/*
 * Result of a stats load, carrying the inherited Status plus the PlayerStats.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
  public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
  {

    PlayerStats getPlayerStats ();
  }
}
