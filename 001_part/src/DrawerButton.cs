/*
 * Pressing toggles the linked drawer, and hovering rotates the arrow to match whether the drawer
 * is open or closed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DrawerButton : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler {

    [SerializeField] DrawerToggleHandler drawerToggleHandler;
    [SerializeField] SimpleAnimation drawerArrowRotateAnim;

    public void OnPointerDown (PointerEventData eventData) {
        drawerToggleHandler.ToggleOpen ();
    }

    public void OnPointerEnter (PointerEventData eventData) {
        if (drawerToggleHandler.isOpen) {
            drawerArrowRotateAnim.AnimateIn ();
        } else {
            drawerArrowRotateAnim.AnimateOut ();
        }
    }
}
