/*
 * Keeps the attached PlayerInput on the mouse control scheme with keyboard and mouse, after
 * turning off automatic scheme switching.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(PlayerInput))]
public class PlayerInputCompanion : MonoBehaviour
{
    private PlayerInput playerInput;

    private void Start()
    {
        playerInput = GetComponent<PlayerInput>();
        playerInput.neverAutoSwitchControlSchemes = true;
        playerInput.SwitchCurrentControlScheme(ControlScheme.mouseScheme, Keyboard.current, Mouse.current);
    }
}
