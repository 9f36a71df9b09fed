namespace Com.Google.Android.Gms.Common.Api
{
    /**
     * Receives the result of an API call once it is ready.
     */
    public interface ResultCallback<R> where R : Result
    {
        /**
         * Called when the result is ready.
         */
        void onResult(R result);
    }
}
