/*
 * Button variant of the per-scheme UI. One click callback is wired to every variant button, and
 * also to an optional input action, so the press works whichever variant is shown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class DynamicUIButton : DynamicUI<Button> {

    [SerializeField] InputActionReference actionReference;

    UnityAction callback;

    public void AddListener (UnityAction call) {
        // Only the latest callback is stored, and it is what the input action invokes.
        callback = call;
        for (int i = 0; i < items.Length; i++) {
            items[i].item.onClick.AddListener (call);
        }

        if (actionReference != null) {
            // Looks up the action by name in the shared controls, so the subscription lands on
            // that instance rather than on the referenced asset.
            InputManager.controls.FindAction (actionReference.action.name).performed += OnActionPerfomed;
        }
    }

    public void RemoveListener (UnityAction call) {
        for (int i = 0; i < items.Length; i++) {
            items[i].item.onClick.RemoveListener (call);
        }

        if (actionReference != null) {
            // Must be given the same delegate that was passed to AddListener for the button
            // listeners to come off.
            InputManager.controls.FindAction (actionReference.action.name).performed -= OnActionPerfomed;
        }
    }

    private void OnActionPerfomed (InputAction.CallbackContext context) {
        callback?.Invoke ();
    }

}
