// Stand-in for Unity's AssetBundle: bundles cannot be read here (the editor path loads through Resources), so loads give null.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }

        public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }

        public static AssetBundle LoadFromFile(string path)
        {
            if (path == null || !File.Exists(path)) return null;
            Debug.LogWarning("AssetBundle.LoadFromFile: bundles are not readable in the engine stand-in: " + path);
            // Any existing file gives a non-null bundle, while Unity returns null for a file it
            // cannot read as a bundle.
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            // Any non-empty bytes give a bundle at once, where Unity yields null for bytes that
            // are not one.
            r.m_bundle = binary != null && binary.Length > 0 ? new AssetBundle() : null;
            r.Finish();
            return r;
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return CreateFromMemory(binary); }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return CreateFromMemory(binary).assetBundle; }

        public static AssetBundle LoadFromMemory(byte[] binary) { return CreateFromMemory(binary).assetBundle; }

        public bool Contains(string name) { return false; }
        public Object Load(string name) { return null; }
        public Object Load(string name, Type type) { return null; }
        public Object LoadAsset(string name) { return null; }
        public Object LoadAsset(string name, Type type) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public Object[] LoadAll() { return new Object[0]; }
        public Object[] LoadAll(Type type) { return new Object[0]; }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public AssetBundleRequest LoadAsync(string name, Type type) { AssetBundleRequest r = new AssetBundleRequest(); r.Finish(); return r; }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
        public string[] GetAllAssetNames() { return new string[0]; }
        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_bundle;

        public AssetBundle assetBundle { get { return m_bundle; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get { return null; } }
        public Object[] allAssets { get { return new Object[0]; } }
    }
}
