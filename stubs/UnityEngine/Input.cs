// Stand-in for Unity's Input: keys pressed through EngineHost.PressKey are down during the next frame; the
// pointer (mouse button 0) is held, moved and released through EngineHost.Pointer; while it is held its motion
// gives the mouse axes, its vertical motion the scroll wheel; no touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly List<KeyCode> s_pending = new List<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();

        static bool s_pointerWanted, s_pointerHeld, s_pointerWasHeld;
        static Vector3 s_lastMouse, s_motion;

        internal static void Press(KeyCode key) { s_pending.Add(key); }

        internal static void Pointer(Vector3 position, bool down)
        {
            mousePosition = position;
            s_pointerWanted = down;
        }

        internal static void BeginFrame()
        {
            s_up.Clear();
            foreach (KeyCode k in s_down) s_up.Add(k);
            s_down.Clear();
            foreach (KeyCode k in s_pending) s_down.Add(k);
            s_pending.Clear();
            foreach (KeyCode k in s_down) s_up.Remove(k);
            s_pointerWasHeld = s_pointerHeld;
            s_pointerHeld = s_pointerWanted;
            s_motion = s_pointerHeld && s_pointerWasHeld ? mousePosition - s_lastMouse : Vector3.zero;
            s_lastMouse = mousePosition;
        }

        internal static void EndFrame() { }

        internal static void Reset()
        {
            s_pending.Clear();
            s_down.Clear();
            s_up.Clear();
            s_pointerWanted = s_pointerHeld = s_pointerWasHeld = false;
            mousePosition = s_lastMouse = s_motion = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        /// <summary>
        /// A pressed key is down for only one frame here, so GetKey gives the same answer as
        /// GetKeyDown, unlike Unity, where GetKey stays true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
        public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

        static KeyCode KeyFromName(string name)
        {
            if (string.IsNullOrEmpty(name)) return KeyCode.None;
            switch (name.ToLowerInvariant())
            {
                case "escape": return KeyCode.Escape;
                case "return": case "enter": return KeyCode.Return;
                case "space": return KeyCode.Space;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            KeyCode k;
            // An unknown name gives KeyCode.None here, so the query is false, while Unity throws
            // an ArgumentException. A digit string such as "1" parses as the raw number 1, not as
            // Alpha1 as in Unity.
            return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
        }

        /// <summary>
        /// Mouse buttons are not counted here, unlike Unity's anyKey and anyKeyDown.
        /// </summary>
        public static bool anyKey { get { return s_down.Count > 0; } }
        public static bool anyKeyDown { get { return s_down.Count > 0; } }
        /// <summary>
        /// Always empty here, unlike Unity, where it holds the characters typed this frame.
        /// </summary>
        public static string inputString { get { return ""; } }

        public static bool GetMouseButton(int button) { return button == 0 && s_pointerHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_pointerHeld && !s_pointerWasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !s_pointerHeld && s_pointerWasHeld; }
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Always zero here, though the scroll-wheel axis follows pointer motion, unlike Unity,
        /// where both come from the wheel.
        /// </summary>
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }

        // Unity's default axes: 0.1 a pixel of motion; a wheel notch (0.1) per 10 pixels up.
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return s_motion.x * 0.1f;
                case "Mouse Y": return s_motion.y * 0.1f;
                case "Mouse ScrollWheel": return s_motion.y * 0.01f;
            }
            // Any other axis, such as Horizontal, gives 0 here, unlike Unity, where a configured
            // axis follows its keys and an unknown name throws.
            return 0f;
        }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }

        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "Index out of bounds."); }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported { get { return false; } }
        public static bool mousePresent { get { return true; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool imeIsSelected { get { return false; } }
        public static string compositionString { get { return ""; } }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        F13 = 294, F14 = 295, F15 = 296,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }
}
