// Stand-in for Unity's Coroutine and yield instructions (engine stub): what a coroutine waits on, and the runner that resumes it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Waits while keepWaiting is true, checked once a frame.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal int wakeFrame;
        internal double wakeTime;
        internal Coroutine waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            stack.Push(root);
        }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static int endOfFramePassed;

        // Runs at once up to its first yield.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in running) if (which(c)) c.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { co.done = true; World.Report(e); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                WaitOn(co, y);
                return;
            }
        }

        // Nothing resumes in the frame it yielded in, except at that frame's end.
        static void WaitOn(Coroutine co, object y)
        {
            co.wakeFrame = Time.frameCount + 1;
            co.wakeTime = 0;
            co.waitOn = y as Coroutine;
            co.atEndOfFrame = y is WaitForEndOfFrame;
            if (y is WaitForSeconds w) co.wakeTime = Time.Current + w.seconds;
            if (co.atEndOfFrame && endOfFramePassed < Time.frameCount) co.wakeFrame = Time.frameCount;
        }

        static bool Alive(Coroutine co) =>
            !co.owner.destroyed && co.owner.gameObject != null && co.owner.gameObject.activeInHierarchy;

        // After Update: those waiting on null, on seconds of game time, on another coroutine or a custom instruction.
        internal static void RunFrame()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done || co.atEndOfFrame) continue;
                if (!Alive(co)) { co.done = true; continue; }
                if (Time.frameCount < co.wakeFrame || Time.Current < co.wakeTime) continue;
                if (co.waitOn != null && !co.waitOn.done) continue;
                Advance(co);
            }
            running.RemoveAll(c => c.done);
        }

        internal static void RunEndOfFrame()
        {
            endOfFramePassed = Time.frameCount;
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done || !co.atEndOfFrame || Time.frameCount < co.wakeFrame) continue;
                if (!Alive(co)) { co.done = true; continue; }
                co.atEndOfFrame = false;
                Advance(co);
            }
            running.RemoveAll(c => c.done);
        }

        internal static void Clear()
        {
            foreach (Coroutine c in running) c.done = true;
            running.Clear();
            endOfFramePassed = 0;
        }
    }
}
