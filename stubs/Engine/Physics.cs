// Stand-in for Unity's Physics (engine stub): gravity, OverlapSphere, and Simulate(dt) — integrate bodies, push moving ones out of solids, send OnTriggerEnter.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Physics
    {
        static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
        const float Skin = 1e-5f;

        public static Vector3 gravity { get; set; } = DefaultGravity;

        // Pairs (body's collider, trigger) that touched at the last step.
        static HashSet<Pair> touching = new HashSet<Pair>();

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> hits = new List<Collider>();
            foreach (Collider c in LiveColliders())
                if (c.DistanceTo(position) <= radius) hits.Add(c);
            return hits.ToArray();
        }

        /// <summary>
        /// Colliders are treated as axis-aligned boxes, and only the moving body is pushed, with no
        /// mass, bounce or friction. Only OnTriggerEnter is raised, never OnTriggerStay,
        /// OnTriggerExit or any collision message, unlike Unity's physics.
        /// </summary>
        public static void Simulate(float step)
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            Vector3 g = gravity;
            foreach (Rigidbody rb in bodies)
                if (rb != null && rb.gameObject.activeInHierarchy) rb.Step(step, g);

            List<Collider> colliders = LiveColliders();
            Dictionary<Collider, Rigidbody> owners = new Dictionary<Collider, Rigidbody>(ReferenceEqualityComparer.Instance);
            foreach (Collider c in colliders) owners[c] = c.attachedRigidbody;

            foreach (Rigidbody rb in bodies)
            {
                if (rb == null || rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                foreach (Collider mine in colliders)
                {
                    if (mine.isTrigger || !ReferenceEquals(owners[mine], rb)) continue;
                    foreach (Collider other in colliders)
                    {
                        if (other.isTrigger || ReferenceEquals(other, mine)) continue;
                        if (ReferenceEquals(owners[other], rb) || IsUnder(other.transform, rb.transform)) continue;
                        for (int part = 0; part < other.BoxCount; part++) PushOut(rb, mine, other, part, step);
                    }
                }
            }

            HashSet<Pair> now = new HashSet<Pair>();
            List<Pair> entered = new List<Pair>();
            foreach (Collider mine in colliders)
            {
                Rigidbody rb = owners[mine];
                if (rb == null) continue;
                foreach (Collider trigger in colliders)
                {
                    if (!trigger.isTrigger || ReferenceEquals(trigger, mine)) continue;
                    if (ReferenceEquals(owners[trigger], rb) || IsUnder(trigger.transform, rb.transform)) continue;
                    if (!Overlap(mine, trigger, 0, out _, out _)) continue;
                    Pair p = new Pair(mine, trigger);
                    now.Add(p);
                    if (!touching.Contains(p)) entered.Add(p);
                }
            }
            touching = now;

            foreach (Pair p in entered)
            {
                if (p.Trigger == null || p.Body == null) continue;
                if (!p.Trigger.gameObject.activeInHierarchy) continue;
                // This is sent only to the trigger's object, with the body's collider as the
                // argument. Unity also sends OnTriggerEnter to the body's object, with the trigger
                // as the argument.
                p.Trigger.gameObject.SendMessage("OnTriggerEnter", p.Body, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Host-facing: forget touching pairs, gravity back to its default.
        public static void ResetForHost()
        {
            touching = new HashSet<Pair>();
            gravity = DefaultGravity;
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            return list;
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (ReferenceEquals(t, root)) return true;
            return false;
        }

        // a's box and b's box number part overlap with depth on every axis; gives the shallowest axis (0..2) and its depth.
        static bool Overlap(Collider a, Collider b, int part, out int axis, out float depth)
        {
            a.GetBox(out Vector3 amin, out Vector3 amax);
            b.GetBox(part, out Vector3 bmin, out Vector3 bmax);
            axis = 0;
            depth = Depth(amin, amax, bmin, bmax, 0);
            for (int i = 1; i < 3; i++)
            {
                float d = Depth(amin, amax, bmin, bmax, i);
                if (d < depth) { axis = i; depth = d; }
            }
            return depth > Skin;
        }

        // How far two boxes overlap along one axis (negative when apart).
        static float Depth(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, int axis)
        {
            return Math.Min(Get(amax, axis), Get(bmax, axis)) - Math.Max(Get(amin, axis), Get(bmin, axis));
        }

        // Moves the body out of other's box number part and stops its velocity into it. An axis the body only crossed in this
        // step is the side it came in by; among those the shallowest wins (else the shallowest of all).
        static void PushOut(Rigidbody rb, Collider mine, Collider other, int part, float step)
        {
            if (!Overlap(mine, other, part, out int axis, out float depth)) return;
            mine.GetBox(out Vector3 amin, out Vector3 amax);
            other.GetBox(part, out Vector3 bmin, out Vector3 bmax);
            Vector3 moved = rb.velocity * step;
            float best = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float d = Depth(amin, amax, bmin, bmax, i);
                if (Depth(amin - moved, amax - moved, bmin, bmax, i) <= Skin && d < best)
                {
                    best = d;
                    axis = i;
                    depth = d;
                }
            }
            float ac = Get(amin + amax, axis), bc = Get(bmin + bmax, axis);
            float sign;
            if (ac != bc) sign = ac > bc ? 1f : -1f;
            else sign = Get(rb.velocity, axis) > 0f ? -1f : 1f;

            Vector3 push = With(new Vector3(0f, 0f, 0f), axis, sign * depth);
            rb.transform.position = rb.transform.position + push;
            Vector3 v = rb.velocity;
            if (Get(v, axis) * sign < 0f) v = With(v, axis, 0f);
            rb.velocity = v;
        }

        static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value;
            else if (axis == 1) v.y = value;
            else v.z = value;
            return v;
        }

        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider Body;
            public readonly Collider Trigger;

            public Pair(Collider body, Collider trigger)
            {
                Body = body;
                Trigger = trigger;
            }

            public bool Equals(Pair o)
            {
                return ReferenceEquals(Body, o.Body) && ReferenceEquals(Trigger, o.Trigger);
            }

            public override bool Equals(object o)
            {
                return o is Pair p && Equals(p);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(Body) * 31 + RuntimeHelpers.GetHashCode(Trigger);
            }
        }
    }
}
