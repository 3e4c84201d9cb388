// Stand-in for Unity's Transform (engine stub): a real hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        // The world scale along this object's own axes.
        public Vector3 lossyScale
        {
            get
            {
                if (parentT == null) return ls;
                Quaternion r = rotation;
                return new Vector3(
                    Vector3.Dot(r * Vector3.right, TransformVector(Vector3.right)),
                    Vector3.Dot(r * Vector3.up, TransformVector(Vector3.up)),
                    Vector3.Dot(r * Vector3.forward, TransformVector(Vector3.forward)));
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
            return Unscale(Quaternion.Inverse(lr) * (v - lp), ls);
        }

        public Vector3 TransformVector(Vector3 v)
        {
            Vector3 w = lr * Vector3.Scale(ls, v);
            return parentT == null ? w : parentT.TransformVector(w);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        static Vector3 Unscale(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);

        public Transform parent { get => parentT; set => SetParent(value, true); }

        public void SetParent(Transform p) => SetParent(p, true);

        // Keeps the world position, rotation and (as far as the new parent allows) scale unless told not to.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (Transform t = p; t != null; t = t.parentT)
                if (ReferenceEquals(t, this)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            World.ChangeHierarchy(gameObject, () =>
            {
                parentT?.children.Remove(this);
                parentT = p;
                p?.children.Add(this);
                if (!worldPositionStays) return;
                position = wp;
                rotation = wr;
                ls = p == null ? ws : Keep(ws, p.lossyScale);
            });
        }

        static Vector3 Keep(Vector3 world, Vector3 parentScale) =>
            new Vector3(parentScale.x == 0f ? world.x : world.x / parentScale.x,
                        parentScale.y == 0f ? world.y : world.y / parentScale.y,
                        parentScale.z == 0f ? world.z : world.z / parentScale.z);

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // A direct child by name (inactive ones too); "a/b" walks down.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n) => Find(n);

        // Over a copy, so children may be moved or destroyed meanwhile.
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
        }

        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);

        void Turn(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self) lr = lr * q;
            else rotation = q * rotation;
        }

        // Points the z axis at the target, y axis toward worldUp.
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        internal virtual void CopyLocal(Transform src)
        {
            lp = src.lp;
            lr = src.lr;
            ls = src.ls;
        }
    }
}
