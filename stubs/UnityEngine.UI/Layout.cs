// Stand-in for UnityEngine.UI: scroll view, layout and raycaster components holding their settings; layout is not computed.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private Scrollbar m_VerticalScrollbar;

        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
    }

    public class LayoutElement : MonoBehaviour
    {
        [SerializeField] private float m_MinHeight = -1f;

        public float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        [SerializeField] private RectOffset m_Padding = new RectOffset();

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing here; Unity recomputes the layout under this root at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
