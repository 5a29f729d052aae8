/*
 * Shows exactly one child object per control scheme: a PlayStation or generic gamepad variant, or
 * a mouse-and-keyboard variant. The choice is made again whenever the controls change. Awake
 * builds a scheme-to-item lookup that OnEnable and each change use to hide the previous item, show
 * the matching one and cache its SimpleAnimations for AnimateIn and AnimateOut.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

[Serializable]
public class ItemWithControlScheme<T> {
    public T item;
    public SystemSpecificControlScheme controlScheme;
}

public class DynamicUI<T> : MonoBehaviour where T : Component {

    [SerializeField] protected ItemWithControlScheme<T>[] items;
    protected Dictionary<SystemSpecificControlScheme, T> dict_Items;

    protected T currentItem;

    private SimpleAnimation[] currentAnims;

    /// <summary>
    /// Resolved on each read: the gamepad scheme defers to gamepadItem, otherwise the
    /// mouse-and-keyboard entry is used, and default (null) is returned when no entry exists.
    /// </summary>
    public T item {
        get {
            if (InputManager.currentControlScheme == ControlScheme.gamepadScheme) {
                return gamepadItem;
            }

                if (dict_Items.ContainsKey (SystemSpecificControlScheme.MouseAndKeyboard)) {
                    return dict_Items[SystemSpecificControlScheme.MouseAndKeyboard];
                }
          

            return default (T);
        }
    }

    public T gamepadItem {
        get {
            if (dict_Items != null) {
                Gamepad gamepad = Gamepad.current;
                // A DualShock controller prefers the PlayStation entry and falls back to the
                // generic gamepad entry if there is none.
                if (gamepad != null && gamepad is UnityEngine.InputSystem.DualShock.DualShockGamepad) {
                    if (dict_Items.ContainsKey (SystemSpecificControlScheme.PlayStation)) {
                        return dict_Items[SystemSpecificControlScheme.PlayStation];
                    }
                }
                if (dict_Items.ContainsKey (SystemSpecificControlScheme.GenericGamepad)) {
                    return dict_Items[SystemSpecificControlScheme.GenericGamepad];
                }
            }

            return default (T);
        }
    }


    private void Awake () {
        dict_Items = new Dictionary<SystemSpecificControlScheme, T> ();
        for (int i = 0; i < items.Length; i++) {
            // Dictionary.Add throws if two items share a control scheme.
            dict_Items.Add (items[i].controlScheme, items[i].item);
        }
    }

    private void OnEnable () {
        InputManager.onControlsChanged += OnControlsChanged;

        // Set all items to inactive
        for (int i = 0; i < items.Length; i++) {
            // Starts from everything hidden so only the chosen variant ends up visible.
            items[i].item.gameObject.SetActive (false);
        }

        UpdateObject ();
    }

    private void OnDisable () {
        InputManager.onControlsChanged -= OnControlsChanged;
    }

    private void OnControlsChanged (PlayerInput input) {
        UpdateObject ();
    }

    private void UpdateObject () {
        if (currentItem != null) {
            // Hide the old variant first; if the scheme is unchanged the same item is immediately
            // reactivated.
            currentItem.gameObject.SetActive (false);
        }
        if (item != null) {
            item.gameObject.SetActive (true);
        }

        currentItem = item;

        if (currentItem != null) {
            // Cached so AnimateIn and AnimateOut animate only the visible variant's
            // SimpleAnimations.
            currentAnims = currentItem.GetComponentsInChildren<SimpleAnimation> ();
        }
    }

    public void AnimateIn (Action onComplete = null) {
        SimpleAnimation.AnimateGroupIn (currentAnims, onComplete);
    }

    public void AnimateOut (Action onComplete = null) {
        SimpleAnimation.AnimateGroupOut (currentAnims, onComplete);
    }

}
