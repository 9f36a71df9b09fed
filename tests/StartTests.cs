using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : TestWorld
{
    [Fact]
    public void StartChainReachesTheGameSceneWithMoneyGemAndVersionTexts()
    {
        StartGame(pick: false);

        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.False(SceneManager.GetSceneByName("LoadScene").isLoaded);
        string screen = Commands.Show();
        Assert.Contains("0 G", screen);
        Assert.Contains("0 Gems", screen);
        Assert.Contains("1.0 Version", screen);
    }
}
