// Stand-in for Unity's particles, light, terrain, GL and GUI styles (engine is absent): plain holders of what the code sets and reads; GL draws nothing (its lines are kept).
namespace UnityEngine
{
    /// <summary>The old direct members the game uses (duration, loop, startLifetime, emissionRate).</summary>
    public sealed class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public float emissionRate { get; set; } = 10f;
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public sealed class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; } = new TerrainData();
    }

    /// <summary>A heightmap of real values (0..1), with the old heightmapWidth/heightmapHeight names.</summary>
    public sealed class TerrainData : Object
    {
        private int m_Resolution = 33;
        private float[,] m_Heights = new float[33, 33];

        public Vector3 size { get; set; } = new Vector3(100f, 60f, 100f);
        public int heightmapWidth { get { return m_Resolution; } }
        public int heightmapHeight { get { return m_Resolution; } }
        /// <summary>World size of one heightmap cell; y is the terrain's height.</summary>
        public Vector3 heightmapScale { get { float c = Mathf.Max(1, m_Resolution - 1); return new Vector3(size.x / c, size.y, size.z / c); } }

        /// <summary>heights is [y, x], as Unity takes it; values outside the map are ignored.</summary>
        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            for (int y = 0; y < heights.GetLength(0); y++)
                for (int x = 0; x < heights.GetLength(1); x++)
                    if (yBase + y < m_Resolution && xBase + x < m_Resolution && yBase + y >= 0 && xBase + x >= 0)
                        m_Heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            var r = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    r[y, x] = m_Heights[yBase + y, xBase + x];
            return r;
        }
    }

    /// <summary>Immediate-mode drawing: nothing is drawn; the vertices of lines (GL.LINES) are kept in StandIn.Rendering.Lines.</summary>
    public static class GL
    {
        public const int LINES = 1;
        static int s_mode = -1;
        public static void Begin(int mode) { s_mode = mode; }
        public static void End() { s_mode = -1; }
        public static void Vertex3(float x, float y, float z) { if (s_mode == LINES) StandIn.Rendering.Lines.Add(new Vector3(x, y, z)); }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The cameras' render at the end of each frame: OnPostRender goes to the enabled scripts on each enabled camera's object;
    /// the GL line vertices drawn then are kept until the next render.</summary>
    public static class Rendering
    {
        public static readonly System.Collections.Generic.List<Vector3> Lines = new System.Collections.Generic.List<Vector3>();

        internal static void Hook() { Engine.FrameEnd -= Render; Engine.FrameEnd += Render; }

        static void Render()
        {
            Lines.Clear();
            foreach (var cam in Object.FindObjectsOfType<Camera>())
                if (cam.isActiveAndEnabled)
                    foreach (var mb in cam.GetComponents<MonoBehaviour>())
                        if (mb.isActiveAndEnabled) Messages.Send(mb, "OnPostRender", null, true);
        }
    }
}
