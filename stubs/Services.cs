// Stand-ins for UnityEngine.Social (never signed in), UnityEngine.Advertisements (ready once initialized, every ad
// Finished), Firebase.Analytics and the Play Games API types; each call is recorded through Debug.Log; not the real services.
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) { Debug.Log("Social Authenticate"); callback?.Invoke(false); }
        }
        public static ILocalUser localUser { get; } = new LocalUser();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            callback?.Invoke(false);
        }
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social ReportScore " + board + " " + score);
            callback?.Invoke(false);
        }
        public static void ShowLeaderboardUI() => Debug.Log("Social ShowLeaderboardUI");
        public static void ShowAchievementsUI() => Debug.Log("Social ShowAchievementsUI");
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool isInitialized { get; internal set; }
        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; Debug.Log("Advertisement Initialize " + gameId + (testMode ? " test" : "")); }
        /// <summary>
        /// The placement id is ignored, so any placement is ready once Initialize has run, unlike
        /// the real service.
        /// </summary>
        public static bool IsReady(string placementId) => isInitialized;
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement Show " + placementId);
            // The callback runs at once inside Show, before Show returns, unlike the real service,
            // which reports after the ad closes.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => UnityEngine.Debug.Log("Firebase event " + name);
        public static void LogEvent(string name, string parameterName, string parameterValue) => UnityEngine.Debug.Log("Firebase event " + name + " " + parameterName + "=" + parameterValue);
        public static void LogEvent(string name, string parameterName, int parameterValue) => LogEvent(name, parameterName, parameterValue.ToString(CultureInfo.InvariantCulture));
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public interface PendingResult<R> { }
    public interface GoogleApiClient { }
}
