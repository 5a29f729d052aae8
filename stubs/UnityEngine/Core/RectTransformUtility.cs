// Stand-in for UnityEngine: RectTransformUtility, mapping screen points onto a RectTransform's plane (no camera = overlay, screen = world).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Vector3 s = cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
            return new Vector2(s.x, s.y);
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 origin = new Vector3(screenPoint.x, screenPoint.y, 0f), dir = Vector3.forward;
            if (cam != null)
            {
                origin = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f));
                dir = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 2f)) - origin;
            }
            Vector3 normal = rect.rotation * Vector3.forward;
            float along = Vector3.Dot(dir, normal);
            if (Mathf.Abs(along) < 1e-6f) { worldPoint = Vector3.zero; return false; }
            worldPoint = origin + dir * (Vector3.Dot(rect.position - origin, normal) / along);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world;
            bool hit = ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world);
            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = hit ? new Vector2(local.x, local.y) : Vector2.zero;
            return hit;
        }
    }
}
