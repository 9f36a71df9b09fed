using UnityEngine;

// Shell until its issue fills it.
public class SocialMng : MonoBehaviour
{
    public static SocialMng instance;
    public void PostAchievements(string Id) { }
    public void PostScorePopular(int FoodNumber) { }
    public void PostScoreHamburger(int Stack) { }
    public void ShowLeaderboardUI(string Id) { }
    public void ShowAchievementsUI() { }
}
