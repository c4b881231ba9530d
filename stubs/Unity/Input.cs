// Stand-in for the Unity engine, written for this project: touch, mouse and keyboard input and the screen size.
// The host feeds input through SetTouches/SetMouse/SetKeyUp; the engine turns it into per-frame state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, while Unity reports the real window or display size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Input
    {
        static Vector2[] wantedTouches = new Vector2[0];
        static Touch[] current = new Touch[0];
        static Vector3 wantedMouse;
        static bool wantedHeld, held, down;
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is tracked, and other buttons always report not held.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static void SetTouches(params Vector2[] screenPositions) { wantedTouches = (Vector2[])screenPositions.Clone(); }

        public static void SetMouse(Vector3 screenPosition, bool held)
        {
            wantedMouse = screenPosition;
            wantedHeld = held;
        }

        public static void SetKeyUp(KeyCode key) { pendingKeys.Add(key); }

        internal static void NextFrame()
        {
            var previous = current;
            // fingerId is the index, and a lifted finger simply vanishes: no touch ever gets Ended
            // or Canceled, unlike Unity.
            current = wantedTouches.Select((p, i) =>
            {
                if (i >= previous.Length) return new Touch { fingerId = i, position = p, phase = TouchPhase.Began };
                var delta = p - previous[i].position;
                return new Touch { fingerId = i, position = p, deltaPosition = delta, phase = delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved };
            }).ToArray();
            mousePosition = wantedMouse;
            down = wantedHeld && !held;
            held = wantedHeld;
            keysUp.Clear();
            keysUp.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void Reset()
        {
            wantedTouches = new Vector2[0];
            current = new Touch[0];
            wantedMouse = mousePosition = Vector3.zero;
            wantedHeld = held = down = false;
            pendingKeys.Clear();
            keysUp.Clear();
        }
    }
}
