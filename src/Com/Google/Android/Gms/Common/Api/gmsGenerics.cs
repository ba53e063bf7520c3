/*
 * Declares C# interfaces for part of the Google Play services API. A Result exposes a Status, and
 * a ResultCallback receives one typed result. In the Games Stats namespace, Stats loads a player's
 * stats through a GoogleApiClient as a pending result, and PlayerStats exposes session, churn and
 * spending figures.
 */
namespace Com.Google.Android.Gms.Common.Api {

    public interface Result {
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
    /// <summary>
    /// R is constrained to Result, so every result passed to onResult exposes getStatus.
    /// </summary>
    public interface ResultCallback<R> where R: Com.Google.Android.Gms.Common.Api.Result {
        void onResult(R arg_Result_1);
    }
} // end of Com.Google.Android.Gms.Common.Api

namespace Com.Google.Android.Gms.Games.Stats{
        public interface PlayerStats {
        float getAverageSessionLength();
        float getChurnProbability();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
        float getSpendProbability();
        float getHighSpenderProbability();
        float getTotalSpendNext28Days();
    }
    public interface Stats {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
        Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    }
} // end of Com.Google.Android.Gms.Games.Stats
