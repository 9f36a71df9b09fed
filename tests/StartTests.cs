/*
 * Checks startup: the load chain into GameScene, language choice and data loaded from JSON
 * resources, the fresh state of a new save, the first-run character pick, tab switching, and the
 * back key, quit and save. Most tests use StartGame. The language theory builds the start by hand
 * (reset the host, set the optional pref, register scenes, load the first scene), so the pref is
 * in place before the game reads it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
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

        // A destroyed money text no longer hears the money events.
        UnityEngine.Object.Destroy(Find("Gems"));
        // The gold text still gets the change.
        Event.MoneyChange(5);
        Assert.Contains("5 G", Commands.Show());
    }

    static JsonElement[] List(string file) =>
        JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file + ".json"))).RootElement.GetProperty("List").EnumerateArray().ToArray();

    // English from the device language, Spanish from the saved pref.
    [Theory]
    [InlineData(eLanguage.English, false, "0 Gems")]
    [InlineData(eLanguage.Spanish, true, "0 gemas")]
    public void FreshStartReadsTheLanguageFilesAndBuildsTheFreshState(eLanguage lang, bool pref, string gems)
    {
        // With the UI culture fixed to en-US and no pref, the device language gives English.
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        EngineHost.Reset(Folder);
        if (pref)
            PlayerPrefs.SetInt("Language", (int)lang);
        Scenes.Register();
        EngineHost.LoadFirstScene();
        Commands.Wait(4);

        Assert.Equal(lang, Data.CurrentLanguage);
        Assert.Equal((int)lang, PlayerPrefs.GetInt("Language"));
        // Food and text data match their files entry by entry and in file order.
        Assert.Equal(List("FoodInformation_" + lang).Select(f => f.GetProperty("ID").GetInt32() + f.GetProperty("Name").GetString() + f.GetProperty("Story").GetString()),
            Data.FoodData.Values.Select(f => f.ID + f.Name + f.Story));
        Assert.Equal(List("LanguageText_" + lang).Select(t => t.GetProperty("ID").GetInt32() + t.GetProperty("Value").GetString()),
            Data.TextData.Select(t => t.Key + t.Value));
        // The first five ShopData rows by Upgrade_Id give Base_Spec for FiverEndTime,
        // FoodMutation, FiverOnSize, CustomerTime and MagnetCoolTime, in that order.
        Assert.Equal(List("ShopData_" + lang).OrderBy(s => s.GetProperty("Upgrade_Id").GetInt32()).Take(5).Select(s => s.GetProperty("Base_Spec").GetSingle()),
            new[] { Data.FiverEndTime, Data.FoodMutation, Data.FiverOnSize, Data.CustomerTime, Data.MagnetCoolTime });
        Assert.Contains(gems, Commands.Show());

        Assert.Equal(0, Data.Money);
        Assert.Equal(0, Data.Dia);
        // A fresh save has all 63 foods at level 1 and only the first of six blenders.
        Assert.Equal(63, Data.FoodLevel.Count);
        Assert.All(Data.FoodLevel.Values, l => Assert.Equal(1, l));
        Assert.Equal(new[] { true, false, false, false, false, false }, Data.BlenderHave);
        Assert.Equal(eMap.Map01, Data.CurrentMap);
        Assert.Equal(0, Data.TutorialProgress);
    }

    [Fact]
    public void FirstRunPicksACharacterWithTabsLockedThenGoesHome()
    {
        StartGame(pick: false);
        Assert.True(Find("CharacterPick").activeInHierarchy);
        Assert.Equal(eGameMode.Tutorial, Data.CurrentGameMode);
        Assert.False(Find("ProfileImage").activeSelf);

        // During the pick, tabs do not switch panels or leave Tutorial mode.
        Press("Truck");
        Assert.False(Find("TruckPanel").activeSelf);
        Assert.True(Find("HomeView").activeSelf);
        Assert.Equal(eGameMode.Tutorial, Data.CurrentGameMode);

        Press("Girl");
        Assert.True(Find("GirlTalk").activeSelf);
        Assert.False(Find("ManTalk").activeSelf);
        Press("Confirm");
        Assert.Null(Find("CharacterPick"));
        Assert.Equal(eGameMode.Home, Data.CurrentGameMode);
        // Girl is character 1, and confirming advances the tutorial to 1.
        Assert.Equal(1, Data.UserPickCharagerNumber);
        Assert.Equal(1, Data.TutorialProgress);
        Assert.True(Find("ProfileImage").activeSelf);
    }

    [Fact]
    public void TabsSwitchPanelsAndStayLockedWhileThePopUpIsOpen()
    {
        StartGame();
        var panels = new[] { ("Truck", "TruckPanel"), ("Food", "FoodPanel"), ("Shop", "ShopPanel"), ("Home", "HomeView") };
        foreach (var (tab, panel) in panels)
        {
            Press(tab);
            // Each tab's name equals the game mode it sets, and only its panel is active.
            Assert.Equal(tab, Data.CurrentGameMode.ToString());
            foreach (var (_, other) in panels)
                Assert.Equal(other == panel, Find(other).activeSelf);
            // "From" shows only on Home and Food.
            Assert.Equal(tab == "Home" || tab == "Food", Find("From").activeSelf);
        }

        // While PopUp is open, the Shop tab is ignored.
        Event.TestNextPopUp();
        Assert.True(Find("PopUp").activeSelf);
        Press("Shop");
        Assert.Equal(eGameMode.Home, Data.CurrentGameMode);
        Assert.False(Find("ShopPanel").activeSelf);
        Assert.True(Find("HomeView").activeSelf);

        Press("PopUpClose");
        Press("Shop");
        Assert.True(Find("ShopPanel").activeSelf);
    }

    [Fact]
    public void BackKeyQuitViewCancelQuitHakerAndOptionPopUp()
    {
        StartGame();
        Press("Option");
        Assert.True(Find("OptionPopUp").activeSelf);
        Press("OptionClose");
        Assert.False(Find("OptionPopUp").activeSelf);

        Commands.Key("escape");
        Assert.True(Find("QuitView").activeSelf);
        Press("Cancel");
        Assert.False(Find("QuitView").activeSelf);
        Assert.False(EngineHost.QuitRequested);

        // SaveData.json does not exist until Quit writes it.
        string save = Path.Combine(Folder, "SaveData.json");
        Assert.False(File.Exists(save));
        Commands.Key("escape");
        Press("Quit");
        Assert.True(EngineHost.QuitRequested);
        Assert.True(File.Exists(save));

        // A new start clears QuitRequested, and the Haker button quits as well.
        StartGame();
        Assert.False(EngineHost.QuitRequested);
        Press("Haker");
        Assert.True(EngineHost.QuitRequested);
    }
}
