using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /**
     * Statistical data for a player.
     */
    public interface PlayerStats
    {



        /**
         * Gets the average session length of the days the player has played the game.
         */
        float getAverageSessionLength();

        /**
         * Gets the churn probability of the player, which represents the probability that this player
         * will not log in in the next 7 days.
         */
        float getChurnProbability();

        /**
         * Gets the number of days since the player last played the game. This value is zero or any positive number.
         */
        int getDaysSinceLastPlayed();

        /**
         * Gets the number of purchases the player has made.
         */
        int getNumberOfPurchases();

        /**
         * Gets the number of sessions the player has played.
         */
        int getNumberOfSessions();

        /**
         * Gets the session percentile of the player, which is an indicator of which sessions the player
         * has put in compared to other players of the game.
         */
        float getSessionPercentile();

        /**
         * Gets the spend percentile of the player, which represents how the player spends money in the
         * game.
         */
        float getSpendPercentile();

        /**
         * Gets the spend probability of the player, which means the probability of how the player will
         * buy in the game in the next day.
         */
        float getSpendProbability();

        /**
         * Gets whether the player is a high spender.
         */
        float getHighSpenderProbability();

        /**
         * Gets the total number of amount the player will spend within next 28 days.
         */
        float getTotalSpendNext28Days();
    }
}
