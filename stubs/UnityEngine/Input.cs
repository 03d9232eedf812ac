// Stand-in for Unity's Input, KeyCode and Touch (engine not rebuilt): state set through StandIn, edges last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Space = 32, A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, I = 105, J = 106, K = 107, L = 108,
        M = 109, N = 110, P = 112, Q = 113, S = 115, W = 119, F1 = 282, F2 = 283, F3 = 284, F9 = 290, LeftShift = 304, LeftControl = 306
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool mouse, mouseDown, mouseUp;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 is ever down in this stub; buttons 1 and 2, which Unity reads as the right
        /// and middle buttons, always give false.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Every axis reads 0 here, whatever keys are held, unlike Unity, which reads the axes set
        /// up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
        // No touch screen: no finger is ever down.
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        // End of frame: edges clear.
        internal static void EndFrame() { down.Clear(); up.Clear(); mouseDown = mouseUp = false; }

        internal static void Reset() { held.Clear(); mouse = false; mousePosition = Vector3.zero; EndFrame(); }
    }
}
