// Stand-in for Unity's scene bookkeeping (engine stub): live objects, lifecycle calls by reflection, activation and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<(Object obj, double due)> timedDestroy = new List<(Object, double)>();

        internal sealed class Life
        {
            public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationPause;
        }

        static readonly Dictionary<Type, Life> lives = new Dictionary<Type, Life>();
        static readonly Dictionary<(Type, string), MethodInfo[]> named = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static object Create(Type t)
        {
            ConstructorInfo c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return c != null ? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // Methods of that name on the type and its bases (any access), most derived first.
        static MethodInfo[] Named(Type type, string name)
        {
            if (named.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name) list.Add(m);
            return named[(type, name)] = list.ToArray();
        }

        // With argCount 1, the one-parameter method that can take value.
        internal static MethodInfo FindMethod(Type type, string name, int argCount, object value)
        {
            foreach (MethodInfo m in Named(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != argCount || m.IsGenericMethodDefinition) continue;
                if (argCount == 0 || Fits(value, ps[0].ParameterType)) return m;
            }
            return null;
        }

        static bool Fits(object v, Type t) =>
            v == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null
                      : t.IsInstanceOfType(v) || (v is IConvertible && !(v is string) && t.IsPrimitive);

        internal static object Fit(object v, Type t) =>
            v == null || t.IsInstanceOfType(v) ? v : Convert.ChangeType(v, t);

        static Life LifeOf(MonoBehaviour mb)
        {
            if (mb.life != null) return mb.life;
            Type t = mb.GetType();
            if (!lives.TryGetValue(t, out Life l))
            {
                l = new Life
                {
                    Awake = FindMethod(t, "Awake", 0, null), Start = FindMethod(t, "Start", 0, null),
                    Update = FindMethod(t, "Update", 0, null), FixedUpdate = FindMethod(t, "FixedUpdate", 0, null),
                    LateUpdate = FindMethod(t, "LateUpdate", 0, null), OnEnable = FindMethod(t, "OnEnable", 0, null),
                    OnDisable = FindMethod(t, "OnDisable", 0, null), OnDestroy = FindMethod(t, "OnDestroy", 0, null),
                    OnApplicationPause = FindMethod(t, "OnApplicationPause", 1, false),
                };
                lives[t] = l;
            }
            return mb.life = l;
        }

        // An exception in game code is reported, as Unity logs it, and the frame goes on.
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator routine && m.Name == "Start") mb.StartCoroutine(routine);
            }
            catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException ?? e : e); }
        }

        internal static void Report(Exception e)
        {
            EngineHost.Exceptions.Add(e);
            MethodBase where = new StackTrace(e).GetFrame(0)?.GetMethod();
            HostLog.Write("[log] exception: " + e.GetType().Name + ": " + e.Message +
                          (where == null ? "" : " (in " + where.DeclaringType?.Name + "." + where.Name + ")"));
        }

        internal static bool Runs(MonoBehaviour mb) =>
            !mb.destroyed && mb.enabledField && mb.gameObject.activeInHierarchy;

        // Awake once, then OnEnable when enabled; for a behaviour whose object is active in the hierarchy.
        internal static void Awaken(MonoBehaviour mb)
        {
            Life l = LifeOf(mb);
            if (!mb.awoken) { mb.awoken = true; Call(mb, l.Awake, null); }
            if (mb.enabledField && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Call(mb, l.OnEnable, null);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Call(mb, LifeOf(mb).OnDisable, null);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.gameObject == null || mb.destroyed || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledField) Awaken(mb);
            else Disable(mb);
        }

        internal static void StartIfDue(MonoBehaviour mb)
        {
            if (mb.started || !Runs(mb)) return;
            mb.started = true;
            Call(mb, LifeOf(mb).Start, null);
        }

        internal static void StartPending()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) StartIfDue(mb);
        }

        // FixedUpdate (0), Update (1) or LateUpdate (2) on each running behaviour, after its Start.
        internal static void Each(int kind)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!Runs(mb)) continue;
                if (!mb.started)
                {
                    StartIfDue(mb);
                    if (!Runs(mb)) continue;
                }
                Action a = Loop(mb, kind);
                if (a == null) continue;
                try { a(); }
                catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException ?? e : e); }
            }
        }

        // Bound once per behaviour, so the per-frame calls are plain delegate calls.
        static Action Loop(MonoBehaviour mb, int kind)
        {
            if (mb.loop == null)
            {
                Life l = LifeOf(mb);
                mb.loop = new Action[3];
                MethodInfo[] ms = { l.FixedUpdate, l.Update, l.LateUpdate };
                for (int i = 0; i < 3; i++)
                {
                    MethodInfo m = ms[i];
                    if (m == null) continue;
                    mb.loop[i] = m.ReturnType == typeof(void)
                        ? (Action)m.CreateDelegate(typeof(Action), mb)
                        : () => m.Invoke(mb, null);
                }
            }
            return mb.loop[kind];
        }

        internal static void SendPause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Runs(mb)) Call(mb, LifeOf(mb).OnApplicationPause, new object[] { paused });
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            return list;
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
        }

        // Runs the change, then tells the objects below root whose active-in-hierarchy state it flipped.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            List<GameObject> list = Subtree(root);
            var before = new bool[list.Count];
            for (int i = 0; i < list.Count; i++) before[i] = list[i].activeInHierarchy;
            change();
            for (int i = 0; i < list.Count; i++)
                if (before[i] && !list[i].activeInHierarchy)
                    foreach (MonoBehaviour mb in Behaviours(list[i])) { Disable(mb); Coroutines.Stop(c => c.owner == (object)mb); }
            for (int i = 0; i < list.Count; i++)
                if (!before[i]) Activated(list[i]);
        }

        internal static void Activated(GameObject g)
        {
            foreach (MonoBehaviour mb in Behaviours(g))
                if (!g.destroyed && g.activeInHierarchy) Awaken(mb);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> list = Subtree(g);
                foreach (GameObject x in list)
                    foreach (MonoBehaviour mb in Behaviours(x)) Disable(mb);
                foreach (GameObject x in list)
                    foreach (MonoBehaviour mb in Behaviours(x))
                        if (mb.awoken) Call(mb, LifeOf(mb).OnDestroy, null);
                g.transform.parentT?.children.Remove(g.transform);
                foreach (GameObject x in list)
                {
                    x.destroyed = true;
                    objects.Remove(x);
                    foreach (Component c in x.components) Forget(c);
                }
            }
            else if (o is Transform)
            {
                HostLog.Write("[log] error: Destroying the transform component is not permitted.");
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Call(mb, LifeOf(mb).OnDestroy, null);
                }
                c.gameObject?.components.Remove(c);
                Forget(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                Coroutines.Stop(co => co.owner == (object)mb);
                Invokes.Cancel(mb);
            }
        }

        // End of frame: what Destroy asked for, and timed destroys that are due.
        internal static void FlushDestroys()
        {
            for (int i = timedDestroy.Count - 1; i >= 0; i--)
                if (timedDestroy[i].due <= Time.Current)
                {
                    pendingDestroy.Add(timedDestroy[i].obj);
                    timedDestroy.RemoveAt(i);
                }
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        // Everything gone at once, without callbacks.
        internal static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            Coroutines.Clear();
            Invokes.Clear();
        }
    }
}
