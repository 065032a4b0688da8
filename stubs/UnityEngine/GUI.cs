// Stand-in for Unity's immediate-mode GUI: nothing is drawn; the engine calls OnGUI once a frame, the
// labels and buttons drawn in the last frame are kept, and a button of the last frame is pressed by its text.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; }

        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }

        public GUIStyle() { }
        /// <summary>
        /// This copy constructor ignores other and gives a style with default settings, while Unity
        /// copies the settings of the given style.
        /// </summary>
        public GUIStyle(GUIStyle other) { }
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
        MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8
    }

    public sealed class GUILayoutOption
    {
    }

    public class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle box { get; set; } = new GUIStyle();
    }

    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();

        // The script whose OnGUI runs; the labels and button texts it draws this frame, and the last frame's.
        internal static MonoBehaviour s_drawing;
        static List<KeyValuePair<GameObject, string>> s_labels = new List<KeyValuePair<GameObject, string>>();
        static List<KeyValuePair<GameObject, string>> s_lastLabels = new List<KeyValuePair<GameObject, string>>();
        static List<string> s_buttons = new List<string>();
        static List<string> s_lastButtons = new List<string>();
        static string s_pressed;

        internal static void BeginFrame()
        {
            s_labels = new List<KeyValuePair<GameObject, string>>();
            s_buttons = new List<string>();
        }

        internal static void EndFrame()
        {
            s_drawing = null;
            s_pressed = null;
            s_lastLabels = s_labels;
            s_lastButtons = s_buttons;
        }

        internal static void Reset()
        {
            BeginFrame();
            EndFrame();
        }

        // The button with that text, drawn in the last frame, reads as pressed in the next frame's OnGUI.
        internal static bool Press(string text)
        {
            if (!s_lastButtons.Contains(text)) return false;
            s_pressed = text;
            return true;
        }

        internal static bool Pressing() { return s_pressed != null; }

        internal static IEnumerable<KeyValuePair<GameObject, string>> LastLabels() { return s_lastLabels; }

        internal static void DrawLabel(string text)
        {
            if (s_drawing != null && !string.IsNullOrEmpty(text)) s_labels.Add(new KeyValuePair<GameObject, string>(s_drawing.gameObject, text));
        }

        internal static bool DrawButton(string text)
        {
            if (text == null) return false;
            s_buttons.Add(text);
            if (text != s_pressed) return false;
            s_pressed = null;
            return true;
        }

        public static void Label(Rect position, string text) { DrawLabel(text); }
        public static void Label(Rect position, string text, GUIStyle style) { DrawLabel(text); }
        public static void Label(Rect position, Texture image) { }
        public static void Label(Rect position, GUIContent content) { DrawLabel(content.text); }
        public static void Box(Rect position, string text) { DrawLabel(text); }
        public static bool Button(Rect position, string text) { return DrawButton(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return DrawButton(text); }
        public static bool Button(Rect position, Texture image) { return false; }
        public static bool Button(Rect position, GUIContent content) { return DrawButton(content.text); }
        /// <summary>
        /// Returns its input unchanged, so nothing can ever be typed here, while Unity returns the
        /// text as edited by the user; TextArea and GUILayout.TextField behave the same way.
        /// </summary>
        public static string TextField(Rect position, string text) { return text; }
        public static string TextArea(Rect position, string text) { return text; }
        /// <summary>
        /// Returns value unchanged, so a toggle can never be switched by a click here, while Unity
        /// returns the flipped value when it is clicked; GUILayout.Toggle is the same.
        /// </summary>
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }

    public class GUILayout
    {
        /// <summary>
        /// The layout options here carry no size at all, and the layout groups below do nothing,
        /// while Unity uses them to size and place the controls.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.DrawLabel(text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.DrawLabel(text); }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.DrawButton(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.DrawButton(text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// Returns the position passed in, so the view never scrolls, while Unity returns the
        /// position after the user scrolls.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}
