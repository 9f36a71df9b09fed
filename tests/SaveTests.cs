/*
 * Plays a first session that changes every saved piece: character pick, foods, money, gems, the
 * fan, the stage and the fever bar. It then quits through the back key's Quit button, starts again
 * and checks each piece came back. Values are captured just before quitting so the comparison
 * covers exactly what was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : TestWorld
{
    /// <summary>
    /// Snapshot compared across the restart: each stage's IDs sorted, with stages joined by "|", so
    /// where foods lie on the field does not matter.
    /// </summary>
    static string Fields => string.Join("|", Foods.FoodCurrentList.Select(l => string.Join(",", l.Select(f => f.GetComponent<FoodCtrl>().Data.ID).OrderBy(n => n))));

    [Fact]
    public void ProgressFoodsAndPickComeBackAfterQuitAndRestart()
    {
        StartGame(pick: false);
        Press("Girl");
        Press("Confirm");
        Data.FoodMutation = 0;
        Press("Blender");
        Press("Blender");
        Commands.Wait(1.1f);
        var field = Foods.FoodCurrentList[0];
        // Dragging the first food onto the second merges the two 1s into a 2.
        DragTo(field[0].GetComponent<FoodCtrl>(), field[1].transform.position);
        Commands.Wait(0.5f);
        Assert.Contains(field, f => f.GetComponent<FoodCtrl>().Data.ID == 2);
        Press("PopUpClose");
        Commands.Wait(5);
        Assert.True(Data.Money > 0);

        Event.Buy_100_Dia_Rewald();
        Press("Truck");
        Press("FanBuy1");
        Press("FanUse1");
        Press("Home");
        // The 100-gem pack exactly pays for the fan, leaving 0.
        Assert.Equal(0, Data.Dia);

        Event.TestNextStage();
        Press("Stage2");
        Assert.Equal(eMap.Map02, Data.CurrentMap);
        Commands.Wait(3);

        Commands.Key("escape");
        int money = Data.Money;
        string fields = Fields;
        float bar = Data.FiverBar;
        Press("Quit");
        Assert.True(EngineHost.QuitRequested);

        // pick: false, yet no CharacterPick shows, because the saved pick skips it.
        StartGame(pick: false);
        Assert.Null(Find("CharacterPick"));
        Assert.Equal(eGameMode.Home, Data.CurrentGameMode);
        Assert.True(Shown("ProfileImage"));
        Assert.Equal(1, Data.UserPickCharagerNumber);
        Assert.Equal(money, Data.Money);
        Assert.Contains(money + " G", Commands.Show());
        Assert.Equal(0, Data.Dia);
        Assert.Equal(eMap.Map02, Data.CurrentMap);
        Assert.True(Shown("Stage2"));
        Assert.Equal(fields, Fields);
        // The screen lists stage 2's food 10 but not stage 1's food 2, so the restored stage is
        // the one on display.
        Assert.Contains("food 10 ", Commands.Show());
        Assert.DoesNotContain("food 2 ", Commands.Show());
        // The merge left the fever bar above 0, so the slider check proves it was restored.
        Assert.True(bar > 0);
        Assert.Equal(bar, Find("FiverSlider").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.True(Data.Dia_Pan_Have[1]);
        Assert.True(Shown("FanOn1"));
    }
}
