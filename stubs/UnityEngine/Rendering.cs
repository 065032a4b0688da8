// Stand-in for Unity's renderers, lights and render settings: plain state holders (nothing is drawn).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_shared = new Material[0];
        [NonSerialized] Material[] m_instances;   // a clone makes its own copies again

        public bool enabled { get; set; } = true;
        /// <summary>
        /// This only checks enabled and active state, while Unity's isVisible reports whether some
        /// camera currently sees the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        /// <summary>
        /// This is a zero-size box at the transform position, unlike Unity, which gives the
        /// world-space bounds of the rendered geometry.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>
        /// Unity returns null here when the renderer has no material, rather than creating one.
        /// </summary>
        public Material sharedMaterial
        {
            // Art is never shipped: a renderer without material gets a blank one (as materials does).
            get { if (m_shared.Length == 0) m_shared = new[] { new Material(Shader.Find("")) }; return m_shared[0]; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_shared.Clone(); }
            set { m_shared = value == null ? new Material[0] : (Material[])value.Clone(); m_instances = null; }
        }

        // Like Unity: the first use makes this renderer's own copies of its shared materials.
        public Material[] materials
        {
            get
            {
                if (m_instances == null)
                {
                    // Art is never shipped: a renderer without material gets a blank one.
                    if (m_shared.Length == 0) m_shared = new[] { new Material(Shader.Find("")) };
                    m_instances = new Material[m_shared.Length];
                    for (int i = 0; i < m_shared.Length; i++)
                    {
                        Material src = m_shared[i];
                        m_instances[i] = src == null ? null : new Material(src) { name = src.name + " (Instance)" };
                    }
                    m_shared = (Material[])m_instances.Clone();
                }
                return (Material[])m_instances.Clone();
            }
            set
            {
                m_shared = value == null ? new Material[0] : (Material[])value.Clone();
                m_instances = (Material[])m_shared.Clone();
            }
        }

        public Material material
        {
            get { Material[] ms = materials; return ms.Length > 0 ? ms[0] : null; }
            set { materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;

        public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }

        /// <summary>
        /// Unity's mesh getter hands back this filter's own copy of the shared mesh on first use,
        /// while this stub returns the shared mesh itself and only creates a new one when none is
        /// set.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                if (m_mesh == null) m_mesh = new Mesh();
                return m_mesh;
            }
            set { m_mesh = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[2];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public int positionCount { get { return m_positions.Length; } set { Array.Resize(ref m_positions, Math.Max(0, value)); } }
        public int numPositions { get { return positionCount; } set { positionCount = value; } }

        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < m_positions.Length) m_positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_positions[index]; }
        public void SetPositions(Vector3[] positions) { m_positions = (Vector3[])positions.Clone(); }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool autodestruct { get; set; }

        /// <summary>
        /// This does nothing here, while Unity's Clear removes all points of the trail.
        /// </summary>
        public void Clear() { }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public int cullingMask { get; set; } = -1;
    }

    public sealed class RenderSettings : Object
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    public sealed class QualitySettings : Object
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }
        public static int pixelLightCount { get; set; } = 4;
        public static float shadowDistance { get; set; } = 150f;
        /// <summary>
        /// This list is fixed here, while in Unity the names come from the project's quality
        /// settings.
        /// </summary>
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }

        static int s_level = 3;

        public static int GetQualityLevel() { return s_level; }
        public static void SetQualityLevel(int index) { s_level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = index; }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
        public Texture2D lightmapColor { get { return lightmapFar; } set { lightmapFar = value; } }
        public Texture2D lightmapDir { get { return lightmapNear; } set { lightmapNear = value; } }
    }

    public sealed class LightmapSettings : Object
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }
}
