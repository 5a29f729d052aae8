/*
 * Plays a group of SimpleAnimations whenever a configured Input System action is performed. The
 * handler is subscribed and the action enabled only while this component is enabled; both are
 * undone on disable.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class GamepadInteractionHandler : MonoBehaviour
{
    [SerializeField]
    private InputActionReference inputAction;

    [SerializeField]
    private SimpleAnimation[] onPerformedActionAnimations;

    private void OnEnable()
    {
        inputAction.action.performed += OnPerformedAction;
        inputAction.action.Enable();
    }

    private void OnDisable()
    {
        inputAction.action.performed -= OnPerformedAction;
        inputAction.action.Disable();
    }

    private void OnPerformedAction(InputAction.CallbackContext context)
    {
        SimpleAnimation.AnimateGroupIn(onPerformedActionAnimations);
    }
}
