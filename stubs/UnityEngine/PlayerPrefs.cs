// Stand-in for Unity's PlayerPrefs: kept in memory, written to <persistentDataPath>/PlayerPrefs.json on Save (and on quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;   // "i:123", "f:1.5", "s:text"

        static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null) Reload();
                return s_values;
            }
        }

        internal static void Reload()
        {
            s_values = new Dictionary<string, string>();
            try
            {
                if (File.Exists(FilePath))
                    s_values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>();
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message);
            }
        }

        public static void Save()
        {
            try
            {
                Directory.CreateDirectory(EngineHost.PersistentDataPath);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot write " + FilePath + ": " + e.Message);
            }
        }

        public static void SetInt(string key, int value) { Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = "s:" + (value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int r;
            if (Values.TryGetValue(key, out v) && v.StartsWith("i:", StringComparison.Ordinal) && int.TryParse(v.Substring(2), NumberStyles.Integer, CultureInfo.InvariantCulture, out r)) return r;
            return defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            float r;
            if (Values.TryGetValue(key, out v) && v.StartsWith("f:", StringComparison.Ordinal) && float.TryParse(v.Substring(2), NumberStyles.Float, CultureInfo.InvariantCulture, out r)) return r;
            return defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            if (Values.TryGetValue(key, out v) && v.StartsWith("s:", StringComparison.Ordinal)) return v.Substring(2);
            return defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); }
    }
}
