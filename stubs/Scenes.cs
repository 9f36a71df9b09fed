// Stand-in for UnityEngine.SceneManagement: scenes registered by EngineHost and built in code; a load goes 0 -> 0.9 ->
// activation at the end of a frame; not the real engine.
using System.Linq;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

public struct Scene
{
    internal readonly SceneData d;
    internal Scene(SceneData d) { this.d = d; }
    public string name => d?.name;
    public bool isLoaded => d != null && d.loaded;
    public bool IsValid() => d != null;
    public GameObject[] GetRootGameObjects() { var s = d; return Engine.objects.Where(g => !g.dead && g.sc == s && g.transform.par is null).ToArray(); }
}

public static class SceneManager
{
    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(Engine.regs.Find(r => r.index == sceneBuildIndex), mode);
    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(Engine.regs.Find(r => r.name == sceneName), mode);
    static AsyncOperation Queue(SceneReg r, LoadSceneMode mode)
    {
        if (r == null) { Debug.LogError("Scene couldn't be loaded because it has not been added to the build settings"); return null; }
        var op = new AsyncOperation { reg = r, mode = mode };
        Engine.ops.Add(op);
        return op;
    }
    // Null for a scene that is not loaded; its objects are destroyed at the end of the frame.
    public static AsyncOperation UnloadSceneAsync(string sceneName)
    {
        var d = Engine.loaded.Find(s => s.name == sceneName && s != Engine.ddol);
        if (d == null) return null;
        var op = new AsyncOperation { unload = d };
        Engine.ops.Add(op);
        return op;
    }
    public static bool SetActiveScene(Scene scene)
    {
        if (!scene.isLoaded || scene.d == Engine.ddol) return false;
        Engine.active = scene.d;
        return true;
    }
    public static Scene GetSceneByName(string name) => new Scene(Engine.loaded.Find(s => s.name == name));
    public static Scene GetActiveScene() => new Scene(Engine.active);

    // In order; a load held by allowSceneActivation = false holds the ones behind it, as in Unity.
    internal static void Step()
    {
        while (Engine.ops.Count > 0)
        {
            var op = Engine.ops[0];
            if (op.unload != null) Unload(op.unload);
            else
            {
                op.progress = 0.9f;
                if (!op.allowSceneActivation) return;
                Activate(op.reg, op.mode);
            }
            op.progress = 1; op.isDone = true;
            Engine.ops.RemoveAt(0);
        }
    }
    // Builds the scene with no messages, then wakes its active objects in creation order.
    internal static void Activate(SceneReg r, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single) foreach (var s in Engine.loaded.ToArray()) if (s != Engine.ddol) Unload(s);
        var d = new SceneData { name = r.name, index = r.index, loaded = true };
        Engine.loaded.Add(d);
        if (mode == LoadSceneMode.Single || Engine.active == null) Engine.active = d;
        Engine.building = d;
        r.build();
        Engine.building = null;
        var L = Engine.objects;
        for (int i = 0, n = L.Count; i < n; i++) if (L[i].sc == d && !L[i].dead && L[i].activeInHierarchy) foreach (var c in L[i].comps.ToArray()) (c as MonoBehaviour)?.Wake();
    }
    static void Unload(SceneData s)
    {
        if (!s.loaded) return;
        s.loaded = false;
        Engine.loaded.Remove(s);
        if (Engine.active == s) Engine.active = Engine.loaded.Find(x => x != Engine.ddol);
        foreach (var g in Engine.objects.ToArray()) if (g.sc == s && !g.dead && g.transform.par is null) g.Kill();
    }
}
