// Stand-in for Unity's Application: paths, platform and level loading (levels are the scenes the host registered).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_loadedLevelName = "";
        internal static int s_loadedLevel = -1;

        /// <summary>
        /// Always gives WindowsEditor, and the other flags here are fixed as editor, playing,
        /// focused and not mobile, whatever machine runs the code; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static bool isEditor { get { return true; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }

        public static string dataPath { get { return EngineHost.DataPath; } }
        // Like Unity, the folder exists once asked for.
        public static string persistentDataPath
        {
            get
            {
                string p = EngineHost.PersistentDataPath;
                try { Directory.CreateDirectory(p); } catch (Exception) { }
                return p;
            }
        }
        public static string streamingAssetsPath { get { return EngineHost.DataPath + "/StreamingAssets"; } }

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", "Cache").Replace('\\', '/');
                try { Directory.CreateDirectory(p); } catch (Exception) { }
                return p;
            }
        }

        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string bundleIdentifier { get; set; } = "com.standin.game";
        public static string identifier { get { return bundleIdentifier; } }
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Company";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static bool isFocused { get { return true; } }
        /// <summary>
        /// Settable with a fixed default, unlike Unity, where it is read-only and reports the
        /// system's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.ChineseSimplified;
        /// <summary>
        /// Always reports a local network connection, even when there is none.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string loadedLevelName { get { return s_loadedLevelName; } }
        public static int loadedLevel { get { return s_loadedLevel; } }
        public static int levelCount { get { return Runtime.s_scenes.Count; } }
        public static bool isLoadingLevel { get { return Runtime.s_pendingLevel != null || Runtime.s_pendingLevelIndex >= 0; } }

        public static void LoadLevel(string name) { Runtime.RequestLevel(name, -1); }
        public static void LoadLevel(int index) { Runtime.RequestLevel(null, index); }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            LoadLevel(levelName);
            AsyncOperation op = new AsyncOperation();
            Runtime.s_pendingLevelOps.Add(op);
            return op;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            AsyncOperation op = new AsyncOperation();
            Runtime.s_pendingLevelOps.Add(op);
            return op;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.QuitRequested = true;
        }

        public static void CancelQuit() { }

        /// <summary>
        /// OpenURL and ExternalCall only log, while Unity would open the address or call into the
        /// hosting page.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall " + functionName); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        XBOX360 = 10,
        PS3 = 9,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20,
        LinuxEditor = 16
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
        Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30,
        SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37,
        Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18
    }
}
