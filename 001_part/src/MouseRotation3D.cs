using UnityEngine;

public class MouseRotation3D : MonoBehaviour
{
    // Tilt the model a bit more towards the mouse position as it moves along the line...

    float tiltSpeed = 1f;
    /// <summary>
    /// Tilt is limited to ±5 degrees on each axis.
    /// </summary>
    float extent = 5;

    // Update is called once per frame
    void Update()
    {
        // Convert screen pos to world pos, then get the offset from this object
        Vector3 mousepos = Utilities.InputScreenPos();
        // The z distance from the camera lets ScreenToWorldPoint find the point on this object's
        // plane.
        mousepos = Camera.main.ScreenToWorldPoint(new Vector3(mousepos.x, mousepos.y, transform.position.z - Camera.main.transform.position.z));
        Vector3 diff = mousepos - transform.position;

        // Invert on x-axis to prevent "wrong way" tilt, and invert on both axis to tilt towards target and not point towards it
        float rotX = Mathf.Clamp((diff.y) * tiltSpeed, -extent, extent);
        float rotY = Mathf.Clamp((-diff.x) * tiltSpeed, -extent, extent);

        // Clamping on some axis is to prevent it tilting all the way round, which seems to feel more strange

        transform.rotation = Quaternion.Euler(rotX, rotY, 0);
    }
}
