// Stand-in for Unity's Resources: loads prefab text, ScriptableObject assets and text assets from <DataPath>/Resources; art comes back as blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] s_textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml" };
        static readonly Type[] s_artTypes =
        {
            typeof(Texture), typeof(Sprite), typeof(AudioClip), typeof(Material), typeof(Shader), typeof(AnimationClip),
            typeof(Mesh), typeof(Font), typeof(RuntimeAnimatorController), typeof(PhysicMaterial)
        };

        internal static void ClearCache() { s_cache.Clear(); }

        static bool IsArt(Type t)
        {
            foreach (Type a in s_artTypes) if (a.IsAssignableFrom(t)) return true;
            return false;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim('/');
            string key = path + "|" + type.FullName;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached != null) return cached;

            Object res = null;
            if (IsArt(type))
            {
                res = (Object)Activator.CreateInstance(type, true);
                res.name = Path.GetFileName(path);
            }
            else
            {
                Object found = LoadFile(path, type);
                if (found != null && type.IsInstanceOfType(found)) res = found;
                else if (found is GameObject && typeof(Component).IsAssignableFrom(type)) res = ((GameObject)found).GetComponent(type);
            }
            if (res != null) s_cache[key] = res;
            return res;
        }

        static Object LoadFile(string path, Type type)
        {
            string baseName = Path.Combine(EngineHost.DataPath, "Resources", path);
            bool wantText = typeof(TextAsset).IsAssignableFrom(type);
            if (!wantText)
            {
                string prefab = baseName + ".prefab";
                if (File.Exists(prefab)) return Shared(path + ".prefab", () => PrefabText.Load(prefab, Path.GetFileName(path)));
                string asset = baseName + ".asset";
                if (File.Exists(asset)) return Shared(path + ".asset", () => Serialization.ReadAsset(asset));
            }
            foreach (string ext in s_textExtensions)
            {
                string file = baseName + ext;
                if (File.Exists(file))
                {
                    return Shared(path + ext, () =>
                    {
                        TextAsset ta = new TextAsset(File.ReadAllBytes(file));
                        ta.name = Path.GetFileName(path);
                        return ta;
                    });
                }
            }
            return null;
        }

        // One object per file, whatever type it was asked as.
        static Object Shared(string fileKey, Func<Object> load)
        {
            Object o;
            if (s_cache.TryGetValue(fileKey, out o) && o != null) return o;
            o = load();
            if (o != null) s_cache[fileKey] = o;
            return o;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> res = new List<Object>();
            string dir = Path.Combine(EngineHost.DataPath, "Resources", path.Replace('\\', '/').Trim('/'));
            if (!Directory.Exists(dir)) return res.ToArray();
            foreach (string f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta", StringComparison.Ordinal)) continue;
                string rel = path.Trim('/') + "/" + Path.GetFileNameWithoutExtension(f);
                Object o = Load(rel, systemTypeInstance);
                if (o != null && !res.Contains(o)) res.Add(o);
            }
            return res.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] res = new T[all.Length];
            for (int i = 0; i < all.Length; i++) res[i] = (T)all[i];
            return res;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            r.m_asset = Load(path, type);
            r.Finish();
            return r;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;

        public Object asset { get { return m_asset; } }
    }

    // Prefab text: one GameObject a line, two spaces of indent a level, "name: Component, Component"; "-name" is inactive;
    // "Component(property=value)" sets a value of the component.
    internal static class PrefabText
    {
        internal static GameObject Load(string file, string fallbackName)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#", StringComparison.Ordinal)) continue;
                int spaces = 0;
                while (spaces < line.Length && line[spaces] == ' ') spaces++;
                int level = spaces / 2;
                string rest = line.Substring(spaces);
                bool inactive = rest.StartsWith("-", StringComparison.Ordinal);
                if (inactive) rest = rest.Substring(1).TrimStart();
                string name = rest, comps = "";
                int colon = rest.IndexOf(':');
                if (colon >= 0)
                {
                    name = rest.Substring(0, colon).Trim();
                    comps = rest.Substring(colon + 1);
                }
                if (root != null && level == 0)
                {
                    Debug.LogWarning(file + ":" + lineNo + ": a second root object, ignored");
                    continue;
                }
                if (level > stack.Count) level = stack.Count;
                GameObject go = new GameObject(name, true);
                go.m_activeSelf = !inactive;
                if (level == 0) root = go;
                else
                {
                    Transform parent = stack[level - 1].m_transform;
                    go.m_transform.m_parent = parent;
                    parent.m_children.Add(go.m_transform);
                }
                if (stack.Count > level) stack.RemoveRange(level, stack.Count - level);
                stack.Add(go);
                foreach (string c in comps.Split(','))
                {
                    string cn = c.Trim();
                    if (cn.Length == 0) continue;
                    // "Camera(cullingMask=UI_Bg)": a value the prefab sets (a mask by its layers' names, joined by '|')
                    string setting = null;
                    int paren = cn.IndexOf('(');
                    if (paren > 0 && cn.EndsWith(")", StringComparison.Ordinal))
                    {
                        setting = cn.Substring(paren + 1, cn.Length - paren - 2);
                        cn = cn.Substring(0, paren).Trim();
                    }
                    Type t = Runtime.FindComponentType(cn);
                    if (t == null || t.IsAbstract)
                    {
                        Debug.LogWarning(file + ":" + lineNo + ": no component type named " + cn);
                        continue;
                    }
                    if (t == typeof(Transform) || go.GetComponent(t) != null && t.IsDefined(typeof(DisallowMultipleComponent), true)) continue;
                    Component added = AddTemplateComponent(go, t);
                    if (setting != null) Set(added, setting, file + ":" + lineNo);
                }
            }
            if (root == null) root = new GameObject(fallbackName, true);
            return root;
        }

        static void Set(Component comp, string setting, string where)
        {
            int eq = setting.IndexOf('=');
            System.Reflection.PropertyInfo p = eq > 0 ? comp.GetType().GetProperty(setting.Substring(0, eq).Trim()) : null;
            if (p == null || !p.CanWrite)
            {
                Debug.LogWarning(where + ": no settable " + setting);
                return;
            }
            string v = setting.Substring(eq + 1).Trim();
            int n;
            if (p.PropertyType == typeof(int) && !int.TryParse(v, out n)) p.SetValue(comp, LayerMask.GetMask(v.Split('|')));
            else p.SetValue(comp, Convert.ChangeType(v, p.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
        }

        static Component AddTemplateComponent(GameObject go, Type t)
        {
            foreach (RequireComponent req in t.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (rt != null && rt != typeof(Transform) && !rt.IsAbstract && go.GetComponent(rt) == null) AddTemplateComponent(go, rt);
                }
            }
            return Runtime.Attach(go, t);
        }
    }
}
