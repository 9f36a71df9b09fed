using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /**
     * Result delivered when the player stats have been loaded.
     */
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /**
         * Returns the loaded player stats.
         */
        PlayerStats getPlayerStats();
    }
}
