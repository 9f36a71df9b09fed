using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's hand: presses, taps, drags and keys through the engine stand-in, and what the screen shows.
/// Positions are in world units; a press, tap or key takes its frames.
/// </summary>
public static class Commands
{
    public static void Wait(float seconds)
    {
        EngineHost.Run(seconds);
    }

    /// <summary>Clicks the active Button of that GameObject name; false when there is none.</summary>
    public static bool Press(string buttonName)
    {
        var Button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.enabled && b.interactable && b.name == buttonName);
        if (Button == null)
            return false;
        Button.onClick.Invoke();
        EngineHost.Frame();
        return true;
    }

    public static void Tap(float x, float y)
    {
        var p = Screen(x, y);
        EngineHost.SetPointer(p, true);
        EngineHost.Frame();
        EngineHost.SetPointer(p, false);
        EngineHost.Frame();
    }

    /// <summary>Press at the start, move there in ten steps, release at the end.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Vector3 a = Screen(x1, y1), b = Screen(x2, y2);
        EngineHost.SetPointer(a, true);
        EngineHost.Frame();
        for (int i = 1; i <= 10; i++)
        {
            EngineHost.SetPointer(Vector3.Lerp(a, b, i / 10f), true);
            EngineHost.Frame();
        }
        EngineHost.SetPointer(b, false);
        EngineHost.Frame();
    }

    public static void Key(string keyName)
    {
        EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), keyName, true));
        EngineHost.Frame();
    }

    public static List<string> Buttons()
    {
        return UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.enabled && b.interactable).Select(b => b.name).ToList();
    }

    /// <summary>The active texts with their strings, the toast that is up, then the shown foods on the field: kind number, name and position.</summary>
    public static string Show()
    {
        var Lines = new List<string>();
        foreach (var Text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (Text.enabled && Text.text != "")
                Lines.Add(Text.name + ": " + Text.text);
        foreach (var Tost in UnityEngine.Object.FindObjectsOfType<TostCtrl>())
            Lines.Add("toast: " + Tost.name);
        if (FoodMng.Instance != null && DataMng.Instance != null)
        {
            foreach (var Food in FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()])
            {
                if (!Food.GetComponent<SpriteRenderer>().enabled)
                    continue;
                var Data = Food.GetComponent<FoodCtrl>().Data;
                var p = Food.transform.position;
                Lines.Add(string.Format(CultureInfo.InvariantCulture, "food {0} {1} at {2:0.00} {3:0.00}", Data.ID, DataMng.Instance.FoodData[Data.ID].Name, p.x, p.y));
            }
        }
        return string.Join(Environment.NewLine, Lines);
    }

    public static void Quit()
    {
        Application.Quit();
    }

    /// <summary>A GameObject of that name in the loaded scenes, inactive ones too.</summary>
    public static GameObject Find(string name)
    {
        foreach (var Scene in new[] { "DontDestroyOnLoad", "GameScene", "MiniGameScene", "LoadScene", "FristScene" })
        {
            var s = SceneManager.GetSceneByName(Scene);
            if (!s.IsValid())
                continue;
            foreach (var Root in s.GetRootGameObjects())
                if (Find(Root.transform, name) is Transform t)
                    return t.gameObject;
        }
        return null;
    }

    static Transform Find(Transform t, string name)
    {
        if (t.name == name)
            return t;
        for (int i = 0; i < t.childCount; i++)
            if (Find(t.GetChild(i), name) is Transform c)
                return c;
        return null;
    }

    static Vector3 Screen(float x, float y)
    {
        return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
    }
}
