/*
 * Forwards its button click to ItemDiscovered.Exit.
 */
using UnityEngine;

public class ItemDiscoveredExitButton : DynamicButtonClickHandler
{
    [SerializeField] private ItemDiscovered itemDiscovered;

    protected override void OnClick()
    {
        itemDiscovered.Exit();
    }
}
