// Stand-in for UnityEngine's coroutines and yield instructions (null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// nested IEnumerator, Coroutine, AsyncOperation); not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal readonly float s; public WaitForSeconds(float seconds) { s = seconds; } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForFixedUpdate : YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal const int Frame = 0, EndOfFrame = 1, Fixed = 2, Other = 3;
    internal MonoBehaviour owner;
    internal IEnumerator root;
    internal readonly Stack<IEnumerator> st = new();
    internal readonly List<Coroutine> waiters = new();
    internal int wait, frame;
    internal double at;
    internal AsyncOperation op;
    internal bool done;

    // Runs until the next yield that waits; a nested IEnumerator runs inside and its parent goes on when it ends.
    internal void Step()
    {
        while (true)
        {
            var e = st.Peek();
            bool more;
            try { more = e.MoveNext(); }
            catch (Exception x) { Debug.LogException(x); End(); return; }
            if (done) return;
            if (!more) { st.Pop(); if (st.Count == 0) { End(); return; } continue; }
            wait = Frame; frame = Engine.frame; at = double.MinValue; op = null;
            switch (e.Current)
            {
                case IEnumerator sub: st.Push(sub); continue;
                case Coroutine c: if (c.done) continue; wait = Other; c.waiters.Add(this); return;
                case AsyncOperation a: if (a.isDone) continue; op = a; return;
                case WaitForSeconds w: at = Engine.now + w.s; return;
                case WaitForEndOfFrame _: wait = EndOfFrame; return;
                case WaitForFixedUpdate _: wait = Fixed; return;
                default: return;
            }
        }
    }
    internal void Stop() { done = true; owner.cos.Remove(this); }
    void End() { Stop(); foreach (var w in waiters) if (!w.done) w.Step(); }

    // Resumes the coroutines that were waiting on this kind of point before it came.
    internal static void Resume(int kind)
    {
        var L = Engine.cos;
        for (int i = 0, n = L.Count; i < n; i++)
        {
            var c = L[i];
            if (c.done || c.wait != kind) continue;
            if (kind == Frame && (c.frame >= Engine.frame || Engine.now < c.at - 1e-6 || c.op != null && !c.op.isDone)) continue;
            c.Step();
        }
    }
}

/// <summary>
/// This stub has no completed event or priority, both of which Unity's AsyncOperation provides.
/// </summary>
public class AsyncOperation : YieldInstruction
{
    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
    internal SceneReg reg;
    internal LoadSceneMode mode;
    internal SceneData unload;
}
