/*
 * Plays the main merge field through TestWorld: Put places a food, DragTo and Press stand for
 * touches, Commands.Wait advances time, and the asserts read Data, Foods and Event state plus
 * on-screen texts. The tests cover the blender and its cap, merging and discovery, customers and
 * requests, fever, the festival offer, stage unlock and switching, the fan shop, gem packs, debug
 * calls and the spawn-zone rule. Play sets FoodMutation to 0 right after StartGame, and the exact
 * IDs asserted after merges and blender taps rely on that.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : TestWorld
{
    /// <summary>
    /// The drop point that hands a dish to the customer, as the request and festival tests use it.
    /// </summary>
    static readonly Vector3 Zone = new Vector3(0.75f, 2.4f, 0);

    /// <summary>
    /// Builds a new 4×4 sprite each call, so Assert.Same can tell a freshly assigned image from any
    /// earlier one.
    /// </summary>
    static Sprite Art() => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

    /// <summary>
    /// IDs on the field of whichever stage CurrentMapConverter reports as shown.
    /// </summary>
    static int[] Ids => Foods.FoodCurrentList[Data.CurrentMapConverter()].Select(f => f.GetComponent<FoodCtrl>().Data.ID).ToArray();

    // Puts two foods of that number and drags the second (the one kept) onto the first.
    static FoodCtrl Merge(int number)
    {
        var a = Put(number);
        var b = Put(number);
        DragTo(b, a.transform.position);
        Commands.Wait(0.5f);
        return b;
    }

    void Play()
    {
        StartGame();
        Data.FoodMutation = 0;
    }

    [Fact]
    public void BlenderTapAndAutoMixMakeFoodsUpToTheCapWithTheFullFieldToast()
    {
        Play();
        int n = Count;
        Press("Blender");
        // A tap adds one food, and the automatic mix adds another within 5 s.
        Assert.Equal(n + 1, Count);
        Assert.Equal((n + 1) + "/10", Text("FoodCount"));
        Commands.Wait(5);
        Assert.Equal(n + 2, Count);
        // Tapping up to the cap of 10 shows no toast. One tap past it shows FoodOverText and makes
        // nothing, and the automatic mix stops at the cap as well.
        while (Count < 10)
            Press("Blender");
        Assert.Equal("10/10", Text("FoodCount"));
        Assert.False(Shown("FoodOverText"));
        Press("Blender");
        Assert.True(Shown("FoodOverText"));
        Commands.Wait(5);
        Assert.Equal(10, Count);
    }

    [Fact]
    public void MergeMakesTheNextKindAndOpensTheDiscoveryPopup()
    {
        Play();
        int n = Count;
        // Two 1s give food 2, "Dough"; first finding it opens the discovery popup and raises
        // FindFoodNumber to 2.
        var a = Merge(1);
        Assert.Equal(n + 1, Count);
        Assert.Equal(2, a.Data.ID);
        Assert.True(Shown("PopUp"));
        Assert.Equal("Dough", Text("PopUpName"));
        Assert.Equal(2, Data.FindFoodNumber);
    }

    [Fact]
    public void CustomerPaysThePriceOfAFoodOnTheField()
    {
        Play();
        var food = Put(1);
        int price = food.Data.Price;
        // A customer buys within 4.5 s, paying the food's Price from zero money, e.g. Price 3
        // shows "+ 3" and a Gold text starting "3 ".
        Commands.Wait(4.5f);
        Assert.Equal(price, Data.Money);
        Assert.Equal("+ " + price, Text("MoneyUp"));
        Assert.StartsWith(price + " ", Text("Gold"));
    }

    [Fact]
    public void RequestIsPaidByTheRightDishAndAngryAtAWrongOne()
    {
        Play();
        // TestDifficult raises a request only with a food on the field (see
        // DebugCallsRaiseTheirEvents), hence this Put first.
        Put(1);
        Event.TestDifficult();
        Commands.Wait(5);
        Assert.True(Data.isDifficultImage);
        int want = Data.DifficultFoodNumber;
        Assert.True(Shown("Customer_Talk_Line"));
        // Any other ID is wrong: 2 when the request is for 1, else 1.
        var wrong = Put(want == 1 ? 2 : 1);
        DragTo(wrong, Zone);
        Assert.True(Shown("Angry"));
        Commands.Wait(1.1f);
        // The refused dish is back on the field within 1.1 s, with y between -3 and 0.6, and the
        // request stays open.
        Assert.InRange(wrong.transform.position.y, -3, 0.6f);
        Assert.True(Data.IsDifficult);
        int money = Data.Money;
        var right = Put(want);
        int n = Count;
        DragTo(right, Zone);
        // The right dish pays its Price, leaves the field and clears both request flags.
        Assert.Equal(money + right.Data.Price, Data.Money);
        Assert.Equal(n - 1, Count);
        Assert.False(Data.IsDifficult);
        Assert.False(Data.isDifficultImage);
    }

    [Fact]
    public void FeverFillsByMergesRunsMakingFoodsAndEnds()
    {
        Play();
        Merge(1);
        // One merge adds FiverOnSize to the bar. Setting the bar to 100 - FiverOnSize makes the
        // next merge reach 100 and start fever.
        Assert.Equal(Data.FiverOnSize, Foods.Fiver.SliderCtrl.value);
        Foods.Fiver.SliderCtrl.value = 100 - Data.FiverOnSize;
        Merge(1);
        Assert.True(Data.FiverOn);
        Assert.True(Shown("FiverBackground"));
        Assert.False(Shown("MoneyUi"));
        int n = Count;
        Commands.Wait(2);
        // During fever 3 or 4 foods appear in 2 s.
        Assert.InRange(Count, n + 3, n + 4);
        // 2 s + (FiverEndTime - 3) leaves fever one second short of FiverEndTime, and one more
        // second ends it with the bar at 0.
        Commands.Wait(Data.FiverEndTime - 3);
        Assert.True(Data.FiverOn);
        Commands.Wait(1);
        Assert.False(Data.FiverOn);
        Assert.Equal(0, Foods.Fiver.SliderCtrl.value);
        Assert.True(Shown("MoneyUi"));
        n = Count;
        Commands.Wait(1);
        // No food appears in the first second after fever ends.
        Assert.Equal(n, Count);
    }

    // Fills the field and taps the full blender.
    static void Offer()
    {
        while (Count < 10)
            Put(1);
        Press("Blender");
        Commands.Wait(2.5f);
    }

    [Fact]
    public void FestivalOfferDeclinedStartsTheCooldownAndAcceptedRunsTheFestival()
    {
        Play();
        // 600 covers the festival's 500 cost.
        Event.MoneyChange(600);
        Offer();
        int money = Data.Money;
        Assert.True(Shown("Granfartehr"));
        Assert.True(Shown("FestivalPriceText"));
        Press("FestivalNo");
        Assert.False(Shown("Granfartehr"));
        Assert.False(Data.IsGranfartehr);
        Press("Blender");
        Commands.Wait(2.5f);
        Assert.False(Shown("Granfartehr"));
        // Once declined, a full-blender tap brings no offer, and only customer sales of up to 20
        // change money meanwhile.
        Assert.InRange(Data.Money, money, money + 20);
        // After a 600 s cooldown the offer flag is back.
        Commands.Wait(600);
        Assert.True(Data.IsGranfartehr);
        // serves the request that came meanwhile
        DragTo(Put(Data.DifficultFoodNumber), Zone);
        Offer();
        money = Data.Money;
        Press("FestivalYes");
        // The festival costs exactly 500.
        Assert.Equal(money - 500, Data.Money);
        Assert.True(Data.IsFestival);
        Assert.True(Shown("FestivalTime"));
        Commands.Wait(1);
        Assert.True(Data.isDifficultImage);
        var dish = Put(Data.DifficultFoodNumber);
        money = Data.Money;
        DragTo(dish, Zone);
        // During the festival a served dish pays double its Price.
        Assert.Equal(money + 2 * dish.Data.Price, Data.Money);
        // The festival is over within 60 s, and that also clears IsGranfartehr.
        Commands.Wait(60);
        Assert.False(Data.IsFestival);
        Assert.False(Shown("FestivalTime"));
        Assert.False(Data.IsGranfartehr);
    }

    [Fact]
    public void LastDishOpensTheEndingAndStageButtonsSwitchStage()
    {
        Play();
        Assert.False(Shown("Stage2"));
        // Two 9s merge into no 10 on stage 1. Instead the ending opens, Stage2 appears, and one
        // food goes onto stage 2's field.
        Merge(9);
        Assert.DoesNotContain(10, Ids);
        Assert.True(Shown("Ending"));
        Assert.Equal(Data.TextData[87], Text("EndingText"));
        Assert.True(Shown("Stage2"));
        Assert.True(Data.FindFrom[1]);
        Assert.Equal(1, Foods.CurrentFoodSize[1]);
        Commands.Wait(2.5f);
        Press("Ending");
        Commands.Wait(2.6f);
        Assert.False(Shown("Ending"));
        Press("PopUpClose");
        // Stage 2 shows BackGroundImage[1] and its own blender, with a cap of 12.
        var bg = Event.BackGroundImage[1] = Art();
        Press("Stage2");
        Assert.Equal(eMap.Map02, Data.CurrentMap);
        Assert.Same(bg, Find("BackGround0").GetComponent<SpriteRenderer>().sprite);
        Assert.True(Shown("Blender2"));
        Assert.False(Shown("Blender1"));
        Assert.Equal("1/12", Text("FoodCount"));
        Press("Stage1");
        Assert.Equal(eMap.Map01, Data.CurrentMap);
        Assert.True(Shown("Blender1"));
        // While a request is open, switching stage is refused and the customer turns angry.
        Event.TestDifficult();
        Press("Stage2");
        Assert.Equal(eMap.Map01, Data.CurrentMap);
        Assert.True(Shown("Angry"));
    }

    [Fact]
    public void FanIsBoughtWithGemsAndEquipped()
    {
        Play();
        // The fan costs 100 gems: 150 leaves 50.
        Event.DiaChange(150);
        Press("Truck");
        Press("FanBuy1");
        Assert.Equal(50, Data.Dia);
        Assert.True(Data.Dia_Pan_Have[1]);
        Assert.False(Shown("FanBuy1"));
        Assert.True(Shown("DogHappy"));
        var fan = Event.PanImageList[1] = Art();
        // Equipping puts PanImageList[1] on the Fan sprite and moves the selected marker from fan
        // 0 to fan 1.
        Press("FanUse1");
        Assert.Same(fan, Find("Fan").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1, Data.CurrentPan);
        Assert.True(Shown("FanOn1"));
        Assert.False(Shown("FanOn0"));
        Assert.True(Shown("FanUse0"));
    }

    [Fact]
    public void GemPacksCreditTheirGems()
    {
        Play();
        // The packs add 100, 200 and 500, giving running totals of 100, 300 and 800.
        Event.Buy_100_Dia_Rewald();
        Assert.Equal(100, Data.Dia);
        Event.Buy_200_Dia_Rewald();
        Assert.Equal(300, Data.Dia);
        Event.Buy_500_Dia_Rewald();
        Assert.Equal(800, Data.Dia);
        // The gem text catches up after a short wait.
        Commands.Wait(0.1f);
        Assert.StartsWith("800 ", Text("Gems"));
    }

    [Fact]
    public void DebugCallsRaiseTheirEvents()
    {
        Play();
        // TestDifficult does nothing on an empty field.
        Event.TestDifficult();
        Assert.False(Data.IsDifficult);
        Put(1);
        Event.TestDifficult();
        Assert.True(Data.IsDifficult);
        // TestMoneyUp sets gems to exactly 10,000,000 and money to at least that.
        Event.TestMoneyUp();
        Assert.Equal(10000000, Data.Dia);
        Assert.True(Data.Money >= 10000000);
        // TestNextPopUp shows food 1, "Flour", as the next discovery.
        Event.TestNextPopUp();
        Assert.Equal("Flour", Text("PopUpName"));
        Assert.Equal(1, Data.FindFoodNumber);
        Event.TestNextStage();
        Assert.True(Shown("Ending"));
        Assert.True(Shown("Stage2"));
        Event.TestFight();
        Assert.True(Data.FightOn);
        Assert.True(Shown("Fight"));
    }

    [Fact]
    public void TopFoodNeverMergesAndAFoodDroppedOutsideJumpsBack()
    {
        Play();
        // 63 is the top kind: two of them dropped on each other stay under 0.3 apart without
        // merging.
        var a = Put(63);
        var b = Put(63);
        int n = Count;
        DragTo(b, a.transform.position);
        Commands.Wait(0.5f);
        Assert.True(Vector3.Distance(a.transform.position, b.transform.position) < 0.3f);
        Assert.Equal(n, Count);
        Assert.Equal(63, a.Data.ID);
        Assert.Equal(63, b.Data.ID);
        var c = Put(1);
        var from = c.transform.position;
        // Dropped at (-1.5, 4.5), the food is still up there right after the drop, then back
        // within 0.01 of where it started by 1.1 s.
        DragTo(c, new Vector3(-1.5f, 4.5f, 0));
        Assert.True(c.transform.position.y > 4);
        Commands.Wait(1.1f);
        Assert.True(Vector3.Distance(from, c.transform.position) < 0.01f);
    }

    [Fact]
    public void FanWithTooFewGemsChargesNothingAndAngersTheDogWithAToastThatEnds()
    {
        Play();
        Event.DiaChange(99);
        Press("Truck");
        Press("FanBuy1");
        Assert.Equal(99, Data.Dia);
        Assert.False(Data.Dia_Pan_Have[1]);
        Assert.True(Shown("FanBuy1"));
        Assert.True(Shown("DogAngry"));
        Assert.True(Shown("BuyFailureText"));
        Commands.Wait(2);
        Assert.False(Shown("BuyFailureText"));
        Press("FanBuy1");
        Assert.True(Shown("BuyFailureText"));
    }

    // Runs the frames on another thread so that a frozen game fails the test instead of hanging it.
    static void Frames(float seconds) => Assert.True(Task.Run(() => Commands.Wait(seconds)).Wait(TimeSpan.FromSeconds(30)), "the game froze");

    /// <summary>
    /// The spawn zone is x between -0.8 and 1.1 with y below -2.25.
    /// </summary>
    static bool InSpawnZone(FoodCtrl food) => food.transform.position.x > -0.8f && food.transform.position.x < 1.1f && food.transform.position.y < -2.25f;

    [Fact]
    public void AFoodLeftInTheSpawnZoneJumpsOutAndWandersAgain()
    {
        Play();
        var food = Put(1);
        DragTo(food, new Vector3(0.15f, -3f, 0));
        // Grabbed again while it slides back, and dropped in the zone again: it slides back into the zone.
        Commands.Drag(0.15f, -3f, 0.15f, -3f);
        // The food is still in the zone after 1 s and out of it by 5 s, then keeps moving: its
        // position changes over the next 2.5 s.
        Frames(1);
        Assert.True(InSpawnZone(food));
        Frames(4);
        Assert.False(InSpawnZone(food));
        var at = food.transform.position;
        Frames(2.5f);
        Assert.NotEqual(at, food.transform.position);

        // A hidden stage's food resting in the zone leaves it when that stage is shown.
        Event.TestNextStage();
        Press("Stage2");
        // The food belongs to stage 1, now hidden behind stage 2. It rests in the zone for 2.5 s
        // and leaves only once stage 1 is shown.
        food.transform.position = new Vector3(0.15f, -2.9f, 0);
        Frames(2.5f);
        Assert.True(InSpawnZone(food));
        Press("Stage1");
        Frames(3.5f);
        Assert.False(InSpawnZone(food));
    }
}
