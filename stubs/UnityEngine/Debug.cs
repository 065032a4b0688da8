// Stand-in for Unity's Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true in this stub, while Unity gives false in a player build that is not a
        /// development build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static bool developerConsoleVisible { get; set; }

        static void Write(string kind, object message, Object context)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(kind.Length == 0 ? text : kind + text);
        }

        public static void Log(object message) { Write("", message, null); }
        public static void Log(object message, Object context) { Write("", message, context); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args), null); }
        public static void LogWarning(object message) { Write("Warning: ", message, null); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message, context); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args), null); }
        public static void LogError(object message) { Write("Error: ", message, null); }
        public static void LogError(object message, Object context) { Write("Error: ", message, context); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args), null); }
        public static void LogException(Exception exception) { Write("Exception: ", exception, null); }
        public static void LogException(Exception exception, Object context) { Write("Exception: ", exception, context); }

        public static void Assert(bool condition) { if (!condition) Write("Assertion failed", "", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Assertion failed: ", message, null); }

        /// <summary>
        /// Does nothing in this stub, while Unity pauses the editor.
        /// </summary>
        public static void Break() { }

        /// <summary>
        /// The DrawLine and DrawRay overloads draw nothing in this stub and ignore their colour and
        /// duration, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
