/*
 * Holds a reference to the menu overlay container prefab.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("MenuOverlayContainerPrefabReference"))]
public class MenuOverlayContainerPrefabReference : ScriptableObject
{
    public MenuOverlayContainer prefab_MenuOverlay;
}
