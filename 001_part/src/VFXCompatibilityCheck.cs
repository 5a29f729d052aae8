/*
 * Checks once at startup whether the GPU supports both compute shaders and graphics fences, and
 * logs a warning if either is missing.
 */
using UnityEngine;

public class VFXCompatibilityCheck : MonoBehaviour
{
    void Start()
    {
        if (!SystemInfo.supportsComputeShaders || !SystemInfo.supportsGraphicsFence)
        {
            Debug.LogWarning("VFX Graph not supported on this GPU.");
            return;
        }
        
        Debug.Log("VFX Graph supported.");
    }
}
