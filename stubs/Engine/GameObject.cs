// Stand-in for Unity's GameObject (engine stub): components, active state, tag, lookups by name and tag, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, typeof(Transform), true) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, Type transformType, bool unused)
        {
            this.name = name;
            var t = (Transform)World.Create(transformType);
            t.gameObject = this;
            components.Add(t);
            World.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (!t.gameObject.activeSelfField) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value != activeSelfField) World.ChangeHierarchy(this, () => activeSelfField = value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform)) return transform as RectTransform ?? UseRectTransform();
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in req.Types)
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            var c = (Component)World.Create(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                World.behaviours.Add(mb);
                if (activeInHierarchy) World.Awaken(mb);
            }
            return c;
        }

        // The plain Transform gives way to a RectTransform in the same place of the hierarchy.
        RectTransform UseRectTransform()
        {
            Transform old = transform;
            var rt = new RectTransform { gameObject = this };
            rt.CopyLocal(old);
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children) { child.parentT = rt; rt.children.Add(child); }
            components[0] = rt;
            old.destroyed = true;
            return rt;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // This object and its children, depth first; inactive ones only when asked.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (GameObject g in World.Subtree(this))
                if (includeInactive || g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is T t) list.Add(t);
            return list.ToArray();
        }


        // Calls the method (any access) on every MonoBehaviour of this object, with the value when it takes one.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                    MethodInfo m = World.FindMethod(c.GetType(), methodName, 1, value)
                                   ?? World.FindMethod(c.GetType(), methodName, 0, null);
                    if (m == null) continue;
                    received = true;
                    ParameterInfo[] ps = m.GetParameters();
                    World.Call(mb, m, ps.Length == 1 ? new[] { World.Fit(value, ps[0].ParameterType) } : null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                HostLog.Write("[log] error: SendMessage " + methodName + " has no receiver!");
        }

        // The first object active in the hierarchy with that name.
        public static GameObject Find(string name)
        {
            // Only a whole name matches here, while Unity's Find also takes a path with '/'.
            foreach (GameObject g in World.objects)
                if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, while Unity throws.
            var list = new List<GameObject>();
            foreach (GameObject g in World.objects)
                if (!g.destroyed && g.tag == tag && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }
}
