using UnityEngine;

/// <summary>
/// A place in the scene the shop camera can move to, marked by this object's position.
/// </summary>
public class CameraPosition : MonoBehaviour
{
    public CameraMode cameraMode;
    /// <summary>
    /// Moving here brings the shelving back to its centre.
    /// </summary>
    public bool recentreShelving;
}
