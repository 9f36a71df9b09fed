/*
 * Checks what the game writes to EngineHost.Log for social and analytics calls. That covers
 * leaderboard scores for new foods, an achievement once a third food is found, the board and
 * achievement buttons, and Firebase events for opening a stage, buying a blender and starting a
 * festival. Logged counts exact line matches, so each count also shows the call was not repeated.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : TestWorld
{
    const string Three = "Social ReportProgress YOUR_ACHIEVEMENT_ID_THREE_FOOD 100";

    static int Logged(string line) => EngineHost.Log.Count(l => l == line);

    static string Score(int n) => "Social ReportScore " + GPGSIds.leaderboard_popular_foodtruck + " " + n;

    void Play()
    {
        StartGame();
        Data.FoodMutation = 0;
    }

    static void Merge(int number)
    {
        var a = Put(number);
        // Drags the first food onto the second one.
        DragTo(a, Put(number).transform.position);
        Commands.Wait(0.5f);
    }

    [Fact]
    public void NewFoodPostsPopularScoreAndFromFoodThreeTheAchievementOnce()
    {
        Play();
        Merge(1);
        // Finding food 2 posts its score with no achievement, food 3 posts the achievement, and
        // food 4 does not post it again.
        Assert.Equal(1, Logged(Score(2)));
        Assert.Equal(0, Logged(Three));
        Merge(2);
        Assert.Equal(1, Logged(Score(3)));
        Assert.Equal(1, Logged(Three));
        Merge(3);
        Assert.Equal(1, Logged(Score(4)));
        Assert.Equal(1, Logged(Three));

        // After StartGame the counts start over. Finding food 5 posts its score but not the
        // achievement.
        Play();
        Merge(4);
        Assert.Equal(1, Logged(Score(5)));
        Assert.Equal(0, Logged(Three));
    }

    [Fact]
    public void ShopBoardButtonsReachTheSignInStandIn()
    {
        StartGame();
        // Sign-in runs once at start, and both board buttons open the same leaderboard UI.
        Assert.Equal(1, Logged("Social Authenticate"));
        Press("Shop");
        Press("BurgerBoard");
        Press("FoodBoard");
        Assert.Equal(2, Logged("Social ShowLeaderboardUI"));
        Press("Achievements");
        Assert.Equal(1, Logged("Social ShowAchievementsUI"));
    }

    [Fact]
    public void OpeningStageTwoLogsPlaceOnceAndBuyingItsBlenderLogsBlender2()
    {
        Play();
        Merge(9);
        // Opening stage 2 logs once with value -1.
        Assert.Equal(1, Logged("Firebase event PLACE1_OPEN value=-1"));
        Press("PopUpClose");
        Event.Buy_500_Dia_Rewald();
        Press("Shop");
        Press("GemBlender1");
        // The first gem blender in the shop logs BLENDER2_BUY.
        Assert.Equal(1, Logged("Firebase event BLENDER2_BUY"));
        Press("Home");
        // A second 9 merge adds another food to stage 2 (2 in all) but logs no second _OPEN event.
        Merge(9);
        Assert.Equal(2, Foods.CurrentFoodSize[1]);
        Assert.Equal(1, EngineHost.Log.Count(l => l.Contains("_OPEN")));
    }

    [Fact]
    public void AcceptedFestivalLogsFestivalStart()
    {
        Play();
        // TestMoneyUp covers the festival cost.
        Event.TestMoneyUp();
        while (Count < 10)
            Put(1);
        Press("Blender");
        Commands.Wait(2.5f);
        Press("FestivalYes");
        Assert.True(Data.IsFestival);
        Assert.Equal(1, Logged("Firebase event FESTIVAL_START value=-1"));
    }
}
