// Stand-in for UnityEngine: RectTransform, a Transform placed by anchors, pivot, size and anchored position in its parent's rect; a root overlay canvas fills the screen.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        private Vector2 anchored = Vector2.zero;
        private float z;

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchoredPosition { get { return anchored; } set { anchored = value; } }

        public override Vector3 localPosition
        {
            get
            {
                Canvas canvas = parentRef == null ? (Canvas)gameObject.GetComponent(typeof(Canvas)) : null;
                if (canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay) return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                Vector2 r = AnchorReference();
                return new Vector3(r.x + anchored.x, r.y + anchored.y, z);
            }
            set { Vector2 r = AnchorReference(); anchored = new Vector2(value.x - r.x, value.y - r.y); z = value.z; }
        }

        /// <summary>The rect in local space; a root canvas spans the screen.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        private Vector2 Size()
        {
            // Any Canvas without a RectTransform parent gets the screen size here, world-space
            // canvases too, while in Unity a world-space canvas keeps its own rect size.
            if (!(parentRef is RectTransform) && gameObject.GetComponent(typeof(Canvas)) != null)
                return new Vector2(Screen.width, Screen.height);
            Vector2 p = ParentSize();
            return new Vector2(p.x * (anchorMax.x - anchorMin.x) + sizeDelta.x, p.y * (anchorMax.y - anchorMin.y) + sizeDelta.y);
        }

        private Vector2 ParentSize()
        {
            RectTransform p = parentRef as RectTransform;
            return p == null ? Vector2.zero : p.Size();
        }

        private Vector2 AnchorReference()
        {
            RectTransform p = parentRef as RectTransform;
            if (p == null) return Vector2.zero;
            Rect pr = p.rect;
            return new Vector2(pr.x + pr.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                               pr.y + pr.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 p = ParentSize();
            Vector2 d = sizeDelta;
            if (axis == Axis.Horizontal) d.x = size - p.x * (anchorMax.x - anchorMin.x);
            else d.y = size - p.y * (anchorMax.y - anchorMin.y);
            sizeDelta = d;
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
        }

        internal override void CopyLocalFrom(Transform src)
        {
            base.CopyLocalFrom(src);
            RectTransform rt = src as RectTransform;
            if (rt == null) { localPosition = src.localPosition; return; }
            anchorMin = rt.anchorMin;
            anchorMax = rt.anchorMax;
            pivot = rt.pivot;
            sizeDelta = rt.sizeDelta;
            anchored = rt.anchored;
            z = rt.z;
        }
    }
}
