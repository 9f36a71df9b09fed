/*
 * Runs the game from a text console: it picks the data folder, resets the engine host with it,
 * registers the scenes and loads the first, then passes each input line to Run and prints what the
 * game logged after it.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Runs the game as the player would: scene 0 first, 60 frames a second, one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string Data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FoodTruck");
        int Index = Array.IndexOf(args, "--data");
        // A trailing --data with no value after it is ignored and the default folder stays.
        if (Index >= 0 && Index + 1 < args.Length)
            Data = args[Index + 1];
        Directory.CreateDirectory(Data);
        EngineHost.Reset(Data);
        Scenes.Register();
        EngineHost.LoadFirstScene();

        int Logged = 0;
        string Line;
        // Stops when the game asks to quit or the input ends.
        while (!EngineHost.QuitRequested && (Line = Console.ReadLine()) != null)
        {
            var w = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
                continue;
            try
            {
                Run(w);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad arguments: " + Line);
            }
            // What the game logged meanwhile (errors, ads, reports, events).
            for (; Logged < EngineHost.Log.Count; Logged++)
                Console.WriteLine("log: " + EngineHost.Log[Logged]);
        }
        // Input that ends without a quit still quits through Commands.
        if (!EngineHost.QuitRequested)
            Commands.Quit();
    }

    static void Run(string[] w)
    {
        // Parsed with the invariant culture, so 0.5 reads the same on every locale.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "wait": Commands.Wait(F(1)); break;
            case "press": if (!Commands.Press(w[1])) Console.WriteLine("no button " + w[1]); break;
            case "tap": Commands.Tap(F(1), F(2)); break;
            case "drag": Commands.Drag(F(1), F(2), F(3), F(4)); break;
            case "key": Commands.Key(w[1]); break;
            case "buttons": Console.WriteLine(string.Join(" ", Commands.Buttons())); break;
            case "show": Console.WriteLine(Commands.Show()); break;
            case "quit": Commands.Quit(); break;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
    }
}
