/*
 * Read-only player statistics, exposed through getters: session counts and lengths, purchases,
 * days since last play, and float probability or percentile estimates.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
  public interface PlayerStats
  {

    float getAverageSessionLength ();

    float getChurnProbability ();

    int getDaysSinceLastPlayed ();

    int getNumberOfPurchases ();

    int getNumberOfSessions ();

    float getSessionPercentile ();

    float getSpendPercentile ();

    float getSpendProbability ();

    float getHighSpenderProbability ();

    float getTotalSpendNext28Days ();
  }
}
