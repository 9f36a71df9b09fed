/*
 * Exercises the Food upgrade list and the Shop panel: upgrade row states, image tints, gift
 * claims, gold level-ups up to the maximum of 10, blender purchases with gems or gold, and buying
 * the last found food. Angry is the shared failure check: the dog's angry face must be up, and the
 * 1.1 s wait lets it clear before the next press. State reads UpgradeCtrl.State on a row.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : TestWorld
{
    static int State(int n) => Find("Upgrade" + n).GetComponent<UpgradeCtrl>().State;
    static Color Tint(string name) => Find(name).GetComponent<Image>().color;
    static int Achieved => EngineHost.Log.Count(l => l == "Social ReportProgress YOUR_ACHIEVEMENT_ID_FIRST_TRUCK_UPGRADE 100");

    void Angry()
    {
        Assert.True(Event.DogAngry.activeSelf);
        Commands.Wait(1.1f);
    }

    [Fact]
    public void UpgradeListShowsFoundGiftLockedAndLastFoods()
    {
        StartGame();
        Data.FindFoodNumber = 3;
        Data.FoodGift[0] = true;
        Press("Food");
        // With FindFoodNumber 3 and gift 0 claimed, rows read 2, 1, 1, 0, 0: row 1 claimed, rows
        // 2–3 found, rows 4–5 not found and black.
        Assert.Equal(new[] { 2, 1, 1, 0, 0 }, Enumerable.Range(1, 5).Select(State));
        Assert.True(Shown("Info3"));
        Assert.False(Shown("Info4"));
        Assert.Equal(Color.black, Tint("FoodImg4"));
        Assert.False(Shown("LastFoodPage"));

        Press("Home");
        // Food 48 found on the last map switches to LastFoodPage. LastFood3 is lit and opens food
        // 48's info, while the black LastFood4 opens nothing.
        Data.FindFoodNumber = 48;
        Data.CurrentMap = eMap.Max;
        Press("Food");
        Assert.False(Shown("FoodPage"));
        Assert.True(Shown("LastFoodPage"));
        Assert.Equal(Color.white, Tint("LastFood3"));
        Assert.Equal(Color.black, Tint("LastFood4"));
        Press("LastFood4");
        Assert.False(Data.FoodInfoPopUp.activeSelf);
        Press("LastFood3");
        Assert.True(Data.FoodInfoPopUp.activeSelf);
        Assert.Equal(Data.FoodData[48].Name, Text("FoodInfoName"));
    }

    [Fact]
    public void GiftClaimThenLevelBoughtForGoldUntilMax()
    {
        StartGame();
        Data.FindFoodNumber = 1;
        Press("Food");
        Assert.Equal(1, State(1));
        // The first press only claims the gift, moving the row to state 2.
        Press("Upgrade1");
        Assert.True(Data.FoodGift[0]);
        Assert.Equal(2, State(1));

        var food = Data.FoodList[0].GetComponent<FoodCtrl>().Data;
        // With 0 money, a press fails without changing money or level.
        Press("Upgrade1");
        Angry();
        Assert.Equal(0, Data.Money);
        Assert.Equal(1, food.Level);

        Event.TestMoneyUp();
        // A level-up costs UpgradePrice. Only the first one posts the achievement and sets the
        // pref.
        int money = Data.Money, price = food.UpgradePrice;
        Press("Upgrade1");
        Assert.Equal(money - price, Data.Money);
        Assert.Equal(2, food.Level);
        Assert.Equal(1, Achieved);
        Assert.Equal(1, PlayerPrefs.GetInt("FristTruckUpgle"));
        Press("Upgrade1");
        Assert.Equal(3, food.Level);
        Assert.Equal(1, Achieved);

        Press("Info1");
        Assert.True(Data.FoodInfoPopUp.activeSelf);
        Assert.Equal(Data.FoodData[1].Name, Text("FoodInfoName"));
        Assert.Equal("3", Text("FoodInfoLevel"));
        Assert.Equal(food.Price.ToString(), Text("FoodInfoPrice"));
        var bar = Find("FoodInfoBar").GetComponent<Slider>();
        // The info bar runs from 1 to 10 and shows the current level, 3.
        Assert.Equal((1f, 10f, 3f), (bar.minValue, bar.maxValue, bar.value));
        Press("FoodInfoClose");

        // Seven more presses reach level 10. The button then refuses presses, MaxLevel1 shows, and
        // calling ButtonDown directly still charges nothing.
        for (int i = 3; i < 10; i++)
            Press("Upgrade1");
        Assert.Equal(10, Data.FoodLevel[1]);
        Assert.False(Commands.Press("Upgrade1"));
        Assert.True(Shown("MaxLevel1"));
        money = Data.Money;
        Find("Upgrade1").GetComponent<UpgradeCtrl>().ButtonDown();
        Assert.Equal(money, Data.Money);
        Assert.Equal(10, Data.FoodLevel[1]);
        Assert.Equal(1, Achieved);
    }

    [Fact]
    public void NextBlenderBoughtWithGemsAndGoldThenMixesOnItsStage()
    {
        StartGame();
        // Stages 2 and 3 are unlocked directly, without the ending.
        for (int i = 1; i <= 2; i++)
        {
            Data.FindFrom[i] = true;
            Find("Stage" + (i + 1)).SetActive(true);
        }
        Press("Stage2");
        // Before its blender is owned, stage 2's blender makes nothing.
        Press("Blender");
        Assert.Equal(0, Count);
        Press("Shop");
        // Only the next blender is offered, and with 0 gems and 0 gold both ways of buying it
        // fail.
        Assert.False(Shown("GemBlender2"));
        Press("GemBlender1");
        Angry();
        Press("GoldBlender1");
        Angry();
        Assert.False(Data.BlenderHave[1]);
        Assert.Equal((0, 0), (Data.Dia, Data.Money));

        Event.Buy_500_Dia_Rewald();
        // The gem price is 100 (500 leaves 400), after which the offer moves on to the next
        // blender.
        Press("GemBlender1");
        Assert.True(Data.BlenderHave[1]);
        Assert.Equal(400, Data.Dia);
        Assert.False(Shown("GemBlender1") || Shown("GoldBlender1"));
        Assert.True(Shown("GemBlender2") && Shown("GoldBlender2"));

        Event.TestMoneyUp();
        int dia = Data.Dia;
        Press("GoldBlender2");
        Assert.True(Data.BlenderHave[2]);
        // The gold blender costs 1,000,000 gold and no gems.
        Assert.Equal(10000000 - 1000000, Data.Money);
        Assert.Equal(dia, Data.Dia);

        Press("Home");
        // Each owned stage's blender now makes one food on its own field.
        foreach (var stage in new[] { 2, 3 })
        {
            Press("Stage" + stage);
            Assert.Equal(0, Count);
            Press("Blender");
            Assert.Equal(1, Count);
        }
    }

    [Fact]
    public void LastFoundFoodBoughtForGemsAndTalkLine()
    {
        StartGame();
        Data.FindFoodNumber = 12;
        Press("Shop");
        Commands.Wait(0.1f);
        // The shop offers the last found food, 12, with a talk line from texts 50 to 55.
        Assert.Contains(Data.FoodData[12].Name, Text("ShopFoodInfo"));
        Assert.Contains(Text("ShopTalk"), Enumerable.Range(50, 6).Select(i => Data.TextData[i]));

        Press("ShopFood");
        Angry();
        Assert.Equal(0, Data.Dia);
        Assert.Equal(0, Foods.CurrentFoodSize[1]);

        Event.Buy_500_Dia_Rewald();
        Press("ShopFood");
        // It costs 20 gems (500 leaves 480) and lands on stage 2's field, the list at index 1.
        Assert.Equal(480, Data.Dia);
        Assert.Equal(12, Foods.FoodCurrentList[1].Single().GetComponent<FoodCtrl>().Data.ID);
        Assert.Equal(1, Foods.CurrentFoodSize[1]);
    }
}
