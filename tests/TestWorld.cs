using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: a fresh world with its own data folder, the example's scenes, and the game started.
/// </summary>
public abstract class TestWorld : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "foodtruck-" + Guid.NewGuid().ToString("N"));

    protected static DataMng Data => DataMng.Instance;
    protected static EventMng Event => EventMng.Instance;
    protected static FoodMng Foods => FoodMng.Instance;

    /// <summary>Starts (or restarts) the game from scene 0 on this test's data folder.</summary>
    protected void StartGame(bool pick = true)
    {
        EngineHost.Reset(Folder);
        Scenes.Register();
        EngineHost.LoadFirstScene();
        Commands.Wait(4);
        if (pick && Data.TutorialProgress == 0)
        {
            Press("Man");
            Press("Confirm");
        }
    }

    protected static void Press(string name) => Assert.True(Commands.Press(name), "no button " + name);

    protected static GameObject Find(string name) => Commands.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    protected static bool Shown(string name) => Find(name).activeSelf;

    /// <summary>Puts a landed food of that number on the current stage's field.</summary>
    protected static FoodCtrl Put(int number)
    {
        Foods.FoodLoad(number, Data.CurrentMapConverter(), false);
        var food = Foods.FoodCurrentList[Data.CurrentMapConverter()].Last().GetComponent<FoodCtrl>();
        Commands.Wait(1.1f);
        return food;
    }

    protected static void DragTo(FoodCtrl food, Vector3 to)
    {
        var from = food.transform.position;
        Commands.Drag(from.x, from.y, to.x, to.y);
    }

    protected static int Count => Foods.CurrentFoodSize[Data.CurrentMapConverter()];

    public void Dispose()
    {
        var errors = EngineHost.Log.Where(l => l.StartsWith("[Exception]") || l.StartsWith("[Error]")).ToList();
        EngineHost.Reset(Path.GetTempPath());
        if (Directory.Exists(Folder))
            Directory.Delete(Folder, true);
        Assert.Empty(errors);
    }
}
