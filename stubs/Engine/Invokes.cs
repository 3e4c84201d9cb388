// Stand-in for Unity's Invoke / InvokeRepeating timer (engine stub): calls a MonoBehaviour's method by name on game time.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float rate;
            public bool cancelled;
        }

        static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float delay, float rate) =>
            entries.Add(new Entry { owner = owner, name = name, due = Time.Current + delay, rate = rate });

        internal static void Cancel(MonoBehaviour owner)
        {
            foreach (Entry e in entries)
                if (e.owner == (object)owner) e.cancelled = true;
        }

        // Each due call runs once a frame; a repeating one is then due rate seconds later.
        internal static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.destroyed) { e.cancelled = true; continue; }
                if (Time.Current < e.due) continue;
                if (e.rate > 0f) e.due += e.rate;
                else if (e.rate == 0f) e.due = Time.Current;
                else e.cancelled = true;
                MethodInfo m = World.FindMethod(e.owner.GetType(), e.name, 0, null);
                if (m == null)
                {
                    e.cancelled = true;
                    HostLog.Write("[log] error: Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                    continue;
                }
                World.Call(e.owner, m, null);
            }
            entries.RemoveAll(e => e.cancelled);
        }

        internal static void Clear() => entries.Clear();
    }
}
