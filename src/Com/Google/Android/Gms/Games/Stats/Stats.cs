using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /**
     * Provides access to the player stats data in the Stats API.
     */
    public interface Stats
    {
        /**
         * Loads a player's game play statistics. These include engagement and spend information.
         *
         * @param apiClient The API client to use.
         * @param forceReload Whether the stats should be reloaded or not.
         */
        PendingResult<Stats_LoadPlayerStatsResult> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
    }
}
