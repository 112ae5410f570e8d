// Stand-in for the Unity engine's Input (touches fed by EngineHost.SetTouches) and immediate-mode GUI.Button (clicked by EngineHost.ClickGui).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    // A touch as the host gives it; deltaPosition and deltaTime stay zero.
    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.phase = phase;
        }

        public int fingerId { get; }

        public Vector2 position { get; }

        public Vector2 deltaPosition { get; }

        public float deltaTime { get; }

        public TouchPhase phase { get; }
    }

    public class Input
    {
        static Touch[] current = new Touch[0];
        static Touch[] next;

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        // The touches apply from the next frame on, until changed.
        internal static void SetTouches(Touch[] touches)
        {
            next = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        internal static void NextFrame()
        {
            if (next != null)
            {
                current = next;
                next = null;
            }
        }

        internal static void Reset()
        {
            current = new Touch[0];
            next = null;
        }
    }

    public class GUI
    {
        static readonly List<string> clicks = new List<string>();

        // True once for a label the host clicked.
        public static bool Button(Rect position, string text)
        {
            return clicks.Remove(text);
        }

        internal static void Click(string label)
        {
            clicks.Add(label);
        }

        internal static void Reset()
        {
            clicks.Clear();
        }
    }
}
