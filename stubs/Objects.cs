// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform and the
// inspector attributes: Unity's message order and Instantiate's copy rules; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute { internal readonly Type[] types; public RequireComponent(Type a, Type b = null) { types = new[] { a, b }; } }

public class Object
{
    [NonSerialized] internal bool dead;
    [NonSerialized] string nm;
    public virtual string name { get => nm; set => nm = value; }
    public static implicit operator bool(Object o) => o is not null && !o.dead;
    public static bool operator ==(Object a, Object b) { bool x = !a, y = !b; return x || y ? x && y : ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
    public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

    /// <summary>
    /// Takes effect at once here, running OnDisable and OnDestroy and making the object compare
    /// equal to null immediately; Unity delays Destroy until after the current frame's updates, and
    /// only DestroyImmediate acts at once.
    /// </summary>
    public static void Destroy(Object o)
    {
        if (!o) return;
        if (o is GameObject g) g.Kill();
        else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
        else if (o is Component c) c.Kill();
        else o.dead = true;
    }
    public static void DestroyImmediate(Object o) => Destroy(o);
    public static void DontDestroyOnLoad(Object o)
    {
        if (Engine.ddol == null) Engine.loaded.Add(Engine.ddol = new SceneData { name = "DontDestroyOnLoad", index = -1, loaded = true });
        (o as GameObject ?? ((Component)o).go).transform.root.go.SetScene(Engine.ddol);
    }

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
    // Clones the whole hierarchy into the active scene (or the parent's), keeping local values under parent.
    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        var src = original as GameObject ?? (original as Component)?.go;
        if (src is null) return (T)original.MemberwiseClone();
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var g = Clone.Tree(src, map);
        foreach (var kv in map) if (kv.Key is Component c) Clone.Fields(c, kv.Value, map);
        g.name = src.name + "(Clone)";
        if (parent is not null) { g.transform.par = parent; parent.kids.Add(g.transform); g.SetScene(parent.go.sc); }
        g.Wake();
        return (T)map[original];
    }

