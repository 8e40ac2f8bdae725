// Stand-in for UnityEngine's Input (the real engine is not here): a phone with one finger and a back
// key. The host feeds it through Engine.SetFinger/PressKey; the finger shows both as Input.touches
// (fingerId 0) and as mouse button 0, as Unity does on a phone. Each press and each release is seen
// for at least one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Input
    {
        struct FingerEvent { public bool down; public Vector2 pos; }

        static readonly Queue<FingerEvent> s_Queue = new Queue<FingerEvent>();
        static bool s_FingerDown, s_QueuedDown;
        static Vector2 s_FingerPos, s_QueuedPos;
        static Touch[] s_Touches = new Touch[0];
        static bool s_MouseDown, s_MouseUp;
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        internal static void Reset()
        {
            s_Queue.Clear();
            s_FingerDown = s_QueuedDown = false;
            s_FingerPos = s_QueuedPos = Vector2.zero;
            s_Touches = new Touch[0];
            s_MouseDown = s_MouseUp = false;
            s_PendingKeys.Clear();
            s_KeysDown = new HashSet<KeyCode>();
        }

        internal static void Feed(bool down, Vector2 pos)
        {
            s_QueuedDown = down;
            s_QueuedPos = pos;
            s_Queue.Enqueue(new FingerEvent { down = down, pos = pos });
        }

        internal static bool FingerDownQueued { get { return s_QueuedDown; } }
        internal static Vector2 FingerPosQueued { get { return s_QueuedPos; } }

        internal static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }

        // start of a frame: take the queued finger events up to (and with) the next press or release
        internal static void BeginFrame()
        {
            bool wasDown = s_FingerDown;
            Vector2 lastPos = s_FingerPos;
            while (s_Queue.Count > 0)
            {
                FingerEvent e = s_Queue.Dequeue();
                bool change = e.down != s_FingerDown;
                s_FingerDown = e.down;
                s_FingerPos = e.pos;
                if (change) break;
            }
            s_MouseDown = !wasDown && s_FingerDown;
            s_MouseUp = wasDown && !s_FingerDown;
            if (!wasDown && !s_FingerDown) s_Touches = new Touch[0];
            else
            {
                TouchPhase phase = s_MouseDown ? TouchPhase.Began : s_MouseUp ? TouchPhase.Ended
                    : (s_FingerPos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary);
                s_Touches = new[] { new Touch {
                    fingerId = 0, position = s_FingerPos, phase = phase } };
            }
            s_KeysDown = new HashSet<KeyCode>(s_PendingKeys);
            s_PendingKeys.Clear();
        }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        public static Vector3 mousePosition { get { return new Vector3(s_FingerPos.x, s_FingerPos.y, 0f); } }
        public static bool GetMouseButton(int button) { return button == 0 && s_FingerDown; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
    }
}
