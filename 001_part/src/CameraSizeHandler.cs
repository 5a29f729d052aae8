using UnityEngine;

/// <summary>
/// Sizes an orthographic camera: its default size times a zoom factor, grown on screens narrower
/// than the target aspect so the full width of the scene stays in view.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraSizeHandler : MonoBehaviour
{
    [SerializeField] private float defaultSize = 5.4f;
    [SerializeField] private float targetAspect = 16f / 9f;

    /// <summary>
    /// Set while CameraController tweens the camera's position.
    /// </summary>
    public bool animating;

    private Camera cam;
    private float zoom = 1f;

    private void Awake()
    {
        cam = GetComponent<Camera>();
        UpdateSize();
    }

    private void Update()
    {
        UpdateSize();
    }

    public void SetZoom(float zoomFactor)
    {
        zoom = zoomFactor;
        UpdateSize();
    }

    /// <summary>
    /// How much larger than the default the view is before zooming; 1 at the target aspect or
    /// wider.
    /// </summary>
    public float GetUnzoomedRatio()
    {
        return Mathf.Max(1f, targetAspect / cam.aspect);
    }

    public float GetRatio()
    {
        return GetUnzoomedRatio() * zoom;
    }

    private void UpdateSize()
    {
        cam.orthographicSize = defaultSize * GetRatio();
    }
}
