// Stand-in for Unity's asset types (TextAsset, ScriptableObject and the art types, which are blank placeholders here).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text)
        {
            m_bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public string text
        {
            get
            {
                int start = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, start, m_bytes.Length - start);
            }
        }

        public byte[] bytes { get { return m_bytes; } }

        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className)
        {
            Type t = Runtime.FindType(className, typeof(ScriptableObject));
            return t == null ? null : CreateInstance(t);
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public void SetDirty() { }

        internal override Object CloneAsset() { return Cloner.CloneSerialized(this); }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 2;
        public int height { get; set; } = 2;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;

        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        // pixels are only made when a script reads or writes them
        Color[] Pixels
        {
            get
            {
                if (m_pixels == null) m_pixels = new Color[Math.Max(0, width * height)];
                return m_pixels;
            }
        }

        public TextureFormat format { get; private set; }
        /// <summary>
        /// The mipmap argument is ignored and mipmapCount is fixed at 1, unlike Unity, where a
        /// mipmapped texture reports its whole chain (nine levels for 256x256).
        /// </summary>
        public int mipmapCount { get { return 1; } }

        public Color GetPixel(int x, int y)
        {
            if (Pixels.Length == 0) return Color.clear;
            // Coordinates outside the texture are always clamped here; Unity clamps or repeats
            // them according to wrapMode.
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return Pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            Pixels[y * width + x] = color;
        }

        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length));
        }

        public Color32[] GetPixels32()
        {
            Color[] px = Pixels;
            Color32[] res = new Color32[px.Length];
            for (int i = 0; i < res.Length; i++) res[i] = px[i];
            return res;
        }

        public void SetPixels32(Color32[] colors)
        {
            Color[] px = Pixels;
            for (int i = 0; i < colors.Length && i < px.Length; i++) px[i] = colors[i];
        }

        /// <summary>
        /// Both ReadPixels overloads leave the pixels unchanged, unlike Unity, which copies the
        /// given rectangle from the active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = null;
            return true;
        }

        // Pixels are not decoded: a PNG gives the texture its size; the bytes are kept for EncodeToPNG.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            m_encoded = data;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                if (w > 0 && h > 0 && w <= 16384 && h <= 16384) Resize(w, h);
            }
            // Any non-empty data returns true here, while Unity returns false for data it cannot
            // decode; JPEG data keeps the old size.
            return true;
        }

        byte[] m_encoded;

        /// <summary>
        /// The encoders return the bytes last given to LoadImage (or an empty array) and ignore
        /// SetPixel, SetPixels and quality, while Unity encodes the current pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return m_encoded ?? new byte[0]; }
        public byte[] EncodeToJPG() { return m_encoded ?? new byte[0]; }
        public byte[] EncodeToJPG(int quality) { return m_encoded ?? new byte[0]; }

        /// <summary>
        /// Each read makes a new 4x4 texture whose pixels start at default values, unlike Unity,
        /// whose white and black textures hold those colours.
        /// </summary>
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public bool Create() { return true; }
        public void Release() { }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Vector2 pivot { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// An unknown name still yields a new Shader here; Unity's Shader.Find returns null when no
        /// shader has that name.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }

        public bool isSupported { get { return true; } }
        public int renderQueue { get; set; } = 2000;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();

        public Material() : this(Shader.Find("")) { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, object> kv in source.m_props) m_props[kv.Key] = kv.Value;
        }

        internal override Object CloneAsset() { return new Material(this); }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int passCount { get { return 1; } }

        T Get<T>(string name, T fallback)
        {
            object v;
            return m_props.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }

        /// <summary>
        /// Only properties already set on this material count here, while Unity asks the shader, so
        /// a shader property not yet set is reported here as missing.
        /// </summary>
        public bool HasProperty(string propertyName) { return m_props.ContainsKey(propertyName); }
        public void SetFloat(string propertyName, float value) { m_props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetInt(string propertyName, int value) { m_props[propertyName] = (float)value; }
        public int GetInt(string propertyName) { return (int)Get(propertyName, 0f); }
        public void SetColor(string propertyName, Color color) { m_props[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetVector(string propertyName, Vector4 vector) { m_props[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { m_props[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        /// <summary>
        /// Offset and scale go under their own keys and never reach mainTextureOffset or
        /// mainTextureScale, unlike Unity, where these name the _MainTex values.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_props[propertyName + "_ST_offset"] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_props[propertyName + "_ST_scale"] = scale; }
        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            foreach (KeyValuePair<string, object> kv in mat.m_props) m_props[kv.Key] = kv.Value;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public int subMeshCount { get; set; } = 1;

        /// <summary>
        /// uv2, colors32, tangents, bounds and subMeshCount survive Clear here, while Unity's Clear
        /// drops all vertex data.
        /// </summary>
        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                Vector3 f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }

        public void MarkDynamic() { }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports zero length and samples, one channel and 44100 Hz whatever its sound,
        /// while Unity gives the clip's real values.
        /// </summary>
        public float length { get { return 0f; } }
        public int samples { get { return 0; } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
    }

    public class Font : Object
    {
        public Material material { get; set; }
        public bool dynamic { get { return true; } }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class PhysicMaterial : Object
    {
    }
}
