/*
 * Thin wrapper over UnityEngine.Social: signs the local user in at Start and reports achievements
 * and scores, and every callback only logs whether the call succeeded.
 */
using UnityEngine;

/// <summary>
/// Sign-in, leaderboards and achievements through UnityEngine.Social.
/// </summary>
public class SocialMng : MonoBehaviour
{
    public static SocialMng instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Social.localUser.Authenticate((bool Success) => Debug.Log("Social Authenticate : " + Success));
    }

    public void PostAchievements(string Id)
    {
        // A progress of 100.0 reports the achievement as fully unlocked.
        Social.ReportProgress(Id, 100.0, (bool Success) => Debug.Log("Achievement " + Id + " : " + Success));
    }

    public void PostScorePopular(int FoodNumber)
    {
        // The leaderboard ids come from GPGSIds; FoodNumber is sent as the score value.
        Social.ReportScore(FoodNumber, GPGSIds.leaderboard_popular_foodtruck, (bool Success) => Debug.Log("Popular score : " + Success));
    }

    public void PostScoreHamburger(int Stack)
    {
        Social.ReportScore(Stack, GPGSIds.leaderboard_huge_hamburger, (bool Success) => Debug.Log("Hamburger score : " + Success));
    }

    public void ShowLeaderboardUI(string Id)
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }
}
