/*
 * Adds the magic viewer's layer to this camera while the magnifying glass is on top. Each call
 * rebuilds the mask from the one read in Awake, so repeated calls never stack.
 */
using UnityEngine;

public class MagnifyingGlass : MonoBehaviour
{
    public Camera cam;

    public LayerMask magicViewerLayer;

    private LayerMask camCullingMask_Default;

    void Awake()
    {
        camCullingMask_Default = cam.cullingMask;
    }

    public void OnMagnifyingGlassBroughtToTop()
    {
        cam.cullingMask = camCullingMask_Default + magicViewerLayer;
    }

    public void OnMagicViewerBroughtToTop()
    {
        cam.cullingMask = camCullingMask_Default;
    }
}
