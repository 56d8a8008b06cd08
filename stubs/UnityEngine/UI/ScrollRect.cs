// Stand-in for Unity's ScrollRect (engine is absent): content and viewport references and the scroll position as plain values.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        /// <summary>A scene gives a scroll view its content; here it is a child "Content" made on first use when none was set.</summary>
        public RectTransform content
        {
            get
            {
                if (m_Content == null && this != null) m_Content = UISetup.Child(this, "Content").transform as RectTransform;
                return m_Content;
            }
            set { m_Content = value; }
        }

        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;

        /// <summary>0 = left/bottom, 1 = right/top; there is no layout, so the value is kept as set (top-left at start).</summary>
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; } = 1f;
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }

        public Vector2 velocity { get; set; }
    }
}
