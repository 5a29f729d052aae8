/*
 * Keeps this object on the pointer each late update, converted to world space through the main
 * camera.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MouseFollower : MonoBehaviour
{
    void LateUpdate()
    {
        this.transform.position = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
    }
}