    public static Object FindObjectOfType(Type t) => Found(t).FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Found(typeof(T)).Cast<T>().ToArray();
    static IEnumerable<Object> Found(Type t)
    {
        var L = Engine.objects;
        for (int i = 0; i < L.Count; i++)
        {
            var g = L[i];
            if (!g.Live || !g.activeInHierarchy) continue;
            if (t.IsInstanceOfType(g)) yield return g;
            foreach (var c in g.comps) if (t.IsInstanceOfType(c)) yield return c;
        }
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new();
    internal SceneData sc;
    internal bool act = true;
    public string tag = "Untagged";
    public Transform transform { get; private set; }

    public GameObject(string name = "New Game Object", params Type[] components)
    {
        this.name = name; sc = Engine.Target; Engine.objects.Add(this);
        Attach(transform = new Transform());
        foreach (var t in components) AddComponent(t);
    }
    public GameObject gameObject => this;
    public bool activeSelf => act;
    public bool activeInHierarchy => act && (transform.par is null || transform.par.go.activeInHierarchy);
    internal bool Live => sc != null && sc != Engine.building && !dead;

    public void SetActive(bool v)
    {
        if (act == v) return;
        bool was = activeInHierarchy; act = v;
        if (was != activeInHierarchy) Changed(!was);
    }
    internal void Changed(bool now) { if (!Live) return; if (now) Wake(); else Sleep(); }
    internal void Wake()
    {
        if (!activeInHierarchy) return;
        foreach (var c in comps.ToArray()) (c as MonoBehaviour)?.Wake();
        foreach (var k in transform.kids.ToArray()) k.go.Wake();
    }
    internal void Sleep()
    {
        foreach (var c in comps.ToArray()) (c as MonoBehaviour)?.Sleep();
        foreach (var k in transform.kids.ToArray()) if (k.go.act) k.go.Sleep();
    }
    internal void SetScene(SceneData s)
    {
        sc = s;
        foreach (var c in comps) if (s == null && c is MonoBehaviour b) b.on = false;
        foreach (var k in transform.kids) k.go.SetScene(s);
    }
    internal void Kill()
    {
        if (dead) return;
        bool live = Live;
        if (live && activeInHierarchy) Sleep();
        Bury(live);
        transform.par?.kids.RemoveAll(k => ReferenceEquals(k, transform));
    }
    void Bury(bool live)
    {
        foreach (var c in comps.ToArray())
        {
            if (c is MonoBehaviour b) { b.StopAllCoroutines(); if (live && b.awoken) Msgs.Call(b, "OnDestroy"); }
            c.dead = true;
        }
        foreach (var k in transform.kids.ToArray()) k.go.Bury(live);
        dead = true;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type t)
    {
        foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (var q in r.types) if (q != null && GetComponent(q) is null) AddComponent(q);
        if (t == typeof(RectTransform)) return UseRect();
        var c = (Component)Activator.CreateInstance(t);
        Attach(c);
        (c as MonoBehaviour)?.Wake();
        return c;
    }
    internal void Attach(Component c) { c.go = this; comps.Add(c); c.Added(); }
    // Swaps the plain Transform for a RectTransform that takes over its values, parent and children.
    internal RectTransform UseRect()
    {
        if (transform is RectTransform rt) return rt;
        var o = transform;
        var r = new RectTransform { go = this, lp = o.lp, ls = o.ls, lr = o.lr, par = o.par, kids = o.kids };
        if (o.par is not null) o.par.kids[o.par.kids.IndexOf(o)] = r;
        foreach (var k in r.kids) k.par = r;
        comps[comps.IndexOf(o)] = r;
        transform = r;
        return r;
    }
    public T GetComponent<T>() { foreach (var c in comps) if (c is T x) return x; return default; }
    public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
    public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
    // Calls the named method on each MonoBehaviour here (none when the object is inactive).
    public void SendMessage(string methodName, object value = null)
    {
        if (!activeInHierarchy) return;
        bool any = false;
        foreach (var c in comps.ToArray()) if (c is MonoBehaviour b && !b.dead) any |= Msgs.Call(b, methodName, value);
        if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
}

public class Component : Object
{
    [NonSerialized] internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }
    /// <summary>
    /// An undefined tag simply compares unequal in this stub, whereas Unity logs an error for a tag
    /// that is not defined.
    /// </summary>
    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    internal virtual void Added() { }
    internal void Kill()
    {
        if (this is MonoBehaviour b) { b.Sleep(); if (b.awoken && go.Live) Msgs.Call(b, "OnDestroy"); }
        go.comps.RemoveAll(x => ReferenceEquals(x, this));
        dead = true;
    }
}

public class Behaviour : Component
{
    bool en = true;
    public bool enabled
    {
        get => en;
        set
        {
            if (en == value) return;
            en = value;
            if (this is MonoBehaviour b) { if (value) b.Wake(); else if (b.on) { b.on = false; Msgs.Call(b, "OnDisable"); } }
        }
    }
}

public class MonoBehaviour : Behaviour
{
    // awoken: Awake ran; on: OnEnable ran and OnDisable has not; started: Start ran.
    [NonSerialized] internal bool awoken, on, started;
    [NonSerialized] internal List<Coroutine> cos = new();
    [NonSerialized] internal Action update, fixedUpdate, lateUpdate;
    internal override void Added()
    {
        Engine.behaviours.Add(this);
        update = Bind("Update"); fixedUpdate = Bind("FixedUpdate"); lateUpdate = Bind("LateUpdate");
    }
    Action Bind(string n) => (Action)Msgs.Find(GetType(), n)?.CreateDelegate(typeof(Action), this);
    internal void Wake()
    {
        if (dead || !go.Live || !go.activeInHierarchy) return;
        if (!awoken) { awoken = true; Msgs.Call(this, "Awake"); }
        if (enabled && !on && !dead && go.activeInHierarchy) { on = true; Msgs.Call(this, "OnEnable"); }
    }
    internal void Sleep()
    {
        if (on) { on = false; Msgs.Call(this, "OnDisable"); }
        StopAllCoroutines();
    }

    // Runs to the first yield at once; on an inactive object it logs an error and returns null.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (!go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = this, root = routine };
        c.st.Push(routine); cos.Add(c); Engine.cos.Add(c);
        c.Step();
        return c;
    }
    public void StopCoroutine(IEnumerator routine) { foreach (var c in cos.ToArray()) if (ReferenceEquals(c.root, routine)) c.Stop(); }
    public void StopAllCoroutines() { foreach (var c in cos.ToArray()) c.Stop(); }
}

