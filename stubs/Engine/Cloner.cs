// Stand-in for Unity's Instantiate copying (engine stub): clones a hierarchy or an asset and re-points references into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, bool posed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)World.Create(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var made = new List<GameObject>();
            var pairs = new List<(Component src, Component dst)>();
            GameObject root = CloneTree(srcRoot, null, map, made, pairs);
            root.name = srcRoot.name + "(Clone)";
            foreach (var (src, dst) in pairs)
            {
                CopyFields(src, dst, map);
                if (src is Behaviour b) ((Behaviour)dst).enabledField = b.enabledField;
            }
            Transform rt = root.transform, st = srcRoot.transform;
            rt.localPosition = posed ? position : st.position;
            rt.localRotation = posed ? rotation : st.rotation;
            rt.localScale = st.localScale;
            foreach (GameObject g in made) World.Activated(g);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map,
                                    List<GameObject> made, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name, src.transform.GetType(), true) { tag = src.tag, activeSelfField = src.activeSelfField };
            made.Add(g);
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.CopyLocal(src.transform);
            if (parent != null)
            {
                g.transform.parentT = parent.transform;
                parent.transform.children.Add(g.transform);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)World.Create(c.GetType());
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
                if (copy is MonoBehaviour mb) World.behaviours.Add(mb);
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, g, map, made, pairs);
            return g;
        }

        static bool IsEngine(Type t) => t.Assembly == typeof(Cloner).Assembly;

        // Engine types copy every field; the game's types copy public and [SerializeField] ones of kinds Unity serializes.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = IsEngine(t);
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!engine && !Serialized(f)) continue;
                    f.SetValue(dst, Convert(f.GetValue(src), engine, map));
                }
            }
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
            && SerializableType(f.FieldType);

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // Nested collections such as int[][] or a list of lists pass this check and get copied
            // in this stub, unlike Unity, which does not serialize them.
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (IsEngine(t)) return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
            return t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        // References into the source hierarchy become the copy's; lists, arrays and plain data objects are copied.
        static object Convert(object v, bool engine, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            // An object met again reuses its first copy, so shared references and cycles stay
            // shared in this stub, unlike Unity, which gives each field of a [Serializable] class
            // type its own copy.
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array a && a.Rank == 1)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Convert(a.GetValue(i), engine, map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(Convert(e, engine, map));
                return nl;
            }
            if (engine && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in (IDictionary)v) nd[Convert(e.Key, engine, map)] = Convert(e.Value, engine, map);
                return nd;
            }
            if (IsEngine(t) || SerializableType(t))
            {
                object copy = World.Create(t);
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }
    }
}
