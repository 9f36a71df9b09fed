/*
 * Registers the four scenes with the engine host and gives the scene builders their shared
 * helpers. Each helper makes a named GameObject, optionally under a parent and inactive, with one
 * component; objects with no parent go into a root list. A build calls Begin to clear that list,
 * creates its objects, then calls Fill, which walks every root's hierarchy and gives each
 * still-empty object field of the game's scripts a blank value. Prefab takes an object out of the
 * root list, so Fill never touches prefabs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the build's scenes, each made in code as its scene file holds it. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    static Sprite mBlank;
    static AudioClip mClip;
    /// <summary>
    /// Parentless objects of the current build; Fill starts from these only.
    /// </summary>
    static List<GameObject> mRoots = new List<GameObject>();

    /// <summary>
    /// Made on first use and shared by every sprite field; Unity's null check also rebuilds it if
    /// the sprite was destroyed.
    /// </summary>
    public static Sprite Blank { get { if (!mBlank) mBlank = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)); return mBlank; } }
    public static AudioClip Clip { get { if (!mClip) mClip = new AudioClip { name = "Blank" }; return mClip; } }

    // Build index 0 FristScene, 1 LoadScene, 2 GameScene, 3 MiniGameScene.
    public static void Register()
    {
        EngineHost.RegisterScene(0, "FristScene", () => Go("FristScene").AddComponent<FristScene>());
        EngineHost.RegisterScene(1, "LoadScene", BuildLoad);
        EngineHost.RegisterScene(2, "GameScene", GameScene.Build);
        EngineHost.RegisterScene(3, "MiniGameScene", MiniGameScene.Build);
    }

    static void BuildLoad()
    {
        var Canvas = Go("Canvas");
        var Loading = Go("Loading", Canvas).AddComponent<LoadingCtrl>();
        Loading.Slid = Add<Slider>("LoadingBar", Canvas);
        Loading.Fade = Img("Fade", Canvas);
        Loading.Fade.color = new Color(0, 0, 0, 0);
    }

    /// <summary>Starts a scene's object list; Fill() gives the placeholders at its end.</summary>
    public static void Begin() { mRoots.Clear(); }

    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // Parenting with worldPositionStays false keeps the new object's local values, and
        // activation is set only after parenting.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        else mRoots.Add(g);
        g.SetActive(active);
        return g;
    }

    public static GameObject Go(string name, GameObject parent, float x, float y, bool active = true)
    {
        var g = Go(name, parent, active);
        // Sets the world position rather than the local one, so a parent's offset does not add to
        // it.
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    public static Image Img(string name, GameObject parent, bool active = true)
    {
        var i = Add<Image>(name, parent, active);
        i.sprite = Blank;
        return i;
    }

    public static SpriteRenderer Spr(string name, GameObject parent, bool active = true)
    {
        var s = Add<SpriteRenderer>(name, parent, active);
        s.sprite = Blank;
        return s;
    }

    public static Text Txt(string name, GameObject parent, bool active = true)
    {
        return Add<Text>(name, parent, active);
    }

    /// <summary>A pressable control: Image and Button whose listeners run in the given order.</summary>
    public static Button Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        var b = Img(name, parent).gameObject.AddComponent<Button>();
        foreach (var c in calls) b.onClick.AddListener(c);
        return b;
    }

    public static GameObject Prefab(GameObject go)
    {
        // Removed from the root list before the engine host takes it, so Fill leaves its scripts
        // alone.
        mRoots.Remove(go);
        return EngineHost.Prefab(go);
    }

    public static Sprite[] Sprites(int n)
    {
        var s = new Sprite[n];
        for (int i = 0; i < n; i++) s[i] = Blank;
        return s;
    }

    /// <summary>
    /// Gives each object field of the scene's game scripts that the scene left unset a blank placeholder:
    /// GameObject and Component fields get a child of that name, Sprite and AudioClip the blank ones; Font stays null.
    /// </summary>
    public static void Fill()
    {
        var Game = typeof(DataMng).Assembly;
        var Scripts = new List<MonoBehaviour>();
        // All scripts are collected before any field is set, so the children Fill creates are not
        // scanned in the same pass.
        foreach (var r in mRoots)
            if (r) Collect(r.transform, Scripts);
        foreach (var m in Scripts)
        {
            // Only scripts from the game's assembly, the one holding DataMng, are filled; Unity's
            // own components such as Button are left alone.
            if (m.GetType().Assembly != Game) continue;
            foreach (var f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Skips private fields without SerializeField and fields already holding a live
                // Unity object; a destroyed object counts as empty and is replaced.
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.GetValue(m) is UnityEngine.Object o && o) continue;
                var t = f.FieldType;
                object v = null;
                if (t == typeof(GameObject)) v = Go(f.Name, m.gameObject);
                else if (t == typeof(Sprite)) v = Blank;
                else if (t == typeof(AudioClip)) v = Clip;
                else if (t == typeof(Transform)) v = Go(f.Name, m.gameObject).transform;
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != Game)
                {
                    var c = Go(f.Name, m.gameObject).AddComponent(t);
                    // A new AudioSource gets the blank clip and a new Image the blank sprite.
                    if (c is AudioSource a) a.clip = Clip;
                    if (c is Image i) i.sprite = Blank;
                    v = c;
                }
                if (v != null) f.SetValue(m, v);
            }
        }
    }

    static void Collect(Transform t, List<MonoBehaviour> L)
    {
        // Depth first, and inactive objects are included, since GetComponents returns their
        // components too.
        foreach (var m in t.gameObject.GetComponents<MonoBehaviour>()) L.Add(m);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), L);
    }
}