// World position = parent.position + Scale(parent.lossyScale, localPosition); rotation is not part of the hierarchy math.
public class Transform : Component
{
    internal Vector3 lp, ls = Vector3.one;
    internal Quaternion lr = Quaternion.identity;
    [NonSerialized] internal Transform par;
    [NonSerialized] internal List<Transform> kids = new();
    public Vector3 localPosition { get => lp; set => lp = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Quaternion rotation { get => lr; set => lr = value; }
    public Vector3 eulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
    public Vector3 lossyScale => par is null ? ls : Vector3.Scale(par.lossyScale, ls);
    public Vector3 position
    {
        get => par is null ? lp : par.position + Vector3.Scale(par.lossyScale, lp);
        set => lp = par is null ? value : Div(value - par.position, par.lossyScale);
    }
    static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
    public Transform parent { get => par; set => SetParent(value); }
    public Transform root => par is null ? this : par.root;
    public int childCount => kids.Count;
    public Transform GetChild(int index) => kids[index];
    /// <summary>
    /// Moves along world axes in this stub, whereas Unity's Translate(Vector3) uses Space.Self, so
    /// a rotated object moves along its own axes.
    /// </summary>
    public void Translate(Vector3 translation) => position += translation;
    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        Vector3 wp = position, ws = lossyScale;
        bool was = go.activeInHierarchy;
        par?.kids.RemoveAll(k => ReferenceEquals(k, this));
        par = p;
        if (p is not null) { p.kids.Add(this); go.SetScene(p.go.sc); }
        if (worldPositionStays) { position = wp; ls = p is null ? ws : Div(ws, p.lossyScale); }
        if (was != go.activeInHierarchy) go.Changed(!was);
    }
}

// UI components add one in place of the plain Transform (see GameObject.UseRect).
public class RectTransform : Transform
{
    public Vector2 sizeDelta = new Vector2(100, 100);
}

static class Msgs
{
    static readonly Dictionary<(Type, string), MethodInfo> cache = new();
    internal static MethodInfo Find(Type t, string n)
    {
        if (cache.TryGetValue((t, n), out var m)) return m;
        for (var k = t; m == null && k != typeof(MonoBehaviour); k = k.BaseType)
            m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == n && x.GetParameters().Length <= 1);
        return cache[(t, n)] = m;
    }
    internal static bool Call(MonoBehaviour b, string n, object a = null)
    {
        var m = Find(b.GetType(), n);
        if (m != null) Run(b, m, a);
        return m != null;
    }
    // As in Unity, an exception in a message is logged and the frame goes on; an IEnumerator result starts a coroutine.
    internal static void Run(MonoBehaviour b, MethodInfo m, object a = null)
    {
        try { if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { a }) is IEnumerator e) b.StartCoroutine(e); }
        catch (TargetInvocationException x) { Debug.LogException(x.InnerException); }
    }
}

// Instantiate's copy: public and [SerializeField] fields of serializable types, serializable classes, arrays and
// Lists by value, references into the cloned hierarchy pointed at the clones.
static class Clone
{
    static readonly Dictionary<Type, FieldInfo[]> cache = new();
    static readonly Assembly Stubs = typeof(Object).Assembly;

    internal static GameObject Tree(GameObject s, Dictionary<object, object> map)
    {
        var g = new GameObject(s.name) { tag = s.tag, act = s.act };
        if (s.transform is RectTransform) g.UseRect();
        map[s] = g; map[s.transform] = g.transform;
        foreach (var c in s.comps) if (!(c is Transform)) { var n = (Component)Activator.CreateInstance(c.GetType()); g.Attach(n); map[c] = n; }
        foreach (var k in s.transform.kids) { var t = Tree(k.go, map).transform; t.par = g.transform; g.transform.kids.Add(t); }
        return g;
    }
    internal static void Fields(object s, object d, Dictionary<object, object> map) { foreach (var f in Of(s.GetType())) f.SetValue(d, Copy(f.GetValue(s), map)); }

    static FieldInfo[] Of(Type t)
    {
        if (cache.TryGetValue(t, out var r)) return r;
        var l = new List<FieldInfo>();
        for (var k = t; k != null && k != typeof(Object) && k != typeof(object); k = k.BaseType)
            foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute)) && (k.Assembly == Stubs || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Ser(f.FieldType))) l.Add(f);
        return cache[t] = l.ToArray();
    }
    static bool Ser(Type t) => t.IsArray ? t.GetArrayRank() == 1 && Leaf(t.GetElementType())
        : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Leaf(t.GetGenericArguments()[0]) : Leaf(t);
    static bool Leaf(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType && t.Assembly == Stubs
        || !t.IsGenericType && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

    static object Copy(object v, Dictionary<object, object> map)
    {
        switch (v)
        {
            // A null field stays null in the clone, whereas Unity's serializer gives a null field
            // of a serializable class or List a new default instance.
            case null: return null;
            case Object o: return map.TryGetValue(o, out var m) ? m : o;
            case string _: return v;
            case Array a:
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
                return r;
            case IList l when v.GetType().IsGenericType:
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Copy(x, map));
                return n;
        }
        var t = v.GetType();
        if (t.IsPrimitive || t.IsEnum || t.Assembly == Stubs || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
        var c = Activator.CreateInstance(t, true);
        Fields(v, c, map);
        return c;
    }
}
