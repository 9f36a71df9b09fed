// Stand-in for DOTween (DG.Tweening): the shortcut tweens the game calls, advanced each frame by Time.deltaTime with
// DOTween's default OutQuad ease; not the real library.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public delegate void TweenCallback();

// Start value taken when made; the end value is set after the duration, then OnComplete runs. A tween whose
// target was destroyed is dropped silently; inactive targets keep tweening.
public class Tween
{
    internal UnityEngine.Object target;
    internal float duration, elapsed;
    internal Action<float> set;
    internal TweenCallback complete;
    internal bool alive = true;

    internal static void Step(float dt)
    {
        var L = Engine.tweens;
        for (int i = 0, n = L.Count; i < n; i++)
        {
            var w = L[i];
            if (!w.alive) continue;
            if (!w.target) { w.alive = false; continue; }
            w.elapsed += dt;
            bool end = w.elapsed >= w.duration - 1e-5f;
            try { w.set(end ? 1 : w.elapsed / w.duration); if (end) { w.alive = false; w.complete?.Invoke(); } }
            catch (Exception x) { w.alive = false; Debug.LogException(x); }
        }
        L.RemoveAll(w => !w.alive);
    }
}

/// <summary>
/// Tweener adds nothing to Tween in this stub, unlike DOTween, whose Tweener also offers
/// ChangeStartValue, ChangeEndValue and ChangeValues.
/// </summary>
public class Tweener : Tween { }

public static class TweenExtensions
{
    // Safe on null; stops without completing unless complete is true.
    public static void Kill(this Tween t, bool complete = false)
    {
        if (t == null || !t.alive) return;
        t.alive = false;
        if (complete) { t.set(1); t.complete?.Invoke(); }
    }
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.complete = action; return t; }
}

public static class ShortcutExtensions
{
    static float E(float k) => k * (2 - k);
    static float S(float f, bool snap) => snap ? (float)Math.Round(f) : f;
    static Vector3 S(Vector3 v, bool snap) => new Vector3(S(v.x, snap), S(v.y, snap), S(v.z, snap));
    static Tweener Make(UnityEngine.Object target, float duration, Action<float> set)
    {
        var w = new Tweener { target = target, duration = duration, set = set };
        Engine.tweens.Add(w);
        return w;
    }

    public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
    {
        var s = t.position;
        return Make(t, duration, k => t.position = S(Vector3.LerpUnclamped(s, endValue, E(k)), snapping));
    }
    public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, 1, endValue, duration, snapping);
    public static Tweener DOMoveZ(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, 2, endValue, duration, snapping);
    static Tweener Axis(Transform t, int a, float end, float duration, bool snapping)
    {
        var p0 = t.position;
        float s = a == 0 ? p0.x : a == 1 ? p0.y : p0.z;
        return Make(t, duration, k =>
        {
            var p = t.position;
            float v = S(s + (end - s) * E(k), snapping);
            if (a == 0) p.x = v; else if (a == 1) p.y = v; else p.z = v;
            t.position = p;
        });
    }
    // x and z eased to the end; y goes in numJumps arcs of jumpPower height.
    public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
    {
        var s = t.position;
        return Make(t, duration, k =>
        {
            float u = k * numJumps % 1f, e = E(k);
            t.position = S(new Vector3(s.x + (endValue.x - s.x) * e, s.y + (endValue.y - s.y) * k + 4 * jumpPower * u * (1 - u), s.z + (endValue.z - s.z) * e), snapping);
        });
    }
    public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
    {
        var s = t.localScale;
        return Make(t, duration, k => t.localScale = Vector3.LerpUnclamped(s, endValue, E(k)));
    }
    public static Tweener DOFade(this Graphic g, float endValue, float duration)
    {
        float s = g.color.a;
        return Make(g, duration, k => { var c = g.color; c.a = s + (endValue - s) * E(k); g.color = c; });
    }
    public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
    {
        float s = r.color.a;
        return Make(r, duration, k => { var c = r.color; c.a = s + (endValue - s) * E(k); r.color = c; });
    }
}
