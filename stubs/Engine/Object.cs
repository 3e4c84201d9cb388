// Stand-in for Unity's Object (engine stub): name, "== null" once destroyed, Destroy, Instantiate, FindObjectsOfType.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        // A component's name is its object's name.
        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.name : objectName;
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// Equals is plain reference identity here, so a destroyed object does not Equals(null),
        /// unlike Unity, whose Equals treats a destroyed object as equal to null just as == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        // Deferred to the end of the frame.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || World.pendingDestroy.Contains(obj)) return;
            World.pendingDestroy.Add(obj);
        }

        // After t seconds of game (scaled) time.
        public static void Destroy(Object obj, float t)
        {
            if (t <= 0f) Destroy(obj);
            else if (!IsNull(obj)) World.timedDestroy.Add((obj, Time.Current + t));
        }

        public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, true, position, rotation);

        // Objects and components of objects that are active in the hierarchy.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject g in World.objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (g is T self) found.Add(self);
                foreach (Component c in g.components)
                    if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }
    }
}
