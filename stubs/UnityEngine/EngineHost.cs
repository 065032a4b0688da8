// The engine stand-in's host side (NOT Unity API): the start (Player/) and the tests drive frames, scenes and input through it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        static string s_dataPath;
        static string s_persistentDataPath;

        // Virtual seconds each frame advances the clock by.
        public static float FrameStep = 1f / 30f;

        // Set when a script calls Application.Quit (the editor itself ignores it).
        public static bool QuitRequested;

        // Application.dataPath: defaults to the nearest "Assets" folder walking up from the current directory.
        public static string DataPath
        {
            get
            {
                if (s_dataPath == null) s_dataPath = FindAssets();
                return s_dataPath;
            }
            set { s_dataPath = value == null ? null : Path.GetFullPath(value).Replace('\\', '/').TrimEnd('/'); }
        }

        // Application.persistentDataPath: defaults to a folder under the system temp dir.
        public static string PersistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                    s_persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", "PersistentData").Replace('\\', '/');
                return s_persistentDataPath;
            }
            set
            {
                s_persistentDataPath = value == null ? null : Path.GetFullPath(value).Replace('\\', '/').TrimEnd('/');
                PlayerPrefs.Reload();
            }
        }

        static string FindAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "Assets");
                    if (Directory.Exists(p)) return p.Replace('\\', '/');
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/');
        }

        // Registers the builder that creates the objects of a scene; the registration order gives the level index.
        public static void RegisterScene(string name, Action build)
        {
            int i = Runtime.s_scenes.FindIndex(kv => kv.Key == name);
            KeyValuePair<string, Action> entry = new KeyValuePair<string, Action>(name, build);
            if (i >= 0) Runtime.s_scenes[i] = entry; else Runtime.s_scenes.Add(entry);
        }

        // One frame: pending Starts, Update, invokes and coroutines due, LateUpdate, then end of frame (destroys, level load).
        public static void Frame()
        {
            Runtime.Frame();
        }

        // Runs frames until the (unscaled) clock has advanced by that many seconds.
        public static void Run(float seconds)
        {
            float end = Time.s_realtime + seconds - FrameStep * 0.001f;
            do { Frame(); } while (Time.s_realtime < end);
        }

        // Live root objects: the scene's and those kept by DontDestroyOnLoad.
        public static IEnumerable<GameObject> RootObjects()
        {
            return Runtime.Roots();
        }

        // The key reads as down (GetKeyDown/GetKey) during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // Mouse button 0 held (down) or released at that screen position, from the next frame on.
        public static void Pointer(Vector3 position, bool down)
        {
            Input.Pointer(position, down);
        }

        // Presses the OnGUI button with that text drawn in the last frame (read in the next frame); false if none was drawn.
        public static bool PressButton(string text)
        {
            return GUI.Press(text);
        }

        // The labels OnGUI drew in the last frame, with the object of the script that drew each.
        public static IEnumerable<KeyValuePair<GameObject, string>> GuiLabels()
        {
            return GUI.LastLabels();
        }

        // OnApplicationQuit to every script; PlayerPrefs are saved.
        public static void Quit()
        {
            Runtime.SendToAll("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        // OnApplicationPause(paused) to every script.
        public static void Pause(bool paused)
        {
            Runtime.SendToAll("OnApplicationPause", paused, true);
        }

        // Destroys everything at once, forgets scenes and loaded resources, clock to 0, PlayerPrefs reloaded from file.
        public static void Reset()
        {
            Runtime.Reset();
            Resources.ClearCache();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Random.Reset();
            Screen.Reset();
            Camera.s_current = null;
            Application.s_loadedLevelName = "";
            Application.s_loadedLevel = -1;
            QuitRequested = false;
            PlayerPrefs.Reload();
        }
    }
}
