namespace Com.Google.Android.Gms.Common.Api
{
    /**
     * Represents the final result of invoking an API method.
     */
    public interface Result
    {
        /**
         * Returns the status of this result.
         */
        Status getStatus();
    }
}
