using UnityEngine;

/// <summary>
/// Keeps an object against one side of the camera's view while enabled, so older storage areas stay
/// at the screen edge as the camera moves and zooms.
/// </summary>
public class ScreenEdgeTracker : MonoBehaviour
{
    [SerializeField] private Camera cam;
    [SerializeField] private float viewportX;

    private void LateUpdate()
    {
        Vector3 pos = transform.position;
        float distance = pos.z - cam.transform.position.z;
        pos.x = cam.ViewportToWorldPoint(new Vector3(viewportX, 0.5f, distance)).x;
        transform.position = pos;
    }
}
