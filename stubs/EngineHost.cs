// Stand-in for the Unity player loop: EngineHost resets the world, registers scenes built in code, runs frames in Unity's
// order and feeds input; Engine holds the world's state; not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine;

static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<MonoBehaviour> behaviours = new();
    internal static List<Coroutine> cos = new();
    internal static List<DG.Tweening.Tween> tweens = new();
    internal static List<Animator> animators = new();
    internal static List<Collider2D> colliders = new();
    internal static List<Rigidbody2D> bodies = new();
    internal static List<Camera> cameras = new();
    internal static List<SceneReg> regs = new();
    internal static List<SceneData> loaded = new();
    internal static List<AsyncOperation> ops = new();
    internal static HashSet<(Collider2D, Collider2D)> contacts = new(), triggers = new();
    internal static List<string> log = new();
    internal static SceneData active, ddol, building;
    internal static SceneData Target => building ?? active;
    internal static int frame, steps;
    internal static double now;
}

public static class EngineHost
{
    // A fresh empty world (an empty untitled scene is active); every old object is destroyed without messages.
    public static void Reset(string persistentDataPath, int seed = 1)
    {
        foreach (var g in Engine.objects) { foreach (var c in g.comps) c.dead = true; g.dead = true; }
        Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.cos.Clear(); Engine.tweens.Clear(); Engine.animators.Clear();
        Engine.colliders.Clear(); Engine.bodies.Clear(); Engine.cameras.Clear();
        Engine.regs.Clear(); Engine.loaded.Clear(); Engine.ops.Clear(); Engine.contacts.Clear(); Engine.triggers.Clear(); Engine.log.Clear();
        Engine.ddol = Engine.building = null;
        Engine.loaded.Add(Engine.active = new SceneData { name = "Untitled", index = -1, loaded = true });
        Engine.frame = Engine.steps = 0; Engine.now = 0; Time.deltaTime = 1 / 60f;
        Input.Reset();
        Screen.SetResolution(720, 1280, false);
        Application.persistentDataPath = persistentDataPath;
        Application.dataPath = persistentDataPath + "/Data";
        Application.targetFrameRate = -1;
        Advertisements.Advertisement.isInitialized = false;
        PlayerPrefs.Load(persistentDataPath);
        Random.InitState(seed);
        QuitRequested = false;
    }

    public static void RegisterScene(int buildIndex, string name, Action build) => Engine.regs.Add(new SceneReg { index = buildIndex, name = name, build = build });

    // Takes go and its children out of every scene: no messages, not found; Instantiate clones it into the active scene.
    // Make it inside a scene's build() or while inactive, since a runtime object is woken at AddComponent.
    public static GameObject Prefab(GameObject go)
    {
        go.SetScene(null);
        return go;
    }

    // Loads build index 0 (single) at once: built, then woken; Start comes with the first Frame.
    public static void LoadFirstScene() => SceneManager.Activate(Engine.regs.Find(r => r.index == 0), LoadSceneMode.Single);

    // One frame of 1/60 s: input, Start, fixed steps (FixedUpdate, physics, WaitForFixedUpdate), Update,
    // yield null / WaitForSeconds, tweens, animators, LateUpdate, WaitForEndOfFrame, scene operations.
    public static void Frame()
    {
        Engine.frame++;
        Engine.now = Engine.frame / 60.0;
        Time.deltaTime = 1 / 60f;
        Input.Next();
        var B = Engine.behaviours;
        for (int i = 0; i < B.Count; i++) if (B[i].on && !B[i].started && !B[i].dead) { B[i].started = true; Msgs.Call(B[i], "Start"); }
        while ((Engine.steps + 1) * 0.02 <= Engine.now + 1e-9)
        {
            Engine.steps++;
            Time.deltaTime = 0.02f;
            Each(b => b.fixedUpdate);
            Physics2D.Step();
            Coroutine.Resume(Coroutine.Fixed);
            Time.deltaTime = 1 / 60f;
        }
        Each(b => b.update);
        Coroutine.Resume(Coroutine.Frame);
        DG.Tweening.Tween.Step(Time.deltaTime);
        foreach (var a in Engine.animators.ToArray()) a.Tick(Time.deltaTime);
        Each(b => b.lateUpdate);
        Coroutine.Resume(Coroutine.EndOfFrame);
        SceneManager.Step();
        Engine.objects.RemoveAll(g => g.dead); B.RemoveAll(b => b.dead); Engine.cos.RemoveAll(c => c.done); Engine.animators.RemoveAll(a => a.dead);
        Engine.colliders.RemoveAll(c => c.dead); Engine.bodies.RemoveAll(r => r.dead); Engine.cameras.RemoveAll(c => c.dead);
    }
    static void Each(Func<MonoBehaviour, Action> f)
    {
        var B = Engine.behaviours;
        for (int i = 0, n = B.Count; i < n; i++)
        {
            var b = B[i]; var m = f(b);
            if (m != null && b.on && b.started && !b.dead) try { m(); } catch (Exception x) { Debug.LogException(x); }
        }
    }

    public static void Run(float seconds) { for (int n = (int)Math.Ceiling(seconds * 60 - 1e-4); n > 0; n--) Frame(); }

    // Mouse button 0 and Input.mousePosition from the next frame on; a press or release sets that frame's edge.
    public static void SetPointer(Vector3 screenPosition, bool held) => Input.Set(screenPosition, held);
    public static void PressKey(KeyCode key) => Input.nextKeys.Add(key);
    public static bool QuitRequested { get; internal set; }
    public static List<string> Log => Engine.log;
}

class SceneData { internal string name; internal int index; internal bool loaded; }
class SceneReg { internal int index; internal string name; internal Action build; }
