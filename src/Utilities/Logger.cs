namespace Utilities
{
    /// <summary>
    /// Warnings and errors to the Unity log.
    /// </summary>
    public class Logger
    {
        public static void LogWarning(string str)
        {
            UnityEngine.Debug.LogWarning(str);
        }

        public static void LogError(string str)
        {
            UnityEngine.Debug.LogError(str);
        }
    }
}
