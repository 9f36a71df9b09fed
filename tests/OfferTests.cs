/*
 * Checks the timed video-ad offers that come one after another on the home field: box, then dog,
 * then magnet, then box again. Comes asserts an arrival window for one offer. Each later window is
 * measured from when the previous offer was answered or expired, so waits already spent count
 * toward it. For example, the magnet's 114.5 s plus the 11 s of fever already waited make 125.5 s
 * after the dog was answered.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OfferTests : TestWorld
{
    // The offer is not up yet at after - 1 s, and is up by after + 0.5 s.
    static void Comes(string name, float after)
    {
        Commands.Wait(after - 1);
        Assert.False(Shown(name));
        Commands.Wait(1.5f);
        Assert.True(Shown(name));
    }

    /// <summary>
    /// Counts only active foods with that ID on the first stage's field.
    /// </summary>
    static int Of(int number) => Foods.FoodCurrentList[0].Count(f => f.activeSelf && f.GetComponent<FoodCtrl>().Data.ID == number);

    [Fact]
    public void BoxGivesTenGemsThenDogStartsFeverThenDecliningMagnetBringsBox()
    {
        StartGame();
        Comes("MovieBox", 123.5f);
        Press("MovieBox");
        // The popup stays open 31 s, past the 30 s expiry, and the offer is still up, so an open
        // popup holds it.
        Commands.Wait(31);
        Assert.True(Shown("MovieBox"));
        Assert.True(Shown("MovieBoxPopUp"));
        Press("MovieBoxYes");
        Assert.Contains("Advertisement Show rewardedVideo", EngineHost.Log);
        // Accepting logs one ad and credits exactly 10 gems from zero.
        Assert.Equal(10, Data.Dia);
        Assert.False(Shown("MovieBox"));
        Assert.False(Shown("MovieBoxPopUp"));

        Comes("MovieDog", 125.5f);
        Press("MovieDog");
        Press("MovieDogYes");
        Assert.True(Data.FiverOn);
        Assert.True(Shown("FiverBackground"));
        Assert.False(Shown("MovieDog"));
        // The dog's fever has ended within 11 s.
        Commands.Wait(11);
        Assert.False(Data.FiverOn);

        Comes("MovieMagnet", 114.5f);
        Press("MovieMagnet");
        Press("MovieMagnetNo");
        Assert.False(Shown("MovieMagnet"));
        Assert.False(Data.IsMagnet);
        // 125.5 s after the magnet was declined.
        Comes("MovieBox", 125.5f);
    }

    [Fact]
    public void DecliningBoxAndDogBringsMagnetThatMergesPairsUntilItEnds()
    {
        StartGame();
        Comes("MovieBox", 123.5f);
        Press("MovieBox");
        Press("MovieBoxNo");
        Assert.False(Shown("MovieBox"));
        Assert.DoesNotContain("Advertisement Show rewardedVideo", EngineHost.Log);
        Assert.Equal(0, Data.Dia);

        Comes("MovieDog", 125.5f);
        Press("MovieDog");
        Press("MovieDogNo");
        Assert.False(Data.FiverOn);

        Comes("MovieMagnet", 125.5f);
        // Two pairs are placed before the magnet, and each pair merges once within its 16 s: 7 + 7
        // gives one 8, and 5 + 5 gives one 6.
        Put(7); Put(7); Put(5); Put(5);
        Press("MovieMagnet");
        Press("MovieMagnetYes");
        Assert.True(Data.IsMagnet);
        Assert.False(Shown("MovieMagnet"));
        Commands.Wait(16);
        Assert.False(Data.IsMagnet);
        Assert.Equal(0, Of(7));
        Assert.Equal(1, Of(8));
        Assert.Equal(0, Of(5));
        Assert.Equal(1, Of(6));
        Press("PopUpClose");
        // 109.5 s here plus the 16 s magnet wait make 125.5 s after the answer.
        Comes("MovieBox", 109.5f);
    }

    [Fact]
    public void UntouchedOfferGoesAfterThirtySecondsAndTheNextComesLater()
    {
        StartGame();
        Comes("MovieBox", 123.5f);
        // The untouched box is gone between 29 and 29.5 s after it came in, and it costs nothing.
        Commands.Wait(29);
        Assert.True(Shown("MovieBox"));
        Commands.Wait(0.5f);
        Assert.False(Shown("MovieBox"));
        // The expired button is left interactable for its next showing.
        Assert.True(Find("MovieBox").GetComponent<UnityEngine.UI.Button>().interactable);
        Comes("MovieDog", 125f);
        Assert.Equal(0, Data.Dia);
    }
}
