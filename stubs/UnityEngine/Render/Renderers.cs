// Stand-in for Unity's renderers (engine is absent): Renderer, MeshRenderer, SpriteRenderer, LineRenderer, TrailRenderer keep what is set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Material;
        public bool enabled { get; set; } = true;
        /// <summary>Every renderer starts with a material of its own, as a renderer from a prefab has one.</summary>
        public Material sharedMaterial { get { return m_Material ?? (m_Material = new Material { name = "Default-Material" }); } set { m_Material = value; } }
        public Material material { get { return sharedMaterial; } set { m_Material = value; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

        /// <summary>Size of the drawn thing before scaling: a unit quad unless a subclass knows better.</summary>
        protected virtual Vector3 LocalSize { get { return new Vector3(1f, 1f, 0f); } }
        /// <summary>World bounds: centred on the transform, the local size scaled by the world scale.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, LocalSize)); } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        protected override Vector3 LocalSize
        {
            get { return sprite == null ? base.LocalSize : new Vector3(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit, 0f); }
        }
    }

    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();
        public float widthMultiplier { get; set; } = 1f;

        public int positionCount
        {
            get { return m_Positions.Count; }
            set
            {
                int n = Mathf.Max(0, value);
                while (m_Positions.Count > n) m_Positions.RemoveAt(m_Positions.Count - 1);
                while (m_Positions.Count < n) m_Positions.Add(Vector3.zero);
            }
        }
        /// <summary>The old name of positionCount.</summary>
        public int numPositions { get { return positionCount; } set { positionCount = value; } }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        /// <summary>Sets the first positionCount points from the array, as Unity does.</summary>
        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < m_Positions.Count && i < positions.Length; i++) m_Positions[i] = positions[i];
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        private readonly List<Vector3> m_Points = new List<Vector3>();
        public int positionCount { get { return m_Points.Count; } }
        public void AddPosition(Vector3 position) { m_Points.Add(position); }
        /// <summary>Drops the trail's points.</summary>
        public void Clear() { m_Points.Clear(); }
    }
}
