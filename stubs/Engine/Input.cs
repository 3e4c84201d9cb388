// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (engine stub): the host queues touches and keys, each frame takes its share.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static partial class Input
    {
        class Frame
        {
            public readonly List<Touch> touches = new List<Touch>();
            public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        }

        static readonly List<Frame> pending = new List<Frame>();
        static readonly List<int> heldOrder = new List<int>();          // fingers down, in the order they began
        static readonly Dictionary<int, Vector2> held = new Dictionary<int, Vector2>();
        static Touch[] current = new Touch[0];
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();
        public static Touch GetTouch(int index) => current[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        // A finger already queued for the coming frame goes to the frame after it, and so on.
        public static void QueueTouch(Vector2 position, TouchPhase phase, int fingerId)
        {
            Frame f = FreeFrame(fr => !fr.touches.Exists(t => t.fingerId == fingerId));
            f.touches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
        }

        public static void QueueKeyDown(KeyCode key)
        {
            FreeFrame(fr => !fr.keys.Contains(key)).keys.Add(key);
        }

        static Frame FreeFrame(System.Predicate<Frame> free)
        {
            Frame f = pending.Find(free);
            if (f == null) { f = new Frame(); pending.Add(f); }
            return f;
        }

        // Start of a frame: the first queued frame becomes current; fingers still down and not queued stay, Stationary.
        internal static void BeginFrame()
        {
            Frame frame = pending.Count > 0 ? pending[0] : new Frame();
            if (pending.Count > 0) pending.RemoveAt(0);

            var order = new List<int>(heldOrder);
            foreach (Touch q in frame.touches) if (!order.Contains(q.fingerId)) order.Add(q.fingerId);
            var list = new List<Touch>();
            mouseDown = false;
            foreach (int id in order)
            {
                int i = frame.touches.FindIndex(q => q.fingerId == id);
                if (i < 0) { list.Add(new Touch { fingerId = id, position = held[id], phase = TouchPhase.Stationary }); continue; }
                Touch t = frame.touches[i];
                list.Add(t);
                if (t.phase == TouchPhase.Began) { mouseDown = true; mousePosition = new Vector3(t.position.x, t.position.y, 0); }
            }
            foreach (Touch t in list)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { held.Remove(t.fingerId); heldOrder.Remove(t.fingerId); }
                else { if (!held.ContainsKey(t.fingerId)) heldOrder.Add(t.fingerId); held[t.fingerId] = t.position; }
            }
            current = list.ToArray();
            if (!mouseDown && current.Length > 0) mousePosition = new Vector3(current[0].position.x, current[0].position.y, 0);
            keysDown = frame.keys;
        }

        internal static void Reset()
        {
            pending.Clear(); held.Clear(); heldOrder.Clear();
            current = new Touch[0];
            keysDown = new HashSet<KeyCode>();
            mouseDown = false;
            mousePosition = new Vector3(0, 0, 0);
        }
    }
}
