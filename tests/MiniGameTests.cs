/*
 * Drives the burger-stacking mini game end to end through the shared TestWorld helpers. A fight
 * prompt opens the mini-game scene, and Drop times each tap against the swinging guide so a piece
 * lands near the centre or far to one side. The tests then check the score text, the clear popup,
 * gem pay, ads counted in EngineHost.Log, screenshot saving and the way back home. Order matters:
 * Fight needs the fight prompt already up, and each Drop ends with a 2.5 s wait so the next one
 * starts from a settled stack.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : TestWorld
{
    static MiniGameMng Mng => MiniGameMng.Instance;
    /// <summary>
    /// Counts every logged rewarded-video show since the game started, so it is the running number
    /// of retry ads in the test.
    /// </summary>
    static int Ads => EngineHost.Log.Count(l => l == "Advertisement Show rewardedVideo");

    // Taps so the pan (0.3 s turn) drops near the centre, or far to a side, on a frame with no
    // fixed step (every sixth frame at 60 frames and 50 steps a second).
    static void Drop(bool side)
    {
        var g = Mng.Guide.transform;
        float x0 = g.position.x;
        for (int n = 0; n < 900; n++)
        {
            EngineHost.Frame();
            // Predicts where the guide will be when the piece lands: x times the sign of its last
            // move is its position along its travel direction, plus GuideSpeed * 0.3 of travel
            // during the turn.
            float x = g.position.x, q = x * Math.Sign(x - x0) + Mng.GuideSpeed * 0.3f;
            // A prediction past the 1.91 edge is folded back as a bounce, e.g. 2.1 becomes 3.82 -
            // 2.1 = 1.72.
            if (q > 1.91f) q = 3.82f - q;
            // x != x0 keeps the sign above nonzero, and the frame must be a multiple of 6. The
            // 900-frame cap ends the search even when no frame qualifies, and the tap still
            // happens.
            if (Mng.CreateOn && x != x0 && Time.frameCount % 6 == 0 && (side ? Math.Abs(q) > 1.7f : Math.Abs(q) < 0.3f)) break;
            x0 = x;
        }
        Commands.Tap(0, 0);
        Commands.Wait(2.5f);
    }

    void Fight()
    {
        // The prompt names one of the two NPCs in texts 34 and 35.
        Assert.Contains(Text("NpcName"), new[] { Data.TextData[34], Data.TextData[35] });
        Press("FightStart");
        Commands.Wait(1);
        Assert.True(SceneManager.GetSceneByName("MiniGameScene").isLoaded);
        Assert.False(Data.Home.activeSelf);
        Assert.Equal(eGameMode.MiniGame, Data.CurrentGameMode);
        Assert.Equal("0 / 10", Text("ScoreText"));
    }

    [Fact]
    public void WonRoundPaysOnceScreenshotAndEndReturnHome()
    {
        StartGame();
        Data.Money = 1000;
        // 126 s of play is enough for the fight prompt to come up.
        Commands.Wait(126);
        Assert.True(Data.Fight.activeSelf);
        Fight();
        int dia = Data.Dia;
        for (int i = 1; i <= 10; i++)
        {
            Drop(false);
            Assert.Equal(i + " / 10", Text("ScoreText"));
        }
        // A side drop ends the round, and the leaderboard report carries the score reached, here
        // 10.
        Drop(true);
        Assert.Contains("Social ReportScore " + GPGSIds.leaderboard_huge_hamburger + " 10", EngineHost.Log);
        Commands.Wait(4.5f);
        var bun = Mng.BurgerBrade;
        // After 4.5 s the top bun has come to rest low on the stack and the camera has pulled back
        // past z = -10.
        Assert.True(bun.activeSelf && bun.transform.position.y < 5 && bun.GetComponent<Rigidbody2D>().velocity == Vector2.zero);
        Assert.True(Mng.GameCamera.transform.position.z < -10);
        Assert.True(Mng.PopUp.activeSelf);
        Assert.Equal("10 / 10", Text("ClearSize"));
        Assert.Equal(Data.TextData[42], Text("ClearTalk"));
        // A full 10 / 10 clear pays 30 gems, and after a win MovieRetry shows no ad.
        Assert.Equal(dia + 30, Data.Dia);
        Press("MovieRetry");
        Assert.Equal(0, Ads);

        Press("ScreenShotButton");
        Commands.Wait(3);
        Assert.True(File.Exists(Path.Combine(Folder, "test.png")));
        var shot = Find("ScreenShotImg").GetComponent<RawImage>().texture;
        Assert.NotNull(shot);
        Press("ScreenShotClose");
        // A second showing releases the first one's picture.
        Press("ScreenShotButton");
        Commands.Wait(3);
        // The first picture's texture has been destroyed, so it compares as false under Unity's
        // object equality.
        Assert.False(shot);
        Assert.True(Find("ScreenShotImg").GetComponent<RawImage>().texture);
        Press("ScreenShotClose");
        Assert.True(Mng.PopUp.activeSelf);
        Assert.Equal(dia + 30, Data.Dia);

        Press("MiniGameEnd");
        Commands.Wait(2);
        Assert.False(SceneManager.GetSceneByName("MiniGameScene").isLoaded);
        Assert.True(Data.Home.activeSelf);
        Assert.Equal(eGameMode.Home, Data.CurrentGameMode);
        Assert.False(Data.FightOn);
        // Back home, another 126 s brings the fight prompt again.
        Commands.Wait(126);
        Assert.True(Data.Fight.activeSelf);
    }

    [Fact]
    public void LostRoundPaysNothingAndOffersOneAdRetry()
    {
        StartGame();
        // TestFight raises the fight prompt at once, with no 126 s wait.
        Event.TestFight();
        Fight();
        int dia = Data.Dia;
        Drop(true);
        Commands.Wait(4.5f);
        Assert.Equal("0 / 10", Text("ClearSize"));
        Assert.Equal(Data.TextData[43], Text("ClearTalk"));
        Assert.Equal(dia, Data.Dia);
        // After a loss, MovieRetry shows one ad, closes the popup and restarts the score at 0 /
        // 10.
        Press("MovieRetry");
        Assert.Equal(1, Ads);
        Assert.False(Mng.PopUp.activeSelf);
        Assert.Equal("0 / 10", Text("ScoreText"));
        Drop(false);
        Assert.Equal("1 / 10", Text("ScoreText"));
        Drop(true);
        Commands.Wait(4.5f);
        Assert.Equal("1 / 10", Text("ClearSize"));
        // A second loss in the same fight gets no further ad: the count stays at 1, and a lost
        // round never pays gems.
        Press("MovieRetry");
        Assert.Equal(1, Ads);
        Assert.Equal(dia, Data.Dia);
    }
}
