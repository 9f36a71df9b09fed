// Stand-in for UnityEngine's 2D physics: box colliders, bodies that fall and come to rest on the collider below,
// trigger and collision messages, OverlapPoint; not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum RigidbodyType2D { Dynamic, Kinematic }

public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;
    public Rigidbody2D attachedRigidbody { get { for (var t = transform; t is not null; t = t.par) if (t.GetComponent<Rigidbody2D>() is Rigidbody2D r) return r; return null; } }
    public virtual Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.zero);
    public bool OverlapPoint(Vector2 point) => bounds.Contains(point);
    internal bool On => enabled && !dead && go.Live && go.activeInHierarchy;
    internal override void Added() => Engine.colliders.Add(this);
}

// World box: size times the absolute lossyScale, centred at position + offset.
public class BoxCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    /// <summary>
    /// Rotation is ignored here, unlike Unity, whose bounds enclose the rotated box.
    /// </summary>
    public override Bounds bounds { get { var s = transform.lossyScale; return new Bounds(transform.position + (Vector3)offset, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0)); } }
}

public class Rigidbody2D : Component
{
    public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
    public float gravityScale = 1;
    public Vector2 velocity;
    public bool simulated = true;
    [NonSerialized] internal Collider2D rest;
    internal override void Added() => Engine.bodies.Add(this);
}

public class Collision2D
{
    public Collider2D collider { get; internal set; }
    public Transform transform => collider.transform;
}

public static class Physics2D
{
    public static Collider2D OverlapPoint(Vector2 point) => Engine.colliders.Find(c => c.On && c.OverlapPoint(point));

    // One 0.02 s step: Dynamic bodies fall and land, then every overlapping pair with a trigger gets OnTriggerStay2D.
    internal static void Step()
    {
        var C = Engine.colliders.FindAll(c => c.On);
        foreach (var rb in Engine.bodies.ToArray())
        {
            // Kinematic bodies, and Dynamic ones with gravityScale 0, are never moved here, even
            // with a velocity, unlike Unity, which moves both by their velocity.
            if (rb.dead || !rb.go.Live || !rb.go.activeInHierarchy || !rb.simulated || rb.bodyType != RigidbodyType2D.Dynamic || rb.gravityScale == 0) continue;
            var me = rb.GetComponent<Collider2D>();
            if (me == null || !me.On) continue;
            var b = me.bounds;
            if (rb.rest is not null)
            {
                if (rb.rest.On && Math.Abs(rb.rest.bounds.max.y - b.min.y) < 1e-3f && Across(rb.rest.bounds, b)) { rb.velocity = Vector2.zero; continue; }
                // No OnCollisionExit2D is sent when a body leaves the collider it rested on,
                // unlike Unity.
                Engine.contacts.Remove((me, rb.rest));
                rb.rest = null;
            }
            rb.velocity -= new Vector2(0, 9.81f * rb.gravityScale * 0.02f);
            float dy = rb.velocity.y * 0.02f, top = float.MinValue;
            Collider2D hit = null;
            foreach (var o in C)
            {
                if (o == me || o.isTrigger || !o.On || o.attachedRigidbody == rb) continue;
                var ob = o.bounds;
                if (ob.max.y <= b.min.y + 1e-4f && ob.max.y >= b.min.y + dy && ob.max.y > top && Across(ob, b)) { hit = o; top = ob.max.y; }
            }
            var p = rb.transform.position;
            rb.transform.position = new Vector3(p.x + rb.velocity.x * 0.02f, p.y + (hit == null ? dy : top - b.min.y), p.z);
            if (hit == null) continue;
            rb.velocity = Vector2.zero;
            rb.rest = hit;
            if (Engine.contacts.Add((me, hit)))
            {
                Send(me, "OnCollisionEnter2D", new Collision2D { collider = hit });
                Send(hit, "OnCollisionEnter2D", new Collision2D { collider = me });
            }
        }
        Engine.contacts.RemoveWhere(k => !k.Item1 || !k.Item2);
        var now = new HashSet<(Collider2D, Collider2D)>();
        var q = C.ConvertAll(c => { var e = c.bounds; return (x0: e.min.x, x1: e.max.x, y0: e.min.y, y1: e.max.y); });
        for (int t = 0; t < C.Count; t++)
        {
            if (!C[t].isTrigger) continue;
            for (int j = 0; j < C.Count; j++)
            {
                if (j == t || C[j].isTrigger && j < t) continue;
                int i0 = Math.Min(t, j), j0 = Math.Max(t, j);
                Collider2D a = C[i0], b = C[j0];
                // A pair gets trigger messages here with no Rigidbody2D on either collider, unlike
                // Unity, which needs one on at least one side.
                if (!Overlap(q[i0].x0, q[i0].x1, q[j0].x0, q[j0].x1) || !Overlap(q[i0].y0, q[i0].y1, q[j0].y0, q[j0].y1) || !a.On || !b.On) continue;
                now.Add((a, b));
                if (!Engine.triggers.Contains((a, b))) { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); }
                Send(a, "OnTriggerStay2D", b); Send(b, "OnTriggerStay2D", a);
            }
        }
        // No OnTriggerExit2D is sent when a pair stops overlapping, unlike Unity.
        Engine.triggers = now;
    }
    static bool Overlap(float a0, float a1, float b0, float b1) => a0 < b1 && b0 < a1;
    static bool Across(Bounds a, Bounds b) => Overlap(a.min.x, a.max.x, b.min.x, b.max.x);
    // To every MonoBehaviour on the receiver's object (disabled ones too, as in Unity) while it stays active.
    static void Send(Collider2D to, string n, object arg)
    {
        var L = to.go.comps;
        for (int i = 0; i < L.Count; i++) if (L[i] is MonoBehaviour m && !m.dead && to.go.activeInHierarchy) Msgs.Call(m, n, arg);
    }
}
