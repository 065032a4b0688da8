// Stand-in for UnityEditor's AssetDatabase: CreateAsset writes a ScriptableObject as JSON that Resources.Load reads back.
using System;
using System.IO;
using UnityEngine;

namespace UnityEditor
{
    public sealed class AssetDatabase
    {
        // "Assets/..." paths are taken relative to the folder holding Application.dataPath.
        static string FullPath(string path)
        {
            path = path.Replace('\\', '/');
            if (Path.IsPathRooted(path)) return path;
            string projectDir = Path.GetDirectoryName(EngineHost.DataPath.TrimEnd('/'));
            return Path.Combine(projectDir ?? "", path).Replace('\\', '/');
        }

        public static void CreateAsset(UnityEngine.Object asset, string path)
        {
            if (asset == null) throw new ArgumentNullException("asset");
            if (string.IsNullOrEmpty(asset.name)) asset.name = Path.GetFileNameWithoutExtension(path);
            Serialization.WriteAsset(asset, FullPath(path));
            Resources.ClearCache();
        }

        public static UnityEngine.Object LoadAssetAtPath(string assetPath, Type type)
        {
            string file = FullPath(assetPath);
            if (!File.Exists(file)) return null;
            UnityEngine.Object o = Serialization.ReadAsset(file);
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }

        public static T LoadAssetAtPath<T>(string assetPath) where T : UnityEngine.Object
        {
            return (T)LoadAssetAtPath(assetPath, typeof(T));
        }

        /// <summary>
        /// Empty here, while Unity's SaveAssets writes pending asset changes to disk; in this stub
        /// CreateAsset has already written the file.
        /// </summary>
        public static void SaveAssets() { }

        public static void Refresh() { }
    }
}
