/*
 * Each physics step, sets the camera's x and y to the pointer's offset from screen centre as a
 * fraction of screen size, keeping z.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MouseCamera : MonoBehaviour
{
    Camera cam;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }

    void FixedUpdate()
    {
        // Centre maps to 0 and the edges to ±0.5, e.g. x 1440 on a 1920-wide screen gives 0.25.
        Vector3 newCamPos = new Vector3((Mouse.current.position.ReadValue().x / Screen.width) - 0.5f, (Mouse.current.position.ReadValue().y / Screen.height) - 0.5f, transform.position.z);
        transform.position = newCamPos;
    }
}
